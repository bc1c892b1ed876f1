/*
 * Event handlers for the form's calibration tab send a raw command sequence, the text in
 * labelTextBox or a chosen file's bytes to the selected printer, and they save the calibration
 * text and image. They also open a larger preview and redraw a level preview as the mouse moves.
 * Every handler that sends bytes itself picks a USB device path when usbPrinterName is set and
 * falls back to networkAddress otherwise. For USB, connectionMode 0 takes the entry from
 * usbPrinters at baudComboBox's index and mode 1 takes it at backupPrinterCombo's index. Messages
 * are chosen by the language setting; when it does not start with "English", the Chinese literal
 * is shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;


namespace LannoVel
{
    public partial class RFIDCalibrationForm : Form
    {
        /// <summary>
        /// Runs a two-step exchange with the user and the printer. After confirmation, the first
        /// byte command is sent, and then a second confirmation decides whether the second command
        /// follows. Answering No to the opening question ends the handler without sending anything.
        /// CheckPrinterStatus must pass first or nothing happens at all.
        /// </summary>
        void SendCalibrationCommand(object sender, EventArgs e)
        {
            if (!CheckPrinterStatus()) { return; }

            string sqlstr = "";
            if (CommonClass.LannoVelLanguage.StartsWith("中文"))
            {
                if (!string.IsNullOrEmpty(usbPrinterName))
                {
                    sqlstr = "SELECT printerdevpath FROM printerusbinfo where printername=\"" + usbPrinters[baudComboBox.SelectedIndex].printername + "\";";
                }
                else if (!string.IsNullOrEmpty(networkAddress))
                {
                    sqlstr = "SELECT printerdevpath FROM printerusbinfo where printername=\"" + driverPrinters[baudComboBox.SelectedIndex].printername + "\";";
                }
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("English"))
            {
                if (!string.IsNullOrEmpty(usbPrinterName))
                {
                    sqlstr = "SELECT printerdevpath FROM printerusbinfoe where printername=\"" + usbPrinters[baudComboBox.SelectedIndex].printername + "\";";
                }
                else if (!string.IsNullOrEmpty(networkAddress))
                {
                    sqlstr = "SELECT printerdevpath FROM printerusbinfoe where printername=\"" + driverPrinters[baudComboBox.SelectedIndex].printername + "\";";
                }
            }

            // The caption and text are picked separately from the language setting. Yes enters the
            // sending sequence below; any other answer leaves the handler with the printer
            // untouched.
            if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("English") ? "Clean the printer before performing calibration?" : "是否在执行校准之前先清洁打印机？", CommonClass.LannoVelLanguage.StartsWith("English") ? "Warning" : "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                byte[] command = { 0x23, 0x55, 0x4d, 0x3e, 0x49, 0x46, 0x0D, 0x0A };//#UM>IF\r\n
                bool issucceed = false;

                // USB wins when both usbPrinterName and networkAddress are set. If neither is set,
                // issucceed stays false and the failure message below is shown.
                if (!string.IsNullOrEmpty(usbPrinterName))
                {
                    string printerdev = "";
                    if (connectionMode == 0)
                    {
                        printerdev = usbPrinters[baudComboBox.SelectedIndex].printerdevpath;
                    }
                    else if (connectionMode == 1)
                    {
                        printerdev = usbPrinters[backupPrinterCombo.SelectedIndex].printerdevpath;
                    }
                    else
                    {
                        // A connectionMode other than 0 or 1 leaves silently, with no message and
                        // no command sent.
                        return;
                    }
                    issucceed = PrinterClass.SendBytestoPrinterNoDriver(printerdev, command, false);
                }
                else if (!string.IsNullOrEmpty(networkAddress))
                {
                    issucceed = PrinterClass.SendBytestoPrinterByNet(networkAddress, command);
                }

                // A failed send shows the error but does not return. The cleaned hint and the
                // follow-up question below still appear.
                if (!issucceed)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                    {
                        sqlstr = "驱动程序中的打印机名称有误，校准失败 ！";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                    {
                        sqlstr = "Printername in driver is wrong, calibration failed";
                    }
                    
                    // In Chinese mode the literal in the false branch is shown, so the sqlstr
                    // assigned above only affects the English text.
                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("English")) ? sqlstr : "驱动程序中的打印机名称有误，校准失败 ！", CommonClass.LannoVelLanguage.StartsWith("English") ? "Error" : "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                {
                    sqlstr = "打印机清洁完成，按“确定”按钮查看确认结果。";
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                {
                    sqlstr = "Printer cleaned, click \"OK\" to view the result.";
                }

                MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("English")) ? sqlstr : "打印机清洁完成，按“确定”按钮查看确认结果。", CommonClass.LannoVelLanguage.StartsWith("English") ? "HINT" : "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                {
                    sqlstr = "打印机清洁完成了么？如果没有完成，点“否”后稍后重新点击“确定”按钮以获得校准结果。";
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                {
                    sqlstr = "Printer cleaned, If you answer \"No\", you should click \"OK\" button to view the result later.";
                }

                 // Yes sends the second command and then shows the beep hint. No skips the send
                 // and shows a reminder to clean first.
                 if (MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("English")) ? sqlstr : "打印机清洁完成了么？如果没有完成，点“否”后稍后重新点击“确定”按钮以获得校准结果。", CommonClass.LannoVelLanguage.StartsWith("English") ? "Warning" : "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                {
                    byte[] command2 = { 0x5E, 0x40, 0x0D, 0x0A };//^@
                    // Reset so the result of the first send cannot stand in for this one.
                    issucceed = false;

                    if (!string.IsNullOrEmpty(usbPrinterName))
                    {
                        string printerdev = "";
                        if (connectionMode == 0)
                        {
                            printerdev = usbPrinters[baudComboBox.SelectedIndex].printerdevpath;
                        }
                        else if (connectionMode == 1)
                        {
                            printerdev = usbPrinters[backupPrinterCombo.SelectedIndex].printerdevpath;
                        }
                        else
                        {
                            return;
                        }
                        issucceed = PrinterClass.SendBytestoPrinterNoDriver(printerdev, command2, false);
                    }
                    else if (!string.IsNullOrEmpty(networkAddress))
                    {
                        issucceed = PrinterClass.SendBytestoPrinterByNet(networkAddress, command2);
                    }

                    if (!issucceed)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                        {
                            sqlstr = "驱动程序中的打印机名称有误，校准失败 ！";
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                        {
                            sqlstr = "Printername in driver is wrong, calibration failed";
                        }

                        MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("English")) ? sqlstr : "驱动程序中的打印机名称有误，校准失败 ！", CommonClass.LannoVelLanguage.StartsWith("English") ? "Error" : "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Shown after the second send whether or not it succeeded.
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("English") ? "See if printer made a whine. Cleaning is done, click \"OK\" button to view the result." : "查看打印机是否有蜂鸣发出。打印机清洁完成，点“确定”按钮查看确认结果。", CommonClass.LannoVelLanguage.StartsWith("English") ? "HINT" : "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Reached only when the user answered No to the follow-up question.
                    if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                    {
                        sqlstr = "请先清洁打印机。";
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                    {
                        sqlstr = "Please clean the printer first.";
                    }

                    MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("English")) ? sqlstr : "请先清洁打印机。", CommonClass.LannoVelLanguage.StartsWith("English") ? "Warning" : "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Sends labelTextBox's text to the printer as bytes in code page codepageint. It first
        /// turns every line ending into a single CR and makes sure the text ends in one. On success
        /// the footer label reports completion; on failure an error box is shown and the footer is
        /// left as it was.
        /// </summary>
        void PrintTextLabel(object sender, EventArgs e)
        {
            if (!CheckPrinterStatus()) { return; }

            string printername = "";
            string xml = labelTextBox.Text;
            // Empty text moves focus back to the box, warns and sends nothing. The warning text is
            // the same literal in both languages; only the caption changes.
            if (xml.Length == 0)
            {
                labelTextBox.Focus();

                MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("中文")) ? "校准结果为空 ！" : "校准结果为空 ！", CommonClass.LannoVelLanguage.StartsWith("English") ? "Warning" : "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Line endings are normalised in two passes: every \r\n becomes \n, then every \n
            // becomes \r. "A\r\nB" becomes "A\nB" and then "A\rB", so each line ends in one CR.
            xml = xml.Replace("\r\n", "\n");
            xml = xml.Replace("\n", "\r");
            // A trailing CR is added only when missing. "A\rB" becomes "A\rB\r", while text that
            // already ended in a newline keeps its single CR from the replace above.
            if (!xml.EndsWith("\r")) { xml += "\r"; }

            bool issucceed = false;

            // Encoding.GetEncoding throws for a code page number it does not know, and nothing in
            // this handler catches that.
            byte[] sendresultb = Encoding.GetEncoding(codepageint).GetBytes(xml);

            // Same device choice as the other send handlers: USB first, where connectionMode 0 or
            // 1 selects the combo box and any other mode returns without a message.
            if (!string.IsNullOrEmpty(usbPrinterName))
            {
                string printerdev = "";
                if (connectionMode == 0)
                {
                    printerdev = usbPrinters[baudComboBox.SelectedIndex].printerdevpath;
                }
                else if (connectionMode == 1)
                {
                    printerdev = usbPrinters[backupPrinterCombo.SelectedIndex].printerdevpath;
                }
                else
                {
                    return;
                }

                issucceed = PrinterClass.SendBytestoPrinterNoDriver(printerdev, sendresultb, false);
            }
            else if (!string.IsNullOrEmpty(networkAddress))
            {
                issucceed = PrinterClass.SendBytestoPrinterByNet(networkAddress, sendresultb);
            }

            // On failure the handler returns here, so the footer text is never changed.
            if (!issucceed)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                {
                    printername = "驱动程序中的打印机名称有误，校准失败 ！";
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                {
                    printername = "Printername in driver is wrong, calibration failed";
                }

                MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("English")) ? printername : "驱动程序中的打印机名称有误，校准失败 ！", CommonClass.LannoVelLanguage.StartsWith("English") ? "Error" : "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (CommonClass.LannoVelLanguage.StartsWith("中文"))
            {
                printername = "FN发送完成";
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("English"))
            {
                printername = "FNSend Complete";
            }

            footerLabel.Text = (CommonClass.LannoVelLanguage.StartsWith("English")) ? printername : "FN发送完成";
        }

        /// <summary>
        /// Lets the user pick a file and reads its whole content into memory. Files over 2048 bytes
        /// need a second confirmation before anything is sent. The bytes are sent unchanged, with
        /// no line-ending conversion. Exceptions from opening, reading or sending inside the try
        /// are shown in an error box instead of escaping the handler.
        /// </summary>
        void LoadAndSendFile(object sender, EventArgs e)
        {
            if (!CheckPrinterStatus()) { return; }

            // The file name is cleared so the dialog does not offer the previous pick.
            openDialog.FileName = "";
            openDialog.Filter = "Text Files (*.txt)|";
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                string path = openDialog.FileName;
                if (path.Length == 0)
                {
                    return;
                }

                try
                {
                    byte[] buffer;
                    // FileMode.Open throws when the file does not exist. The catch below shows
                    // that as the exception message.
                    using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Open))
                    {
                        // The buffer is sized to the file's full length, so the whole file is held
                        // in memory before sending.
                        buffer = new byte[stream.Length];
                        int length = (int)stream.Length;

                        stream.Read(buffer, 0, length);
                    }

                    // An empty file gives a zero-length buffer. Nothing is sent and no message
                    // appears.
                    if (buffer != null && buffer.Length > 0)
                    {
                        // The limit is strict. A 2048-byte file goes straight through, while a
                        // 3000-byte file prompts and sends only if the user answers Yes.
                        if (buffer.Length > 2048)
                        {
                            // Starts with the Chinese text, so that text remains when the language
                            // setting matches neither prefix.
                            string sizeMessage = "文件大小为： " + buffer.Length + " 校准文件太长了，确定要继续使用吗？";
                            if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                            {
                                sizeMessage = "文件大小为： " + buffer.Length + " 校准文件太长了，确定要继续使用吗？";
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                            {
                                sizeMessage = "Size of file is: " + buffer.Length + " Calibration parameter is too long, still use ?";
                            }

                            if (MessageBox.Show(sizeMessage, CommonClass.LannoVelLanguage.StartsWith("English") ? "Warning" : "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                            {
                                return;
                            }
                        }

                        string printername = "";
                        bool issucceed = false;

                        if (!string.IsNullOrEmpty(usbPrinterName))
                        {
                            string printerdev = "";
                            if (connectionMode == 0)
                            {
                                printerdev = usbPrinters[baudComboBox.SelectedIndex].printerdevpath;
                            }
                            else if (connectionMode == 1)
                            {
                                printerdev = usbPrinters[backupPrinterCombo.SelectedIndex].printerdevpath;
                            }
                            else
                            {
                                return;
                            }
                            issucceed = PrinterClass.SendBytestoPrinterNoDriver(printerdev, buffer, false);
                        }
                        else if (!string.IsNullOrEmpty(networkAddress))
                        {
                            // The network path here goes through a new ZMNetClass instance and
                            // passes 5000 as a third argument. The other handlers use
                            // PrinterClass.SendBytestoPrinterByNet with two arguments.
                            issucceed = (new ZMNetClass().SendBytestoPrinterByNet(networkAddress, buffer, 5000));
                        }

                        // A failed send reports the error and returns before the footer is
                        // updated.
                        if (!issucceed)
                        {
                            if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                            {
                                printername = "驱动程序中的打印机名称有误，校准失败 ！";
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                            {
                                printername = "Printername in driver is wrong, calibration failed";
                            }

                            MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith("English")) ? printername : "驱动程序中的打印机名称有误，校准失败 ！", CommonClass.LannoVelLanguage.StartsWith("English") ? "Error" : "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (CommonClass.LannoVelLanguage.StartsWith("中文"))
                        {
                            printername = "文件发送完成";
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("English"))
                        {
                            printername = "File Send Complete";
                        }

                        footerLabel.Text = (CommonClass.LannoVelLanguage.StartsWith("English")) ? printername : "文件发送完成";
                    }
                }
                catch (Exception ex)
                {
                    // Covers file access errors and anything thrown by the send calls inside the
                    // try.
                    MessageBox.Show(ex.Message, CommonClass.LannoVelLanguage.StartsWith("English") ? "Error" : "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Copies two numbers from portNames into the X and Y position boxes; which indexes are
        /// used depends on ModeUpDown. Mode 2 needs at least 7 entries and uses indexes 5 and 6.
        /// Every other mode needs at least 5 entries and uses indexes 4 and 1. If there are too few
        /// entries the boxes keep their values.
        /// </summary>
        void LoadPositionFromSettings(object sender, EventArgs e)
        {
            if (ModeUpDown.Value == 2)
            {
                if (portNames != null && portNames.Length > 6)
                {
                    // int.Parse throws FormatException on text that is not a whole number, and
                    // this handler has no catch.
                    int xNum = int.Parse(portNames[5]); //x
                    int yNum = int.Parse(portNames[6]);//y
                    // Assigning a NumericUpDown.Value outside its Minimum..Maximum range throws
                    // ArgumentOutOfRangeException.
                    PositionXUpDown.Value = xNum;
                    PositionYUpDown.Value = yNum;
                }
            }
            else
            {
                if (portNames != null && portNames.Length > 4)
                {
                    int xNum = int.Parse(portNames[4]); //x
                    int yNum = int.Parse(portNames[1]);//y
                    PositionXUpDown.Value = xNum;
                    PositionYUpDown.Value = yNum;
                }
            }
        }

        /// <summary>
        /// Opens RFIDCalibrationForm2 without blocking, passing the current calibration image, its
        /// level and the printer target. Nothing happens while calibrationImage is null.
        /// </summary>
        void OpenCalibrationPreview(object sender, EventArgs e)
        {
            if (calibrationImage != null)
            {
                var form1 = new RFIDCalibrationForm2();
                form1.calibrationImage = calibrationImage;
                form1.calibrationlevel = calibrationLevel;

                if (!string.IsNullOrEmpty(usbPrinterName))
                {
                    // Unlike the send handlers, any connectionMode other than 0 is treated here as
                    // the backup printer instead of returning.
                    if (connectionMode == 0)
                    {
                        form1.printerdevpath = usbPrinters[baudComboBox.SelectedIndex].printerdevpath;
                    }
                    else
                    {
                        form1.printerdevpath = usbPrinters[backupPrinterCombo.SelectedIndex].printerdevpath;
                    }
                }
                else if (!string.IsNullOrEmpty(networkAddress))
                {
                    // Without a USB name or network address, neither target field is set on the
                    // new form.
                    form1.printerip = networkAddress;
                }

                var scre = System.Windows.Forms.Screen.GetWorkingArea(this);

                // Each side is the smaller of the image side and the working-area side. A 3000x800
                // image in a 1920x1040 area gives a 1920x800 window.
                form1.Width = (scre.Width > calibrationImage.Width) ? calibrationImage.Width : scre.Width;
                form1.Height = (scre.Height > calibrationImage.Height) ? calibrationImage.Height : scre.Height;

                form1.Show();
            }
        }
        
        /// <summary>
        /// Writes xmlcalibrationresult to a user-chosen file, encoded with Encoding.Default.
        /// Nothing happens when the result is null or empty. Errors from the dialog or the write
        /// are shown in an error box.
        /// </summary>
        void SaveTextToFile(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(xmlcalibrationresult))
            {
                try
                {
                    saveFileDialog.FileName = "结果数据";
                    saveFileDialog.Filter = "Text Files (*.txt)|";
                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The path is lowercased before use, so the created file gets a lowercase
                        // name.
                        string path = saveFileDialog.FileName.ToLower();
                        if (path.Length == 0)
                        {
                            return;
                        }

                        // FileMode.Create overwrites an existing file with the same name.
                        System.IO.FileStream fs1 = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write);//创建FileStream
                        byte[] savestr = System.Text.Encoding.Default.GetBytes(xmlcalibrationresult);//获得信息
                        fs1.Write(savestr, 0, savestr.Length);//根据info的长度写入信息 
                        fs1.Dispose();//释放资源
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, CommonClass.LannoVelLanguage.StartsWith("English") ? "Error" : "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Saves calibrationImage in the format chosen in the dialog. The format is found by
        /// matching a MIME type against the installed GDI+ encoders, and quality is set to 100.
        /// Nothing happens while calibrationImage is null.
        /// </summary>
        void SaveCalibrationImage(object sender, EventArgs e)
        {
            if (calibrationImage != null)
            {
                saveFileDialog.Title = CommonClass.LannoVelLanguage.StartsWith("English") ? "Save Calibration Picture" : "保存校准图片文件";
                saveFileDialog.FileName = CommonClass.LannoVelLanguage.StartsWith("English") ? "CalibrationPicture" : "校准图片文件";
                saveFileDialog.Filter = "JPEG (*.jpeg;*.jpg)|*.jpeg;*.jpg|PNG (*.png)|*.png|BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|TIFF (*.tiff)|*.tiff|EMF (*.emf)|*.emf|WMF (*.wmf)|*.wmf";

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    string fileName = saveFileDialog.FileName;

                    long qualitylong = 100;

                    string mime = "image/jpeg";
                    // FilterIndex counts from 1, so JPEG is index 1 and is also the starting value
                    // of mime.
                    switch (saveFileDialog.FilterIndex)
                    {
                        case 2: mime = "image/png"; break;
                        case 3: mime = "image/bmp"; break;
                        case 4: mime = "image/gif"; break;
                        case 5: mime = "image/tiff"; break;
                    }

                    var info2 = ImageCodecInfo.GetImageEncoders();
                    ImageCodecInfo info = null;
                    // The loop does not stop at a match, so the last encoder with the MIME type is
                    // used.
                    foreach (var ifo in info2)
                    {
                        if (ifo.MimeType == mime)
                        {
                            info = ifo;
                        }
                    }

                    // The parameterless EncoderParameters holds one slot, so Param[0] is the only
                    // entry filled.
                    var encoderParams = new EncoderParameters();
                    encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualitylong);

                    calibrationImage.Save(fileName, info, encoderParams);
                }
            }
        }

        /// <summary>
        /// Redraws the preview for the step row under the mouse. The row comes from the pointer's
        /// height within the picture box, and RenderScanBitmap draws the image for it. Nothing is
        /// drawn while labelScale is below 2.31f or calibrationSteps is null.
        /// </summary>
        void PreviewLevelOnMouseMove(object sender, MouseEventArgs e)
        {
            if (labelScale < 2.31f)
            {
                return;
            }

            if (calibrationSteps == null)
            {
                return;
            }

            int lastIndex = (calibrationSteps.Length - 1);
            int x = 0, y = 0, width = 0;
            // The pointer's Y is scaled onto 0..lastIndex and truncated. With 11 steps (lastIndex
            // 10), a 200-pixel-high box and Y = 50, rowIndex = (10 * 50) / 200 = 2.5, truncated to
            // 2, so height = 8.
            int rowIndex = (int)((1f * lastIndex * e.Y) / (previewPictureBox.Height));
            int height = lastIndex - rowIndex;

            // A new canvas the size of the picture box is made on every mouse move.
            // RenderScanBitmap may draw on it and return it, or return a different bitmap.
            Bitmap canvas = new Bitmap(previewPictureBox.Width, previewPictureBox.Height);
            Bitmap scanBitmap = RenderScanBitmap(canvas, ref x, ref y, ref width, height);
            Image oldImage = previewPictureBox.Image;
            previewPictureBox.Image = scanBitmap;
            // The old picture is disposed only when it is neither the new bitmap nor
            // calibrationImage. calibrationImage is still used by the save and preview handlers.
            if (oldImage != null && oldImage != scanBitmap && oldImage != calibrationImage)
            {
                oldImage.Dispose();
            }
            // The canvas is released only when RenderScanBitmap returned a different bitmap.
            // Otherwise the picture box now owns it.
            if (canvas != scanBitmap)
            {
                canvas.Dispose();
            }
        }

        /// <summary>
        /// A click sends the calibration labels through SendCalibrationLabels, under the same
        /// labelScale threshold as the mouse-move preview. It does not call CheckPrinterStatus
        /// here.
        /// </summary>
        void OnPreviewMouseDown(object sender, MouseEventArgs e)
        {
            if (labelScale < 2.31f)
            {
                return;
            }

            SendCalibrationLabels();
        }
    }
}
