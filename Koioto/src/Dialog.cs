/*
 * Shows modal task dialogs centred on their owner window: a three-way trust choice for a plugin,
 * an error report with the exception kept in an expandable section, and a Direct3D 11 warning.
 * Each page takes its strings from resources and its caption from GetCaption. Only PluginTrust
 * returns a value, which it gets by mapping the clicked button back to a DialogResult.
 */
using System;
using System.Windows.Forms;
using Koioto.Plugin;
using Koioto.Properties;

namespace Koioto
{
    internal static class Dialog
    {
        /// <summary>
        /// The heading is the PluginTrust_Lead resource formatted with info.ClassName, so the user
        /// sees which plugin class is asking.
        /// </summary>
        internal static DialogResult PluginTrust(KoiotoPluginInfo info)
        {
            var yes = new TaskDialogCommandLinkButton(global::Koioto.Properties.Dialog.PluginTrust_Yes, global::Koioto.Properties.Dialog.PluginTrust_Yes_Desc);
            var no = new TaskDialogCommandLinkButton(global::Koioto.Properties.Dialog.PluginTrust_No, global::Koioto.Properties.Dialog.PluginTrust_No_Desc);
            var cancel = new TaskDialogCommandLinkButton(global::Koioto.Properties.Dialog.PluginTrust_Cancel, global::Koioto.Properties.Dialog.PluginTrust_Cancel_Desc);

            var page = new TaskDialogPage() { Caption = GetCaption(), Heading = string.Format(global::Koioto.Properties.Dialog.PluginTrust_Lead, info.ClassName), Text = global::Koioto.Properties.Dialog.PluginTrust_Text };

            page.Buttons.Add(yes);
            page.Buttons.Add(no);
            page.Buttons.Add(cancel);

            // ShowDialog blocks until the page closes and returns the button that closed it.
            var r = TaskDialog.ShowDialog(page, TaskDialogStartupLocation.CenterOwner);

            // The returned button is compared with the local instances, so only yes or no give Yes
            // or No. The cancel link and any other way of closing the dialog fall through to
            // Cancel.
            if (r == yes) return DialogResult.Yes;
            if (r == no) return DialogResult.No;

            return DialogResult.Cancel;
        }

        internal static void ErrorDialog(Exception e)
        {
            TaskDialogPage page = new TaskDialogPage()
            {
                Caption = GetCaption(),
                Heading = global::Koioto.Properties.Dialog.Error_Lead,
                Text = global::Koioto.Properties.Dialog.Error_Text,
                AllowCancel = false,
                Icon = TaskDialogIcon.Error,
            };

            // The expander holds e.ToString(), which includes the exception type, message and
            // stack trace, followed by a CRLF. It stays hidden until the user clicks the expand
            // button.
            page.Expander = new TaskDialogExpander()
            {
                CollapsedButtonText = global::Koioto.Properties.Dialog.Error_Collapsed,
                ExpandedButtonText = global::Koioto.Properties.Dialog.Error_Expanded,
                Text = string.Format("{0}\r\n", e.ToString()),
                Position = TaskDialogExpanderPosition.AfterText
            };

            page.Footnote = new TaskDialogFootnote() { Text = global::Koioto.Properties.Dialog.Error_Footer, Icon = TaskDialogIcon.Information };

            // OK is the only button, so this dialog offers nothing to choose.
            page.Buttons.Add(TaskDialogButton.OK);

            TaskDialog.ShowDialog(page, TaskDialogStartupLocation.CenterOwner);
        }

        internal static void Direct3D11()
        {
            TaskDialogPage page = new TaskDialogPage()
            {
                Caption = GetCaption(),
                Heading = global::Koioto.Properties.Dialog.Direct3D_Lead,
                Text = global::Koioto.Properties.Dialog.Direct3D_Text,
                AllowCancel = false,
                Icon = TaskDialogIcon.Warning,
            };

            page.Buttons.Add(TaskDialogButton.OK);

            TaskDialog.ShowDialog(page, TaskDialogStartupLocation.CenterOwner);
        }

        private static string GetCaption()
        {
            // The caption is the application name and version joined by one space, and every page
            // shares it.
            return $"{Common.Koioto} {Version.Koioto}";
        }
    }
}
