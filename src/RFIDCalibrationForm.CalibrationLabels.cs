/*
 * Sends a calibration-label print command to the chosen printer and reacts when the printer
 * selection changes. The print path confirms the copy count with the user, builds a command from
 * that count and sends it over USB by device path or over the network, then reports the result in
 * a message box. Both selection handlers store the index of the combo box that matches the
 * connection mode, reload printer and RFID state and, only if that load succeeds, call
 * ReadRfidAndPrint.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class RFIDCalibrationForm : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SendCalibrationLabels()
		{
			if (!this.CheckPrinterStatus())
			{
				return;
			}
			try
			{
				// A non-numeric copy count makes int.Parse throw, and the catch below shows the
				// exception message instead.
				int num = int.Parse(this.copiesTextBox.Text);
				string text = "";
				if (CommonClass.LannoVelLanguage.StartsWith("EN"))
				{
					text = "Print " + num.ToString() + " Printers : 00000";
				}
				else if (CommonClass.LannoVelLanguage.StartsWith("CN"))
				{
					text = "打印 " + num.ToString() + " Printers : 00000";
				}
				// Only CN uses the localized prompt; every other language, EN included, gets the
				// English text in parentheses.
				string text2 = CommonClass.LannoVelLanguage.StartsWith("CN") ? text : ("(Print " + num.ToString() + " Printers)");
				if (MessageBox.Show(text2, "LannoVel", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					// The count is zero-padded to five digits, so 12 copies becomes
					// "~HS00012\r\n"; counts above 99999 produce more digits.
					string s = "~HS" + num.ToString("D5") + "\r\n";
					bool flag = false;
					byte[] bytes = Encoding.Default.GetBytes(s);
					// USB takes priority when a USB printer name is set; if neither it nor a
					// network address is set, flag stays false and the failure message appears.
					if (!string.IsNullOrEmpty(this.usbPrinterName))
					{
						string printerdevpath = "";
						if (this.connectionMode == 0)
						{
							// Mode 0 takes the device from baudComboBox and mode 1 from
							// backupPrinterCombo; any other mode returns without sending or
							// telling the user.
							printerdevpath = this.usbPrinters[this.baudComboBox.SelectedIndex].printerdevpath;
						}
						else
						{
							if (this.connectionMode != 1)
							{
								return;
							}
							printerdevpath = this.usbPrinters[this.backupPrinterCombo.SelectedIndex].printerdevpath;
						}
						flag = PrinterClass.SendBytestoPrinterNoDriver(printerdevpath, bytes, false);
					}
					else if (!string.IsNullOrEmpty(this.networkAddress))
					{
						flag = new ZMNetClass().SendBytestoPrinterByNet(this.networkAddress, bytes, 5000);
					}
					if (!flag)
					{
						if (CommonClass.LannoVelLanguage.StartsWith("EN"))
						{
							text = "Sending commands to the printer failed.";
						}
						else if (CommonClass.LannoVelLanguage.StartsWith("CN"))
						{
							text = "发送打印命令失败.";
						}
						// Non-CN languages always see the English failure text.
						MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("CN") ? text : "Sending commands to the printer failed.", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						if (CommonClass.LannoVelLanguage.StartsWith("EN"))
						{
							text = "Successfully Start Printing.";
						}
						else if (CommonClass.LannoVelLanguage.StartsWith("CN"))
						{
							text = "打印启动成功";
						}
						MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("CN") ? text : "Successfully Start Printing.", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPrintClicked(object sender, EventArgs e)
		{
			this.SendCalibrationLabels();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPrinterSelectionChanged(object sender, EventArgs e)
		{
			// Uses the same steps as OnPrinterIndexChanged.
			if (this.connectionMode == 0)
			{
				this.lastSelectedIndex = this.baudComboBox.SelectedIndex;
			}
			else
			{
				this.lastSelectedIndex = this.backupPrinterCombo.SelectedIndex;
			}
			// When the state cannot be loaded, the RFID read is skipped.
			if (!this.LoadPrinterAndRfidState())
			{
				return;
			}
			this.ReadRfidAndPrint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPrinterIndexChanged(object sender, EventArgs e)
		{
			if (this.connectionMode == 0)
			{
				this.lastSelectedIndex = this.baudComboBox.SelectedIndex;
			}
			else
			{
				this.lastSelectedIndex = this.backupPrinterCombo.SelectedIndex;
			}
			if (!this.LoadPrinterAndRfidState())
			{
				return;
			}
			this.ReadRfidAndPrint();
		}
	}
}
