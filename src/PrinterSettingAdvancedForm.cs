/*
 * Shows a printer settings window that lists the printers the program can use, either from
 * installed drivers or, in driverless mode, from printers detected over USB. On load it builds a
 * list of driver-style printer records and fills the printer combo box from that list in the same
 * order. It preselects the saved printer, or else a ready one, and starts a 3-second timer. Each
 * timer tick refreshes each row's status and the warning label. The combo box rows and
 * driverPrinters must stay index-aligned, because the timer reads one list by the other's index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class PrinterSettingAdvancedForm : Form
	{
		/// <summary>
		/// Filled only in driverless mode. Each entry is turned into a driverPrinters record during
		/// load.
		/// </summary>
		private List<CommonClass.PrinterUSBINFO> usbPrinters;

		/// <summary>
		/// Backing list for the printer combo box: entry i is shown as row i, and the timer writes
		/// refreshed status back here.
		/// </summary>
		private List<CommonClass.PrinterDriverINFO> driverPrinters;

		private string commonDataPath;

		private bool colorCapable;

		/// <summary>
		/// OnFormLoad reads this record's name, serial, driver data and print settings, so it is
		/// assigned through ThisPrinterInfo before the form is shown.
		/// </summary>
		private PrinterInfo printerInfo;

		private IContainer components;

		private ComboBox printerComboBox;

		private Label titleLabel;

		private Label statusLabel;

		private Button closeButton;

		private TabControl settingsTabControl;

		private TabPage tabPageGeneral;

		private Label generalLabel1;

		private Label generalLabel2;

		private Label generalLabel3;

		private TextBox generalTextBox1;

		private Label generalLabel4;

		private Button generalButton1;

		private Label generalLabel5;

		private Label generalLabel6;

		private Label generalLabel7;

		private TextBox generalTextBox2;

		private Label generalLabel8;

		private Label generalLabel9;

		private Label generalLabel10;

		private Button generalButton2;

		private TabPage tabPageAdvanced;

		private Button advancedButton1;

		private TextBox advancedTextBox1;

		private Label advancedLabel1;

		private Label advancedLabel2;

		private Label advancedLabel3;

		private Label advancedLabel4;

		private Label advancedLabel5;

		private TextBox advancedTextBox2;

		private Label advancedLabel6;

		private Button advancedButton2;

		private Label advancedLabel7;

		private Label advancedLabel8;

		private Label advancedLabel9;

		private Label advancedLabel10;

		private TextBox advancedTextBox3;

		private Label advancedLabel11;

		private Button advancedButton3;

		private Label advancedLabel12;

		private Label advancedLabel13;

		private Label advancedLabel14;

		private TextBox advancedTextBox4;

		private Label advancedLabel15;

		private Button advancedButton4;

		private Label advancedLabel16;

		private Label advancedLabel17;

		private Label advancedLabel18;

		private TextBox advancedTextBox5;

		private Label advancedLabel19;

		private Button advancedButton5;

		private Label advancedLabel20;

		private Label advancedLabel21;

		private Label advancedLabel22;

		private TextBox advancedTextBox6;

		private Label advancedLabel23;

		private Button advancedButton6;

		private Label advancedLabel24;

		private Label advancedLabel25;

		private TextBox advancedTextBox7;

		private Label advancedLabel26;

		private Button advancedButton7;

		private Label advancedLabel27;

		private Label advancedLabel28;

		private Label advancedLabel29;

		private Button advancedButton8;

		private Label advancedLabel30;

		private ComboBox mediaTypeCombo;

		private Label advancedLabel31;

		private Timer statusTimer;

		private TabPage tabPageAbout;

		private Label aboutLabel1;

		private Label aboutLabel2;

		private Button aboutButton1;

		private GroupBox aboutGroupBox;

		private Label aboutLabel3;

		private TextBox aboutTextBox1;

		private Label aboutLabel4;

		private TextBox aboutTextBox2;

		private Label aboutLabel5;

		private TextBox aboutTextBox3;

		private Label aboutLabel6;

		private TextBox aboutTextBox4;

		private Label aboutLabel7;

		private Label aboutLabel8;

		private Label aboutLabel9;

		private Label aboutLabel10;

		private TextBox aboutTextBox5;

		private Label aboutLabel11;

		private Button aboutButton2;

		private Button aboutButton3;

		private Button aboutButton4;

		private Label aboutLabel12;

		private Button aboutButton5;

		private ComboBox densityComboBox;

		private Label aboutLabel13;

		private Label aboutLabel14;

		private Label aboutLabel15;

		private Label aboutLabel16;

		private Label aboutLabel17;

		private TextBox aboutTextBox6;

		private Label aboutLabel18;

		private Button aboutButton6;

		private Label aboutLabel19;

		private TextBox aboutTextBox7;

		public PrinterInfo ThisPrinterInfo
		{
			get
			{
				return this.printerInfo;
			}
			set
			{
				this.printerInfo = value;
			}
		}

		public PrinterSettingAdvancedForm()
		{
			// Both lists start empty so the load code can call Count and Clear on them. In
			// driverless mode with no USB printers, driverPrinters stays empty and the "no driver"
			// message is shown.
			this.usbPrinters = new List<CommonClass.PrinterUSBINFO>();
			this.driverPrinters = new List<CommonClass.PrinterDriverINFO>();
			this.commonDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\PrinterSeting.xml";
			this.InitializeComponent();
		}

		private void OnFormLoad(object sender, EventArgs e)
		{
			// Shrinks the form to fit the primary screen's working area. For example, a form 1400
			// pixels wide on a 1366-wide working area becomes 1366 wide.
			int width = Screen.PrimaryScreen.WorkingArea.Width;
			int height = Screen.PrimaryScreen.WorkingArea.Height;
			if (base.Width > width)
			{
				base.Width = width;
			}
			if (base.Height > height)
			{
				base.Height = height;
			}
			string text = "";
			this.printerComboBox.Items.Clear();
			this.printerComboBox.SelectedIndex = -1;
			// Index to preselect. It stays 0 when no printer matches by name and none is ready.
			int num = 0;
			bool flag = false;
			if (!CommonClass.UsePrinterNoDriver)
			{
				// Driver mode takes the list straight from the installed drivers. In driverless
				// mode, each USB printer is wrapped in the same record type so the rest of the
				// method treats both cases alike.
				this.driverPrinters = CommonClass.GetPrinterDrivers(1);
			}
			else
			{
				this.usbPrinters = CommonClass.GetUSBPrinters();
				if ((this.usbPrinters.Count > 0))
				{
					this.driverPrinters.Clear();
					for (int i = 0; i < this.usbPrinters.Count; i++)
					{
						CommonClass.PrinterDriverINFO printerdriverINFO;
						printerdriverINFO = default(CommonClass.PrinterDriverINFO);
						printerdriverINFO.printername = this.usbPrinters[i].printername;
						printerdriverINFO.printerport = this.usbPrinters[i].printerport;
						if (CommonClass.LannoVelLanguage.StartsWith("zh"))
						{
							printerdriverINFO.printerstatus = "即插即用";
						}
						else
						{
							printerdriverINFO.printerstatus = "Ready";
						}
						printerdriverINFO.printerdpi = CommonClass.GetUSBPrinterDPI(this.usbPrinters[i]);
						// Keeps the saved speed, darkness, direction and gap setting only for the
						// USB printer whose serial matches the saved one. Every other printer gets
						// speed 4, darkness 10, direction 1 and gap on.
						if (string.Compare(this.usbPrinters[i].printermbsn, this.printerInfo.printermbsn) == 0)
						{
							printerdriverINFO.printSpeed = this.printerInfo.printSpeed;
							printerdriverINFO.printDarkness = this.printerInfo.printDarkness;
							printerdriverINFO.pageDirection = this.printerInfo.pageDirection;
							printerdriverINFO.labelhavegap = this.printerInfo.labelhavegap;
						}
						else
						{
							printerdriverINFO.printSpeed = 4;
							printerdriverINFO.printDarkness = 10;
							printerdriverINFO.pageDirection = 1;
							printerdriverINFO.labelhavegap = true;
						}
						printerdriverINFO.printerdevpath = this.usbPrinters[i].printerdevpath;
						// Appending in the same loop keeps driverPrinters in the USB list's order.
						this.driverPrinters.Add(printerdriverINFO);
					}
				}
			}
			if (this.driverPrinters.Count > 0)
			{
				for (int j = 0; j < this.driverPrinters.Count; j++)
				{
					string text2 = this.driverPrinters[j].printername + "\t" + this.driverPrinters[j].printerport + "\t" + this.driverPrinters[j].printerstatus;
					this.printerComboBox.Items.Add(text2);
					// With a saved name, the last printer whose name matches is chosen and its
					// stored driver data is applied. Without a saved name, the last printer with a
					// ready status is chosen. For example, with three printers where the second
					// and third are ready and no name is saved, num ends at 2.
					if (this.printerInfo.printername.Length > 0)
					{
						if (string.Compare(this.driverPrinters[j].printername, this.printerInfo.printername) == 0)
						{
							num = j;
							if (this.printerInfo.printerdrvdata != null)
							{
								CommonClass.setPrinterDriverInfo(this.printerInfo.printername, this.printerInfo.printerdrvdata);
							}
						}
					}
					else if (this.driverPrinters[j].printerstatus.IndexOf("即插即用") != -1 || this.driverPrinters[j].printerstatus.IndexOf("Ready") != -1)
					{
						num = j;
					}
				}
				// A status counts as ready when it contains either the Chinese ready text or
				// "Ready", matching the two strings this form writes.
				if (this.driverPrinters[num].printerstatus.IndexOf("即插即用") != -1 || this.driverPrinters[num].printerstatus.IndexOf("Ready") != -1)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
			else
			{
				// Simplified Chinese locales other than zh-TW get the first message, zh-TW gets
				// the traditional one, and all others get English. Returning here skips the
				// selection, the combo defaults and the timer, so no polling happens.
				if (CommonClass.LannoVelLanguage.StartsWith("zh") && !CommonClass.LannoVelLanguage.StartsWith("zh-TW"))
				{
					MessageBox.Show("您没有安装打印机驱动！请安装打印机驱动再试！", "需要安装驱动", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				if (CommonClass.LannoVelLanguage.StartsWith("zh-TW"))
				{
					MessageBox.Show("您沒有安裝打印機驅動！請安裝打印機驅動再試！", "需要安裝驅動", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				MessageBox.Show("No printer driver installed, please first install printer driver then retry it!", "Need install driver", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			this.printerComboBox.SelectedIndex = num;
			if (flag)
			{
				text = "";
			}
			else
			{
				text = (CommonClass.LannoVelLanguage.StartsWith("zh") ? "注意：选择的打印机不是即插即用！" : "Warning: Selected printer is not ready!");
			}
			this.statusLabel.Text = text;
			// Both combos start on their first entry, so each needs at least one item at this
			// point.
			this.mediaTypeCombo.SelectedIndex = 0;
			this.densityComboBox.SelectedIndex = 0;
			// Polling starts only after SelectedIndex is set, because each tick reads
			// driverPrinters at the selected index.
			this.statusTimer.Interval = 3000;
			this.statusTimer.Start();
			this.ReadRfidState();
		}

		private void OnStatusTimerTick(object sender, EventArgs e)
		{
			if ((this.printerComboBox.Items.Count > 0))
			{
				// Loops over the combo rows but indexes driverPrinters, which works because both
				// were filled together in the same order during load.
				for (int i = 0; i < this.printerComboBox.Items.Count; i++)
				{
					// The entry is copied to a local, given a new status, and then written back
					// into the list and into its combo row.
					CommonClass.PrinterDriverINFO localprinter = this.driverPrinters[i];
					if (CommonClass.UsePrinterNoDriver)
					{
						if (CommonClass.CheckUSBPrinterOnline(localprinter.printername))
						{
							localprinter.printerstatus = (CommonClass.LannoVelLanguage.StartsWith("zh") ? "即插即用" : "Ready");
						}
						else
						{
							localprinter.printerstatus = (CommonClass.LannoVelLanguage.StartsWith("zh") ? "脱机" : "Offline");
						}
					}
					else
					{
						// In driver mode, printers on a USB port are not polled, so their status
						// text stays as it was.
						if ((localprinter.printerport.IndexOf("USB") == -1))
						{
							if (CommonClass.CheckPrinterDriverOnline(localprinter.printername))
							{
								localprinter.printerstatus = (CommonClass.LannoVelLanguage.StartsWith("zh") ? "即插即用" : "Ready");
							}
							else
							{
								localprinter.printerstatus = (CommonClass.LannoVelLanguage.StartsWith("zh") ? "脱机" : "Offline");
							}
						}
					}
					this.driverPrinters[i] = localprinter;
					string value2 = localprinter.printername + "\t" + localprinter.printerport + "\t" + localprinter.printerstatus;
					this.printerComboBox.Items[i] = value2;
				}
				// After the refresh, only the selected printer's status decides whether the
				// warning is shown or cleared.
				if ((this.driverPrinters[this.printerComboBox.SelectedIndex].printerstatus.IndexOf("即插即用") == -1 && this.driverPrinters[this.printerComboBox.SelectedIndex].printerstatus.IndexOf("Ready") == -1))
				{
					this.statusLabel.Text = (CommonClass.LannoVelLanguage.StartsWith("zh") ? "注意：选择的打印机不是即插即用！" : "Warning: Selected printer is not ready!");
					return;
				}
				this.statusLabel.Text = "";
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if ((this.statusTimer != null))
			{
				// Nulling the field after Dispose makes a repeated closing event skip disposal.
				this.statusTimer.Dispose();
				this.statusTimer = null;
			}
		}

		/// <summary>
		/// Returns whether the saved printer can be configured now, checking by the same mode split
		/// as the timer.
		/// </summary>
		private bool IsPrinterReady()
		{
			if (CommonClass.UsePrinterNoDriver)
			{
				if ((!CommonClass.CheckUSBPrinterOnline(this.printerInfo.printername)))
				{
					MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("zh") ? (this.printerInfo.printername + "未连接工作！请将打印机连接成功再对打印机进行设置。") : (this.printerInfo.printername + "Inactive!  Pls test printer connection first for setting.")), "Setting interrupt", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
			else
			{
				// In driver mode, a USB-port printer is judged only by its stored status text and
				// returns false without a message box. Other ports go through the driver online
				// check, which does show a message when it fails.
				if ((this.printerInfo.printerport.IndexOf("USB") != -1))
				{
					if (this.printerInfo.printerstatus.IndexOf("即插即用") != -1 || this.printerInfo.printerstatus.IndexOf("Ready") != -1)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				if ((!CommonClass.CheckPrinterDriverOnline(this.printerInfo.printername)))
				{
					MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("zh") ? (this.printerInfo.printername + "未连接工作！请将打印机连接成功再对打印机进行设置。") : (this.printerInfo.printername + "Inactive!  Pls test printer connection first for setting.")), "Setting interrupt", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
			// Reached when the driverless online check passes or a non-USB driver printer is
			// online.
			return true;
		}
	}
}
