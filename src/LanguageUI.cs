namespace LannoVel
{
	/// <summary>
	/// Texts shared by the message boxes of the RFID forms.
	/// </summary>
	public static class LanguageUI
	{
		/// <summary>Caption of an error message box.</summary>
		public static string ErrorMsg_CaptionInfo
		{
			get { return CommonClass.LannoVelLanguage.StartsWith(Language.Japan) ? "エラー" : "Error"; }
		}
	}
}
