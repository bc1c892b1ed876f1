/*
 * Defines serializable value types for label variables, data sources, printers, cloud login, a
 * label header and print options, plus a probe that reads a printer's resolution and colour mode
 * from its driver. The probe opens the printer by name and asks DocumentProperties for the DEVMODE
 * size. It fills an unmanaged buffer with the DEVMODE, copies quality and colour into its own
 * fields, and sets CommonClass.printerDpiSignal even after an exception.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace LannoVel
{
	public partial class CommonClass
	{
		[Serializable]
		public struct Variable
		{
			public bool enable;

			public int type;

			public int id;

			public int status;

			public string sharename;

			public int sharetimes;

			public string data;

			public int serialtype;

			public int serialstep;

			public int reserverd;

			public int fixedlength;

			public string serialchars;

			public int databasefield;

			public string keyboardprompt;

			public int datetimetype;

			public int datetimeoffset;
		}

		[Serializable]
		public struct Database_INFO
		{
			public int databasetype;

			/// <summary>
			/// ByValTStr with SizeConst marshals the string as an inline array of 200 characters
			/// including the terminator, so longer paths are truncated when marshaled.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
			public string databasefilename;

			public int sheetselectedindex;

			public bool isFirstRowColumn;

			public int splitsymboltype;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
			public string splitsymbolstring;

			public int databaseselectedrowindex;
		}

		[Serializable]
		public struct Database_ODBC
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
			public string datasourcename;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
			public string loginname;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
			public string loginpass;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
			public string selectedtablename;

			public int reserve01;

			public int reserve02;

			public int reserve03;
		}

		[Serializable]
		public struct PrinterDriverINFO
		{
			public string printername;

			public string printerport;

			public string printerstatus;

			public int printerdpi;

			public int printSpeed;

			public int printDarkness;

			public bool labelhavegap;

			public short pageDirection;

			public string printerdevpath;
		}

		[Serializable]
		public struct PrinterUSBINFO
		{
			public string printername;

			public string printerport;

			public string printermbsn;

			public string printerdevpath;
		}

		[Serializable]
		public struct CloudUserInfo
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
			public string username;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
			public string userpass;
		}

		/// <summary>
		/// With its fixed-length string fields this struct has a fixed unmanaged size, and its bool
		/// marshals as a four-byte Win32 BOOL by default.
		/// </summary>
		[Serializable]
		public struct file_Head
		{
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
			public string fileflag;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
			public string fileversion;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
			public string copyright;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
			public string printername;

			public int printerDPI;

			public int printSpeed;

			public int printDarkness;

			public float labelwidth;

			public float labelheight;

			public bool labelhavegap;

			public float labelcolumngap;

			public float labelrowgap;

			public int labelcolumnnum;

			public int labelrownum;

			public float leftoffset;

			public float topoffset;

			public float pageleftedges;

			public int pagestartlocation;

			public int pagelabelorder;

			public int LabelObjectListLength;
		}

		[Serializable]
		public struct PrintProperty
		{
			public int printnum;

			public int copynum;

			public int currentDatabaseRecordIndex;

			public bool renewvar;

			public bool copynumfromdatabase;

			public int databasefield;

			public bool reverse;

			public int reserve02;

			public int reserve03;
		}

		private sealed partial class PrinterDpiProbe
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ReadPrinterSettings()
			{
				try
				{
					CommonClass.saveToDebugFile("printer [" + this.printername + "] is usb printer virtual port, get the raw port and dpi...");
					// 2 is DM_OUT_BUFFER, which makes DocumentProperties write the driver's
					// current DEVMODE into the output buffer.
					int num = 2;
					IntPtr printerHandle = IntPtr.Zero;
					bool flag = PrinterClass.OpenPrinter(this.printername, out printerHandle, IntPtr.Zero);
					if (flag)
					{
						PrinterClass.DEVMODE devmode;
						// Calling DocumentProperties with mode 0 and null buffers returns the byte
						// count the full DEVMODE needs, including driver-private data, which sizes
						// the allocation.
						IntPtr intPtr = Marshal.AllocHGlobal(PrinterClass.DocumentProperties(IntPtr.Zero, printerHandle, this.printername, IntPtr.Zero, IntPtr.Zero, 0));
						int num2 = PrinterClass.DocumentProperties(IntPtr.Zero, printerHandle, this.printername, intPtr, IntPtr.Zero, num);
						// A return of 1 (IDOK) means the buffer was filled; otherwise printerdpi
						// and thisisColorPrinter keep their previous values.
						bool flag2 = num2 == 1;
						if (flag2)
						{
							devmode = (PrinterClass.DEVMODE)Marshal.PtrToStructure(intPtr, typeof(PrinterClass.DEVMODE));
							// A positive dmPrintQuality is the resolution in dots per inch, for
							// example 203 or 300 on a label printer.
							this.printerdpi = (int)devmode.dmPrintQuality;
							// dmColor is 2 (DMCOLOR_COLOR) for colour output and 1 for monochrome.
							this.thisisColorPrinter = (devmode.dmColor == 2);
						}
						PrinterClass.ClosePrinter(printerHandle);
					}
					// This message is logged even when OpenPrinter returned false, and it reports
					// whatever printerdpi already held.
					CommonClass.saveToDebugFile("printer [" + this.printername + "] is usb printer virtual port, get the raw port and dpi=" + this.printerdpi.ToString() + " ok");
				}
				catch (Exception ex)
				{
					CommonClass.saveToDebugFile("get virtual usb port info of [" + this.printername + "] err," + ex.Message);
				}
				finally
				{
					// Because this is in finally, the signal is raised on success, failure and
					// exception alike, so any code waiting on it is released.
					CommonClass.printerDpiSignal.Set();
				}
			}
		}
	}
}
