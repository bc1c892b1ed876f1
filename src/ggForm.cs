using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
	/// <summary>
	/// The start-up popup: shows ggImage; a click on the picture opens ggurl.
	/// </summary>
	public class ggForm : Form
	{
		private PictureBox pictureBox;

		public string ggurl = "";

		public ggForm()
		{
			this.pictureBox = new PictureBox();
			this.pictureBox.Dock = DockStyle.Fill;
			this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.pictureBox.Cursor = Cursors.Hand;
			this.pictureBox.Click += new EventHandler(this.OpenUrl);
			this.ClientSize = new Size(480, 320);
			this.Controls.Add(this.pictureBox);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "ggForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		public Image ggImage
		{
			get { return this.pictureBox.Image; }
			set { this.pictureBox.Image = value; }
		}

		private void OpenUrl(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.ggurl))
			{
				return;
			}
			try
			{
				Process.Start(this.ggurl);
			}
			catch (Exception ex)
			{
				CommonClass.saveToDebugFile("ggForm " + this.ggurl + ": " + ex.Message);
			}
			this.Close();
		}
	}
}
