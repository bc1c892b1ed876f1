namespace LannoVel
{
	/// <summary>
	/// Language-name prefixes that CommonClass.LannoVelLanguage ("zh-CN", "en-US" ...) is tested
	/// against with StartsWith.
	/// </summary>
	public static class Language
	{
		public const string English = "en";

		public const string Japan = "ja";
	}
}
