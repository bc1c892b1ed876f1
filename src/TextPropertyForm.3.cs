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

		private void UpdateShareVariables()
		{
			if (shareNameComboBox.Text.Length > 0)
			{
				// A share name not yet in the list starts a new share. An unshared variable simply
				// takes the name; a shared one leaves its old share and is replaced by a fresh
				// variable holding the name with sharetimes 1.
				if (!shareNameComboBox.Items.Contains(shareNameComboBox.Text))
				{
					shareNameComboBox.Items.Add(shareNameComboBox.Text);
					// Requires a selected item in itemsListView, since SelectedItems[0] throws
					// when nothing is selected. The item's Tag holds the id of its entry in
					// variables.
					int tempid = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
					int index = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
					if (index == -1)
					{
						System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(46300));
						return;
					}
					CommonClass.Variable tempvariable = variables[index];
					if (tempvariable.sharename.Length == 0)
					{
						tempvariable.sharename = shareNameComboBox.Text;
						++tempvariable.sharetimes;
						variables[index] = tempvariable;
						return;
					}
					else
					{
						// Leaving the old share: the variable and its name are dropped once no
						// user is left, otherwise the lowered count is stored back.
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
					// The list item now points at the new variable's id, so later lookups by Tag
					// find it.
					itemsListView.SelectedItems[0].Tag = (v.id);
				}
				else
				{
					int tempid = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
					int index2 = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
					CommonClass.Variable tempvariable2 = variables[index2];
					// Joining an existing share name: the old share is released first, then the
					// variable already carrying the new name gains one user.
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
						if (index2 > -1)
						{
							tempvariable2 = variables[index2];
							++tempvariable2.sharetimes;
							variables[index2] = tempvariable2;

							//调整UI 为 id sharename sharetimes，data
							itemsListView.SelectedItems[0].Tag = (tempvariable2.id);
							typeComboBox.SelectedIndex = tempvariable2.type;
							if (typeComboBox.SelectedIndex == 2)
							{
								dateFormatComboBox.SelectedIndex = tempvariable2.datetimetype;
							}
							else if (typeComboBox.SelectedIndex == 3)
							{
								// Guards against a stored field index past the current field list.
								if (fieldComboBox.Items.Count > tempvariable2.databasefield)
								{
									fieldComboBox.SelectedIndex = tempvariable2.databasefield;
								}
							}
							valueTextBox.Text = (tempvariable2.data);
						}

						//刷没有id没有sharename的

						int index3 = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == tempid; });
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
				int id = (Convert.ToInt32(itemsListView.SelectedItems[0].Tag));
				int index = variables.FindIndex(delegate (CommonClass.Variable a) { return a.id == id; });
				if (index == -1)
				{
					System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.Get(46338));
					return;
				}
				CommonClass.Variable oldvariable = variables[index];
				// An unshared variable needs no change when the share name is cleared.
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
				// After leaving the share, the item gets a private copy of the current values with
				// no share name and sharetimes 0.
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

		private void HandleApplyShare(object sender, System.EventArgs e)
		{
			UpdateShareVariables();
		}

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
			// Only a Yes result writes the edited variable back; any other result leaves it
			// unchanged.
			if (frm.DialogResult == System.Windows.Forms.DialogResult.Yes)
			{
				variables[index] = frm.Variable;
			}
		}




		private void ValidateAndSaveText(object sender, System.EventArgs e)
		{

			//检查内容
			if (valueTextBox.TextLength == 0)
			{
				// The message text and caption follow the language prefix; any other prefix gets
				// the Chinese caption.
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
				TabControl1.SelectedIndex = 0;
				valueTextBox.Focus();
				return;
			}

			// Only emptiness is checked here. The fields are parsed further down, and a failed
			// parse throws out of this handler. Each failed check switches to the tab holding the
			// empty field.
			if (txboCharSpace.TextLength == 0 || textboxlinedistance.TextLength == 0 || txboWidth.TextLength == 0 || trboCircularRadius.TextLength == 0 || trboCircularWordRadian.TextLength == 0 || trboCircularStartAngle.TextLength == 0)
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
				TabControl1.SelectedIndex = 2;
				return;
			}

			if (trboX.TextLength == 0 || trboY.TextLength == 0)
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
				TabControl1.SelectedIndex = 3;
				return;
			}

			// Runs before the id list is rebuilt so that item Tags already point at the final
			// shared or private variables.
			UpdateShareVariables();

			if (firstfont)
			{
				TextObject.enable = true;
			}



			//重新给textobject的变量集合赋值
			string tempids = "";
			foreach (ListViewItem lvi in itemsListView.Items)
			{
				// Builds a ';'-terminated id list, e.g. Tags 3 and 7 give "3;7;".
				// RemoveEmptyEntries drops the trailing empty piece. The same string is stored in
				// datachild_IDs.
				tempids += lvi.Tag + ";";
			}
			string[] temparray = tempids.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
			// Walks backwards so removing entries does not skip any. Variables no longer
			// referenced by any list item are discarded.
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



			// Copies each shared variable into every other label object's variable with the same
			// share name, keeping that object's own id so its references stay valid.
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
			TextObject.direction = cboDirection.SelectedIndex;
			string tempstr = cboFontName.Text;
			// On a first font the placeholder entry is replaced by the default font chosen for the
			// current data text.
			if (firstfont && string.Compare(tempstr, "[System Setting font]") == 0)
			{
				tempstr = CommonClass.getDefaultFontname(tboData.Text);
			}
			TextObject.textfont = tempstr;
			TextObject.fontstyle = cboFontstyle.SelectedIndex;
			// Invariant culture makes '.' the decimal separator whatever the system locale.
			TextObject.fontsize = float.Parse(ctrboFonsize.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.blackbackground = chboBlackBackGround.Checked;
			TextObject.textusetemplate = cbUseTemplate.Checked;
			TextObject.texttemplate = tbTemplate.Text;
			TextObject.chargap = float.Parse(txboCharSpace.Text, CultureInfo.InvariantCulture.NumberFormat);
			// The decimal control value goes through an invariant string so it parses back without
			// locale effects.
			TextObject.charHZoom = float.Parse(textvaluehspace.Value.ToString(CultureInfo.InvariantCulture.NumberFormat), CultureInfo.InvariantCulture.NumberFormat);
			TextObject.linegapindex = cbolinegap.SelectedIndex;
			TextObject.linegap = float.Parse(textboxlinedistance.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.processasciicontrolchar = asciiControlCheckBox.Checked;
			TextObject.transparent = cbotransparent.Checked;
			TextObject.disallowprint = cboDisallowPrint.Checked;
			TextObject.disallowdrag = cboDisallowDrag.Checked;
			TextObject.texttype = cboTextType.SelectedIndex;
			TextObject.texttextalign = cboTextHorizontalAlignment.SelectedIndex;
			TextObject.texttextvalign = cboTextVerticalAlignment.SelectedIndex;
			TextObject.textwidth = float.Parse(txboWidth.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.textwidthbeyound = cboWidthBeyound.SelectedIndex;
			TextObject.textmaxline = int.Parse(textbosmaxline.Value.ToString(CultureInfo.InvariantCulture.NumberFormat), CultureInfo.InvariantCulture.NumberFormat);
			TextObject.circularradius = float.Parse(trboCircularRadius.Text, CultureInfo.InvariantCulture.NumberFormat);
			// These two parse as integers with the current culture, so a decimal value is rejected
			// here.
			TextObject.textradian = int.Parse(trboCircularWordRadian.Text);
			TextObject.textstartangle = int.Parse(trboCircularStartAngle.Text);
			TextObject.rewindingdirection = cbcircularWordArrange.SelectedIndex;
			TextObject.literaldirection = cboWordRotation.SelectedIndex;
			TextObject.textcolor = btnColor.BackColor;
			TextObject.textoutline = chboTextOutline.Checked;
			TextObject.textoutline_lineWidth = int.Parse(nudTextOutline.Value.ToString());
			TextObject.textoutline_lineStyle = cboTextOutline.SelectedIndex;
			TextObject.textoutline_lineColor = TextOutlineLineColor.BackColor;
			TextObject.Xposition = float.Parse(trboX.Text, CultureInfo.InvariantCulture.NumberFormat);
			TextObject.Yposition = float.Parse(trboY.Text, CultureInfo.InvariantCulture.NumberFormat);

			// A target printer is stored only in this mode. Index 0 means none and clears both
			// fields.
			if (CommonClass.defaultysms == 2)
			{
				if (cbPrinter.SelectedIndex > 0)
				{
					try
					{
						string printer = cbPrinter.Items[cbPrinter.SelectedIndex].ToString();
						// Items are "name;port" split at the last ';'. The port keeps the
						// separator, e.g. "P1;LPT1" gives name "P1" and port ";LPT1". An item
						// without ';' throws inside the try, and the stored values stay unchanged.
						string printername = printer.Substring(0, printer.LastIndexOf(";"));
						string printport = printer.Substring(printer.LastIndexOf(";"));
						TextObject.Specifiedprintername = printername;
						TextObject.Specifiedprinterport = printport;
					}
					catch { }
				}
				else
				{
					TextObject.Specifiedprintername = "";
					TextObject.Specifiedprinterport = "";
				}
			}

			//对于编组的对象，还要给编组对象赋值
			if (TextObject.groupidlist.Count > 0)
			{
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

			this.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Close();
		}

		private void OnCancelClick(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.No;
			this.Close();
		}

		private void ShowFontControls(object sender, System.EventArgs e)
		{
			ctrboFonsize.Visible = true;
			L7.Visible = true;
			cboFontstyle.Visible = true;
			label2.Visible = true;
			ckTextBold.Visible = true;
			fontStyleOption.Visible = true;
			txboCharSpace.Visible = true;
			labeldistance.Visible = true;
			textvaluehspace.Visible = true;
		}

		private void UpdateLineGapVisibility(object sender, System.EventArgs e)
		{
			// Index 3 is the only line-gap choice that uses an explicit distance.
			if (cbolinegap.SelectedIndex == 3)
			{
				textboxlinedistance.Visible = true;
				labellinedistance.Visible = true;
			}
			else
			{
				textboxlinedistance.Visible = false;
				labellinedistance.Visible = false;
			}
		}

		private void UpdateTextTypeVisibility(object sender, System.EventArgs e)
		{
			if (cboTextType.SelectedIndex == 0)
			{
				labelalign.Visible = false;
				txboWidth.Visible = false;
				lblWidth.Visible = false;
				labelparagraphsettings.Visible = false;
				cboWidthBeyound.Visible = false;
				labelSmallerCharHSpace.Visible = false;
				textbosmaxline.Visible = false;

				labelCircularRadius.Visible = false;
				labelCircularRadiusUnit.Visible = false;
				labelCircularWordRadian.Visible = false;
				labelCircularWordRadianUnit.Visible = false;
				labelCircularStartAngle.Visible = false;
				labelCircularStartAngleUnit.Visible = false;
				labelWordArrange.Visible = false;
				labelliteraldirection.Visible = false;
				trboCircularRadius.Visible = false;
				trboCircularWordRadian.Visible = false;
				trboCircularStartAngle.Visible = false;
				cbcircularWordArrange.Visible = false;
				cboWordRotation.Visible = false;

				cbUseTemplate.Visible = true;
				tbTemplate.Visible = true;
				btnCreateTemplate.Visible = true;

				// Paragraph type clears AcceptButton, so Enter is not taken as OK; the other types
				// restore it.
				this.AcceptButton = this.OK;
			}
			else if (cboTextType.SelectedIndex == 1)
			{
				labelalign.Visible = true;
				txboWidth.Visible = true;
				lblWidth.Visible = true;
				labelparagraphsettings.Visible = true;
				cboWidthBeyound.Visible = true;
				labelSmallerCharHSpace.Visible = true;
				textbosmaxline.Visible = true;

				labelCircularRadius.Visible = false;
				labelCircularRadiusUnit.Visible = false;
				labelCircularWordRadian.Visible = false;
				labelCircularWordRadianUnit.Visible = false;
				labelCircularStartAngle.Visible = false;
				labelCircularStartAngleUnit.Visible = false;
				labelWordArrange.Visible = false;
				labelliteraldirection.Visible = false;
				trboCircularRadius.Visible = false;
				trboCircularWordRadian.Visible = false;
				trboCircularStartAngle.Visible = false;
				cbcircularWordArrange.Visible = false;
				cboWordRotation.Visible = false;

				cbUseTemplate.Visible = false;
				tbTemplate.Visible = false;
				btnCreateTemplate.Visible = false;

				this.AcceptButton = null;

			}
			else if (cboTextType.SelectedIndex == 2)
			{
				labelalign.Visible = false;
				txboWidth.Visible = false;
				lblWidth.Visible = false;
				labelparagraphsettings.Visible = false;
				cboWidthBeyound.Visible = false;
				labelSmallerCharHSpace.Visible = false;
				textbosmaxline.Visible = false;

				labelCircularRadius.Visible = true;
				labelCircularRadiusUnit.Visible = true;
				labelCircularWordRadian.Visible = true;
				labelCircularWordRadianUnit.Visible = true;
				labelCircularStartAngle.Visible = true;
				labelCircularStartAngleUnit.Visible = true;
				labelWordArrange.Visible = true;
				labelliteraldirection.Visible = true;
				trboCircularRadius.Visible = true;
				trboCircularWordRadian.Visible = true;
				trboCircularStartAngle.Visible = true;
				cbcircularWordArrange.Visible = true;
				cboWordRotation.Visible = true;

				cbUseTemplate.Visible = false;
				tbTemplate.Visible = false;
				btnCreateTemplate.Visible = false;

				this.AcceptButton = this.OK;
			}
		}



		private void OnTextBoxKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (cboTextType.SelectedIndex == 0)
			{
				// Single-line type swallows Enter so no line break can be typed.
				if (e.KeyChar == Convert.ToChar(13))
				{
					e.Handled = true;
				}
			}
			// Char 1 is Ctrl+A; it selects all the text instead of inserting a control character.
			if (e.KeyChar == 1)
			{
				((TextBox)sender).SelectAll();
				e.Handled = true;
			}
		}

		private void UpdateWidthBeyondVisibility(object sender, System.EventArgs e)
		{
			// Index 0 enables horizontal zoom. The max-line controls appear only for paragraph
			// type.
			if (cboWidthBeyound.SelectedIndex == 0)
			{
				textvaluehspace.Enabled = true;
				if (cboTextType.SelectedIndex == 1)
				{
					labelSmallerCharHSpace.Visible = true;
					textbosmaxline.Visible = true;
				}
				else
				{
					labelSmallerCharHSpace.Visible = false;
					textbosmaxline.Visible = false;
				}
			}
			else
			{
				textvaluehspace.Enabled = false;
				labelSmallerCharHSpace.Visible = false;
				textbosmaxline.Visible = false;
			}
		}

		private void PickTextColor(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (ColorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				btnColor.BackColor = ColorDialog.Color;
			}
		}

		private void OnNumericKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnIntegerKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			CommonClass.TextBoxOnlyInputNum(sender, e);
		}

		private void OnDecimalKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Allows digits, Backspace, '.' and '-'. A dot is refused while txboCharSpace is empty
			// or already holds one.
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != '.' && e.KeyChar != '-')
			{
				e.Handled = true;
			}
			if (e.KeyChar == '.' && txboCharSpace.Text.Trim() == "")
			{
				e.Handled = true;
			}
			if (e.KeyChar == '.' && txboCharSpace.Text.Contains(".") == true)
			{
				e.Handled = true;
			}
		}
	}
}
