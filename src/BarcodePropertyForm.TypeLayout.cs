/*
 * Adapts the barcode properties dialog to the chosen barcode type, and checks whether a string is
 * entirely numeric. OnBarcodeTypeChanged reads barcodeTypeCombo's text and compares it with keys
 * from LocalizedText.StringTable. It then shows or hides the input, type, item, mode, pitch,
 * subtype and check controls to match that layout. For the 2-D layouts it refills typeCombo and
 * itemCombo and reselects them from savedTypeIndex, savedItemIndex and savedOptionIndex, so
 * BarcodePropertyForm_Load must fill those fields first. The keys are looked up on every test, so
 * a type matches only when the combo's items come from the same table and language.
 */
using System;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class BarcodePropertyForm : Form
	{
        /// <summary>
        /// Shows only the controls the chosen barcode type uses. The size, height and serial
        /// controls are hidden first, and only the branches that need them show them again. Type
        /// names are matched by substring, except in one branch that matches a prefix. The first
        /// matching branch wins, so reordering the branches can change the layout a type gets when
        /// its text contains more than one key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnBarcodeTypeChanged(object sender, System.EventArgs e)
        {
            // Of the seven controls hidden here, the serial controls are shown again only by the
            // 46662/46672 prefix branch, and the size and height controls only by the 46826
            // branch. Every other branch, the fallback included, leaves them hidden.
            this.sizeLabel.Visible = false;
            this.heightCombo.Visible = false;
            this.heightLabel.Visible = false;
            this.sizeCombo.Visible = false;
            this.serialHintLabel.Visible = false;
            this.serialLabel.Visible = false;
            this.serialTextBox.Visible = false;
            // The print button depends only on this one key and is set whichever branch runs
            // below.
            if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46274)) != -1)
                this.printButton.Visible = false;
            else
                this.printButton.Visible = true;

            // Six keys share the plain text-input layout. Only four of them also get the subtype
            // controls, which the inner test picks out.
            if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46434)) != -1
                || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46444)) != -1
                || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46462)) != -1
                || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46478)) != -1
                || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46496)) != -1
                || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46514)) != -1)
            {
                // Each branch selects the mode by index, and index 2 is used below, so modeCombo
                // must already hold at least three items. Setting the index raises its
                // SelectedIndexChanged when the value changes.
                this.modeCombo.SelectedIndex = 0;
                // The linear layout shows the free text input and hides every 2-D option list; the
                // inner test then settles the subtype and check controls.
                this.inputLabel.Visible = true;
                this.inputCaptionLabel.Visible = true;
                this.inputTextBox.Visible = true;

                // The 2-D option lists are all hidden together, so no control left by an earlier
                // 2-D layout stays on screen.
                this.typeLabel.Visible = false;
                this.typeCombo.Visible = false;
                this.modeLabel.Visible = false;
                this.extraCombo.Visible = false;
                this.extraLabel.Visible = false;
                this.itemCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;

                // The two keys from the outer test that are missing here fall to the else, which
                // hides the subtype and check options.
                if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46444)) != -1
                    || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46462)) != -1
                    || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46478)) != -1
                    || this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46514)) != -1)
                {
                    // The subtype list shows for all four keys of the inner test, and its
                    // selection stays as BarcodePropertyForm_Load or the user left it.
                    this.subtypeLabel.Visible = true;
                    this.subtypeCombo.Visible = true;
                    if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46444)) != -1)
                    {
                        // The language test is a prefix match on CommonClass.LannoVelLanguage. In
                        // this branch the first two prefixes get the same caption, and every other
                        // language gets the third.
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46532);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46532);
                        }
                        else
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46552);
                        }
                        this.checkOption.Visible = true;
                        // The default check state differs by type. It is checked here and for the
                        // 46514 entry, and unchecked for the 46462 entry. The extra check box
                        // appears only for this type.
                        this.checkOption.Checked = true;
                        this.checkOptionExtra.Visible = true;
                    }
                    else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46462)) != -1)
                    {
                        // This branch and the 46514 branch pick from the same three captions, one
                        // for each language case, and differ only in the default check state.
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46612);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46624);
                        }
                        else
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46636);
                        }
                        this.checkOption.Visible = true;
                        // If this runs from the type selection in BarcodePropertyForm_Load, that
                        // code sets checkOption and checkOptionExtra afterwards for an existing
                        // object. The defaults set here therefore last only for a new barcode or a
                        // later change of type.
                        this.checkOption.Checked = false;
                        // The extra check box is hidden again here so that it does not remain from
                        // a previous 46444 layout.
                        this.checkOptionExtra.Visible = false;
                    }
                    else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46514)) != -1)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46612);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46624);
                        }
                        else
                        {
                            this.checkOption.Text = LocalizedText.StringTable.GetString(46636);
                        }
                        this.checkOption.Visible = true;
                        this.checkOption.Checked = true;
                        this.checkOptionExtra.Visible = false;
                    }
                    else
                    {
                        // A type matched only by 46478 lands here: it shows the subtype list but
                        // neither check box.
                        this.checkOption.Visible = false;
                        this.checkOptionExtra.Visible = false;
                    }
                }
                else
                {
                    this.subtypeLabel.Visible = false;
                    this.subtypeCombo.Visible = false;
                    this.checkOption.Visible = false;
                    this.checkOptionExtra.Visible = false;
                }
            }
            else if (this.barcodeTypeCombo.Text.StartsWith(LocalizedText.StringTable.GetString(46662))
                || this.barcodeTypeCombo.Text.StartsWith(LocalizedText.StringTable.GetString(46672)))
            {
                // This test uses StartsWith, so a type that holds 46662 or 46672 only later in its
                // text is not caught here and goes on to the substring tests below. This is the
                // only branch that shows the serial hint, label and text box.
                this.modeCombo.SelectedIndex = 0;
                this.inputLabel.Visible = true;
                this.inputCaptionLabel.Visible = true;
                // The text input comes back here even when a previous 2-D layout hid it.
                this.inputTextBox.Visible = true;

                this.typeLabel.Visible = false;
                this.typeCombo.Visible = false;
                this.modeLabel.Visible = false;
                this.extraCombo.Visible = false;
                this.extraLabel.Visible = false;
                this.itemCombo.Visible = false;
                // Unlike the first linear branch, these prefixes always hide the subtype and check
                // options.
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;
                this.serialHintLabel.Visible = true;
                this.serialLabel.Visible = true;
                this.serialTextBox.Visible = true;
            }
            else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46682)) != -1)
            {
                // From here on the layouts use mode index 2 and hide the free text input. The
                // exception is the 46826 branch, which keeps it.
                this.modeCombo.SelectedIndex = 2;
                // The type, mode, extra and item controls take the text input's place in this
                // layout.
                this.inputLabel.Visible = false;
                this.inputCaptionLabel.Visible = false;
                this.inputTextBox.Visible = false;

                this.typeLabel.Visible = true;
                this.typeCombo.Visible = true;
                this.modeLabel.Visible = true;
                this.extraCombo.Visible = true;
                this.extraLabel.Visible = true;
                this.itemCombo.Visible = true;
                // The check and subtype options belong to the linear layouts and are hidden in
                // every 2-D branch.
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;
                // Clearing first stops the list from growing each time the type changes. Clear
                // also drops the selection, so the saved index is applied again after the items
                // are added.
                this.typeCombo.Items.Clear();
                // typeCombo gets four entries here. savedTypeIndex 0 to 3 selects as stored, while
                // 6 becomes Min(6, 3) = 3. A saved -1 stays -1 and leaves nothing selected.
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(7358));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(7398));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(7558));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(7198));
                this.typeCombo.SelectedIndex = Math.Min(savedTypeIndex, this.typeCombo.Items.Count - 1);

                // The saved indices belong to the object's own type; each list caps them at its end.
                this.itemCombo.Items.Clear();
                // itemCombo gets 41 entries, so savedItemIndex runs from 0 to 40; a stored 45
                // selects Min(45, 40) = 40, the last entry.
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(46700));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5666));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5712));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5758));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5804));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5850));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5896));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5942));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(5988));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6034));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6080));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6120));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6160));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6200));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6234));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6274));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6314));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6348));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6382));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6416));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6450));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6484));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6518));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6552));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6586));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6620));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6654));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6694));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6734));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6774));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6814));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6854));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6894));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6934));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(6968));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(7002));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(7036));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(7070));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(7110));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(7150));
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(7190));
                this.itemCombo.SelectedIndex = Math.Min(savedItemIndex, this.itemCombo.Items.Count - 1);
            }
            else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46712)) != -1)
            {
                // Same visible controls as the 46682 branch; only the list contents differ.
                this.modeCombo.SelectedIndex = 2;
                this.inputLabel.Visible = false;
                this.inputCaptionLabel.Visible = false;
                this.inputTextBox.Visible = false;

                this.typeLabel.Visible = true;
                this.typeCombo.Visible = true;
                this.modeLabel.Visible = true;
                this.extraCombo.Visible = true;
                this.extraLabel.Visible = true;
                this.itemCombo.Visible = true;
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;
                this.typeCombo.Items.Clear();
                // Four type entries, capped the same way as in the 46682 branch.
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5666));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5712));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5758));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5804));
                this.typeCombo.SelectedIndex = Math.Min(savedTypeIndex, this.typeCombo.Items.Count - 1);

                this.itemCombo.Items.Clear();
                // The item list has a single entry, so any saved item index of 0 or more selects
                // it.
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(46700));
                this.itemCombo.SelectedIndex = Math.Min(savedItemIndex, this.itemCombo.Items.Count - 1);
            }
            else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46722)) != -1)
            {
                // Same visible controls as the 46682 branch again, with a five-entry type list.
                this.modeCombo.SelectedIndex = 2;
                this.inputLabel.Visible = false;
                this.inputCaptionLabel.Visible = false;
                this.inputTextBox.Visible = false;

                this.typeLabel.Visible = true;
                this.typeCombo.Visible = true;
                this.modeLabel.Visible = true;
                this.extraCombo.Visible = true;
                this.extraLabel.Visible = true;
                this.itemCombo.Visible = true;
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;
                this.typeCombo.Items.Clear();
                // With five entries, savedTypeIndex 7 gives Min(7, 4) = 4.
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(46746));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(46762));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(46778));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(46794));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(46810));
                this.typeCombo.SelectedIndex = Math.Min(savedTypeIndex, this.typeCombo.Items.Count - 1);

                this.itemCombo.Items.Clear();
                // A single item entry, as in the 46712 branch.
                this.itemCombo.Items.Add(LocalizedText.StringTable.GetString(46700));
                this.itemCombo.SelectedIndex = Math.Min(savedItemIndex, this.itemCombo.Items.Count - 1);
            }
            else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46826)) != -1)
            {
                // This layout keeps the text input next to the type list and shows the size and
                // height controls that were hidden at the start. extraCombo is shown without its
                // label.
                this.modeCombo.SelectedIndex = 2;
                this.inputLabel.Visible = true;
                this.inputCaptionLabel.Visible = true;
                this.inputTextBox.Visible = true;

                this.typeLabel.Visible = true;
                this.typeCombo.Visible = true;
                this.modeLabel.Visible = true;
                this.extraCombo.Visible = true;
                this.extraLabel.Visible = false;
                // itemCombo is hidden and not refilled here, so savedItemIndex is not applied and
                // the item list keeps whatever an earlier layout put in it.
                this.itemCombo.Visible = false;
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;
                this.typeCombo.Items.Clear();
                // Nine type entries: savedTypeIndex 12 gives Min(12, 8) = 8, the last entry.
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(3958));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5666));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5712));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5758));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5804));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5850));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5896));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5942));
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(5988));
                this.typeCombo.SelectedIndex = Math.Min(savedTypeIndex, this.typeCombo.Items.Count - 1);
                this.sizeLabel.Visible = true;
                this.heightCombo.Visible = true;
                this.heightLabel.Visible = true;
                this.sizeCombo.Visible = true;
            }
            else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46844)) != -1)
            {
                this.modeCombo.SelectedIndex = 2;
                this.inputLabel.Visible = false;
                this.inputCaptionLabel.Visible = false;
                this.inputTextBox.Visible = false;

                this.typeLabel.Visible = true;
                this.typeCombo.Visible = true;
                // Mode index 2 is still set above even though the mode label is hidden; the pitch
                // list shows instead of the item list.
                this.modeLabel.Visible = false;
                this.extraCombo.Visible = false;
                this.extraLabel.Visible = false;
                this.itemCombo.Visible = false;
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = true;
                this.pitchCombo.Visible = true;
                this.typeCombo.Items.Clear();
                // typeCombo is cut back to a single entry, which drops whatever an earlier branch
                // filled it with.
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(46870));
                // The type list is fixed to its one entry. The pitch list is not refilled.
                this.typeCombo.SelectedIndex = 0;
                // pitchCombo keeps the items it already has, so savedOptionIndex is capped at
                // their count. With no items, Min(index, -1) = -1 clears the selection.
                this.pitchCombo.SelectedIndex = Math.Min(savedOptionIndex, this.pitchCombo.Items.Count - 1);
            }
            else if (this.barcodeTypeCombo.Text.IndexOf(LocalizedText.StringTable.GetString(46888)) != -1)
            {
                // The most reduced 2-D layout: only the type list shows, fixed to its one entry,
                // and none of the saved indices is used.
                this.modeCombo.SelectedIndex = 2;
                this.inputLabel.Visible = false;
                this.inputCaptionLabel.Visible = false;
                this.inputTextBox.Visible = false;

                this.typeLabel.Visible = true;
                this.typeCombo.Visible = true;
                this.modeLabel.Visible = false;
                this.extraCombo.Visible = false;
                this.extraLabel.Visible = false;
                this.itemCombo.Visible = false;
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;
                this.typeCombo.Items.Clear();
                this.typeCombo.Items.Add(LocalizedText.StringTable.GetString(46700));
                // Index 0 is the only entry, so savedTypeIndex plays no part here.
                this.typeCombo.SelectedIndex = 0;
            }
            else
            {
                // The fallback resets the mode and hides the option controls. It does not change
                // the text input's visibility, which stays as the previous layout set it.
                this.modeCombo.SelectedIndex = 0;
                // A type whose text matches none of the keys ends here, with mode index 0 like the
                // linear layouts.
                this.typeLabel.Visible = false;
                this.typeCombo.Visible = false;
                this.modeLabel.Visible = false;
                this.extraCombo.Visible = false;
                this.extraLabel.Visible = false;
                this.itemCombo.Visible = false;
                this.checkOption.Visible = false;
                this.checkOptionExtra.Visible = false;
                this.subtypeLabel.Visible = false;
                this.subtypeCombo.Visible = false;
                this.pitchLabel.Visible = false;
                this.pitchCombo.Visible = false;
            }
        }

        /// <summary>
        /// Returns true only when the string has at least one character and every character is
        /// numeric. An empty string gives false, and null throws at str.Length. Char.IsNumber
        /// accepts any Unicode numeric character, so "123" and "²½" both give true, while "12a" and
        /// "-5" give false. The loop does not stop at the first failure, but once result is false
        /// it never turns back to true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private bool IsAllDigits(string str)
		{
			int i = 0;
			int l = str.Length;
			char[] c = str.ToCharArray();
			bool result = true;

			// The length test is what makes an empty string false: without it the loop would not
			// run, and result would keep its initial true.
			if (l > 0)
			{
				for (i = 0; i < l; i++)
				{
					// Example "707x": the first three characters pass and the last one fails, so
					// result ends false even though digits came before it.
					if (!Char.IsNumber(c[i]))
					{
						result = false;
					}
				}
			}
			else
			{
				result = false;
			}

			return result;
		}

	}
}
