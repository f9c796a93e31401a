/*
 * Tests the plug-in's document window from end to end on loopback addresses. Each test starts a
 * document and answers its discovery wizard through UI.Answer, then waits for the background run
 * to finish. It then checks the server rows, the status bar captions and the files in a data
 * folder made new for each test. xUnit builds a new instance for each test, so the constructor
 * runs every time: it opens a listening port and reserves a closed one. Dispose stops the listener
 * and disposes every open PluginDocument, so a later test finds only its own documents. WaitForRun
 * takes an enabled NewProject button as the sign that no run is in progress.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.ServerDiscovery.Engine.Configuration;
using Quest.ServerDiscovery.UI.Wizard;
using Quest.Toad.ActionManagement;
using Quest.Toad.Gui.Confirmations;
using Xunit;

namespace Quest.Toad.ToadServerDiscovery.Tests
{
    /// <summary>
    /// Drives the discovery document as the host does, on loopback addresses: one where a server
    /// listens, others where nothing does.
    /// </summary>
    public class DocumentTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port. The listener must stay started for the online
        /// address to accept connections; ChangeProject… stops it on purpose to turn that address
        /// offline.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string folder = UI.NewFolder();
        /// <summary>
        /// online is host:port of the open listener, and offline is a port that was free a moment
        /// ago and now has nothing listening on it.
        /// </summary>
        private readonly string online, offline;

        public DocumentTests()
        {
            // Starting binds the listener, so the port read on the next line is the one the system
            // chose, not 0.
            listener.Start();
            online = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            offline = ClosedAddress();
            // A first connection under a new runtime can take longer than the default timeout.
            DiscoveryOptions.SetDiscoveryUserFolder(folder);
            DiscoveryOptions.Instance.PingTimeout = 3000;
        }

        public void Dispose()
        {
            listener.Stop();
            // The forms are copied with ToList first, because disposing a form takes it out of
            // Application.OpenForms while the loop would still be enumerating it.
            foreach (PluginDocument document in Application.OpenForms.OfType<PluginDocument>().ToList())
                document.Dispose();
        }

        /// <summary>
        /// Binds port 0 to learn a free port number, then stops at once, leaving an address where
        /// nothing listens; each call can give a different port.
        /// </summary>
        private static string ClosedAddress()
        {
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            string address = "127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            return address;
        }

        private static void StartPlugin()
        {
            PluginDocument.StartPlugin(new ActionEntry(typeof(PluginDocument)));
        }

        /// <summary>
        /// Lists the addresses in the wizard and finishes it, or cancels it when there are none.
        /// </summary>
        private static void Finish(DiscoveryWizard wizard, params string[] addresses)
        {
            UI.Find<TextBox>(wizard, "addressBox").Lines = addresses;
            // An empty list cancels instead of finishing, so Start() with no arguments gives a
            // document with nothing discovered, which the tests then fill by opening a file or
            // running ChangeProject.
            UI.Click(wizard, addresses.Length == 0 ? "Cancel" : "Finish");
        }

        /// <summary>
        /// Starts the plug-in, answers its wizard with the addresses and waits for the run.
        /// </summary>
        private static PluginDocument Start(params string[] addresses)
        {
            // Answer returns only after StartPlugin has returned. Last picks the newest document,
            // since documents from earlier Start calls in the same test stay open until Dispose.
            Assert.True(UI.Answer<DiscoveryWizard>(StartPlugin, wizard => Finish(wizard, addresses)));
            PluginDocument document = Application.OpenForms.OfType<PluginDocument>().Last();
            WaitForRun(document);
            return document;
        }

        private static void WaitForRun(PluginDocument document)
        {
            // A button on no bar that exists only for OnIdle to set its Enabled. The test
            // OnIdleEnablesOnlyTheProjectButtons expects this flag to be off while a run is going,
            // which is why the loop can wait on it.
            BarButtonItem newProject = new BarButtonItem { Name = "NewProject" };
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                // DoEvents pumps the test thread's message queue, so work that the run posts back
                // to the window thread can complete.
                Application.DoEvents();
                Thread.Sleep(10);
                document.OnIdle(newProject);
            }
            while (!newProject.Enabled && watch.Elapsed.TotalSeconds < 20);
            Assert.True(newProject.Enabled);
        }

        private static string Rows(PluginDocument document)
        {
            return string.Join("; ", UI.Find<ListView>(document, "serverList").Items.Cast<ListViewItem>().Select(item => string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text))));
        }

        private static string Counts(PluginDocument document)
        {
            // Skip(1) drops the first bar item, the "Last discovery" date, whose value changes
            // from run to run; the four count captions remain.
            return string.Join(", ", document.GetBarItems().Skip(1).Select(item => item.Caption));
        }

        [Fact]
        public void StartPluginOpensTheDocumentAndTheWizardOnlyWhenAsked()
        {
            // With no addresses, Finish cancels the wizard, yet the test still expects a document
            // and a discovery log in the data folder.
            Assert.True(UI.Answer<DiscoveryWizard>(StartPlugin, wizard => Finish(wizard)));
            PluginDocument document = Application.OpenForms.OfType<PluginDocument>().Single();
            Assert.Equal(DiscoveryOptions.DiscoveryAppName, document.Caption);
            Assert.True(File.Exists(Path.Combine(folder, "Discovery.log")));

            // With ShowWizardOnStartup off, no wizard is shown, so Answer returns false, but a
            // second document still opens beside the first.
            DiscoveryOptions.Instance.ShowWizardOnStartup = false;
            Assert.False(UI.Answer<DiscoveryWizard>(StartPlugin, wizard => Finish(wizard)));
            Assert.Equal(2, Application.OpenForms.OfType<PluginDocument>().Count());
        }

        [Fact]
        public void NewProjectChecksEachServer()
        {
            // The listening address is expected as Online and the closed one as Offline, both New
            // because there is no baseline; the run leaves the document modified and writes its
            // counts to Discovery.log.
            PluginDocument document = Start(online, offline);
            Assert.Equal(online + " Online New; " + offline + " Offline New", Rows(document));
            Assert.Equal("New servers: 2, Changed servers: 0, Missing servers: 0, Unchanged servers: 0", Counts(document));
            Assert.True(document.IsModified);
            Assert.Contains("2 new, 0 changed, 0 missing, 0 unchanged", File.ReadAllText(Path.Combine(folder, "Discovery.log")));
        }

        [Fact]
        public void SavedDocumentOpensAsItWas()
        {
            PluginDocument saved = Start(online, offline);
            string file = Path.Combine(folder, "servers.xml");
            // Saving under a name is expected to clear the modified flag.
            saved.DoFileSaveAs(file);
            Assert.False(saved.IsModified);

            // The second document starts empty because its wizard is cancelled. Matching rows and
            // matching captions, the last-run date included, therefore show that the file carries
            // both the servers and the run history.
            PluginDocument opened = Start();
            opened.DoFileOpen(file);
            Assert.Equal(file, opened.FileName);
            // ShortDisplayFileName is expected to be the file name without its folder.
            Assert.Equal("servers.xml", opened.ShortDisplayFileName);
            Assert.False(opened.IsModified);
            Assert.Equal(Rows(saved), Rows(opened));
            Assert.Equal(saved.GetBarItems().Select(item => item.Caption), opened.GetBarItems().Select(item => item.Caption));
        }

        /// <summary>
        /// Runs once keeping missing servers in the baseline and once removing them.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ChangeProjectComparesWithTheOpenedBaseline(bool keepMissing)
        {
            string file = Path.Combine(folder, "baseline.xml");
            // The saved baseline holds online as Online and offline as Offline, and is then opened
            // in a fresh document.
            Start(online, offline).DoFileSave(file);
            PluginDocument document = Start();
            document.DoFileOpen(file);
            // With the listener stopped, online answers no more, so against the baseline it turns
            // Offline and counts as Changed.
            listener.Stop();
            DiscoveryOptions.Instance.DontRemoveMissingServersFromBaseline = keepMissing;
            string added = ClosedAddress();
            string[] listed = null;

            // The wizard is expected to open with the baseline's addresses in their order. The
            // answer keeps online, drops offline and adds a new closed address: one changed, one
            // missing, one new.
            Assert.True(UI.Answer<DiscoveryWizard>(document.ChangeProject, wizard =>
            {
                listed = UI.Find<TextBox>(wizard, "addressBox").Lines;
                Finish(wizard, online, added);
            }));
            WaitForRun(document);
            Assert.Equal(new[] { online, offline }, listed);
            // The missing server is expected as a row, after the others, only when it is kept,
            // while the counts are the same for both values.
            Assert.Equal(online + " Offline Changed; " + added + " Offline New" + (keepMissing ? "; " + offline + " Offline Missing" : ""), Rows(document));
            Assert.Equal("New servers: 1, Changed servers: 1, Missing servers: 1, Unchanged servers: 0", Counts(document));
            // Saving back over the opened file shows whether the stored baseline still holds the
            // missing server.
            document.DoFileSave(document.FileName);
            Assert.Equal(keepMissing, File.ReadAllText(file).Contains(offline));
        }

        [Fact]
        public void OnIdleEnablesOnlyTheProjectButtons()
        {
            PluginDocument document = Start();
            // Besides the two project buttons, a button with another name and a static item named
            // NewProject, both disabled, check that OnIdle goes by item type as well as by name.
            BarButtonItem newProject = new BarButtonItem { Name = "NewProject" }, changeProject = new BarButtonItem { Name = "ChangeProject" }, other = new BarButtonItem { Name = "Other", Enabled = false };
            BarStaticItem staticItem = new BarStaticItem { Name = "NewProject", Enabled = false };
            Action idle = () => { foreach (BarItem item in new BarItem[] { newProject, changeProject, other, staticItem }) document.OnIdle(item); };
            // With no document yet, only NewProject is expected to turn on; ChangeProject needs a
            // document.
            idle();
            Assert.Equal(new[] { true, false, false, false }, new[] { newProject.Enabled, changeProject.Enabled, other.Enabled, staticItem.Enabled });

            // NewProject returns once the wizard is answered, while the run goes on, so both
            // project buttons are expected off right after it.
            Assert.True(UI.Answer<DiscoveryWizard>(document.NewProject, wizard => Finish(wizard, online)));
            idle();
            Assert.Equal(new[] { false, false }, new[] { newProject.Enabled, changeProject.Enabled });
            WaitForRun(document);
            idle();
            // After the run, both project buttons are back on, and the two other items are still
            // untouched.
            Assert.Equal(new[] { true, true, false, false }, new[] { newProject.Enabled, changeProject.Enabled, other.Enabled, staticItem.Enabled });
            // Captions are compared only up to the colon, because their values vary.
            Assert.Equal(new[] { "Last discovery", "New servers", "Changed servers", "Missing servers", "Unchanged servers" }, document.GetBarItems().Select(item => item.Caption.Split(':')[0]));
        }

        [Fact]
        public void ClosingAModifiedDocumentAsksToSaveIt()
        {
            PluginDocument document = Start(offline);
            string title = document.DocumentTitle();
            // The title is expected as the caption, ":New" with a number, then "*" for unsaved
            // changes, for example "Discovery:New1*".
            Assert.Matches("^" + document.Caption + @":New\d+\*$", title);
            string message = null;

            // Cancel in the save prompt must keep the document open; the prompt is expected to
            // name it by the title part after the colon, without the star.
            Assert.True(UI.Answer<ConfirmationForm>(document.Close, form =>
            {
                message = UI.Find<Label>(form, "message").Text;
                UI.Click(form, "Cancel");
            }));
            Assert.Contains(title.Substring(document.Caption.Length + 1).TrimEnd('*') + "?", message);
            Assert.False(document.IsDisposed);

            // "No" closes without saving, so no XML file may appear in the data folder.
            Assert.True(UI.Answer<ConfirmationForm>(document.Close, form => UI.Click(form, "No")));
            Assert.True(document.IsDisposed);
            Assert.False(document.IsModified);
            Assert.Empty(Directory.GetFiles(folder, "*.xml"));
        }

        [Fact]
        public void PrintPreviewDrawsTheList()
        {
            PluginDocument document = Start(online, offline);
            Assert.True(document.CanPrint);
            int pages = 0;
            // A PreviewPrintController renders the pages into memory, so they can be counted
            // without a printer.
            Assert.True(UI.Answer<PrintPreviewDialog>(document.DoPrintPreview, dialog =>
            {
                System.Drawing.Printing.PreviewPrintController preview = new System.Drawing.Printing.PreviewPrintController();
                dialog.Document.PrintController = preview;
                dialog.Document.Print();
                pages = preview.GetPreviewPageInfo().Length;
                dialog.Close();
            }));
            // Two servers and the date line fit on one page.
            Assert.Equal(1, pages);
        }
    }
}
