/*
 * Runs the print loop for one label job. Each pass may first read content from the cutter or
 * peeler path, then check and reshape it, render the labels and send them to the printer. The loop
 * repeats until the render call reports no more output through hasMore, or until cancelprint is
 * set. State passes between passes through shared form fields: SharedData holds the read content,
 * previousSharedData the last good read, cancelprint the stop flag, and currentprintnum and
 * currentRecordIndex the progress. A pass with an empty read skips rendering and counts toward an
 * error limit. After each printed pass, a template can be filled with the read content and label
 * variables and written to a file or shown in a list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using static LannoVel.mainForm;

namespace LannoVel
{
    public partial class LabelForm : System.Windows.Forms.Form, IMergeToolStrip
    {
        /// <summary>
        /// Prints labels pass by pass until rendering runs out or printing stops. retryCount is
        /// incremented on every pass and reset to 0 after a successful send. jobIndex is appended
        /// to the spool job name and advances by one per successful send. checkDuplicates turns on
        /// the same-content and length checks. showListData gates the list display.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintLabels(List<LabelObject> labels, int retryCount, int jobIndex, int copies, bool checkDuplicates, bool feedMode, bool showListData)
        {
            // hasMore starts true so the loop body runs at least once. After that, only
            // RenderLabelsAsPcx sets it, through its out parameter.
            bool hasMore = true;
            // Counts consecutive empty reads. A non-empty read resets it to 0, so only an unbroken
            // run of empty reads can reach rfidErrorTimes.
            int emptyCount = 0;
            // This shared flag is set once per call, before any pass runs.
            needsHfInit = true;
            // This single buffer is reused by every error branch. Each branch rebuilds it for the
            // current UI language before showing it.
            string message = "";
            while (hasMore && !cancelprint)
            {
                // This runs on every pass, including passes that skip printing because the read
                // was empty.
                retryCount++;
                // Shows one-based progress against printCount. For example, with currentprintnum 2
                // and printCount 10 it shows "3 / 10". The form is skipped if it was never created
                // or has been closed.
                if (printDataForm != null && !printDataForm.IsDisposed)
                    printDataForm.ShowPrintNum((currentprintnum + 1).ToString() + " / " + printCount.ToString());
                // A failed status check stops the loop without setting cancelprint. In that case
                // the record-index step-back at the end of the method is skipped unless
                // cancelprint was already set.
                if (!CheckPrinterStatus())
                {
                    break;
                }
                // isFirst becomes true only on a pass whose read returned content. It decides
                // whether the CutOnly branch opens a listener and whether the PeelOnly branch
                // checks the printer's reply. Without cutter or peeler, it stays false for the
                // whole job.
                bool isFirst = false;
                List<LabelObject> clonedLabels = null;
                // With cutter or peeler enabled, each pass reads first. Both reads run if both
                // options are on, and the code then treats SharedData as the read result.
                if (UseCutter || UsePeeler)
                {
                    if (UseCutter)
                        ReadTagData();
                    if (UsePeeler)
                        ReadPrinterResponse();
                    // An empty or null read is not printed. It only counts toward the error limit
                    // and may be logged.
                    if (string.IsNullOrEmpty(SharedData))
                    {
                        // For example, with rfidErrorTimes 3, three empty reads in a row stop the
                        // job. Two empty reads followed by a good one reset the count.
                        emptyCount++;
                        isFirst = false;
                        // Logging needs both the save flag and a non-empty path.
                        // previousSharedData and readIdSaveFilePath must not be null for these
                        // Length checks.
                        if (readIdSaveToFile && readIdSaveFilePath.Length > 0)
                        {
                            if (CommonClass.LannoVelLanguage.StartsWith("中"))
                                message = "条码内容为空";
                            else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                                message = "Content is empty";
                            TryAppendLine(readIdSaveFilePath, CommonClass.LannoVelLanguage.StartsWith("En") ? message : "Content is empty", false);
                        }
                    }
                    else
                    {
                        // Both checks compare against the raw previous read, which is stored
                        // before any reshaping. An empty previousSharedData means there is no
                        // earlier read, so the first good read always passes.
                        if (checkDuplicates)
                        {
                            // 判断条码是否重复
                            if (previousSharedData.Length > 0 && string.Compare(SharedData, previousSharedData) == 0)
                            {
                                // 发送重复内容警告
                                if (CommonClass.LannoVelLanguage.StartsWith("中"))
                                    message = "条码 \"" + SharedData + "\" 重复!";
                                else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                                    message = "\"" + SharedData + "\" is repeat.";
                                // ServiceNotification shows the box on the active desktop without
                                // needing an owner window. The loop still blocks here until the
                                // user dismisses it.
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "条码 \"" + SharedData + "\" 重复!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                cancelprint = true;
                                break;
                            }
                            // Reads must keep the length of the first good read. For example,
                            // after "12345678", a read of "1234567" stops the job even though its
                            // content differs.
                            if (previousSharedData.Length > 0 && previousSharedData.Length != SharedData.Length)
                            {
                                if (CommonClass.LannoVelLanguage.StartsWith("中"))
                                    message = "条码 \"" + SharedData + "\" 的长度与之前不符!";
                                else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                                    message = "The length of " + "\"" + SharedData + "\" is not same as previous.";
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "条码 \"" + SharedData + "\" 的长度与之前不符!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                cancelprint = true;
                                break;
                            }
                        }
                        // The raw read is stored here, before the trim and conversions below.
                        // Later passes therefore compare untransformed content.
                        previousSharedData = SharedData;
                        emptyCount = 0;
                        isFirst = true;

                        try
                        {
                            // Keeps only the last readIdSplit characters. For example, "ABCDEFGH"
                            // with readIdSplit 4 becomes "EFGH". A read shorter than readIdSplit
                            // gives a negative startIndex and is left unchanged.
                            if (readIdSplit > 0)
                            {
                                try
                                {
                                    int startIndex = SharedData.Length - readIdSplit;
                                    if (startIndex >= 0)
                                    {
                                        string tail = SharedData.Substring(startIndex);
                                        SharedData = tail;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // 执行顺序反序功能
                            if (readIdProcess == 1)
                            {
                                // Mode 1 reverses the order of two-character pairs, leaving the
                                // characters inside each pair in place. Reads shorter than 4
                                // characters are left unchanged.
                                if (SharedData.Length >= 4)
                                {
                                    int pairCount = SharedData.Length / 2;
                                    string reversed = "";
                                    for (int i = 1; i <= pairCount; i++)
                                    {
                                        // With "A1B2C3D4", pairCount is 4, and i = 1..4 takes the
                                        // substrings at 6, 4, 2 and 0, giving "D4C3B2A1". With an
                                        // odd length such as "12345", pairCount is 2, giving
                                        // "3412", and the last character is dropped.
                                        reversed += SharedData.Substring((pairCount - i) * 2, 2);
                                    }
                                    SharedData = reversed;
                                }
                            }
                            else if (readIdProcess == 2)
                            {
                                if (SharedData.Length >= 4)
                                {
                                    // Mode 2 reads the content as hexadecimal and writes it out in
                                    // decimal. For example, "00FF" becomes "255". Non-hex text
                                    // makes long.Parse throw, which is handled by the catch below.
                                    long value = long.Parse(SharedData, NumberStyles.HexNumber);
                                    string decimalText = value.ToString();
                                    // For 6- and 8-character inputs, the decimal text is formatted
                                    // with a custom zero-placeholder pattern instead of the plain
                                    // ToString result. Other lengths keep the plain decimal form.
                                    if (SharedData.Length == 6)
                                    {
                                        decimalText = value.ToString("00####");
                                    }
                                    else if (SharedData.Length == 8)
                                    {
                                        decimalText = value.ToString("00######");
                                    }
                                    SharedData = decimalText;
                                }
                            }
                            else if (readIdProcess == 3)
                            {
                                if (SharedData.Length >= 4)
                                {
                                    // Mode 3 combines the pair reversal of mode 1 with the
                                    // hex-to-decimal conversion of mode 2. For example, "FF00"
                                    // becomes "00FF", which becomes 255.
                                    int pairCount = SharedData.Length / 2;
                                    string reversed = "";
                                    for (int i = 1; i <= pairCount; i++)
                                    {
                                        reversed += SharedData.Substring((pairCount - i) * 2, 2);
                                    }

                                    long value = long.Parse(reversed, NumberStyles.HexNumber);
                                    reversed = value.ToString();
                                    // The format choice is keyed on the length of the input before
                                    // reversal. Reversal can only keep or shorten the length.
                                    if (SharedData.Length == 6)
                                    {
                                        reversed = value.ToString("00####");
                                    }
                                    else if (SharedData.Length == 8)
                                    {
                                        reversed = value.ToString("00######");
                                    }
                                    SharedData = reversed;
                                }
                            }
                            else if (readIdProcess == 4)
                            {
                                // Mode 4 writes the ASCII code of each character as two uppercase
                                // hex digits. For example, "AB" becomes "4142", which doubles the
                                // length.
                                if (SharedData.Length > 0)
                                {
                                    string hexText = "";
                                    byte[] bytes = Encoding.ASCII.GetBytes(SharedData);
                                    for (int i = 0; i < bytes.Length; i++)
                                    {
                                        hexText += bytes[i].ToString("X2");
                                    }

                                    SharedData = hexText;
                                }
                            }
                            else if (readIdProcess == 5)
                            {
                                // Mode 5 reverses the pairs first, then hex-encodes the result.
                                // For example, "1234" becomes "3412", which becomes "33343132".
                                // Reads shorter than 4 characters are left unchanged.
                                if (SharedData.Length >= 4)
                                {
                                    int pairCount = SharedData.Length / 2;
                                    string reversed = "";
                                    for (int i = 1; i <= pairCount; i++)
                                    {
                                        reversed += SharedData.Substring((pairCount - i) * 2, 2);
                                    }
                                    string hexText = "";
                                    byte[] bytes = Encoding.ASCII.GetBytes(reversed);
                                    for (int i = 0; i < bytes.Length; i++)
                                    {
                                        hexText += bytes[i].ToString("X2");
                                    }

                                    SharedData = hexText;
                                }
                            }
                            else if (readIdProcess == 6)
                            {
                                // Modes 6 and 7 change letter case using the current culture's
                                // rules. Any other readIdProcess value leaves the content as read.
                                SharedData = SharedData.ToLower();
                            }
                            else if (readIdProcess == 7)
                            {
                                SharedData = SharedData.ToUpper();
                            }
                        }
                        catch (Exception ke)
                        {
                            // Any conversion error shows its message and ends the job. Nothing has
                            // been rendered or sent on this pass yet.
                            MessageBox.Show(ke.Message, "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            cancelprint = true;
                            break;
                        }
                        // 复制一个对象
                        clonedLabels = new List<LabelObject>();
                        foreach (LabelObject lm in labels)
                        {
                            clonedLabels.Add(lm.Clone());
                        }
                    }
                    // After an empty read, a setup command is sent to the printer with the page
                    // size in dots. The page size is computed from the margins, label sizes, gaps
                    // and column and row counts.
                    if (emptyCount > 0)
                    {
                        // 不是完全重复时，才向打印机发数出错警告
                        float totalWidth = pageLeftEdges + pageRightEdges + labelWidth * labelColumnCount + labelColumnGap * (labelColumnCount - 1);
                        float totalHeight = labelHeight * labelRowCount + labelRowGap * (labelRowCount - 1);
                        // Converts millimetres to printer dots, rounding to the nearest dot. For
                        // example, a total width of 100 at 203 dpi gives 100 × 203 / 25.4 ≈ 799.2,
                        // which rounds to 799. A column or row count of 0 makes the gap term
                        // negative.
                        int widthDots = (int)(totalWidth * printerInfo.printerdpi / 25.4f + 0.5f);
                        int heightDots = (int)(totalHeight * printerInfo.printerdpi / 25.4f + 0.5f);
                        string command = "^XSET,SENSOR," + widthDots.ToString() + ",LENGTH," + heightDots.ToString() + "," + (printerInfo.labelhavegap ? "3" : "24") + "^L";
                        if (!feedMode)
                        {
                            command = "^XSET,SENSOR," + widthDots.ToString() + ",LENGTH," + heightDots.ToString() + "," + (printerInfo.labelhavegap ? "3" : "24") + "^L";
                        }
                        // The command is encoded with Encoding.Default, the system's default code
                        // page. The later read command is encoded with the software's own encoding
                        // instead.
                        byte[] commandBytes = Encoding.Default.GetBytes(command);
                        // 如果设置了免驱动打印直接发送到打印机
                        if (CommonClass.UsePrinterNoDriver && !string.IsNullOrEmpty(printerInfo.printerdevpath))
                        {
                            // This route is used only when driverless printing is enabled and a
                            // device path is already known. Otherwise the port name decides
                            // between the network route and the spooler.
                            PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, commandBytes, false);
                        }
                        else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                        {
                            // A port carrying the network-port marker is sent over the network to the text left
                            // after removing that marker and trimming.
                            new ZMNetClass().SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), commandBytes, 5000);
                        }
                        else
                        {
                            // This is the fallback route, which sends the command through the
                            // printer driver by printer name.
                            PrinterClass.SendBytesToPrinter(printerInfo.printername, commandBytes, "LannoVels", false);
                        }
                        // The wait defaults to 100 ms. It is replaced by the time one label takes
                        // to pass at the set speed, but only when both labelHeight and printSpeed
                        // are positive.
                        int waitTime = 100;
                        if (labelHeight > 0f && printerInfo.printSpeed > 0)
                        {
                            // For example, with labelHeight 50 and printSpeed 4, 50000 / 101.6 ≈
                            // 492.1, which rounds to 492. The thread then blocks for 1492 ms.
                            waitTime = ((int)(labelHeight * 1000f / (printerInfo.printSpeed * 25.4f) + 0.5f));
                        }
                        // A new event that is never signalled makes WaitOne a plain timed block of
                        // this thread.
                        new AutoResetEvent(false).WaitOne(waitTime + 1000);
                    }
                    // With rfidErrorTimes at 0 or below, this test is also true after a good read,
                    // because emptyCount is 0 then.
                    if (emptyCount >= rfidErrorTimes)
                    {
                        // 如果累计的相同内容等于了完全重复的设置数量就出错
                        if (CommonClass.LannoVelLanguage.StartsWith("中"))
                            message = "条码重复 " + emptyCount.ToString() + " 次!";
                        else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                            message = " content is repeat " + emptyCount.ToString() + " times";
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "条码重复 " + emptyCount.ToString() + " 次!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        cancelprint = true;
                        break;
                    }
                    // An empty read below the limit still advances the progress counter. It then
                    // skips straight to the next pass without rendering, sending or logging.
                    if (emptyCount > 0)
                    {
                        currentprintnum++;
                        continue;
                    }
                }
                // Rendering reports through hasMore whether more output remains. The loop ends
                // once it returns false.
                byte[] data = RenderLabelsAsPcx(labels, printerInfo, out hasMore, true, PrintInverted);
                // A null result means rendering failed. The job is cancelled before anything is
                // sent.
                if (data == null)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith("中"))
                        message = "加载标签出错!";
                    else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                        message = "Label Error!";
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "加载标签出错!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    cancelprint = true;
                    break;
                }
                // This picks up a cancel that was set while rendering, for example from another
                // handler, before any bytes go out.
                if (cancelprint)
                {
                    break;
                }
                // In CutOnly mode, the label is sent either over the network or through the
                // driver. On the first pass after a good read, the printer is also asked to
                // connect back to this host.
                if (CutOnly)
                {
                    TcpListener listener = null;
                    if (isFirst)
                    {
                        // 如果是首次打印，打印首次内容
                        listener = new TcpListener(IPAddress.Parse(hostIpAddress), listenPort);
                        listener.Start();
                        string readCommand = "!READ_VARIABLE." + listenPort + "," + hostIpAddress + ",FID10,!NONEND";
                        if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                        {
                            new ZMNetClass().SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), CommonClass.softwareencoding.GetBytes(readCommand), 5000);
                        }
                        else
                        {
                            PrinterClass.SendBytesToPrinter(printerInfo.printername, CommonClass.softwareencoding.GetBytes(readCommand), "LannoVel53", false);
                        }
                    }
                    bool status = false;
                    if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                    {
                        status = new ZMNetClass().SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), data, 5000);
                    }
                    else
                    {
                        // The spool job name is the form's title followed by " # " and the job
                        // index. For example, with title "Box" and jobIndex 3 it is "Box # 3".
                        status = PrinterClass.SendBytesToPrinter(printerInfo.printername, data, this.Text + " # " + jobIndex.ToString(), false);
                    }
                    if (status)
                    {
                        jobIndex++;
                        retryCount = 0;
                        // The reply is awaited only after the label data has been sent
                        // successfully. A failed send stops the listener in the else branch
                        // instead.
                        if (isFirst && listener != null)
                        {
                            // 如果是打印首张，发送完数据继续接收首张的帧头
                            Socket socket = null;
                            int waited = 0;
                            // This polls in 100 ms steps until a connection is pending, the job is
                            // cancelled, or readIdTimeout milliseconds have passed. For example, a
                            // timeout of 3000 allows about 30 checks.
                            while (!listener.Pending() && !cancelprint && waited < readIdTimeout)
                            {
                                Thread.Sleep(100);
                                waited += 100;
                            }
                            string headerText = "";
                            if (listener.Pending())
                            {
                                socket = listener.AcceptSocket();
                                byte[] header = new byte[2];
                                // Only the first two bytes of the reply are read and treated as
                                // the header.
                                socket.Receive(header, header.Length, SocketFlags.None);
                                headerText = Encoding.ASCII.GetString(header);
                            }
                            // The header must be exactly "FE". If no connection arrived,
                            // headerText stays empty and the job is cancelled as well.
                            if (string.Compare(headerText, "FE") != 0)
                            {
                                cancelprint = true;
                                if (CommonClass.LannoVelLanguage.StartsWith("中"))
                                    message = "帧头错误(" + headerText + ")";
                                else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                                    message = "Frame Error(" + headerText + ")";
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "帧头错误(" + headerText + ")", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            }
                            if (socket != null)
                                socket.Close();
                            // The listener is stopped whether or not a connection came in, which
                            // frees the port for the next first pass.
                            listener.Stop();
                        }
                        // This runs after every successful send, and only then does the loop move
                        // on.
                        WaitForPrintCompletion();
                    }
                    else
                    {
                        // On a failed send, the listener opened for the first pass is stopped
                        // before the job is cancelled.
                        if (listener != null)
                            listener.Stop();
                        cancelprint = true;
                        if (CommonClass.LannoVelLanguage.StartsWith("中"))
                            message = "发送数据到打印机出错!";
                        else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                            message = "Send data to printer had error!";
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "发送数据到打印机出错!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    }
                }
                else
                {
                    // The other branches use the driverless path when it is enabled and a device
                    // path is known. Otherwise they spool by printer name.
                    bool sent = false;
                    if (CommonClass.UsePrinterNoDriver && !string.IsNullOrEmpty(printerInfo.printerdevpath))
                    {
                        sent = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, data, false);
                    }
                    else
                    {
                        sent = PrinterClass.SendBytesToPrinter(printerInfo.printername, data, this.Text + " # " + jobIndex.ToString(), false);
                    }
                    if (sent)
                    {
                        jobIndex++;
                        retryCount = 0;
                        // 免驱动读取打印机返回首次状态，判断是否已出错
                        if (isFirst && PeelOnly)
                        {
                            if (string.IsNullOrEmpty(printerInfo.printerdevpath))
                            {
                                printerInfo.printerdevpath = FindPrinterDevPath(printerInfo.printermbsn);
                            }
                            // The reply is read with a timeout of 10000. An empty or null reply
                            // skips the header check, and printing goes on.
                            string response = PrinterClass.ReadDataFromPrinterNoDriver(printerInfo.printerdevpath, 10000);
                            if (!string.IsNullOrEmpty(response))
                            {
                                // A non-empty reply must start with the characters "RP". Anything
                                // else cancels the job and shows the reply text.
                                if (response[0] != 'R' || response[1] != 'P')
                                {
                                    cancelprint = true;
                                    cancelprint = true;
                                    if (CommonClass.LannoVelLanguage.StartsWith("中"))
                                        message = "帧头错误(" + response + ")";
                                    else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                                        message = "Frame Error(" + response + ")";
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "帧头错误(" + response + ")", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                }
                            }
                        }
                        WaitForPrintCompletion();
                    }
                    else
                    {
                        cancelprint = true;
                        if (CommonClass.LannoVelLanguage.StartsWith("中"))
                            message = "发送数据到打印机出错!";
                        else if (CommonClass.LannoVelLanguage.StartsWith("En"))
                            message = "Send data to printer had error!";
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("En") ? message : "发送数据到打印机出错!", "LannoVel", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    }
                }
                // Logging and list display run after both print branches, even if the send on this
                // pass failed. A cancel set above only ends the loop at the next condition check.
                if (UseCutter || UsePeeler)
                {
                    if (readIdSaveToFile && readIdSaveFilePath.Length > 0 && this.Text.Length > 0)
                    {
                        // The default template is a JSON object with the placeholders {prt},
                        // {csn}, {con} and {dat}. A non-empty readIdSaveFileFormat replaces the
                        // whole template.
                        string str = "{\"prt\":\"{prt}\",\"csn\":{csn},\"con\":\"{con}\",\"dat\":\"{dat}\"}";
                        if (!string.IsNullOrEmpty(readIdSaveFileFormat))
                            str = readIdSaveFileFormat;
                        str = str.Replace("{prt}", this.Text);
                        // writtenCount is not changed in this method. Every line written by one
                        // call therefore gets the same serial number unless something else updates
                        // the count.
                        str = str.Replace("{csn}", (writtenCount + 1).ToString());
                        str = str.Replace("{con}", SharedData);
                        str = str.Replace("{dat}", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString());
                        foreach (LabelObject labelObject in labels)
                        {
                            foreach (CommonClass.Variable variable in labelObject.Variables)
                            {
                                // Variables other than type 1 come from the original labels. Any
                                // occurrence of a variable's sharename in the template is replaced
                                // by its data. A variable with an empty sharename is skipped.
                                if (variable.sharename.Length > 0 && variable.type != 1)
                                    str = str.Replace(variable.sharename, variable.data);
                            }
                        }
                        // Type 1 variables come from the copies made after the read was reshaped.
                        // The copies are null on passes without a good read.
                        if (clonedLabels != null)
                        {
                            foreach (LabelObject labelObject in clonedLabels)
                            {
                                foreach (CommonClass.Variable variable in labelObject.Variables)
                                {
                                    if (variable.sharename.Length > 0 && variable.type == 1)
                                        str = str.Replace(variable.sharename, variable.data);
                                }
                            }
                        }
                        // If the line cannot be appended, the loop exits without setting
                        // cancelprint. The record-index step-back at the end is then skipped
                        // unless a cancel was already set.
                        if (!TryAppendLine(readIdSaveFilePath, str, true))
                        {
                            break;
                        }
                    }

                    // The list entry is built from the same template and replacements as the file
                    // line. It is shown only when showListData is set, the post address setting is
                    // non-empty, and the form has a title.
                    if (showListData && CommonClass.ReadIDPost2URL_URL.Length > 0 && this.Text.Length > 0)
                    {
                        string jsonText = "{\"prt\":\"{prt}\",\"csn\":{csn},\"con\":\"{con}\",\"dat\":\"{dat}\"}";
                        if (!string.IsNullOrEmpty(readIdSaveFileFormat))
                            jsonText = readIdSaveFileFormat;
                        jsonText = jsonText.Replace("{prt}", this.Text);
                        jsonText = jsonText.Replace("{csn}", (writtenCount + 1).ToString());
                        jsonText = jsonText.Replace("{con}", SharedData);
                        jsonText = jsonText.Replace("{dat}", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString());
                        foreach (LabelObject labelObject in labels)
                        {
                            foreach (CommonClass.Variable variable in labelObject.Variables)
                            {
                                if (variable.sharename.Length > 0 && variable.type != 1)
                                    jsonText = jsonText.Replace(variable.sharename, variable.data);
                            }
                        }
                        if (clonedLabels != null)
                        {
                            foreach (LabelObject labelObject in clonedLabels)
                            {
                                foreach (CommonClass.Variable variable in labelObject.Variables)
                                {
                                    if (variable.sharename.Length > 0 && variable.type == 1)
                                        jsonText = jsonText.Replace(variable.sharename, variable.data);
                                }
                            }
                        }

                        // The entry is skipped if the list form was never created or has been
                        // closed.
                        if (listDataForm != null && !listDataForm.IsDisposed)
                            listDataForm.ShowListData(jsonText);
                    }
                }
            }
            // On a cancel, the record index steps back by one, but only when it is above 1 and at
            // least one pass advanced currentprintnum. A cancel on the first record, or before any
            // progress, leaves the index as it is.
            if (cancelprint && currentRecordIndex > 1 && currentprintnum > 0)
            {
                currentRecordIndex--;
            }
        }
    }
}
