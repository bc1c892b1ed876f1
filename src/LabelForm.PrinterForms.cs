using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class LabelForm
	{
		/// <summary>
		/// Printer settings of this label's printer (mainForm's Option menu). A printer reached
		/// over the network (its port carries the network-port marker) opens the network printer
		/// settings; accepted settings go back into the label's printer and its saved record.
		/// Asking there to change the port, or any other printer, opens the advanced printer
		/// settings, which edit the label's printer in place.
		/// </summary>
		public void PrinterSetting()
		{
			string netmarker = LocalizedText.StringTable.GetString(117516);
			if (this.printerInfo.printerport.IndexOf(netmarker) != -1)
			{
				NetPrinterSettingForm netPrinterSettingForm = new NetPrinterSettingForm();
				netPrinterSettingForm.addprinter = false;
				netPrinterSettingForm.PrinterName = this.printerInfo.printername;
				netPrinterSettingForm.PrinterPort = this.printerInfo.printerport.Replace(netmarker, "").Trim();
				netPrinterSettingForm.PrinterDPI = this.printerInfo.printerdpi.ToString();
				netPrinterSettingForm.PrintSpeed = this.printerInfo.printSpeed;
				netPrinterSettingForm.PrintDarkness = this.printerInfo.printDarkness;
				netPrinterSettingForm.LabelHaveGap = this.printerInfo.labelhavegap;
				netPrinterSettingForm.PageDirection = this.printerInfo.pageDirection;
				netPrinterSettingForm.ShowDialog();
				if (netPrinterSettingForm.DialogResult == DialogResult.Yes)
				{
					string oldname = this.printerInfo.printername;
					this.printerInfo.printername = netPrinterSettingForm.PrinterName;
					this.printerInfo.printerport = netmarker + netPrinterSettingForm.PrinterPort;
					this.printerInfo.printerdpi = int.Parse(netPrinterSettingForm.PrinterDPI);
					this.printerInfo.printSpeed = netPrinterSettingForm.PrintSpeed;
					this.printerInfo.printDarkness = netPrinterSettingForm.PrintDarkness;
					this.printerInfo.labelhavegap = netPrinterSettingForm.LabelHaveGap;
					this.printerInfo.pageDirection = (short)netPrinterSettingForm.PageDirection;
					this.currentPrinterDpi = this.printerInfo.printerdpi;
					this.SaveNetPrinterRecord(oldname, netPrinterSettingForm);
					return;
				}
				if (netPrinterSettingForm.DialogResult != DialogResult.No)
				{
					return;
				}
			}
			PrinterSettingAdvancedForm printerSettingAdvancedForm = new PrinterSettingAdvancedForm();
			printerSettingAdvancedForm.ThisPrinterInfo = this.printerInfo;
			printerSettingAdvancedForm.ShowDialog();
			this.currentPrinterDpi = this.printerInfo.printerdpi;
		}

		/// <summary>
		/// Writes a network printer's line in the file CommonClass.GetPrinterDriverInfo reads them
		/// from (name, dpi, port, speed, darkness, direction, gap), in place of its old line.
		/// </summary>
		private void SaveNetPrinterRecord(string oldname, NetPrinterSettingForm form)
		{
			string separator = LocalizedText.StringTable.Get(39882);
			string txtpath = CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(117422);
			try
			{
				List<string> lines = new List<string>();
				if (File.Exists(txtpath))
				{
					foreach (string line in File.ReadAllLines(txtpath))
					{
						string[] values = line.Split(new string[] { separator }, StringSplitOptions.None);
						if (string.Compare(values[0], oldname) != 0 && string.Compare(values[0], form.PrinterName) != 0)
						{
							lines.Add(line);
						}
					}
				}
				lines.Add(string.Join(separator, new string[] { form.PrinterName, form.PrinterDPI, form.PrinterPort, form.PrintSpeed.ToString(), form.PrintDarkness.ToString(), form.PageDirection.ToString(), form.LabelHaveGap.ToString() }));
				File.WriteAllLines(txtpath, lines.ToArray());
			}
			catch (Exception ex)
			{
				CommonClass.saveToDebugFile("save net printer err," + ex.Message);
			}
		}

		/// <summary>
		/// RFID calibration of this label's printer (mainForm's Option menu). Like mainForm's own
		/// call it is modeless; its owner is the MDI parent, since a child form can't own one.
		/// </summary>
		public void RFIDCalibration()
		{
			RFIDCalibrationForm rfidCalibrationForm = new RFIDCalibrationForm();
			rfidCalibrationForm.ThisPrinterInfo = this.printerInfo;
			rfidCalibrationForm.Show(this.MdiParent);
		}
	}
}
