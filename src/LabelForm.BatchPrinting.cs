/*
 * Prints a batch of label objects by one of two paths and then restores the form's label state.
 * When drawn objects exist, a print delay is set, the printer port names the serial port, or
 * direct printing is on, it scans the RFID objects to pick peeler or cutter mode. It then checks
 * the encoder, timeout, host address and listen port, and hands the work to PrintLabels, once per
 * copy when copies are printed one after another. Otherwise, when driverless printing is
 * configured, it renders labels to PCX bytes through RenderLabelsAsPcx and sends them in chunks
 * with SendBytestoPrinterNoDriver. The isLocked flag and the print progress form bracket the whole
 * run and are released on each early return and at the end.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections.Generic;
using lsfacilitate;
using LannoVel.Properties;


namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// _printnumber is the record index restored into currentRecordIndex at the end when the
        /// object cache is not kept, so a caller passes the index the form should return to after
        /// printing.
        /// </summary>
        private void PrintLabelBatch(List<LabelObject> PrintObjList, int _printnumber)
        {
            // Set before any check; each early return below clears it again, so a new return path
            // must also reset it and close the progress form.
            isLocked = true;

            // Holds a localized message built in the language branches below; it is only shown
            // when the language starts with the HongKong marker, and the English text is used
            // otherwise.
            String tempStr = "";
            if (this.drawnObjectCount > 0 || CommonClass.printSleepSeconds > 0 || printerInfo.printerport.IndexOf(LanguageStringClass.SerialPort) != -1 || this.isDirectPrint)
            {
                // These flags are reset before the scan so that settings from a previous batch
                // cannot leak into this one; the scan below only ever sets them to true.
                this.UseCutter = false;
                this.UsePeeler = false;
                this.hasNonReadId = false;
                bool ReadIDRepeatedlyReport = false;
                bool ReadIDOnly_failuePrint = false;
                bool ReadIDPost2URL = false;

                // Only objects whose name starts with the RFID label prefix are examined; other
                // objects leave every flag untouched.
                foreach (LabelObject labelobj in PrintObjList)
                {
                    if (labelobj.ObjectName.StartsWith(LanguageStringClass.RFIDlable))// 如果是RFID的标签，检查写入方式
                    {
                        if (labelobj.ReadIDOnly)
                        {
                            // Encoder types 0 and 4 select the peeler and any other type selects
                            // the cutter, so a batch mixing the two kinds sets both flags and is
                            // rejected below.
                            if (labelobj.RFIDEncodertype == 0 || labelobj.RFIDEncodertype == 4)
                            {
                                this.UsePeeler = true;

                                // Raw mode follows either the object's own encoder type 4 or the
                                // global working mode 2, and it is decided per object, so the last
                                // peeler object scanned sets the final value.
                                if (labelobj.RFIDEncodertype == 4 || CommonClass.rfidworkingmode == 2)
                                {
                                    this.rfidRawMode = true;
                                }
                                else
                                {
                                    this.rfidRawMode = false;
                                }
                            }
                            else
                            {
                                this.UseCutter = true;
                            }

                            // These assignments overwrite earlier ones, so when several read-only
                            // RFID objects exist, the last one in list order supplies the split,
                            // process and reporting settings for the whole batch.
                            this.readIdSplit = labelobj.ReadIDStringSplit;
                            this.readIdProcess = labelobj.ReadIDProcess;
                            ReadIDRepeatedlyReport = labelobj.ReadIDRepeatedlyReport;
                            ReadIDOnly_failuePrint = labelobj.ReadIDOnly_failuePrint;
                            ReadIDPost2URL = labelobj.ReadIDPost2URL;
                        }
                        else
                        {
                            // Marks that the batch also contains RFID objects that write data
                            // rather than only reading an id.
                            this.hasNonReadId = true;
                        }
                    }
                }
                // Cutter and peeler handling cannot run in one batch, so the job is refused with a
                // localized error and the progress form is closed before returning.
                if (this.UseCutter && this.UsePeeler)
                {
                    if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                        System.Windows.Forms.MessageBox.Show(LanguageStringClass.Labelcontentmatchmessage, LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                        System.Windows.Forms.MessageBox.Show(LanguageStringClass.Labelcontentmatchmessage_HK, LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    else
                        System.Windows.Forms.MessageBox.Show(LanguageStringClass.Labelcontentmatchmessage_EN, LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                    
                    isLocked = false;

                    if (this.printDataForm != null && !this.printDataForm.IsDisposed)
                    {
                        this.printDataForm.CloseForm();
                    }
                    return;
                }

                // The setup checks below only apply when at least one read-only RFID object was
                // found.
                if (this.UseCutter || this.UsePeeler)
                {
                    // Read ids to be posted are listed in the posting window.
                    if (ReadIDPost2URL && CommonClass.ReadIDPost2URL_URL.Length > 0)
                    {
                        // The posting list is opened only when posting is enabled on the object
                        // and a target URL is configured; an empty URL skips it.
                        this.ShowReadIdList();
                    }
                    // This is the form-level encoder type, not the per-object one; -1 means no
                    // reading port is available, so printing stops with a localized error.
                    if (this.rfidEncoderType == -1)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                            System.Windows.Forms.MessageBox.Show(LanguageStringClass.Rfidreadingportmessage, LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                            System.Windows.Forms.MessageBox.Show(LanguageStringClass.Rfidreadingportmessage_HK, LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        else
                            System.Windows.Forms.MessageBox.Show(LanguageStringClass.Rfidreadingportmessage_EN, LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                       
                        isLocked = false;

                        if (this.printDataForm != null && !this.printDataForm.IsDisposed)
                        {
                            this.printDataForm.CloseForm();
                        }
                        return;
                    }

                    if (this.readIdSaveToFile && this.readIdSaveFilePath.Length > 0)
                    {
                        // Writes the job separator into the read-id file before any label of this
                        // batch is printed, so ids from separate jobs can be told apart.
                        this.TryAppendLine(this.readIdSaveFilePath, ReadIdLog.JobSeparator, false);
                    }

                    // A short read timeout in cut-only mode triggers a Yes/No warning; for example
                    // a timeout of 1500 prompts while 2500 does not, and answering Yes cancels the
                    // job.
                    if (this.CutOnly && this.readIdTimeout <= 2000)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                        {
                            tempStr = LanguageStringClass.Rfidruntimeoutsmessage + this.readIdTimeout.ToString() + LanguageStringClass.Rfidruntimeoutsmessage1;
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                        {
                            tempStr = LanguageStringClass.Rfidruntimeoutsmessage_HK + this.readIdTimeout.ToString() + LanguageStringClass.Rfidruntimeoutsmessage1;
                        }
                        // The HongKong text comes from tempStr and every other language uses the
                        // Rfidruntimeout1 and Rfidruntimeout2 pair around the timeout value.
                        if (System.Windows.Forms.MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong) ? tempStr : LanguageStringClass.Rfidruntimeout1 + this.readIdTimeout.ToString() + LanguageStringClass.Rfidruntimeout2), LanguageStringClass.MessageWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            isLocked = false;

                            if (this.printDataForm != null && !this.printDataForm.IsDisposed)
                            {
                                this.printDataForm.CloseForm();
                            }
                            return;
                        }
                    }
                }

                // The counters are reset here, and readtimes and ReadIDfailuetimes are passed to
                // PrintLabels by value, so every call, including each copy pass, starts from one
                // read and zero failures.
                this.currentprintnum = 0;
                this.cancelprint = false;
                int readtimes = 1;
                int ReadIDfailuetimes = 0;
                if (this.CutOnly)
                {
                    // Cut-only mode needs a resolved host address; an empty or null result cancels
                    // printing, unlocks and closes the progress form.
                    this.hostIpAddress = CommonClass.getHostIPaddress(hostName);
                    if (String.IsNullOrEmpty(this.hostIpAddress))
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                        {
                            tempStr = LanguageStringClass.RfidHostmessage1 + hostName;
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                        {
                            tempStr = LanguageStringClass.RfidHostmessage1_HK + hostName;
                        }
                        System.Windows.Forms.MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong) ? tempStr : LanguageStringClass.RfidHostmessage2 + hostName), LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);

                        this.cancelprint = true;
                        isLocked = false;

                        if (this.printDataForm != null && !this.printDataForm.IsDisposed)
                        {
                            this.printDataForm.CloseForm();
                        }

                        return;
                    }
                    else
                    {
                        // Searches upward from the current listenPort for a free port, for example
                        // 9100 busy and 9101 free leaves listenPort at 9101, and the advanced
                        // value stays in the field for later jobs.
                        while (CommonClass.isPortOccuped(listenPort))//找如身端口
                        {
                            listenPort++;
                            // Running past 65535, the highest TCP port number, means no free port
                            // was found, so the job is abandoned with a localized error.
                            if (listenPort > 65535)
                            {
                                if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                                {
                                    tempStr = LanguageStringClass.Rfidport2 + lastPortNumber;
                                }
                                else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                                {
                                    tempStr = LanguageStringClass.Rfidport2_HK + lastPortNumber;
                                }
                                System.Windows.Forms.MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong) ? tempStr : LanguageStringClass.Rfidport1 + lastPortNumber), LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                isLocked = false;

                                if (this.printDataForm != null && !this.printDataForm.IsDisposed)
                                {
                                    this.printDataForm.CloseForm();
                                }
                                return;
                            }
                        }
                    }
                }

                // With printOrder 1 and several copies, each copy is printed as a complete pass
                // over the records instead of repeating each label in place; copyCount 3 gives
                // three PrintLabels calls, each with copyCount forced to 1.
                if (this.printOrder == 1 && this.copyCount > 1)
                {
                    // The original print count, copy count and record index are saved so every
                    // pass starts from the same record and the form's values can be restored
                    // afterwards.
                    int myprinttype = this.printCount;
                    int mynumber = this.copyCount;
                    int myprinttimes1 = this.currentRecordIndex;
                    List<LabelObject> copyobj = new List<LabelObject>();
                    foreach (LabelObject labelobj in PrintObjList)
                    {
                        // The passes work on clones, so PrintObjList itself stays as the template
                        // for the next pass.
                        copyobj.Add(labelobj.Clone());
                    }

                    for (int i = 0; i < mynumber; i++)
                    {
                        this.printCount = myprinttype;
                        this.copyCount = 1;
                        this.currentRecordIndex = myprinttimes1;
                        this.currentprintnum = 0;
                        // The first pass uses the clones made before the loop; every later pass
                        // gets fresh clones instead of the objects the previous pass worked on.
                        if (i > 0)
                        {
                            copyobj = new List<LabelObject>();
                            foreach (LabelObject labelobj in PrintObjList)
                            {
                                copyobj.Add(labelobj.Clone());
                            }
                        }
                        // Each pass prints with the same read-id options gathered during the scan
                        // above.
                        PrintLabels(copyobj, ReadIDfailuetimes, readtimes, _printnumber, ReadIDRepeatedlyReport, ReadIDOnly_failuePrint, ReadIDPost2URL);
                    }

                    // The last pass's clones replace the list so the cache step at the end copies
                    // the objects as that pass left them.
                    PrintObjList = copyobj;

                    // Restores the values overwritten by each pass; currentRecordIndex is not
                    // restored here and is handled by the cache step at the end.
                    this.printCount = myprinttype;
                    this.copyCount = mynumber;
                }
                else
                {
                    // A single pass covers all copies when copies are not printed one after
                    // another.
                    PrintLabels(PrintObjList, ReadIDfailuetimes, readtimes, _printnumber, ReadIDRepeatedlyReport, ReadIDOnly_failuePrint, ReadIDPost2URL);
                }
            }
            else
            {
                // Driverless printing sends raw bytes to the device path; when it is not
                // configured, nothing is printed on this path and the method goes straight to
                // cleanup.
                if (CommonClass.UsePrinterNoDriver)
                {
                    // vbyteMaxLength is how many rendered labels are buffered before a send; it
                    // drops to 1 when any label variable has type 6. The scan covers labelObjects,
                    // not the list passed in.
                    int vbyteMaxLength = 100;
                    List<byte> vByte = new List<byte>();
                    bool m_continue = true;
                    this.currentprintnum = 0;
                    this.cancelprint = false;
                    int vv_printtype = 1;
                    int printtimes = 0;
                    bool ishaveadd = false;
                    foreach (LabelObject labelobj in this.labelObjects)
                    {
                        int k;
                        for (k = 0; k < labelobj.Variables.Count; k++)
                        {
                            if (labelobj.Variables[k].type == 6)// 如果标签中有视频相关的数据，则不要连续打印，防止内存不够
                            {
                                ishaveadd = true;
                                break;
                            }
                        }
                        if (ishaveadd)
                        {
                            break;
                        }
                    }
                    if (ishaveadd)
                    {
                        vbyteMaxLength = 1;
                    }
                    //UsePrinterNoDriver的重复打印份数
                    if (this.printOrder == 1 && this.copyCount > 1)
                    {
                        int myprinttype = this.printCount;
                        int mynumber = this.copyCount;
                        int myprinttimes1 = this.currentRecordIndex;
                        List<LabelObject> copyobj = new List<LabelObject>();
                        foreach (LabelObject labelobj in PrintObjList)
                        {
                            copyobj.Add(labelobj.Clone());
                        }

                        for (int i = 0; i < mynumber; i++)
                        {
                            this.printCount = myprinttype;
                            this.copyCount = 1;
                            this.currentRecordIndex = myprinttimes1;
                            this.currentprintnum = 0;
                            // m_continue is reset for each copy pass; without it the false value
                            // left by the previous pass would skip rendering entirely.
                            m_continue = true;
                            if (i > 0)
                            {
                                copyobj = new List<LabelObject>();
                                foreach (LabelObject labelobj in PrintObjList)
                                {
                                    copyobj.Add(labelobj.Clone());
                                }
                            }
                            // RenderLabelsAsPcx clears m_continue when there is nothing more to
                            // render, and a cancel also ends the loop.
                            while (m_continue && !this.cancelprint)
                            {
                                // The printer status is checked on the first label and after every
                                // ten renders since the last send, so with printtimes at 0, 10 or
                                // 20 a check runs; a failed check ends only this while loop.
                                if (printtimes % 10 == 0)
                                {
                                    if (!CheckPrinterStatus())
                                    {
                                        break;
                                    }
                                }
                                printtimes++;

                                if (this.printDataForm != null && !this.printDataForm.IsDisposed)
                                {
                                    // Shows progress such as 3/10, using the zero-based
                                    // currentprintnum plus one against printCount.
                                    this.printDataForm.ShowPrintNum((this.currentprintnum + 1).ToString() + "/" + this.printCount.ToString());
                                }
                                // Each call appends one rendered label's bytes to the buffer; a
                                // null result adds nothing but still counts toward printtimes.
                                byte[] byteLabel = RenderLabelsAsPcx(copyobj, printerInfo, out m_continue, true, PrintInverted);
                                if (byteLabel != null)
                                {
                                    vByte.AddRange(byteLabel);
                                }
                                // After a cancel the loop condition fails at once, so the flush
                                // below is skipped and the buffer is discarded in the cancel
                                // handling after the loop.
                                if (this.cancelprint)
                                {
                                    continue;
                                }

                                // Flushes when the buffer passes 1,024,000 bytes or the label
                                // count reaches vbyteMaxLength; with the limit of 100, 250 labels
                                // produce sends after 100 and 200 labels, and the last 50 go out
                                // after the loop.
                                if (vByte.Count > 1024 * 1000 || printtimes >= vbyteMaxLength)
                                {
                                    byte[] byteForSend = vByte.ToArray();
                                    if (!String.IsNullOrEmpty(printerInfo.printerdevpath))
                                    {
                                        // A successful send empties the buffer and restarts the
                                        // label count; a failed send cancels the job and shows a
                                        // localized error.
                                        if (PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, byteForSend, false))
                                        {
                                            vv_printtype++;
                                            vByte.Clear();
                                            printtimes = 0;
                                        }
                                        else
                                        {
                                                this.cancelprint = true;
                                                if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                                                {
                                                    tempStr = LanguageStringClass.DriverlessPrinterport1;
                                                }
                                                else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                                                {
                                                    tempStr = LanguageStringClass.DriverlessPrinterport1_HK;
                                                }
                                                System.Windows.Forms.MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong) ? tempStr : LanguageStringClass.DriverlessPrinterport2), LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                        }
                                    }
                                }
                            }
                        }

                        // As on the driver path, the last pass's clones become the list that the
                        // cache step copies back.
                        PrintObjList = copyobj;

                        this.printCount = myprinttype;
                        this.copyCount = mynumber;
                    }
                    else
                    {
                        while (m_continue && !this.cancelprint)
                        {
                            if (printtimes % 10 == 0)
                            {
                                if (!CheckPrinterStatus())
                                {
                                    break;
                                }
                            }
                            printtimes++;

                            if (this.printDataForm != null && !this.printDataForm.IsDisposed)
                            {
                                // The progress text uses the same format as the copy loop above.
                                this.printDataForm.ShowPrintNum((this.currentprintnum + 1).ToString() + "/" + this.printCount.ToString());
                            }
                            // Renders from the caller's list directly, since there is no per-copy
                            // cloning on this path.
                            byte[] byteLabel = RenderLabelsAsPcx(PrintObjList, printerInfo, out m_continue, true, PrintInverted);
                            if (byteLabel != null)
                            {
                                vByte.AddRange(byteLabel);
                            }
                            if (this.cancelprint)
                            {
                                continue;
                            }

                            // The same flush rule as in the copy loop: buffer size above 1,024,000
                            // bytes or vbyteMaxLength labels rendered.
                            if (vByte.Count > 1024*1000 || printtimes >= vbyteMaxLength)
                            {
                                byte[] byteForSend = vByte.ToArray();
                                if (!String.IsNullOrEmpty(printerInfo.printerdevpath))
                                {
                                    if (PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, byteForSend, false))
                                    {
                                        vv_printtype++;
                                        vByte.Clear();
                                        printtimes = 0;
                                    }
                                    else
                                    {
                                            this.cancelprint = true;
                                            if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                                            {
                                                tempStr = LanguageStringClass.DriverlessPrinterport1;
                                            }
                                            else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                                            {
                                                tempStr = LanguageStringClass.DriverlessPrinterport1_HK;
                                            }
                                            System.Windows.Forms.MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong) ? tempStr : LanguageStringClass.DriverlessPrinterport2), LanguageStringClass.MessagePrompt, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    }
                                }
                            }
                        }
                    }
                    // On cancel the record index steps back one, for example 5 becomes 4 but 1
                    // stays 1, and the buffered bytes are dropped so a partial chunk is not
                    // printed.
                    if (this.cancelprint)
                    {
                        if (currentRecordIndex > 1)
                        {
                            currentRecordIndex -= 1;
                        }
                        vByte.Clear();
                    }
                    // Sends whatever is left after the loop, such as the final labels that did not
                    // fill a chunk; a failure here only shows a message because printing is
                    // already over.
                    if (vByte.Count > 0)
                    {
                        byte[] byteForSend = vByte.ToArray();
                        if (!PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, byteForSend, false))
                        {
                            if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.Chinese))
                            {
                                tempStr = LanguageStringClass.DriverlessPrinterport3;
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong))
                            {
                                tempStr = LanguageStringClass.DriverlessPrinterport3_HK;
                            }
                            System.Windows.Forms.MessageBox.Show((CommonClass.LannoVelLanguage.StartsWith(LanguageStringClass.HongKong) ? tempStr : LanguageStringClass.DriverlessPrinterport4));
                        }
                    }
                }
            }
            //判断打印结束后关闭打印界面
            if (this.printDataForm != null && !this.printDataForm.IsDisposed)
            {
                // The progress form is closed after either print path, including when nothing was
                // printed.
                printDataForm.CloseForm();
            }

                // Without the object cache, the record index returns to the value passed in; with
                // it, the form's objects are replaced by clones of the printed list, so values
                // changed during printing remain in the designer.
                if (!this.keepObjectsCache)
                {
                    this.currentRecordIndex = _printnumber;
                }
                else
                {
                    // Clearing and refilling labelObjects under the shared syncLock keeps other
                    // code that locks the same object from seeing the list half rebuilt.
                    object obj2 = LabelForm.syncLock;
                    lock (obj2)
                    {
                        labelObjects.Clear();
                        foreach (LabelObject labelobj in PrintObjList)
                        {
                            labelObjects.Add(labelobj.Clone());
                        }
                    }

                    // The form is marked modified and the design panel repainted so the refreshed
                    // objects are drawn and the change can be saved.
                    this.isModified = true;

                    this.designPanel.Invalidate();
                }
                // Releases the lock taken at the start on the normal exit path; the early returns
                // above release it themselves.
                isLocked = false;
        }
    }
}
