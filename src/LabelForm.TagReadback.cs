/*
 * Reads an RFID tag result back from the label printer and stores it in SharedData, using one of
 * two paths chosen by the PeelOnly and CutOnly flags. The PeelOnly path calls a driverless read in
 * PrinterClass. The CutOnly path opens a local TCP listener and sends the printer two text
 * commands. It then collects the printer's reply through the OnReceive callback, which shares
 * receiveBuffer, receivedBytes and receiveDoneEvent with it. The remaining helpers produce a
 * random number, pause after printing, append log lines, pack a bitmap into 1-bit raster rows and
 * convert strings to and from hex.
 */
using System;
using System.Runtime.CompilerServices;
namespace LannoVel {
    public unsafe partial class LabelForm : System.Windows.Forms.Form, mainForm.IMergeToolStrip {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadPrinterResponse() {
            // PeelOnly returns from every branch, so the CutOnly block runs only when PeelOnly is
            // false. When neither flag is set, SharedData keeps its previous value.
            if (PeelOnly) {
                // The device path is looked up from printermbsn only once; later calls reuse the
                // cached printerInfo.printerdevpath.
                if (String.IsNullOrEmpty(printerInfo.printerdevpath)) {
                    printerInfo.printerdevpath = FindPrinterDevPath(printerInfo.printermbsn);
                }
                String status = "";
                // rfidRawMode selects the GJB read over the UHF read, and hasNonReadId passes 3
                // instead of 2 as the fourth argument; the other arguments are the same in all
                // four calls.
                if (hasNonReadId) {
                    if (rfidRawMode) {
                        status = 
                        PrinterClass.ReadGJBDataFromPrinterNoDriver(printerInfo.printerdevpath, readIdType, 0, 3, readIdTimeout);
                        
                    } else {
                        status = 
                        PrinterClass.ReadUHFDataFromPrinterNoDriver(printerInfo.printerdevpath, readIdType, 0, 3, readIdTimeout);
                        
                    }
                } else {
                    if (rfidRawMode) {
                        status = 
                        PrinterClass.ReadGJBDataFromPrinterNoDriver(printerInfo.printerdevpath, readIdType, 0, 2, readIdTimeout);
                    } else {
                        status = 
                        PrinterClass.ReadUHFDataFromPrinterNoDriver(printerInfo.printerdevpath, readIdType, 0, 2, readIdTimeout);
                    }
                }
                if (!String.IsNullOrEmpty(status)) {
                    // A reply beginning "FF 16", or exactly equal to the spaced "FF    1    0
                    // 6" string, is stored as an empty result, the same as a null or empty reply.
                    if (status.StartsWith("FF 16")||status.Equals("FF    1    0    6")) {
                        SharedData = "";
                        return;
                    } else {
                        SharedData = status;
                        return;
                    }
                } else {
                    SharedData = "";
                    return;
                }
            }
            if (CutOnly) {
                String status = "";
                // The listener is started before any command is sent, so it is ready when the
                // printer connects back to hostIpAddress:listenPort.
                System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Parse(hostIpAddress), listenPort);
                listener.Start();
                String data = "FF 02 "+listenPort+" "+hostIpAddress+" FF";
                // A printerport containing a backslash is treated as a network address with the
                // backslashes removed; any other port sends by printer name instead. The second
                // command below uses the same routing.
                if (printerInfo.printerport.IndexOf("\\") != -1) {
                    PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace("\\", "").Trim(), CommonClass.softwareencoding.GetBytes(data));
                    
                } else {
                    PrinterClass.SendBytesToPrinter(printerInfo.printername, CommonClass.softwareencoding.GetBytes(data), "LannoVel", false);
                }
                
                // With hasNonReadId and rfidRawMode both true this builds "FF 03 <readIdType> 03
                // 0B"; with both false it builds "FF 03 <readIdType> 00".
                data = "FF 03 "+readIdType;
                if (hasNonReadId) {
                    data = "FF 03 "+readIdType+" 03";
                }
                if (rfidRawMode) {
                    data += " 0B";
                } else {
                    data += " 00";
                }
                if (printerInfo.printerport.IndexOf("\\") != -1) {
                    PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace("\\", "").Trim(), CommonClass.softwareencoding.GetBytes(data));
                    
                } else {
                    PrinterClass.SendBytesToPrinter(printerInfo.printername, CommonClass.softwareencoding.GetBytes(data), "LannoVel", false);
                }

