// Stand-in for the host application's plug-in API (Quest.Toad.*): the base classes, interfaces and
// services that the plug-in uses. The host program itself is not rebuilt; example/ does its part.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;

namespace Quest.Toad.Controls
{
    /// <summary>
    /// The host's help provider: F1 on a control asks its help file for the control's topic.
    /// </summary>
    public class HelpTopicProvider : HelpProvider
    {
        public void SetHelpFile(Control control, string helpFile)
        {
            HelpNamespace = helpFile;
            SetShowHelp(control, true);
        }

        public void SetHelpTopic(Control control, string topic)
        {
            SetHelpNavigator(control, HelpNavigator.Topic);
            SetHelpKeyword(control, topic);
        }
    }

    public class BaseUserControl : UserControl
    {
        protected HelpTopicProvider helpTopicProvider = new HelpTopicProvider();
    }
}

namespace Quest.Toad.Settings
{
    /// <summary>
    /// A page of the host's options dialog.
    /// </summary>
    public interface IConfigControl
    {
        string Caption { get; set; }

        string GetToolTip(Control control);

        void SaveConfig();
    }
}

namespace Quest.Toad.Plugin
{
    /// <summary>
    /// Gives the host the icons of a plug-in's commands: keys to indexes of the image list.
    /// </summary>
    public interface IAssemblyExtension
    {
        object GetIconsType();

        ImageList GetImageList();
    }

    public static class Plugin
    {
        static Plugin()
        {
            ApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PluginHost", "Plugins");
        }

        /// <summary>
        /// The host's data folder for plug-ins.
        /// </summary>
        public static string ApplicationDataDirectory { get; set; }
    }
}

namespace Quest.Toad.Db
{
    public interface IConnection { }
}

namespace Quest.Toad.ActionManagement
{
    /// <summary>
    /// An action of the host that opens a document of the given type.
    /// </summary>
    public class ActionEntry
    {
        public ActionEntry(Type documentType)
        {
            DocumentType = documentType;
        }

        public Type DocumentType { get; private set; }
    }
}

namespace Quest.Toad.Gui
{
    public interface IBarPublisher
    {
        void OnIdle(BarItem item);

        BarItem[] GetBarItems();

        void RemovedItems(BarItem[] items);
    }

    /// <summary>
    /// A document window of the host.
    /// </summary>
    public class DocumentForm : Form
    {
        private static int lastNumber;
        private readonly int number = ++lastNumber;

        /// <summary>
        /// Creates the entry's document and shows it, inside the host's main window when there is one.
        /// </summary>
        public static DocumentForm CreateDocument(ActionEntry entry)
        {
            DocumentForm document = (DocumentForm)Activator.CreateInstance(entry.DocumentType);
            document.MdiParent = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.IsMdiContainer);
            if (document.MdiParent != null)
                document.WindowState = FormWindowState.Maximized;
            document.Show();
            return document;
        }

        public string Caption { get; set; }

        public bool SupportsFiles { get; set; }

        public virtual bool IsModified { get; set; }

        public virtual bool CanSaveFile { get { return false; } }

        public virtual bool CanSaveFileAs { get { return false; } }

        public virtual bool CanPrint { get { return false; } }

        public virtual bool CanClose { get { return true; } }

        public virtual string FileName { get { return null; } }

        public virtual string ShortDisplayFileName { get { return Path.GetFileName(FileName); } }

        public virtual Db.IConnection Connection { get { return null; } }

        public virtual void DoFileSave(string file) { }

        public virtual void DoFileSaveAs(string file) { }

        public virtual void DoFileOpen(string file) { }

        public virtual void DoPrint(bool prompt) { }

        public virtual void DoPrintPreview() { }

        public virtual System.Drawing.Printing.PrintDocument GetPrintDocument() { return null; }

        /// <summary>
        /// "Caption:name", the name being "New" and the document's number while it has no file,
        /// with a '*' when it is modified.
        /// </summary>
        public string DocumentTitle()
        {
            string name = ShortDisplayFileName;
            return Caption + ":" + (string.IsNullOrEmpty(name) ? "New" + number : name) + (IsModified ? "*" : string.Empty);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = !CanClose;
            base.OnFormClosing(e);
        }
    }

    public class ActionDocument : DocumentForm { }
}

namespace Quest.Toad.Gui.Confirmations
{
    public enum ConfirmationButtons { YesNoCancel }

    /// <summary>
    /// A question that the user answers with Yes, No or Cancel.
    /// </summary>
    public class ConfirmationForm : Form
    {
        public static DialogResult Show(ConfirmationButtons buttons, Icon icon, string title, string message, string details, IWin32Window owner)
        {
            using (ConfirmationForm form = new ConfirmationForm())
            {
                form.Text = title;
                form.Icon = icon;
                form.Size = new Size(400, 160);
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(new Label { Name = "message", Text = details == null ? message : message + "\n\n" + details, Dock = DockStyle.Fill, Padding = new Padding(10) });
                FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
                foreach (DialogResult result in new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes })
                    buttonPanel.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
                form.Controls.Add(buttonPanel);
                form.CancelButton = (IButtonControl)buttonPanel.Controls[0];
                return form.ShowDialog(owner);
            }
        }
    }
}
