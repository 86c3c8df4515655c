using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

partial class MainForm2
{
    private void InitializeComponent()
    {
        components = new Container();
        lblMessage = new Label();
        lblDetails = new Label();
        btnImport = new Button();
        SuspendLayout();
        //
        // lblMessage
        //
        lblMessage.AutoEllipsis = true;
        lblMessage.Location = new Point(12, 12);
        lblMessage.Name = "lblMessage";
        lblMessage.Size = new Size(440, 20);
        lblMessage.TabIndex = 0;
        //
        // lblDetails
        //
        lblDetails.AutoEllipsis = true;
        lblDetails.Location = new Point(12, 36);
        lblDetails.Name = "lblDetails";
        lblDetails.Size = new Size(440, 34);
        lblDetails.TabIndex = 1;
        //
        // btnImport
        //
        btnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnImport.Location = new Point(372, 78);
        btnImport.Name = "btnImport";
        btnImport.Size = new Size(80, 25);
        btnImport.TabIndex = 2;
        btnImport.Text = "Cancel";
        btnImport.UseVisualStyleBackColor = true;
        //
        // MainForm2
        //
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(464, 115);
        ControlBox = false;
        Controls.Add(btnImport);
        Controls.Add(lblDetails);
        Controls.Add(lblMessage);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "MainForm2";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        ResumeLayout(false);
    }
}
