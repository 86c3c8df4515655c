using System;
using System.ComponentModel;
using System.Windows.Forms;
using DiscUtils.Iso9660;

internal sealed partial class BootImageForm : Form
{
    private IContainer components;
    private System.Windows.Forms.Label lblMBR;
    private System.Windows.Forms.TextBox txt_MBRbootsector_file;
    private System.Windows.Forms.Button btnMBRbootsector_file;
    private System.Windows.Forms.Label lblBootdisk;
    private System.Windows.Forms.TextBox txt_Bootdisk_file;
    private System.Windows.Forms.Button btnBootdisk_file;
    private System.Windows.Forms.ComboBox comboEmulationType;
    private System.Windows.Forms.Label lblEmulationType;
    private System.Windows.Forms.Button btnBootdiskOK;
    private System.Windows.Forms.Button btnBootdiskCancel;

    public BootImageForm()
    {
        InitializeComponent();
        Array.ForEach(Enum.GetNames(typeof(BootDeviceEmulation)), (emul) => this.comboEmulationType.Items.Add(emul));
        EmulationType = BootDeviceEmulation.NoEmulation;
    }

    private static readonly System.Guid iVdCdRomGuid = new System.Guid("53F56308-B6BF-11D0-94F2-00A0C91EFB8B");

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components is not null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
