using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
	/// <summary>
	/// Full-size view of the RFID calibration graph, opened from RFIDCalibrationForm's preview.
	/// The caller sets the graph, its level and the printer (USB device path or network address).
	/// </summary>
	public class RFIDCalibrationForm2 : Form
	{
		public Bitmap calibrationImage;

		public int calibrationlevel;

		public string printerdevpath = "";

		public string printerip = "";

		private Panel imagePanel;

		private PictureBox imageBox;

		public RFIDCalibrationForm2()
		{
			this.imagePanel = new Panel();
			this.imageBox = new PictureBox();
			this.imagePanel.SuspendLayout();
			this.SuspendLayout();
			this.imagePanel.AutoScroll = true;
			this.imagePanel.Dock = DockStyle.Fill;
			this.imagePanel.Controls.Add(this.imageBox);
			this.imageBox.Location = new Point(0, 0);
			this.imageBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.ClientSize = new Size(800, 400);
			this.Controls.Add(this.imagePanel);
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ShowIcon = false;
			this.Load += new EventHandler(this.OnFormLoad);
			this.imagePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			this.Text = "RFID " + this.calibrationlevel + " - " + (string.IsNullOrEmpty(this.printerdevpath) ? this.printerip : this.printerdevpath);
			this.imageBox.Image = this.calibrationImage;
		}
	}
}
