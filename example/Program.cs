// The host's part for the plug-in, and no more: a main window whose documents open inside it, the
// plug-in's toolbar buttons and status items, the File menu and the options dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Gui;
using Quest.Toad.Settings;
using Quest.Toad.ToadServerDiscovery;
using Quest.Toad.ToadServerDiscovery.Options;

/// <summary>
/// A main window that holds the plug-in's documents as MDI children. Its toolbar buttons and File
/// menu act on whichever DocumentForm child is active. An idle handler keeps their enabled states,
/// the status bar items and the child titles in step with that child.
/// </summary>
internal class HostWindow : Form
{
    /// <summary>
    /// The action handed to the plug-in at start and used again by File &gt; Open. Its document
    /// type is PluginDocument, which DocumentForm.CreateDocument creates.
    /// </summary>
    private readonly ActionEntry entry = new ActionEntry(typeof(PluginDocument));
    /// <summary>
    /// A button's Name is also the name of the public parameterless method that its click calls by
    /// reflection on the active document, so the two names must stay alike.
    /// </summary>
    private readonly BarButtonItem[] buttons = { new BarButtonItem { Name = "NewProject", Caption = "New project" }, new BarButtonItem { Name = "ChangeProject", Caption = "Change project" } };
    private readonly StatusStrip statusBar = new StatusStrip();
    /// <summary>
    /// File menu items keyed by their text, so that UpdateCommands can find them; the keys must
    /// match the texts passed to AddFileItem.
    /// </summary>
    private readonly Dictionary<string, ToolStripMenuItem> fileMenu = new Dictionary<string, ToolStripMenuItem>();
    /// <summary>
    /// The document whose bar items are on the status bar now, or null. Each idle pass compares it
    /// with the active child to notice a switch.
    /// </summary>
    private IBarPublisher publisher;

    private HostWindow()
    {
        Text = "Plug-in host";
        IsMdiContainer = true;
        Size = new System.Drawing.Size(900, 600);
        ImageExtension icons = new ImageExtension();
        // GetIconsType returns object; the cast expects the plug-in to give a dictionary from icon
        // key to index in the image list.
        Dictionary<string, int> iconKeys = (Dictionary<string, int>)icons.GetIconsType();
        ImageList images = icons.GetImageList();
        ToolStrip toolBar = new ToolStrip();
        foreach (BarButtonItem button in buttons)
        {
            // Only the NewProject button has an icon key of its own; every other button takes the
            // "EditProject" icon.
            button.Image = images.Images[iconKeys[button.Name == "NewProject" ? "NewProject" : "EditProject"]];
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // Document is read at click time, not when the handler is made, so the button acts on
            // whichever child is active at that moment.
            button.Click += delegate { Document.GetType().GetMethod(button.Name).Invoke(Document, null); };
            toolBar.Items.Add(button);
        }
        MenuStrip menu = new MenuStrip();
        ToolStripMenuItem file = new ToolStripMenuItem("&File");
        AddFileItem(file, "Open", delegate { Open(); });
        AddFileItem(file, "Save", delegate { Document.DoFileSave(Document.FileName); });
        AddFileItem(file, "Save As", delegate { SaveAs(); });
        AddFileItem(file, "Print", delegate { Document.DoPrint(true); });
        AddFileItem(file, "Print Preview", delegate { Document.DoPrintPreview(); });
        AddFileItem(file, "Close", delegate { Document.Close(); });
        ToolStripMenuItem tools = new ToolStripMenuItem("&Tools");
        tools.DropDownItems.Add("&Options...", null, delegate { ShowOptions(); });
        menu.Items.Add(file);
        menu.Items.Add(tools);
        Controls.Add(toolBar);
        Controls.Add(menu);
        Controls.Add(statusBar);
        MainMenuStrip = menu;
        // Runs after each batch of window messages, so commands and titles follow the active child
        // without the documents raising any events.
        Application.Idle += delegate { UpdateCommands(); };
    }

    private DocumentForm Document
    {
        // Null when no child is open or the active child is not a DocumentForm. UpdateCommands
        // checks for this, while the menu handlers depend on their items being disabled then.
        get { return ActiveMdiChild as DocumentForm; }
    }

