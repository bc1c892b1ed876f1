namespace LannoVel
{
    /// <summary>
    /// Texts of the read-id list window (ExtinputListForm).
    /// </summary>
    public static class LanguageClass
    {
        public static string NotListData
        {
            get { return CommonClass.LannoVelLanguage.StartsWith("zh") ? "没有数据。" : "There is no data."; }
        }

        public static string PostData
        {
            get { return CommonClass.LannoVelLanguage.StartsWith("zh") ? "数据" : "Data"; }
        }

        public static string PostStatus
        {
            get { return CommonClass.LannoVelLanguage.StartsWith("zh") ? "状态" : "Status"; }
        }
    }
}
