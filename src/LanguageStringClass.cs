namespace LannoVel
{
    /// <summary>
    /// Texts and markers of the read-id print path (LabelForm.BatchPrinting.cs). Chinese and HongKong are
    /// the LannoVelLanguage prefixes; the texts without a suffix are the Simplified Chinese ones,
    /// _HK the Traditional ones, _EN (and the numbered texts the other languages get) English.
    /// </summary>
    public static class LanguageStringClass
    {
        public const string Chinese = "zh-CN";
        public const string HongKong = "zh-TW";

        /// <summary>Part of the port name of a printer on a serial port.</summary>
        public const string SerialPort = "COM";

        /// <summary>Name prefix of RFID objects.</summary>
        public const string RFIDlable = "RFID";

        public const string MessagePrompt = "Prompt";
        public const string MessageWarning = "Warning";

        public const string Labelcontentmatchmessage = "标签中的RFID读取对象需要的打印机方式不同(切刀和剥离)，无法打印!";
        public const string Labelcontentmatchmessage_HK = "標簽中的RFID讀取對象需要的打印機方式不同(切刀和剝離)，無法打印!";
        public const string Labelcontentmatchmessage_EN = "The RFID read objects of this label need different printer modes (cutter and peeler); the label can't be printed!";

        public const string Rfidreadingportmessage = "RFID读取的编码器类型设置错误，请在RFID属性中重新设置!";
        public const string Rfidreadingportmessage_HK = "RFID讀取的編碼器類型設置錯誤，請在RFID屬性中重新設置!";
        public const string Rfidreadingportmessage_EN = "The encoder type of the RFID read is not set; set it again in the RFID properties!";

        public const string Rfidruntimeoutsmessage = "RFID读取超时时间只有";
        public const string Rfidruntimeoutsmessage_HK = "RFID讀取超時時間只有";
        public const string Rfidruntimeoutsmessage1 = "毫秒，可能来不及读取，是否停止打印?";
        public const string Rfidruntimeout1 = "The RFID read timeout is only ";
        public const string Rfidruntimeout2 = " ms, which may be too short to read. Stop printing?";

        public const string RfidHostmessage1 = "无法取得打印机的IP地址: ";
        public const string RfidHostmessage1_HK = "無法取得打印機的IP地址: ";
        public const string RfidHostmessage2 = "Can't get the IP address of the printer: ";

        public const string Rfidport1 = "No free port to receive the RFID data, last port tried: ";
        public const string Rfidport2 = "没有可用的端口接收RFID数据，最后尝试的端口: ";
        public const string Rfidport2_HK = "沒有可用的端口接收RFID數據，最後嘗試的端口: ";

        public const string DriverlessPrinterport1 = "发送数据到无驱动打印机失败，打印已取消!";
        public const string DriverlessPrinterport1_HK = "發送數據到無驅動打印機失敗，打印已取消!";
        public const string DriverlessPrinterport2 = "Sending data to the driverless printer failed; printing was cancelled!";
        public const string DriverlessPrinterport3 = "发送最后的数据到无驱动打印机失败!";
        public const string DriverlessPrinterport3_HK = "發送最後的數據到無驅動打印機失敗!";
        public const string DriverlessPrinterport4 = "Sending the last data to the driverless printer failed!";
    }

    /// <summary>
    /// JobSeparator: the line written to the read-id log before each job's records.
    /// </summary>
    public static class ReadIdLog
    {
        public const string JobSeparator = "----------";
    }
}
