using System;
using System.Windows.Forms;

/// <summary>
/// Asked for each item that a copy into a file system meets already there: the facts about the
/// item on top, the options to copy it with below. OK applies the options, Ignore skips the item,
/// Cancel skips it and every later one, Abort stops the copy.
/// </summary>
partial class GuidEditorForm
{
    private Label CaptionLabel;
    private CheckBox ExistingKeyCheckBox;
    private CheckBox ParentKeyCheckBox;
    private Label ParentIdLabel;
    private CheckBox DefaultKeyCheckBox;
    private CheckBox OverwriteCheckBox;
    private CheckBox SkipCheckBox;
    private CheckBox PreserveAttributesCheckBox;
    private CheckBox PreserveTimesCheckBox;
    private CheckBox RecursiveCheckBox;
    private Guid? ParentIdValue;

    public String Caption
    {
        get => CaptionLabel.Text;
        set => CaptionLabel.Text = value;
    }

    public Boolean HasExistingKey
    {
        get => ExistingKeyCheckBox.Checked;
        set => ExistingKeyCheckBox.Checked = value;
    }

    public Boolean HasParentKey
    {
        get => ParentKeyCheckBox.Checked;
        set => ParentKeyCheckBox.Checked = value;
    }

    public Guid? ParentId
    {
        get => ParentIdValue;
        set
        {
            ParentIdValue = value;
            ParentIdLabel.Text = value?.ToString();
        }
    }

    public Boolean HasDefaultKey
    {
        get => DefaultKeyCheckBox.Checked;
        set => DefaultKeyCheckBox.Checked = value;
    }

    public Boolean Overwrite
    {
        get => OverwriteCheckBox.Checked;
        set => OverwriteCheckBox.Checked = value;
    }

    public Boolean Skip
    {
        get => SkipCheckBox.Checked;
        set => SkipCheckBox.Checked = value;
    }

    public Boolean PreserveAttributes
    {
        get => PreserveAttributesCheckBox.Checked;
        set => PreserveAttributesCheckBox.Checked = value;
    }

    public Boolean PreserveTimes
    {
        get => PreserveTimesCheckBox.Checked;
        set => PreserveTimesCheckBox.Checked = value;
    }

    public Boolean Recursive
    {
        get => RecursiveCheckBox.Checked;
        set => RecursiveCheckBox.Checked = value;
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(8) };
        var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(8) };
        CaptionLabel = new Label { AutoSize = true, MaximumSize = new System.Drawing.Size(480, 0) };
        // The facts about the item are shown, not edited.
        ExistingKeyCheckBox = new CheckBox { Text = "Has existing key", AutoSize = true, AutoCheck = false };
        ParentKeyCheckBox = new CheckBox { Text = "Has parent key", AutoSize = true, AutoCheck = false };
        ParentIdLabel = new Label { AutoSize = true };
        DefaultKeyCheckBox = new CheckBox { Text = "Has default key", AutoSize = true, AutoCheck = false };
        OverwriteCheckBox = new CheckBox { Text = "Overwrite", AutoSize = true };
        SkipCheckBox = new CheckBox { Text = "Skip", AutoSize = true };
        PreserveAttributesCheckBox = new CheckBox { Text = "Preserve attributes", AutoSize = true };
        PreserveTimesCheckBox = new CheckBox { Text = "Preserve times", AutoSize = true };
        RecursiveCheckBox = new CheckBox { Text = "Recursive", AutoSize = true };
        var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
        var skipItemButton = new Button { Text = "Skip item", DialogResult = DialogResult.Ignore };
        var skipAllButton = new Button { Text = "Skip all", DialogResult = DialogResult.Cancel };
        var abortButton = new Button { Text = "Abort", DialogResult = DialogResult.Abort };
        SuspendLayout();
        panel.Controls.AddRange(new Control[] { CaptionLabel, ExistingKeyCheckBox, ParentKeyCheckBox, ParentIdLabel, DefaultKeyCheckBox, OverwriteCheckBox, SkipCheckBox, PreserveAttributesCheckBox, PreserveTimesCheckBox, RecursiveCheckBox });
        buttons.Controls.AddRange(new Control[] { abortButton, skipAllButton, skipItemButton, okButton });
        Controls.Add(panel);
        Controls.Add(buttons);
        AcceptButton = okButton;
        CancelButton = skipAllButton;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ResumeLayout(false);
        PerformLayout();
    }
}
