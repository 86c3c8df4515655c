using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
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

    /// <summary>
    /// Shows the form without blocking, over owner. From then on its button cancels cancellation,
    /// which ends the job that the form reports on.
    /// </summary>
    public void ShowProgress(IWin32Window owner, CancellationTokenSource cancellation)
    {
        closeHandler = (sender, e) => cancellation.Cancel();
        Show(owner);
    }

    /// <summary>
    /// The title bar: the job, or its progress.
    /// </summary>
    public void SetCaption(string text) => Text = text;

    /// <summary>
    /// The first line: the step the job is at.
    /// </summary>
    public void SetStatus(string text) => lblMessage.Text = text;

    /// <summary>
    /// The second line: the item or the progress within the step, updated as the job runs.
    /// </summary>
    public void SetMessage(string text) => lblDetails.Text = text;

    /// <summary>
    /// The text of the cancel button.
    /// </summary>
    public void SetCancelText(string text) => btnImport.Text = text;

    private void ImportViaSelected_Click(object sender, EventArgs e)
    {
        // One request is enough; the job ends at its next cancellation check.
        btnImport.Enabled = false;
        closeHandler?.Invoke(sender, e);
    }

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
