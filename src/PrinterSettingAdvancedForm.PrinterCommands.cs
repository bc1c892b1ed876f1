/*
 * Event handlers for an advanced printer settings form that send raw commands to the selected
 * printer. Each sending handler first checks IsPrinterReady, builds a command string and routes it
 * one of three ways: to the device path when the no-driver flag is set, over the network when the
 * port contains string 117516, or through the named driver tagged "EPL2". ApplySelectedPrinter
 * fills the shared printerInfo from the combo box choice, and the other handlers read the name,
 * port, device path and dpi it leaves there. Messages are chosen by the prefix of
 * LannoVelLanguage.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace LannoVel
{
    public partial class PrinterSettingAdvancedForm : Form
    {
        /// <summary>
        /// Runs a staged cache clear rather than printing a label. The user confirms, then one
        /// cancel command is sent and the local settings records are reset. An optional second
        /// command can follow. A failed send shows an error and stops before any later stage.
        /// </summary>
        private void PrintTestLabel(object sender, EventArgs e)
        {
            // Nothing is sent and no dialog appears when the printer check fails.
            if (!IsPrinterReady())
            {
                return;
            }
            
            // Only "zh" and "en" prefixes assign the text. For any other language the MessageBox
            // calls below fall back to the Chinese literal, so a may stay empty without being
            // shown.
            string a = "";
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                a = "\u5C06\u88AB\u6E05\u7A7A[" + printerInfo.printername + "]\u7684\u6240\u6709\u547D\u4EE4\u7F13\u5B58\uFF0C\u6D41\u7A0B:\u53D6\u6D88\u6253\u5370\u3001\u7ACB\u5373\u6253\u5370\u3001\u6E05\u7A7A\u724C\u53F7\u548C\u63A5\u540E\u7684\u6253\u5370\u4EFB\u52A1\u3002\u8BF7\u6309\u662F";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                a = "The command cache of a printer <" + printerInfo.printername + "> will be cleanup.you can cancel printing jobs and restart printer services to cleanup forever. Are you sure  to cleanup the command cache?";
            }
            // Answering No ends the handler with nothing sent.
            if (MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? a : ("\u5C06\u88AB\u6E05\u7A7A[" + printerInfo.printername + "]\u7684\u6240\u6709\u547D\u4EE4\u7F13\u5B58\uFF0C\u6D41\u7A0B:\u53D6\u6D88\u6253\u5370\u3001\u7ACB\u5373\u6253\u5370\u3001\u6E05\u7A7A\u724C\u53F7\u548C\u63A5\u540E\u7684\u6253\u5370\u4EFB\u52A1\u3002\u8BF7\u6309\u662F"), "\u6E05\u7A7A\u5EF6\u65F6\u6253\u5370\u547D\u4EE4", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                bool num = false;
                // The direct and network routes get this text as bytes in the software encoding,
                // while the driver route receives the string itself.
                string text = "!U1JZ;CANCELALLJ";
                byte[] bytes = CommonClass.softwareencoding.GetBytes(text);
                // The route depends on the no-driver flag first and then on the network-port marker (string 117516) in the
                // port. With the prefix stripped and trimmed, the rest is the host handed to the
                // network send. Any other port goes through the driver, tagged "EPL2".
                if (CommonClass.UsePrinterNoDriver)
                {
                    num = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, bytes, flush: false);
                }else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                {
                     num = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), bytes);
                }
                else
                {
                    num = PrinterClass.SendStringToPrinter(printerInfo.printername, text, "EPL2");
                }
                // Any route returning false stops here, so the records below are left untouched
                // after a failed send.
                if (!num)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        a = "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370";
                    }else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        a = "Not print successfully";
                    }
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? a : "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370", (!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "error" : "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // These three calls run only after the first command was accepted. They update
                // record 0 with an empty value and then remove the settings record.
                ResetFieldDefaults();
                UpdateSettingsRecord(0, "");
                RemoveSettingsRecord();
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    a = "\u8BF7\u5173\u95ED\u4E4B\u524D\u6253\u5370\u79BB\u7EBF\u6253\u5370\u72B6\u6001\u5F00\u5173\uFF0C\u7EE7\u7EED\u6267\u884C\u53E6\u4E00\u9879\u5220\u9664\u4F5C\u4E1A";
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                {
                    a = "please shut off <Offline printing mode>,and  execute another deleting operation to cleanup all labels.";
                }
                MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? a : "\u8BF7\u5173\u95ED\u4E4B\u524D\u6253\u5370\u79BB\u7EBF\u6253\u5370\u72B6\u6001\u5F00\u5173\uFF0C\u7EE7\u7EED\u6267\u884C\u53E6\u4E00\u9879\u5220\u9664\u4F5C\u4E1A", "\u6E05\u7A7A\u66B4\u529B\u6253\u5370", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    a = "\u662F\u5426\u6E05\u7A7A\u6253\u5370\u5668\u5185\u9875\u9762\u7F13\u5B58\uFF1F";
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                {
                    a = "whether clean up inner label cache?";
                }
                // The second stage is optional. Yes sends a second cancel command and No skips to
                // the closing warning.
                if (MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? a : "\u662F\u5426\u6E05\u7A7A\u6253\u5370\u5668\u5185\u9875\u9762\u7F13\u5B58\uFF1F", "\u6E05\u7A7A\u586B\u5145\u7F13\u5B58", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    num = false;
                    // This differs from the first-stage text and is sent through the same three
                    // routes.
                    text = "!U1J;CANCEL ALL";
                    bytes = CommonClass.softwareencoding.GetBytes(text);
                    // The same route as the first stage.
                    if(CommonClass.UsePrinterNoDriver){
                           num = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, bytes, flush: false);
                    }
                    else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                    {
                        num = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), bytes);
                    }
                    else
                    {
                        num = PrinterClass.SendStringToPrinter(printerInfo.printername, text, "EPL2");
                    }
                    if (!num)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            a = "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370";
                        }
                         else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            a = "Not print successfully";
                        }
                        MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? a : "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370", (!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "error" : "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        a = "\u8BF7\u5173\u95ED\u4E4B\u524D\u6253\u5370\u79BB\u7EBF\u6253\u5370\u72B6\u6001\u5F00\u5173\uFF0C\u7EE7\u7EED\u6267\u884C\u53E6\u4E00\u9879\u5220\u9664\u4F5C\u4E1A";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        a = "please shut off <Offline printing mode>,and  execute another deleting operation to cleanup all labels.";
                    }
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? a : "\u8BF7\u5173\u95ED\u4E4B\u524D\u6253\u5370\u79BB\u7EBF\u6253\u5370\u72B6\u6001\u5F00\u5173\uFF0C\u7EE7\u7EED\u6267\u884C\u53E6\u4E00\u9879\u5220\u9664\u4F5C\u4E1A", "\u6E05\u7A7A\u586B\u5145\u7F13\u5B58", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Returning here means the closing warning below is shown only when the user
                    // declined the second stage.
                    return;
                }
                // This final notice is informational only. Nothing else is sent after it.
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    a = "\u672C\u547D\u4EE4\u4E3A\u975E\u6307\u4EE4\u9650\u5236\u6027\u6253\u5370\u673A\uFF0C\u5C3D\u91CF\u4E0D\u8981\u4F7F\u7528\u3002\u800C\u4E14\u5B9E\u9645\u4E0A\u524D\u51E0\u9879\u64CD\u4F5C\u4E5F\u5DF2\u5B9E\u73B0\u4E86\u6E05\u7A7A\u5EF6\u65F6\u6253\u5370\u7684\u529F\u80FD\uFF0C\u5141\u8BB8\u5728\u4E0D\u80FD\u6B63\u5E38\u6E05\u9664\u65F6\u4F7F\u7528\u672C\u547D\u4EE4\uFF0C\u4E0D\u63AA\u65BD\u53EF\u80FD\u5BFC\u81F4\u53D6\u6D88\u6240\u6709\u7684\u6253\u5370\u6307\u4EE4\uFF0C\u5141\u8BB8\u8F6F\u4EF6\u63A5\u53D7\u65B0\u4F5C\u4E1A";
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                {
                    a = "The command cleanup all jobs that in the printing servers <spooler jobs>.it is emperical command.Principally,performing the first deleain steps have represent the functiones of cleaning printings  in the 'offline printing model', so that you can execute the command if you can not clean up printing bufferes by common ways.anyway ,if you cleanup printing buffers by the commad ,it may delete all the printing jobs,but allow the sofware to  continue to print new labels.";
                }
                MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? a : "\u672C\u547D\u4EE4\u4E3A\u975E\u6307\u4EE4\u9650\u5236\u6027\u6253\u5370\u673A\uFF0C\u5C3D\u91CF\u4E0D\u8981\u4F7F\u7528\u3002\u800C\u4E14\u5B9E\u9645\u4E0A\u524D\u51E0\u9879\u64CD\u4F5C\u4E5F\u5DF2\u5B9E\u73B0\u4E86\u6E05\u7A7A\u5EF6\u65F6\u6253\u5370\u7684\u529F\u80FD\uFF0C\u5141\u8BB8\u5728\u4E0D\u80FD\u6B63\u5E38\u6E05\u9664\u65F6\u4F7F\u7528\u672C\u547D\u4EE4\uFF0C\u4E0D\u63AA\u65BD\u53EF\u80FD\u5BFC\u81F4\u53D6\u6D88\u6240\u6709\u7684\u6253\u5370\u6307\u4EE4\uFF0C\u5141\u8BB8\u8F6F\u4EF6\u63A5\u53D7\u65B0\u4F5C\u4E1A", "\u6E05\u7A7A\u5EF6\u65F6\u6253\u5370", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Sends whatever the user typed in advancedTextBox1 as a raw command, after normalising
        /// line endings. Success is silent and only a failed send shows a message.
        /// </summary>
        private void SendRawCommand(object a, EventArgs b)
        {
            if (!IsPrinterReady())
            {
                return;
            }
            string a2 = advancedTextBox1.Text;
            // Only an empty box is rejected. Whitespace-only text passes and is sent as typed,
            // plus the line ending.
            if (a2.Length == 0)
            {
                advancedTextBox1.Focus();
                MessageBox.Show((!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "Printer Command can not be empty" : "\u6253\u5370\u673A\u547D\u4EE4\u4E0D\u80FD\u70BA\u7A7A", "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Collapsing CRLF to LF first keeps the next step from doubling endings. For example,
            // "A\r\nB\n" becomes "A\nB\n" and then "A\r\nB\r\n". A lone CR is left as it is.
            a2 = a2.Replace("\r\n", "\n");
            a2 = a2.Replace("\n", "\r\n");
            // This guarantees the last line is terminated, so "A" is sent as "A\r\n".
            if (!a2.EndsWith("\r\n"))
            {
                a2 += "\r\n";
            }
            bool num = false;
            // ISO-8859-1 maps each character to one byte. Characters outside that range are
            // replaced by the encoding's fallback rather than expanded to several bytes.
            byte[] array = Encoding.GetEncoding("iso8859-1").GetBytes(a2);
            if (CommonClass.UsePrinterNoDriver)
            {
                num = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, array, flush: false);
            }
            else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
            {
                num = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), array);
            }
            else
            {
                // The driver route is given the normalised string, not the ISO-8859-1 bytes.
                num = PrinterClass.SendStringToPrinter(printerInfo.printername, a2, "EPL2");
            }
            // There is no success dialog. The user only hears back when the send fails.
            if (!num)
            {
                string text = "";
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    text = "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370";
                }else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                {
                    text = "Not print successfully";
                }
                MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? text : "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370", (!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "error" : "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Copies the chosen printer's details from driverPrinters into printerInfo. Fields are
        /// assigned one by one, so an exception part-way leaves printerInfo partly updated, and the
        /// message is shown by the catch.
        /// </summary>
        private void ApplySelectedPrinter(object a, EventArgs b)
        {
             try
            {
                PrinterMatcher currentprinterinfo = new PrinterMatcher();
                 // A SelectedIndex of -1 or one past the list throws here and lands in the catch
                 // before printerInfo changes.
                 currentprinterinfo.currentprinterinfo = driverPrinters[printerComboBox.SelectedIndex];
                printerInfo.printername = currentprinterinfo.currentprinterinfo.printername;
                printerInfo.printerport = currentprinterinfo.currentprinterinfo.printerport;
                printerInfo.printerstatus = currentprinterinfo.currentprinterinfo.printerstatus;
                printerInfo.printerdpi = currentprinterinfo.currentprinterinfo.printerdpi;
                // With no device path, the previous printermbsn and printerdevpath in printerInfo
                // are kept.
                if (!string.IsNullOrEmpty(currentprinterinfo.currentprinterinfo.printerdevpath))
                {
                    // IsSamePrinter is used as the match predicate. If no USB entry matches,
                    // FindIndex returns -1, the indexer throws, and the catch reports it.
                    int index = usbPrinters.FindIndex(currentprinterinfo.IsSamePrinter);
                    printerInfo.printermbsn = usbPrinters[index].printermbsn;
                    printerInfo.printerdevpath = currentprinterinfo.currentprinterinfo.printerdevpath;
                }
                // Driver-backed, non-network printers are re-read from the driver, which also
                // refreshes the colorCapable field. For network or no-driver printers the combo
                // list entry is used as it stands.
                if (!CommonClass.UsePrinterNoDriver && currentprinterinfo.currentprinterinfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) == -1)
                {
                    currentprinterinfo.currentprinterinfo = CommonClass.GetPrinterDriverInfo(currentprinterinfo.currentprinterinfo.printername, out colorCapable);
                }
                // These four values come from the driver info when it was re-read, otherwise from
                // the list entry.
                printerInfo.printSpeed = currentprinterinfo.currentprinterinfo.printSpeed;
                printerInfo.printDarkness = currentprinterinfo.currentprinterinfo.printDarkness;
                printerInfo.labelhavegap = currentprinterinfo.currentprinterinfo.labelhavegap;
                printerInfo.pageDirection = currentprinterinfo.currentprinterinfo.pageDirection;
                // The condition matches the one above, so driver data is fetched only for the
                // printers that were re-read.
                if (!CommonClass.UsePrinterNoDriver && currentprinterinfo.currentprinterinfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) == -1)
                {
                    printerInfo.printerdrvdata = CommonClass.GetPrinterDriverData(currentprinterinfo.currentprinterinfo.printername);
                }
                // colorCapable is only reassigned by the driver call, so for network or no-driver
                // printers this copies whatever value the field already held.
                printerInfo.isColorPrinter = colorCapable;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is shown with its raw message under a fixed
                // Chinese title.
                MessageBox.Show(ex.Message, "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Converts a length typed in generalTextBox2 into dots at the printer's dpi and sends it
        /// as a "q" command. On success it records the typed text under setting 2.
        /// </summary>
        private void SendLengthCommand(object a, EventArgs b)
        {
            if (!IsPrinterReady())
            {
                return;
            }
            float num = 0f;
            try
            {
                 // The invariant culture means a dot is the decimal separator whatever the system
                 // locale. Any parse failure, including an empty box, is caught, the text is
                 // selected and the handler returns.
                 num = float.Parse(generalTextBox2.Text, CultureInfo.InvariantCulture.NumberFormat);
            }catch{
                generalTextBox2.Focus();
                generalTextBox2.SelectAll();
                MessageBox.Show((!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "input error when  converting to float value" : "\u504F\u79FB\u91CF\u663E\u793A\u9519\u8BEF\uFF0C\u8FD9\u4E9B\u662F\u6253\u5370\u96BE\u533A\uFF0C\u6B63\u5E38\u4E00\u5B9A\u8981\u8FDB\u884C\u6253\u5370\u8BD5\u9A8C", "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The value is taken as millimetres and converted to dots with rounding. For example,
            // 50 mm at 203 dpi gives 50*203/25.4 = 399.6, plus 0.5 is 400.1, truncated to 400. The
            // cast truncates toward zero, so tiny negatives such as -0.05 mm give 0.
            int num2 = (int)(num * printerInfo.printerdpi / 25.4 + 0.5);
            // The allowed range is 0 to 999 dots, because the command carries four digits. At 203
            // dpi that is up to about 125 mm.
            if (num2 < 0 || num2 > 999)
            {
                generalTextBox2.Focus();
                generalTextBox2.SelectAll();
                MessageBox.Show((!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "Horizontal offset must be\n in the range of 0 to 99..." : "\u63A8\u8350(2-3)  \u6843\u6837\u7EB8\u65E0(0.5-2), \u9632\u4F2A\u9632\u4F2A\u7EB8  \u65E0(2-3), \u6EA2\u548C\u7EB8  \u6709(10)", "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The dot count is zero-padded, so 400 becomes "q0400\r\n".
            string text = "q" + num2.ToString("0000") + "\r\n";
            bool num3 = false;
            byte[] bytes = CommonClass.softwareencoding.GetBytes(text);
            if (CommonClass.UsePrinterNoDriver)
            {
                num3 = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, bytes, flush: false);
            }
            else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
            {
                num3 = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), bytes);
            }
            else
            {
                num3 = PrinterClass.SendStringToPrinter(printerInfo.printername, text, "EPL2");
            }
            string text2 = "";
            if (num3)
            {
                // The text is stored as typed (for example "50"), not the computed dot count, and
                // only after the send succeeded.
                UpdateSettingsRecord(2, generalTextBox2.Text);
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    text2 = "\u504F\u79FB\u91CF\u8BBE\u7F6E\u6210\u529F\uFF0C\u8FD9\u4E2A\u8BBE\u7F6E\u53EA\u9700\u5728\u53D1\u751F\u8FC7\u4FEE\u6539\u65F6\u8BBE\u7F6E\u4E00\u6B21";
                }else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                {
                    text2 = "The offset parameter has been set successfully.";
                }
                MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? text2 : "\u504F\u79FB\u91CF\u8BBE\u7F6E\u6210\u529F\uFF0C\u8FD9\u4E2A\u8BBE\u7F6E\u53EA\u9700\u5728\u53D1\u751F\u8FC7\u4FEE\u6539\u65F6\u8BBE\u7F6E\u4E00\u6B21", (!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "success" : "\u6210\u529F", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                text2 = "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370";
            } else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                text2 = "Not print successfully";
            }
            MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en")) ? text2 : "\u4E0D\u53EF\u4EE5\u6210\u529F\u6253\u5370", (!CommonClass.LannoVelLanguage.StartsWith("zh")) ? "error" : "\u9519\u8BEF", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