                // Waits for the printer to connect for at most readIdTimeout. readIdTimeout also
                // applies to the receive wait below.
                IAsyncResult acceptResult = listener.BeginAcceptSocket(null, null);
                if (!acceptResult.AsyncWaitHandle.WaitOne(readIdTimeout, false)) {
                    // On an accept timeout the listener is stopped here because the normal cleanup
                    // further down is skipped by the early return.
                    listener.Stop();
                    SharedData = "";
                    return;
                }
                System.Net.Sockets.Socket socket = listener.EndAcceptSocket(acceptResult);
                // The buffer is cleared and the event reset before the receive starts, so bytes or
                // a signal left from an earlier read cannot end this wait early.
                receivedBytes.Clear();
                receiveDoneEvent.Reset();
                socket.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnReceive), socket);
                // The wait's return value is ignored; on a timeout, whatever bytes have arrived so
                // far are still decoded below.
                receiveDoneEvent.WaitOne(readIdTimeout, false);
                if (receivedBytes.Count>0) {
                    // The reply is decoded as UTF-8, unlike the outgoing commands, which use
                    // CommonClass.softwareencoding.
                    String resultDataStr = System.Text.Encoding.UTF8.GetString(receivedBytes.ToArray());
                    if (!String.IsNullOrEmpty(resultDataStr)) {
                        status = resultDataStr; 
                    }
                }
                socket.Close();
                listener.Stop();
                if (status.Equals("FF    1    0    6")||status.StartsWith("FF 16")) {
                    status = "";
                }
                SharedData = status;
            }
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void OnReceive(IAsyncResult ar) {
                try {
                    // The socket passed as the state object by BeginReceive is recovered here so
                    // that the receive can be completed and continued.
                    System.Net.Sockets.Socket state = (System.Net.Sockets.Socket)ar.AsyncState;
                    int size = state.EndReceive(ar);
                    if (size > 0) {
                        for (int i = 0; i<size; i++) {
                            receivedBytes.Add(receiveBuffer[i]);
                        }
                        // A read that fills the whole buffer may have more data waiting, so
                        // another receive is chained. A shorter read is taken as the end of the
                        // reply and releases the waiting thread.
                        if (size == receiveBuffer.Length) {
                            state.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, System.Net.Sockets.SocketFlags.None, new AsyncCallback(OnReceive), state);
                        } else {
                          receiveDoneEvent.Set();
                        }
                    } else {
                        // A zero-byte read means the peer closed the connection. An exception in
                        // the catch below also signals completion, so the waiter is not held until
                        // the timeout.
                        receiveDoneEvent.Set();
                    }
                } catch (Exception) {
                    receiveDoneEvent.Set();
                }
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private int GenerateRandomDigits(int length) {
            // Length is clamped to 1..8; eight digits reach at most 99,999,999, which still fits
            // in an int for Int32.Parse.
            if (length<1) {   
                length = 1;
            } else if (length > 8) {
                length = 8;
            }
            System.Text.StringBuilder randomParCode = new System.Text.StringBuilder();
            for (int i = 0; i<length; i++) {
                System.Random src = new System.Random(System.Guid.NewGuid().GetHashCode());
                if (i == 0) {
                    // The first digit is drawn from 1–9, so the number always has exactly length
                    // digits. For example, length 3 gives a value from 100 to 999.
                    randomParCode.Append(src.Next(1, 10));
                } else {
                    randomParCode.Append(src.Next(0, 10));
                }
            }
            return Int32.Parse(randomParCode.ToString());
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void WaitForPrintCompletion() {
            // The pause happens only when labelHeight is below 100. A zero height or zero
            // printSpeed falls back to a base of 100 ms.
            if (labelHeight<100f) {
                int waitTime = 100;
                if (labelHeight>0f&&printerInfo.printSpeed>0) {
                    // Rounded to the nearest millisecond. For example, labelHeight 50 and
                    // printSpeed 4 give 50000/101.6 = 492.1, which rounds to 492, so the call
                    // blocks for 592 ms.
                    waitTime = (int)(labelHeight*1000f/(printerInfo.printSpeed*25.4f)+0.5f);
                }
                System.Threading.AutoResetEvent myResetEvent = new System.Threading.AutoResetEvent(false);
                myResetEvent.WaitOne(waitTime+100);
            }
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void WaitWhilePumpingEvents(int delayTime) {
            System.DateTime now = System.DateTime.Now;
            // This is a busy loop that calls DoEvents until delayTime milliseconds pass, so the
            // form keeps repainting and its event handlers can run during the wait.
            while (now.AddMilliseconds(delayTime)>System.DateTime.Now) {
                System.Windows.Forms.Application.DoEvents();
            }
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean TryAppendLine(String writefilepath, String str, Boolean isRecord) {
            try {
                // The StreamWriter is opened in append mode, which creates the file if it is
                // missing, and it is disposed after each line.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(writefilepath, true)) {
                    sw.WriteLine(str);
                }
                if (isRecord) {
                    // writtenCount counts only successful writes made with isRecord set.
                    writtenCount++;
                }
                return true;
            } catch (Exception ex) {
                String errMsg = "";
                if (CommonClass.LannoVelLanguage.StartsWith("cn")) {
                    errMsg = "记录日志时出现如下错误: "+ex.Message;
                } else if (CommonClass.LannoVelLanguage.StartsWith("tw")) {
                    errMsg = "記錄日誌時出現如下錯誤: "+ex.Message;
                }
                // The text is localized only for a "tw" language setting; every other setting
                // shows "error message:" followed by the exception text.
                System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("tw")?errMsg:"error message:"+ex.Message, "LannoVel", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.ServiceNotification);
                return false;
            }
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertBitmapToBits(System.Drawing.Bitmap picbitmap, out int lintemptotalRasterBytesPerLine, out int lintemptotalRasterLine, out byte[] lbyteTemp) {
            System.Drawing.Bitmap mybitmap = picbitmap;
            int lintotalRasterBytesPerLine = 0;
            int lintotalRasterLine = 0;
            System.Drawing.Imaging.BitmapData mybitmapdata = mybitmap.LockBits(new System.Drawing.Rectangle(0, 0, mybitmap.Width, mybitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, mybitmap.PixelFormat);
            // Any pixel format other than 24bpp RGB is stepped through as 4 bytes per pixel.
            int PixelSize = 4;
            if (mybitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format24bppRgb) {
                PixelSize = 3;
            }
            lintotalRasterLine = mybitmap.Height;
            // Rows are padded up to whole bytes. For example, a width of 10 gives 10/8 = 1, and
            // the remainder 2 adds a second byte.
            lintotalRasterBytesPerLine = mybitmap.Width/8;
            if (mybitmap.Width%8>0) {
                lintotalRasterBytesPerLine = lintotalRasterBytesPerLine+1;
            }
            byte[] lbyteImage1 = new byte[lintotalRasterLine*lintotalRasterBytesPerLine];
            byte* inputPtr = (byte*)mybitmapdata.Scan0.ToPointer();
            for (int i = 0; i<mybitmapdata.Height; i++) {
                string barinary = "";
                int seek = 0;
                for (int j = 0; j<mybitmapdata.Width; j++) {       
                    // Only the pixel's first byte decides the bit: nonzero gives 1. When it is
                    // zero, a 4-byte pixel gives 1 only if its fourth byte is also zero, and a
                    // 3-byte pixel gives 0.
                    if (inputPtr[0]==0) {
                        if (PixelSize == 4) {
                            if (inputPtr[3]==0) {
                                barinary = barinary+"1";
                            } else {
                                barinary = barinary+"0";
                            }
                        } else {
                            barinary = barinary+"0";
                        }
                    } else {
                        barinary = barinary+"1";
                    }
                    // Each pixel's bit is appended most significant first, and each group of 8 is
                    // stored as one byte.
                    inputPtr = inputPtr+PixelSize;
                    if (barinary.Length == 8) {
                        lbyteImage1[i*lintotalRasterBytesPerLine+seek] = System.Convert.ToByte(barinary, 2);
                        barinary = "";
                        seek++;
                    } else if (j == mybitmapdata.Width-1) {
                        int barinaryLength = barinary.Length;
                        for (int barinaryIndex = 0; barinaryIndex<8-barinaryLength; barinaryIndex++) {
                            barinary = barinary+"1";
                        }
                        lbyteImage1[i*lintotalRasterBytesPerLine+seek] = System.Convert.ToByte(barinary, 2);
                        barinary = "";
                        seek++;
                    }
                }
                // This skips the stride padding at the end of each row so that the pointer starts
                // the next row at its first pixel.
                inputPtr = inputPtr+(mybitmapdata.Stride-mybitmapdata.Width*PixelSize);
            }
            mybitmap.UnlockBits(mybitmapdata);
            byte[] bbbb = lbyteImage1;
            lintemptotalRasterBytesPerLine = lintotalRasterBytesPerLine;
            lintemptotalRasterLine = lintotalRasterLine;
            lbyteTemp = bbbb;
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private String FormatBytesAsHex(String inputStr, String encoding, Boolean needSeparator) {
            byte[] inputCode = System.Text.Encoding.GetEncoding(encoding).GetBytes(inputStr);
            String hexStr = "";
            for (int i = 0; i<inputCode.Length; i++) {
                // The "{0:X}" format does not zero-pad, so byte 0x0A becomes "A". For example,
                // "A\n" in ASCII with a separator gives "41 A".
                hexStr = hexStr+String.Format("{0:X}", inputCode[i]);
                if (needSeparator&&i != inputCode.Length-1) {
                    hexStr = hexStr+String.Format("{0}", " ");
                }
            }
            return hexStr;
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private String GetHexString(String value, System.Text.Encoding get) {
            byte[] ascs = get.GetBytes(value);
            string hexstring = string.Empty;
            for (int i = 0; i<ascs.Length; i++) {
                // Unlike FormatBytesAsHex, X2 always writes two digits per byte and adds no
                // separators; for example, "A\n" gives "410A".
                hexstring = hexstring+ascs[i].ToString("X2");
            }
            return hexstring.ToUpper();
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        private String DecodePercentHex(String value, System.Text.Encoding get) {
            // Empty pieces are dropped, so "%41%42" splits into "41" and "42", which decode to
            // "AB" in ASCII. A piece that is not valid hex makes Convert.ToByte throw.
            string[] endata = value.Split(new char[]{'%'}, System.StringSplitOptions.RemoveEmptyEntries);
            byte[] rtdata = new byte[endata.Length];
            for (int i = 0; i<endata.Length; i++) {
                rtdata[i] = System.Convert.ToByte(endata[i], 16);
            }
            return get.GetString(rtdata);
        }
    }
}
