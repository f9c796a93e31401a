// Stand-in for the discovery library's main screen (Quest.ServerDiscovery.UI.MainControl), which
// cannot be had here: the servers of a discovery document, its run history, files and printing.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using Quest.ServerDiscovery.Engine;
using Quest.ServerDiscovery.Engine.Configuration;
using Quest.ServerDiscovery.UI.Wizard;

namespace Quest.ServerDiscovery.UI
{
    public class MainControl : UserControl
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(DiscoveryDocument));
        private readonly ListView serverList = new ListView { Name = "serverList", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly ListView historyList = new ListView { Name = "historyList", Dock = DockStyle.Bottom, View = View.Details, Height = 120 };
        private DiscoveryDocument document;
        private bool running;

        public MainControl()
        {
            serverList.Columns.Add("Address", 200);
            serverList.Columns.Add("State", 100);
            serverList.Columns.Add("Status", 100);
            foreach (string column in new[] { "Date", "New", "Changed", "Missing", "Unchanged" })
                historyList.Columns.Add(column, column == "Date" ? 150 : 80);
            Controls.Add(serverList);
            Controls.Add(historyList);
            BarStaticItemDateDiscovery = new BarStaticItem();
            BarStaticItemServerNew = new BarStaticItem();
            BarStaticItemServerChanged = new BarStaticItem();
            BarStaticItemServerMissed = new BarStaticItem();
            BarStaticItemServerUnchanged = new BarStaticItem();
            ShowDocument();
        }

        public BarStaticItem BarStaticItemDateDiscovery { get; private set; }

        public BarStaticItem BarStaticItemServerNew { get; private set; }

        public BarStaticItem BarStaticItemServerChanged { get; private set; }

        public BarStaticItem BarStaticItemServerMissed { get; private set; }

        public BarStaticItem BarStaticItemServerUnchanged { get; private set; }

        public string DocumentFileName { get; private set; }

        public bool CurrentDocumentChanged { get; set; }

        public bool CouldSave
        {
            get { return document != null; }
        }

        public bool CanPrint
        {
            get { return document != null && document.Servers.Count > 0; }
        }

        public bool NewDiscoveryEnable
        {
            get { return !running; }
        }

        public bool ChangeDiscoveryEnable
        {
            get { return document != null && !running; }
        }

        public void CreateNewDocument()
        {
            StartDiscovery(new string[0], null);
        }

        /// <summary>
        /// Runs the discovery again on the document's servers, with the document as the baseline.
        /// </summary>
        public void ChangeDiscoveryDocument()
        {
            StartDiscovery(document.Servers.Select(server => server.Address), document);
        }

        public void SetHistoryVisibility()
        {
            historyList.Visible = document != null && document.History.Count > 0;
        }

        /// <summary>
        /// Writes the document to the file, asking for a name first when it has none.
        /// </summary>
        public void Save(string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Discovery documents (*.xml)|*.xml" })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    file = dialog.FileName;
                }
            }
            using (FileStream stream = File.Create(file))
                serializer.Serialize(stream, document);
            DocumentFileName = file;
            CurrentDocumentChanged = false;
        }

        public void Open(string file)
        {
            using (FileStream stream = File.OpenRead(file))
                document = (DiscoveryDocument)serializer.Deserialize(stream);
            DocumentFileName = file;
            CurrentDocumentChanged = false;
            ShowDocument();
        }

        public void DoPrintPreview()
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = CreatePrintDocument(), Size = new Size(800, 600) })
                dialog.ShowDialog(this);
        }

        public void DoPrint()
        {
            using (PrintDialog dialog = new PrintDialog { Document = CreatePrintDocument() })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    dialog.Document.Print();
        }

        private void StartDiscovery(IEnumerable<string> addresses, DiscoveryDocument baseline)
        {
            List<string> listed;
            using (DiscoveryWizard wizard = new DiscoveryWizard(addresses))
            {
                if (wizard.ShowDialog(this) != DialogResult.OK)
                    return;
                listed = wizard.Addresses;
            }
            running = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                DiscoveryDocument result = Discovery.Run(listed, baseline);
                BeginInvoke((MethodInvoker)delegate
                {
                    running = false;
                    document = result;
                    if (baseline == null)
                        DocumentFileName = null;
                    CurrentDocumentChanged = true;
                    ShowDocument();
                });
            });
        }

        private void ShowDocument()
        {
            DiscoveryDocument shown = document ?? new DiscoveryDocument();
            serverList.Items.Clear();
            foreach (Server server in shown.Servers)
                serverList.Items.Add(new ListViewItem(new[] { server.Address, server.State, server.Status }));
            historyList.Items.Clear();
            foreach (DiscoveryRun run in shown.History)
                historyList.Items.Add(new ListViewItem(new[] { run.Date.ToString("g"), run.New.ToString(), run.Changed.ToString(), run.Missing.ToString(), run.Unchanged.ToString() }));
            DiscoveryRun last = shown.History.LastOrDefault();
            BarStaticItemDateDiscovery.Caption = "Last discovery: " + (last == null ? "none" : last.Date.ToString("g"));
            last = last ?? new DiscoveryRun();
            BarStaticItemServerNew.Caption = "New servers: " + last.New;
            BarStaticItemServerChanged.Caption = "Changed servers: " + last.Changed;
            BarStaticItemServerMissed.Caption = "Missing servers: " + last.Missing;
            BarStaticItemServerUnchanged.Caption = "Unchanged servers: " + last.Unchanged;
            SetHistoryVisibility();
        }

        /// <summary>
        /// The date of the last run, then a line for each server, on as many pages as they need.
        /// </summary>
        private PrintDocument CreatePrintDocument()
        {
            PrintDocument print = new PrintDocument { DocumentName = DiscoveryOptions.DiscoveryAppName };
            int next = 0;
            print.BeginPrint += delegate { next = 0; };
            print.PrintPage += (sender, e) =>
            {
                Font font = Control.DefaultFont;
                float y = e.MarginBounds.Top, lineHeight = font.GetHeight(e.Graphics) * 1.5f;
                if (next == 0)
                {
                    e.Graphics.DrawString(BarStaticItemDateDiscovery.Caption, font, Brushes.Black, e.MarginBounds.Left, y);
                    y += 2 * lineHeight;
                }
                for (; next < document.Servers.Count && y + lineHeight <= e.MarginBounds.Bottom; next++, y += lineHeight)
                {
                    Server server = document.Servers[next];
                    e.Graphics.DrawString(server.Address, font, Brushes.Black, e.MarginBounds.Left, y);
                    e.Graphics.DrawString(server.State, font, Brushes.Black, e.MarginBounds.Left + 300, y);
                    e.Graphics.DrawString(server.Status, font, Brushes.Black, e.MarginBounds.Left + 450, y);
                }
                e.HasMorePages = next < document.Servers.Count;
            };
            return print;
        }
    }
}
