namespace LannoVel
{
	/// <summary>
	/// Captions and command texts used by RFIDCalibrationForm.4. The two markers and the
	/// RFIDSetD7dDefault command have no known printer text, so each holds its own name.
	/// </summary>
	public static class Caption
	{
		/// <summary>Marker of a settings command whose reply ends with '$'.</summary>
		public const string TemplateMaker_GeneralSet_End = "TemplateMaker_GeneralSet_End";

		/// <summary>Marker of a save-to-RFID command whose reply ends with '@'.</summary>
		public const string Print_SaveToRFID = "Print_SaveToRFID";

		/// <summary>The command that sets the RFID defaults (sent as is by OnPrintClick).</summary>
		public const string TemplateMaker_RFIDSetD7dDefault = "TemplateMaker_RFIDSetD7dDefault";

		public const string Print_RFIDPrinterError = "RFID printer error";

		public const string Print_GADynamicMenu_RFIDView = "RFID";
	}
}
