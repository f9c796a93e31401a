namespace Quest.Toad.ToadServerDiscovery.Options
{
using System.Drawing;
using System.Windows.Forms;

using Quest.Toad.Settings;
using Quest.Toad.Controls;

/// <summary>
/// Base options control page
/// </summary>
public class BaseOptionPage : BaseUserControl
{
	private System.ComponentModel.IContainer components;
	private DevExpress.XtraEditors.PanelControl panelRestoreDefaults;
	private DevExpress.XtraEditors.HyperLinkEdit linkRestoreDefaults;

	public BaseOptionPage()
	{
		//
		// The InitializeComponent() call is required for Windows Forms designer support.
		//
		InitializeComponent();
		// Topic "3" in the help file opens when help is asked for on any page derived from this
		// one.
		helpTopicProvider.SetHelpFile(this, "SQLServerDiscovery.chm");
		helpTopicProvider.SetHelpTopic(this, "3");
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.panelRestoreDefaults = new DevExpress.XtraEditors.PanelControl();
		this.linkRestoreDefaults = new DevExpress.XtraEditors.HyperLinkEdit();
		((System.ComponentModel.ISupportInitialize)(this.panelRestoreDefaults)).BeginInit();
		this.panelRestoreDefaults.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.linkRestoreDefaults.Properties)).BeginInit();
		this.SuspendLayout();
		// 
		// panelRestoreDefaults
		// 
		this.panelRestoreDefaults.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.panelRestoreDefaults.Controls.Add(this.linkRestoreDefaults);
		this.panelRestoreDefaults.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelRestoreDefaults.Location = new System.Drawing.Point(0, 334);
		this.panelRestoreDefaults.Name = "panelRestoreDefaults";
		this.panelRestoreDefaults.Size = new System.Drawing.Size(549, 26);
		this.panelRestoreDefaults.TabIndex = 0;
		// 
		// linkRestoreDefaults
		// 
		this.linkRestoreDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.linkRestoreDefaults.EditValue = "Restore defaults for this page";
		this.linkRestoreDefaults.Location = new System.Drawing.Point(400, 7);
		this.linkRestoreDefaults.Name = "linkRestoreDefaults";
		this.linkRestoreDefaults.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
		this.linkRestoreDefaults.Properties.Appearance.Options.UseBackColor = true;
		this.linkRestoreDefaults.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
		this.linkRestoreDefaults.Size = new System.Drawing.Size(148, 18);
		this.linkRestoreDefaults.TabIndex = 0;
		this.linkRestoreDefaults.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.linkRestoreDefaults_OpenLink);
		// 
		// BaseOptionPage
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.panelRestoreDefaults);
		this.Name = "BaseOptionPage";
		this.Size = new System.Drawing.Size(549, 360);
		((System.ComponentModel.ISupportInitialize)(this.panelRestoreDefaults)).EndInit();
		this.panelRestoreDefaults.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.linkRestoreDefaults.Properties)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

	#region Protected Methods

	/// <summary>
	/// Restore defaults by current option page
	/// </summary>
	protected virtual void RestoreDefault()
	{
	}

	#endregion

	#region Event Handlers

	/// <summary>
	/// Handles the OpenLink event of the linkRestoreDefaults control.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.OpenLinkEventArgs"/> instance containing the event data.</param>
	private void linkRestoreDefaults_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
	{
		// The link only calls the override. Nothing is saved here, so a restore can still be
		// abandoned by not saving the options.
		RestoreDefault();
	}
	#endregion
}
}
