/*
 * Checks a printer's state and, when it is not ready, tells the user why in a message box in the
 * current language. CheckPrinterStatus queries either the USB printer matched by usbPrinterName or
 * the printer at networkAddress, then maps the returned code to a localized message.
 * GetLanguageText picks one of three string IDs by language, and ShowStatusError wraps the chosen
 * text in an error dialog. Only a zero code or -103 lets the check pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.Sockets;

namespace LannoVel
{
    public partial class RFIDCalibrationForm : Form
    {

        //按当前语言取提示文字
        private static string GetLanguageText(int firstLanguageId, int secondLanguageId, int otherLanguageId)
        {
            // The language is matched by prefix against two table strings, in this order; a
            // language that matches neither gets the third ID.
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                return LocalizedText.StringTable.GetString(firstLanguageId);
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                return LocalizedText.StringTable.GetString(secondLanguageId);
            return LocalizedText.StringTable.GetString(otherLanguageId);
        }

        //弹出打印机错误提示
        private static void ShowStatusError(string message)
        {
            // The caption is also localized, so every error dialog shares one title per language.
            MessageBox.Show(message, GetLanguageText(161228, 161276, 150384), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        //打印机检测的状态
        private bool CheckPrinterStatus()
        {
            //连接异常
            if (String.IsNullOrEmpty(usbPrinterName) && String.IsNullOrEmpty(networkAddress))
                return false;
            int iret = -1;
            // USB takes priority: when both a USB name and a network address are set, the network
            // printer is never queried.
            if (!String.IsNullOrEmpty(usbPrinterName))
            {
                //检查USB
                string prinPath = "";
                // The serial comparison is case-sensitive, and the first match wins, so duplicate
                // entries resolve to the earliest one in usbPrinters.
                for (int i = 0; i < usbPrinters.Count; i++)
                {
                    if (String.Compare(usbPrinters[i].printermbsn, usbPrinterName) == 0)
                    {
                        prinPath = usbPrinters[i].printerdevpath;
                        break;
                    }
                }
                // An unlisted USB printer fails without any dialog, unlike the code-based failures
                // below.
                if (String.IsNullOrEmpty(prinPath))
                { // 找不到这个USB设备
                    return false;
                }
                // 暂时不检查驱动
                iret = PrinterClass.GetPrinterStatusNoDriver(prinPath);
            }
            else if (!String.IsNullOrEmpty(networkAddress))
            {
                ZMNetClass zMNetClass = new ZMNetClass();
                iret = zMNetClass.GetPrinterStatusByNet(networkAddress, 5000);
            }

            // Any positive code is a fault: each one shows a message and the method returns false.
            if (iret > 0)
            {
                switch (iret)
                {
                    // Codes that share a case also share a message, e.g. 4 and 1 both show the
                    // text for IDs 211506, 211538 and 211570.
                    case 4:
                    case 1:
                        ShowStatusError(GetLanguageText(211506, 211538, 211570));
                        break;
                    case 96:
                        ShowStatusError(GetLanguageText(211678, 211728, 211778));
                        break;
                    case 88:
                        ShowStatusError(GetLanguageText(211938, 211976, 212014));
                        break;
                    case 81:
                        ShowStatusError(GetLanguageText(157700, 157734, 157768));
                        break;
                    case 82:
                        ShowStatusError(GetLanguageText(157882, 157932, 157982));
                        break;
                    case 83:
                        ShowStatusError(GetLanguageText(158162, 158258, 158354));
                        break;
                    case 86:
                        ShowStatusError(GetLanguageText(158668, 158722, 158776));
                        break;
                    case 89:
                        ShowStatusError(GetLanguageText(158948, 158980, 159012));
                        break;
                    case 90:
                        ShowStatusError(GetLanguageText(212118, 212228, 212338));
                        break;
                    case 91:
                    case 92:
                        ShowStatusError(GetLanguageText(212744, 212858, 212972));
                        break;
                    case 99:
                    case 120:
                        // These two codes use an information icon and their own caption instead of
                        // ShowStatusError, yet they still fail the check.
                        MessageBox.Show(GetLanguageText(160462, 160506, 160550), GetLanguageText(213398, 213412, 213426), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    default:
                        // Unlisted positive codes append the raw number, e.g. code 7 shows the
                        // message text followed by "7".
                        ShowStatusError(GetLanguageText(213468, 213488, 213508) + iret.ToString());
                        break;
                }
                return false;
            }

            // Negative codes are failures too, except -103, which passes like zero.
            if (iret < 0)
            {
                if (iret == -103)
                    return true;
                if (iret == -202)
                {
                    // The network address is appended to the text; if it is empty, only the text
                    // shows.
                    MessageBox.Show(GetLanguageText(230236, 230314, 230394) + networkAddress, GetLanguageText(230302, 230382, 230656), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    ShowStatusError(GetLanguageText(213538, 213592, 213646) + iret.ToString());
                }
                return false;
            }

            // Only a zero code reaches here, and it counts as ready.
            return true;
        }
    }
}
