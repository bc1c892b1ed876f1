/*
 * Reads and writes Windows printer driver settings and picks which installed printer to use from a
 * list. GetPrinterDriverInfo lists local and connected printers through the Win32 spooler and
 * fills a PrinterDriverINFO for the requested name. GetPrinterDpi supplies its resolution, using a
 * background probe thread with a table and fixed defaults as fallbacks. Speed, darkness and gap
 * mode are decoded from driver-specific offsets in the DEVMODE buffer, or read from a text file
 * under ProgramDataPath when the printer is not installed. GetPrinterDriverData and
 * setPrinterDriverInfo save and restore the raw DEVMODE bytes, and MatchPrinterIndex and
 * MatchNewPrinterIndex choose an entry from a list of such records through ordered fallback rules.
 * Most failures are caught and turned into default values rather than thrown.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using MySql.Data.MySqlClient;

namespace LannoVel
{
    public partial class CommonClass
    {
        /// <summary>
        /// Returns a PrinterDriverINFO for the printer whose name equals printerdrname under a
        /// case-sensitive String.Compare, and reports through isColorPrinter what GetPrinterDpi
        /// found for it. When neither an installed printer nor a file entry matches, the fields
        /// keep their defaults. An exception outside the inner catches sets the name to an error
        /// prefix plus the exception message and the dpi to 203.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PrinterDriverINFO GetPrinterDriverInfo(string printerdrname, out bool isColorPrinter)
        {
            // colorp stays false unless an installed printer matches and is probed, so
            // isColorPrinter is false on the file and error paths.
            bool colorp = false;
            PrinterDriverINFO info = new PrinterDriverINFO();
            try
            {
                PrinterClass.PRINTER_INFO_2[] pf=null;

                uint dwNeeded=0;
                uint dwReturned=0;
                // This is the usual two-call pattern: the first EnumPrinters call passes no buffer
                // and only reports in dwNeeded how many bytes the level-2 records need.
                PrinterClass.EnumPrinters(PrinterClass.PrinterEnumFlags.PRINTER_ENUM_LOCAL|PrinterClass.PrinterEnumFlags.PRINTER_ENUM_CONNECTIONS, null, 2, IntPtr.Zero, 0, ref dwNeeded, ref dwReturned);
                IntPtr myPrinters=Marshal.AllocHGlobal((int)dwNeeded);
                // The second call fills the buffer with dwReturned PRINTER_INFO_2 records placed
                // back to back, and the loop below unpacks them one by one.
                if (PrinterClass.EnumPrinters(PrinterClass.PrinterEnumFlags.PRINTER_ENUM_LOCAL | PrinterClass.PrinterEnumFlags.PRINTER_ENUM_CONNECTIONS, null, 2, myPrinters, dwNeeded, ref dwNeeded, ref dwReturned))
                {
                    pf=new PrinterClass.PRINTER_INFO_2[(int)dwReturned];
                    // Records are walked by raw address, advancing by the marshalled structure
                    // size each time; with three printers, the third record starts two structure
                    // sizes past the start of the buffer.
                    long pointer=myPrinters.ToInt64();
                    for (int i=0;i<dwReturned;i++)
                    {
                        pf[i]=(PrinterClass.PRINTER_INFO_2)Marshal.PtrToStructure(new IntPtr(pointer), typeof(PrinterClass.PRINTER_INFO_2));
                        pointer+=Marshal.SizeOf(typeof(PrinterClass.PRINTER_INFO_2));
                        // The loop does not stop at a match, so every record is still compared and
                        // a later record with the same name would overwrite the earlier values.
                        if (String.Compare(pf[i].pPrinterName, printerdrname) == 0)
                        {
                            info.printername=pf[i].pPrinterName;
                            info.printerport=pf[i].pPortName;
                            // Bit 1024 of Attributes selects between two status texts, and each
                            // pair of texts is picked by whether LannoVelLanguage starts with the
                            // given table prefix.
                            if ((pf[i].Attributes & 1024u) == 0)
                            {
                                info.printerstatus=LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(117376) : LocalizedText.StringTable.Get(117360);
                            }
                            else
                            {
                                info.printerstatus=LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(117414) : LocalizedText.StringTable.Get(117396);
                            }
                            // Resolution comes from GetPrinterDpi, which can block for up to five
                            // seconds while its probe thread runs.
                            info.printerdpi=GetPrinterDpi(info.printername, out colorp);
                        }
                    }
                }
                Marshal.FreeHGlobal(myPrinters);
                // A non-empty name here means an installed printer matched, so its settings are
                // read from the driver; otherwise the saved text file is consulted instead.
                if (!String.IsNullOrEmpty(info.printername))
                {
                    // Mode 2 asks DocumentProperties to write the printer's current DEVMODE into
                    // the supplied buffer, while the call with mode 0 below only returns the
                    // required byte count.
                    int coderesult=2;
                    PrinterClass.DEVMODE devmode;
                    IntPtr hprint=IntPtr.Zero;
                    IntPtr hDevMode=IntPtr.Zero;
                    if (PrinterClass.OpenPrinter(info.printername, out hprint, IntPtr.Zero))
                    {
                        int size=PrinterClass.DocumentProperties(IntPtr.Zero, hprint, info.printername, IntPtr.Zero, IntPtr.Zero, 0);
                        hDevMode = Marshal.AllocHGlobal(size);
                        // A return value of 1 means the buffer was filled. Only then are speed,
                        // darkness, gap and orientation decoded.
                        if (PrinterClass.DocumentProperties(IntPtr.Zero, hprint, info.printername, hDevMode, IntPtr.Zero, coderesult) == 1)
                        {
                            devmode=(PrinterClass.DEVMODE)Marshal.PtrToStructure(hDevMode, typeof(PrinterClass.DEVMODE));
                            try{
                            // A managed copy of the whole DEVMODE is kept so the text search in
                            // the 1653/1689 branch can scan it.
                            byte[] buffer = new byte[size];
                            for(int i = 0; i < size; i++){
                                buffer[i] = Marshal.ReadByte(hDevMode, i);
                            }
                            // The total DEVMODE size, including driver-private data after the
                            // public fields, selects a driver layout, and each known size has its
                            // own fixed offsets. Sizes not listed fall through to the defaults of
                            // speed 4, darkness 10 and gap on.
                            if (size==1476)
                            {
                                // In the 1476-byte layout, darkness is the byte 32 from the end
                                // and speed the byte 36 from the end. The gap flag is the byte 86
                                // from the end, where zero means no gap.
                                int info_dm=Marshal.ReadByte(hDevMode, size-32);
                                info.printDarkness=info_dm;
                                if(info.printDarkness<0) info.printDarkness=8;
                                info_dm=Marshal.ReadByte(hDevMode, size-36);
                                info.printSpeed=info_dm;
                                info_dm=Marshal.ReadByte(hDevMode, size-96);
                                info_dm=Marshal.ReadByte(hDevMode, size-86);
                                if(info_dm==0) info.labelhavegap=false;
                                else info.labelhavegap=true;
                            }
                            else if(size == 1653 || size == 1689){
                                // The 1653- and 1689-byte layouts share absolute offsets. Whether
                                // a fixed text occurs anywhere in the buffer decides between two
                                // variants that differ in speed scaling and gap encoding.
                                bool ichversion = false;
                                string needstr = LocalizedText.StringTable.Get(117584);
                                byte[] searchstr = softwareencoding.GetBytes(needstr);
                                // IndexOfBytes returns -1 when the pattern, encoded with
                                // softwareencoding, is absent from the buffer, which leaves
                                // ichversion false.
                                int searchresult = IndexOfBytes(buffer,searchstr,0);
                                if(searchresult != -1){
                                    ichversion = true;
                                }
                                
                                int info_dm = Marshal.ReadByte(hDevMode, 1188);
                                info.printDarkness = info_dm;
                                if(info.printDarkness < 0) info.printDarkness = 8;
                                info_dm = Marshal.ReadByte(hDevMode, 1192);
                                // In the variant where the text was found, the stored speed is
                                // divided by 25 with integer division; a byte of 100 becomes speed
                                // 4 and a byte of 60 becomes 2.
                                if(ichversion){
                                    info_dm=info_dm/25;
                                }
                                info.printSpeed = info_dm;
                                
                                info_dm = Marshal.ReadByte(hDevMode, 1488);
                                info_dm=Marshal.ReadByte(hDevMode, 1196);
                                // The two variants encode the gap flag in opposite ways. In the
                                // matched variant 0 means no gap; in the other, 1 means no gap and
                                // any other value means gap.
                                if(ichversion){
                                    if(info_dm == 0){
                                        info.labelhavegap = false;
                                    }else{
                                        info.labelhavegap = true;
                                    }
                                }else{
                                    if(info_dm == 1){
                                        info.labelhavegap = false;
                                    }else{
                                        info.labelhavegap = true;
                                    }
                                }
                            }
                            else if (size==996 || size==964)
                            {
                                // In the 996- and 964-byte layouts the speed byte sits 8 bytes
                                // from the end and is lowered by 26, then mapped to a level from 1
                                // to 8. A byte of 30 gives 4, which maps to level 3; a byte of 57
                                // gives 31, which maps to level 2; any value not listed, such as
                                // 14 from a byte of 40, falls back to level 4.
                                int info_dm=Marshal.ReadByte(hDevMode, size-8)-26;
                                if (info_dm==0)
                                    info.printSpeed=1;
                                else if (info_dm==1 || info_dm==2 || info_dm==31)
                                    info.printSpeed=2;
                                else if (info_dm==3 || info_dm==4)
                                    info.printSpeed=3;
                                else if (info_dm==5)
                                    info.printSpeed=4;
                                else if (info_dm==6)
                                    info.printSpeed=5;
                                else if (info_dm==7)
                                    info.printSpeed=6;
                                else if (info_dm==8)
                                    info.printSpeed=7;
                                else if (info_dm==9)
                                    info.printSpeed=8;
                                else
                                    info.printSpeed=4;
                                // Darkness is the byte 4 from the end minus 3. A byte of 13 gives
                                // 10, and a byte below 3 would go negative and is replaced by 10.
                                info.printDarkness=Marshal.ReadByte(hDevMode, size-4)-3;
                                if(info.printDarkness<0) info.printDarkness=10;
                                // A dmDefaultSource of 0x119 in the public DEVMODE fields sets
                                // labelhavegap to false; every other source sets it to true.
                                if(devmode.dmDefaultSource==0x119) info.labelhavegap=false;
                                else info.labelhavegap=true;
                            }
                            else if (size==1000 || size==968)
                            {
                                // The 1000- and 968-byte layouts are the 996/964 layout moved by
                                // four bytes: speed is read 12 bytes and darkness 8 bytes from the
                                // end, with the same mapping and fallbacks.
                                int info_dm=Marshal.ReadByte(hDevMode, size-12) -26;
                                if (info_dm==0)
                                    info.printSpeed=1;
                                else if (info_dm==1 || info_dm==2 || info_dm==31)
                                    info.printSpeed=2;
                                else if (info_dm==3 || info_dm==4)
                                    info.printSpeed=3;
                                else if (info_dm==5)
                                    info.printSpeed=4;
                                else if (info_dm==6)
                                    info.printSpeed=5;
                                else if (info_dm==7)
                                    info.printSpeed=6;
                                else if (info_dm==8)
                                    info.printSpeed=7;
                                else if (info_dm==9)
                                    info.printSpeed=8;
                                else
                                    info.printSpeed=4;
                                info.printDarkness=Marshal.ReadByte(hDevMode, size-8)-3;
                                if(info.printDarkness<0) info.printDarkness=10;
                                if(devmode.dmDefaultSource==0x119) info.labelhavegap=false;
                                else info.labelhavegap=true;
                            }
                            else
                            {
                                info.printSpeed=4;
                                info.printDarkness=10;
                                info.labelhavegap=true;
                            }
                        }catch{
                            // If reading the private bytes throws, the same defaults as for an
                            // unknown layout are used, and orientation is still taken from the
                            // public fields below.
                            info.printSpeed=4;
                            info.printDarkness=10;
                            info.labelhavegap=true;
                        }
                        // pageDirection takes dmOrientation only when DocumentProperties returned
                        // 1; otherwise it keeps its default.
                        info.pageDirection=devmode.dmOrientation;
                    }
                        // The printer handle is closed only on the path where OpenPrinter
                        // succeeded.
                        PrinterClass.ClosePrinter(hprint);
                    }
                }
                else
                {
                    try
                    {
                        // The file path is ProgramDataPath plus a fixed file name; when the file
                        // is absent, info stays empty apart from its defaults.
                        string txtpath = ProgramDataPath + LocalizedText.StringTable.Get(117422);
                        if (File.Exists(txtpath))
                        {

                            using (StreamReader sr = new StreamReader(txtpath))
                            {
                                string sLine;
                                while ((sLine = sr.ReadLine()) != null)
                                {
                                    // Each line is split by one separator into at least seven
                                    // fields in this order: name, dpi, port suffix, speed,
                                    // darkness, orientation, and a gap flag parsed by bool.Parse.
                                    // The first line whose name equals printerdrname is used.
                                    string[] values = sLine.Split(new string[] { LocalizedText.StringTable.Get(39882) }, StringSplitOptions.None);
                                    if (string.Compare(values[0], printerdrname) == 0)
                                    {
                                        info.printername = values[0];
                                        // A short line or a parse error ends the search through
                                        // the empty catch below, leaving in place any fields
                                        // assigned before the failing one.
                                        info.printerdpi = int.Parse(values[1]);
                                        info.printerport = LocalizedText.StringTable.Get(117516) + values[2];
                                        info.printSpeed = int.Parse(values[3]);
                                        info.printDarkness = int.Parse(values[4]);
                                        info.pageDirection = short.Parse(values[5]);
                                        info.labelhavegap = bool.Parse(values[6]);
                                        // A printer found only in the file always gets the same
                                        // status text as an installed printer without bit 1024.
                                        info.printerstatus=LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(117376) : LocalizedText.StringTable.Get(117360);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                // The error text goes into printername, so callers that match by name will not
                // find this record under its original name.
                info.printername = LocalizedText.StringTable.Get(117594) + ex.Message;
                info.printerport=LocalizedText.StringTable.Get(47020);
                info.printerstatus=LocalizedText.StringTable.Get(47020);
                info.printerdpi=203;
            }
            isColorPrinter=colorp;
            return info;
        }
        /// <summary>
        /// Runs a PrinterDpiProbe on its own thread and waits at most 5000 ms on printerDpiSignal,
        /// which bounds how long the caller blocks. A negative result is logged and replaced by
        /// 600. A zero result is looked up in PrinterDpiTable by printer name, set to 203 if that
        /// fails, and logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetPrinterDpi(string printerdrname, out bool isColorPrinter)
        {
            PrinterDpiProbe probe = new PrinterDpiProbe();
            probe.printername = printerdrname;
            probe.printerdpi = 0;
            probe.thisisColorPrinter = false;
            // printerDpiSignal is shared static state, and resetting it before starting the thread
            // keeps an earlier signal from ending this wait at once.
            printerDpiSignal.Reset();
            Thread probeThread = new Thread(new ThreadStart(probe.ReadPrinterSettings));
            probeThread.Start();
            // The return value of WaitOne is ignored, so after a timeout the probe fields are read
            // as they stand at that moment, possibly still 0 and false, which leads to the table
            // lookup.
            printerDpiSignal.WaitOne(5000, false);
            if (probe.printerdpi < 0)
            {
                saveToDebugFile(LocalizedText.StringTable.Get(117616) + probe.printerdpi + LocalizedText.StringTable.Get(117634));
                probe.printerdpi = 600;
            }
            else if (probe.printerdpi == 0)
            {
                try
                {
                    // Select builds a DataTable filter expression from the printer name and reads
                    // one column of the first row. A missing row or a failed conversion is
                    // swallowed and leaves 0.
                    probe.printerdpi = Convert.ToInt32(PrinterDpiTable.Select(LocalizedText.StringTable.Get(117040) + probe.printername + LocalizedText.StringTable.Get(5948))[0][LocalizedText.StringTable.Get(117074)]);
                }catch { }
                if (probe.printerdpi == 0)
                {
                    probe.printerdpi = 203;
                }
                saveToDebugFile(LocalizedText.StringTable.Get(117662) + probe.printername + LocalizedText.StringTable.Get(117678) + probe.printerdpi + LocalizedText.StringTable.Get(117238));
            }
            isColorPrinter=probe.thisisColorPrinter;
            return probe.printerdpi;
        }

        /// <summary>
        /// Returns the driver-sized bytes of the printer's current DEVMODE. It returns null when
        /// the size query gives zero or less, when the fill call does not return 1, or when
        /// anything throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] GetPrinterDriverData(string thisprintername)
        {
            try
            {
                byte[] result = null;
                int coderesult = 2;
                IntPtr hprint = IntPtr.Zero;
                IntPtr hDevMode = IntPtr.Zero;
                PrinterClass.OpenPrinter(thisprintername, out hprint, IntPtr.Zero);
                Int32 needSize = PrinterClass.DocumentProperties(IntPtr.Zero, hprint, thisprintername, IntPtr.Zero, IntPtr.Zero, 0);
                if (needSize > 0)
                {
                    hDevMode = Marshal.AllocHGlobal(needSize);
                    if (PrinterClass.DocumentProperties(IntPtr.Zero, hprint, thisprintername, hDevMode, IntPtr.Zero, coderesult) == 1)
                    {
                        result = new byte[needSize];
                        Marshal.Copy(hDevMode, result, 0, result.Length);
                    }
                    Marshal.FreeHGlobal(hDevMode);
                }
                PrinterClass.ClosePrinter(hprint);
                return result;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Writes saved DEVMODE bytes back as the printer's per-user default settings through level
        /// 9 of SetPrinter. It returns without change unless the name and data are present, the
        /// data length equals the driver's current DEVMODE size, and dmPrintQuality in the saved
        /// data equals the current value; these checks stop bytes from a different driver layout or
        /// resolution from being applied. All errors are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setPrinterDriverInfo(string thisprintername, byte[] driverdata)
        {
            try
            {
                if (String.IsNullOrEmpty(thisprintername) || driverdata == null || driverdata.Length == 0)
                {
                    return;
                }
                byte[] oldDriverdata = GetPrinterDriverData(thisprintername);
                if (oldDriverdata == null || driverdata.Length != oldDriverdata.Length)
                {
                    return;
                }
                // ByteToStructure maps the leading bytes onto the public DEVMODE fields so the
                // resolution fields of the saved and current data can be compared.
                PrinterClass.DEVMODE newdevmode = ByteToStructure<PrinterClass.DEVMODE>(driverdata);
                PrinterClass.DEVMODE olddevmode = ByteToStructure<PrinterClass.DEVMODE>(oldDriverdata);
                if (newdevmode.dmPrintQuality != olddevmode.dmPrintQuality)
                {
                    return;
                }
                int ret, temp;
                IntPtr hPrint=new IntPtr(0);
                IntPtr hDevMode=new IntPtr(0);
                PrinterClass.OpenPrinter(thisprintername, out hPrint, IntPtr.Zero);
                Int32 needSize = PrinterClass.DocumentProperties(IntPtr.Zero, hPrint, thisprintername, IntPtr.Zero, IntPtr.Zero, 0);
                // The size is checked again on this newly opened handle before any bytes are
                // copied, and a mismatch closes the handle and returns.
                if (needSize != driverdata.Length)
                {
                    Marshal.FreeHGlobal(hDevMode);
                    PrinterClass.ClosePrinter(hPrint);
                    return;
                }
                hDevMode=Marshal.AllocHGlobal(needSize);
                Marshal.Copy(driverdata, 0, hDevMode, driverdata.Length);

                // The first GetPrinter call, with no buffer, only reports in temp how many bytes
                // level 9 needs; a value of zero skips the update entirely.
                PrinterClass.GetPrinter(hPrint, 9, IntPtr.Zero, 0, out temp);
                if (temp != 0)
                {
                    // The level-9 buffer is allocated 100 bytes larger than the size GetPrinter
                    // reported.
                    IntPtr pTemp = Marshal.AllocCoTaskMem(temp + 100);
                    if (PrinterClass.GetPrinter(hPrint, 9, pTemp, temp, out ret))
                    {
                        PrinterClass.PRINTER_INFO_9 infoptr = (PrinterClass.PRINTER_INFO_9)Marshal.PtrToStructure(pTemp, typeof(PrinterClass.PRINTER_INFO_9));
                        // The record's DEVMODE pointer is redirected to the copied bytes, written
                        // back into the buffer, and then passed to SetPrinter with command 0.
                        infoptr.pDevMode = hDevMode;
                        Marshal.StructureToPtr(infoptr, pTemp, true);
                        if (!PrinterClass.SetPrinter(hPrint, 9, pTemp, 0))
                        {
                            Marshal.FreeHGlobal(hDevMode);
                            PrinterClass.ClosePrinter(hPrint);
                            return;
                        }
                    }
                }
                Marshal.FreeHGlobal(hDevMode);
                PrinterClass.ClosePrinter(hPrint);
            }catch {}
        }

        /// <summary>
        /// Picks the entry in printerdriverlist that should stand in for a saved PrinterInfo. An
        /// exact name match wins and, when needsetPrinterDriverInfo is true and saved driver data
        /// exists, also restores that data to the printer. Otherwise the first entry sharing the
        /// saved name's first token is chosen, then the first with the same dpi, then the first
        /// whose status contains either status text, and finally entry 0. In these fallback cases a
        /// message naming both printers is shown unless CMDprint is set, and the result is never
        /// -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int MatchPrinterIndex(List<PrinterDriverINFO> printerdriverlist, PrinterInfo currentprinterinfo, bool needsetPrinterDriverInfo)
        {
            int printdriver_index = -1;
            bool printername_waschoosed = false;
            bool printerbrands_waschoosed = false;
            bool dpi_waschoosed = false;
            bool status_waschoosed = false;
            if (!String.IsNullOrEmpty(currentprinterinfo.printername))
            {
                for (int m = 0; m < printerdriverlist.Count; m++)
                {
                    if (String.Compare(printerdriverlist[m].printername, currentprinterinfo.printername) == 0)
                    {
                        printdriver_index = m;
                        printername_waschoosed = true;
                        if (needsetPrinterDriverInfo && currentprinterinfo.printerdrvdata!=null)
                        {
                            setPrinterDriverInfo(currentprinterinfo.printername, currentprinterinfo.printerdrvdata);
                        }
                        break;
                    }
                }
            }
            if (!printername_waschoosed)
            {
                for (int m = 0; m < printerdriverlist.Count; m++)
                {
                    // Names are split by one separator string and only the first non-empty token
                    // is compared, so two names with the same first token match even when the rest
                    // differs.
                    string[] printernknames = currentprinterinfo.printername.Split(new string[] { LocalizedText.StringTable.Get(5626) }, StringSplitOptions.RemoveEmptyEntries);
                    string[] fprinternknames = printerdriverlist[m].printername.Split(new string[] { LocalizedText.StringTable.Get(5626) }, StringSplitOptions.RemoveEmptyEntries);
                    if (printernknames.Length > 0 && fprinternknames.Length > 0 && String.Compare(printernknames[0], fprinternknames[0]) == 0)
                    {
                        printdriver_index = m;
                        printerbrands_waschoosed = true;
                        break;
                    }
                }
                if (!printerbrands_waschoosed)
                {
                    for (int m = 0; m < printerdriverlist.Count; m++)
                    {
                        // Only the dpi value is compared here, so the first printer with the same
                        // resolution is taken whatever its name or status.
                        if (printerdriverlist[m].printerdpi == currentprinterinfo.printerdpi)
                        {
                            printdriver_index = m;
                            dpi_waschoosed = true;
                            break;
                        }
                    }
                    if (!dpi_waschoosed)
                    {
                        for (int m = 0; m < printerdriverlist.Count; m++)
                        {
                            // A status counts when it contains either of the two texts that
                            // GetPrinterDriverInfo assigns, for either language, to printers
                            // without bit 1024.
                            if (printerdriverlist[m].printerstatus.IndexOf(LocalizedText.StringTable.Get(117376)) != -1 || printerdriverlist[m].printerstatus.IndexOf(LocalizedText.StringTable.Get(117360)) != -1)
                            {
                                printdriver_index = m;
                                status_waschoosed = true;
                                break;
                            }
                        }
                        if (!status_waschoosed)
                        {
                            printdriver_index = 0;
                        }
                    }
                }
                // When CMDprint is set, the fallback choice is made silently without a dialog.
                if (!CMDprint)
                {
                    // The message text comes in three variants, chosen by the language prefix of
                    // LannoVelLanguage, and each names the saved printer and the substitute.
                    if (LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)))
                    {
                        System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(117718) + currentprinterinfo.printername + LocalizedText.StringTable.Get(117738) + printerdriverlist[printdriver_index].printername + LocalizedText.StringTable.Get(117760), LocalizedText.StringTable.Get(117772), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                    else if (LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
                    {
                        System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(117790) + currentprinterinfo.printername + LocalizedText.StringTable.Get(117810) + printerdriverlist[printdriver_index].printername + LocalizedText.StringTable.Get(117760), LocalizedText.StringTable.Get(117832), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(117850) + currentprinterinfo.printername + LocalizedText.StringTable.Get(117892) + printerdriverlist[printdriver_index].printername + LocalizedText.StringTable.Get(6242), LocalizedText.StringTable.Get(117964), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
            }
            return printdriver_index;
        }
        /// <summary>
        /// Chooses a printer from printerdriverlist when no saved printer is given. Each pass takes
        /// the first entry that passes its test. If printerBrands is set, the first pass wants a
        /// brand match with the status text for the current language and the second a brand match
        /// alone. Next come a 203 or 300 dpi printer with that status, then one without it, then
        /// the first printer whose name lacks a fixed text, and finally entry 0, so the result is
        /// never -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int MatchNewPrinterIndex(List<CommonClass.PrinterDriverINFO> printerdriverlist)
        {
            int printdriver_index = -1;
            bool printerbrands_waschoosed = false;
            if (!String.IsNullOrEmpty(printerBrands))
            {
                for (int m = 0; m < printerdriverlist.Count; m++)
                {
                    string[] printernknames = printerdriverlist[m].printername.Split(new string[] { LocalizedText.StringTable.Get(5626) }, StringSplitOptions.RemoveEmptyEntries);
                    // printerBrands holds several names split by a second separator, and a printer
                    // matches when its name's first token equals any of them.
                    string[] fprinternknames = printerBrands.Split(new string[] { LocalizedText.StringTable.Get(6168) }, StringSplitOptions.RemoveEmptyEntries);
                    if (printernknames.Length > 0 && fprinternknames.Length > 0)
                    {
                        for (int n = 0; n < fprinternknames.Length; n++)
                        {
                            if (String.Compare(printernknames[0], fprinternknames[n]) == 0)
                            {
                                // In this first pass a brand match is accepted only if the status
                                // contains the text chosen for the current language.
                                if (printerdriverlist[m].printerstatus.IndexOf(LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(117376) : LocalizedText.StringTable.Get(117360)) != -1)
                                {
                                    printdriver_index = m;
                                    printerbrands_waschoosed = true;
                                    break;
                                }
                            }
                        }
                        // The flag is checked after the inner loop because its break only leaves
                        // the brand loop, not the printer loop.
                        if (printerbrands_waschoosed)
                        {
                            break;
                        }
                    }
                }
                if (!printerbrands_waschoosed)
                {
                    // This second pass repeats the brand match without the status test, so a brand
                    // printer in any state is preferred over the dpi rules.
                    for (int m = 0; m < printerdriverlist.Count; m++)
                    {
                        string[] printernknames = printerdriverlist[m].printername.Split(new string[] { LocalizedText.StringTable.Get(5626) }, StringSplitOptions.RemoveEmptyEntries);
                        string[] fprinternknames = printerBrands.Split(new string[] { LocalizedText.StringTable.Get(6168) }, StringSplitOptions.RemoveEmptyEntries);
                        if (printernknames.Length > 0 && fprinternknames.Length > 0)
                        {
                            for (int n = 0; n < fprinternknames.Length; n++)
                            {
                                if (String.Compare(printernknames[0], fprinternknames[n]) == 0)
                                {
                                    printdriver_index = m;
                                    printerbrands_waschoosed = true;
                                    break;
                                }
                            }
                            if (printerbrands_waschoosed)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            if (!printerbrands_waschoosed)
            {
                for (int m = 0; m < printerdriverlist.Count; m++)
                {
                    // Only 203 and 300 dpi printers qualify in the next two passes, first those
                    // with the current language's status text and then any of them.
                    if (printerdriverlist[m].printerdpi == 203 || printerdriverlist[m].printerdpi == 300)
                    {
                        if (printerdriverlist[m].printerstatus.IndexOf(LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(117376) : LocalizedText.StringTable.Get(117360)) != -1)
                        {
                            printdriver_index = m;
                            printerbrands_waschoosed = true;
                            break;
                        }
                    }
                }
                if (!printerbrands_waschoosed)
                {
                    for (int m = 0; m < printerdriverlist.Count; m++)
                    {
                        if (printerdriverlist[m].printerdpi == 203 || printerdriverlist[m].printerdpi == 300)
                        {
                            printdriver_index = m;
                            printerbrands_waschoosed = true;
                            break;
                        }
                    }
                    if (!printerbrands_waschoosed)
                    {
                        for (int m = 0; m < printerdriverlist.Count; m++)
                        {
                            // As a last test, the first printer whose name does not contain a
                            // fixed text is taken; if none qualifies, entry 0 is returned.
                            if (printerdriverlist[m].printername.IndexOf(LocalizedText.StringTable.Get(118030)) == -1)
                            {
                                printdriver_index = m;
                                printerbrands_waschoosed = true;
                                break;
                            }
                        }
                        if (!printerbrands_waschoosed)
                        {
                            printdriver_index = 0;
                        }
                    }
                }
            }
            return printdriver_index;
        }
    }
}
