using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    EventHandler closeHandler;
    
    Stopwatch progressTimer;

    private IContainer components;
    private Button btnImport;
    private Label lblMessage;
    private Label lblDetails;

    #region "Construction"
    public MainForm2()
    {
        InitializeComponent();
        btnImport.Click += ImportViaSelected_Click;
    }
    #endregion "Construction"

    #region LoadComponents_Text
    protected override void OnShown(EventArgs e)
    {
        Activate();
        base.OnShown(e);
    }
    #endregion LoadComponents_Text
    
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }
}
