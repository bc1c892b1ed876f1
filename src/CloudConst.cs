namespace LannoVel
{
    /// <summary>
    /// The cloud label store's connection string and the messages of its window.
    /// </summary>
    public static class CloudConst
    {
        // Enciphered connection string of the cloud label store; its value is not held here, so every
        // call to the store fails into its own error path.
        public const string LabelSQLCs = "";

        public const string PromptExitLogin = "退出当前云账户？";
        public const string PromptExitLoginEn = "Log out of the cloud account?";
        public const string Promptd1 = "将标签“";
        public const string Promptd2 = "”保存到云端？";
        public const string Promptd1En = "Save the label \"";
        public const string Promptd3En = "\" to the cloud?";
        public const string Promptd4 = "云端已有标签“";
        public const string Promptd5 = "”，覆盖它吗？";
        public const string Promptd4En = "The cloud already holds \"";
        public const string Promptd6En = "\". Overwrite it?";
        public const string Prompt1 = "删除所有标记的云端标签？";
        public const string Prompt1En = "Delete every marked cloud label?";
        public const string Prompt2 = "续费成功。";
        public const string Prompt2En = "Renewal done.";
        public const string messgeinfo1 = "标签已保存到云端。";
        public const string messgeinfo1En = "The label is saved to the cloud.";
        public const string messgeinfo2 = "保存失败。";
        public const string messgeinfo2En = "Saving failed.";
        public const string messgeinfo3 = "没有找到。";
        public const string messgeinfo3En = "Not found.";
        public const string messgeinfo4 = "打开失败。";
        public const string messgeinfo4En = "Opening failed.";
        public const string messgeinfo5 = "已删除 ";
        public const string messgeinfo6 = " 个云端标签。";
        public const string messgeinfo6En = " cloud labels deleted.";
        public const string warning = "提醒";
        public const string warningEn = "Warning";
    }
}
