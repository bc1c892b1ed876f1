/*
 * Imports a label layout from an XML file rooted at Xzptml into this form's fields, and also holds
 * two zlib file-compression helpers and a routine that sets a printer's default orientation.
 * LoadLabelFile reads paper, label, ribbon and layout-order settings, then picks a printer by
 * matching against installed drivers or detected USB printers. When drivers are in use it calls
 * SetPrinterOrientation. It then loads the data source, the user variables and the canvas objects
 * through ParseLabelNodes, and finally rebuilds the view, records an undo state and reports
 * success. The two compression methods differ only in how the zlib output stream is constructed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using static LannoVel.mainForm;
namespace LannoVel
{
    public partial class LabelForm : Form, IMergeToolStrip
    {
        /// <summary>
        /// Streams the whole input file through a zlib output stream into outputfilename, which is
        /// created or overwritten, passing Z_DEFAULT_COMPRESSION explicitly as the level.
        /// </summary>
        private void CompressFileWithLevel(string inputfilename, string outputfilename)
        {
            //压缩
            FileStream fsOut = new FileStream(outputfilename, FileMode.Create);
            // The zlib stream wraps fsOut, so compressed bytes reach the output file only through
            // this stream, never by writing to fsOut directly.
            zlib.ZOutputStream outZStream = new zlib.ZOutputStream(fsOut, zlib.zlibConst.Z_DEFAULT_COMPRESSION);
            // The input is opened after the output file is created, so a missing input file throws
            // here and leaves an empty or truncated output file behind.
            FileStream fsIn = new FileStream(inputfilename, FileMode.Open);
            try
            {
                byte[] buffer = new byte[2000];
                int len;
                // Reads at most 2000 bytes per pass and writes only the len bytes actually read.
                // For example, a 4500-byte file is written as chunks of 2000, 2000 and 500, and
                // the loop ends when Read returns 0.
                while ((len = fsIn.Read(buffer, 0, 2000)) > 0)
                {
                    outZStream.Write(buffer, 0, len);
                }

                // Flushes pending compressed data before the streams are closed in the finally
                // block.
                outZStream.Flush();
            }
            finally
            {
                // The zlib stream is closed before fsOut so it can write its remaining output into
                // the underlying file while that file is still open.
                outZStream.Close();
                fsOut.Close();
                fsIn.Close();
            }
        }
        /// <summary>
        /// Same streaming loop as CompressFileWithLevel, but the zlib stream is built with the
        /// constructor that takes no level argument.
        /// </summary>
        private void CompressFile(string inputfilename, string outputfilename)
        {
            //压缩
            FileStream fsOut = new FileStream(outputfilename, FileMode.Create);
            zlib.ZOutputStream outZStream = new zlib.ZOutputStream(fsOut);
            FileStream fsIn = new FileStream(inputfilename, FileMode.Open);
            try
            {
                byte[] buffer = new byte[2000];
                int len;
                while ((len = fsIn.Read(buffer, 0, 2000)) > 0)
                {
                    outZStream.Write(buffer, 0, len);
                }

                outZStream.Flush();
            }
            finally
            {
                outZStream.Close();
                fsOut.Close();
                fsIn.Close();
            }
        }
        /// <summary>
        /// Sets a printer's default page orientation through the Win32 spooler API: it reads the
        /// driver's DEVMODE, changes dmOrientation, and stores it as the level-9 printer setting.
        /// Callers pass printerInfo.pageDirection, which LoadLabelFile sets to 1 or 2.
        /// </summary>
        private void SetPrinterOrientation(string printerName, short orientation)
        {
            // Mode flag asking DocumentProperties to fill the DEVMODE buffer that is passed in.
            const Int32 DM_OUT_BUFFER = 2;

            IntPtr hPrinter = IntPtr.Zero;

            // Open printer handle
            PrinterClass.OpenPrinter(printerName, out hPrinter, IntPtr.Zero);

            // With a null output buffer and mode 0, DocumentProperties returns the byte size the
            // driver's DEVMODE needs, so this allocation is sized for the driver-specific extra
            // data and not just the managed struct.
            IntPtr pDevMode = Marshal.AllocHGlobal(PrinterClass.DocumentProperties(this.Handle, hPrinter, printerName, IntPtr.Zero, IntPtr.Zero, 0));
            // Get defaults from printer driver
            Int32 result = PrinterClass.DocumentProperties(this.Handle, hPrinter, printerName, pDevMode, IntPtr.Zero, DM_OUT_BUFFER);

            // Any result other than 1 means the defaults could not be read, so the buffer and the
            // printer handle are released and the orientation is left unchanged.
            if (result != 1)
            {
                Marshal.FreeHGlobal(pDevMode);
                PrinterClass.ClosePrinter(hPrinter);
                return;
            }

            PrinterClass.DEVMODE devMode = (PrinterClass.DEVMODE)Marshal.PtrToStructure(pDevMode, typeof(PrinterClass.DEVMODE));
            // Normalizes the value to 1 or 2, the DEVMODE portrait and landscape codes. For
            // example, 0 becomes 1, and 3 becomes 2.
            if (orientation < 2)
            {
                orientation = 1;
            }
            else
            {
                orientation = 2;
            }
            devMode.dmOrientation = orientation;
            // Copies the edited struct back over the start of the unmanaged buffer, so any
            // driver-private bytes after the struct stay as the driver wrote them.
            Marshal.StructureToPtr(devMode, pDevMode, true);

            //设置实际打印机的横竖打印
            int needed, returned;
            // This first call uses a null buffer only to learn the byte count needed for level 9.
            // If needed stays 0, the setting step is skipped and only the handle is closed.
            PrinterClass.GetPrinter(hPrinter, 9, IntPtr.Zero, 0, out needed);
            if (needed != 0)
            {
                // Allocates 100 bytes more than GetPrinter reported.
                IntPtr pPrinterData = Marshal.AllocCoTaskMem(needed + 100);
                if (PrinterClass.GetPrinter(hPrinter, 9, pPrinterData, needed, out returned))
                {
                    PrinterClass.PRINTER_INFO_9 info9 = (PrinterClass.PRINTER_INFO_9)Marshal.PtrToStructure(pPrinterData, typeof(PrinterClass.PRINTER_INFO_9));
                    // Points the level-9 record at the edited DEVMODE, so SetPrinter applies the
                    // new orientation as the default for this printer.
                    info9.pDevMode = pDevMode;
                    Marshal.StructureToPtr(info9, pPrinterData, true);
                    // If SetPrinter fails, the DEVMODE buffer and handle are released and the
                    // method returns with nothing changed.
                    if (PrinterClass.SetPrinter(hPrinter, 9, pPrinterData, 0) == false)
                    {
                        Marshal.FreeHGlobal(pDevMode);
                        PrinterClass.ClosePrinter(hPrinter);                   
                        return;

                    }
                }

            }


            // On the success path only the printer handle is closed here.
            PrinterClass.ClosePrinter(hPrinter);
        }
        /// <summary>
        /// Loads a label file. Any exception from parsing, a missing node (nodePathList[0] on an
        /// empty list) or a missing attribute falls to the outer catch and shows its message.
        /// Fields already assigned before the failure keep their new values.
        /// </summary>
        private void LoadLabelFile(string file)
        {
            try
            {
                
                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser does not fetch external resources that the document
                // refers to.
                doc.XmlResolver = null;
                doc.Load(file);
                if (printerInfo == null)
                {
                    printerInfo = new PrinterInfo();
                }
                // Lengths in the file are stored in hundredths, so each one is divided by 100. For
                // example, a value of 5000 becomes 50.
                XmlNodeList nodePathList = doc.SelectNodes("/Xzptml/PaperDefine");
                // labelWidth takes the "top" attribute and labelHeight takes "left". The other
                // PaperDefine attributes supply the row and column counts and the two gaps.
                labelWidth = Convert.ToSingle(nodePathList[0].Attributes["top"].Value) / 100;
                labelHeight = Convert.ToSingle(nodePathList[0].Attributes["left"].Value) / 100;
                labelRowCount = Convert.ToInt32(nodePathList[0].Attributes["rows"].Value);
                labelColumnCount = Convert.ToInt32(nodePathList[0].Attributes["columns"].Value);
                labelRowGap = Convert.ToSingle(nodePathList[0].Attributes["width"].Value) / 100;
                labelColumnGap = Convert.ToSingle(nodePathList[0].Attributes["height"].Value) / 100;
                nodePathList = doc.SelectNodes("/Xzptml/LabelDefine");
                hpwidth = Convert.ToSingle(nodePathList[0].Attributes["hplabelwidth"].Value) / 100;
                int orientation = int.Parse(nodePathList[0].Attributes["orientation"].Value);
                // Orientation values 1 and 3 swap width and height and select page direction 2.
                // Any other value keeps the sizes and selects direction 1. This direction is later
                // passed to SetPrinterOrientation.
                if (orientation == 1 || orientation == 3)
                {
                    float i = labelWidth;
                    labelWidth = labelHeight;
                    labelHeight = i;
                    this.printerInfo.pageDirection = 2;
                }
                else
                {
                    this.printerInfo.pageDirection = 1;
                }
                nodePathList = doc.SelectNodes("/Xzptml/RibbonDefine");
                leftOffset = Convert.ToSingle(nodePathList[0].Attributes["width"].Value) / 100;
                topOffset = Convert.ToSingle(nodePathList[0].Attributes["height"].Value) / 100;
                float temp = Convert.ToSingle(nodePathList[0].Attributes["hplabelwidth"].Value) / 100;
                // Uses labelWidth after any swap. For example, a ribbon hplabelwidth of 10000
                // (100), an hpwidth of 20 and a labelWidth of 50 give pageRightEdges = 30.
                pageRightEdges = temp - hpwidth - labelWidth;
                nodePathList = doc.SelectNodes("/Xzptml/XlsDefine");
                string basepath = nodePathList[0].Attributes["dataBaseLocation"].Value;

                // The prefix of dataBaseLocation sets the start corner: $CDR gives 0, $DLR gives
                // 1, $DRL gives 2, and any other prefix gives 3. A separate suffix test sets the
                // label order.
                if (basepath.StartsWith("$CDR"))
                {
                    pageStartLocation = 0;
                }
                else if (basepath.StartsWith("$DLR"))
                {
                    pageStartLocation = 1;
                }
                else if (basepath.StartsWith("$DRL"))
                {
                    pageStartLocation = 2;
                }
                else
                {
                    pageStartLocation = 3;
                }
                // Only a value ending in "UB" gives label order 0. Every other ending, including
                // an empty string, gives 1.
                if (basepath.EndsWith("UB"))
                {
                    pageLabelOrder = 0;
                }
                else
                {
                    pageLabelOrder = 1;
                }
                
                nodePathList = doc.SelectNodes("/Xzptml/PrintSetting/machine");
                // Each machine element overwrites the printer name and dpi, so the last one in the
                // file wins. These values become the target for the driver match below.
                foreach (XmlElement element in nodePathList)
                {
                    if (element.Name.ToLower() == "machine")
                    {
                        printerInfo.printername = element.Attributes["active"].Value;
                        printerInfo.printerdpi = Convert.ToInt32(element.Attributes["dpi"].Value);
                        this.currentPrinterDpi = printerInfo.printerdpi;

                    }
                }

                int printerSelectedIndex = 0;
             
                List<CommonClass.PrinterUSBINFO> plist = CommonClass.GetUSBPrinters();
                
                List<CommonClass.PrinterDriverINFO> printerdriverlist = new List<CommonClass.PrinterDriverINFO>();
                // Without the no-driver mode, candidates come from the installed drivers. With it,
                // each detected USB printer is turned into a candidate with fixed defaults: speed
                // 4, darkness 10, direction 1 and gap on, plus a dpi queried from the device.
                if (CommonClass.UsePrinterNoDriver == false)
                {
                    printerdriverlist = CommonClass.GetPrinterDrivers(1);
                }
                else
                {
                    printerdriverlist.Clear();
                    for (int i = 0; i < plist.Count; i++)
                    {
                        CommonClass.PrinterDriverINFO pi = new CommonClass.PrinterDriverINFO();
                        pi.printername = plist[i].printername;
                        pi.printerport = plist[i].printerport;
                        // The status text depends only on whether the UI language begins with
                        // Simplified Chinese. All other languages get the English word.
                        if (CommonClass.LannoVelLanguage.StartsWith("简体中文"))
                        {
                            pi.printerstatus = "正常";
                        }
                        else
                        {
                            pi.printerstatus = "regular";
                        }
                        pi.printerdpi = CommonClass.GetUSBPrinterDPI(plist[i]);
                        pi.printSpeed = 4;
                        pi.printDarkness = 10;
                        pi.pageDirection = 1;
                        pi.labelhavegap = true;
                        pi.printerdevpath = plist[i].printerdevpath;
                        printerdriverlist.Add(pi);
                    }

                }

                if (printerdriverlist.Count > 0)
                {
                    // MatchPrinterIndex picks the candidate closest to the printer named in the
                    // file. The chosen candidate then replaces the name, dpi, port and status read
                    // from the file.
                    printerSelectedIndex = CommonClass.MatchPrinterIndex(printerdriverlist, printerInfo, false);
                    printerInfo.printername = printerdriverlist[printerSelectedIndex].printername;
                    printerInfo.printerdpi = printerdriverlist[printerSelectedIndex].printerdpi;
                    printerInfo.printerport = printerdriverlist[printerSelectedIndex].printerport;
                    printerInfo.printerstatus = printerdriverlist[printerSelectedIndex].printerstatus;
                    // A device path exists only for USB-derived candidates. It is used to find the
                    // matching USB entry and copy its printermbsn.
                    if (!string.IsNullOrEmpty(printerdriverlist[printerSelectedIndex].printerdevpath))
                    {
                        int yy = plist.FindIndex(delegate (CommonClass.PrinterUSBINFO xx) { return xx.printerdevpath == printerdriverlist[printerSelectedIndex].printerdevpath; });
                        printerInfo.printermbsn = plist[yy].printermbsn;
                        printerInfo.printerdevpath = printerdriverlist[printerSelectedIndex].printerdevpath;
                    }
                }
                else
                {
                    // With no candidate printers the load stops here, after the language-specific
                    // error message. Because this happens before labelObjects is cleared, the
                    // current design stays on the canvas, although the page fields above have
                    // already changed.
                    if (CommonClass.LannoVelLanguage.StartsWith("简体中文"))
                    {
                        MessageBox.Show("选择的标签格式和已安装的打印机之间没有你想要的驱动程序!", "提示",
                                   MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                   MessageBoxOptions.ServiceNotification);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("繁體中文"))
                    {
                        MessageBox.Show("選擇列的標簽格式和已安装的打印機之間没有你想要的驱動程序!", "提示",
                                                      MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                                      MessageBoxOptions.ServiceNotification);
                    }
                    else
                    {
                        MessageBox.Show("The printer must be installed and store before opening the tag.", "Prompt",
                                                      MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                                      MessageBoxOptions.ServiceNotification);
                    }
                    return;
                }

                // The printer default is changed only when a real driver is in use. In no-driver
                // mode the Win32 call is skipped.
                if (CommonClass.UsePrinterNoDriver == false)
                {

                    SetPrinterOrientation(printerInfo.printername, printerInfo.pageDirection);
                }

               

                //设置数据对象
                try
                {
                    nodePathList = doc.SelectNodes("/Xzptml/ExcelData");
                    databaseInfo.databasefilename = nodePathList[0].Attributes["DataBaseLocation"].Value;
                    databaseInfo.sheetselectedindex = 0;
                    // Only a value beginning with "True" turns on first-row column names.
                    if (nodePathList[0].Attributes["UseFirstRowAsColumnNames"].Value.StartsWith("True"))
                    {
                        databaseInfo.isFirstRowColumn = true;
                    }
                    else
                    {
                        databaseInfo.isFirstRowColumn = false;
                    }

                    // Splitting is fixed to type 0 with the "|" separator whatever the file
                    // contains.
                    databaseInfo.splitsymboltype = 0;
                    databaseInfo.splitsymbolstring = "|";
                    string strType = nodePathList[0].Attributes["DataBaseType"].Value;
                    if (strType == "Excel")
                    {
                        databaseInfo.databasetype = 0;
                    }
                    else if (strType == "Access")
                    {
                        databaseInfo.databasetype = 1;
                    }
                    else
                    {
                        // An unknown type clears the file name. That keeps the later SetDataBase
                        // call from running, because it needs a non-empty name.
                        databaseInfo.databasefilename = "";
                        MessageBox.Show("Database type error!");
                    }
                }
                catch
                { }
                //用户变量
                List<CommonClass.Variable> vbList = new List<CommonClass.Variable>();
                nodePathList = doc.SelectNodes("/Xzptml/UserVariables");
                if (nodePathList.Count > 0)
                {
                    XmlNodeList xmllist = nodePathList[0].ChildNodes;
                    foreach (XmlElement elementUv in xmllist)
                    {
                        if (elementUv.Name.ToLower() == "uservariable")
                        {
                            CommonClass.Variable vb = new CommonClass.Variable();
                            string strtypename = elementUv.Attributes["type"].Value;
                            // Type names map to normal, DataBase or Counter. "Seri" and "DateTime"
                            // both become Counter and are told apart later by datetimetype. Any
                            // other name is stored as 6.
                            if (strtypename == "Normal")
                            {
                                vb.type = CommonClass.VariableType.normal;
                            }
                            else if (strtypename == "Database")
                            {
                                vb.type = CommonClass.VariableType.DataBase;
                            }
                            else if (strtypename == "Seri" || strtypename == "DateTime")
                            {
                                vb.type = CommonClass.VariableType.Counter;
                            }
                            else
                            {
                                vb.type = 6;
                            }
                            vb.id = Convert.ToInt32(elementUv.Attributes["key"].Value);
                            vb.status = 0;
                            vb.sharename = elementUv.Attributes["shareName"].Value;
                            // An empty shareName gives a share count of 0, and a non-empty one
                            // gives 1.
                            if (vb.sharename.Length == 0)
                            {
                                vb.sharetimes = 0;
                            }
                            else
                            {
                                vb.sharetimes = 1;
                            }
                            // The variable's content is stored as Base64 of UTF-8 text, and is
                            // decoded here.
                            vb.data = Encoding.UTF8.GetString(Convert.FromBase64String(elementUv.Attributes["data"].Value));
                            vb.serialtype = Convert.ToInt32(elementUv.Attributes["serialType"].Value);
                            vb.serialstep = Convert.ToInt32(elementUv.Attributes["serialStep"].Value);

                            vb.fixedlength = 0;
                            vb.serialchars = elementUv.Attributes["serialChars"].Value;
                         
                                string fieldindex = elementUv.Attributes["databaseField"].Value;
                                // Only the part before the first colon is used as the field index.
                                // For example, "3:Name" gives 3. An empty value, or one with no
                                // colon, gives -1.
                                if (fieldindex.Length > 0 && fieldindex.IndexOf(":") != -1)
                                {
                                    vb.databasefield = Convert.ToInt32(fieldindex.Substring(0, fieldindex.IndexOf(":")));
                                }
                                else
                                {
                                    vb.databasefield = -1;
                                }

                       
                            vb.keyboardprompt = "";

                            // The stored datetimeType is remapped to internal codes only for the
                            // DateTime and Seri types. Other variable types keep the raw value.
                            int dateTimeType = Convert.ToInt32(elementUv.Attributes["datetimeType"].Value);

                            // DateTime codes: 0 stays 0, 11 becomes 2, 2 becomes 3, 19, 22 and 23
                            // become 4, 20 becomes 5, 13 to 7, 14 to 8, 17 to 9, 18 to 10, and any
                            // other code becomes 1.
                            if (strtypename == "DateTime")
                            {
                                if (dateTimeType == 0)
                                {
                                    dateTimeType = 0;
                                }
                                else if (dateTimeType == 11)
                                {
                                    dateTimeType = 2;
                                }
                                else if (dateTimeType == 2)
                                {
                                    dateTimeType = 3;
                                }
                                else if (dateTimeType == 19 || dateTimeType == 22 || dateTimeType == 23)
                                {
                                    dateTimeType = 4;
                                }
                                else if (dateTimeType == 20 || dateTimeType == 20)
                                {
                                    dateTimeType = 5;
                                }
                                else if (dateTimeType == 13)
                                {
                                    dateTimeType = 7;
                                }
                                else if (dateTimeType == 14)
                                {
                                    dateTimeType = 8;
                                }
                                else if (dateTimeType == 17)
                                {
                                    dateTimeType = 9;
                                }
                                else if (dateTimeType == 18)
                                {
                                    dateTimeType = 10;
                                }
                                else
                                {
                                    dateTimeType = 1;
                                }
                            }
                            else if (strtypename == "Seri")
                            {
                                // Seri codes move into the 11 to 17 range. For example, 9 becomes
                                // 12 and 14 becomes 17, while 0 and any unlisted code become 11.
                                // The same raw 11 therefore gives 2 for DateTime but 14 for Seri.
                                if (dateTimeType == 0)
                                {
                                    dateTimeType = 11;
                                }
                                else if (dateTimeType == 9)
                                {
                                    dateTimeType = 12;
                                }
                                else if (dateTimeType == 10)
                                {
                                    dateTimeType = 13;
                                }
                                else if (dateTimeType == 11)
                                {
                                    dateTimeType = 14;
                                }
                                else if (dateTimeType == 12)
                                {
                                    dateTimeType = 15;
                                }
                                else if (dateTimeType == 13)
                                {
                                    dateTimeType = 16;
                                }
                                else if (dateTimeType == 14)
                                {
                                    dateTimeType = 17;
                                }
                                else
                                {
                                    dateTimeType = 11;
                                }

                            }
                            vb.datetimetype = dateTimeType;
                            vb.datetimeoffset = Convert.ToInt32(elementUv.Attributes["dateTimeOffset"].Value);
                            vbList.Add(vb);
                        }
                    }
                }

                // The existing objects are cleared while holding syncLock, before the canvas nodes
                // are parsed into the list again.
                lock (syncLock)
                {
                    labelObjects.Clear();
                }
                nodePathList = doc.SelectNodes("/Xzptml/Canvas");
                // The canvas fileLocation, the variables list and the label file path are all
                // handed to ParseLabelNodes, which fills labelObjects.
                string strcanvaspath = nodePathList[0].Attributes["fileLocation"].Value;

                XmlNodeList ObjectList = nodePathList[0].ChildNodes;
                foreach (XmlElement frameElements in ObjectList)
                {
                    if (frameElements.Name.ToLower() == "print_frame")
                    {
                        XmlNodeList containerNodes = frameElements.ChildNodes;

                        ParseLabelNodes(containerNodes, strcanvaspath, vbList, file);
                        // Only the first print_frame element is parsed. Any later frames are
                        // ignored.
                        break;
                    }
                }
                // Raises maxObjectId to the largest loaded id. It is never lowered here, so an
                // earlier larger value is kept.
                foreach (LabelObject labelobj in labelObjects)
                {
                    if (maxObjectId < labelobj.id)
                    {
                        maxObjectId = labelobj.id;
                    }
                }

                // The view is rebuilt before the data source is attached and before the undo
                // snapshot, so the snapshot holds the freshly loaded layout.
                InitializeView(0);

                if (databaseInfo.databasefilename != null && databaseInfo.databasefilename.Length > 0)
                {
                    SetDataBase();
                }
                PushUndoState();

                designPanel?.Invalidate();
                // Clears the save path, so the imported layout is not tied to a file name for
                // saving.
                savefilepathname = "";
                // The window title is the file name after the last slash or backslash, with ".Lab"
                // removed. For example, "C:\\labels\\box.Lab" gives "box".
                this.Text = file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1).Replace(".Lab","");
                if (CommonClass.LannoVelLanguage.StartsWith("简体中文"))
                {
                    MessageBox.Show("标签格式打开成功!", "提示",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith("繁體中文"))
                {
                    MessageBox.Show("標簽格式打開成功!", "提示",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show("The opening of the label format is successful!", "Prompt",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, "Error",
                                               MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                               MessageBoxOptions.ServiceNotification);
            }
        }

    }
}
