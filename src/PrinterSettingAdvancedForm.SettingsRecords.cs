/*
 * Keeps the printer settings form in sync with two sources: the connected printer, queried through
 * HanXinEncoder, and a pipe-delimited settings file holding one record per printer. ReadRfidState
 * resets the fields to defaults, fills them from the printer, and then uses the matching file
 * record for anything the printer did not supply. UpdateSettingsRecord rewrites one field of that
 * record, or appends a whole record built from the form. A record matches by serial (field 1) when
 * both the current serial and the stored one are non-empty, and otherwise by printer name (field
 * 0).
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace LannoVel
{
	public partial class PrinterSettingAdvancedForm : Form
	{
		/// <summary>
		/// Loads every settings field on the form. It runs four printer queries (states 2 to 5),
		/// then reads the record file for whatever the queries left unfilled. Each query sets its
		/// own success flag, and those flags decide which file fields may overwrite the form.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void ReadRfidState()
		{
			// With a driver, a port that does not contain the table string 117516 is treated as
			// USB, and the serial is read from it. Ports containing that string, and driverless
			// mode, keep the serial already stored.
			if (!CommonClass.UsePrinterNoDriver)
			{
				if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) == -1)
				{
					printerInfo.printermbsn = CommonClass.GetUSBPrinterSN(printerInfo.printerport);
				}
			}
			// With no verified connection, the whole tab control is disabled and nothing is
			// loaded, so the fields keep whatever they showed before.
			if (!VerifyPrinterConnection(printerInfo.printermbsn))
			{
				settingsTabControl.Enabled = false;
				return;
			}
			// Defaults are set first so that any field that neither the printer nor the file
			// supplies still shows a usable value.
			ResetFieldDefaults(); //先初始化
			// res2, res3 and res4 record whether query states 2, 3 and 4 returned a '#'-separated
			// reply. resall is set only at the end of the try block.
			bool resall = false; bool res2 = false; bool res3 = false; bool res4 = false;
			
			try
			{
				// The single buffer is shared by all four queries. Each reply is read from it
				// straight after its own call.
				StringBuilder buffer = new StringBuilder(1000000);
				CommonClass.saveToDebugFile(StringTable.StringLookup.GetString(214054));
				if (HanXinEncoder.ZM_GetUHFRfidStateMul(1, printerInfo.printermbsn, 2, buffer, 1000) == 0)
				{
					// Two table strings and carriage returns are stripped from the reply before it
					// is split, so split pieces carry no line endings.
					string tempvalue2 = buffer.ToString().Replace(StringTable.StringLookup.GetString(117226), "").Replace(StringTable.StringLookup.GetString(117232), "").Replace("\r", "");
					if (tempvalue2.IndexOf("#") != -1)
					{
						// Field 1 of the state-2 reply decides which length input is active: box 2
						// when it equals table string 5666, box 3 otherwise. A reply with only one
						// field throws here, and the outer catch then skips all later queries.
						if (string.Compare(tempvalue2.Split(new string[]{"#"}, StringSplitOptions.RemoveEmptyEntries)[1], StringTable.StringLookup.GetString(5666)) == 0)
						{
							advancedTextBox2.Enabled = true;
							advancedButton2.Enabled = true;
							advancedTextBox3.Enabled = false;
							advancedButton3.Enabled = false;
						}
						else
						{
							advancedTextBox2.Enabled = false;
							advancedButton2.Enabled = false;
							advancedTextBox3.Enabled = true;
							advancedButton3.Enabled = true;
						}
						res2 = true;
					}
				}
				
				CommonClass.saveToDebugFile(StringTable.StringLookup.GetString(214114));
				if (HanXinEncoder.ZM_GetUHFRfidStateMul(1, printerInfo.printermbsn, 3, buffer, 1000) == 0)
				{
					string tempvalue3 = buffer.ToString().Replace(StringTable.StringLookup.GetString(117226), "").Replace(StringTable.StringLookup.GetString(117232), "").Replace("\r", "");
					if (tempvalue3.IndexOf("#") != -1)
					{
						// State 3 needs at least five fields. vs[3] is not used, and a shorter
						// reply throws into the outer catch.
						string[] vs = tempvalue3.Split(new string[]{"#"}, StringSplitOptions.RemoveEmptyEntries);	//装载数据
						aboutTextBox4.Text = vs[0];
						aboutTextBox3.Text = vs[1];
						aboutTextBox2.Text = vs[2];
						// The last character is trimmed only when it is the table string 1514 that
						// the replacement produced.
						string tempv = vs[4].Replace(StringTable.StringLookup.GetString(5626), StringTable.StringLookup.GetString(1514));
						if (tempv.EndsWith(StringTable.StringLookup.GetString(1514)))
						{
							tempv = tempv.Substring(0, tempv.Length - 1);
						}
						aboutTextBox7.Text = tempv;
						res3 = true;
					}
				}
				
				CommonClass.saveToDebugFile(StringTable.StringLookup.GetString(214174));
				if (HanXinEncoder.ZM_GetUHFRfidStateMul(1, printerInfo.printermbsn, 4, buffer, 1000) == 0)
				{
					string tempvalue4 = buffer.ToString().Replace(StringTable.StringLookup.GetString(117226), "").Replace(StringTable.StringLookup.GetString(117232), "").Replace("\r", "");
					if (tempvalue4.IndexOf("#") != -1)
					{
						string[] vs = tempvalue4.Split(new string[]{"#"}, StringSplitOptions.RemoveEmptyEntries);	//装载数据
						// Converts printer dots to millimetres as dots / (dpi / 25.4), rounded to
						// two places. For example, 800 dots at 203 dpi gives 800 / 7.992 =
						// 100.098, shown as "100.1". The result goes to whichever length box the
						// state-2 reply enabled.
						float labellen = Convert.ToSingle(Math.Round((Convert.ToSingle(vs[0]) / (printerInfo.printerdpi / 25.4f)), 2));
						if (advancedTextBox2.Enabled) advancedTextBox2.Text = labellen.ToString("0.##");
						else advancedTextBox3.Text = labellen.ToString("0.##");
						float fliplen = Convert.ToSingle(Math.Round((Convert.ToSingle(vs[2]) / (printerInfo.printerdpi / 25.4f)), 2));
						generalTextBox2.Text = fliplen.ToString("0.##");
						// Field 1 of the state-4 reply goes to aboutTextBox5 and field 2 goes to
						// generalTextBox2. This is the reverse of their order in the reply.
						float gaplen = Convert.ToSingle(Math.Round((Convert.ToSingle(vs[1]) / (printerInfo.printerdpi / 25.4f)), 2));
						aboutTextBox5.Text = gaplen.ToString("0.##");
						res4 = true;
					}
				}
				
				CommonClass.saveToDebugFile(StringTable.StringLookup.GetString(214244));
				if (HanXinEncoder.ZM_GetUHFRfidStateMul(1, printerInfo.printermbsn, 5, buffer, 1000) == 0)
				{
					string tempvalue5 = buffer.ToString().Replace(StringTable.StringLookup.GetString(117226), "").Replace(StringTable.StringLookup.GetString(117232), "").Replace("\r", "");
					// The separator for state 5 is table string 5902, not '#'. The kept value is
					// the text between that separator and the first "0x". State 5 sets no flag, so
					// the file can still overwrite generalTextBox1 when resall is false.
					if (tempvalue5.IndexOf(StringTable.StringLookup.GetString(5902)) != -1)
					{
						string[] vs = tempvalue5.Split(new string[]{StringTable.StringLookup.GetString(5902)}, StringSplitOptions.RemoveEmptyEntries);	//装载数据
						if ((vs.Length > 1) && (vs[1].IndexOf("0x") != -1))
						{
							string tempv = vs[1].Split(new string[]{"0x"}, StringSplitOptions.RemoveEmptyEntries)[0];
							generalTextBox1.Text = tempv;
						}
					}
				}
				// Both the mode query and the length query must succeed before the file is skipped
				// for the length fields. res3 is checked on its own below.
				resall = res2 & res4;
			}
			catch {}
			
			// The file is read even when every query succeeded, because fields 3 and 8 to 12 are
			// never read from the printer.
			try //从INI文件读取,备用数据
			{
				if (File.Exists(commonDataPath))
				{
					using (StreamReader reader = new StreamReader(commonDataPath))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							try
							{
								// Fields are split without removing empties, so their positions
								// stay fixed. Any line too short for an index that is read throws,
								// and its inner catch moves on to the next line.
								string[] tempitem = line.Split(new string[]{@"|"}, StringSplitOptions.None);
								string type = tempitem[0];
								string mark = tempitem[1];
								// 直接使用MBSN提高兼容性
								bool isMatch = false;
								// When either serial is empty, matching falls back to the printer
								// name. This lets records written without a serial still apply.
								if (string.IsNullOrEmpty(printerInfo.printermbsn) || string.IsNullOrEmpty(mark))
								{
									if (string.Compare(printerInfo.printername, type) == 0)
									{isMatch = true;}
								}
								else if (string.Compare(printerInfo.printermbsn, mark) == 0)
								{isMatch = true;}
								if (isMatch) //读取数据
								{
									// Fields 2 and 4 to 7 are used only when the printer did not
									// supply both mode and length. Both length boxes are filled,
									// whichever one is enabled.
									if (!resall)
									{
										generalTextBox2.Text = tempitem[2];
										aboutTextBox5.Text = tempitem[4];
										generalTextBox1.Text = tempitem[5];
										advancedTextBox2.Text = tempitem[6];
										advancedTextBox3.Text = tempitem[7];
									}
									// Fields 13 to 15 stand in for a failed state-3 query. The
									// tear-off text is always reset to its language default rather
									// than read from the file.
									if (!res3)
									{
										aboutTextBox4.Text = tempitem[13];
										aboutTextBox3.Text = tempitem[14];
										aboutTextBox2.Text = tempitem[15];
										if (CommonClass.LannoVelLanguage.StartsWith("Chinese"))
										{
											aboutTextBox7.Text = "撕纸位置";
										}
										else if (CommonClass.LannoVelLanguage.StartsWith("Taiwan"))
										{
											aboutTextBox7.Text = "撕纸位置";
										}
										else
										{
											aboutTextBox7.Text = "LabelTaker";
										}
									}
									// These fields have no printer source and are always taken
									// from the record.
									advancedTextBox4.Text = tempitem[3];
									advancedTextBox5.Text = tempitem[8];
									advancedTextBox7.Text = tempitem[9];
									advancedTextBox6.Text = tempitem[10];
									// A stored index outside the combo's range throws. The catch
									// then skips the rest of this record and carries on with the
									// later lines.
									mediaTypeCombo.SelectedIndex = int.Parse(tempitem[11]);
									densityComboBox.SelectedIndex = int.Parse(tempitem[12]);
									// Older records may have only 16 fields, so field 16 is
									// optional.
									if(tempitem.Length > 16) aboutTextBox6.Text = tempitem[16];
									// Only the first matching record is applied.
									break;
								}
							}
							catch {}							
						}
					}
				}
			}
			catch {}
		}
		
		/// <summary>
		/// Rewrites the settings file, putting tempvalue into field saveflag (2 to 14) of the
		/// current printer's record. Every other line is kept as it was. When the file exists and
		/// saveflag is 0 or less, the matching record is dropped. Lines that cannot be split into
		/// at least two fields are also dropped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void UpdateSettingsRecord(int saveflag,string tempvalue)
		{
			if (File.Exists(commonDataPath))
			{
				try
				{
					// The whole file is buffered in memory and written back in one pass after
					// reading.
					System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
					bool isfind = false;
					using (StreamReader reader = new StreamReader(commonDataPath))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							try
							{
								string[] tempitem = line.Split(new string[]{@"|"}, StringSplitOptions.None);
								string type = tempitem[0];
								string mark = tempitem[1];
								// 直接使用MBSN提高兼容性
								bool isMatch = false;
								if (string.IsNullOrEmpty(printerInfo.printermbsn) || string.IsNullOrEmpty(mark))
								{
									if (string.Compare(printerInfo.printername, type) == 0)
									{isMatch = true;}
								}
								else if (string.Compare(printerInfo.printermbsn, mark) == 0)
								{isMatch = true;}
								if (isMatch) //保存
								{
									// A matching line shorter than 16 fields throws before isfind
									// is set. Its catch drops it, and a fresh record built from
									// the form is appended below.
									if (saveflag > 0)
									{
										string value2 = tempitem[2];
										string value3 = tempitem[3];
										string value4 = tempitem[4];
										string value5 = tempitem[5];
										string value6 = tempitem[6];
										string value7 = tempitem[7];
										string value8 = tempitem[8];
										string value9 = tempitem[9];
										string value10 = tempitem[10];
										string value11 = tempitem[11];
										string value12 = tempitem[12];
										// Fields 13 to 15 travel as one unit, so saveflag 13
										// replaces all three with tempvalue.
										string value13 = tempitem[13]+"|"+tempitem[14]+"|"+tempitem[15];
										string value14 = "";
										if(tempitem.Length > 16) value14 = tempitem[16];
										// Flags outside 2 to 14 change nothing, but the record is
										// still rewritten with the current name and serial.
										if (saveflag == 2) value2 = tempvalue;
										else if (saveflag == 3) value3 = tempvalue;
										else if (saveflag == 4) value4 = tempvalue;
										else if (saveflag == 5) value5 = tempvalue;
										else if (saveflag == 6) value6 = tempvalue;
										else if (saveflag == 7) value7 = tempvalue;
										else if (saveflag == 8) value8 = tempvalue;
										else if (saveflag == 9) value9 = tempvalue;
										else if (saveflag == 10) value10 = tempvalue;
										else if (saveflag == 11) value11 = tempvalue;
										else if (saveflag == 12) value12 = tempvalue;
										else if (saveflag == 13) value13 = tempvalue;
										else if (saveflag == 14) value14 = tempvalue;
										
										// The name and serial are taken from printerInfo, not from
										// the stored line. A record that matched by name gains the
										// current serial this way.
										string newline = printerInfo.printername + "|" + printerInfo.printermbsn + "|" + value2 + "|" + value3 + "|" + value4
														+ "|" + value5 + "|" + value6 + "|" + value7 + "|" + value8 + "|" + value9
														+ "|" + value10 + "|" + value11 + "|" + value12 + "|" + value13 
														+ "|" + value14;
										lines.Add(newline);
									}
									
									// A match is consumed even when saveflag is 0 or less, so it
									// is left out of the output.
									isfind = true;
								}
								else
								{
									lines.Add(line); //没有找到相应的行，先全部缓存了
								}
							}
							catch {}	
						}
					}
					// The new record is built from the form fields in the same 17-field order that
					// ReadRfidState reads. tempvalue is not used here.
					if (!isfind) //没有找到此型号的记录
					{
						string newline = printerInfo.printername + "|" + printerInfo.printermbsn + "|" + generalTextBox2.Text + "|" + advancedTextBox4.Text + "|" + aboutTextBox5.Text
											+ "|" + generalTextBox1.Text + "|" + advancedTextBox2.Text + "|" + advancedTextBox3.Text + "|" + advancedTextBox5.Text + "|" + advancedTextBox7.Text
											+ "|" + advancedTextBox6.Text + "|" + mediaTypeCombo.SelectedIndex + "|" + densityComboBox.SelectedIndex + "|" + aboutTextBox4.Text
											+ "|" + aboutTextBox3.Text + "|" + aboutTextBox2.Text + "|" + aboutTextBox6.Text;
						lines.Add(newline);
					}
					// When the only line was a match and saveflag is 0 or less, the list is empty
					// and the file is left untouched. In that case the record survives.
					if (lines.Count > 0)
					{
						using (StreamWriter writer = new StreamWriter(commonDataPath, false))
						{
							for (int i = 0; i < lines.Count; i++)
							{
								writer.WriteLine(lines[i]);
							}
						}
					}
				}
				catch {}	
			}
			else if (saveflag > 0)
			{
				try
				{
					using (StreamWriter writer = new StreamWriter(commonDataPath, true))
					{
						string newline = printerInfo.printername + "|" + printerInfo.printermbsn + "|" + generalTextBox2.Text + "|" + advancedTextBox4.Text + "|" + aboutTextBox5.Text
											+ "|" + generalTextBox1.Text + "|" + advancedTextBox2.Text + "|" + advancedTextBox3.Text + "|" + advancedTextBox5.Text + "|" + advancedTextBox7.Text
											+ "|" + advancedTextBox6.Text + "|" + mediaTypeCombo.SelectedIndex + "|" + densityComboBox.SelectedIndex + "|" + aboutTextBox4.Text
											+ "|" + aboutTextBox3.Text + "|" + aboutTextBox2.Text + "|" + aboutTextBox6.Text;
						writer.WriteLine(newline);
					}
				}
				catch {}	
			}
		}
		
		/// <summary>
		/// Removes every record matching the current printer from a file at a fixed path under the
		/// common application data folder. That path is separate from commonDataPath.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void RemoveSettingsRecord()
		{// 删除指定打印机旧的参数记录 win10
			string inafile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PrinterConfig.ini";
			if (File.Exists(inafile))
			{
				try
				{
					System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
					using (StreamReader reader = new StreamReader(inafile))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							try
							{
								string[] tempitem = line.Split(new string[]{@"|"}, StringSplitOptions.None);
								string type = tempitem[0];
								string mark = tempitem[1];
								// 优先使用MBSN匹配
								bool isMatch = false;
								if (string.IsNullOrEmpty(printerInfo.printermbsn) || string.IsNullOrEmpty(mark))
								{
									if (string.Compare(printerInfo.printername, type) == 0)
									{isMatch = true;}
								}
								else if (string.Compare(printerInfo.printermbsn, mark) == 0)
								{isMatch = true;}
								if (!isMatch)
								{
									lines.Add(line);
								}
							}
							catch {}	
						}
					}
					// The file is deleted rather than left empty when no records remain. Lines
					// that failed to split count as removed.
					if (lines.Count > 0)
					{
						using (StreamWriter writer = new StreamWriter(inafile, false))
						{
							for (int i = 0; i < lines.Count; i++)
							{
								writer.WriteLine(lines[i]);
							}
						}
					}
					else
					{
						File.Delete(inafile);
					}		
				}
				catch {}
			}
		}
		
		/// <summary>
		/// Sets the form to fixed default values. Several defaults come from the string table, and
		/// the tear-off text depends on the language.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void ResetFieldDefaults()
		{
			generalTextBox2.Text = "3.0";
			advancedTextBox4.Text = "0";
			aboutTextBox5.Text = "100.0";
			generalTextBox1.Text = "0.0";
			advancedTextBox2.Text = "100.0";
			advancedTextBox3.Text = "3.00";
			advancedTextBox5.Text = StringTable.StringLookup.GetString(214544);
			advancedTextBox7.Text = StringTable.StringLookup.GetString(3958);
			advancedTextBox6.Text = StringTable.StringLookup.GetString(3958);
			mediaTypeCombo.SelectedIndex = 0;
			densityComboBox.SelectedIndex = 0;
			aboutTextBox4.Text = "0.0";
			aboutTextBox3.Text = StringTable.StringLookup.GetString(214584);
			aboutTextBox2.Text = StringTable.StringLookup.GetString(214614);
			// Chinese and Taiwan settings get the same text.
			if (CommonClass.LannoVelLanguage.StartsWith("Chinese"))
			{
				aboutTextBox7.Text = "撕纸位置";
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("Taiwan"))
			{
				aboutTextBox7.Text = "撕纸位置";
			}
			else
			{
				aboutTextBox7.Text = "LabelTaker";
			}
			aboutTextBox6.Text = StringTable.StringLookup.GetString(214640);
		}

		/// <summary>
		/// Only the form fields change. Nothing is sent to the printer or written to the file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnResetClicked(object sender, EventArgs e)
		{
			ResetFieldDefaults();
		}
		
		/// <summary>
		/// Repeats the full load from the printer and the file, with defaults applied first.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnRefreshClicked(object sender, EventArgs e)
		{
			ReadRfidState();
		}
		
		/// <summary>
		/// Sends the selected density index to the printer. It then tells the user to restart the
		/// printer and saves the index as field 12 of the record.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void OnSendClicked(object sender, EventArgs e)
		{
			if (!IsPrinterReady())
			{return;}
			// The command is "^L", then the index, then a carriage return. For example, index 2
			// becomes "^L2\r".
			string setstring = "^L" + densityComboBox.SelectedIndex.ToString() + (char)0x0D;
			Byte[] bytes = CommonClass.softwareencoding.GetBytes(setstring);
			// The transport is chosen the same way as in ReadRfidState: driverless, then a port
			// containing table string 117516 (sent with that string removed), and otherwise by
			// printer name.
			if (CommonClass.UsePrinterNoDriver)
			{PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, bytes, false);}
			else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
			{PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), bytes);}
			else
			{PrinterClass.SendStringToPrinter(printerInfo.printername, setstring, "");}			
			string info = "";
			if (CommonClass.LannoVelLanguage.StartsWith("Chinese"))
				info = "需要重新开关打印机才有效！";
			else if (CommonClass.LannoVelLanguage.StartsWith("Taiwan"))
				info = "需要重新開關打印機才有效！";
			// The English text is used when no localized message was chosen. The caption is
			// localized only for Chinese.
			System.Windows.Forms.MessageBox.Show(info != "" ? info : "Please restart printer!", 
			                                     CommonClass.LannoVelLanguage.StartsWith("Chinese")?"好了":"Ok", 
			                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Field 12 is where ReadRfidState loads densityComboBox from, so the saved index comes
			// back on the next read.
			UpdateSettingsRecord(12,densityComboBox.SelectedIndex.ToString());
		}
	}
}
