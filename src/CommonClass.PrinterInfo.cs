/*
 * Holds serializable settings for one printer. The constructor defaults to port LPT1, 203 dpi,
 * speed 4, darkness 10 and gapped labels.
 */
using System;
using System.Runtime.CompilerServices;

namespace LannoVel
{
	[Serializable]
	public class PrinterInfo
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PrinterInfo()
		{
			this.printername = "";
			this.printerport = "LPT1";
			this.printermbsn = "";
			this.printerstatus = "";
			this.printerdpi = 203;
			this.printSpeed = 4;
			this.printDarkness = 10;
			this.labelhavegap = true;
			this.pageDirection = 1;
			this.printerdevpath = "";
		}

		public string printername;

		public string printerport;

		public string printermbsn;

		public string printerstatus;

		public int printerdpi;

		public int printSpeed;

		public int printDarkness;

		public bool labelhavegap;

		public short pageDirection;

		public string printerdevpath;

		/// <summary>
		/// printerdrvdata, isColorPrinter and isSecondPrinter are not set by the constructor, so
		/// they start null, false and false.
		/// </summary>
		public byte[] printerdrvdata;

		public bool isColorPrinter;

		public bool isSecondPrinter;
	}
}
