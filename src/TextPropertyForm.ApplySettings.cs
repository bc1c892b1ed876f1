/*
 * Handles the apply path of the text-object property dialog. It keeps each row's data variable and
 * its share name in step with the share-name box, checks the entries, copies every setting onto
 * TextObject and switches which controls show for the chosen text type. Each itemsListView row
 * holds a variable id in its Tag, and the methods find the matching entry in the variables list by
 * that id. A share name is counted by sharetimes on the variable that carries it, and when the
 * count drops below one the variable and its name in shareNameComboBox are removed together.
 * ValidateAndSaveText runs UpdateShareVariables first, then drops variables that no row points at,
 * then pushes shared values to other label objects before setting TextObject.Variables.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace LannoVel
{
	public partial class TextPropertyForm : System.Windows.Forms.Form
	{

		/// <summary>
		/// Matches the selected row's variable to the share name now in shareNameComboBox, by one
		/// of three paths: a new name, a name already listed, or an empty box. Every path reads
		/// itemsListView.SelectedItems[0], so a row must be selected before the call.
		/// </summary>
		private void UpdateShareVariables()
		{
			if (shareNameComboBox.Text.Length > 0)
			{
				// A name not yet listed starts a new share. Example: the row's variable is shared
				// as "A" with sharetimes 2 and the user types "B". "B" is listed, A's count drops
				// to 1, and a new variable named "B" with sharetimes 1 is appended, with the row's
				// Tag switched to its id. Had A's count been 1, it would fall to 0 and both the
				// variable and "A" would be removed.
				if (!shareNameComboBox.Items.Contains(shareNameComboBox.Text))
				{
					// The name is listed before the id lookup, so it stays in the combo box even
					// when the lookup below fails and the method returns.
					shareNameComboBox.Items.Add(shareNameComboBox.Text);
					int tempid = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
					int index = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
					if (index == -1)
					{
						System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(46300));
						return;
					}
					CommonClass.Variable tempvariable = variables[index];
					// An unshared variable simply takes the new name and becomes its first holder;
					// no new variable is created in this case.
					if (tempvariable.sharename.Length == 0)
					{
						tempvariable.sharename = shareNameComboBox.Text;
						++tempvariable.sharetimes;
						variables[index] = tempvariable;
						return;
					}
					else
					{
						// Leaving the old share releases one holder. When that was the last
						// holder, the variable and its name go with it.
						--tempvariable.sharetimes;
						if (tempvariable.sharetimes < 1)
						{
							shareNameComboBox.Items.Remove(tempvariable.sharename);
							variables.RemoveAt(index);
						}
						else
						{
							variables[index] = tempvariable;
						}
					}

					// The new shared variable takes its type, value, database field and date
					// format from the current controls, with the serial, keyboard and offset
					// settings reset.
					CommonClass.Variable v = new CommonClass.Variable();
					v.type = typeComboBox.SelectedIndex;
					v.id = GetNextVariableId();
					v.status = 0;
					v.sharename = shareNameComboBox.Text;
					v.sharetimes = 1;
					v.data = valueTextBox.Text;
					v.serialtype = 0;
					v.serialstep = 1;
					v.fixedlength = 0;
					v.serialchars = LocalizedText.StringTable.Get(1002);
					v.databasefield = fieldComboBox.SelectedIndex;
					v.keyboardprompt = "";
					v.datetimetype = dateFormatComboBox.SelectedIndex;
					v.datetimeoffset = 0;
					variables.Add(v);
					// The row is repointed at the new variable so that later lookups by Tag find
					// it.
					itemsListView.SelectedItems[0].Tag = (v.id);
				}
				else
				{
					// The name is already listed, so the row joins the existing share instead of
					// creating one. Nothing happens when the row's variable already carries that
					// name.
					int tempid = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
					int index2 = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
					CommonClass.Variable tempvariable2 = variables[index2];
					if (string.Compare(tempvariable2.sharename, shareNameComboBox.Text) != 0)
					{
						//远减
						if (tempvariable2.sharename.Length > 0)
						{
							--tempvariable2.sharetimes;
							variables[index2] = tempvariable2;
						}
						//近加
						index2 = variables.FindIndex(delegate (CommonClass.Variable a) { return a.sharename.Length > 0 & a.sharename == shareNameComboBox.Text; });
						// The first variable carrying the name is the one joining rows point at.
						// Its count rises, and the row's Tag and the type, date format, field and
						// value controls are loaded from it.
						if (index2 > -1)
						{
							tempvariable2 = variables[index2];
							++tempvariable2.sharetimes;
							variables[index2] = tempvariable2;

							//调整UI 为 id sharename sharetimes，data
							itemsListView.SelectedItems[0].Tag = (tempvariable2.id);
							typeComboBox.SelectedIndex = tempvariable2.type;
							// Only the date format (type 2) or the database field (type 3) is
							// restored alongside the type.
							if (typeComboBox.SelectedIndex == 2)
							{
								dateFormatComboBox.SelectedIndex = tempvariable2.datetimetype;
							}
							else if (typeComboBox.SelectedIndex == 3)
							{
								// The guard stops a stored field index past the end of the current
								// field list from being assigned, which would throw.
								if (fieldComboBox.Items.Count > tempvariable2.databasefield)
								{
									fieldComboBox.SelectedIndex = tempvariable2.databasefield;
								}
							}
							valueTextBox.Text = (tempvariable2.data);
						}

						//刷没有id没有sharename的

						int index3 = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
						// The row's former variable is looked up again by its old id because the
						// steps above may have changed list positions. It is discarded when it was
						// unshared or its count fell below one, and in the second case its name
						// also leaves the combo box.
						if (index3 > -1)
						{
							if (variables[index3].sharename.Length == 0 || variables[index3].sharetimes < 1)
							{
								if (variables[index3].sharetimes < 1 & variables[index3].sharename.Length > 0)
								{
									shareNameComboBox.Items.Remove(variables[index3].sharename);
                                }
								variables.RemoveAt(index3);
							}
						}
					}
				}
			}
			else
			{
				// An empty box means the row stops sharing. A variable that was never shared is
				// left as it is. Otherwise one holder is released and the row gets a fresh
				// unshared variable with sharetimes 0, built from the current controls.
				int id = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
				int index = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == id; });
				if (index == -1)
				{
					System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(46338));
					return;
				}
				CommonClass.Variable oldvariable = variables[index];
				if (oldvariable.sharename.Length == 0)
				{
					return;
				}
				--oldvariable.sharetimes;
				if (oldvariable.sharetimes < 1)
				{
					shareNameComboBox.Items.Remove(oldvariable.sharename);
					variables.RemoveAt(index);
				}
				else
				{
					variables[index] = oldvariable;
				}
				CommonClass.Variable v = new CommonClass.Variable();
				v.type = typeComboBox.SelectedIndex;
				v.id = GetNextVariableId();
				v.status = 0;
				v.sharename = "";
				v.sharetimes = 0;
				v.data = valueTextBox.Text;
				v.serialtype = 0;
				v.serialstep = 1;
				v.fixedlength = 0;
				v.serialchars = LocalizedText.StringTable.Get(1002);
				v.databasefield = fieldComboBox.SelectedIndex;
				v.keyboardprompt = "";
				v.datetimetype = dateFormatComboBox.SelectedIndex;
				v.datetimeoffset = 0;
				variables.Add(v);
				itemsListView.SelectedItems[0].Tag = (v.id);
			}
		}

		/// <summary>
		/// Runs the same matching as the OK path, so a share name can take effect without the
		/// dialog closing.
		/// </summary>
		private void HandleApplyShare(object sender, System.EventArgs e)
		{
			UpdateShareVariables();
		}

		/// <summary>
		/// Applies a changed share name to the selected row by the same steps as the listed-name
		/// branch of UpdateShareVariables, without checking that the name is listed. With an empty
		/// box, the search for a holder cannot match because it requires a non-empty name, so only
		/// the old share is released.
		/// </summary>
		private void ReleaseShareOnDeselect(object sender, System.EventArgs e)
		{
			int tempid = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
			int index = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
			CommonClass.Variable tempvariable = variables[index];
			if (string.Compare(tempvariable.sharename, shareNameComboBox.Text) != 0)
			{
				//远减
				if (tempvariable.sharename.Length > 0)
				{
					--tempvariable.sharetimes;
					variables[index] = tempvariable;
				}
				//近加
				index = variables.FindIndex(delegate (CommonClass.Variable a) { return a.sharename.Length > 0 & a.sharename == shareNameComboBox.Text; });
				if (index > -1)
				{
					tempvariable = variables[index];
					++tempvariable.sharetimes;
					variables[index] = tempvariable;

					//调整UI 为 id sharename sharetimes，data
					itemsListView.SelectedItems[0].Tag = (tempvariable.id);
					typeComboBox.SelectedIndex = tempvariable.type;
					if (typeComboBox.SelectedIndex == 2)
					{
						dateFormatComboBox.SelectedIndex = tempvariable.datetimetype;
					}
					else if (typeComboBox.SelectedIndex == 3)
					{
						if (fieldComboBox.Items.Count > tempvariable.databasefield)
						{
							fieldComboBox.SelectedIndex = tempvariable.databasefield;
						}
					}
					valueTextBox.Text = (tempvariable.data);
				}

				//刷没有id没有sharename的
				
				int index2 = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
				if (index2 > -1)
				{
					// '|' evaluates both sides, which gives the same result as the '||' used in
					// UpdateShareVariables.
					if (variables[index2].sharename.Length == 0 | variables[index2].sharetimes < 1)
					{
						if (variables[index2].sharetimes < 1 & variables[index2].sharename.Length > 0)
						{
							shareNameComboBox.Items.Remove(variables[index2].sharename);
						}
						variables.RemoveAt(index2);
                    }
				}
				
			}
		}
		
		/// <summary>
		/// Edits the selected row's variable in datachildoptionsForm. The dialog's Variable
		/// replaces the list entry only when the dialog ends with DialogResult.Yes; any other
		/// result discards the edits.
		/// </summary>
		private void EditDataChildOptions(object sender, System.EventArgs e)
		{
			int tempid = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
			int index = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
			if (index == -1)
			{
				System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(274368));
				return;
			}
			datachildoptionsForm frm = new datachildoptionsForm();
			frm.Variable = variables[index];
			frm.ShowDialog();
			if (frm.DialogResult == System.Windows.Forms.DialogResult.Yes)
			{
				variables[index] = frm.Variable;
			}
		}




		/// <summary>
		/// Checks the required boxes, matches shares, prunes and spreads variables, then writes
		/// every control into TextObject and closes with DialogResult.Yes. A failed check shows a
		/// message in the language picked by the first letter of CommonClass.LannoVelLanguage,
		/// selects the tab holding the empty box and returns with the dialog still open.
		/// </summary>
		private void ValidateAndSaveText(object sender, System.EventArgs e)
		{

			//检查内容
			if (valueTextBox.TextLength == 0)
			{
				if (CommonClass.LannoVelLanguage.StartsWith("E") == true)
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(274406), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (CommonClass.LannoVelLanguage.StartsWith("V"))
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(274428), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(274450), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				tabControl1.SelectedIndex = 0;
				valueTextBox.Focus();
				return;
			}

			// These checks only reject empty boxes. A value that float.Parse or int.Parse cannot
			// read still throws further down.
			if (charGapTextBox.TextLength == 0 || lineGapTextBox.TextLength == 0 || widthTextBox.TextLength == 0 || lengthTextBox.TextLength == 0 || startTextBox.TextLength == 0 || countTextBox.TextLength == 0)
			{
				if (CommonClass.LannoVelLanguage.StartsWith("E") == true)
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(178984), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (CommonClass.LannoVelLanguage.StartsWith("V"))
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(274508), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(274450), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				tabControl1.SelectedIndex = 2;
				return;
			}

			if (startCharTextBox.TextLength == 0 || endCharTextBox.TextLength == 0)
			{
				if (CommonClass.LannoVelLanguage.StartsWith("E") == true)
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(178984), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (CommonClass.LannoVelLanguage.StartsWith("V"))
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(274508), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(null, LocalizedText.StringTable.Get(274450), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				tabControl1.SelectedIndex = 3;
				return;
			}

			// Share matching must run before pruning, because it can repoint the selected row's
			// Tag at a different variable id.
			UpdateShareVariables();

			if (firstfont)
			{
				TextObject.enable = true;
			}



			//重新给textobject的变量集合赋值
			string tempids = "";
			// Builds a ';'-joined list of every row's id: rows tagged 3 and 7 give "3;7;". The
			// same string is stored as TextObject.datachild_IDs.
			foreach (ListViewItem lvi in itemsListView.Items)
			{
				tempids += lvi.Tag + ";";
			}
			string[] temparray = tempids.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			// Variables that no row refers to are dropped. The loop walks backwards so that
			// removals do not shift entries still to be visited.
			for (int j = variables.Count - 1; j >= 0; j--)
			{
				CommonClass.Variable v = variables[j];
				bool isexist = false;
				for (int i = 0; i < temparray.Length; i++)
				{
					string s = temparray[i];
					if (string.Compare(s, variables[j].id.ToString())== 0)
					{
						isexist = true;
						break;
					}
				}
				if (isexist == false)
				{
					variables.Remove(v);
				}
			}



			// Each shared variable overwrites the same-named variables on every other label
			// object. Those variables keep their own id so their rows still resolve.
			foreach (CommonClass.Variable oldv in variables)
			{

				if (oldv.sharename.Length > 0)
				{
					foreach (LabelObject lo in LabelObjectList)
					{
						if (lo.id != TextObject.id)
						{
							for (int j = 0; j < lo.Variables.Count; j++)
							{
								CommonClass.Variable v = lo.Variables[j];
								if (v.sharename.Length > 0 && string.Compare(oldv.sharename, v.sharename) == 0)
								{
									int id = v.id;
									v = oldv;
									v.id = id;
									lo.Variables[j] = v;
								}
							}
						}
					}
				}
			}

			TextObject.Variables = variables;
			TextObject.datachild_IDs = tempids;
			TextObject.direction = directionComboBox.SelectedIndex;
			string tempstr = fontModeComboBox.Text;
			// The placeholder "[System Setting font]" is replaced by a default font name chosen
			// for the current value text, but only when firstfont is set; otherwise the literal is
			// stored.
			if (firstfont && string.Compare(tempstr, "[System Setting font]") == 0)
			{
				tempstr = CommonClass.getDefaultFontname(valueTextBox.Text);
			}
			TextObject.textfont = tempstr;
			TextObject.fontstyle = styleComboBox.SelectedIndex;
			// The invariant culture makes a dot the decimal separator here, whatever the system
			// locale.
			TextObject.fontsize = float.Parse(sizeComboBox.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.blackbackground = flagCheckBox.Checked;
			TextObject.textusetemplate = enableCheckBox.Checked;
			TextObject.texttemplate = pickTextBox.Text;
			TextObject.chargap = float.Parse(charGapTextBox.Text, CultureInfo.InvariantCulture.NumberFormat);
			// The numeric's decimal Value goes through an invariant string so it can be read as a
			// float.
			TextObject.charHZoom = float.Parse(lineGapNumeric.Value.ToString(CultureInfo.InvariantCulture.NumberFormat), CultureInfo.InvariantCulture.NumberFormat);
			TextObject.linegapindex = lineGapComboBox.SelectedIndex;
			TextObject.linegap = float.Parse(lineGapTextBox.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.processasciicontrolchar = asciiControlCheckBox.Checked;
			TextObject.transparent = keepCheckBox.Checked;
			TextObject.disallowprint = escapeCheckBox.Checked;
			TextObject.disallowdrag = hexCheckBox.Checked;
			TextObject.texttype = textTypeComboBox.SelectedIndex;
			TextObject.texttextalign = alignComboBox.SelectedIndex;
			TextObject.texttextvalign = caseComboBox.SelectedIndex;
			TextObject.textwidth = float.Parse(widthTextBox.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.textwidthbeyound = widthBeyondComboBox.SelectedIndex;
			TextObject.textmaxline = int.Parse(limitNumeric.Value.ToString(CultureInfo.InvariantCulture.NumberFormat), CultureInfo.InvariantCulture.NumberFormat);
			TextObject.circularradius = float.Parse(lengthTextBox.Text, CultureInfo.InvariantCulture.NumberFormat);
			// These two use int.Parse with the current culture, unlike the float fields.
			TextObject.textradian = int.Parse(startTextBox.Text);
			TextObject.textstartangle = int.Parse(countTextBox.Text);
			TextObject.rewindingdirection = wrapComboBox.SelectedIndex;
			TextObject.literaldirection = trimComboBox.SelectedIndex;
			TextObject.textcolor = textColorComboBox.BackColor;
			TextObject.textoutline = extraCheckBox.Checked;
			TextObject.textoutline_lineWidth = int.Parse(repeatNumeric.Value.ToString());
			TextObject.textoutline_lineStyle = patternComboBox.SelectedIndex;
			TextObject.textoutline_lineColor = row2Combo.BackColor;
			TextObject.Xposition = float.Parse(startCharTextBox.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.Yposition = float.Parse(endCharTextBox.Text, CultureInfo.InvariantCulture.NumberFormat);

			// A specific printer is stored only when CommonClass.defaultysms is 2; in other modes
			// the stored printer is left unchanged.
			if (CommonClass.defaultysms == 2)
			{
				if (codeComboBox.SelectedIndex > 0)
				{
					try
					{
						// Entries have the form "name;port". For example, "P1;USB001" gives the
						// name "P1" and the port ";USB001", since the port substring starts at the
						// last semicolon. An entry without ';' makes Substring throw, and the
						// empty catch leaves the old values.
						string printer = codeComboBox.Items[codeComboBox.SelectedIndex].ToString();
						string printername = printer.Substring(0, printer.LastIndexOf(";"));
						string printport = printer.Substring(printer.LastIndexOf(";"));
						TextObject.Specifiedprintername = printername;
						TextObject.Specifiedprinterport = printport;
					}
					catch { }
				}
				else
				{
					// Index 0 clears any chosen printer.
					TextObject.Specifiedprintername = "";
					TextObject.Specifiedprinterport = "";
				}
			}

			//对于编组的对象，还要给编组对象赋值
			if (TextObject.groupidlist.Count > 0)
			{
				// Only the innermost group, the last id in groupidlist, is matched. Other objects
				// in it receive the colour, transparency, print and drag flags, but no text
				// settings.
				int tempgroupid = TextObject.groupidlist[TextObject.groupidlist.Count - 1];
				foreach (LabelObject lo in LabelObjectList)
				{
					if (TextObject.id != lo.id)
					{
						if (lo.groupidlist.Count > 0)
						{
							int lastgroupid = lo.groupidlist[lo.groupidlist.Count - 1];
							if (tempgroupid == lastgroupid)
							{
								lo.textcolor = TextObject.textcolor;
								lo.transparent = TextObject.transparent;
								lo.disallowprint = TextObject.disallowprint;
								lo.disallowdrag = TextObject.disallowdrag;
							}
						}
					}
				}
			}

			// DialogResult is set before Close so the caller sees Yes and can read TextObject.
			this.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Close();
		}

		private void OnCancelClick(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.No;
			this.Close();
		}

		/// <summary>
		/// Makes the font size, style, character-gap and lineGapNumeric controls visible.
		/// </summary>
		private void ShowFontControls(object sender, System.EventArgs e)
		{
			sizeComboBox.Visible = true;
			sizeLabel.Visible = true;
			styleComboBox.Visible = true;
			styleLabel.Visible = true;
			ckTextBold.Visible = true;
			fontStyleOption.Visible = true;
			charGapTextBox.Visible = true;
			charGapLabel.Visible = true;
			lineGapNumeric.Visible = true;
		}

		private void UpdateLineGapVisibility(object sender, System.EventArgs e)
		{
			// The custom value box is shown only for index 3. ValidateAndSaveText still requires
			// it to be non-empty and parses it whatever the index.
			if (lineGapComboBox.SelectedIndex == 3)
			{
				lineGapTextBox.Visible = true;
				lineGapValueLabel.Visible = true;
			}
			else
			{
				lineGapTextBox.Visible = false;
				lineGapValueLabel.Visible = false;
			}
		}

		/// <summary>
		/// Switches between three control sets. Index 0 shows the template check box and picker, 1
		/// shows the width, overflow and line-limit controls, and 2 shows the radius, start, count,
		/// wrap and trim controls; any other index changes nothing.
		/// </summary>
		private void UpdateTextTypeVisibility(object sender, System.EventArgs e)
		{
			if (textTypeComboBox.SelectedIndex == 0)
			{
				caseLabel.Visible = false;
				widthTextBox.Visible = false;
				widthLabel.Visible = false;
				widthBeyondLabel.Visible = false;
				widthBeyondComboBox.Visible = false;
				limitLabel.Visible = false;
				limitNumeric.Visible = false;

				lengthLabel.Visible = false;
				lengthUnitLabel.Visible = false;
				startLabel.Visible = false;
				startUnitLabel.Visible = false;
				countLabel.Visible = false;
				countUnitLabel.Visible = false;
				wrapLabel.Visible = false;
				trimLabel.Visible = false;
				lengthTextBox.Visible = false;
				startTextBox.Visible = false;
				countTextBox.Visible = false;
				wrapComboBox.Visible = false;
				trimComboBox.Visible = false;

				enableCheckBox.Visible = true;
				pickTextBox.Visible = true;
				pickButton.Visible = true;

				this.AcceptButton = this.okButton;
			}
			else if (textTypeComboBox.SelectedIndex == 1)
			{
				caseLabel.Visible = true;
				widthTextBox.Visible = true;
				widthLabel.Visible = true;
				widthBeyondLabel.Visible = true;
				widthBeyondComboBox.Visible = true;
				limitLabel.Visible = true;
				limitNumeric.Visible = true;

				lengthLabel.Visible = false;
				lengthUnitLabel.Visible = false;
				startLabel.Visible = false;
				startUnitLabel.Visible = false;
				countLabel.Visible = false;
				countUnitLabel.Visible = false;
				wrapLabel.Visible = false;
				trimLabel.Visible = false;
				lengthTextBox.Visible = false;
				startTextBox.Visible = false;
				countTextBox.Visible = false;
				wrapComboBox.Visible = false;
				trimComboBox.Visible = false;

				enableCheckBox.Visible = false;
				pickTextBox.Visible = false;
				pickButton.Visible = false;

				// With no accept button, Enter in a type-1 text box is not turned into an OK
				// click.
				this.AcceptButton = null;

			}
			else if (textTypeComboBox.SelectedIndex == 2)
			{
				caseLabel.Visible = false;
				widthTextBox.Visible = false;
				widthLabel.Visible = false;
				widthBeyondLabel.Visible = false;
				widthBeyondComboBox.Visible = false;
				limitLabel.Visible = false;
				limitNumeric.Visible = false;

				lengthLabel.Visible = true;
				lengthUnitLabel.Visible = true;
				startLabel.Visible = true;
				startUnitLabel.Visible = true;
				countLabel.Visible = true;
				countUnitLabel.Visible = true;
				wrapLabel.Visible = true;
				trimLabel.Visible = true;
				lengthTextBox.Visible = true;
				startTextBox.Visible = true;
				countTextBox.Visible = true;
				wrapComboBox.Visible = true;
				trimComboBox.Visible = true;

				enableCheckBox.Visible = false;
				pickTextBox.Visible = false;
				pickButton.Visible = false;

				this.AcceptButton = this.okButton;
			}
		}



		private void OnTextBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (textTypeComboBox.SelectedIndex == 0)
			{
				// For text type 0 the Enter character (13) is swallowed.
				if (e.KeyChar == Convert.ToChar(13))
				{
					e.Handled = true;
				}
			}
			// Ctrl+A arrives as character 1 and selects the whole text. The sender must be a
			// TextBox, or the cast throws.
			if (e.KeyChar == 1)
			{
				((TextBox)sender).SelectAll();
				e.Handled = true;
			}
		}

		private void UpdateWidthBeyondVisibility(object sender, System.EventArgs e)
		{
			// Overflow choice 0 enables lineGapNumeric, whose value is saved as charHZoom, and
			// shows the line limit only for text type 1. Any other choice disables the numeric and
			// hides the limit.
			if (widthBeyondComboBox.SelectedIndex == 0)
			{
				lineGapNumeric.Enabled = true;
				if (textTypeComboBox.SelectedIndex == 1)
				{
					limitLabel.Visible = true;
					limitNumeric.Visible = true;
				}
				else
				{
					limitLabel.Visible = false;
					limitNumeric.Visible = false;
				}
			}
			else
			{
				lineGapNumeric.Enabled = false;
				limitLabel.Visible = false;
				limitNumeric.Visible = false;
			}
		}

		private void PickTextColor(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The chosen colour is kept in textColorComboBox.BackColor, which ValidateAndSaveText
			// saves as textcolor. Cancelling the dialog leaves it unchanged.
			if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				textColorComboBox.BackColor = colorDialog1.Color;
			}
		}

		private void OnNumericKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// This handler and OnIntegerKeyPress both go through the same
			// CommonClass.TextBoxOnlyInputNum filter.
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnIntegerKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnDecimalKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Allows digits, Backspace, '.' and '-'. A dot is refused while the box is empty
			// or already holds one.
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != '.' && e.KeyChar != '-')
			{
				e.Handled = true;
			}
			// Trim makes a box that holds only spaces count as empty for this rule.
			if (e.KeyChar == '.' && ((TextBox)sender).Text.Trim() == "")
			{
				e.Handled = true;
			}
			if (e.KeyChar == '.' && ((TextBox)sender).Text.Contains(".") == true)
			{
				e.Handled = true;
			}
		}
	}
}
