using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralverio.ImageMounter.Dialogs
{
    /// <summary>
    /// A modeless "please wait" box that shows a message while a job runs; disposing it closes
    /// it. The caller's window stays usable, since the job is awaited rather than blocking.
    /// </summary>
    public class AsyncMessageBox : Form
    {
        public AsyncMessageBox(string message)
            : this(null, message)
        {
        }

        public AsyncMessageBox(IWin32Window owner, string message)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(24);
            StartPosition = owner is null ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
            Text = Application.ProductName;
            Controls.Add(new Label { Text = message, AutoSize = true, MaximumSize = new Size(480, 0) });

            Show(owner);
            if (owner is not null)
            {
                CenterToParent();
            }

            Update();
        }
    }
}
