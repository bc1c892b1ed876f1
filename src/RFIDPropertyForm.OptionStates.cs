/*
 * Event handlers keep the RFID property dialog's controls consistent with one another. They
 * enable, disable, show or hide controls from the current combo box indices and check box states.
 * The memory-type selection drives most of it: it chooses between the general and memory write
 * groups, adds or removes three extra 128 barcode entries in the spelling for the current
 * language, and shows either the EPC or the TID options. The read-mode check box switches between
 * the write groups and the read and output controls. No state is kept outside the controls, so
 * each handler re-reads the controls when it runs, and setting a SelectedIndex here may raise that
 * control's own change handlers.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
namespace LannoVel
{
	public partial class RFIDPropertyForm : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelClick(object a, EventArgs b) {
			// Setting DialogResult before Close lets the code that called ShowDialog read No as
			// the outcome.
			DialogResult = DialogResult.No;
			Close();
		}

		/// <summary>
		/// The barcode option label and box show only for barcode type index 0 or 3. For example,
		/// index 1, which OnCategoryChanged selects for memory types 0 and 4, hides both.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateDetailVisibility(object a, EventArgs b) {
			if (barcodeTypeComboBox.SelectedIndex == 0 || barcodeTypeComboBox.SelectedIndex == 3) {
				barcodeOptionLabel.Visible = true;
				barcodeOptionBox.Visible = true;
			}
			else {
				barcodeOptionLabel.Visible = false;
				barcodeOptionBox.Visible = false;
			}
		}

		/// <summary>
		/// Each of these three forwarders passes the same sender and args to HandleKeyPress, so any
		/// Handled flag it sets takes effect on the original key press.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ForwardKeyPressFirst(object a, KeyPressEventArgs b) {
			HandleKeyPress(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ForwardKeyPressSecond(object a, KeyPressEventArgs b) {
			HandleKeyPress(a, b);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ForwardKeyPressThird(object a, KeyPressEventArgs b) {
			HandleKeyPress(a, b);
		}

		/// <summary>
		/// When encoding is off, all three controls are disabled. When it is on, the custom check
		/// box decides which single value box is enabled: unchecked enables defaultValueBox, and
		/// checked enables customValueBox.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateCheckboxStates(object a, EventArgs b) {
			defaultValueBox.Enabled = encodeCheckBox.Checked && !customValueCheckBox.Checked;
			customValueCheckBox.Enabled = encodeCheckBox.Checked;
			customValueBox.Enabled = encodeCheckBox.Checked && customValueCheckBox.Checked;
		}

		/// <summary>
		/// All five change handlers call UpdateEnabledStates, which re-derives every state from the
		/// current controls, so which control fired makes no difference.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshOnFirstChange(object a, EventArgs b) {
			UpdateEnabledStates();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshOnSecondChange(object a, EventArgs b) {
			UpdateEnabledStates();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshOnThirdChange(object a, EventArgs b) {
			UpdateEnabledStates();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshOnFourthChange(object a, EventArgs b) {
			UpdateEnabledStates();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshOnFifthChange(object a, EventArgs b) {
			UpdateEnabledStates();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateEnabledStates() {
			// The first value group is active if any of the five field type combos has index 1, 3,
			// 5 or 6. Within the active group, the plain value box and the custom box are mutually
			// exclusive, chosen by the custom check box.
			if (fieldTypeComboBox1.SelectedIndex == 1 || fieldTypeComboBox1.SelectedIndex == 3 || fieldTypeComboBox1.SelectedIndex == 5 || fieldTypeComboBox1.SelectedIndex == 6 || fieldTypeComboBox2.SelectedIndex == 1 || fieldTypeComboBox2.SelectedIndex == 3 || fieldTypeComboBox2.SelectedIndex == 5 || fieldTypeComboBox2.SelectedIndex == 6 || fieldTypeComboBox3.SelectedIndex == 1 || fieldTypeComboBox3.SelectedIndex == 3 || fieldTypeComboBox3.SelectedIndex == 5 || fieldTypeComboBox3.SelectedIndex == 6 || fieldTypeComboBox4.SelectedIndex == 1 || fieldTypeComboBox4.SelectedIndex == 3 || fieldTypeComboBox4.SelectedIndex == 5 || fieldTypeComboBox4.SelectedIndex == 6 || fieldTypeComboBox5.SelectedIndex == 1 || fieldTypeComboBox5.SelectedIndex == 3 || fieldTypeComboBox5.SelectedIndex == 5 || fieldTypeComboBox5.SelectedIndex == 6) {
				firstValueBox.Enabled = !firstCustomCheckBox.Checked;
				firstCustomCheckBox.Enabled = true;
				firstCustomBox.Enabled = firstCustomCheckBox.Checked;
			}
			else {
				firstValueBox.Enabled = false;
				firstCustomCheckBox.Enabled = false;
				firstCustomBox.Enabled = false;
			}
			// The second group uses indices 2, 4, 5 and 6, so 5 and 6 activate both groups. For
			// example, combo1 at 2 and combo3 at 5 enable the first and second groups; combo1 at 2
			// alone enables only the second.
			if (fieldTypeComboBox1.SelectedIndex == 2 || fieldTypeComboBox1.SelectedIndex == 4 || fieldTypeComboBox1.SelectedIndex == 5 || fieldTypeComboBox1.SelectedIndex == 6 || fieldTypeComboBox2.SelectedIndex == 2 || fieldTypeComboBox2.SelectedIndex == 4 || fieldTypeComboBox2.SelectedIndex == 5 || fieldTypeComboBox2.SelectedIndex == 6 || fieldTypeComboBox3.SelectedIndex == 2 || fieldTypeComboBox3.SelectedIndex == 4 || fieldTypeComboBox3.SelectedIndex == 5 || fieldTypeComboBox3.SelectedIndex == 6 || fieldTypeComboBox4.SelectedIndex == 2 || fieldTypeComboBox4.SelectedIndex == 4 || fieldTypeComboBox4.SelectedIndex == 5 || fieldTypeComboBox4.SelectedIndex == 6 || fieldTypeComboBox5.SelectedIndex == 2 || fieldTypeComboBox5.SelectedIndex == 4 || fieldTypeComboBox5.SelectedIndex == 5 || fieldTypeComboBox5.SelectedIndex == 6) {
				secondValueBox.Enabled = !secondCustomCheckBox.Checked;
				secondCustomCheckBox.Enabled = true;
				secondCustomBox.Enabled = secondCustomCheckBox.Checked;
			}
			else {
				secondValueBox.Enabled = false;
				secondCustomCheckBox.Enabled = false;
				secondCustomBox.Enabled = false;
			}
			// With EPC options checked, combo index 0 enables the first input, 1 enables the
			// second and 2 enables both. This branch only turns inputs on and leaves the two extra
			// controls as they are.
			if (epcOptionCheckBox.Checked) {
				if (epcOptionComboBox.SelectedIndex == 0 || epcOptionComboBox.SelectedIndex == 2) {
					epcFirstInput.Enabled = true;
				}
				if (epcOptionComboBox.SelectedIndex == 1 || epcOptionComboBox.SelectedIndex == 2) {
					epcSecondInput.Enabled = true;
				}
				epcDetailLabel1.Visible = true;
				epcDetailLabel2.Visible = true;
				epcDetailLabel3.Visible = true;
				// Returning here skips the block below, which disables all four EPC inputs and
				// hides the three detail labels when the option is unchecked.
				return;
			}
			epcFirstInput.Enabled = false;
			epcFirstExtra.Enabled = false;
			epcSecondInput.Enabled = false;
			epcSecondExtra.Enabled = false;
			epcDetailLabel1.Visible = false;
			epcDetailLabel2.Visible = false;
			epcDetailLabel3.Visible = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCategoryChanged(object a, EventArgs b) {
			// The TID option is reset on every category change and shown again only for memory
			// type 3, so TID always starts with it unchecked.
			tidOptionCheckBox.Checked = false;
			tidOptionCheckBox.Visible = false;
			tidOptionBox.Visible = false;
			// Memory types 0 and 4 take the standard path and 1 to 3 take the memory path. Any
			// other index, such as -1, skips both and reaches only the label logic below.
			if (memoryTypeComboBox.SelectedIndex == 0 || memoryTypeComboBox.SelectedIndex == 4) {
				if (readFormatComboBox.SelectedIndex > 0) {
					readFormatComboBox.SelectedIndex = 0;
				}
				// In read mode, all three write groups stay disabled whatever the memory type.
				if (readModeCheckBox.Checked) {
					writeGeneralGroup.Enabled = false;
					writeCommonGroup.Enabled = false;
					writeMemoryGroup.Enabled = false;
				}
				else {
					writeGeneralGroup.Enabled = true;
					writeCommonGroup.Enabled = true;
					writeMemoryGroup.Enabled = false;
					barcodeOptionsPanel.Enabled = true;
					// Index 1 is selected before the three extra entries are removed. Those
					// entries are only ever appended at the end, so removing them does not shift
					// index 1.
					barcodeTypeComboBox.SelectedIndex = 1;
					// The language prefix chooses which spelling of the three 128 variants to
					// remove: "en", "tw", or the third spelling for anything else. Each entry is
					// removed only if present, so repeated changes are harmless.
					if (CommonClass.LannoVelLanguage.StartsWith("en")) {
						if (barcodeTypeComboBox.Items.Contains("Linear code 128B")) {
							barcodeTypeComboBox.Items.Remove("Linear code 128B");
						}
						if (barcodeTypeComboBox.Items.Contains("Linear code 128C")) {
							barcodeTypeComboBox.Items.Remove("Linear code 128C");
						}
						if (barcodeTypeComboBox.Items.Contains("Linear code 128AB")) {
							barcodeTypeComboBox.Items.Remove("Linear code 128AB");
						}
					}
					else if (CommonClass.LannoVelLanguage.StartsWith("tw")) {
						if (barcodeTypeComboBox.Items.Contains("線性碼 128B")) {
							barcodeTypeComboBox.Items.Remove("線性碼 128B");
						}
						if (barcodeTypeComboBox.Items.Contains("線性碼 128C")) {
							barcodeTypeComboBox.Items.Remove("線性碼 128C");
						}
						if (barcodeTypeComboBox.Items.Contains("線性碼 128AB")) {
							barcodeTypeComboBox.Items.Remove("線性碼 128AB");
						}
					}
					else {
						if (barcodeTypeComboBox.Items.Contains("Linear Barcode 128B")) {
							barcodeTypeComboBox.Items.Remove("Linear Barcode 128B");
						}
						if (barcodeTypeComboBox.Items.Contains("Linear Barcode 128C")) {
							barcodeTypeComboBox.Items.Remove("Linear Barcode 128C");
						}
						if (barcodeTypeComboBox.Items.Contains("Linear Barcode 128AB")) {
							barcodeTypeComboBox.Items.Remove("Linear Barcode 128AB");
						}
					}
				}
				// The standard path clears and hides the user-data check box, so a stale check
				// cannot carry over from memory type 1 or 3.
				standardOptionsPanel.Visible = true;
				userDataCheckBox.Checked = false;
				userDataCheckBox.Visible = false;
				userDataBox.Enabled = false;
			}
			else if (memoryTypeComboBox.SelectedIndex >= 1 && memoryTypeComboBox.SelectedIndex <= 3) {
				standardOptionsPanel.Visible = false;
				// Layout format is forced back to 0 because ShowValidationWarning rejects any
				// layout above 0 for memory types 1 to 3.
				if (layoutFormatComboBox.SelectedIndex > 0) {
					layoutFormatComboBox.SelectedIndex = 0;
				}
				if (readModeCheckBox.Checked) {
					writeGeneralGroup.Enabled = false;
					writeCommonGroup.Enabled = false;
					writeMemoryGroup.Enabled = false;
					userDataBox.Enabled = false;
				}
				else {
					writeGeneralGroup.Enabled = false;
					writeCommonGroup.Enabled = true;
					writeMemoryGroup.Enabled = true;
					barcodeOptionsPanel.Enabled = false;
					barcodeTypeComboBox.SelectedIndex = 0;
					// User data depends on the memory type: 1 shows the check box and enables the
					// box; 2 clears, hides and disables both; 3 shows the check box but leaves the
					// box disabled.
					if (memoryTypeComboBox.SelectedIndex == 1) {
						userDataCheckBox.Visible = true;
						userDataBox.Enabled = true;
					}
					else if (memoryTypeComboBox.SelectedIndex == 2) {
						userDataCheckBox.Checked = false;
						userDataCheckBox.Visible = false;
						userDataBox.Enabled = false;
					}
					else if (memoryTypeComboBox.SelectedIndex == 3) {
						userDataCheckBox.Visible = true;
						userDataBox.Enabled = false;
					}
					// Entries are added only if missing, so switching among memory types 1 to 3
					// does not duplicate them. They are appended in the order 128B, 128C, 128AB.
					if (CommonClass.LannoVelLanguage.StartsWith("en")) {
						if (!barcodeTypeComboBox.Items.Contains("Linear code 128B")) {
							barcodeTypeComboBox.Items.Add("Linear code 128B");
						}
						if (!barcodeTypeComboBox.Items.Contains("Linear code 128C")) {
							barcodeTypeComboBox.Items.Add("Linear code 128C");
						}
						if (!barcodeTypeComboBox.Items.Contains("Linear code 128AB")) {
							barcodeTypeComboBox.Items.Add("Linear code 128AB");
						}
					}
					else if (CommonClass.LannoVelLanguage.StartsWith("tw")) {
						if (!barcodeTypeComboBox.Items.Contains("線性碼 128B")) {
							barcodeTypeComboBox.Items.Add("線性碼 128B");
						}
						if (!barcodeTypeComboBox.Items.Contains("線性碼 128C")) {
							barcodeTypeComboBox.Items.Add("線性碼 128C");
						}
						if (!barcodeTypeComboBox.Items.Contains("線性碼 128AB")) {
							barcodeTypeComboBox.Items.Add("線性碼 128AB");
						}
					}
					else {
						if (!barcodeTypeComboBox.Items.Contains("Linear Barcode 128B")) {
							barcodeTypeComboBox.Items.Add("Linear Barcode 128B");
						}
						if (!barcodeTypeComboBox.Items.Contains("Linear Barcode 128C")) {
							barcodeTypeComboBox.Items.Add("Linear Barcode 128C");
						}
						if (!barcodeTypeComboBox.Items.Contains("Linear Barcode 128AB")) {
							barcodeTypeComboBox.Items.Add("Linear Barcode 128AB");
						}
					}
				}
			}
			// Memory type 3 labels the area TID, hides every EPC option control, and resets the
			// read format to 0.
			if (memoryTypeComboBox.SelectedIndex == 3) {
				memoryLabel.Text = "TID";
				epcOptionCheckBox.Visible = false;
				epcOptionLabel.Visible = false;
				epcOptionComboBox.Visible = false;
				epcOptionLabel2.Visible = false;
				epcOptionLabel3.Visible = false;
				if (readFormatComboBox.SelectedIndex > 0) {
					readFormatComboBox.SelectedIndex = 0;
				}
				// The TID option check box becomes visible here after being cleared at the top of
				// this handler.
				tidOptionCheckBox.Visible = true;
				tidOptionBox.Visible = true;
				if (tidOptionCheckBox.Checked) {
					tidOptionBox.Enabled = true;
					return;
				}
			}
			else {
				// Memory type 2 shows the EPC option controls and returns early. Memory types 0
				// and 4 reach neither branch, so their label and EPC visibility stay unchanged.
				if (memoryTypeComboBox.SelectedIndex == 2) {
					memoryLabel.Text = "EPC";
					epcOptionCheckBox.Visible = true;
					epcOptionLabel.Visible = true;
					epcOptionComboBox.Visible = true;
					epcOptionLabel2.Visible = true;
					epcOptionLabel3.Visible = true;
					return;
				}
				if (memoryTypeComboBox.SelectedIndex == 1) {
					memoryLabel.Text = "TID User data";
					epcOptionCheckBox.Visible = false;
					epcOptionLabel.Visible = false;
					epcOptionComboBox.Visible = false;
					epcOptionLabel2.Visible = false;
					epcOptionLabel3.Visible = false;
					if (readFormatComboBox.SelectedIndex > 0) {
						readFormatComboBox.SelectedIndex = 0;
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyModeEnableState(object a, EventArgs b) {
			// Read mode disables the write groups and enables every read and output control,
			// whatever the save-file and second-output boxes say. UpdateOptionGroupOne and
			// UpdateOptionGroupTwo narrow those controls again when those boxes change.
			if (readModeCheckBox.Checked) {
				writeGeneralGroup.Enabled = false;
				writeCommonGroup.Enabled = false;
				writeMemoryGroup.Enabled = false;
				layoutFormatComboBox.Enabled = true;
				layoutFormatLabel.Enabled = true;
				readFormatComboBox.Enabled = true;
				readFormatLabel.Enabled = true;
				saveFileCheckBox.Enabled = true;
				saveFilePathBox.Enabled = true;
				browseFileButton.Enabled = true;
				sharedOutputLabel.Enabled = true;
				sharedOutputBox.Enabled = true;
				secondOutputCheckBox.Enabled = true;
				outputSettingBox1.Enabled = true;
				outputSettingBox2.Enabled = true;
				readExtraOption1.Enabled = true;
				readExtraOption2.Enabled = true;
				return;
			}
			// In write mode the common group is always on. Memory types 0 and 4 use the general
			// group, and any other index, including -1, uses the memory group. All read and output
			// controls are then disabled.
			writeCommonGroup.Enabled = true;
			if (memoryTypeComboBox.SelectedIndex == 0 || memoryTypeComboBox.SelectedIndex == 4) {
				writeGeneralGroup.Enabled = true;
				writeMemoryGroup.Enabled = false;
			}
			else {
				writeGeneralGroup.Enabled = false;
				writeMemoryGroup.Enabled = true;
			}
			layoutFormatComboBox.Enabled = false;
			layoutFormatLabel.Enabled = false;
			readFormatComboBox.Enabled = false;
			readFormatLabel.Enabled = false;
			saveFileCheckBox.Enabled = false;
			saveFilePathBox.Enabled = false;
			browseFileButton.Enabled = false;
			sharedOutputLabel.Enabled = false;
			sharedOutputBox.Enabled = false;
			secondOutputCheckBox.Enabled = false;
			outputSettingBox1.Enabled = false;
			outputSettingBox2.Enabled = false;
			readExtraOption1.Enabled = false;
			readExtraOption2.Enabled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnforceModeSelection(object a, EventArgs b) {
			// While read mode is on, each call moves the tabs back to index 1 if another tab is
			// selected.
			if (readModeCheckBox.Checked && mainTabs.SelectedIndex != 1) {
				mainTabs.SelectedIndex = 1;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowValidationWarning(object a, EventArgs b) {
			// Layout format above 0 is only rejected for memory types 1 to 3. Resetting it to 0
			// makes the condition false, so if this handler runs again for that change, no second
			// warning appears.
			if (layoutFormatComboBox.SelectedIndex > 0 && memoryTypeComboBox.SelectedIndex >= 1 && memoryTypeComboBox.SelectedIndex <= 3) {
				if (CommonClass.LannoVelLanguage.StartsWith("en")) {
					MessageBox.Show(null, "The External Layout format only supports TID User data and both of TID(User data) and EPC.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else if (CommonClass.LannoVelLanguage.StartsWith("tw")) {
					MessageBox.Show(null, "外部介面佈局格式只支援選擇TID使用者記憶區及EPC Memory時使用此格式。", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else {
					MessageBox.Show(null, "Le format de mise en page externe ne prend que partiellement en charge les données utilisateur TID et les deux données utilisateur TID et EPC.", "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				layoutFormatComboBox.SelectedIndex = 0;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateOptionGroupOne(object a, EventArgs b) {
			// The shared output pair is enabled when either check box is checked. For example,
			// save checked and second output unchecked enables the shared pair and the path
			// controls, while UpdateOptionGroupTwo leaves the setting boxes disabled.
			sharedOutputLabel.Enabled = secondOutputCheckBox.Checked || saveFileCheckBox.Checked;
			sharedOutputBox.Enabled = secondOutputCheckBox.Checked || saveFileCheckBox.Checked;
			saveFilePathBox.Enabled = saveFileCheckBox.Checked;
			browseFileButton.Enabled = saveFileCheckBox.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateOptionGroupTwo(object a, EventArgs b) {
			// This mirrors UpdateOptionGroupOne's shared-output rule so both handlers agree, but
			// it updates only the second-output setting boxes.
			sharedOutputLabel.Enabled = secondOutputCheckBox.Checked || saveFileCheckBox.Checked;
			sharedOutputBox.Enabled = secondOutputCheckBox.Checked || saveFileCheckBox.Checked;
			outputSettingBox1.Enabled = secondOutputCheckBox.Checked;
			outputSettingBox2.Enabled = secondOutputCheckBox.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BrowseFileClick(object a, EventArgs b) {
			string fileName = "LBLdesigner";
			if (CommonClass.LannoVelLanguage.StartsWith("en")) {
				fileName = "LBLdesigner";
			}
			else if (CommonClass.LannoVelLanguage.StartsWith("tw")) {
				fileName = "LBLdesigner";
			}
			// CheckFileExists is false, so a new file name can be entered. The path box changes
			// only on OK, so cancelling keeps the previous path.
			saveFileDialog.FileName = fileName;
			saveFileDialog.Filter = ".lbl Files|*.lbl";
			saveFileDialog.CheckFileExists = false;
			if (saveFileDialog.ShowDialog() == DialogResult.OK) {
				saveFilePathBox.Text = saveFileDialog.FileName;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowHelpMessage(object a, EventArgs b) {
			// Each language's message returns early, so only one box is shown. Any language other
			// than "en" or "tw" falls through to the last message.
			if (CommonClass.LannoVelLanguage.StartsWith("en")) {
				MessageBox.Show("GFC is a mechanism that combines the product code and the expiration date into a code string. The goal is fast and simple implementation between your systems and RFID-printer. GFC can encode multiple product by variable fixed length and expire date condition.", "GFC description", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (CommonClass.LannoVelLanguage.StartsWith("tw")) {
				MessageBox.Show("GFC是將要編碼的物件代碼及到效期戳結合成一組編碼的方式，目標是系統與RFID印表機間極迅速且簡單的整合方式，GFC可以將多種不同的物件代碼使用可變長度的方式及到期戳條件編碼。", "GFC編碼方式描述", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			MessageBox.Show("GFC est un mécanisme pour combiner le code produit et la date d'expiration dans une chaîne de code. L'objectif est une mise en œuvre rapide et simple entre vos systèmes et rfid-printer. GFC peut encoder plusieurs produits par longueur fixe variable et date d'expiration.", "Description Gfc", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowAboutMessage(object a, EventArgs b) {
			// The same language selection as the GFC help applies here, with the last message used
			// for any other language.
			if (CommonClass.LannoVelLanguage.StartsWith("en")) {
				MessageBox.Show("・If you want to read a specific field, please select [With attachment].Otherwise,please select [Without attachment].\r\n・If the data type of the field is text type, please select [With '\\ 0'].Otherwise,please select [Without'\\ 0']\r\n・If the data is invalid, display ?\r\n・If you keep the original data, please select [Keep original data]", "Reading data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (CommonClass.LannoVelLanguage.StartsWith("tw")) {
				MessageBox.Show("・若您要讀取指定欄位, 請選附加欄位代碼, 否則請選不含附加欄位代碼\r\n・若欄位資料類型為文字型則選含0x00, 否則請選不含0x00\r\n・若資料已失效則顯示?\r\n・若您要保留前次結果, 請選保留舊資料", "EPC讀取資料", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			MessageBox.Show("・Si vous souhaitez lire un champ spécifique, veuillez sélectionner [Avec pièce jointe]. Sinon, Veuillez sélectionner [Sans pièce jointe].\r\n・Si le type de données du champ est de type texte, Veuillez sélectionner [Avec '\\ 0']. Sinon, veuillez sélectionner [Sans '\\ 0']\r\n・Si les données ne sont pas valides, Affichez?\r\n・Si vous conservez les données d'origine, veuillez sélectionner [Garder les données d'origine]", "Lecture des données", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceholderClick(object a, EventArgs b) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateSubOptionEnabled(object a, EventArgs b) {
			// The TID option box's enabled state simply follows its check box.
			if (tidOptionCheckBox.Checked) {
				tidOptionBox.Enabled = true;
				return;
			}
			tidOptionBox.Enabled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateNextStepEnabled(object a, EventArgs b) {
			// Unlike UpdateCheckboxStates, this does not consult encodeCheckBox. It enables
			// exactly one of the two value boxes whatever the encode state.
			defaultValueBox.Enabled = !customValueCheckBox.Checked;
			customValueBox.Enabled = customValueCheckBox.Checked;
		}
	}
}
