// Stand-in for the DevExpress WinForms controls (XtraEditors, XtraBars), which cannot be had here:
// plain WinForms controls with only the members that the plug-in calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils
{
    /// <summary>
    /// The colours of a control; BackColor is applied to it while Options.UseBackColor is set.
    /// </summary>
    public class AppearanceObject
    {
        private readonly Control control;
        private Color backColor;

        public AppearanceObject(Control control)
        {
            this.control = control;
            Options = new AppearanceOptions(this);
        }

        public AppearanceOptions Options { get; private set; }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Apply(); }
        }

        internal void Apply()
        {
            if (Options.UseBackColor)
                control.BackColor = backColor;
        }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject appearance;
        private bool useBackColor;

        internal AppearanceOptions(AppearanceObject appearance)
        {
            this.appearance = appearance;
        }

        public bool UseBackColor
        {
            get { return useBackColor; }
            set { useBackColor = value; appearance.Apply(); }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        public object EditValue { get; private set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None }

    public enum LineLocation { Default, Center }

    /// <summary>
    /// The settings of an editor: Caption is its text, AutoWidth sizes it to that text.
    /// </summary>
    public class RepositoryItem : ISupportInitialize
    {
        private readonly Control editor;

        public RepositoryItem(Control editor)
        {
            this.editor = editor;
            Appearance = new AppearanceObject(editor);
        }

        public AppearanceObject Appearance { get; private set; }

        public BorderStyles BorderStyle { get; set; }

        public string Caption
        {
            get { return editor.Text; }
            set { editor.Text = value; }
        }

        public bool AutoWidth
        {
            get { return editor.AutoSize; }
            set { editor.AutoSize = value; }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            BorderStyle = BorderStyles.Default;
        }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>
    /// A link whose text is EditValue; clicking it raises OpenLink.
    /// </summary>
    public class HyperLinkEdit : LinkLabel
    {
        public HyperLinkEdit()
        {
            Properties = new RepositoryItem(this);
        }

        public event OpenLinkEventHandler OpenLink;

        public RepositoryItem Properties { get; private set; }

        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            if (OpenLink != null)
                OpenLink(this, new OpenLinkEventArgs(EditValue));
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItem(this);
        }

        public RepositoryItem Properties { get; private set; }
    }

    /// <summary>
    /// A label that sizes itself to its text unless AutoSizeMode is None, and can draw a line
    /// across itself.
    /// </summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }

        public bool LineVisible { get; set; }

        public LineLocation LineLocation { get; set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; }
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (LineVisible)
            {
                int y = LineLocation == LineLocation.Center ? Height / 2 : Height - 1;
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, y, Width, y);
            }
        }
    }
}

namespace DevExpress.XtraBars
{
    /// <summary>
    /// An item that a host puts on a tool bar or a status bar; Caption is its text.
    /// </summary>
    public class BarItem : ToolStripButton
    {
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarStaticItem : BarItem { }
}
