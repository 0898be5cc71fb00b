// Stands in for the .NET TaskDialog API missing on Mono: the buttons of a page.
using System.Collections.ObjectModel;

namespace System.Windows.Forms;

public class TaskDialogButton
{
    public TaskDialogButton(string text)
    {
        Text = text;
    }

    public string Text { get; set; }

    /// <summary>
    /// A new OK button each time, as every page owns its buttons.
    /// </summary>
    public static TaskDialogButton OK => new("OK");
}

public class TaskDialogCommandLinkButton : TaskDialogButton
{
    public TaskDialogCommandLinkButton(string text, string descriptionText) : base(text)
    {
        DescriptionText = descriptionText;
    }

    public string DescriptionText { get; set; }
}

public class TaskDialogButtonCollection : Collection<TaskDialogButton>
{
}
