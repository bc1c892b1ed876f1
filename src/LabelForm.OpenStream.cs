/*
 * Loads a label document from a byte buffer into this form, and shows a print preview of the
 * loaded label. OpenLabelStream reads the buffer in order with one running offset. A
 * zero-terminated text header gives the length of a packed parameter block, which is unpacked by
 * UnionDataSet and deserialized into a LabelParameter. That parameter object fills the printer,
 * layout, database and print settings, and gives the lengths of up to three sections that follow:
 * the object list, the selected indexes and the printer driver data. Each section is checked with
 * CheckLabelSectionRange before it is copied, then unpacked and deserialized. PreviewLabel builds
 * a custom paper size from the layout and shows the preview dialog. Afterwards it restores
 * labelObjects and currentRecordIndex from values saved before the dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// filename is used only for the window title, and filecontent is the whole file. Any
        /// exception stops the load and is shown by the catch at the end, leaving whatever was
        /// assigned before the failure in place. The early returns also leave partial state, and
        /// none of them sets isLoaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenLabelStream(string filename, byte[] filecontent)
        {
            try
            {
                // printerInfo is created only when absent, so the printer fields copied from the
                // file below always have an object to land in.
                if (printerInfo == null)
                {
                    printerInfo = new PrinterInfo();
                }
                
                // The title is the text after the last backslash, with every ".label" removed.
                // Example: "C:\tags\box.label" becomes "box".
                this.Text = filename.Substring(filename.LastIndexOf('\\') + 1).Replace(".label", "");

                // This encoding is a shared static, so every GetString call below, and any other
                // code reading CommonClass.softwareencoding, decodes as UTF-8 from here on.
                CommonClass.softwareencoding = System.Text.Encoding.UTF8;
                // notunion is reused three times: first for the raw header bytes, then for the
                // packed parameter block, then for its unpacked bytes.
                byte[] notunion = null;
                Int32 unionlength = 0;

                // These three lengths are filled from the parameter block further down. The
                // selected-index and driver sections are read only when their length is positive.
                int previewslogth = 0;
                byte[] myobjectlist = null;
                byte[] objectcount = null;
                int objectcountlength = 0;
                int printerdrvdatalength = 0;
                
                byte[] printerdrvdata = null;
                // toend is the read offset into filecontent. Each section advances it by its own
                // length, so the sections must be read in exactly the order they follow each other
                // in the file.
                int toend = 0;
                int currentpos = 0;
                

                //文件头
                for (; currentpos < filecontent.Length && filecontent[currentpos] != (byte)0; currentpos++) ;
                // currentpos stops at the first zero byte, or at the end of the buffer if there is
                // none. The header is every byte before that point.
                notunion = new byte[currentpos];
                Buffer.BlockCopy(filecontent, 0, notunion, 0, notunion.Length);
                // Skip the terminating zero byte. If there was none, toend is now Length + 1, and
                // the range check below throws because the offset is past the end.
                toend = currentpos + 1;
                string lft = CommonClass.softwareencoding.GetString(notunion);
                // The header is split on the marker string, and piece index 3 is parsed as
                // hexadecimal. Example: "1A" gives a block length of 26. Without the marker,
                // unionlength stays 0 and an empty block is passed on. With fewer than four
                // pieces, the index throws and the outer catch reports it.
                if (lft.IndexOf("lscoderlscoder") != -1)
                {
                    unionlength = Convert.ToInt32(lft.Split(new string[] { "lscoderlscoder" }, StringSplitOptions.None)[3], 16);
                }
                // The range is checked before copying, so a declared length larger than the
                // remaining bytes throws an ArgumentOutOfRangeException with a label-specific
                // message instead of failing inside BlockCopy.
                CheckLabelSectionRange(filecontent, toend, unionlength);
                notunion = new byte[unionlength];
                Buffer.BlockCopy(filecontent, toend, notunion, 0, notunion.Length);
                toend += unionlength;//移动到结 尾
                
                //解压标签参数信息
                notunion = UnionDataSet(notunion);
                // An empty or null unpack result ends the load quietly; only the title and
                // encoding have been set by then.
                if (notunion == null || notunion.Length == 0)
                {
                    return;
                }

                string bbe = CommonClass.softwareencoding.GetString(notunion);//读取文件标头信息
                // Every setting below comes from this one deserialized object. The values are
                // copied field by field into printerInfo, the layout fields, databaseInfo,
                // odbcInfo and the print options.
                LabelParameter pd = (LabelParameter)DeserializeText(typeof(LabelParameter), bbe);

                {
                    printerInfo.printername = pd.printerName;
                    printerInfo.printerdpi = pd.printerDPI;
                    printerInfo.printSpeed = pd.printSpeed;
                    printerInfo.printDarkness = pd.printDarkness;
                    printerInfo.labelhavegap = pd.labelhavegap;
                    // The stored page direction is narrowed to short for printerInfo. PreviewLabel
                    // treats 2 as landscape.
                    printerInfo.pageDirection = (short)pd.pageDirection;

                    labelWidth = pd.labelwidth;
                    labelHeight = pd.labelheight;
                    labelColumnGap = pd.labelcolumngap;
                    labelRowGap = pd.labelrowgap;
                    labelColumnCount = pd.labelcolumnnum;
                    labelRowCount = pd.labelrownum;
                    leftOffset = pd.leftoffset;
                    topOffset = pd.topoffset;
                    pageLeftEdges = pd.pageleftedges;
                    pageRightEdges = pd.pagerightedges;
                    pageStartLocation = pd.pagestartlocation;
                    pageLabelOrder = pd.pagelabelorder;
                    labelShape = pd.labelshape;

                    databaseInfo.databasetype = pd.databasetype;
                    databaseInfo.databasefilename = pd.databasefilename;
                    databaseInfo.sheetselectedindex = pd.sheetselectedindex;
                    databaseInfo.isFirstRowColumn = pd.isFirstRowColumn;
                    databaseInfo.splitsymboltype = pd.splitsymboltype;
                    databaseInfo.splitsymbolstring = pd.splitsymbolstring;
                    databaseInfo.databaseselectedrowindex = pd.databaseselectedrowindex;
                    odbcInfo.datasourcename = pd.datasourcename;
                    odbcInfo.loginname = pd.loginname;
                    odbcInfo.loginpass = pd.loginpass;
                    odbcInfo.selectedtablename = pd.selectedtablename;

                    printCount = pd.printnum;
                    copyCount = pd.copynum;
                    printOrder = pd.printorder;
                    currentRecordIndex = pd.currentDatabaseRecordIndex;
                    recordsUsedTips = pd.recordsusedtips;
                    keepObjectsCache = pd.renewvar;
                    copyCountFromDatabase = pd.copynumfromdatabase;
                    DataColumnIndex = pd.databasefield;
                    PrintInverted = pd.reverse;
                    MirrorImage = pd.mirrorprint;
                    filePassword = pd.filepassword;
                    filePasswordUsage = pd.filepasswordhowtouse;
                    
                    // The password prompt appears only when the usage mode is 1 and a password is
                    // stored. Any dialog result other than Yes closes the form and stops the load
                    // before any object is read.
                    if (filePasswordUsage == 1 && !string.IsNullOrEmpty(filePassword))
                    {
                        FileSecurityPWDInputForm fileSecurityPWDInputForm = new FileSecurityPWDInputForm();
                        fileSecurityPWDInputForm.filepassword = filePassword;
                        fileSecurityPWDInputForm.ShowDialog();
                        if(fileSecurityPWDInputForm.DialogResult != DialogResult.Yes)
                        {
                            Close();
                            return;
                        }
                    }

                    filepermissions = pd.filepermissions;


                    // These lengths must match the bytes actually written after the parameter
                    // block, because the offset moves by exactly these amounts.
                    objectcountlength = pd.LabelObjectListLength;
                    previewslogth = pd.selectedIndexLength;
                    printerdrvdatalength = pd.printerdrvdataLength;
                }
                // Without a printer name from the command line, a printer is chosen by matching
                // the stored settings against what is installed. With a name, the else branch uses
                // that printer.
                if (string.IsNullOrEmpty(CommonClass.printernameCMD))
                {
                    // A stored DPI of 0 or below becomes 600. The value is then copied into
                    // currentPrinterDpi before any printer is matched.
                    if (printerInfo.printerdpi <= 0)
                    {
                        printerInfo.printerdpi = 600;
                    }
                    currentPrinterDpi = printerInfo.printerdpi;

                    int printerselectedindex = 0;
                    // The USB list is fetched in both modes. It is the printer list itself in
                    // driverless mode, and it is also where printermbsn is looked up for a matched
                    // device path.
                    List<CommonClass.PrinterUSBINFO> usbPrintersArr = CommonClass.GetUSBPrinters();
                    List<CommonClass.PrinterDriverINFO> printerdriverlist = new List<CommonClass.PrinterDriverINFO>();
                    // In driver mode the list comes from GetPrinterDrivers(1). In driverless mode
                    // each USB printer becomes a PrinterDriverINFO that carries the DPI queried
                    // from the device plus the speed, darkness, direction and gap read from the
                    // file.
                    if (!CommonClass.UsePrinterNoDriver)
                    {
                        printerdriverlist = CommonClass.GetPrinterDrivers(1);
                    }
                    else
                    {
                        printerdriverlist.Clear();
                        for (int i = 0; i < usbPrintersArr.Count; i++)
                        {
                            CommonClass.PrinterDriverINFO temp_pdi = new CommonClass.PrinterDriverINFO();
                            temp_pdi.printername = usbPrintersArr[i].printername;
                            temp_pdi.printerport = usbPrintersArr[i].printerport;
                            // The status text is chosen by the interface language prefix.
                            if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                            {
                                temp_pdi.printerstatus = "准备就绪";
                            }
                            else
                            {
                                temp_pdi.printerstatus = "处于就绪";
                            }
                            temp_pdi.printerdpi = CommonClass.GetUSBPrinterDPI(usbPrintersArr[i]);
                            temp_pdi.printSpeed = printerInfo.printSpeed;
                            temp_pdi.printDarkness = printerInfo.printDarkness;
                            temp_pdi.pageDirection = printerInfo.pageDirection;
                            temp_pdi.labelhavegap = printerInfo.labelhavegap;
                            temp_pdi.printerdevpath = usbPrintersArr[i].printerdevpath;
                            printerdriverlist.Add(temp_pdi);
                        }
                    }
                    if (printerdriverlist.Count > 0)
                    {
                        // The matched entry's name, DPI, port and status overwrite the values read
                        // from the file. printerInfo.printerdpi now holds the matched printer's
                        // DPI, while currentPrinterDpi keeps the value set above.
                        printerselectedindex = CommonClass.MatchPrinterIndex(printerdriverlist, printerInfo, false);
                        printerInfo.printername = printerdriverlist[printerselectedindex].printername;
                        printerInfo.printerdpi = printerdriverlist[printerselectedindex].printerdpi;
                        printerInfo.printerport = printerdriverlist[printerselectedindex].printerport;
                        printerInfo.printerstatus = printerdriverlist[printerselectedindex].printerstatus;

                        // Only an entry with a device path takes its serial from the USB entry
                        // whose name and device path both match, and keeps that path on
                        // printerInfo.
                        if (!string.IsNullOrEmpty(printerdriverlist[printerselectedindex].printerdevpath))
                        {
                            int usbselindex = usbPrintersArr.FindIndex(delegate(CommonClass.PrinterUSBINFO puinfo)
                            {
                                return puinfo.printername == printerdriverlist[printerselectedindex].printername &&
                                    puinfo.printerdevpath == printerdriverlist[printerselectedindex].printerdevpath;
                            });
                            printerInfo.printermbsn = usbPrintersArr[usbselindex].printermbsn;
                            printerInfo.printerdevpath = printerdriverlist[printerselectedindex].printerdevpath;
                        }
                    }
                    else
                    {
                        // When no printer is found, a message in the interface language is shown
                        // and the load stops before the object list is read. The form keeps the
                        // header settings but has no objects.
                        if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                        {
                            MessageBox.Show(@"没有找到打印机，如果您想使用无驱动打印设置，请到标签选项-打印机选项中设置，重启本软件生效。", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("ru"))
                        {
                            MessageBox.Show(@"Принтер не найден, если вы хотите установить драйвер для принтера, перейдите в «Семейство этикеток - Выбор принтера» для настройки, после чего перезапустите программное обеспечение для выполнения эффекта.", "Сообщение об ошибке", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        }
                        else
                        {
                            MessageBox.Show("The printer is not found. If you want to set up the printer without driver, please go to the label option-the printer option to set the option, restart to take effect.", "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        }
                        return;
                    }
                }
                else
                {
                    // The command-line printer name replaces the stored one. Its colour flag, DPI
                    // and port come from the installed driver, and a driver result with a null
                    // name stops the load after the message.
                    printerInfo.printername = CommonClass.printernameCMD;
                    bool outiscolor = false;
                    CommonClass.PrinterDriverINFO pdi = CommonClass.GetPrinterDriverInfo(printerInfo.printername, out outiscolor);
                    if (pdi.printername == null)
                    {
                        MessageBox.Show(@"没有找到指定的打印机" + printerInfo.printername + "可以继续编辑，但是打印可能无法进行。", @"打印机驱动错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        return;
                    }
                    printerInfo.isColorPrinter = outiscolor;
                    printerInfo.printerdpi = pdi.printerdpi;
                    printerInfo.printerport = pdi.printerport;

                    // In this branch currentPrinterDpi takes the DPI stored in the file, while
                    // printerInfo.printerdpi holds the driver's value.
                    currentPrinterDpi = pd.printerDPI;
                }

                // The orientation is pushed to the driver only in driver mode and only for ports
                // whose name does not contain "USB".
                if (!CommonClass.UsePrinterNoDriver && printerInfo.printerport.IndexOf("USB") == -1)
                {
                    SetPrinterOrientation(printerInfo.printername, printerInfo.pageDirection);
                }

                // The object list section is always read. A length of 0 gives an empty array, and
                // the load then stops at the empty-result check after UnionDataSet.
                CheckLabelSectionRange(filecontent, toend, objectcountlength);
                myobjectlist = new byte[objectcountlength];
                Buffer.BlockCopy(filecontent, toend, myobjectlist, 0, myobjectlist.Length);
                toend += objectcountlength;


                //选中对象的序号
                if (previewslogth > 0)
                {
                    // Without this section objectcount stays null, and the saved selection is not
                    // restored further down.
                    CheckLabelSectionRange(filecontent, toend, previewslogth);
                    objectcount = new byte[previewslogth];
                    Buffer.BlockCopy(filecontent, toend, objectcount, 0, objectcount.Length);
                    toend += previewslogth;
                }

                //打印机驱动
                if (printerdrvdatalength > 0)
                {
                    // The driver data is copied here, but it is applied only later and only in
                    // driver mode.
                    CheckLabelSectionRange(filecontent, toend, printerdrvdatalength);
                    printerdrvdata = new byte[printerdrvdatalength];
                    Buffer.BlockCopy(filecontent, toend, printerdrvdata, 0, printerdrvdata.Length);
                    toend += printerdrvdatalength;
                }

                //添加对象到预览区
                lock (syncLock)
                {
                    // Existing objects are cleared first, so a failed or empty unpack leaves the
                    // form with no objects instead of the previous document's objects.
                    labelObjects.Clear();
                }

                myobjectlist = UnionDataSet(myobjectlist);
                if (myobjectlist == null || myobjectlist.Length == 0)
                {
                    return;
                }
                string cbb = CommonClass.softwareencoding.GetString(myobjectlist);
                try
                {
                    lock (syncLock)
                    {
                        // The whole list reference is replaced while syncLock is held, so code
                        // that locks syncLock sees either the empty list or the complete new one.
                        labelObjects = (List<LabelObject>)DeserializeText(typeof(List<LabelObject>), cbb);
                    }
                }
                catch
                {
                    string df = cbb.Replace(",\"Marked\":False", "");//兼容Json.net4.5升级到5.0.1不兼容的BUG
                    lock (syncLock)
                    {
                        labelObjects = (List<LabelObject>)DeserializeText(typeof(List<LabelObject>), df);
                    }
                }
                // maxObjectId is only raised here, never reset, so it ends at least as high as the
                // largest id in the file.
                foreach (LabelObject lo in labelObjects)
                {
                    if ((maxObjectId < lo.id))
                    {
                        maxObjectId = lo.id;
                    }
                    // Objects whose name starts with "RFID" are counted in drawnObjectCount.
                    if (lo.ObjectName.StartsWith("RFID"))
                    {
                        drawnObjectCount++;


                        // Read-ID settings are copied to the form with lower bounds: encoder type,
                        // read type and power are at least 0, error count at least 1, and timeout
                        // at least 100. Example: a ReadIDTimeout of 50 becomes 100. When several
                        // objects carry these settings, the last one in the list wins.
                        if (lo.ReadIDOnly)
                        {

                            rfidEncoderType = lo.RFIDEncodertype < 0 ? 0 : lo.RFIDEncodertype;
                            readIdType = lo.ReadIDOnly_type < 0 ? 0 : lo.ReadIDOnly_type;
                            rfidErrorTimes = lo.RFIDerrortimes < 1 ? 1 : lo.RFIDerrortimes;
                            hfModulePower = lo.HFmodulepower < 0 ? 0 : lo.HFmodulepower;
                            readIdTimeout = lo.ReadIDTimeout < 100 ? 100 : lo.ReadIDTimeout;
                            readIdSaveToFile = lo.ReadIDSave2File;
                            readIdSaveFilePath = lo.ReadIDSave2File_path;
                            readIdSaveFileFormat = lo.ReadIDSave2FileFormat;
                            // The post URL goes to a shared static, not to a field of this form.
                            CommonClass.ReadIDPost2URL_URL = lo.ReadIDPost2URL_URL;


                        }
                    }

                    for (int i = 0; i < lo.Variables.Count; i++)
                    {
                        CommonClass.Variable v = lo.Variables[i];
                        var data = v.data;

                        // Line breaks are escaped only when the data holds no escaped form yet, so
                        // data already converted is left alone. Example: "a\r\nb" becomes
                        // "a&#xd;&#xa;b".
                        if (data.IndexOf("&#xd;&#xa;") == -1 && data.IndexOf("\r\n") != -1)
                        {
                            data = data.Replace("\r\n", "&#xd;&#xa;");
                            v.data = data;
                            lo.Variables[i] = v;
                        }
                    }
                    {
                        // A colour that deserialized as empty is rebuilt from its stored ARGB
                        // integer. Color.FromArgb never returns an empty colour, so after this
                        // block none of these six colours is empty. Example: an ARGB value of
                        // -16777216 gives opaque black.
                        if (lo.BackColor.IsEmpty)
                        {
                            lo.BackColor = Color.FromArgb(lo.BackColorArgb);
                        }
                        if (lo.ForeColor.IsEmpty)
                        {
                            lo.ForeColor = Color.FromArgb(lo.ForeColorArgb);
                        }
                        if (lo.lineColor.IsEmpty)
                        {
                            lo.lineColor = Color.FromArgb(lo.lineColorArgb);
                        }
                        if (lo.textoutline_lineColor.IsEmpty)
                        {
                            lo.textoutline_lineColor = Color.FromArgb(lo.textoutline_lineColorArgb);
                        }

                        if (lo.textcolor.IsEmpty)
                        {
                            lo.textcolor = Color.FromArgb(lo.textcolorArgb);
                        }
                        if (lo.barcodecolor.IsEmpty)
                        {
                            lo.barcodecolor = Color.FromArgb(lo.barcodecolorArgb);
                        }
                        // Document parameters from the command line are parsed again for each
                        // object, inside the object loop. Pairs are split on the separator
                        // character, and each pair is split on the name/value marker. Example:
                        // "rfidkillpwd", the marker, then "1234" becomes the row (rfidkillpwd,
                        // 1234).
                        if (!string.IsNullOrEmpty(CommonClass.docparametersCMD))
                        {
                            try
                            {
                                DataTable docPar = new DataTable("docparametersCMDparse");
                                List<string> keyvaluecoupleList = new List<string>();
                                // Without the separator character, the whole parameter string is
                                // treated as one pair.
                                if (CommonClass.docparametersCMD.IndexOf(@"ֈ") != -1)
                                {
                                    string[] temparr = CommonClass.docparametersCMD.Split(new string[] { @"ֈ" }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < temparr.Length; i++)
                                    {
                                        keyvaluecoupleList.Add(temparr[i]);
                                    }
                                }
                                else
                                {
                                    keyvaluecoupleList.Add(CommonClass.docparametersCMD);
                                }
                                if (keyvaluecoupleList.Count > 0)
                                {
                                    docPar.Rows.Clear();
                                    docPar.Columns.Clear();
                                    docPar.Columns.Add("name");
                                    docPar.Columns.Add("value");

                                    for (int i = 0; i < keyvaluecoupleList.Count; i++)
                                    {
                                        // A pair without the marker is dropped. Text after a
                                        // second marker is ignored, because only pieces 0 and 1
                                        // are stored.
                                        if (keyvaluecoupleList[i].IndexOf("_woshibiaozhifu_") != -1)
                                        {
                                            string[] temparr = keyvaluecoupleList[i].Split(new string[] { "_woshibiaozhifu_" }, StringSplitOptions.None);
                                            docPar.Rows.Add(new object[] { temparr[0], temparr[1] });
                                        }
                                    }
                                }
                                DataRow[] foundRows;
                                // A LIKE filter with no wildcard compares the whole name, and
                                // DataTable comparisons are case-insensitive by default. Only the
                                // first matching row is used, and an empty value leaves the stored
                                // password unchanged.
                                foundRows = docPar.Select("name like 'rfidaccessnewpwd'");
                                if (foundRows.Length > 0)
                                {
                                    object tmpC = foundRows[0]["value"];
                                    if (tmpC != null)
                                    {
                                        string t = tmpC.ToString();
                                        if (!string.IsNullOrEmpty(t))
                                        {
                                            lo.RFIDaccessnewpwd = t;
                                        }
                                    }
                                }
                                foundRows = docPar.Select("name like 'rfidaccessoldpwd'");
                                if (foundRows.Length > 0)
                                {
                                    object tmpC = foundRows[0]["value"];
                                    if (tmpC != null)
                                    {
                                        string t = tmpC.ToString();
                                        if (!string.IsNullOrEmpty(t))
                                        {
                                            lo.RFIDaccessoldpwd = t;
                                        }
                                    }
                                }
                                foundRows = docPar.Select("name like 'rfidkillpwd'");
                                if (foundRows.Length > 0)
                                {
                                    object tmpC = foundRows[0]["value"];
                                    if (tmpC != null)
                                    {
                                        string t = tmpC.ToString();
                                        if (!string.IsNullOrEmpty(t))
                                        {
                                            lo.RFIDkillpwd = t;
                                        }
                                    }
                                }



                                for (int i = 0; i < lo.Variables.Count; i++)
                                {
                                    CommonClass.Variable v = lo.Variables[i];
                                    // A variable with a share name takes the value of the
                                    // parameter row of the same name. Apostrophes are doubled so
                                    // that a name containing one still forms a valid filter
                                    // expression.
                                    if (v.sharename.Length > 0)
                                    {
                                        foundRows = docPar.Select("name like '" + v.sharename.Replace("'", "''") + "'");
                                        if (foundRows.Length > 0)
                                        {
                                            object tmpC = foundRows[0]["value"];
                                            if (tmpC != null)
                                            {
                                                string t = tmpC.ToString();
                                                if (!string.IsNullOrEmpty(t))
                                                {
                                                    // A copy from BinDeepCopy receives the new data and
                                                    // replaces the list entry.
                                                    CommonClass.Variable newv = CommonClass.BinDeepCopy<CommonClass.Variable>(v);
                                                    newv.data = t;
                                                    lo.Variables[i] = newv;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                // A parse error is reported without stopping the load. Because
                                // parsing runs once per object, the same message can appear once
                                // for each object.
                                MessageBox.Show(exc.Message, "批打印命令中文件参数解析错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                            }
                        }
                    }

                }

                // Command-line print and copy counts replace the values from the file only when
                // they are positive.
                if (CommonClass.printnumCMD > 0)
                {
                    printCount = CommonClass.printnumCMD;
                }

                if (CommonClass.copynumCMD > 0)
                {
                    copyCount = CommonClass.copynumCMD;
                }
                // The selection is restored only when its section exists and unpacks to a
                // non-empty result.
                if (objectcount != null)
                {
                    objectcount = UnionDataSet(objectcount);
                    if (objectcount != null && objectcount.Length != 0)
                    {
                        string p2q = CommonClass.softwareencoding.GetString(objectcount);
                        selectedIndexes = (List<int>)DeserializeText(typeof(List<int>), p2q);
                    }
                }

                // In driver mode the unpacked driver data is stored on printerInfo and passed to
                // setPrinterDriverInfo for the chosen printer name. In driverless mode it is
                // ignored.
                if (printerdrvdata != null && !CommonClass.UsePrinterNoDriver)
                {
                    printerdrvdata = UnionDataSet(printerdrvdata);
                    if (printerdrvdata != null && printerdrvdata.Length != 0)
                    {
                        printerInfo.printerdrvdata = printerdrvdata;
                        CommonClass.setPrinterDriverInfo(printerInfo.printername, printerInfo.printerdrvdata);
                    }
                }
                // The view is built only after objects, colours and the printer have all been
                // settled.
                InitializeView(0);

                // The database is connected when the type is 2 or 3, or when any database file
                // name is stored.
                if (databaseInfo.databasetype == 2 || databaseInfo.databasetype == 3 || !string.IsNullOrEmpty(databaseInfo.databasefilename))
                {
                    SetDataBase();
                }

                UpdateToolStripItems();
                designPanel.Invalidate();
                // The Save button is enabled when the document is modified or when it has no save
                // path yet.
                SetSavetoolStripButton(isModified || string.IsNullOrEmpty(savefilepathname));
                
                // isLoaded is set only after a complete load; every early return and the catch
                // leave it unchanged.
                isLoaded = true;
            }
            catch (Exception exception)
            {
                // This catch covers range errors, bad hex lengths, header splits with too few
                // pieces and deserialization failures, and shows their message.
                MessageBox.Show(exception.Message, "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
        }


        /// <summary>
        /// Throws unless the range from offset for length bytes lies inside content. The test is
        /// written as length &gt; content.Length - offset so that offset + length cannot overflow.
        /// Example: with 100 bytes, offset 90 and length 20 throw because 20 &gt; 10, while offset
        /// 100 and length 0 pass as an empty section at the end.
        /// </summary>
        private static void CheckLabelSectionRange(byte[] content, int offset, int length)
        {
            if (offset < 0 || length < 0 || offset > content.Length || length > content.Length - offset)
            {
                throw new ArgumentOutOfRangeException("length", "Label file section exceeds file size.");
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PreviewLabel()
        {

            // Preview is refused in driverless mode and for ports whose name contains "USB"; only
            // a message is shown.
            if (CommonClass.UsePrinterNoDriver || printerInfo.printerport.IndexOf("USB") != -1)
            {
                if (CommonClass.LannoVelLanguage.StartsWith("zh"))
                {
                    MessageBox.Show(@"无末端PDF驱动的打印机无法在软件中预览，但是您可以直接连接打印机打印!", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("ru"))
                {
                    MessageBox.Show(@"Принтер без драйвера печати PDF на конце не может быть просмотрен в программе, но вы можете подключить принтер напрямую.", "Сообщение об ошибке", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                else
                {
                    MessageBox.Show("Printers without a drive can't be pre-viewed in software but you can connect to the printer for direct printing!", "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                return;
            }
            // The print counter is reset so the preview pages count from zero.
            currentprintnum = 0;

            //创建副本
            List<LabelObject> templovex = new List<LabelObject>();
            // Clones are taken before the dialog so the objects can be put back after the preview.
            foreach (LabelObject li in labelObjects)
            {
                templovex.Add(li.Clone());
            }
            // The record index is saved here and restored after the dialog.
            int currentDatabaseRecordIndex_current = currentRecordIndex;
            printDocument.PrinterSettings.PrinterName = printerInfo.printername;//指定用来打印的打印机
            printDocument.DocumentName = this.Text;
            // Width is both page edges plus every label width plus the gaps between columns;
            // height has no edges. Example: edges 1 and 1, two 50-wide columns and a gap of 2 give
            // 1 + 1 + 100 + 2 = 104.
            float paperWidth = pageLeftEdges + pageRightEdges + (labelWidth * labelColumnCount + labelColumnGap * (labelColumnCount - 1));
            float paperHeight = (labelHeight * labelRowCount + labelRowGap * (labelRowCount - 1));

            CommonClass.saveToDebugFile(@"预览前的页面视图：" + paperWidth + ",y=" + paperHeight + @",+PrinterWidth");
            // RawKind is set above every paper kind the printer reports, and to at least 119.
            // Example: if the highest reported kind is 256, the custom paper gets 257.
            int softkind = 119;
            foreach (System.Drawing.Printing.PaperSize q in printDocument.PrinterSettings.PaperSizes)
            {
                if (q.RawKind >= softkind)
                {
                    softkind = q.RawKind + 1;
                }
            }
            System.Drawing.Printing.PaperSize myPaper;
            // Sizes are divided by 25.4 and multiplied by 100, then rounded by adding 0.5, giving
            // hundredths of an inch. Example: 104 becomes 409. Direction 2 swaps width and height
            // and sets Landscape.
            if (printerInfo.pageDirection == 2)
            {
                myPaper = new System.Drawing.Printing.PaperSize(@"lsUserdefinePapersize", (int)(100 * paperHeight / 25.4f + 0.5), (int)(100 * paperWidth / 25.4f + 0.5)); //设置页纸(高宽比对应页面的高宽比即可)

                printDocument.DefaultPageSettings.Landscape = true;
            }
            else
            {
                myPaper = new System.Drawing.Printing.PaperSize(@"lsUserdefinePapersize", (int)(100 * paperWidth / 25.4f + 0.5), (int)(100 * paperHeight / 25.4f + 0.5)); //设置页纸(高宽比对应页面的高宽比即可)

                printDocument.DefaultPageSettings.Landscape = false;
            }
            myPaper.RawKind = softkind;//手工选出来的纸张，必须，否则打印机可能打不出来而是使用默认的纸张。
            printDocument.DefaultPageSettings.PaperSize = myPaper;
            //判断是否反向打印
            if (PrintInverted)
            {
                SetPageRotate_right();
                SetPageRotate_right();
            }

            PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
            // The toolbar is looked up by control position. If that control is not a ToolStrip,
            // the cast gives null and nothing is hidden.
            ToolStrip ts = printPreviewDialog1.Controls[1] as ToolStrip;
            if (ts != null)
            {
                ts.Items[0].Visible = false;
            }
            // Under Mono a preview leaves its controller on the document; the next preview must
            // start from a new one.
            if (printDocument.PrintController.IsPreview)
            {
                printDocument.PrintController = new StandardPrintController();
            }
            printPreviewDialog1.Document = printDocument;
            printPreviewDialog1.WindowState = FormWindowState.Maximized;
            printPreviewDialog1.ShowDialog();
            // The list is refilled under syncLock with fresh clones, so the saved copies
            // themselves never enter labelObjects.
            lock (syncLock)
            {
                labelObjects.Clear();
                foreach (LabelObject li in templovex)
                {
                    labelObjects.Add(li.Clone());
                }
            }
            // Restoring the saved index returns database paging to where it stood before the
            // preview.
            currentRecordIndex = currentDatabaseRecordIndex_current;
            designPanel?.Invalidate();
        }
    }
}
