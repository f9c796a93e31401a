/*
 * Hosts one discovery control in a document window and forwards the host's file, print, close and
 * toolbar requests to it. The constructor sets the discovery user folder, starts the log in that
 * folder and only then creates the control. StartPlugin creates the document through the host and
 * may open a new project right away. OnIdle keeps two toolbar buttons in step with the control,
 * and CanClose asks whether to save unsaved changes. Most members simply read or write through the
 * one MainControl field, which holds the document's state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;

using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.ServerDiscovery.UI;
using Quest.Toad.Plugin;
using Quest.ServerDiscovery.Engine;
using Quest.ServerDiscovery.UI.Wizard;
using DevExpress.XtraBars;
using Quest.Toad.Controls;
using Quest.ServerDiscovery.Engine.Configuration;
using Quest.Toad.ToadServerDiscovery.Properties;

namespace Quest.Toad.ToadServerDiscovery
{
    public class PluginDocument : ActionDocument, IBarPublisher
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The one embedded control; file name, modified state, save, print and status items all
        /// come from it.
        /// </summary>
        private MainControl m_ctl;

        public PluginDocument()
        {
            InitializeComponent();

            this.Caption = DiscoveryOptions.DiscoveryAppName;
            // Must run before the next line, because the log path is built from
            // DiscoveryUserFolder.
            DiscoveryOptions.SetDiscoveryUserFolder(Toad.Plugin.Plugin.ApplicationDataDirectory);
            Logger.Init(DiscoveryOptions.DiscoveryUserFolder + "Discovery.log");
            m_ctl = new MainControl();
            m_ctl.Dock = DockStyle.Fill;
            this.SupportsFiles = true;
            this.Controls.Add(m_ctl);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #region Public Methods

        protected override void OnLoad(EventArgs e)
        {
            // Called before base.OnLoad, so history visibility is already set when Load handlers
            // run.
            this.m_ctl.SetHistoryVisibility();
            base.OnLoad(e);
        }

        public static void StartPlugin(Quest.Toad.ActionManagement.ActionEntry entry)
        {
            // The result is cast to PluginDocument, so the entry has to produce this type or the
            // cast throws InvalidCastException.
            PluginDocument doc = (PluginDocument)DocumentForm.CreateDocument(entry);
            doc.m_ctl.Size = doc.ClientSize;

            // The wizard opens only when ShowWizardOnStartup, the flag edited on the general
            // options page, is true.
            if (DiscoveryOptions.Instance.ShowWizardOnStartup)
            {
                doc.NewProject();
            }
        }

        #endregion

        #region IBarPublisher Members

        public void OnIdle(DevExpress.XtraBars.BarItem item)
        {
            if (item is DevExpress.XtraBars.BarButtonItem)
            {
                BarButtonItem btnItem = (BarButtonItem)item;
                // Buttons are matched by Name. Items that are not BarButtonItem, or that have any
                // other name, keep their current Enabled state.
                switch (btnItem.Name)
                {
                    case "NewProject":
                        btnItem.Enabled = m_ctl.NewDiscoveryEnable;
                        break;
                    case "ChangeProject":
                        btnItem.Enabled = m_ctl.ChangeDiscoveryEnable;
                        break;
                }
            }
        }

        public void NewProject()
        {
            this.m_ctl.CreateNewDocument();
        }

        public void ChangeProject() 
        {
            this.m_ctl.ChangeDiscoveryDocument();
        }

        #endregion

        #region DocumentForm Overrides

        public override void DoFileSave(string file)
        {
            m_ctl.Save(file);
        }

        public override bool CanSaveFile
        {
            get
            {
                return m_ctl.CouldSave;
            }
        }

        public override bool CanPrint
        {
            get
            {
                return m_ctl.CanPrint;
            }
        }

        public override void DoFileOpen(string file)
        {
            m_ctl.Open(file);
        }

        public override void DoPrint(bool prompt)
        {
            // The prompt argument is ignored; the control's print path runs either way.
            m_ctl.DoPrint();
        }

        public override void DoPrintPreview()
        {
            m_ctl.DoPrintPreview();
        }

        public override System.Drawing.Printing.PrintDocument GetPrintDocument()
        {
            return null;
        }

        public override bool CanSaveFileAs
        {
            get
            {
                return m_ctl.CouldSave;
            }
        }

        public override void DoFileSaveAs(string file)
        {
            m_ctl.Save(file);
        }

        public override string FileName
        {
            get { return m_ctl.DocumentFileName; }
        }

        public override string ShortDisplayFileName
        {
            get
            {
                // Gives only the file name part, so "dir\b.xml" yields "b.xml". When no file is
                // set, it returns an empty string.
                if (!string.IsNullOrEmpty(m_ctl.DocumentFileName))
                    return System.IO.Path.GetFileName(m_ctl.DocumentFileName);

                return string.Empty;
            }
        }
        /// <summary>
        /// Indicates whether this document has been changed.
        /// </summary>
        public override bool IsModified
        {
            get { return m_ctl.CurrentDocumentChanged; }
            set { m_ctl.CurrentDocumentChanged = value; }
        }
   
        public override Toad.Db.IConnection Connection
        {
            get { return null; }
        }

        public override bool CanClose
        {
            get
            {
                // An unmodified document closes at once, with no prompt.
                bool retValue = !IsModified;

                if (!retValue)
                {
                    string message = string.Empty;

					if (string.IsNullOrEmpty(FileName))
					{
						// For an untitled document, trailing asterisks are trimmed and the first
						// Caption.Length + 1 characters are dropped. For example, Caption "Abc"
						// with title "Abc Doc1*" gives "Doc1".
						string title = this.DocumentTitle();

						title = title.TrimEnd('*');
						title = title.Substring(Caption.Length + 1);
						message = string.Format(Resources.SaveChangesTo, title);
					}
					else
						message = string.Format(Resources.SaveChangesTo, ShortDisplayFileName);

                    DialogResult dialogResult = ConfirmationForm.Show(ConfirmationButtons.YesNoCancel, SystemIcons.Question, Resources.ModifiedFile, message, null, null);
                    

                    // Yes saves to the current FileName before closing, and No closes without
                    // saving.
                    if (dialogResult == DialogResult.Yes)
                        m_ctl.Save(FileName);

                    // Yes and No both clear IsModified and return true. Cancel leaves the document
                    // modified and returns false.
                    retValue = (dialogResult != DialogResult.Cancel);
                    IsModified = !retValue;
                }

                return retValue;
            }
        }

#endregion


        #region IBarPublisher Members


        /// <summary>
        /// Hands the host the control's five status items: discovery date and new, changed, missed
        /// and unchanged servers.
        /// </summary>
        public BarItem[] GetBarItems()
        {
            return new BarItem[]  { 
                              this.m_ctl.BarStaticItemDateDiscovery,
                              this.m_ctl.BarStaticItemServerNew,
                              this.m_ctl.BarStaticItemServerChanged,
                              this.m_ctl.BarStaticItemServerMissed,
                              this.m_ctl.BarStaticItemServerUnchanged
            };
        }

        #endregion


        #region IBarPublisher Members


        public void RemovedItems(BarItem[] items)
        {
        }

        #endregion
    }
}
