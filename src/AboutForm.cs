/*
 * Builds a small fixed dialog in code: a label docked to fill sits above a bottom-docked OK
 * button, and the label's text is set only when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannoVel
{
	/// <summary>
	/// Help > About: the program's version, this machine's code and system.
	/// </summary>
	public class AboutForm : Form
	{
		private Label infoLabel;
		private Button okButton;

		public AboutForm()
		{
			this.infoLabel = new Label();
			this.okButton = new Button();
			this.infoLabel.Dock = DockStyle.Fill;
			this.infoLabel.Padding = new Padding(12);
			this.infoLabel.Name = "infoLabel";
			this.okButton.Dock = DockStyle.Bottom;
			this.okButton.Text = "OK";
			this.okButton.DialogResult = DialogResult.OK;
			// The OK button is both the accept and the cancel button, so Enter and Escape both
			// close the dialog with DialogResult.OK.
			this.AcceptButton = this.okButton;
			this.CancelButton = this.okButton;
			this.ClientSize = new Size(400, 200);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new EventHandler(this.OnAboutLoad);
		}

		private void OnAboutLoad(object sender, EventArgs e)
		{
			// The text is built on Load rather than in the constructor, so it shows the
			// CommonClass values current when the dialog opens.
			this.infoLabel.Text = Application.ProductName + " " + CommonClass.softwareversion + Environment.NewLine
				+ CommonClass.computerSymbol + Environment.NewLine
				+ CommonClass.sysmsg;
		}
	}
}
