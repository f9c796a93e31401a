// Stand-in for the discovery library's option controls and icons (Quest.ServerDiscovery.UI), which
// cannot be had here: plain WinForms controls with only the members that the plug-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using Quest.ServerDiscovery.Engine.Configuration.Logins;

namespace Quest.ServerDiscovery.UI.Properties
{
    /// <summary>
    /// The command icons: blank placeholders of one size.
    /// </summary>
    public static class Resources
    {
        public static Bitmap ServerDiscovery { get { return new Bitmap(16, 16); } }

        public static Bitmap NewProject { get { return new Bitmap(16, 16); } }

        public static Bitmap EditProject { get { return new Bitmap(16, 16); } }
    }
}

namespace Quest.ServerDiscovery.UI
{
    /// <summary>
    /// Whether to try the current login and a list of other logins, of one LoginType.
    /// </summary>
    public class LoginsControl : UserControl
    {
        private readonly CheckBox currentBox = new CheckBox { Name = "currentBox", Dock = DockStyle.Top, AutoSize = true };
        private readonly CheckBox additionalBox = new CheckBox { Name = "additionalBox", Dock = DockStyle.Top, AutoSize = true };
        private readonly DataGridView grid = new DataGridView { Name = "loginsGrid", Dock = DockStyle.Fill };
        private LoginType loginType;

        public LoginsControl()
        {
            Appearance = new AppearanceObject(this);
            grid.Columns.Add("UserName", "User name");
            grid.Columns.Add("Password", "Password");
            Controls.Add(grid);
            Controls.Add(additionalBox);
            Controls.Add(currentBox);
            LoginType = LoginType.Windows;
        }

        public AppearanceObject Appearance { get; private set; }

        public LoginType LoginType
        {
            get { return loginType; }
            set
            {
                loginType = value;
                string kind = value == LoginType.Windows ? "Windows" : "SQL Server";
                currentBox.Text = "Try the current login for " + kind + " authentication";
                additionalBox.Text = "Try these " + kind + " logins:";
            }
        }

        public bool UseCurrentCredentials
        {
            get { return currentBox.Checked; }
            set { currentBox.Checked = value; }
        }

        public bool UseAdditionalCredentials
        {
            get { return additionalBox.Checked; }
            set { additionalBox.Checked = value; }
        }

        public void SetLogins(List<Login> logins)
        {
            grid.Rows.Clear();
            foreach (Login login in logins)
                grid.Rows.Add(login.UserName, login.Password);
        }

        /// <summary>
        /// The logins listed, rows with no user name left out.
        /// </summary>
        public List<Login> GetLogins()
        {
            List<Login> logins = new List<Login>();
            foreach (DataGridViewRow row in grid.Rows)
                if (!string.IsNullOrEmpty(row.Cells[0].Value as string))
                    logins.Add(new Login { UserName = (string)row.Cells[0].Value, Password = row.Cells[1].Value as string });
            return logins;
        }
    }

    /// <summary>
    /// The discovery settings: domain search timeout (seconds), ping and its timeout (milliseconds),
    /// and automatic SQL Server logins.
    /// </summary>
    public class OptionsDiscovery : UserControl
    {
        private readonly NumericUpDown domainSearchTimeoutBox = new NumericUpDown { Name = "domainSearchTimeoutBox", Maximum = 3600 };
        private readonly CheckBox enablePingBox = new CheckBox { Name = "enablePingBox", Text = "Ping each server", AutoSize = true };
        private readonly NumericUpDown pingTimeoutBox = new NumericUpDown { Name = "pingTimeoutBox", Maximum = 60000 };
        private readonly CheckBox autoTrySQLLoginsBox = new CheckBox { Name = "autoTrySQLLoginsBox", Text = "Try SQL Server logins automatically", AutoSize = true };

        public OptionsDiscovery()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            table.Controls.Add(new Label { Text = "Domain search timeout (seconds):", AutoSize = true }, 0, 0);
            table.Controls.Add(domainSearchTimeoutBox, 1, 0);
            table.Controls.Add(enablePingBox, 0, 1);
            table.Controls.Add(new Label { Text = "Ping timeout (milliseconds):", AutoSize = true }, 0, 2);
            table.Controls.Add(pingTimeoutBox, 1, 2);
            table.Controls.Add(autoTrySQLLoginsBox, 0, 3);
            Controls.Add(table);
        }

        public int DomainSearchTimeout
        {
            get { return (int)domainSearchTimeoutBox.Value; }
            set { SetWithinRange(domainSearchTimeoutBox, value); }
        }

        public bool EnablePing
        {
            get { return enablePingBox.Checked; }
            set { enablePingBox.Checked = value; }
        }

        public int PingTimeout
        {
            get { return (int)pingTimeoutBox.Value; }
            set { SetWithinRange(pingTimeoutBox, value); }
        }

        public bool AutoTrySQLLogins
        {
            get { return autoTrySQLLoginsBox.Checked; }
            set { autoTrySQLLoginsBox.Checked = value; }
        }

        private static void SetWithinRange(NumericUpDown box, int value)
        {
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }
    }
}
