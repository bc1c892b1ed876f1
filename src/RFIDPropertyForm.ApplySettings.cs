/*
 * Validates the RFID property dialog and, only if every check passes, copies the dialog's controls
 * into RFIDObject and closes with DialogResult.Yes. ValidateAndSave runs its checks in a fixed
 * order. The first one that fails shows an error box, moves to the relevant tab and control, and
 * returns, leaving the form open with nothing written. After validation, the variables in
 * partVariables are pruned to those still listed in variableList. Variables with a share name are
 * pushed into same-named variables of the other objects in LabelObjectList. Finally every setting
 * is stored, and some read-ID settings are also mirrored into the form's own fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;



namespace LannoVel
{
	public partial class RFIDPropertyForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each error branch picks its message the same way: one text if
		/// CommonClass.LannoVelLanguage starts with the first prefix string, another if it starts
		/// with the second, otherwise a third text with a different caption. Only the message and
		/// caption ids differ between branches.
		/// </summary>
		private void ValidateAndSave(System.Object sender, System.EventArgs e)
		{
			// When either encode option is on, the result text must be at least 16 characters. For
			// example, a 15-character result is rejected here even if it is valid hexadecimal.
			if (gjbEpcEncodeCheckBox.Checked || gjbUserEncodeCheckBox.Checked)
			{
				if (resultTextBox.TextLength < 16)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252274), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252320), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252368), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					// Errors about the data go back to the first tab and focus the data entry box
					// rather than the result box.
					mainTabs.SelectedIndex = 0;
					dataTextBox.Focus();
					return;
				}
			}
			// The start block is checked only while its box is enabled, so a disabled box with any
			// text passes this stage.
			if (hfStartBlockTextBox.Enabled)
			{
				// An empty box gets its own message here, before int.Parse runs, so it never falls
				// into the catch below.
				if (hfStartBlockTextBox.TextLength == 0)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252566), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252584), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252602), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					hfStartBlockTextBox.Focus();
					return;
				}
				try
				{
					// A parsed value such as "-1" reaches this branch. Text such as "abc", or a
					// number outside the int range, makes int.Parse throw and lands in the catch
					// instead.
					if (int.Parse(hfStartBlockTextBox.Text) < 0)
					{
						if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
						{
							System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252650), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
						else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
						{
							System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252668), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252686), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
						hfStartBlockTextBox.Focus();
						return;
					}
				}
				catch
				{
					// The catch covers any exception from the parse, and shows a non-numeric
					// message distinct from the negative-value one.
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252750), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252766), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(48316), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					hfStartBlockTextBox.Focus();
					return;
				}
			}
			// The 14443A encryption option decides which password rules apply. With it on, each
			// enabled key box must hold exactly 12 characters. With it off, the access password
			// boxes are checked instead. The kill password check after this if/else applies in
			// both cases.
			if (encrypt14443ACheckBox.Checked)
			{
				// The length must be exactly 12. Both 11 and 13 characters fail, and a disabled
				// box is skipped whatever its content.
				if (keyANewPwdTextBox.Enabled && keyANewPwdTextBox.TextLength != 12)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252782), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252804), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252826), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					keyANewPwdTextBox.Focus();
					return;
				}
				// All four key checks reuse the same three message ids and differ only in the box
				// that gets focus. They run in the order new A, old A, new B, old B, and only the
				// first failing box is reported.
				if (keyAOldPwdTextBox.Enabled && keyAOldPwdTextBox.TextLength != 12)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252782), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252804), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252826), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					keyAOldPwdTextBox.Focus();
					return;
				}
				if (keyBNewPwdTextBox.Enabled && keyBNewPwdTextBox.TextLength != 12)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252782), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252804), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252826), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					keyBNewPwdTextBox.Focus();
					return;
				}
				if (keyBOldPwdTextBox.Enabled && keyBOldPwdTextBox.TextLength != 12)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252782), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252804), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252826), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					keyBOldPwdTextBox.Focus();
					return;
				}
			}
			else
			{
				// Without 14443A encryption, the access passwords must be exactly 8 characters
				// when enabled. The fallback message reuses the id from the key checks.
				if (accessNewPwdTextBox.Enabled && accessNewPwdTextBox.TextLength != 8)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252874), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252894), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252826), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					accessNewPwdTextBox.Focus();
					return;
				}
				if (accessOldPwdTextBox.Enabled && accessOldPwdTextBox.TextLength != 8)
				{
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252874), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252894), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252826), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					accessOldPwdTextBox.Focus();
					return;
				}
			}
			// The kill password length is checked regardless of the encryption choice, but only
			// while its box is enabled.
			if (killPwdTextBox.Enabled && killPwdTextBox.TextLength != 8)
			{
				if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252914), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252942), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(252970), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				killPwdTextBox.Focus();
				return;
			}
			// An empty result skips the format checks entirely. Only data type indexes 1 and 2 are
			// checked; any other index accepts any text.
			if (resultTextBox.TextLength > 0)
			{
				if (dataTypeComboBox.SelectedIndex == 1)
				{
					// Data type 1 requires the whole result to pass CommonClass.IsHexadecimal.
					if (!CommonClass.IsHexadecimal(resultTextBox.Text))
					{
						if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
						{
							System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253028), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
						else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
						{
							System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253114), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
						else
						{
							System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253200), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
						mainTabs.SelectedIndex = 0;
						dataTextBox.Focus();
						return;
					}
				}
				else if (dataTypeComboBox.SelectedIndex == 2 &&
					!resultTextBox.Text.StartsWith(LocalizedText.StringTable.GetString(163356)) &&
					!resultTextBox.Text.StartsWith(LocalizedText.StringTable.GetString(115512)))
				{
					// This branch handles data type 2 when the result starts with neither of the
					// two accepted prefix strings.
					if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253472), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253602), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253732), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					}
					mainTabs.SelectedIndex = 0;
					dataTextBox.Focus();
					return;
				}
			}
			// Encoder type 3 requires a start block of at least 4. For example, 2 is rejected, and
			// 4 passes. This parse reads the box even when it is disabled.
			if (encoderTypeComboBox.SelectedIndex == 3 && int.Parse(hfStartBlockTextBox.Text) < 4)
			{
				if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253910), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253954), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(253998), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				// On failure the start block box is overwritten with a table string before focus
				// moves to it on the second tab, so the user sees a replacement value.
				mainTabs.SelectedIndex = 1;
				hfStartBlockTextBox.Text = LocalizedText.StringTable.GetString(5804);
				hfStartBlockTextBox.Focus();
				return;
			}
			// A path is required only when both read-ID-only and save-to-file are checked.
			if (readIdOnlyCheckBox.Checked && readIdSaveToFileCheckBox.Checked && readIdFilePathTextBox.TextLength == 0)
			{
				if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(254154), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(254180), LocalizedText.StringTable.GetString(23236), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				else
				{
					System.Windows.Forms.MessageBox.Show(null, LocalizedText.StringTable.GetString(254206), LocalizedText.StringTable.GetString(47020), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				mainTabs.SelectedIndex = 1;
				readIdFilePathTextBox.Focus();
				return;
			}
			// A missing file format is not an error: it is filled with a table string so that the
			// save step below stores a non-empty format.
			if (readIdOnlyCheckBox.Checked && readIdSaveToFileCheckBox.Checked && readIdFileFormatTextBox.TextLength == 0)
			{
				readIdFileFormatTextBox.Text = LocalizedText.StringTable.GetString(156224);
			}
			// ApplyShareName runs before partVariables is pruned and before share names are
			// propagated, so both of those steps see its result.
			ApplyShareName();
			// A newly created RFID object is switched on only once validation has passed.
			if (RfidNewSet)
			{
				RFIDObject.enable = true;
			}
			// The tag of every listed variable is joined with CommonClass.KeyID after each one.
			// Tags 3 and 7 give 3, separator, 7, separator. A null tag adds only a separator,
			// because concatenation treats null as empty.
			string parentids = "";
			foreach (ListViewItem lvi in variableList.Items)
			{
				parentids += lvi.Tag + CommonClass.KeyID;
			}
			// RemoveEmptyEntries drops the empty piece after the trailing separator and any pieces
			// from null tags. The tags 3 and 7 split back into exactly the two ids.
			string[] kobjvarsids = parentids.Split(new string[] { CommonClass.KeyID }, StringSplitOptions.RemoveEmptyEntries);
			// The loop walks backwards so that removing an entry does not shift the indexes still
			// to be visited.
			for (int j = partVariables.Count - 1; j >= 0; j--)
			{
				CommonClass.Variable part = partVariables[j];
				bool exist = false;
				for (int i = 0; i < kobjvarsids.Length; i++)
				{
					string s = kobjvarsids[i];
					// Each variable's numeric id is turned into text and compared case-sensitively
					// with the listed ids. A variable is kept only if its id text equals one of
					// them exactly.
					if (string.Compare(s, partVariables[j].id.ToString(), false) == 0)
					{
						exist = true;
						break;
					}
				}
				if (!exist)
				{
					// Variables no longer present in variableList are dropped from partVariables,
					// and so from RFIDObject.Variables below.
					partVariables.Remove(part);
				}
			}
			foreach (CommonClass.Variable sharedPart in partVariables)
			{
				// Only variables with a non-empty share name propagate. Objects are compared by
				// id, so RFIDObject itself is never updated by this loop.
				if (sharedPart.sharename.Length > 0)
				{
					foreach (LabelObject lo in LabelObjectList)
					{
						if (lo.id != RFIDObject.id)
						{
							for (int i = 0; i < lo.Variables.Count; i++)
							{
								CommonClass.Variable otherPart = lo.Variables[i];
								// A match needs a non-empty share name on the other variable and
								// an exact, case-sensitive equality of the two names.
								if (otherPart.sharename.Length > 0 && string.Compare(sharedPart.sharename, otherPart.sharename) == 0)
								{
									// The other object's entry takes the shared variable's
									// contents but keeps its own id, and is written back into its
									// list by index.
									int id = otherPart.id;
									otherPart = sharedPart;
									otherPart.id = id;
									lo.Variables[i] = otherPart;
								}
							}
						}
					}
				}
			}
			// From here on every control value is stored. Many combo boxes are saved as their
			// SelectedIndex, so item order in those boxes defines the stored values.
			RFIDObject.Variables = partVariables;
			// The joined id string, trailing separator included, is stored as RFIDObject's child
			// id list.
			RFIDObject.datachild_IDs = parentids;
			RFIDObject.RFIDEncodertype = encoderTypeComboBox.SelectedIndex;
			RFIDObject.RFIDDatablock = dataBlockComboBox.SelectedIndex;
			RFIDObject.RFIDDatatype = dataTypeComboBox.SelectedIndex;
			RFIDObject.DataAlignment = dataAlignmentComboBox.SelectedIndex;
			RFIDObject.RFIDTextencoding = textEncodingComboBox.SelectedIndex;
			// NumericUpDown values are decimals; the cast keeps only the integer part.
			RFIDObject.RFIDerrortimes = (int) errorTimesNumeric.Value;
			// The start block is parsed again for storage, and this parse also runs when the box
			// is disabled.
			RFIDObject.HFstartblock = int.Parse(hfStartBlockTextBox.Text);
			RFIDObject.HFmodulepower = hfModulePowerComboBox.SelectedIndex;
			RFIDObject.HFlocklabel = hfLockLabelCheckBox.Checked;
			RFIDObject.HFlabeltype = hfLabelTypeComboBox.SelectedIndex;
			RFIDObject.HFreadverifylabel = hfReadVerifyCheckBox.Checked;
			RFIDObject.ReadIDOnly = readIdOnlyCheckBox.Checked;
			RFIDObject.ReadIDOnly_type = readIdTypeComboBox.SelectedIndex;
			RFIDObject.ReadIDStringSplit = (int) readIdSplitNumeric.Value;
			RFIDObject.ReadIDProcess = readIdProcessComboBox.SelectedIndex;
			RFIDObject.ReadIDSave2File = readIdSaveToFileCheckBox.Checked;
			RFIDObject.ReadIDSave2File_path = readIdFilePathTextBox.Text;
			RFIDObject.ReadIDSave2FileFormat = readIdFileFormatTextBox.Text;
			RFIDObject.ReadIDPost2URL = readIdPostCheckBox.Checked;
			RFIDObject.ReadIDPost2URL_URL = readIdPostUrlTextBox.Text;
			RFIDObject.UhfEPCCheck = uhfEpcCheckCheckBox.Checked;
			// The EPC check power comes from parsing a text box, not from a selected index.
			RFIDObject.UhfEPCCheckModulePower = int.Parse(uhfEpcCheckPowerBox.Text);
			RFIDObject.ReadIDTimeout = (int) readIdTimeoutNumeric.Value;
			RFIDObject.ReadIDOnly_failuePrint = readIdFailurePrintCheckBox.Checked;
			RFIDObject.ReadIDRepeatedlyReport = readIdRepeatReportCheckBox.Checked;
			// Working mode 2 stores the controls from the mode-2 set, including read and write
			// passwords and the encode flags. Any other mode stores the standard EPC, user, TID
			// and password controls. Fields assigned in only one branch keep their previous values
			// when the other branch runs.
			if (CommonClass.rfidworkingmode == 2)
			{
				RFIDObject.RFIDtidcontrol = gjbTidControlComboBox.SelectedIndex;
				RFIDObject.RFIDepccontrol = gjbEpcControlComboBox.SelectedIndex;
				RFIDObject.RFIDuser0control = gjbUser0ControlComboBox.SelectedIndex;
				RFIDObject.RFIDsecuritycontrol = gjbSecurityControlComboBox.SelectedIndex;
				RFIDObject.RFIDaccessnewpwd = gjbAccessNewPwdTextBox.Text;
				RFIDObject.RFIDaccessoldpwd = gjbAccessOldPwdTextBox.Text;
				RFIDObject.usekillpwd = gjbUseKillPwdCheckBox.Checked;
				RFIDObject.RFIDkillpwd = gjbKillPwdTextBox.Text;
				RFIDObject.RFIDgjbreadpwd = gjbReadPwdTextBox.Text;
				RFIDObject.RFIDgjbresetreadpwd = gjbResetReadPwdCheckBox.Checked;
				RFIDObject.RFIDgjbnewwritepwd = gjbNewWritePwdTextBox.Text;
				RFIDObject.RFIDgjboldwritepwd = gjbOldWritePwdTextBox.Text;
				RFIDObject.RFIDgjbepcencode = gjbEpcEncodeCheckBox.Checked;
				RFIDObject.RFIDgjbuserencode = gjbUserEncodeCheckBox.Checked;
			}
			else
			{
				RFIDObject.RFIDepccontrol = epcControlComboBox.SelectedIndex;
				RFIDObject.RFIDusercontrol = userControlComboBox.SelectedIndex;
				RFIDObject.RFIDtidcontrol = tidControlComboBox.SelectedIndex;
				RFIDObject.RFIDaccesspwdcontrol = accessPwdControlComboBox.SelectedIndex;
				RFIDObject.RFIDkillpwdcontrol = killPwdControlComboBox.SelectedIndex;
				RFIDObject.RFIDaccessnewpwd = accessNewPwdTextBox.Text;
				RFIDObject.RFIDaccessoldpwd = accessOldPwdTextBox.Text;
				RFIDObject.usekillpwd = useKillPwdCheckBox.Checked;
				RFIDObject.RFIDkillpwd = killPwdTextBox.Text;
			}
			// The 15693, database-password and 14443A settings are saved in every mode.
			RFIDObject.Controlarea15693 = controlArea15693ComboBox.SelectedIndex;
			RFIDObject.Controlvalue15693 = controlValue15693TextBox.Text;
			RFIDObject.accesspwdfromdatabase = accessPwdFromDbCheckBox.Checked;
			RFIDObject.accesspwdfield = accessPwdFieldComboBox.SelectedIndex;
			RFIDObject.oldpwdfromdatabase = oldPwdFromDbCheckBox.Checked;
			RFIDObject.oldpwdfield = oldPwdFieldComboBox.SelectedIndex;
			RFIDObject.killpwdfromdatabase = killPwdFromDbCheckBox.Checked;
			RFIDObject.killpwdfield = killPwdFieldComboBox.SelectedIndex;
			RFIDObject.Datalengthdoublewords = doubleWordLengthCheckBox.Checked;
			RFIDObject.Encrypt14443A = encrypt14443ACheckBox.Checked;
			RFIDObject.Sector14443A = sector14443AComboBox.SelectedIndex;
			RFIDObject.KEYAB14443A = keyAB14443AComboBox.SelectedIndex;
			RFIDObject.Encrypt14443AControl = encrypt14443AControlCheckBox.Checked;
			RFIDObject.Encrypt14443AControlvalue = encrypt14443AControlValueTextBox.Text;
			// All four key boxes are saved even when disabled or when encryption is off, because
			// the length checks above only covered enabled boxes.
			RFIDObject.KEYAnewpwd = keyANewPwdTextBox.Text;
			RFIDObject.KEYAoldpwd = keyAOldPwdTextBox.Text;
			RFIDObject.KEYBnewpwd = keyBNewPwdTextBox.Text;
			RFIDObject.KEYBoldpwd = keyBOldPwdTextBox.Text;
			
			// The form's own read-ID fields change only while the read-ID-only box is enabled.
			// When it is disabled, they keep their previous values.
			if (readIdOnlyCheckBox.Enabled)
			{
				// RFIDObject.ReadIDOnly was just set from the checkbox, so this test follows the
				// checkbox state.
				if (RFIDObject.ReadIDOnly)
				{
					RFIDEncodertype = encoderTypeComboBox.SelectedIndex;
					ReadIDOnly_type = readIdTypeComboBox.SelectedIndex;
					RFIDerrortimes = (int) errorTimesNumeric.Value;
					HFmodulepower = hfModulePowerComboBox.SelectedIndex;
					ReadIDTimeout = (int) readIdTimeoutNumeric.Value;
					ReadIDSave2File = readIdSaveToFileCheckBox.Checked;
					ReadIDSave2File_path = readIdFilePathTextBox.Text;
					ReadIDSave2FileFormat = readIdFileFormatTextBox.Text;
					ReadIDPost2URL = readIdPostCheckBox.Checked;
					ReadIDPost2URL_URL = readIdPostUrlTextBox.Text;
				}
				else
				{
					// An encoder type of -1 on the form marks that read-ID-only is off. Its other
					// read-ID fields are left as they were.
					RFIDEncodertype = - 1;
				}
			}
			// DialogResult is set only here, after every check has passed, so the caller sees Yes
			// only when RFIDObject has been updated.
			DialogResult = System.Windows.Forms.DialogResult.Yes;
			Close();
		}
	}
}
