/*
 * Sends commands to a networked printer over a reverse channel. The form opens a local
 * TcpListener, tells the printer that listener's port and local address, sends the command, then
 * accepts the printer's connection back and reads its reply. ExchangeRawCommand reads in a
 * blocking loop. ExchangeCommandWithTimeout bounds each stage by a timeout and collects bytes
 * through ReceiveCallback, using the shared receivedBytes and receiveDone fields. Both resolve
 * driverName and listenPort once and reuse them while driverName stays non-empty. The other
 * handlers send an RFID setup command, confirm and start a run, draw the calibration scan held in
 * calibrationSteps (sometimes sending an end-position adjustment), and toggle controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace LannoVel
{
	public partial class RFIDCalibrationForm : Form
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		string ExchangeRawCommand(string HostIP,string printcmd)
		{
			// Holds the return value: the decoded reply, "" when nothing arrived, or an exception
			// message.
			string listrecebyte="";
			try{
				string err="";
				// The address lookup and port scan run only while driverName is empty; after that,
				// calls reuse the same address and the listenPort left by the previous call
				// without checking it again.
				if(string.IsNullOrEmpty(driverName)){
					driverName=CommonClass.getHostIPaddress(HostIP);
					if(string.IsNullOrEmpty(driverName)){
						if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan))
							err="コンピュータの内部IPアドレスを取得できません。指定プリンタIPは、"+HostIP;
						else if(CommonClass.LannoVelLanguage.StartsWith(Language.English))
							err="No internet IP address."+HostIP;
						MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?err:"コンピュータの内部IPアドレスを取得できません。指定プリンタIPは、"+HostIP,
						                LanguageUI.ErrorMsg_CaptionInfo,MessageBoxButtons.OK,MessageBoxIcon.Error);
						// null, not "", tells the caller that no local address was found, so
						// callers must tell the two apart.
						return null;
					}
					// Scans upward from the current listenPort to the first port that
					// isPortOccuped reports free; e.g. if 5000 is busy and 5001 is free, the
					// listener uses 5001.
					while (CommonClass.isPortOccuped(listenPort)) {
						listenPort++;
						if (listenPort > 65535) {
							// Clearing driverName makes the next call repeat both the address
							// lookup and the port scan.
							driverName = "";
							string error="";
							if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
								error="空いているポートが取得できません"+basePort;
							}
							else if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
								error="empty ports"+basePort;
							}
							MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?error:"空いているポートが取得できません"+basePort
							                ,LanguageUI.ErrorMsg_CaptionInfo,MessageBoxButtons.OK,MessageBoxIcon.Error);
							return null;
						}
					}
				}
				// IPAddress.Parse throws if driverName is not a literal IP address, and the outer
				// catch returns that message.
				TcpListener myList = new TcpListener(IPAddress.Parse(driverName), listenPort);
				// The listener starts before anything is sent, so the printer's connect-back
				// cannot arrive before the socket is listening.
				myList.Start();
				
				// The frame carries listenPort and driverName separated by "|", telling the
				// printer where to connect back; it goes out before printcmd.
				string serverInfo="{"+CommonClass.SND_NET_SERVERINFO_START+listenPort+"|"+driverName+CommonClass.SND_NET_SERVERINFO_END;
				
				PrinterClass.SendBytestoPrinterByNet(HostIP,CommonClass.softwareencoding.GetBytes(serverInfo));
				PrinterClass.SendBytestoPrinterByNet(HostIP,CommonClass.softwareencoding.GetBytes(printcmd));
				
				// Blocks until the printer connects, with no timeout here, unlike
				// ExchangeCommandWithTimeout.
				Socket s = myList.AcceptSocket();
				List<byte> receivedData = new List<byte>();
				byte[] byteswg= new byte[1024];
				int readCount=0;
				try{
					// Receive returns 0 when the printer closes the connection, which also ends
					// the loop.
					while ((readCount = s.Receive(byteswg)) > 0)
					{
						for(int i=0;i<readCount;i++)
							receivedData.Add(byteswg[i]);
						// A read shorter than the 1024-byte buffer may end the reply, and a full
						// read always continues. General-set commands also need the last byte to
						// be '$' and save-to-RFID commands '@'. Any other command stops at the
						// first short read. E.g. 300 bytes ending in '$' for a general-set command
						// stop the loop; 300 bytes ending otherwise keep it reading.
						if(readCount<byteswg.Length){
							//$,@
							if(printcmd.IndexOf(Caption.TemplateMaker_GeneralSet_End)!=-1){
								if(byteswg[readCount-1]=='$')
									break;
							}
							else if(printcmd.IndexOf(Caption.Print_SaveToRFID)!=-1){
								if(byteswg[readCount-1]=='@')
									break;
							}
							else{
								break;
							}
						}
					};
				}
				catch{
				}
				// A receive error is swallowed by the empty catch, so bytes gathered before it are
				// still decoded and returned.
				if(receivedData.Count>0){
					// ASCII decoding turns any byte above 127 into '?'.
					listrecebyte=Encoding.ASCII.GetString(receivedData.ToArray(),0,receivedData.Count);
				}
				// Closing the accepted socket and stopping the listener frees listenPort, which
				// the next call reuses.
				s.Close();
				myList.Stop();
			}
			catch(Exception ex){
				// Exception text comes back in the same string as a printer reply.
				listrecebyte=ex.Message;
			}
			return listrecebyte;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		string ExchangeCommandWithTimeout(string HostIP,string printcmd,int timeout)
		{
			string listrecebyte="";
			// Declared outside the try so the catch can stop the listener.
			TcpListener myList=null;
			try{
				string err="";
				if(string.IsNullOrEmpty(driverName)){
					driverName=CommonClass.getHostIPaddress(HostIP);
					if(string.IsNullOrEmpty(driverName)){
						if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan))
							err="コンピュータの内部IPアドレスを取得できません。指定プリンタIPは、"+HostIP;
						else if(CommonClass.LannoVelLanguage.StartsWith(Language.English))
							err="No internet IP address."+HostIP;
						MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?err:"コンピュータの内部IPアドレスを取得できません。指定プリンタIPは、"+HostIP,
						                LanguageUI.ErrorMsg_CaptionInfo,MessageBoxButtons.OK,MessageBoxIcon.Error);
						return null;
					}
					while (CommonClass.isPortOccuped(listenPort)) {
						listenPort++;
						if (listenPort > 65535) {
							driverName = "";
							string error="";
							if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
								error="空いているポートが取得できません"+basePort;
							}
							else if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
								error="empty ports"+basePort;
							}
							MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?error:"空いているポートが取得できません"+basePort
							                ,LanguageUI.ErrorMsg_CaptionInfo,MessageBoxButtons.OK,MessageBoxIcon.Error);
							return null;
						}
					}
				}
				// netClient's send takes the timeout and reports success as a bool, which the
				// checks below rely on.
				ZMNetClass netClient=new ZMNetClass();
				myList = new TcpListener(IPAddress.Parse(driverName), listenPort);
				myList.Start();
				
				string serverInfo="{"+CommonClass.SND_NET_SERVERINFO_START+listenPort+"|"+driverName+CommonClass.SND_NET_SERVERINFO_END;
				// timeout bounds each send, and a failed send stops the listener and returns "".
				if(!netClient.SendBytestoPrinterByNet(HostIP,CommonClass.softwareencoding.GetBytes(serverInfo),timeout)){
					myList.Stop();
					return "";
				}
				if(!netClient.SendBytestoPrinterByNet(HostIP,CommonClass.softwareencoding.GetBytes(printcmd),timeout)){
					myList.Stop();
					return "";
				}
				
				// The printer has timeout milliseconds to connect back; else the listener stops and
				// "" is returned.
				if(!myList.Server.Poll(timeout*1000,SelectMode.SelectRead)){
					myList.Stop();
					return "";
				}
				Socket s = myList.AcceptSocket();
				// receivedBytes and receiveDone are form-level state shared with ReceiveCallback.
				// Clearing and resetting them before BeginReceive keeps data or a signal from an
				// earlier exchange out of this reply.
				receivedBytes.Clear();
				receiveDone.Reset();
				s.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), s);
				// WaitOne returns when the timeout runs out even without a signal, and its result
				// is ignored, so whatever ReceiveCallback collected by then is used.
				receiveDone.WaitOne(timeout,false);
				if(receivedBytes.Count>0){
					// Decoded as UTF-8, whereas ExchangeRawCommand uses ASCII.
					string response=Encoding.UTF8.GetString(receivedBytes.ToArray());
					if(!string.IsNullOrEmpty(response)){
						listrecebyte=response;
					}
				}
				s.Close();
				myList.Stop();
			}
			catch(Exception ex){
				// Stops the listener on error so its port is released.
				if(myList!=null)
					myList.Stop();
				listrecebyte=ex.Message;
			}
			return listrecebyte;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void OnPrintClick(object sender, EventArgs e)
		{
			string message="";
			if(usbPrinters.Count==0 && driverPrinters.Count==0){
				if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
					message="プリンターが見つかられません";
				}
				else if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
					message="No RFID Printer";
				}
				MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)?message:"プリンターが見つかられません",
				                Caption.Print_RFIDPrinterError,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// Nothing is sent unless CheckPrinterStatus succeeds.
			if(!CheckPrinterStatus())
			    return;
			// Encoded with Encoding.Default (the system code page), unlike the network exchanges,
			// which use softwareencoding.
			byte[] byteContent=System.Text.Encoding.Default.GetBytes(Caption.TemplateMaker_RFIDSetD7dDefault);
			bool printresult=false;
			// USB takes priority when usbPrinterName is set, and the network is used only
			// otherwise. If neither is set, printresult stays false and the error box is shown.
			if (!string.IsNullOrEmpty(usbPrinterName))
			{
				string printdriver="";
				// connectionMode picks which combo box's SelectedIndex chooses the USB device; any
				// other mode returns without a message.
				if(connectionMode==0){//0USB 1Net
					printdriver=usbPrinters[baudComboBox.SelectedIndex].printerdevpath;
				}
				else if(connectionMode==1){
					printdriver=usbPrinters[backupPrinterCombo.SelectedIndex].printerdevpath;
				}
				else
				    return;
				printresult=PrinterClass.SendBytestoPrinterNoDriver
					(printdriver,byteContent,false);
			}
			else if(!string.IsNullOrEmpty(networkAddress)){
				printresult=PrinterClass.SendBytestoPrinterByNet(networkAddress,byteContent);
			}
			if(printresult){
				// Clearing adjustmentApplied lets RenderScanBitmap send another end-position
				// adjustment on its next render.
				adjustmentApplied=false;
			}
			else{
				if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
					message="RFIDプリンターはアクセス拒否されました。管理者権限で実行されているかチェックしてください";
				}
				else if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
					message="rfid printerccess denied. Please check it has included in backup and restore list on server setting";
				}
				MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?message:"RFIDプリンターはアクセス拒否されました。管理者権限で実行されているかチェックしてください",
				                LanguageUI.ErrorMsg_CaptionInfo,MessageBoxButtons.OK,MessageBoxIcon.Error);
				
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void OnResetClick(object sender, EventArgs e)
		{
			string message="";
			if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
				message="";
			}
			else if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
				message="";
			}
			if(MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?message:"RFIDラベルPrimeX全长调整会持续8分钟以上，请再次确认！",
			                   Caption.Print_GADynamicMenu_RFIDView,MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.Yes){
				// Runs only after a Yes answer, and ReadRfidAndPrint runs only if
				// LoadPrinterAndRfidState succeeds.
				if(!LoadPrinterAndRfidState())
					return;
				ReadRfidAndPrint();
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		Bitmap RenderScanBitmap(Bitmap bmpFixThresholds,ref int alertcount,ref int maxlengthw,ref int currlengthw,int minheightmarker)
		{
			string message="";
			// Each entry of calibrationSteps except the last is one horizontal band, drawn
			// bottom-up; the last entry holds the end-position marker.
			Bitmap bmpSimplified = new Bitmap(bmpFixThresholds.Width, bmpFixThresholds.Height);
			int iMaxIndex = calibrationSteps.Length - 1;
			// E.g. a 400-pixel image with 201 entries gives iMaxIndex 200 and rows 2 pixels high.
			float fRowHeight = 1f * bmpFixThresholds.Height / iMaxIndex;
			Graphics graphics = Graphics.FromImage(bmpSimplified);
			graphics.Clear(Color.White);
			// alertcount ends as the number of non-zero runs, maxlengthw as the longest run, and
			// currlengthw as the length of the run still open at the end.
			alertcount = 0;
			maxlengthw = 0;
			currlengthw=0;
			bool bFoundSomething=false;
			System.Data.DataTable dtsequence=new System.Data.DataTable();
			dtsequence.Columns.Add("start");
			dtsequence.Columns.Add("count");
			for(int loop=0;loop<iMaxIndex;loop++){
				// int.Parse throws on a non-numeric entry, and values outside 0..255 count as 0, a
				// gap.
				int iPercentUsage = int.Parse(calibrationSteps[loop]);
				if (iPercentUsage < 0) iPercentUsage = 0;
				if (iPercentUsage > 255) iPercentUsage = 0;
				// A 0 closes the current run. The run is recorded only if it is longer than 3 and
				// its last non-zero value was above 1, since a 1 resets bFoundSomething. E.g.
				// values 5,5,5,5 at indexes 10–13 followed by 0 record start 10, count 4.
				if (iPercentUsage == 0) {
					if(currlengthw>0)
						alertcount++;
					if(bFoundSomething && currlengthw>3){
						int lStart=loop-currlengthw;
						dtsequence.Rows.Add(lStart,currlengthw);
					}
					currlengthw = 0;
					// The y offset (iMaxIndex-1-loop)*fRowHeight puts index 0 at the bottom of the
					// image.
					graphics.FillRectangle(new SolidBrush(Color.White), 0, (float)((iMaxIndex - 1 - loop) * fRowHeight), bmpSimplified.Width, fRowHeight);
				} else if (iPercentUsage == 1) {	// Marked
					bFoundSomething=false;
					currlengthw++;
					if(maxlengthw<currlengthw)
						maxlengthw=currlengthw;
					graphics.FillRectangle(new SolidBrush(Color.Blue), 0, (float)((iMaxIndex - 1 - loop) * fRowHeight), bmpSimplified.Width, fRowHeight);
				} else {
					bFoundSomething=true;
					currlengthw++;
					if(maxlengthw<currlengthw)
						maxlengthw=currlengthw;
					// Higher values lower red and green, so 255 draws pure blue and 2 nearly
					// white.
					graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 255 - iPercentUsage, 255 - iPercentUsage, 255)), 0, (float)((iMaxIndex - 1 - loop) * fRowHeight), bmpSimplified.Width, fRowHeight);				// Background gradient
				}
				// The last row closes any open run; its start is loop+1-currlengthw because the
				// current row belongs to the run.
				if(loop==iMaxIndex-1)
				{
					if(iPercentUsage>0)
						alertcount++;
					
					if(bFoundSomething && currlengthw>3){
						int lStart=(loop+1)-currlengthw;
						dtsequence.Rows.Add(lStart,currlengthw);
					}
				}
			}
			// The last entry is split on OBC_INFO_END, OBC_INFO_START is stripped, and the rest is
			// parsed as the end position str5. str4[1] keeps the tail so the entry can be
			// rewritten later.
			string str3=calibrationSteps[calibrationSteps.Length-1];
			if(str3.IndexOf(CommonClass.OBC_INFO_END)!=-1){
				string[] str4=str3.Split(new String[]{CommonClass.OBC_INFO_END}, StringSplitOptions.None);
				str3=str4[0].Replace(CommonClass.OBC_INFO_START,"");
				int str5=int.Parse(str3);
				graphics.FillRectangle(new SolidBrush(Color.Red), 0, (float)((iMaxIndex - str5) * fRowHeight), bmpSimplified.Width, fRowHeight);
				copiesTextBox.Text=str5.ToString(); 
				if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
					message="Max length : ";
				}
				else if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
					message="Maker(tick) : ";
				}
				statusLabel.Text=(CommonClass.LannoVelLanguage.StartsWith(Language.English)?message:"読取ヘッドの終了位置（tick） : ")+str5.ToString()+CommonClass.TickHeadInfo;
				// Auto-adjustment needs expectedLength below 40, str5 above half of it by integer
				// division (e.g. 25 gives 12, so str5 must be at least 13), and no adjustment
				// since the last successful print.
				if(expectedLength<40 && str5>(expectedLength/2) && !adjustmentApplied) {
					if(dtsequence.Rows.Count==0){
						if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
							message="Can't find cover band, Please make sure the inner ring is white.";
						}
						else if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
							message="カバーバンドは見つかりません。外側の緑の部分は黒で、内側の部分は白な事を確認してください";
						}
						MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?message:"カバーバンドは見つかりません。外側の緑の部分は黒で、内側の部分は白な事を確認してください",
						                Caption.Print_GADynamicMenu_RFIDView,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}
					else if(dtsequence.Rows.Count==1){
						if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
							message="Find only one marker band. please place JD-R64 printer on a flat surface. For more reliable results; can also be raised on textbooks"
								+"! To improve recognition, it is best to place something behind the printer(A4 sheet of paper).";
						}
						else if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
							message="マーカーは2個しか見つかりません。ＪＤ－Ｒ６４のプリンターを平らな面に置いて行い。置き台に置いて行うと、より確実な結果につながる。"
								+"認識を向上させるために、プリンター台の背後に何かを置くといい(A４コピー用紙)";
						}
						MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?message:"マーカーは2個しか見つかりません。ＪＤ－Ｒ６４のプリンターを平らな面に置いて行い。置き台に置いて行うと、より確実な結果につながる。認識を向上させるために、プリンター台の背後に何かを置くといい(A４コピー用紙)",
						                Caption.Print_GADynamicMenu_RFIDView,MessageBoxButtons.OK,MessageBoxIcon.Warning);
					}
					else if(dtsequence.Rows.Count>1 && labelScale > 2.3f){
						int nfirst=Convert.ToInt32(dtsequence.Rows[0][0]);
						int ncount=Convert.ToInt32(dtsequence.Rows[0][1]);
						// The target is the middle of the first recorded run (lowest index); e.g.
						// start 10, count 5 gives 12.
						int nAdjustHeight=nfirst+(ncount/2);
						// Adjusts only when the end position is more than 2 above the target: str5
						// 15 with target 12 adjusts, 14 does not.
						if(str5-nAdjustHeight>2){
							string adjustCommand=CommonClass.StartAbScan+CommonClass.ChangeAB_WaveformEnd+nAdjustHeight.ToString(CommonClass.EricFormat)+CommonClass.WriteFNC;
							byte[] sendByteArray = System.Text.Encoding.Default.GetBytes(adjustCommand);
							// The device path is chosen as in OnPrintClick; any other
							// connectionMode leaves it "".
							string devicePath="";
							if(connectionMode==0){
								devicePath=usbPrinters[baudComboBox.SelectedIndex].printerdevpath;
							}
							else if(connectionMode==1){
								devicePath=usbPrinters[backupPrinterCombo.SelectedIndex].printerdevpath;
							}
							if(PrinterClass.SendBytestoPrinterNoDriver(devicePath,sendByteArray,false))
							{
								// recordv keeps the old position so its red row can be painted
								// over in blue.
								int recordv=str5;
								if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
									message=""+str5.ToString()+"-"+nAdjustHeight.ToString()+" revise";
								}
								else if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
									message=""+str5.ToString()+""+nAdjustHeight.ToString()+"にRFIDの終了位置を調整しました。";
								}
								MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(Language.English)?message:""+str5.ToString()+""+nAdjustHeight.ToString()+"にRFIDの終了位置を調整しました。",
				                Caption.Print_GADynamicMenu_RFIDView,MessageBoxButtons.OK,MessageBoxIcon.Information);
								str5=nAdjustHeight;
								graphics.FillRectangle(new SolidBrush(Color.Blue), 0, (float)((iMaxIndex - recordv) * fRowHeight), bmpSimplified.Width, fRowHeight);
								graphics.FillRectangle(new SolidBrush(Color.Red), 0, (float)((iMaxIndex - str5) * fRowHeight), bmpSimplified.Width, fRowHeight);
								copiesTextBox.Text=str5.ToString();
								
								if(CommonClass.LannoVelLanguage.StartsWith(Language.English)){
									message="Max length : ";
								}
								else if(CommonClass.LannoVelLanguage.StartsWith(Language.Japan)){
									message="Maker(tick) : ";
								}
								statusLabel.Text=(CommonClass.LannoVelLanguage.StartsWith(Language.English)?message:"読取ヘッドの終了位置（tick） : ")+str5.ToString()+CommonClass.TickHeadInfo;
							    // Writes the new position back into the last entry, keeping
							    // str4[1], so later renders read the adjusted value.
							    // adjustmentApplied then blocks another adjustment until the next
							    // successful print.
							    calibrationSteps[calibrationSteps.Length-1]=CommonClass.OBC_INFO_START+str5.ToString(CommonClass.CompareNormalizeInt)+CommonClass.OBC_INFO_END+str4[1];
							    adjustmentApplied=true;
							}
						}
					}
				}
			}
			// A positive minheightmarker draws a pink row and overwrites copiesTextBox, replacing
			// the str5 value.
			if(minheightmarker>0){
				graphics.FillRectangle(new SolidBrush(Color.Pink), 0, (float)((iMaxIndex - minheightmarker) * fRowHeight), bmpSimplified.Width, fRowHeight);
				copiesTextBox.Text=minheightmarker.ToString();
			}
		    // Only the Graphics is disposed here; the caller owns the returned bitmap.
		    graphics.Dispose();
		    return bmpSimplified;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateControlsEnabled(object sender,EventArgs e){
			// Reloads the printer and RFID state on each call, and all five controls follow its
			// result together.
			if(!LoadPrinterAndRfidState()){
				calibrateButton2.Enabled=false;
				applyButton.Enabled=false;
				resetButton.Enabled=false;
				connectButton.Enabled=false;
				actionsGroup.Enabled=false;
			}
			else{
			    calibrateButton2.Enabled=true;
				applyButton.Enabled=true;
				resetButton.Enabled=true;
				connectButton.Enabled=true;
				actionsGroup.Enabled=true;
			}
		}
	}
}
