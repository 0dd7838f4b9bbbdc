using System;
using System.Drawing;
using System.Windows.Forms;

public partial class Wrapper
{
  /// <summary>
  /// Creates and lays out the eight controls on a borderless window, which the mouse handlers
  /// let the user drag.
  /// </summary>
  private void InitializeComponent()
  {
    this.lblStatus = new Label();
    this.lblSpeed = new Label();
    this.lblFile = new Label();
    this.lblTimeRemaining = new Label();
    this.progressBarCurrentFile = new ProgressBar();
    this.progressBarTotal = new ProgressBar();
    this.btnCancel = new Button();
    this.chkRestart = new CheckBox();
    this.SuspendLayout();
    this.lblStatus.Location = new Point(12, 9);
    this.lblStatus.Size = new Size(396, 20);
    this.lblStatus.Text = "正在检查更新";
    this.lblFile.Location = new Point(12, 34);
    this.lblFile.Size = new Size(396, 20);
    this.progressBarCurrentFile.Location = new Point(12, 58);
    this.progressBarCurrentFile.Size = new Size(396, 18);
    this.progressBarTotal.Location = new Point(12, 84);
    this.progressBarTotal.Size = new Size(396, 18);
    this.lblSpeed.Location = new Point(12, 110);
    this.lblSpeed.Size = new Size(190, 20);
    this.lblTimeRemaining.Location = new Point(218, 110);
    this.lblTimeRemaining.Size = new Size(190, 20);
    this.chkRestart.Location = new Point(12, 140);
    this.chkRestart.Size = new Size(200, 24);
    this.chkRestart.Text = "完成后重启";
    this.btnCancel.Location = new Point(318, 138);
    this.btnCancel.Size = new Size(90, 28);
    this.btnCancel.Text = "取消";
    this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
    this.ClientSize = new Size(420, 176);
    this.Controls.AddRange(new Control[] { this.lblStatus, this.lblFile, this.progressBarCurrentFile, this.progressBarTotal, this.lblSpeed, this.lblTimeRemaining, this.chkRestart, this.btnCancel });
    this.FormBorderStyle = FormBorderStyle.None;
    this.StartPosition = FormStartPosition.CenterScreen;
    this.Text = "Wrapper";
    this.MouseDown += new MouseEventHandler(this.Form_MouseDown);
    this.MouseMove += new MouseEventHandler(this.Form_MouseMove);
    this.MouseUp += new MouseEventHandler(this.Form_MouseUp);
    this.Load += new EventHandler(this.Wrapper_Load);
    this.ResumeLayout(false);
  }
}
