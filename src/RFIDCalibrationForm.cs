/*
 * A Windows Forms dialog for RFID calibration whose fields hold connection and calibration
 * defaults. FitToScreen, an event handler, shrinks the form to fit the primary screen's working
 * area. It then enables or disables the action controls together, based on whether
 * LoadPrinterAndRfidState returns true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class RFIDCalibrationForm : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RFIDCalibrationForm()
		{
			this.InitializeComponent();
		}

		private Bitmap calibrationImage;

		private string imageFileName;

		private List<CommonClass.PrinterUSBINFO> usbPrinters = null;

		private List<CommonClass.PrinterDriverINFO> driverPrinters = new List<CommonClass.PrinterDriverINFO>();

		private PrinterInfo thisPrinterInfo = null;

		private int printDpi = 203;

		private int calibrationLevel = 12;

		private int selectedIndex = -1;

		private string[] portNames = null;

		private float labelScale = 0f;

		private int expectedLength = 0;

		private string[] calibrationSteps = null;

		private bool adjustmentApplied = false;

		private int connectionMode = 0;

		private string usbPrinterName = "";

		private int lastSelectedIndex = -1;

		private string networkAddress = "";

		private int basePort = 9100;

		private string driverName = "";

		private int listenPort = 9210;

		private string serialNumber = "";

		private bool autoReconnect = true;

		/// <summary>
		/// Created unsignaled, so any wait on it blocks until Set is called.
		/// </summary>
		private ManualResetEvent receiveDone = new ManualResetEvent(false);

		private List<byte> receivedBytes = new List<byte>();

		private byte[] receiveBuffer = new byte[1024];

		private IContainer components = null;

		public PrinterInfo ThisPrinterInfo
		{
			get
			{
				return this.thisPrinterInfo;
			}
			set
			{
				this.thisPrinterInfo = value;
			}
		}

		/// <summary>
		/// Sizing is done before the state check, so the form is clamped to the screen whether or
		/// not the controls end up enabled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FitToScreen(object sender, EventArgs e)
		{
			int w = Screen.PrimaryScreen.WorkingArea.Width;
			int h = Screen.PrimaryScreen.WorkingArea.Height;
			// Width and height are clamped separately, and only shrink. For example, a
			// 1600-pixel-wide form on a 1366-pixel working area becomes 1366 wide, and its height
			// stays unchanged if it already fits.
			if (this.Width > w)
			{
				this.Width = w;
			}
			if (this.Height > h)
			{
				this.Height = h;
			}
			// On failure, the same five controls are disabled and the early return skips the
			// enabling block, so the two branches never mix states.
			if (!this.LoadPrinterAndRfidState())
			{
				this.calibrateButton2.Enabled = false;
				this.applyButton.Enabled = false;
				this.connectButton.Enabled = false;
				this.resetButton.Enabled = false;
				this.actionsGroup.Enabled = false;
				return;
			}
			this.calibrateButton2.Enabled = true;
			this.applyButton.Enabled = true;
			this.connectButton.Enabled = true;
			this.resetButton.Enabled = true;
			this.actionsGroup.Enabled = true;
		}
	}
}