    [STAThread]
    private static void Main()
    {
        Application.Run(new HostWindow());
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // The plug-in starts only once the window is shown. By then the window is in
        // Application.OpenForms, where CreateDocument looks for an MDI container to parent new
        // documents.
        PluginDocument.StartPlugin(entry);
    }

    private void AddFileItem(ToolStripMenuItem file, string text, EventHandler click)
    {
        // Set through the indexer, so a repeated text replaces the earlier dictionary entry,
        // although both items stay in the menu.
        fileMenu[text] = (ToolStripMenuItem)file.DropDownItems.Add(text, null, click);
    }

    private void UpdateCommands()
    {
        DocumentForm document = Document;
        // Reference comparison: the status bar is rebuilt only when the active publisher changes,
        // including a change to or from null.
        if (document as IBarPublisher != publisher)
            PublishBarItems();
        foreach (BarButtonItem button in buttons)
        {
            // A publishing document decides each button's state; when the active child is not a
            // publisher, all buttons are disabled.
            if (document is IBarPublisher)
                ((IBarPublisher)document).OnIdle(button);
            else
                button.Enabled = false;
        }
        bool files = document != null && document.SupportsFiles;
        // Open is allowed with no document open, or when the active one supports files. For
        // example, an active document with SupportsFiles false disables Open.
        fileMenu["Open"].Enabled = document == null || files;
        fileMenu["Save"].Enabled = files && document.CanSaveFile;
        fileMenu["Save As"].Enabled = files && document.CanSaveFileAs;
        fileMenu["Print"].Enabled = fileMenu["Print Preview"].Enabled = document != null && document.CanPrint;
        fileMenu["Close"].Enabled = document != null;
        // Every document child's title is refreshed on each idle pass, so a new file name or
        // modified flag shows without an event.
        foreach (DocumentForm child in MdiChildren.OfType<DocumentForm>())
            child.Text = child.DocumentTitle();
    }

    private void PublishBarItems()
    {
        // The old items come off the bar before the previous publisher is told of them through
        // RemovedItems; only BarItem entries are passed.
        if (publisher != null)
        {
            BarItem[] items = statusBar.Items.OfType<BarItem>().ToArray();
            statusBar.Items.Clear();
            publisher.RemovedItems(items);
        }
        publisher = Document as IBarPublisher;
        if (publisher != null)
            statusBar.Items.AddRange(publisher.GetBarItems());
    }

    private void Open()
    {
        using (OpenFileDialog dialog = new OpenFileDialog())
            if (dialog.ShowDialog(this) == DialogResult.OK)
                DocumentForm.CreateDocument(entry).DoFileOpen(dialog.FileName);
    }

    private void SaveAs()
    {
        using (SaveFileDialog dialog = new SaveFileDialog { FileName = Document.ShortDisplayFileName })
            if (dialog.ShowDialog(this) == DialogResult.OK)
                Document.DoFileSaveAs(dialog.FileName);
    }

    private void ShowOptions()
    {
        using (Form dialog = new Form { Text = "Options", Size = new System.Drawing.Size(700, 520), StartPosition = FormStartPosition.CenterParent })
        {
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            // Every page must also be a Control, as the casts below require.
            IConfigControl[] pages = { new GeneralOptionsPage { Caption = "General" }, new LoginsOptionsPage { Caption = "Logins" }, new OptionsDiscoveryPage { Caption = "Discovery" } };
            foreach (IConfigControl page in pages)
            {
                TabPage tab = new TabPage(page.Caption);
                ((Control)page).Dock = DockStyle.Fill;
                tab.Controls.Add((Control)page);
                tabs.TabPages.Add(tab);
            }
            FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttonPanel.Controls.Add(cancel);
            buttonPanel.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            dialog.Controls.Add(tabs);
            dialog.Controls.Add(buttonPanel);
            dialog.CancelButton = cancel;
            // Pages are saved only on OK, each through its own SaveConfig and in tab order. Cancel
            // or closing the dialog leaves all pages unsaved.
            if (dialog.ShowDialog(this) == DialogResult.OK)
                foreach (IConfigControl page in pages)
                    page.SaveConfig();
        }
    }
}
