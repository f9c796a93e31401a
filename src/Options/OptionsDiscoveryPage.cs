/*
 * Options page for general discovery settings: the domain search timeout, the ping switch and its
 * timeout, and automatic SQL login attempts. The constructor loads these from
 * DiscoveryOptions.Instance into an OptionsDiscovery control. SaveConfig copies them back and
 * persists them. RestoreDefault sets fixed values on the control only.
 */
namespace Quest.Toad.ToadServerDiscovery.Options
{
    using System.Windows.Forms;
    using Quest.ServerDiscovery.Engine.Configuration;
    using Quest.Toad.Plugin;
    using Quest.Toad.Settings;

    public class OptionsDiscoveryPage : BaseOptionPage, IConfigControl
    {
        private System.ComponentModel.IContainer components = null;
        private Quest.ServerDiscovery.UI.OptionsDiscovery optionsDiscovery;

        public OptionsDiscoveryPage()
        {
            this.InitializeComponent();

            // Sets the user folder before Instance is read, the same way LoginsOptionsPage does.
            DiscoveryOptions.SetDiscoveryUserFolder(Plugin.ApplicationDataDirectory);
            // Overwrites the zero and false values that InitializeComponent gives the control.
            this.optionsDiscovery.DomainSearchTimeout = DiscoveryOptions.Instance.DomainSearchTimeout;
            this.optionsDiscovery.EnablePing = DiscoveryOptions.Instance.EnablePing;
            this.optionsDiscovery.PingTimeout = DiscoveryOptions.Instance.PingTimeout;
            this.optionsDiscovery.AutoTrySQLLogins = DiscoveryOptions.Instance.AutoTrySQLLogins;
        }

        #region IConfigControl Members

        public string Caption
        {
            get;
            set;
        }

        public string GetToolTip(Control control)
        {
            return string.Empty;
        }

        public void SaveConfig()
        {
            // The four assignments come first, so SaveDiscoveryOptions writes the updated values.
            DiscoveryOptions.Instance.DomainSearchTimeout = this.optionsDiscovery.DomainSearchTimeout;
            DiscoveryOptions.Instance.EnablePing = this.optionsDiscovery.EnablePing;
            DiscoveryOptions.Instance.PingTimeout = this.optionsDiscovery.PingTimeout;
            DiscoveryOptions.Instance.AutoTrySQLLogins = this.optionsDiscovery.AutoTrySQLLogins;
            DiscoveryOptions.SaveDiscoveryOptions();
        }

        protected override void RestoreDefault()
        {
            // Nothing reaches DiscoveryOptions until SaveConfig runs.
            this.optionsDiscovery.DomainSearchTimeout = 60;
            this.optionsDiscovery.EnablePing = true;
            this.optionsDiscovery.PingTimeout = 300;
            this.optionsDiscovery.AutoTrySQLLogins = false;
        }

        #endregion

        /// <summary>
        /// Disposes the components container only when it exists and disposal is explicit, then
        /// defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.optionsDiscovery = new Quest.ServerDiscovery.UI.OptionsDiscovery();
            this.SuspendLayout();
            // 
            // optionsDiscovery
            // 
            this.optionsDiscovery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsDiscovery.DomainSearchTimeout = 0;
            this.optionsDiscovery.EnablePing = false;
            this.optionsDiscovery.Location = new System.Drawing.Point(0, 0);
            this.optionsDiscovery.Name = "optionsDiscovery";
            this.optionsDiscovery.PingTimeout = 0;
            this.optionsDiscovery.Size = new System.Drawing.Size(549, 319);
            this.optionsDiscovery.TabIndex = 1;
            // 
            // OptionsDiscoveryPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.optionsDiscovery);
            this.Name = "OptionsDiscoveryPage";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 0);
            this.Controls.SetChildIndex(this.optionsDiscovery, 0);
            this.ResumeLayout(false);
        }
    }
}
