/*
 * Options page that edits which credentials server discovery tries for Windows and SQL Server
 * authentication. The constructor points DiscoveryOptions at the plugin's application data folder,
 * then copies the stored flags and login lists from the shared DiscoveryOptions.Instance into two
 * LoginsControl editors. SaveConfig copies the editor state back into Instance and persists it.
 * RestoreDefault only resets the editors.
 */
namespace Quest.Toad.ToadServerDiscovery.Options
{
    using System.Windows.Forms;
    using Quest.ServerDiscovery.Engine.Configuration;
    using Quest.Toad.Plugin;
    using Quest.Toad.Settings;
    using Quest.Toad.ToadServerDiscovery.Properties;

    public class LoginsOptionsPage : BaseOptionPage, IConfigControl
    {
        /// <summary>
        /// One editor for each kind of login; the LoginType set in InitializeComponent tells them
        /// apart.
        /// </summary>
        private Quest.ServerDiscovery.UI.LoginsControl sqlLoginsControl;
        private DevExpress.XtraEditors.PanelControl panelWinLogins;
        private DevExpress.XtraEditors.LabelControl lblWinLogins;
        private DevExpress.XtraEditors.LabelControl lblLineWinLogins;
        private DevExpress.XtraEditors.PanelControl panelSqlLogins;
        private DevExpress.XtraEditors.LabelControl lblLineSqlLogins;
        private DevExpress.XtraEditors.LabelControl lblSqlLogins;
        private Quest.ServerDiscovery.UI.LoginsControl winLoginsControl;

        public LoginsOptionsPage()
        {
            this.InitializeComponent();
            helpTopicProvider.SetHelpTopic(this, "4");

            // Runs before the first read of Instance below; OptionsDiscoveryPage makes the same
            // call in its constructor.
            DiscoveryOptions.SetDiscoveryUserFolder(Plugin.ApplicationDataDirectory);
            // Replaces the designer values, which set both flags to true on each editor.
            this.sqlLoginsControl.UseCurrentCredentials = DiscoveryOptions.Instance.UseCurrentLoginForSQLAuth;
            this.sqlLoginsControl.UseAdditionalCredentials = DiscoveryOptions.Instance.UseSQLLoginsList;
            this.sqlLoginsControl.SetLogins(DiscoveryOptions.Instance.SQLLogins);

            this.winLoginsControl.UseCurrentCredentials = DiscoveryOptions.Instance.UseCurrentLoginForWinAuth;
            this.winLoginsControl.UseAdditionalCredentials = DiscoveryOptions.Instance.UseWindowsLoginsList;
            this.winLoginsControl.SetLogins(DiscoveryOptions.Instance.WindowsLogins);
        }

