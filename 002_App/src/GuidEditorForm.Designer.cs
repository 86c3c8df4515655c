using System;
using System.ComponentModel;
using System.Windows.Forms;

sealed partial class GuidEditorForm : Form
{
    private Guid? ProxyGuid;
    private IContainer components;
    private Label PortNameTextLabel;
    private Label SystemNameTextLabel;
    private TextBox SystemNameTextBox;
    private Button OpenButton;
    private Button PasteButton;
    private Button CloseButton;
    private Button ClearButton;
    private TextBox ProxyGuidTextBox;
    private Label ProxyGuidTextLabel;
    private Label InfoLabel;
    private TextBox PortNameTextBox;
    private GroupBox securityGroup;
    private TextBox proxyPasswordTextBox;
    private Label proxyPasswordLabel;
    private TextBox proxyUserNameTextBox;
    private Label proxyUserNameLabel;
    private Button SetPasswordButton;
    private Button WizardButton;
    private Button FromStringButton;
    private Boolean SupportsPasswordValue = true;
    private Boolean DecodersAvailableValue = true;
    private Boolean AccessControlValue = true;

    public GuidEditorForm()
    {
        InitializeComponent();
    }

    private static readonly Guid defaultGuid = new Guid(g: ResourceStrings.GetString(114903684));

    protected override void Dispose(Boolean disposing)
    {
        if (disposing && components != null) { components.Dispose(); }
        base.Dispose(disposing: disposing);
    }
}
