// Stands in for the .NET TaskDialog API missing on Mono: a page with its icon, expander and footnote.
using System.Drawing;

namespace System.Windows.Forms;

public class TaskDialogPage
{
    public string Caption { get; set; }

    public string Heading { get; set; }

    public string Text { get; set; }

    /// <summary>
    /// Whether the window may be closed without a button (close box, Alt+F4, Esc).
    /// </summary>
    public bool AllowCancel { get; set; }

    public TaskDialogIcon Icon { get; set; }

    public TaskDialogExpander Expander { get; set; }

    public TaskDialogFootnote Footnote { get; set; }

    public TaskDialogButtonCollection Buttons { get; } = [];
}

public class TaskDialogIcon
{
    private TaskDialogIcon(Icon icon)
    {
        Icon = icon;
    }

    internal Icon Icon { get; }

    public static TaskDialogIcon Error { get; } = new(SystemIcons.Error);

    public static TaskDialogIcon Warning { get; } = new(SystemIcons.Warning);

    public static TaskDialogIcon Information { get; } = new(SystemIcons.Information);
}

public class TaskDialogExpander
{
    public string Text { get; set; }

    public string CollapsedButtonText { get; set; }

    public string ExpandedButtonText { get; set; }

    public TaskDialogExpanderPosition Position { get; set; }
}

public enum TaskDialogExpanderPosition
{
    AfterText
}

public class TaskDialogFootnote
{
    public string Text { get; set; }

    public TaskDialogIcon Icon { get; set; }
}
