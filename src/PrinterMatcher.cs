namespace LannoVel
{
	/// <summary>
	/// Holds the printer chosen in PrinterSettingAdvancedForm and finds the same device in the
	/// USB printer list (List.FindIndex) by its device path.
	/// </summary>
	internal sealed class PrinterMatcher
	{
		public CommonClass.PrinterDriverINFO currentprinterinfo;

		public bool IsSamePrinter(CommonClass.PrinterUSBINFO usbprinter)
		{
			return string.Compare(usbprinter.printerdevpath, this.currentprinterinfo.printerdevpath) == 0;
		}
	}
}
