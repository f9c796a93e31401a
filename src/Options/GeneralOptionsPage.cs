/*
 * Shows four check boxes that mirror flags on the discovery engine's shared options instance. The
 * constructor sets that instance's user folder and copies its flags into the boxes. SaveConfig
 * copies the boxes back and persists them, while RestoreDefault changes only the boxes. Nothing
 * reaches the options until SaveConfig runs, so defaults restored but never saved are dropped.
 */
namespace Quest.Toad.ToadServerDiscovery.Options
{
using Quest.Toad.Settings;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

public class GeneralOptionsPage : BaseOptionPage, IConfigControl
{
	private System.ComponentModel.IContainer components;
	private DevExpress.XtraEditors.CheckEdit ceShowWizardOnStartup;
	private DevExpress.XtraEditors.CheckEdit ceShowStartWizardPage;
	private DevExpress.XtraEditors.CheckEdit ceShowFinishWizardPage;
	private DevExpress.XtraEditors.CheckEdit ceDontRemoveMissingServersFromBaseline;
	private DevExpress.XtraEditors.LabelControl labelControl1;
	private DevExpress.XtraEditors.LabelControl labelControl2;
	private DevExpress.XtraEditors.LabelControl labelControl3;
	private DevExpress.XtraEditors.LabelControl labelControl4;

