/*
 * Checks whether the printer selected on this form is connected and ready, and tells the user the
 * result through message boxes in Chinese, Traditional Chinese or English. It first picks a USB
 * device path, either the one configured in printerInfo or the one whose serial number matches
 * mbsn among the USB printers that CommonClass reports. It then asks PrinterClass for a status
 * code on that path and maps the code to a message. It returns true when the check is skipped or
 * finds the printer ready, and false after any error message. It also returns false when the port
 * type cannot be checked.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace LannoVel
{
    public partial class PrinterSettingAdvancedForm : Form
    {
        //检查USB打印机是否插上
        private bool VerifyPrinterConnection(string mbsn)
        {
            // The check runs when any one of three things holds: CommonClass says this printer
            // name needs no verification, a device path is configured, or the port name contains
            // "USB" (case-sensitive). Only when all three fail does control go to the warning in
            // the else branch.
            if (!CommonClass.Checkifneedverify(printerInfo.printername) ||
                !string.IsNullOrEmpty(printerInfo.printerdevpath) ||
                printerInfo.printerport.IndexOf("USB") != -1)
            {
                // Stays empty unless a matching USB printer is found or a configured path is
                // copied in. The empty case never reaches the status query.
                string USBDevpath = "";
                if (string.IsNullOrEmpty(printerInfo.printerdevpath))//用户未配置打印机devpath，使用mbsn
                {
                    // Overwrites the form's usbPrinters field on every call, so other code reading
                    // that field sees the list from the latest check.
                    usbPrinters = CommonClass.GetUSBPrinters();
                    if (usbPrinters.Count == 0)//系统中没有USB打印机，不检查打印机是否连上
                    {
                        return true;
                    }
                    // With no configured path, mbsn is the only way to pick a device. For example,
                    // with mbsn "A1" and two USB printers reporting "B2" and "A1", the second
                    // printer's path is used.
                    if (!string.IsNullOrEmpty(mbsn))
                    {
                        for (int i = 0; i < usbPrinters.Count; i++)
                        {
                            // string.Compare with no options is case-sensitive, so "a1" does not
                            // match "A1". An entry whose serial is null never equals a non-empty
                            // mbsn. The first match wins and the loop stops.
                            if (string.Compare(usbPrinters[i].printermbsn, mbsn) == 0)
                            {
                                USBDevpath = usbPrinters[i].printerdevpath;
                                break;
                            }
                        }
                        if (string.IsNullOrEmpty(USBDevpath))//检测不到对应的打印机，USB上可能有其他设备
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // An empty or null mbsn skips the check and returns true without showing
                        // any message.
                        return true;
                    }
                }
                else//用户配置了打印机DevPath，使用配置的DevPath
                {
                    // A configured path is used as given and is not checked against the enumerated
                    // USB printers. usbPrinters is not refreshed on this route.
                    USBDevpath = printerInfo.printerdevpath;
                }

                int rc = -1;
                // The -1 start value is always replaced here. The result is split three ways
                // below: positive codes are device states, negative codes are initialisation
                // results, and zero falls through to the final return true.
                rc = PrinterClass.GetPrinterStatusNoDriver(USBDevpath);
                if (rc > 0)
                {
                    // Each positive code shows exactly one message. Only 99 and 120 return true.
                    // Every other positive code, including unlisted ones, ends at the return false
                    // after this chain.
                    if (rc == 4 || rc == 1)
                    {
                        //打印机开盖
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            // The language prefix "zh-" is tested before "tw-". Any other value,
                            // including an empty one, gets the English text with an "Error"
                            // caption.
                            MessageBox.Show("打印机开盖！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("打印機打開蓋子！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printer_open_cover!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    else if (rc == 96)
                    {
                        //碳带用尽
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            // Same three-language pattern as above. Only the message text differs,
                            // and the Error icon is kept.
                            MessageBox.Show("碳带用尽！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("碳帶盡！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printer_ink_ribbon_end!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 88)
                    {
                        //碳带断开
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            MessageBox.Show("碳带断开！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("碳帶斷開！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printer_ribbon_run_out!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 81)
                    {
                        //纸张用尽
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            // Codes 81, 82 and 83 each have a separate text. 82 and 83 have no
                            // inline comment, but their texts describe a paper jam or error and a
                            // reverse-fold paper end or jam.
                            MessageBox.Show("纸张用尽！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("紙張盡！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printer_paper_end!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 82)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            MessageBox.Show("卡纸或纸张错误！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("卡紙或紙張錯誤！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("card_paper_or_paper_error!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 83)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            MessageBox.Show("反弯折纸张用完或阻塞！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("反彎折紙張用完或阻塞！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("negative_paper_end_or_jam!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 86)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            MessageBox.Show("已查验未取走或已数数未取走！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("已查驗未取走或已數數未取走！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printvoid_or_printmove!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 89)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            MessageBox.Show("碳带保护或纸张保护！设备路径：", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("碳帶保護或紙張保護！設備路徑：", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printribbonsaver_or_printpapersaver!devpath:", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 90)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            // Unlike the earlier texts, the code 90 message and the 91/92 message
                            // below carry no device-path label.
                            MessageBox.Show("打印机故障！", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("打印機故障！", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printer_fault!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 91 || rc == 92)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            MessageBox.Show("打印机状态异常！", "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("打印機狀態異常！", "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printer_status_abnormal!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (rc == 99 || rc == 120)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            // This is the only positive-code branch that uses the Information icon
                            // and caption instead of an error.
                            MessageBox.Show("打印机已连接！野路径：", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("打印機已連接！設備路徑：", "信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("printer_has_been_connected!devpath:", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Returns before the shared return false, so only codes 99 and 120 count
                        // as success in the positive range.
                        return true;
                    }
                    else
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            // Any positive code not listed above lands here, and its number is
                            // added to the text. For example, rc 50 shows
                            // "other_mechanical_reasons_state:50" in English.
                            MessageBox.Show("其他状态，机械原因。状态为：" + rc.ToString(), "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("其他狀態，機械原因。狀態為：" + rc.ToString(), "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("other_mechanical_reasons_state:" + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // Shared exit for every positive code except 99 and 120, reached after exactly
                    // one error message has been shown.
                    return false;

                }
                else if (rc < 0)//打印机初始化异常
                {
                    if (rc == -103)//打印机没有初始化
                    {
                        // Returns true with no message, so this code is treated like a passed
                        // check.
                        return true;
                    }
                    else
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                        {
                            // Every negative code other than -103 is shown with its value. For
                            // example, rc -5 gives "printer_initialization_exception:-5".
                            MessageBox.Show("打印机初始化异常：" + rc.ToString(), "打印机", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                        {
                            MessageBox.Show("打印機初始化異常:" + rc.ToString(), "打印機", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("printer_initialization_exception:" + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Returns false for negative codes after the message, matching the
                        // positive-code error exit.
                        return false;
                    }
                }
                // Only reached when rc is exactly 0. That case returns true without any message,
                // unlike codes 99 and 120, which show one.
                return true;
            }
            else
            {
                // Reached only when verification is required, no device path is configured and the
                // port name lacks "USB". In that case nothing is enumerated or queried.
                if (CommonClass.LannoVelLanguage.StartsWith("zh-"))
                {
                    MessageBox.Show("当前设置使用打印机类型为并口、串口或IP打印机。此类打印机不支持连接检查！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("tw-"))
                {
                    MessageBox.Show("當前設置使用打印機類型為並口、串口或IP打印機。此類打印機不支持連接檢查！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Shown with a Warning icon, not an error, because no device was actually
                    // tested.
                    MessageBox.Show("The current setting uses a parallel, serial, or IP printer. This type of printer does not support connection checks!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                
                // Returns the same false as a failed check, so the return value alone cannot tell
                // an unsupported port type from a printer error.
                return false; 
            }
        }
    }

}
