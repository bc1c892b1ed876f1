using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace LannoVel
{
	/// <summary>
	/// File > PDF print: sends a chosen PDF file to a chosen printer, the given number of times.
	/// </summary>
	public class PdfPrintForm : Form
	{
		private TextBox fileTextBox;
		private Button browseButton;
		private ComboBox printerComboBox;
		private NumericUpDown copiesBox;
		private Button printButton;
		private Button closeButton;
		private OpenFileDialog openPdfDialog;

		public PrinterInfo ThisPrinterInfo;

		public PdfPrintForm()
		{
			this.fileTextBox = new TextBox();
			this.browseButton = new Button();
			this.printerComboBox = new ComboBox();
			this.copiesBox = new NumericUpDown();
			this.printButton = new Button();
			this.closeButton = new Button();
			this.openPdfDialog = new OpenFileDialog();

			Label fileLabel = new Label { Text = "PDF file", Location = new Point(12, 15), AutoSize = true };
			this.fileTextBox.Location = new Point(90, 12);
			this.fileTextBox.Width = 250;
			this.fileTextBox.Name = "fileTextBox";
			this.browseButton.Location = new Point(346, 10);
			this.browseButton.Width = 40;
			this.browseButton.Text = "...";
			this.browseButton.Click += new EventHandler(this.BrowseClick);
			Label printerLabel = new Label { Text = "Printer", Location = new Point(12, 48), AutoSize = true };
			this.printerComboBox.Location = new Point(90, 45);
			this.printerComboBox.Width = 296;
			this.printerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.printerComboBox.Name = "printerComboBox";
			Label copiesLabel = new Label { Text = "Copies", Location = new Point(12, 81), AutoSize = true };
			this.copiesBox.Location = new Point(90, 78);
			this.copiesBox.Minimum = 1;
			this.copiesBox.Maximum = 9999;
			this.copiesBox.Name = "copiesBox";
			this.printButton.Location = new Point(230, 115);
			this.printButton.Text = "Print";
			this.printButton.Name = "printButton";
			this.printButton.Click += new EventHandler(this.PrintClick);
			this.closeButton.Location = new Point(311, 115);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.CloseClick);
			this.openPdfDialog.Filter = "PDF(*.pdf)|*.pdf";

			this.ClientSize = new Size(400, 150);
			this.Controls.AddRange(new Control[] { fileLabel, this.fileTextBox, this.browseButton, printerLabel, this.printerComboBox, copiesLabel, this.copiesBox, this.printButton, this.closeButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "PdfPrintForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "PDF print";
			this.Load += new EventHandler(this.OnPdfPrintLoad);
		}

		// Lists the installed printers and selects the label's printer, else the default one.
		private void OnPdfPrintLoad(object sender, EventArgs e)
		{
			try
			{
				foreach (string name in PrinterSettings.InstalledPrinters)
				{
					this.printerComboBox.Items.Add(name);
				}
			}
			catch (Exception ex)
			{
				CommonClass.saveToDebugFile("PdfPrintForm " + ex.Message);
			}
			string wanted = (this.ThisPrinterInfo != null && !string.IsNullOrEmpty(this.ThisPrinterInfo.printername)) ? this.ThisPrinterInfo.printername : new PrinterSettings().PrinterName;
			int index = this.printerComboBox.Items.IndexOf(wanted);
			if (index < 0 && this.printerComboBox.Items.Count > 0)
			{
				index = 0;
			}
			this.printerComboBox.SelectedIndex = index;
		}

		private void BrowseClick(object sender, EventArgs e)
		{
			if (this.openPdfDialog.ShowDialog() == DialogResult.OK)
			{
				this.fileTextBox.Text = this.openPdfDialog.FileName;
			}
		}

		private void PrintClick(object sender, EventArgs e)
		{
			string file = this.fileTextBox.Text;
			if (!File.Exists(file) || this.printerComboBox.SelectedItem == null)
			{
				MessageBox.Show("Choose an existing PDF file and a printer.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			try
			{
				PrintPdf(file, this.printerComboBox.SelectedItem.ToString(), (int)this.copiesBox.Value);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The system's PDF printing does the work: the print spooler's lp where there is one
		/// (CUPS), else the shell's "printto" verb for the file.
		/// </summary>
		internal static void PrintPdf(string file, string printer, int copies)
		{
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				ProcessStartInfo lp = new ProcessStartInfo("lp", "-d \"" + printer + "\" -n " + copies.ToString() + " \"" + file + "\"");
				lp.UseShellExecute = false;
				lp.RedirectStandardError = true;
				using (Process process = Process.Start(lp))
				{
					string error = process.StandardError.ReadToEnd();
					process.WaitForExit();
					if (process.ExitCode != 0)
					{
						throw new InvalidOperationException(error);
					}
				}
				return;
			}
			for (int i = 0; i < copies; i++)
			{
				ProcessStartInfo shell = new ProcessStartInfo(file);
				shell.Verb = "printto";
				shell.Arguments = "\"" + printer + "\"";
				shell.UseShellExecute = true;
				shell.WindowStyle = ProcessWindowStyle.Hidden;
				Process.Start(shell);
			}
		}

		private void CloseClick(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
