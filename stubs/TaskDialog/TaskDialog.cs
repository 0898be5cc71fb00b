// Stands in for the .NET TaskDialog API missing on Mono: shows a page as a small modal form.
using System.Drawing;

namespace System.Windows.Forms;

/// <summary>
/// Builds a fixed-size modal form from the page and blocks until it closes; the startupLocation
/// argument is ignored, and the form always centres on its parent.
/// </summary>
public static class TaskDialog
{
    /// <summary>
    /// Shows the page and returns the button clicked, or null when the window was closed otherwise.
    /// The form is in Application.OpenForms while shown; its buttons carry the page's buttons in Tag.
    /// </summary>
    public static TaskDialogButton ShowDialog(TaskDialogPage page, TaskDialogStartupLocation startupLocation)
    {
        // Stays null when the window closes without a button. The .NET TaskDialog returns
        // TaskDialogButton.Cancel in that case.
        TaskDialogButton result = null;
        using var form = new Form
        {
            Text = page.Caption,
            FormBorderStyle = FormBorderStyle.FixedDialog,
            MaximizeBox = false,
            MinimizeBox = false,
            ShowInTaskbar = false,
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            StartPosition = FormStartPosition.CenterParent,
            KeyPreview = true,
        };
        var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Padding = new Padding(12) };
        form.Controls.Add(panel);

        void Add(TaskDialogIcon icon, int size, string text, Font font = null)
        {
            var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Font = font ?? form.Font };
            if (icon == null)
            {
                panel.Controls.Add(label);
                return;
            }
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            row.Controls.Add(new PictureBox { Image = new Icon(icon.Icon, size, size).ToBitmap(), Size = new Size(size, size), SizeMode = PictureBoxSizeMode.Zoom });
            row.Controls.Add(label);
            panel.Controls.Add(row);
        }

        if (page.Heading != null || page.Icon != null)
            Add(page.Icon, 32, page.Heading, new Font(form.Font.FontFamily, form.Font.Size * 1.25f, FontStyle.Bold));
        if (page.Text != null)
            Add(null, 0, page.Text);

        if (page.Expander is { } expander)
        {
            var toggle = new Button { Text = expander.CollapsedButtonText, AutoSize = true };
            var details = new TextBox { Text = expander.Text, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Size = new Size(480, 160), Visible = false };
            toggle.Click += (_, _) =>
            {
                details.Visible = !details.Visible;
                toggle.Text = details.Visible ? expander.ExpandedButtonText : expander.CollapsedButtonText;
            };
            panel.Controls.Add(toggle);
            panel.Controls.Add(details);
        }

        foreach (var b in page.Buttons)
        {
            var button = new Button { Text = b.Text, Tag = b, AutoSize = true };
            button.Click += (_, _) =>
            {
                result = b;
                form.Close();
            };
            panel.Controls.Add(button);
            if (b is TaskDialogCommandLinkButton { DescriptionText: { } description })
                Add(null, 0, description);
        }

        if (page.Footnote is { } footnote)
            Add(footnote.Icon, 16, footnote.Text);

        form.KeyDown += (_, e) =>
        {
            if (e.KeyCode == Keys.Escape) form.Close();
        };
        // Without AllowCancel only a button closes the page.
        form.FormClosing += (_, e) => e.Cancel = result == null && !page.AllowCancel && e.CloseReason == CloseReason.UserClosing;
        form.ShowDialog();
        return result;
    }
}

public enum TaskDialogStartupLocation
{
    CenterOwner
}