        private void InitializeComponent()
        {
            this.winLoginsControl = new Quest.ServerDiscovery.UI.LoginsControl();
            this.sqlLoginsControl = new Quest.ServerDiscovery.UI.LoginsControl();
            this.panelWinLogins = new DevExpress.XtraEditors.PanelControl();
            this.lblLineWinLogins = new DevExpress.XtraEditors.LabelControl();
            this.lblWinLogins = new DevExpress.XtraEditors.LabelControl();
            this.panelSqlLogins = new DevExpress.XtraEditors.PanelControl();
            this.lblLineSqlLogins = new DevExpress.XtraEditors.LabelControl();
            this.lblSqlLogins = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelWinLogins)).BeginInit();
            this.panelWinLogins.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSqlLogins)).BeginInit();
            this.panelSqlLogins.SuspendLayout();
            this.SuspendLayout();
            // 
            // winLoginsControl
            // 
            this.winLoginsControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.winLoginsControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.winLoginsControl.Appearance.Options.UseBackColor = true;
            this.winLoginsControl.Location = new System.Drawing.Point(6, 26);
            this.winLoginsControl.LoginType = Quest.ServerDiscovery.Engine.Configuration.Logins.LoginType.Windows;
            this.winLoginsControl.Name = "winLoginsControl";
            this.winLoginsControl.Size = new System.Drawing.Size(632, 151);
            this.winLoginsControl.TabIndex = 1;
            this.winLoginsControl.UseAdditionalCredentials = true;
            this.winLoginsControl.UseCurrentCredentials = true;
            // 
            // sqlLoginsControl
            // 
            this.sqlLoginsControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.sqlLoginsControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.sqlLoginsControl.Appearance.Options.UseBackColor = true;
            this.sqlLoginsControl.Location = new System.Drawing.Point(6, 26);
            this.sqlLoginsControl.LoginType = Quest.ServerDiscovery.Engine.Configuration.Logins.LoginType.SqlServer;
            this.sqlLoginsControl.Name = "sqlLoginsControl";
            this.sqlLoginsControl.Size = new System.Drawing.Size(632, 151);
            this.sqlLoginsControl.TabIndex = 2;
            this.sqlLoginsControl.UseAdditionalCredentials = true;
            this.sqlLoginsControl.UseCurrentCredentials = true;
            // 
            // panelWinLogins
            // 
            this.panelWinLogins.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelWinLogins.Controls.Add(this.lblLineWinLogins);
            this.panelWinLogins.Controls.Add(this.lblWinLogins);
            this.panelWinLogins.Controls.Add(this.winLoginsControl);
            this.panelWinLogins.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelWinLogins.Location = new System.Drawing.Point(10, 10);
            this.panelWinLogins.Name = "panelWinLogins";
            this.panelWinLogins.Size = new System.Drawing.Size(639, 180);
            this.panelWinLogins.TabIndex = 3;
            // 
            // lblLineWinLogins
            // 
            this.lblLineWinLogins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLineWinLogins.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLineWinLogins.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.lblLineWinLogins.LineVisible = true;
            this.lblLineWinLogins.Location = new System.Drawing.Point(93, 11);
            this.lblLineWinLogins.Name = "lblLineWinLogins";
            this.lblLineWinLogins.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lblLineWinLogins.Size = new System.Drawing.Size(547, 2);
            this.lblLineWinLogins.TabIndex = 52;
            // 
            // lblWinLogins
            // 
            this.lblWinLogins.Location = new System.Drawing.Point(10, 4);
            this.lblWinLogins.Name = "lblWinLogins";
            this.lblWinLogins.Size = new System.Drawing.Size(73, 13);
            this.lblWinLogins.TabIndex = 2;
            this.lblWinLogins.Text = "Windows logins";
            // 
            // panelSqlLogins
            // 
            this.panelSqlLogins.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSqlLogins.Controls.Add(this.lblLineSqlLogins);
            this.panelSqlLogins.Controls.Add(this.lblSqlLogins);
            this.panelSqlLogins.Controls.Add(this.sqlLoginsControl);
            this.panelSqlLogins.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelSqlLogins.Location = new System.Drawing.Point(10, 194);
            this.panelSqlLogins.Name = "panelSqlLogins";
            this.panelSqlLogins.Size = new System.Drawing.Size(639, 180);
            this.panelSqlLogins.TabIndex = 4;
            // 
            // lblLineSqlLogins
            // 
            this.lblLineSqlLogins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLineSqlLogins.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLineSqlLogins.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.lblLineSqlLogins.LineVisible = true;
            this.lblLineSqlLogins.Location = new System.Drawing.Point(100, 11);
            this.lblLineSqlLogins.Name = "lblLineSqlLogins";
            this.lblLineSqlLogins.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.lblLineSqlLogins.Size = new System.Drawing.Size(538, 2);
            this.lblLineSqlLogins.TabIndex = 54;
            // 
            // lblSqlLogins
            // 
            this.lblSqlLogins.Location = new System.Drawing.Point(6, 4);
            this.lblSqlLogins.Name = "lblSqlLogins";
            this.lblSqlLogins.Size = new System.Drawing.Size(84, 13);
            this.lblSqlLogins.TabIndex = 53;
            this.lblSqlLogins.Text = "SQL Server logins";
            // 
            // LoginsOptionsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelSqlLogins);
            this.Controls.Add(this.panelWinLogins);
            this.Name = "LoginsOptionsPage";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.Size = new System.Drawing.Size(659, 400);
            this.Controls.SetChildIndex(this.panelWinLogins, 0);
            this.Controls.SetChildIndex(this.panelSqlLogins, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelWinLogins)).EndInit();
            this.panelWinLogins.ResumeLayout(false);
            this.panelWinLogins.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelSqlLogins)).EndInit();
            this.panelSqlLogins.ResumeLayout(false);
            this.panelSqlLogins.PerformLayout();
            this.ResumeLayout(false);
        }

        #region IConfigControl Members

        public string Caption
        {
            get;
            set;
        }

        /// <summary>
        /// Returns an empty tooltip for every control.
        /// </summary>
        public string GetToolTip(Control control)
        {
            return string.Empty;
        }

        public void SaveConfig()
        {
            // Copies all six values into Instance before the single persist call at the end.
            DiscoveryOptions.Instance.UseCurrentLoginForSQLAuth = this.sqlLoginsControl.UseCurrentCredentials;
            DiscoveryOptions.Instance.UseSQLLoginsList = this.sqlLoginsControl.UseAdditionalCredentials;
            DiscoveryOptions.Instance.SQLLogins = this.sqlLoginsControl.GetLogins();

            DiscoveryOptions.Instance.UseCurrentLoginForWinAuth = this.winLoginsControl.UseCurrentCredentials;
            DiscoveryOptions.Instance.UseWindowsLoginsList = this.winLoginsControl.UseAdditionalCredentials;
            DiscoveryOptions.Instance.WindowsLogins = this.winLoginsControl.GetLogins();

            // Writes the Windows and SQL settings together in one save.
            DiscoveryOptions.SaveDiscoveryOptions();
        }

        /// <summary>
        /// Only the editors change here, and DiscoveryOptions is not touched. Both kinds default to
        /// the current credentials, no additional list, and an empty login list. Note that the
        /// designer sets UseAdditionalCredentials to true.
        /// </summary>
        protected override void RestoreDefault()
        {
            this.winLoginsControl.UseCurrentCredentials = true;
            this.winLoginsControl.UseAdditionalCredentials = false;
            this.winLoginsControl.SetLogins(new System.Collections.Generic.List<Quest.ServerDiscovery.Engine.Configuration.Logins.Login>());

            this.sqlLoginsControl.UseCurrentCredentials = true;
            this.sqlLoginsControl.UseAdditionalCredentials = false;
            this.sqlLoginsControl.SetLogins(new System.Collections.Generic.List<Quest.ServerDiscovery.Engine.Configuration.Logins.Login>());
        }
        #endregion
    }
}