	public GeneralOptionsPage()
	{
		InitializeComponent();

		// The user folder is set here before Instance is first read below.
		Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.SetDiscoveryUserFolder(Toad.Plugin.Plugin.ApplicationDataDirectory);
		this.ceShowWizardOnStartup.Checked = Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.ShowWizardOnStartup;
		this.ceShowFinishWizardPage.Checked = Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.ShowFinishWizardPage;
		// The "start" box is paired with ShowWelcomeWizardPage here and again in SaveConfig.
		this.ceShowStartWizardPage.Checked = Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.ShowWelcomeWizardPage;
		this.ceDontRemoveMissingServersFromBaseline.Checked = Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.DontRemoveMissingServersFromBaseline;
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralOptionsPage));
		this.ceShowWizardOnStartup = new DevExpress.XtraEditors.CheckEdit();
		this.ceShowStartWizardPage = new DevExpress.XtraEditors.CheckEdit();
		this.ceShowFinishWizardPage = new DevExpress.XtraEditors.CheckEdit();
		this.ceDontRemoveMissingServersFromBaseline = new DevExpress.XtraEditors.CheckEdit();
		this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
		this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
		this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
		this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
		((System.ComponentModel.ISupportInitialize)(this.ceShowWizardOnStartup.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ceShowStartWizardPage.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ceShowFinishWizardPage.Properties)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.ceDontRemoveMissingServersFromBaseline.Properties)).BeginInit();
		this.SuspendLayout();
		// 
		// ceShowWizardOnStartup
		// 
		resources.ApplyResources(this.ceShowWizardOnStartup, "ceShowWizardOnStartup");
		this.ceShowWizardOnStartup.Name = "ceShowWizardOnStartup";
		this.ceShowWizardOnStartup.Properties.AutoWidth = true;
		this.ceShowWizardOnStartup.Properties.Caption = resources.GetString("ceShowWizardOnStartup.Properties.Caption");
		// 
		// ceShowStartWizardPage
		// 
		resources.ApplyResources(this.ceShowStartWizardPage, "ceShowStartWizardPage");
		this.ceShowStartWizardPage.Name = "ceShowStartWizardPage";
		this.ceShowStartWizardPage.Properties.AutoWidth = true;
		this.ceShowStartWizardPage.Properties.Caption = resources.GetString("ceShowStartWizardPage.Properties.Caption");
		// 
		// ceShowFinishWizardPage
		// 
		resources.ApplyResources(this.ceShowFinishWizardPage, "ceShowFinishWizardPage");
		this.ceShowFinishWizardPage.Name = "ceShowFinishWizardPage";
		this.ceShowFinishWizardPage.Properties.AutoWidth = true;
		this.ceShowFinishWizardPage.Properties.Caption = resources.GetString("ceShowFinishWizardPage.Properties.Caption");
		// 
		// ceDontRemoveMissingServersFromBaseline
		// 
		resources.ApplyResources(this.ceDontRemoveMissingServersFromBaseline, "ceDontRemoveMissingServersFromBaseline");
		this.ceDontRemoveMissingServersFromBaseline.Name = "ceDontRemoveMissingServersFromBaseline";
		this.ceDontRemoveMissingServersFromBaseline.Properties.AutoWidth = true;
		this.ceDontRemoveMissingServersFromBaseline.Properties.Caption = resources.GetString("ceDontRemoveMissingServersFromBaseline.Properties.Caption");
		// 
		// labelControl1
		// 
		resources.ApplyResources(this.labelControl1, "labelControl1");
		this.labelControl1.Name = "labelControl1";
		// 
		// labelControl2
		// 
		resources.ApplyResources(this.labelControl2, "labelControl2");
		this.labelControl2.LineVisible = true;
		this.labelControl2.Name = "labelControl2";
		// 
		// labelControl3
		// 
		resources.ApplyResources(this.labelControl3, "labelControl3");
		this.labelControl3.LineVisible = true;
		this.labelControl3.Name = "labelControl3";
		// 
		// labelControl4
		// 
		resources.ApplyResources(this.labelControl4, "labelControl4");
		this.labelControl4.Name = "labelControl4";
		// 
		// GeneralOptionsPage
		// 
		resources.ApplyResources(this, "$this");
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.labelControl3);
		this.Controls.Add(this.labelControl4);
		this.Controls.Add(this.labelControl2);
		this.Controls.Add(this.labelControl1);
		this.Controls.Add(this.ceDontRemoveMissingServersFromBaseline);
		this.Controls.Add(this.ceShowFinishWizardPage);
		this.Controls.Add(this.ceShowStartWizardPage);
		this.Controls.Add(this.ceShowWizardOnStartup);
		this.Name = "GeneralOptionsPage";
		this.Controls.SetChildIndex(this.ceShowWizardOnStartup, 0);
		this.Controls.SetChildIndex(this.ceShowStartWizardPage, 0);
		this.Controls.SetChildIndex(this.ceShowFinishWizardPage, 0);
		this.Controls.SetChildIndex(this.ceDontRemoveMissingServersFromBaseline, 0);
		this.Controls.SetChildIndex(this.labelControl1, 0);
		this.Controls.SetChildIndex(this.labelControl2, 0);
		this.Controls.SetChildIndex(this.labelControl4, 0);
		this.Controls.SetChildIndex(this.labelControl3, 0);
		((System.ComponentModel.ISupportInitialize)(this.ceShowWizardOnStartup.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ceShowStartWizardPage.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ceShowFinishWizardPage.Properties)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.ceDontRemoveMissingServersFromBaseline.Properties)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion

	#region Public Properties XtraTab

	/// <summary>
	/// Caption for xtra tab options
	/// </summary>
	public string Caption { get; set; }
	#endregion

	#region IConfigControl Members

	/// <summary>
	/// Returns an empty string for whatever control is passed in.
	/// </summary>
	public string GetToolTip(Control control)
	{
		return string.Empty;
	}

	#endregion

	/// <summary>
	/// Assigns all four flags to the shared instance first and calls SaveDiscoveryOptions last, so
	/// the saved options match the boxes at this moment.
	/// </summary>
	public void SaveConfig()
	{
		Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.ShowWizardOnStartup = this.ceShowWizardOnStartup.Checked;
		Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.ShowFinishWizardPage = this.ceShowFinishWizardPage.Checked;
		Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.ShowWelcomeWizardPage = this.ceShowStartWizardPage.Checked;
		Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.Instance.DontRemoveMissingServersFromBaseline = this.ceDontRemoveMissingServersFromBaseline.Checked;
		Quest.ServerDiscovery.Engine.Configuration.DiscoveryOptions.SaveDiscoveryOptions();
	}

	#region BaseOptionPage Methods

	/// <summary>
	/// Turns on both wizard pages and the startup wizard, and clears the "dont remove missing
	/// servers" box. These changes reach the options only through a later SaveConfig.
	/// </summary>
	protected override void RestoreDefault()
	{
		this.ceShowWizardOnStartup.Checked = true;
		this.ceShowFinishWizardPage.Checked = true;
		this.ceShowStartWizardPage.Checked = true;
		this.ceDontRemoveMissingServersFromBaseline.Checked = false;
	}

	#endregion
}
}
