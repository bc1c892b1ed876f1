/*
 * Builds printer command strings from the calibration form's controls, encodes them as ISO-8859-1
 * bytes and sends them to the printer. Calibrate and Apply each check printer status, ask for
 * confirmation, build a command and then pick a USB device path or a network address. Both report
 * the send result in a message box. Save writes the output box text to a chosen file, and the
 * test-print handler only shows a message. Button enabling follows LoadPrinterAndRfidState, so the
 * action buttons are usable only while that check passes.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class RFIDCalibrationForm : Form
    {
        private void CalibrateClick(object sender, EventArgs e)
        {
            // Nothing is built or sent unless the status check passes; the check returns before
            // the confirmation prompt is shown.
            if (!CheckPrinterStatus())
            {
                return;
            }
            string str1 = "";
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                str1 = "正在提交打印任务,请稍候...";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                str1 = "Submitting print tasks, please wait...";
            }
            // Only an English language setting shows str1 in the prompt; any other language shows
            // the fixed Chinese question. Declining the prompt sends nothing.
            if (MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? str1 : "确认要打印移印色带滚轮校准测试吗？"), "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // The command is a prefixed "X,Y" line followed by a prefixed mode line, each
                // ending in CRLF. For example, X=10, Y=5 and mode 1 give
                // "<prefix>10,5\r\n<prefix>1\r\n". The numbers are the NumericUpDown decimal
                // values turned into text as they are.
                string send = "\x001B\x0058" + this.PositionXUpDown.Value.ToString() + "," + this.PositionYUpDown.Value.ToString() + "\r\n";
                if (this.ModeUpDown.Value == (decimal) 2)
                {
                    send = "\x001B\x0058" + this.PositionXUpDown.Value.ToString() + "," + this.PositionYUpDown.Value.ToString() + "\r\n";
                }
                send = send + "\x001B\x0057" + this.ModeUpDown.Value.ToString() + "\r\n";
                if (this.parityComboBox.Visible)
                {
                    if (this.parityComboBox.SelectedIndex == 0)
                    {
                        send = send + "";
                    }
                    else
                    {
                        send = send + "";
                        if (this.autoCutCheckBox.Checked)
                        {
                            send = send + "";
                        }
                        else
                        {
                            send = send + "";
                        }
                    }
                }
                // Index 0 and a hidden combo both add no media line. Otherwise the item's text
                // picks one single-byte code line, and text that matches no branch adds nothing.
                if (this.mediaTypeCombo.Visible && this.mediaTypeCombo.SelectedIndex > 0)
                {
                    string mediaType = this.mediaTypeCombo.SelectedItem.ToString();
                    if (mediaType.Equals("5"))
                    {
                        send = send + "\x001B\x00A0\r\n";
                    }
                    else if (mediaType.Equals("4"))
                    {
                        send = send + "\x001B\x00A1\r\n";
                    }
                    else if (mediaType.Equals("2"))
                    {
                        send = send + "\x001B\x00A2\r\n";
                    }
                    else if (mediaType.Equals("3"))
                    {
                        send = send + "\x001B\x00A3\r\n";
                    }
                    else if (mediaType.Equals("1"))
                    {
                        send = send + "\x001B\x00A4\r\n";
                    }
                    else if (mediaType.Equals("7"))
                    {
                        send = send + "\x001B\x00A5\r\n";
                    }
                    else if (mediaType.Equals("6"))
                    {
                        send = send + "\x001B\x00A7\r\n";
                    }
                    else if (mediaType.Equals("O"))
                    {
                        send = send + "\x001B\x00A8\r\n";
                    }
                    else if (mediaType.Equals(""))
                    {
                        send = send + "";
                    }
                }
                bool success = false;
                // ISO-8859-1 maps each character up to 0xFF to the single byte of the same value,
                // so the \x00A0 to \x00A8 media codes are sent as those exact bytes.
                byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(send);
                // A USB printer name takes priority over a network address. If neither is set,
                // success stays false and the failure message is shown.
                if (!string.IsNullOrEmpty(usbPrinterName))
                {
                    string str3 = "";
                    // Mode 0 indexes usbPrinters by the baud combo's selection and mode 1 by the
                    // backup printer combo's selection. Any other mode returns with no message, so
                    // the user gets no feedback.
                    if (connectionMode == 0)
                    {
                        str3 = usbPrinters[this.baudComboBox.SelectedIndex].printerdevpath;
                    }
                    else if (connectionMode == 1)
                    {
                        str3 = usbPrinters[this.backupPrinterCombo.SelectedIndex].printerdevpath;
                    }
                    else
                    {
                        return;
                    }
                    success = PrinterClass.SendBytestoPrinterNoDriver(str3, bytes, false);
                }
                else if (!string.IsNullOrEmpty(networkAddress))
                {
                    success = PrinterClass.SendBytestoPrinterByNet(networkAddress, bytes);
                }
                if (!success)
                {
                    var text = "";
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        text = "打印机端设置失败,操作失败!";
                    }
                    else if(CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        text = "Printer end setup failed, operation failed!";
                    }
                    // The error text is filled in only for English; for other languages the box
                    // shows just its caption.
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? text : ""), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    var text1 = "";
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        text1 = "打印指令发送成功,请确认打印机是否打印!";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        text1 = "Print instruction sent successfully, please confirm whether the printer is printing!";
                    }
                    // The success box likewise shows text only under an English language setting.
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? text1 : ""), "消息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void SaveClick(object sender, EventArgs e)
        {
            // An empty output box returns without opening the dialog.
            if (this.outputTextBox.TextLength <= 0)
            {
                return;
            }
            try
            {
                this.saveFileDialog.FileName = ("移印色带滚轮校准测试.txt");
                this.saveFileDialog.Filter = "TEXT|*.txt";
                if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path is lowercased before use. FileMode.Create replaces any
                    // existing file with that name.
                    string fileName = this.saveFileDialog.FileName.ToLower();
                    if (fileName.Length != 0)
                    {
                        FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                        // Uses the machine's ANSI code page.
                        byte[] bytes = Encoding.Default.GetBytes(this.outputTextBox.Text);
                        stream.Write(bytes, 0, bytes.Length);
                        // The stream is closed only after a successful write.
                        stream.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from the dialog, the file creation or the write is shown as its
                // exception message, not rethrown.
                MessageBox.Show(ex.Message, "异常错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sends nothing to the printer; it only shows an informational message, Chinese unless the
        /// language starts with "en".
        /// </summary>
        private void TestPrintClick(object sender, EventArgs e)
        {
            string text = "";
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                text = "禅道30944需求1.黑色色带打印测试卡\r\n2.黄色色带打印测试卡";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                text = "Zen Road 30944 requirement 1. Black Ribbon Printing Test Card 2. Yellow Ribbon Printing Test Card";
            }
            MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? text : "禅道30944需求1.黑色色带打印测试卡\r\n2.黄色色带打印测试卡"), "消息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void UpdateButtonStates(object sender, EventArgs e)
        {
            // The five controls are always switched together, disabled when the printer/RFID state
            // fails to load and enabled otherwise.
            if (!LoadPrinterAndRfidState())
            {
                this.calibrateButton2.Enabled = false;
                this.applyButton.Enabled = false;
                this.resetButton.Enabled = false;
                this.connectButton.Enabled = false;
                this.actionsGroup.Enabled = false;
                return;
            }
            this.calibrateButton2.Enabled = true;
            this.applyButton.Enabled = true;
            this.resetButton.Enabled = true;
            this.connectButton.Enabled = true;
            this.actionsGroup.Enabled = true;
        }

        private void ApplyClick(object sender, EventArgs e)
        {
            if (!CheckPrinterStatus())
            {
                return;
            }
            string str1 = "";
            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
            {
                str1 = "正在提交打印任务,请稍候...";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("en"))
            {
                str1 = "Submitting print tasks, please wait...";
            }
            if (MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? str1 : "确认要进行客户专用升级校准?"), "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                // Index 0 and -1 (nothing selected) both count as no material chosen. In that case
                // the error is shown, focus returns to the combo and nothing is sent.
                int modeIndex = this.calibrationModeCombo.SelectedIndex;
                if (modeIndex < 1)
                {
                    var text = "";
                    if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                    {
                        text = "请选择材料类型";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        text = "Please select the material type";
                    }
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? text : ""), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.calibrationModeCombo.Focus();
                }
                else
                {
                    // modeIndex equals calibrationModeCombo.SelectedIndex, so that value appears
                    // both first and last. For example, mode index 2 with driver index 1 gives
                    // "<prefix>2,1,3,2\r\n". If no driver is selected, its index of -1 is sent as
                    // "-1".
                    string send = "\x00FA02" + this.calibrationModeCombo.SelectedIndex.ToString() + "," + this.driverComboBox.SelectedIndex.ToString() + ",3," + modeIndex.ToString() + "\r\n";
                    bool success = false;
                    // ISO-8859-1 keeps the non-ASCII prefix character as one byte of the same
                    // value, as in CalibrateClick.
                    byte[] bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(send);
                    if (!string.IsNullOrEmpty(usbPrinterName))
                    {
                        string str4 = "";
                        // The device path is chosen the same way as in CalibrateClick. An unknown
                        // connection mode returns silently after the user has already confirmed.
                        if (connectionMode == 0)
                        {
                            str4 = usbPrinters[this.baudComboBox.SelectedIndex].printerdevpath;
                        }
                        else if (connectionMode == 1)
                        {
                            str4 = usbPrinters[this.backupPrinterCombo.SelectedIndex].printerdevpath;
                        }
                        else
                        {
                            return;
                        }
                        success = PrinterClass.SendBytestoPrinterNoDriver(str4, bytes, false);
                    }
                    else if (!string.IsNullOrEmpty(networkAddress))
                    {
                        success = PrinterClass.SendBytestoPrinterByNet(networkAddress, bytes);
                    }
                    // The result is reported as in CalibrateClick: message text appears only under
                    // an English language setting.
                    if (!success)
                    {
                        var text = "";
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            text = "打印机端设置失败,操作失败!";
                        }
                        else if(CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            text = "Printer end setup failed, operation failed!";
                        }
                        MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? text : ""), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        var text1 = "";
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            text1 = "打印指令发送成功,请确认打印机是否打印!";
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            text1 = "Print instruction sent successfully, please confirm whether the printer is printing!";
                        }
                        MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("en") ? text1 : ""), "消息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
    }
}
