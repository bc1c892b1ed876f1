/*
 * Manages the label documents of the main MDI window: it builds label child windows from the saved
 * layout values, opens and prints label files, passes child-window events on to toolbar buttons
 * and status text, and saves state when the window closes. CreatNewlabel is the central method:
 * new labels, the open dialog and recent-file entries all lead to it, and it connects each child's
 * events to this form's handlers. The saved* fields are shared state: the setup dialog fills them,
 * new children copy them, and MainFormClosed writes them to Settings. On close, print counters and
 * the recent-file list go to the registry, or to files under ProgramDataPath if the registry step
 * fails, and then the process exits.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using LannoVel.Properties;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LannoVel
{
	public partial class mainForm : System.Windows.Forms.Form
	{
		#region 方法
		
		private void MainFormClosing(object sender, FormClosingEventArgs e)
		{
		}
		
		/// <summary>
		/// Runs the save-and-exit sequence only when CommonClass.CMDprint is false. The outer catch
		/// swallows any exception, so if a step outside the inner handlers throws, Environment.Exit
		/// is skipped.
		/// </summary>
		private void MainFormClosed(object sender, FormClosedEventArgs e)
		{
			this.WindowState = FormWindowState.Minimized;
			// Set first, so other code that checks isExitSoft sees the shutdown before the
			// settings and counters are written.
			CommonClass.isExitSoft = true;
			
			if (CommonClass.CMDprint==false)
			{
				try
				{
					// Copies the layout held in the saved* fields, which CreatNewlabel updates
					// after each accepted setup dialog, into user settings. Save below writes them
					// to disk.
					Settings.Default.printspeed = this.savedPrintSpeed;
					Settings.Default.printdarkness = this.savedPrintDarkness;
					
					Settings.Default.labelwidth = this.savedLabelWidth;
					Settings.Default.labelheight = this.savedLabelHeight;
					Settings.Default.labelhavegap = this.savedLabelHaveGap;
					Settings.Default.labelcolumngap = this.savedLabelColumnGap;
					Settings.Default.labelrowgap = this.savedLabelRowGap;
					Settings.Default.labelcolumnnum = this.savedLabelColumnNum;
					Settings.Default.labelrownum = this.savedLabelRowNum;
					Settings.Default.leftoffset = this.savedLeftOffset;
					Settings.Default.topoffset = this.savedTopOffset;
					Settings.Default.pageleftedges = this.savedPageLeftEdges;
					Settings.Default.pagerightedges = this.savedPageRightEdges;
					Settings.Default.pagestartlocation = this.savedPageStartLocation;
					Settings.Default.pagelabelorder = this.savedPageLabelOrder;
					Settings.Default.UsePrinterNoDriver = CommonClass.UsePrinterNoDriver;
					Settings.Default.printSleepSeconds = CommonClass.printSleepSeconds;
					
					Settings.Default.Save();
					RegistryKey rootKey = null;
					RegistryKey softWareKey = null;
					RegistryKey ledPrintKey = null;
					RegistryKey valKey = null;
					
					try
					{
						// 打开一个已经存在的注册表项，如不存在，返回null
						rootKey = Registry.CurrentUser.OpenSubKey(CommonClass.my_LSGetEn.LSGetDeString("3ibPVrfrnCM8W"), true);
						// Each key is opened with write access (true) because values are set and
						// subkeys may be created beneath it.
						softWareKey = rootKey.OpenSubKey(CommonClass.my_LSGetEn.LSGetDeString("Ln6SZuKhiHi"), true);
						ledPrintKey = softWareKey.OpenSubKey(CommonClass.my_LSGetEn.LSGetDeString("6sMdu8fwSfeS"), true);
						// 后面写入三个自定义的信息
						if (ledPrintKey == null)
						{
							ledPrintKey = softWareKey.CreateSubKey(CommonClass.my_LSGetEn.LSGetDeString("6sMdu8fwSfeS"));
						}
						//记录总共打印的标签，二维码数量
						valKey = ledPrintKey.OpenSubKey(CommonClass.my_LSGetEn.LSGetDeString("iVBkAlAurkK"), true);
						if (valKey == null)
						{
							valKey = ledPrintKey.CreateSubKey(CommonClass.my_LSGetEn.LSGetDeString("iVBkAlAurkK"));
						}
						// Counters and status are written under the key and value names that
						// SyncPrintCounts reads at the next start.
						valKey.SetValue(CommonClass.my_LSGetEn.LSGetDeString("ZHHydnuFK0I"), CommonClass.printednum_Label);
						valKey.SetValue(CommonClass.my_LSGetEn.LSGetDeString("QFnR3pdzEAW"), CommonClass.printednum_RFID);
						valKey.SetValue(CommonClass.my_LSGetEn.LSGetDeString("hsVr1ceq5Ix"), this.statusLabelInformation.Text);
					}
					catch (Exception exxx)
					{
						// Any failure opening or creating the keys lands here, including a missing
						// first or second key, where OpenSubKey returns null and the next call
						// throws. Clearing valKey sends the recent-file list to the text
						// file below instead of the registry.
						valKey = null;
						CommonClass.saveToDebugFile("保存数据报错：" + exxx.Message);
						string printednum_path = CommonClass.ProgramDataPath + CommonClass.my_LSGetEn.LSGetDeString("wl7KrH7rsR");
						try
						{
							// Fallback record, the file SyncPrintCounts reads: label count, RFID
							// count and status text joined by "%split%", UTF-8 encoded and then
							// Base64 encoded. For example, 12, 3 and "Ready" become
							// "12%split%3%split%Ready". The status text is the last field.
							byte[] data = System.Text.Encoding.UTF8.GetBytes(CommonClass.printednum_Label.ToString() + "%split%" + CommonClass.printednum_RFID.ToString() + "%split%" + this.statusLabelInformation.Text);
							// The record is stored as Base64 text rather than raw UTF-8, so the
							// file contains only ASCII characters.
							string code = Convert.ToBase64String(data);
							data = System.Text.Encoding.UTF8.GetBytes(code);
							// FileMode.Create truncates any earlier record, so the file only ever
							// holds the latest counts.
							using (FileStream fs = new FileStream(printednum_path, FileMode.Create))
							{
								fs.Write(data, 0, data.Length);
							}
						}
						catch(Exception eee)
						{
							CommonClass.saveToDebugFile("打印总量写备份文件出错，文件路径：" + printednum_path + "," + eee.Message);
						}
					}
					// A non-null valKey means every registry step succeeded, so the recent-file
					// list also goes to the registry. Otherwise it goes to a plain text file.
					if (valKey != null)
					{
						//保存最近打开的文件列表
						// The history goes where the start reads it: the history key under the
						// program's settings key (the one that holds the language), created with
						// its path when missing.
						RegistryKey filehistorykey = Registry.CurrentUser.CreateSubKey(LocalizedText.StringTable.Get(180688) + "\\" + LocalizedText.StringTable.Get(180708) + "\\" + LocalizedText.StringTable.Get(180726) + "\\" + LocalizedText.StringTable.Get(180754) + "\\" + LocalizedText.StringTable.Get(188798));
						for (int i = 0; i < CommonClass.labelfileshistorylist.Count; i++)
						{
							// Only the first 8 entries are kept, stored as values suffixed 0 to 7.
							// Existing values with higher indexes are left as they are.
							if (i < 8)
							{
								filehistorykey.SetValue(LocalizedText.StringTable.Get(188834) + i.ToString("0"), CommonClass.labelfileshistorylist[i]);
							}
						}
						// Keys are closed from the innermost to the outermost: history, counter
						// key, then its three parents.
						filehistorykey.Close();
						valKey.Close();
						ledPrintKey.Close();
						softWareKey.Close();
						rootKey.Close();
					}
					else
					{
						// Fallback history file: one path per line, at most the first 8 entries,
						// in list order. It is overwritten on each close.
						string printednum_path = CommonClass.ProgramDataPath + LocalizedText.StringTable.Get(188916);
						try
						{
							FileStream fs = new FileStream(printednum_path, FileMode.Create, FileAccess.Write);
							StreamWriter sw = new StreamWriter(fs);
							for (int i = 0; i < CommonClass.labelfileshistorylist.Count; i++)
							{
								if (i < 8)
								{
									sw.WriteLine(CommonClass.labelfileshistorylist[i]);
								}
							}
							sw.Flush();
							sw.Close();
							fs.Close();
						}
						catch(Exception exx)
						{
							CommonClass.saveToDebugFile("打印总量写备份文件出错，文件路径：" + printednum_path + "," + exx.Message);
						}
					}
					// Ends the whole process with code 0 after state is saved, and is reached only
					// when no earlier step escaped to the outer catch.
					System.Environment.Exit(0);
				}
				catch
				{
					
				}
			}
		}
		
		/// <summary>
		/// Copies the HTTP response body to strSaveFilePath in 1024-byte chunks until Read returns
		/// 0. blOK is set to true only after the whole body is written. On any exception a message
		/// box shows the error and blOK keeps the value the caller passed in.
		/// </summary>
		private void DownloadFile(string strFileURL, string strSaveFilePath, ref bool blOK)
		{
			try
			{
				HttpWebRequest myRequest = (HttpWebRequest)HttpWebRequest.Create(strFileURL);
				HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();
				long totalBytes = myResponse.ContentLength;
				System.IO.Stream st = myResponse.GetResponseStream();
				System.IO.Stream so = new System.IO.FileStream(strSaveFilePath, System.IO.FileMode.Create);
				long totalDownloadedByte = 0;
				byte[] by = new byte[1024];
				int osize = st.Read(by, 0, (int)by.Length);
				while (osize > 0)
				{
					totalDownloadedByte = osize + totalDownloadedByte;
					so.Write(by, 0, osize);
					osize = st.Read(by, 0, (int)by.Length);
				}
				so.Close();
				st.Close();
				blOK = true;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
			}
		}
		
		/// <summary>
		/// Prints a file without showing it: a standalone LabelForm, not attached to this MDI
		/// parent, loads the file, prints with arguments (true, false) and is then closed.
		/// </summary>
		private void PrintLabelFile(string filename)
		{
			LabelForm lform = new LabelForm();
			lform.OpenLabel(filename);
			lform.PrintLabel(true,false);
			lform.Close();
		}
		
		/// <summary>
		/// With needLabelSetup true, the setup dialog runs first, prefilled from the saved* fields.
		/// With false, the child is built straight from the current saved values and titled after
		/// filename. The child is shown last, so it becomes ActiveMdiChild, which OpenLabelFile
		/// relies on.
		/// </summary>
		public void CreatNewlabel(bool needLabelSetup, string filename)
		{
			PrinterInfo mprinterinfo = new PrinterInfo();
			// 判断是否进行标签设置
			if (needLabelSetup)
			{
				CommonClass.saveToDebugFile("弹出标签设置窗口");
				LabelSetupForm labelsetup = new LabelSetupForm();
				labelsetup.ShowOpenfileButton = true;
				labelsetup.ThisPrinterInfo = mprinterinfo;
				
				labelsetup.LabelShape = 0;
				labelsetup.LabelWidth = this.savedLabelWidth;
				labelsetup.LabelHeight = this.savedLabelHeight;
				
				labelsetup.LabelColumnGap = this.savedLabelColumnGap;
				labelsetup.LabelRowGap = this.savedLabelRowGap;
				labelsetup.LabelColumnNum = this.savedLabelColumnNum;
				labelsetup.LabelRowNum = this.savedLabelRowNum;
				
				labelsetup.LeftOffset = this.savedLeftOffset;
				labelsetup.TopOffset = this.savedTopOffset;
				
				// The page edges are always offered as 0 in the dialog, not the saved values.
				// Whatever the dialog returns replaces savedPageLeftEdges and savedPageRightEdges
				// below.
				labelsetup.PageLeftEdges = 0.0f;
				labelsetup.PageRightEdges = 0.0f;
				labelsetup.PageStartLocation = this.savedPageStartLocation;
				labelsetup.PageLabelOrder = this.savedPageLabelOrder;
				
				labelsetup.ShowDialog();
				CommonClass.saveToDebugFile("标签设置窗口关闭，返回值：" + labelsetup.DialogResult.ToString());
				// Retry means the user asked to open a file instead. Any result other than Yes
				// cancels, and in both cases no saved value changes and formCountID stays the
				// same.
				if (labelsetup.DialogResult == DialogResult.Retry)
				{
					// 点击的打开的按钮
					ShowOpenLabelDialog();
					return;
				}
				else if (labelsetup.DialogResult != DialogResult.Yes)
				{
					//此处直接返回，而不是关闭设置窗口，则取消了该窗口
					return;
				}
				this.savedLabelshape = labelsetup.LabelShape;
				this.savedLabelWidth = labelsetup.LabelWidth;
				this.savedLabelHeight = labelsetup.LabelHeight;
				
				this.savedLabelColumnGap = labelsetup.LabelColumnGap;
				this.savedLabelRowGap = labelsetup.LabelRowGap;
				this.savedLabelColumnNum = labelsetup.LabelColumnNum;
				this.savedLabelRowNum = labelsetup.LabelRowNum;
				
				this.savedLeftOffset = labelsetup.LeftOffset;
				this.savedTopOffset = labelsetup.TopOffset;
				
				this.savedPageLeftEdges = labelsetup.PageLeftEdges;
				this.savedPageRightEdges = labelsetup.PageRightEdges;
				this.savedPageStartLocation = labelsetup.PageStartLocation;
				this.savedPageLabelOrder = labelsetup.PageLabelOrder;
				
				// Incremented only for accepted new labels, so the numbers in "NewLabel-%N" titles
				// rise with each one.
				this.formCountID++;
			}
			
			LabelForm newchild = new LabelForm();
			newchild.MdiParent = this;
			newchild.GraphicsDpi = this.dpi;
			newchild.ThisPrinterInfo = mprinterinfo;
			
			newchild.LabelShape = this.savedLabelshape;
			newchild.LabelWidth = this.savedLabelWidth;
			newchild.LabelHeight = this.savedLabelHeight;
			
			newchild.LabelColumnGap = this.savedLabelColumnGap;
			newchild.LabelRowGap = this.savedLabelRowGap;
			newchild.LabelColumnNum = this.savedLabelColumnNum;
			newchild.LabelRowNum = this.savedLabelRowNum;
			
			newchild.LeftOffset = this.savedLeftOffset;
			newchild.TopOffset = this.savedTopOffset;
			
			newchild.PageLeftEdges = this.savedPageLeftEdges;
			newchild.PageRightEdges = this.savedPageRightEdges;
			newchild.PageStartLocation = this.savedPageStartLocation;
			newchild.PageLabelOrder = this.savedPageLabelOrder;
			
			if (needLabelSetup)
			{
				if (CommonClass.LannoVelLanguage.StartsWith("zh"))
				{
					newchild.Text = "新标签-%" + this.formCountID.ToString();
				}
				else if (CommonClass.LannoVelLanguage.StartsWith("en"))
				{
					newchild.Text = "NewLabel-%" + this.formCountID.ToString();
				}
				else
				{
					newchild.Text = "新标签-%" + this.formCountID.ToString();
				}
			}
			else
			{
				// Title is the file name after the last backslash with ".label" removed, e.g.
				// "D:\tags\box.label" gives "box". Replace removes every occurrence, not only the
				// extension.
				newchild.Text = filename.Substring(filename.LastIndexOf(@"\") + 1).Replace(".label", "");
			}
			//测量光标位置
			newchild.ShowMousePosition += new ShowMousePositionHandler(this.ShowMousePosition);
			// 子窗口将信息返回给主窗口显示
			newchild.ShowChildFormMessage += new ShowChildFormMessageHandler(this.ShowChildStatus);
			newchild.SetDatabasetoolStripButton += new SetDatabasetoolStripButtonHandler(this.SetDatabaseButtonsEnabled);
			newchild.SetUndotoolStripButton += new SetUndotoolStripButtonHandler(this.SetUndoEnabled);
			newchild.SetRedotoolStripButton += new SetRedotoolStripButtonHandler(this.SetRedoEnabled);
			newchild.SetCutCopytoolStripButton += new SetCutCopytoolStripButtonHandler(this.SetCutCopyEnabled);
			newchild.SetPastetoolStripButton += new SetPastetoolStripButtonHandler(this.SetPasteEnabled);
			newchild.SetSavetoolStripButton += new SetSavetoolStripButtonHandler(this.SetSaveEnabled);
			
			// Each title change, for example after Save As, updates the matching recent-files menu
			// entry.
			newchild.TextChanged += new EventHandler(UpdateWindowMenuTitle);
			
			newchild.Show();
		}

		/// <summary>
		/// Finds the first recent-files item whose text contains childFormActiveText, keeps the
		/// text before it and appends the sender's new title. E.g. item "D:\tags\box" with
		/// childFormActiveText "box" and new title "crate" becomes "D:\tags\crate". SaveClick and
		/// SaveAsClick set childFormActiveText before saving so the old title can still be found.
		/// </summary>
		private void UpdateWindowMenuTitle(object a,EventArgs e)
		{
			try
			{
				ToolStripMenuItem currmenuitem = null;
				string lastoldpathstr = "";
				for (int i = 0; i < this.rcentFilesToolStripMenuItem.DropDownItems.Count; i++)
				{
					if (this.rcentFilesToolStripMenuItem.DropDownItems[i].Text.IndexOf(this.childFormActiveText) != -1)
					{
						currmenuitem = this.rcentFilesToolStripMenuItem.DropDownItems[i] as ToolStripMenuItem;
						lastoldpathstr = this.rcentFilesToolStripMenuItem.DropDownItems[i].Text.Substring(0,this.rcentFilesToolStripMenuItem.DropDownItems[i].Text.IndexOf(this.childFormActiveText));
						break;
					}
				}
				if (currmenuitem != null)
				{
					currmenuitem.Text = lastoldpathstr + (a as LabelForm).Text;
				}
			}
			catch(Exception eee)
			{
				System.Windows.Forms.MessageBox.Show(eee.Message);
			}
		}
		
		//最近打开的文档
		private void RecentFileMenuClick(object sender,EventArgs e)
		{
			// Each recent-file menu item holds its full path in Tag. An empty path is ignored.
			string labelFilePath = (sender as ToolStripMenuItem).Tag.ToString();
			if (!string.IsNullOrEmpty(labelFilePath))
			{
				OpenLabelFile(labelFilePath);
			}
		}
		
		/// <summary>
		/// An empty path does nothing, and a missing file shows a message. A path that is already
		/// open (matching savefilepathname by case-sensitive comparison) only activates that
		/// window. Otherwise a new child is created and loads the file.
		/// </summary>
		private void OpenLabelFile(string labelFilePath)
		{
			string filenamestr = labelFilePath;
			
			if (filenamestr.Length > 0)
			{
				if (!File.Exists(filenamestr))
				{
					if (CommonClass.LannoVelLanguage.StartsWith("en"))
					{
						System.Windows.Forms.MessageBox.Show(filenamestr + " does not exist!", "Tip", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(filenamestr + " 文件不存在!", "Tip", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					return;
				}
				if (this.MdiChildren.Length > 0)
				{
					for (int i = 0; i < this.MdiChildren.Length; i++)
					{
						LabelForm tempform = this.MdiChildren[i] as LabelForm;
						if (string.Compare(tempform.savefilepathname, filenamestr) == 0)
						{
							tempform.Activate();
							return;
						}
					}
				}
				this.CreatNewlabel(false, labelFilePath);
				// CreatNewlabel has just shown the new child, so it is the active child that
				// receives the file.
				LabelForm labelform = this.ActiveMdiChild as LabelForm;
				if (labelform != null)
				{
					labelform.OpenLabel(filenamestr);
				}
				if (this.MdiChildren.Length > 1)
				{
					// Tiled vertically only when more than one label window is open.
					this.LayoutMdi(MdiLayout.TileVertical);
				}
			}
		}
		
		//弹出多文件打开窗口
		private void ShowOpenLabelDialog()
		{
			//打开按钮，弹出多文件窗口
			OpenFileDialog.FileName = "";
			if (CommonClass.LannoVelLanguage.StartsWith("zh"))
			{
				OpenFileDialog.Filter = "标签文件(*.label)|*.label";
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("en"))
			{
				OpenFileDialog.Filter = "label file(*.label)|*.label";
			}
			else
			{
				OpenFileDialog.Filter = "标签文件(*.label)|*.label";
			}
			// Each path returned in FileNames is opened in turn through OpenLabelFile, so
			// already-open files are activated rather than duplicated.
			if (OpenFileDialog.ShowDialog() == DialogResult.OK)
			{
				foreach (string labelFilePath in OpenFileDialog.FileNames)
				{
					this.OpenLabelFile(labelFilePath);
				}
			}
		}
		
		/// <summary>
		/// Shows the cursor position reported by the active label in millimetres, formatted with
		/// default ToString, in the file-name status field.
		/// </summary>
		private void ShowMousePosition(PointF point)
		{
			if (CommonClass.LannoVelLanguage.StartsWith("zh"))
			{
				this.statusLabelFileName.Text = "光标坐标 X:" + point.X.ToString() + "毫米, Y:" + point.Y.ToString() + "毫米";
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("en"))
			{
				this.statusLabelFileName.Text = "X:" + point.X.ToString() + "毫米, Y:" + point.Y.ToString() + "毫米";
			}
			else
			{
				this.statusLabelFileName.Text = "光标坐标 X:" + point.X.ToString() + "毫米, Y:" + point.Y.ToString() + "毫米";
			}
		}
		
		// 显示信息
		private void ShowChildStatus(string showMessage)
		{
			this.statusLabelInformation.Text = showMessage;
			CommonClass.mainFormStatusLabel = showMessage;
		}
		
		// 设置工具按钮
		private void SetDatabaseButtonsEnabled(bool buttonok)
		{
			this.btnDataTool1.Enabled = buttonok;
			this.btnDataTool2.Enabled = buttonok;
			this.btnDataTool3.Enabled = buttonok;
			this.btnDataTool4.Enabled = buttonok;
			this.btnDataTool5.Enabled = buttonok;
			this.btnDataTool6.Enabled = buttonok;
		}
		
		// 设置撤销工具按钮
		private void SetUndoEnabled(bool buttonok)
		{
			this.btnUndo.Enabled = buttonok;
		}
		
		// 设置重做工具按钮
		private void SetRedoEnabled(bool buttonok)
		{
			this.btnRedo.Enabled = buttonok;
		}
		
		// 设置剪裁和复制工具按钮
		private void SetCutCopyEnabled(bool buttonok)
		{
			this.btnCut.Enabled = buttonok;
			this.btnCopy.Enabled = buttonok;
		}
		
		// 设置粘贴工具按钮
		private void SetPasteEnabled(bool buttonok)
		{
			this.btnPaste.Enabled = buttonok;
		}
		
		// 设置保存工具按钮
		private void SetSaveEnabled(bool buttonok)
		{
			this.btnSave.Enabled = buttonok;
		}
		#endregion
		
		// 新建空白标签
		private void NewLabelClick(object sender, EventArgs e) {
			this.CreatNewlabel(true, "");
		}
		// 保存的标签
		private void SaveClick(object sender, EventArgs e) {
			// The title is recorded before saving because SaveLabel may change the title, and
			// UpdateWindowMenuTitle needs the old one.
			LabelForm activeMdiChild = this.ActiveMdiChild as LabelForm;
			if (activeMdiChild != null) {
				this.childFormActiveText = activeMdiChild.Text;
				activeMdiChild.SaveLabel();
			}
		}
		// 标签另存为
		private void SaveAsClick(object sender, EventArgs e) {
			LabelForm activeMdiChild = this.ActiveMdiChild as LabelForm;
			if (activeMdiChild != null) {
				this.childFormActiveText = activeMdiChild.Text;
				activeMdiChild.SaveAsLabel();
			}
		}
		// 打开标签
		private void OpenClick(object sender, EventArgs e) {
			this.ShowOpenLabelDialog();
		}
		private void ToolbarOptionClick(object sender, EventArgs e) {
			// Opens the options with argument false.
			this.ShowOptions(false);
		}
		// 打印预览
		private void PreviewClick(object sender, EventArgs e) {
			// Without an active label window, a prompt in the current language appears instead.
			LabelForm activeMdiChild = this.ActiveMdiChild as LabelForm;
			if (activeMdiChild != null) {
				activeMdiChild.PreviewLabel();
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("zh")) {
				System.Windows.Forms.MessageBox.Show("打开现存标签或创建新标签后再进行操作。", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("en")) {
				System.Windows.Forms.MessageBox.Show("Please open it or create new one first!", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else {
				System.Windows.Forms.MessageBox.Show("打开现存标签或创建新标签后再进行操作。", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		// 打印标签
		private void PrintClick(object sender, EventArgs e) {
			LabelForm activeMdiChild = this.ActiveMdiChild as LabelForm;
			if (activeMdiChild != null)
			{
				// Prints the active label with arguments (true, true), unlike PrintLabelFile,
				// which passes false as the second argument.
				activeMdiChild.PrintLabel(true, true);
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("zh")) {
				System.Windows.Forms.MessageBox.Show("打开现存标签或创建新标签后再进行操作。", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("en")) {
				System.Windows.Forms.MessageBox.Show("Please open it or create new one first!", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else {
				System.Windows.Forms.MessageBox.Show("打开现存标签或创建新标签后再进行操作。", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		private void ChooseCursorClick(object sender, EventArgs e) {
			LabelForm activeMdiChild = this.ActiveMdiChild as LabelForm;
			if (activeMdiChild != null)
			{
				// When filepermissions is 1 the click is ignored and the cursor and placement mode
				// stay as they are.
				if (activeMdiChild.filepermissions == 1) {
					return;
				}
				Bitmap cursorImage = Resources.ChooseCursorImage();
				activeMdiChild.SetCursor(cursorImage);
				// 0 places nothing, so the next click on the label selects.
				activeMdiChild.LabelObjectModel = 0;
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("zh")) {
				System.Windows.Forms.MessageBox.Show("打开现存标签或创建新标签后再进行操作。", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("en")) {
				System.Windows.Forms.MessageBox.Show("Please open it or create new one first!", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else {
				System.Windows.Forms.MessageBox.Show("打开现存标签或创建新标签后再进行操作。", "提醒", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
