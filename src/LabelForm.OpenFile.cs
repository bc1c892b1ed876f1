/*
 * Loads a saved label file into this form's printer, layout, data-source and object state, then
 * rebuilds the view. The file begins with a text header that ends at a zero byte. Its fields give
 * the format version and the length of the first compressed section, and that section's
 * LabelParameter gives the lengths of the object, selection and driver sections that follow in
 * that order. Every section is read while the stream is open, but only the parameter section is
 * decoded there; the rest are decompressed and deserialized after the file closes, and each loaded
 * object is then normalized. Any exception is shown in a message box instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using static LannoVel.mainForm;
using System.Globalization;

namespace LannoVel
{
	public partial class LabelForm : Form, IMergeToolStrip
	{
		/// <summary>
		/// Reads filename and replaces labelObjects. It shows modal dialogs and can close the form.
		/// Each early return keeps whatever was already assigned: savefilepathname and the title
		/// are set before parsing starts, and the printer and layout fields are set before the
		/// password check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenLabel(string filename)
		{
			// A foreign XML label (.Lab) goes through the import instead.
			if (filename.EndsWith(".Lab", StringComparison.OrdinalIgnoreCase))
			{
				this.LoadLabelFile(filename);
				return;
			}
			try
			{
				// An existing printerInfo is kept rather than replaced. Fields this method never
				// writes on the chosen path, such as isColorPrinter on the detected-printer path,
				// therefore keep their earlier values.
				if (this.printerInfo == null)
				{
					this.printerInfo = new PrinterInfo();
				}
				this.savefilepathname = filename;
				// The title is the text after the last backslash or slash, with every occurrence
				// of LabelFormConfig.temporaryfilename removed. With no separator, LastIndexOfAny
				// returns -1, so the whole string is used.
				this.Text = filename.Substring(filename.LastIndexOfAny(new char[] { '\\', '/' }) + 1).Replace(LabelFormConfig.temporaryfilename, "");
				// Holds the format version from header field 1. It stays 1 when the header has no
				// separator, and the object loop below treats that as older than 5.32.
				float num3 = 1f;
				// The section buffers are declared outside the using block so they can be decoded
				// after the file is closed.
				byte[] labelObjectData = null;
				byte[] array4 = null;
				byte[] array5 = null;
				// FileShare.ReadWrite lets the file open even while another handle has it open for
				// writing.
				using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					fileStream.Seek(0L, SeekOrigin.Begin);
					// Counts header bytes up to the zero terminator. The same variable is reused
					// later for the object section length.
					int num = 0;
					// The header ends at a zero byte; a file with none is no label, and reading past
					// its end throws.
					while (ReadLabelFileSection(fileStream, 1)[0] != 0)
					{
						num++;
					}

					// The header is read again from the start into a buffer of exactly num bytes,
					// so the terminator itself is left unread.
					byte[] array = new byte[num];
					fileStream.Seek(0L, SeekOrigin.Begin);
					fileStream.Read(array, 0, array.Length);
					//  软件的文件信息
					string @string = CommonClass.softwareencoding.GetString(array);
					// Length of the parameter section. Without the separator it stays 0, so an
					// empty section is passed to Decompress, and the open ends at the empty check
					// if nothing comes back.
					int num2 = 0;
					if (@string.IndexOf("*****") != -1)
					{
						/// "*****" 是一个分隔符，它将文件的内容分割成几个部分
						string[] array2 = @string.Split(new string[]
						{
							  "*****"
						}, StringSplitOptions.None);
						// Field 3 is parsed as hexadecimal, so "1A2" means 418 bytes. Field 1 is
						// parsed with the invariant culture, so "5.32" reads the same under any
						// locale. A header with fewer than four fields throws, and the outer
						// handler reports it.
						num2 = Convert.ToInt32(array2[3], 16);
						num3 = float.Parse(array2[1], NumberFormatInfo.InvariantInfo);
					}
					// 读个空字节
					fileStream.Read(new byte[1], 0, 1);
					// Throws InvalidDataException when the header claims more bytes than remain.
					// The outer handler shows the message.
					byte[] array3 = ReadLabelFileSection(fileStream, num2);
					array3 = Decompress(array3);
					if (array3 == null || array3.Length == 0)
					{
						// Nothing usable was stored, so the open ends without a message and
						// labelObjects is left untouched.
						return;
					}
					string string2 = CommonClass.softwareencoding.GetString(array3);
					LabelParameter labelparameter = (LabelParameter)DeserializeText(typeof(LabelParameter), string2);
					// Every persisted setting is copied onto the form and its info objects.
					// databaseInfo and odbcInfo are not created here, so they must already exist.
					this.printerInfo.printername = labelparameter.printerName;
					this.printerInfo.printerdpi = labelparameter.printerDPI;
					this.printerInfo.printSpeed = labelparameter.printSpeed;
					this.printerInfo.printDarkness = labelparameter.printDarkness;
					this.printerInfo.labelhavegap = labelparameter.labelhavegap;
					this.printerInfo.pageDirection = (short)labelparameter.pageDirection;
					this.labelWidth = labelparameter.labelwidth;
					this.labelHeight = labelparameter.labelheight;
					this.labelColumnGap = labelparameter.labelcolumngap;
					this.labelRowGap = labelparameter.labelrowgap;
					this.labelColumnCount = labelparameter.labelcolumnnum;
					this.labelRowCount = labelparameter.labelrownum;
					this.leftOffset = labelparameter.leftoffset;
					this.topOffset = labelparameter.topoffset;
					this.pageLeftEdges = labelparameter.pageleftedges;
					this.pageRightEdges = labelparameter.pagerightedges;
					this.pageStartLocation = labelparameter.pagestartlocation;
					this.pageLabelOrder = labelparameter.pagelabelorder;
					this.labelShape = labelparameter.labelshape;
					this.databaseInfo.databasetype = labelparameter.databasetype;
					this.databaseInfo.databasefilename = labelparameter.databasefilename;
					this.databaseInfo.sheetselectedindex = labelparameter.sheetselectedindex;
					this.databaseInfo.isFirstRowColumn = labelparameter.isFirstRowColumn;
					this.databaseInfo.splitsymboltype = labelparameter.splitsymboltype;
					this.databaseInfo.splitsymbolstring = labelparameter.splitsymbolstring;
					this.databaseInfo.databaseselectedrowindex = labelparameter.databaseselectedrowindex;
					this.odbcInfo.datasourcename = labelparameter.datasourcename;
					this.odbcInfo.loginname = labelparameter.loginname;
					this.odbcInfo.loginpass = labelparameter.loginpass;
					this.odbcInfo.selectedtablename = labelparameter.selectedtablename;
					this.printCount = labelparameter.printnum;
					this.copyCount = labelparameter.copynum;
					this.printOrder = labelparameter.printorder;
					this.currentRecordIndex = labelparameter.currentDatabaseRecordIndex;
					this.recordsUsedTips = labelparameter.recordsusedtips;
					this.keepObjectsCache = labelparameter.renewvar;
					this.copyCountFromDatabase = labelparameter.copynumfromdatabase;
					this.DataColumnIndex = labelparameter.databasefield;
					this.PrintInverted = labelparameter.reverse;
					this.MirrorImage = labelparameter.mirrorprint;
					this.filePassword = labelparameter.filepassword;
					this.filePasswordUsage = labelparameter.filepasswordhowtouse;
					// Only usage 1 with a non-empty password prompts. Any other usage value, or an
					// empty password, opens the file without asking.
					if (this.filePasswordUsage == 1 && !string.IsNullOrEmpty(this.filePassword))
					{
						FileSecurityPWDInputForm fileSecurityPWDInputForm = new FileSecurityPWDInputForm();
						fileSecurityPWDInputForm.filepassword = this.filePassword;
						fileSecurityPWDInputForm.ShowDialog();
						// Any result other than DialogResult.Yes closes the form. Returning inside
						// the using block still disposes the stream.
						if (fileSecurityPWDInputForm.DialogResult != DialogResult.Yes)
						{
							base.Close();
							return;
						}
					}
					this.filepermissions = labelparameter.filepermissions;
					// The three section lengths come from the parameter section. A zero length for
					// the selection or driver section means that section is absent and is not
					// read.
					num = labelparameter.LabelObjectListLength;
					int num4 = labelparameter.selectedIndexLength;
					int num5 = labelparameter.printerdrvdataLength;
					// With no printer name from the command line, a printer is chosen from the
					// detected list. Otherwise the named printer is looked up directly.
					if (string.IsNullOrEmpty(CommonClass.printernameCMD))
					{
						if (this.printerInfo.printerdpi <= 0)
						{
							// A stored dpi of 0 or below falls back to 600. currentPrinterDpi
							// records this value before the matched printer's dpi replaces
							// printerInfo.printerdpi.
							this.printerInfo.printerdpi = 600;
						}
						this.currentPrinterDpi = this.printerInfo.printerdpi;
						int printerSelectedIndex = 0;
						List<CommonClass.PrinterUSBINFO> usbprinters = CommonClass.GetUSBPrinters();
						List<CommonClass.PrinterDriverINFO> printerdriverlist = new List<CommonClass.PrinterDriverINFO>();
						// UsePrinterNoDriver is global. It is forced on only for command-line
						// printing with exactly one USB printer, and forced off when none is
						// present. Every other case keeps its previous value.
						if (CommonClass.CMDprint && usbprinters.Count == 1)
						{
							CommonClass.UsePrinterNoDriver = true;
						}
						else if (usbprinters.Count == 0)
						{
							CommonClass.UsePrinterNoDriver = false;
						}
						if (CommonClass.UsePrinterNoDriver)
						{
							printerdriverlist.Clear();
							// Each USB printer becomes a driver entry that carries this file's
							// speed, darkness, direction and gap, with a status message chosen by
							// UI language.
							for (int i = 0; i < usbprinters.Count; i++)
							{
								CommonClass.PrinterDriverINFO printerDriverINFO = default(CommonClass.PrinterDriverINFO);
								printerDriverINFO.printername = usbprinters[i].printername;
								printerDriverINFO.printerport = usbprinters[i].printerport;
								if (CommonClass.LannoVelLanguage.StartsWith("zh"))
								{
									printerDriverINFO.printerstatus = LabelForm.GetResourceString("Printernodrivermessage");
								}
								else
								{
									printerDriverINFO.printerstatus = LabelForm.GetResourceString("Printernodrivermessage2");
								}
								printerDriverINFO.printerdpi = CommonClass.GetUSBPrinterDPI(usbprinters[i]);
								printerDriverINFO.printSpeed = this.printerInfo.printSpeed;
								printerDriverINFO.printDarkness = this.printerInfo.printDarkness;
								printerDriverINFO.pageDirection = this.printerInfo.pageDirection;
								printerDriverINFO.labelhavegap = this.printerInfo.labelhavegap;
								printerDriverINFO.printerdevpath = usbprinters[i].printerdevpath;
								printerdriverlist.Add(printerDriverINFO);
							}
						}
						else
						{
							printerdriverlist = CommonClass.GetPrinterDrivers(1);
						}
						if (printerdriverlist.Count > 0)
						{
							// The matched entry supplies name, dpi, port and status, overriding
							// the values read from the file.
							printerSelectedIndex = CommonClass.MatchPrinterIndex(printerdriverlist, this.printerInfo, false);
							this.printerInfo.printername = printerdriverlist[printerSelectedIndex].printername;
							this.printerInfo.printerdpi = printerdriverlist[printerSelectedIndex].printerdpi;
							this.printerInfo.printerport = printerdriverlist[printerSelectedIndex].printerport;
							this.printerInfo.printerstatus = printerdriverlist[printerSelectedIndex].printerstatus;
							if (!string.IsNullOrEmpty(printerdriverlist[printerSelectedIndex].printerdevpath))
							{
								// A USB-backed entry also takes printermbsn from the USB list
								// entry with the same printer name.
								int num6 = usbprinters.FindIndex((CommonClass.PrinterUSBINFO x) => x.printername == printerdriverlist[printerSelectedIndex].printername);
								this.printerInfo.printermbsn = usbprinters[num6].printermbsn;
								this.printerInfo.printerdevpath = printerdriverlist[printerSelectedIndex].printerdevpath;
							}
						}
						else
						{
							// With no printer at all, a message in the UI language is shown and
							// the open stops before any objects load.
							if (CommonClass.LannoVelLanguage.StartsWith("zh"))
							{
								MessageBox.Show(LabelForm.GetResourceString("nopaintmessage"), LabelForm.GetResourceString("nopaintdialogtitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							}
							else if (CommonClass.LannoVelLanguage.StartsWith("ja"))
							{
								MessageBox.Show(LabelForm.GetResourceString("nopaintmessage3"), LabelForm.GetResourceString("nopaintdialogtitle3"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							}
							else
							{
								MessageBox.Show(LabelForm.GetResourceString("nopaintmessage2"), LabelForm.GetResourceString("nopaintdialogtitle2"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							}
							return;
						}
					}
					else
					{
						// Surrounding single quotes are stripped, so 'Printer A' becomes Printer
						// A.
						if (CommonClass.printernameCMD.StartsWith("'") && CommonClass.printernameCMD.EndsWith("'"))
						{
							CommonClass.printernameCMD = CommonClass.printernameCMD.Substring(1, CommonClass.printernameCMD.Length - 2);
						}
						this.printerInfo.printername = CommonClass.printernameCMD;
						bool printerIsColour = false;
						CommonClass.PrinterDriverINFO printerDriverInfo = CommonClass.GetPrinterDriverInfo(this.printerInfo.printername, out printerIsColour);
						// A null name in the returned info means the printer was not found. The
						// message places the name between two resource strings.
						if (printerDriverInfo.printername == null)
						{
							MessageBox.Show(LabelForm.GetResourceString("nopaintmessage6") + this.printerInfo.printername + LabelForm.GetResourceString("nopaintmessage7"), LabelForm.GetResourceString("nopaintdialogtitle6"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
							return;
						}
						this.printerInfo.isColorPrinter = printerIsColour;
						this.printerInfo.printerdpi = printerDriverInfo.printerdpi;
						this.printerInfo.printerport = printerDriverInfo.printerport;
						// On this path printerInfo takes the driver's dpi, while currentPrinterDpi
						// keeps the dpi stored in the file.
						this.currentPrinterDpi = labelparameter.printerDPI;
					}
					// Orientation is applied only to driver printers whose port lacks " -> ". The
					// same test gates the driver data section further down.
					if (!CommonClass.UsePrinterNoDriver && this.printerInfo.printerport.IndexOf(" -> ") == -1)
					{
						this.SetPrinterOrientation(this.printerInfo.printername, this.printerInfo.pageDirection);
					}
					// The sections follow each other with no separators, so they must be read in
					// this order: objects, then selected indexes, then driver data.
					labelObjectData = ReadLabelFileSection(fileStream, num);
					//  选择标签的索引
					if (num4 > 0)
					{
						array4 = ReadLabelFileSection(fileStream, num4);
					}
					if (num5 > 0)
					{
						array5 = ReadLabelFileSection(fileStream, num5);
					}
				}
				// Clearing and each later replacement of labelObjects take syncLock. If the object
				// section turns out empty, the form is left with an empty list.
				lock (LabelForm.syncLock)
				{
					this.labelObjects.Clear();
				}
				labelObjectData = Decompress(labelObjectData);
				if (labelObjectData == null || labelObjectData.Length == 0)
				{
					return;
				}
				string string3 = CommonClass.softwareencoding.GetString(labelObjectData);
				// The text is first deserialized as stored. If that throws, it is passed through
				// htmlToASCIIcontrolcharacters and tried once more, and a second failure reaches
				// the outer handler.
				try
				{
					lock (LabelForm.syncLock)
					{
						this.labelObjects = (List<LabelObject>)DeserializeText(typeof(List<LabelObject>), string3);
					}
				}
				catch
				{
					// json proceess fail try  htmlASCII -> json
					string convertedText = CommonClass.htmlToASCIIcontrolcharacters(string3);
					lock (LabelForm.syncLock)
					{
						this.labelObjects = (List<LabelObject>)DeserializeText(typeof(List<LabelObject>), convertedText);
					}
				}
				// maxObjectId is only raised here, never reset, so it ends at least as high as the
				// largest loaded id.
				foreach (LabelObject labelObject in this.labelObjects)
				{
					if (this.maxObjectId < labelObject.id)
					{
						this.maxObjectId = labelObject.id;
					}
					// Only RFID objects raise drawnObjectCount here. A read-only RFID object
					// copies its read settings onto the form with floors: encoder and read type at
					// least 0, error times at least 1, power at least 0 and timeout at least 100.
					// When several objects are read-only, the last one wins.
					if (labelObject.ObjectName.StartsWith("RFID"))
					{
						this.drawnObjectCount++;
						if (labelObject.ReadIDOnly)
						{
							this.rfidEncoderType = ((labelObject.RFIDEncodertype < 0) ? 0 : labelObject.RFIDEncodertype);
							this.readIdType = ((labelObject.ReadIDOnly_type < 0) ? 0 : labelObject.ReadIDOnly_type);
							this.rfidErrorTimes = ((labelObject.RFIDerrortimes < 1) ? 1 : labelObject.RFIDerrortimes);
							this.hfModulePower = ((labelObject.HFmodulepower < 0) ? 0 : labelObject.HFmodulepower);
							this.readIdTimeout = ((labelObject.ReadIDTimeout < 100) ? 100 : labelObject.ReadIDTimeout);
							this.readIdSaveToFile = labelObject.ReadIDSave2File;
							this.readIdSaveFilePath = labelObject.ReadIDSave2File_path;
							this.readIdSaveFileFormat = labelObject.ReadIDSave2FileFormat;
							CommonClass.ReadIDPost2URL_URL = labelObject.ReadIDPost2URL_URL;
						}
					}
					for (int j = 0; j < labelObject.Variables.Count; j++)
					{
						CommonClass.Variable value = labelObject.Variables[j];
						string text = value.data;
						// The literal "\\\\n" is two backslashes followed by n. Text with no real
						// newline has that sequence turned into a newline, so A\\nB becomes two
						// lines. Text that already holds a newline is left as it is.
						if (text.IndexOf("\n") == -1 && text.IndexOf("\\\\n") != -1)
						{
							text = text.Replace("\\\\n", "\n");
						}
						// Files older than format 5.32 set processasciicontrolchar on the object
						// itself, so the flag stays set for the rest of its life.
						if (num3 < 5.32f)
						{
							labelObject.processasciicontrolchar = true;
						}
						if (labelObject.processasciicontrolchar)
						{
							text = CommonClass.fromSomeASCIIcontrolcharacters(text);
						}
						value.data = text;
						// The changed value is stored back at index j so the list holds the new
						// text.
						labelObject.Variables[j] = value;
					}
					// A colour that came back empty is rebuilt from its stored ARGB integer. A
					// non-empty colour keeps its value.
					if (labelObject.BackColor.IsEmpty)
					{
						labelObject.BackColor = Color.FromArgb(labelObject.BackColorArgb);
					}
					if (labelObject.ForeColor.IsEmpty)
					{
						labelObject.ForeColor = Color.FromArgb(labelObject.ForeColorArgb);
					}
					if (labelObject.lineColor.IsEmpty)
					{
						labelObject.lineColor = Color.FromArgb(labelObject.lineColorArgb);
					}
					if (labelObject.textoutline_lineColor.IsEmpty)
					{
						labelObject.textoutline_lineColor = Color.FromArgb(labelObject.textoutline_lineColorArgb);
					}
					if (labelObject.textcolor.IsEmpty)
					{
						labelObject.textcolor = Color.FromArgb(labelObject.textcolorArgb);
					}
					if (labelObject.barcodecolor.IsEmpty)
					{
						labelObject.barcodecolor = Color.FromArgb(labelObject.barcodecolorArgb);
					}
					// Command-line parameters are parsed again for every object. Entries are split
					// on ";-;", dropping empty ones, and each entry is split into name and value
					// on ";=;". For example, sn;=;42;-;rfidkillpwd;=;1234 gives two rows.
					if (!string.IsNullOrEmpty(CommonClass.docparametersCMD))
					{
						try
						{
							DataTable dataTable = new DataTable("docparameters");
							List<string> list = new List<string>();
							if (CommonClass.docparametersCMD.IndexOf(";-;") != -1)
							{
								string[] array6 = CommonClass.docparametersCMD.Split(new string[]
								{
									";-;"
								}, StringSplitOptions.RemoveEmptyEntries);
								for (int j = 0; j < array6.Length; j++)
								{
									list.Add(array6[j]);
								}
							}
							else
							{
								list.Add(CommonClass.docparametersCMD);
							}
							if (list.Count > 0)
							{
								dataTable.Rows.Clear();
								dataTable.Columns.Clear();
								dataTable.Columns.Add("variablesharename");
								dataTable.Columns.Add("value");
								for (int j = 0; j < list.Count; j++)
								{
									// Entries without ";=;" are ignored, and any parts after a
									// second ";=;" are dropped.
									if (list[j].IndexOf(";=;") != -1)
									{
										string[] array7 = list[j].Split(new string[]
										{
											";=;"
										}, StringSplitOptions.None);
										dataTable.Rows.Add(new object[]
										{
											array7[0],
											array7[1]
										});
									}
								}
							}
							// LIKE with surrounding % matches any row name that contains the text.
							// The first match wins, and an empty value leaves the password
							// unchanged.
							DataRow[] array8 = dataTable.Select("variablesharename like '%rfidnewpwd%'");
							if (array8.Length != 0)
							{
								object obj = array8[0]["value"];
								if (obj != null)
								{
									string text2 = obj.ToString();
									if (!string.IsNullOrEmpty(text2))
									{
										labelObject.RFIDaccessnewpwd = text2;
									}
								}
							}
							array8 = dataTable.Select("variablesharename like '%rfidoldpwd%'");
							if (array8.Length != 0)
							{
								object obj2 = array8[0]["value"];
								if (obj2 != null)
								{
									string text3 = obj2.ToString();
									if (!string.IsNullOrEmpty(text3))
									{
										labelObject.RFIDaccessoldpwd = text3;
									}
								}
							}
							array8 = dataTable.Select("variablesharename like '%rfidkillpwd%'");
							if (array8.Length != 0)
							{
								object obj3 = array8[0]["value"];
								if (obj3 != null)
								{
									string text4 = obj3.ToString();
									if (!string.IsNullOrEmpty(text4))
									{
										labelObject.RFIDkillpwd = text4;
									}
								}
							}
							for (int j = 0; j < labelObject.Variables.Count; j++)
							{
								CommonClass.Variable value2 = labelObject.Variables[j];
								if (value2.sharename.Length > 0)
								{
									// Quotes are doubled for the filter syntax. Matching checks
									// whether the row name contains the share name, so share name
									// "sn" also matches a row named "serialsn".
									DataRow[] array9 = dataTable.Select("variablesharename like '%" + value2.sharename.Replace("'", "''") + "%'");
									if (array9.Length != 0)
									{
										object obj4 = array9[0]["value"];
										if (obj4 != null)
										{
											string text5 = obj4.ToString();
											if (!string.IsNullOrEmpty(text5))
											{
												// The variable is copied with BinDeepCopy, and only
												// the copy's data is changed before it replaces
												// entry j.
												CommonClass.Variable variable = CommonClass.BinDeepCopy<CommonClass.Variable>(value2);
												variable.data = text5;
												labelObject.Variables[j] = variable;
											}
										}
									}
								}
							}
						}
						catch (Exception exp)
						{
							// A parsing error is reported once per object, and the loop goes on
							// with the next object.
							MessageBox.Show(exp.Message, LabelForm.GetResourceString("docparametersmsgboxtitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
						}
					}
					// After loading, groupidlist is never left null.
					if (labelObject.groupidlist == null)
					{
						labelObject.groupidlist = new List<int>();
					}
				}
				// Positive command-line counts replace the file's print and copy counts. A value
				// of 0 or less keeps the file's value.
				if (CommonClass.printnumCMD > 0)
				{
					this.printCount = CommonClass.printnumCMD;
				}
				if (CommonClass.copynumCMD > 0)
				{
					this.copyCount = CommonClass.copynumCMD;
				}
				if (array4 != null)
				{
					array4 = Decompress(array4);
					if (array4 != null && array4.Length != 0)
					{
						string string4 = CommonClass.softwareencoding.GetString(array4);
						this.selectedIndexes = (List<int>)DeserializeText(typeof(List<int>), string4);
					}
				}

				// Driver data is applied only for a driver-backed printer whose port lacks " -> ",
				// the same test as for orientation above. It is then handed to
				// setPrinterDriverInfo for the chosen printer.
				if (array5 != null && !CommonClass.UsePrinterNoDriver && this.printerInfo.printerport.IndexOf(" -> ") == -1)
				{
					array5 = Decompress(array5);
					if (array5 != null && array5.Length != 0)
					{
						this.printerInfo.printerdrvdata = array5;
						CommonClass.setPrinterDriverInfo(this.printerInfo.printername, this.printerInfo.printerdrvdata);
					}
				}
				InitializeView(0);
				// The data source is opened for database types 2 and 3, or for any type when a
				// database file name is stored.
				if (this.databaseInfo.databasetype == 2 || this.databaseInfo.databasetype == 3 || !string.IsNullOrEmpty(this.databaseInfo.databasefilename))
				{
					this.SetDataBase();
				}
				this.UpdateToolStripItems();
				// In command-line print mode the design surface is not repainted. Otherwise the
				// save button is enabled when the label is modified or has no path.
				if (!CommonClass.CMDprint)
				{
					this.designPanel.Invalidate();
					this.SetSavetoolStripButton(this.isModified || string.IsNullOrEmpty(this.savefilepathname));
				}
			}
			catch (Exception exp2)
			{
				MessageBox.Show(exp2.Message, LabelForm.GetResourceString("opensavemsgboxtitle"), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
			}
		}

		/// <summary>
		/// Reads exactly length bytes from the current position. A negative length, or one that
		/// runs past the end, throws InvalidDataException, and 0 returns an empty array. The check
		/// uses stream.Length, so the stream must support seeking.
		/// </summary>
		private static byte[] ReadLabelFileSection(Stream stream, int length)
		{
			if (length < 0 || length > stream.Length - stream.Position)
			{
				throw new InvalidDataException();
			}
			byte[] buffer = new byte[length];
			stream.Read(buffer, 0, length);
			return buffer;
		}
	}
}
