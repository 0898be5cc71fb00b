// Replaces the engine library Amaoto: the input parts (tabs, check box, number box).
namespace Amaoto.GUI;

/// <summary>
/// A row of tab buttons over the page of the chosen tab; the chosen button uses the primary look.
/// </summary>
public class Tab : DrawPart
{
    private readonly DrawPart[] Pages;
    private readonly Button[] Buttons;
    private readonly Texture Primary, Secondary;
    private readonly Texture[] PrimaryLabels, SecondaryLabels;

    public event EventHandler<int> TabClicked;

    public Tab(DrawPart[] pages, Texture primaryButton, Texture secondaryButton, FontRender primaryFont, FontRender secondaryFont,
        string[] labels, int buttonWidth, int buttonHeight, int width, int height) : base(width, height)
    {
        (Pages, Primary, Secondary) = (pages, primaryButton, secondaryButton);
        PrimaryLabels = labels.Select(primaryFont.GetTexture).ToArray();
        SecondaryLabels = labels.Select(secondaryFont.GetTexture).ToArray();
        Buttons = new Button[labels.Length];
        for (var i = 0; i < labels.Length; i++)
        {
            var index = i;
            Buttons[i] = new Button(secondaryButton, SecondaryLabels[i], buttonWidth, buttonHeight) { X = i * buttonWidth };
            Buttons[i].Clicked += (sender, e) =>
            {
                Select(index);
                TabClicked?.Invoke(this, index);
            };
        }
        foreach (var page in pages) page.Y = buttonHeight;
        Select(0);
    }

    private void Select(int index)
    {
        for (var i = 0; i < Buttons.Length; i++)
        {
            Buttons[i].Background = i == index ? Primary : Secondary;
            Buttons[i].ChangeContent(i == index ? PrimaryLabels[i] : SecondaryLabels[i]);
        }
        Child.Clear();
        Child.AddRange(Buttons);
        if (index < Pages.Length) Child.Add(Pages[index]);
    }
}

/// <summary>
/// The box (checked or not) then the label; a click anywhere on it switches it.
/// </summary>
public class CheckBox(Texture uncheckedBox, Texture checkedBox, Texture label, bool initial, int width, int height) : DrawPart(width, height)
{
    private const int LabelGap = 10;

    private bool Checked = initial;

    public event EventHandler<bool> Switched;

    public override bool IsFocusable => true;

    protected override void Click(MouseClickEventArgs e)
    {
        if (!Enabled) return;
        Checked = !Checked;
        base.Click(e);
        Switched?.Invoke(this, Checked);
    }

    protected override void DrawSelf()
    {
        var box = Checked ? checkedBox : uncheckedBox;
        box.DrawTopLeft(0, (Height - box.DrawnHeight) / 2);
        label.DrawTopLeft(box.DrawnWidth + LabelGap, (Height - label.DrawnHeight) / 2);
    }
}

/// <summary>
/// A minus button, the value and a plus button; the buttons step the value within min and max.
/// </summary>
public class NumericUpDown : DrawPart
{
    private readonly FontRender Font;
    private readonly decimal Min, Max, Step;
    private readonly Button Minus, Plus;
    private readonly Image Text;
    private decimal value;

    public event EventHandler ButtonClicked;
    public event EventHandler<decimal> ValueChanged;

    public NumericUpDown(FontRender font, Texture button, int width, int height, decimal value, decimal min, decimal max, decimal step)
        : base(width, height)
    {
        (Font, Min, Max, Step, this.value) = (font, min, max, step, value);
        var buttonWidth = Math.Min(height, width / 3);
        Minus = new Button(button, font.GetTexture("-"), buttonWidth, height);
        Plus = new Button(button, font.GetTexture("+"), buttonWidth, height) { X = width - buttonWidth };
        Text = new Image(font.GetTexture(Format(value)));
        Minus.Clicked += (sender, e) => OnButton(-step);
        Plus.Clicked += (sender, e) => OnButton(step);
        Child.AddRange([Minus, Text, Plus]);
        Layout();
    }

    /// <summary>
    /// Kept within min and max; a change re-renders the number and raises ValueChanged.
    /// </summary>
    public decimal Value
    {
        get => value;
        set
        {
            value = Math.Max(Min, Math.Min(Max, value));
            if (value == this.value) return;
            this.value = value;
            Text.ChangeImage(Font.GetTexture(Format(value)));
            ValueChanged?.Invoke(this, value);
        }
    }

    /// <summary>
    /// As many decimals as the step has, e.g. "1.0" for a step of 0.1.
    /// </summary>
    private string Format(decimal number) => number.ToString("F" + ((decimal.GetBits(Step)[3] >> 16) & 0xFF));

    private void OnButton(decimal delta)
    {
        Value += delta;
        ButtonClicked?.Invoke(this, EventArgs.Empty);
    }

    protected internal override void Layout()
    {
        base.Layout();
        (Text.X, Text.Y) = ((Width - Text.Width) / 2, (Height - Text.Height) / 2);
    }
}
