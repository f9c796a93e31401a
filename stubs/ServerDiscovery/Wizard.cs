// Stand-in for the discovery library's project wizard (Quest.ServerDiscovery.UI.Wizard), which
// cannot be had here: one dialog in which the user lists the servers of a project.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.ServerDiscovery.Engine.Configuration;

namespace Quest.ServerDiscovery.UI.Wizard
{
    public class DiscoveryWizard : Form
    {
        private readonly TextBox addressBox = new TextBox { Name = "addressBox", Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

        public DiscoveryWizard(IEnumerable<string> addresses)
        {
            Text = DiscoveryOptions.DiscoveryAppName + " Wizard";
            Size = new System.Drawing.Size(450, 350);
            StartPosition = FormStartPosition.CenterParent;
            addressBox.Lines = addresses.ToArray();
            Controls.Add(addressBox);
            if (DiscoveryOptions.Instance.ShowWelcomeWizardPage)
                AddText("welcomeText", DockStyle.Top, "Welcome. List the servers to discover, one a line, as host or host:port (port 1433 when none is given).");
            if (DiscoveryOptions.Instance.ShowFinishWizardPage)
                AddText("finishText", DockStyle.Bottom, "Finish checks each server and compares it with the servers found before.");
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(new Button { Text = "Finish", DialogResult = DialogResult.OK });
            Controls.Add(buttons);
            CancelButton = cancel;
        }

        /// <summary>
        /// The addresses listed, blank lines left out.
        /// </summary>
        public List<string> Addresses
        {
            get { return addressBox.Lines.Select(line => line.Trim()).Where(line => line.Length > 0).ToList(); }
        }

        private void AddText(string name, DockStyle dock, string text)
        {
            Controls.Add(new Label { Name = name, Text = text, Dock = dock, Height = 40, Padding = new Padding(5) });
        }
    }
}
