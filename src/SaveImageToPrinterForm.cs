using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LannoVel
{
	/// <summary>
	/// Stores the selected image object in the printer's memory under a name (LabelForm's "save
	/// image to printer" menu). The image is reduced to one bit per pixel, encoded as PCX and sent
	/// with the same upload commands the label printing uses; a copy of the PCX file is written
	/// to WorkPath. Returns DialogResult.Yes when the printer accepted it.
	/// </summary>
	public class SaveImageToPrinterForm : Form
	{
		private LabelObject imageObject;

		private PrinterInfo printerInfo;

		private string workPath = "";

		private PictureBox previewBox;

		private Label nameLabel;

		private TextBox nameTextBox;

		private Button saveButton;

		private Button cancelButton;

		public LabelObject ImageObject
		{
			get { return this.imageObject; }
			set { this.imageObject = value; }
		}

		public PrinterInfo ThisPrinterInfo
		{
			get { return this.printerInfo; }
			set { this.printerInfo = value; }
		}

		public string WorkPath
		{
			get { return this.workPath; }
			set { this.workPath = value; }
		}

		public SaveImageToPrinterForm()
		{
			this.previewBox = new PictureBox();
			this.nameLabel = new Label();
			this.nameTextBox = new TextBox();
			this.saveButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			this.previewBox.BorderStyle = BorderStyle.FixedSingle;
			this.previewBox.Location = new Point(12, 12);
			this.previewBox.Size = new Size(300, 180);
			this.previewBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new Point(12, 207);
			this.nameLabel.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "图片名称" : "Image name";
			this.nameTextBox.Location = new Point(100, 204);
			this.nameTextBox.Size = new Size(212, 23);
			this.saveButton.Location = new Point(136, 240);
			this.saveButton.Size = new Size(85, 27);
			this.saveButton.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "保存" : "Save";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new EventHandler(this.OnSaveClick);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(227, 240);
			this.cancelButton.Size = new Size(85, 27);
			this.cancelButton.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "取消" : "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.saveButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(324, 279);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = CommonClass.LannoVelLanguage.StartsWith("zh") ? "保存图片到打印机" : "Save image to printer";
			this.Load += new EventHandler(this.OnFormLoad);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			this.previewBox.Image = this.LoadImage();
			string name = this.imageObject.imagename;
			if (string.IsNullOrEmpty(name))
			{
				name = Path.GetFileNameWithoutExtension(this.imageObject.imagefilepath);
			}
			this.nameTextBox.Text = name;
		}

		/// <summary>The picture as the label draws it: the cached bytes, else the file.</summary>
		private Bitmap LoadImage()
		{
			if (this.imageObject.imagedata != null)
			{
				using (MemoryStream ms = new MemoryStream(this.imageObject.imagedata))
				{
					return new Bitmap(Image.FromStream(ms));
				}
			}
			if (File.Exists(this.imageObject.imagefilepath))
			{
				using (Image image = Image.FromFile(this.imageObject.imagefilepath))
				{
					return new Bitmap(image);
				}
			}
			return null;
		}

		private void OnSaveClick(object sender, EventArgs e)
		{
			string name = this.nameTextBox.Text.Trim();
			Bitmap bitmap = this.previewBox.Image as Bitmap;
			if (name.Length == 0 || bitmap == null)
			{
				this.nameTextBox.Focus();
				MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? "请输入图片名称" : "Please enter the image name", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// A fixed-size image is stored at its size on the label, in printer dots.
			if (this.imageObject.imagefixedsize)
			{
				bitmap = new Bitmap(bitmap, (int)(this.imageObject.imagefixedwidth * this.printerInfo.printerdpi / 25.4f + 0.5f), (int)(this.imageObject.imagefixedheight * this.printerInfo.printerdpi / 25.4f + 0.5f));
			}
			byte[] pcx = new BMPtoPCX
			{
				BmpImage = CommonClass.ConvertBMPTo1bpp(bitmap, 0, false)
			}.GetPcxByte();
			// The old image of that name is deleted, then the PCX data is uploaded under it.
			List<byte> list = new List<byte>();
			list.AddRange(CommonClass.softwareencoding.GetBytes(LocalizedText.StringTable.GetString(165644) + name + LocalizedText.StringTable.GetString(162422)));
			list.AddRange(CommonClass.softwareencoding.GetBytes(LocalizedText.StringTable.GetString(165654) + name + LocalizedText.StringTable.GetString(5718) + pcx.Length.ToString() + LocalizedText.StringTable.GetString(108408)));
			list.AddRange(pcx);
			list.AddRange(CommonClass.softwareencoding.GetBytes(LocalizedText.StringTable.GetString(108408)));
			byte[] bytes = list.ToArray();
			bool sent;
			string netmarker = LocalizedText.StringTable.GetString(117516);
			if (CommonClass.UsePrinterNoDriver)
			{
				sent = PrinterClass.SendBytestoPrinterNoDriver(this.printerInfo.printerdevpath, bytes, false);
			}
			else if (this.printerInfo.printerport.IndexOf(netmarker) != -1)
			{
				sent = PrinterClass.SendBytestoPrinterByNet(this.printerInfo.printerport.Replace(netmarker, "").Trim(), bytes);
			}
			else
			{
				sent = PrinterClass.SendBytesToPrinter(this.printerInfo.printername, bytes, name, false);
			}
			if (!sent)
			{
				MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("zh") ? "图片没有保存到打印机" : "The image was not stored in the printer", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			try
			{
				File.WriteAllBytes(this.workPath + name + ".pcx", pcx);
			}
			catch (Exception ex)
			{
				CommonClass.saveToDebugFile("save image pcx err," + ex.Message);
			}
			this.DialogResult = DialogResult.Yes;
			this.Close();
		}
	}
}
