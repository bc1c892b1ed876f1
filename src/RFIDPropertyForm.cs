/*
 * Lets the user edit an RFID value as an ordered list of parts, kept in two linked collections:
 * partVariables holds each part's settings, and variableList shows one row per part with the
 * part's id in the row Tag. Every handler finds the entry for a row by matching that id, never by
 * position. Adding creates both the entry and its row. Removing drops the row and drops or
 * decrements a shared entry. Moving reorders rows only, and the preview is rebuilt from the rows
 * after each change. Selecting a row loads its settings into the editors, and changing the type
 * writes back to the entry and relabels the row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class RFIDPropertyForm : Form
    {
        /// <summary>
        /// Appends a new fixed-type part to both partVariables and the list view.
        /// </summary>
        private void AddVariable()
        {
            // New parts start as type 0 with data "ABCDEFGH". OnTypeChanged checks for that exact
            // text before putting in a sample value for types 4 and 5, so changing one string
            // without the other stops that swap.
            CommonClass.Variable Variable1 = new CommonClass.Variable();
            Variable1.type = 0;
            // Every lookup takes the first entry whose id matches, so each call must give a new
            // part an id that no other entry in partVariables already uses.
            Variable1.id = GetNewVariableID();
            Variable1.status = 0;
            Variable1.sharename = "";
            Variable1.sharetimes = 0;
            Variable1.data = "ABCDEFGH";
            Variable1.serialtype = 0;
            Variable1.serialstep = 1;
            Variable1.fixedlength = 0;
            Variable1.serialchars = "ABCDEFGH";
            Variable1.databasefield = -1;
            Variable1.keyboardprompt = "";
            Variable1.datetimetype = 0;
            Variable1.datetimeoffset = 0;
            // The entry is stored before AddListItem marks the new row selected. Any selection
            // handling that runs then can already find the entry by id.
            partVariables.Add(Variable1);
            AddListItem(Variable1);
        }

        /// <summary>
        /// Builds one row for an entry: the type label goes in the first column, the data in the
        /// second and the id in Tag. Types 6 and 8 share the Counter label and 7 and 9 share
        /// Hex-ASCII. Any other type value leaves the label empty.
        /// </summary>
        private void AddListItem(CommonClass.Variable variables)
        {
            ListViewItem item = new ListViewItem();
            if (variables.type == 0)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Fixed - Type" : "Ã› Â¿Ã…Â¸";
            }
            else if (variables.type == 1)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Retrieved - Type" : "Ã‚Ã‰â€¹Ã Ã¿Â¿â€¡";
            }
            else if (variables.type == 2)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "DateTime - Type" : "ÃÃ‚ÂºÃ•â€¹Â°";
            }
            else if (variables.type == 3)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Database - Type" : "Database - Type";
            }
            else if (variables.type == 4)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Serialized - Type" : "Ã’Â²Â¿â€¡Í¼";
            }
            else if (variables.type == 5)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Keyboard - Type" : "Keyboard - Type";
            }
            else if (variables.type == 6 || variables.type == 8)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Counter - Type" : "Â¼Ã†Â¿â„¢Ã†â€™";
            }
            else if (variables.type == 7 || variables.type == 9)
            {
                item.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Hex-ASCII - Type" : "ÃÃ¶â€”Â¤/jÂ©Â¿Â­";
            }
            item.Tag = variables.id;

            // UpdateResultText reads this second column (SubItems[1]), so every row must have it
            // or the preview loop will fail.
            ListViewItem.ListViewSubItem subitem = new ListViewItem.ListViewSubItem();
            subitem.Text = variables.data;
            item.SubItems.Add(subitem);
            variableList.Items.Add(item);
            // The row just appended is the last one, so selecting the item at Count - 1 selects it
            // and points the editors at the new part.
            variableList.Items[variableList.Items.Count - 1].Selected = true;
        }

        private void UpdateResultText()
        {
            string RFIDValuestring = "";
            // The preview follows the list view row order, not partVariables, which is why moving
            // rows alone changes the result. With no rows it is an empty string.
            foreach (ListViewItem Variables in variableList.Items)
            {
                RFIDValuestring += Variables.SubItems[1].Text;
            }
            // When the label's processasciicontrolchar flag is set, the joined text goes through
            // CommonClass.fromASCIIcontrolcharacters with true before it is shown. Otherwise it is
            // shown unchanged.
            if (RFIDObject.processasciicontrolchar == true)
            {
                resultTextBox.Text = CommonClass.fromASCIIcontrolcharacters(RFIDValuestring, true);
            }
            else
            {
                resultTextBox.Text = RFIDValuestring;
            }
        }

        /// <summary>
        /// Loads the first selected row's entry into the editors, found by the id in Tag. The date
        /// format is set only for type 2 and the database field only for type 3. The offset, data
        /// and share name are loaded for every type. If no entry has the id, the editors keep their
        /// values.
        /// </summary>
        private void OnVariableSelectionChanged(object sender, EventArgs e)
        {
            if (variableList.SelectedItems.Count > 0)
            {
                int id = Convert.ToInt32(variableList.SelectedItems[0].Tag);
                foreach (CommonClass.Variable Variable3 in partVariables)
                {
                    if (Variable3.id == id)
                    {
                        typeBox.SelectedIndex = Variable3.type;
                        if (typeBox.SelectedIndex == 2)
                        {
                            dateFormatBox.SelectedIndex = Variable3.datetimetype;
                        }
                        else if (typeBox.SelectedIndex == 3)
                        {
                            databaseFieldBox.SelectedIndex = Variable3.databasefield;
                        }
                        // Here the integer offset is cast to decimal to fit the box's Value.
                        dayOffsetBox.Value = (decimal)Variable3.datetimeoffset;
                        dataTextBox.Text = Variable3.data;
                        ShareNameBox.Text = Variable3.sharename;
                        // The search stops at the first entry that matches, which relies on ids
                        // being unique within partVariables.
                        break;
                    }
                }
            }
        }

        private void OnAddClicked(object sender, EventArgs e)
        {
            // The part is added before the preview is rebuilt, so the new row's data is part of
            // the joined text.
            AddVariable();
            UpdateResultText();
            variableList.Focus();
        }

        private void OnRemoveClicked(object sender, EventArgs e)
        {
            // Removal needs a selected row and at least two rows, so this button can never empty
            // the list.
            if (variableList.SelectedItems.Count > 0 && variableList.Items.Count > 1)
            {
                VariableIdChecker MyInt2 = new VariableIdChecker();
                // The id and position are read before the row is removed, because the row's Tag
                // cannot be read from the selection afterwards.
                MyInt2.thisVariableID = Convert.ToInt32(variableList.SelectedItems[0].Tag);
                int index = variableList.SelectedItems[0].Index;
                variableList.SelectedItems[0].Remove();
                // This picks which row to select next. With 4 rows, removing index 1 leaves 3
                // rows; 1 < 2, so index 1, the row that followed, is selected. Removing index 3
                // leaves 3 rows; 3 < 2 is false, so the new last row, index 2, is selected.
                if (index < variableList.Items.Count - 1)
                {
                    variableList.Items[index].Selected = true;
                }
                else
                {
                    variableList.Items[variableList.Items.Count - 1].Selected = true;
                }
                int indexx = partVariables.FindIndex(MyInt2.IsTargetVariable);
                if (indexx > -1)
                {
                    CommonClass.Variable Variable4 = partVariables[indexx];
                    // A part with a share name counts its uses in sharetimes. Each removal takes
                    // one away. The entry and its name in ShareNameBox go only when the count
                    // drops below 1, for example 1 to 0. From 2 to 1 the entry is kept and written
                    // back with the lower count.
                    if (Variable4.sharename.Length > 0)
                    {
                        Variable4.sharetimes--;
                        if (Variable4.sharetimes < 1)
                        {
                            ShareNameBox.Items.Remove(Variable4.sharename);
                            partVariables.RemoveAt(indexx);
                        }
                        else
                        {
                            partVariables[indexx] = Variable4;
                        }
                    }
                    else
                    {
                        // A part without a share name has its entry removed at once.
                        partVariables.RemoveAt(indexx);
                    }
                }
                UpdateResultText();
            }
            variableList.Focus();
        }

        private void OnMoveUpClicked(object sender, EventArgs e)
        {
            // Moving up needs a selection whose first row is not already at the top, so intx - 1
            // below is never negative.
            if (
                (variableList.SelectedItems.Count > 0)
                &&
                (variableList.SelectedItems[0].Index != 0)
                )
            {
                // BeginUpdate and EndUpdate hold back repainting while rows are taken out and put
                // back. This keeps the list from flickering between the two steps.
                variableList.BeginUpdate();
                foreach (ListViewItem item in variableList.SelectedItems)
                {
                    ListViewItem item2 = item;
                    int intx = item.Index;
                    variableList.Items.RemoveAt(intx);
                    // Each selected row is taken out and put back one place higher. Only the list
                    // view order changes; partVariables keeps its order because entries are always
                    // found by id.
                    variableList.Items.Insert(intx - 1, item2);
                }
                variableList.EndUpdate();
                UpdateResultText();
            }
            variableList.Focus();
        }

        private void OnMoveDownClicked(object sender, EventArgs e)
        {
            // Moving down needs a selection whose last row is not already at the bottom.
            if (
                (variableList.SelectedItems.Count > 0)
                &&
                (variableList.SelectedItems[variableList.SelectedItems.Count - 1].Index < variableList.Items.Count - 1)
                )
            {
                variableList.BeginUpdate();
                int count = variableList.SelectedItems.Count;
                foreach (ListViewItem item in variableList.SelectedItems)
                {
                    ListViewItem item2 = item;
                    int intx = item.Index;
                    variableList.Items.RemoveAt(intx);
                    // Each selected row is put back count places further down. For one selected
                    // row at index 2 of 5, count is 1, so the row is removed and inserted at index
                    // 3. Like moving up, only the row order changes, and the preview is rebuilt
                    // from that order.
                    variableList.Items.Insert(intx + count, item2);
                }
                variableList.EndUpdate();
                UpdateResultText();
            }
            variableList.Focus();
        }

        private void OnVariableListMouseDown(object sender, MouseEventArgs e)
        {
            // Clicking empty space in the list while nothing is selected selects the focused row
            // again. A row then stays the editors' target.
            if (
                (variableList.SelectedItems.Count == 0)
                &&
                (variableList.FocusedItem != null)
                &&
                (variableList.GetItemAt(e.X, e.Y)==null)
                )
            {
                variableList.FocusedItem.Selected = true;
            }
        }

        private void OnTypeChanged(object sender, EventArgs e)
        {
            // Applies the type chosen in typeBox to the first selected row and its entry. The
            // browse button is enabled only for type 1, the row label changes, the editor layout
            // changes, and types 4, 5 and 8 are checked against the reader.
            if (variableList.SelectedItems.Count > 0)
            {
                VariableIdMatcher MyInt5 = new VariableIdMatcher();

                if (typeBox.SelectedIndex == 1)
                {
                    browseButton.Enabled = true;
                }
                else
                {
                    browseButton.Enabled = false;
                }

                if (typeBox.SelectedIndex == 0)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Fixed - Type" : "Ã› Â¿Ã…Â¸";
                }
                else if (typeBox.SelectedIndex == 1)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Retrieved - Type" : "Ã‚Ã‰â€¹Ã Ã¿Â¿â€¡";
                }
                else if (typeBox.SelectedIndex == 2)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "DateTime - Type" : "ÃÃ‚ÂºÃ•â€¹Â°";
                }
                else if (typeBox.SelectedIndex == 3)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Database - Type" : "Database - Type";
                }
                else if (typeBox.SelectedIndex == 4)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Serialized - Type" : "Ã’Â²Â¿â€¡Í¼";
                }
                else if (typeBox.SelectedIndex == 5)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Keyboard - Type" : "Keyboard - Type";
                }
                else if (typeBox.SelectedIndex == 6 || typeBox.SelectedIndex == 8)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Counter - Type" : "Â¼Ã†Â¿â„¢Ã†â€™";
                }
                else if (typeBox.SelectedIndex == 7)
                {
                    variableList.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Hex-ASCII - Type" : "ÃÃ¶â€”Â¤/jÂ©Â¿Â­";
                }

                MyInt5.thisVariableID = Convert.ToInt32(variableList.SelectedItems[0].Tag);
                int listVariablesindex = partVariables.FindIndex(MyInt5.IsTargetVariable);
                // A row whose id has no entry in partVariables only reports an error; nothing else is
                // changed.
                if (listVariablesindex == -1)
                {
                    MessageBox.Show("Error");
                }
                else
                {
                    // The entry's type is set to the chosen index. The editor layout is then reset
                    // to the default first: data box height 55 and offset controls hidden. Type 2
                    // alone shrinks the box to 36 and shows the offset controls.
                    CommonClass.Variable Variables6 = partVariables[listVariablesindex];
                    Variables6.type = typeBox.SelectedIndex;
                    dataTextBox.Height = 55;
                    offsetTitleLabel.Visible = false;
                    offsetLabel.Visible = false;
                    dayOffsetBox.Visible = false;
                    if (typeBox.SelectedIndex == 2)
                    {
                        dataTextBox.Height = 36;
                        offsetTitleLabel.Visible = true;
                        offsetLabel.Visible = true;
                        dayOffsetBox.Visible = true;
                        promptLabel.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Conflict\r\n Atempt" : "Ã„Â£  \r\nÃ›Ã¸â€°Â¿â€â€¢";
                        promptLabel.Visible = true;
                        databaseFieldBox.Visible = false;
                        dateFormatBox.Visible = true;
                        // The stored offset is copied into the box only when it is non-zero. A
                        // zero offset leaves the box showing its current value.
                        if (Variables6.datetimeoffset != 0)
                        {
                            dayOffsetBox.Value = Variables6.datetimeoffset;
                        }
                        // After the date formats are filled in, the first format is chosen if
                        // nothing is selected, so a date part always has a format.
                        FillDateFormats();
                        if (dateFormatBox.SelectedIndex == -1)
                        {
                            dateFormatBox.SelectedIndex = 0;
                        }
                    }
                    else if (typeBox.SelectedIndex == 3)
                    {
                        promptLabel.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Field" : "ÃÃ–Â½Ã†â€”";
                        promptLabel.Visible = true;
                        databaseFieldBox.Visible = true;
                        dateFormatBox.Visible = false;
                        // With a dataTable loaded, the field list is filled with the column
                        // captions. The selection and the entry's databasefield are both reset to
                        // column 0. Without a dataTable the list is left as it is and
                        // databasefield is not changed.
                        if (dataTable != null)
                        {
                            databaseFieldBox.Items.Clear();
                            for (int i = 0; i < dataTable.Columns.Count; i++)
                            {
                                databaseFieldBox.Items.Add(dataTable.Columns[i].Caption);
                            }
                            databaseFieldBox.SelectedIndex = 0;
                            Variables6.databasefield = databaseFieldBox.SelectedIndex;
                        }
                    }
                    else
                    {
                        promptLabel.Visible = false;
                        databaseFieldBox.Visible = false;
                        dateFormatBox.Visible = false;
                    }
                    // Types 4 and 5 each depend on the reader type in RFIDEncodertype. With -1,
                    // both reset the type box to 0 and switch mainTabs to tab 1. Type 4 is refused
                    // when the reader type is 0 or 4, and type 5 is accepted only when it is 0 or
                    // 4. Each refusal returns before the data assignment and the write-back below.
                    if (typeBox.SelectedIndex == 4)
                    {
                        if (RFIDEncodertype == -1)
                        {
                            typeBox.SelectedIndex = 0;
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? "Selected Reader is not a RFID reader\r\nFixed will be automatically converted into type of RFID reader." : "ÃÄ¦â€¦Ã¹/Â¡Ã•Â©â„¢â€¢Â±Â±Ã¿Ã•Ã«â€º\r\nÃ›Â¿Ã…â€¢Å’Ã‰â€¢Â±Â±Â¡ÃŸÃ•Ã«Ã”ÂµÂ°.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            mainTabs.SelectedIndex = 1;
                            return;
                        }
                        else if ((RFIDEncodertype == 0) || (RFIDEncodertype == 4))
                        {
                            typeBox.SelectedIndex = 0;
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? "The serial port of Reader is not connected or wrongly select." : "ÃÄ¦â€¦Ã¹Ã–Â¸Ã«Ã­ÂºÃœÂ£Ã–ÃÃ»â€”Â».", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // The sample value replaces the text only while the data box still holds
                        // the default "ABCDEFGH" from AddVariable, so text the user typed is kept.
                        if (dataTextBox.Text == "ABCDEFGH")
                        {
                            dataTextBox.Text = "AANCAC4704";
                        }
                    }
                    else if (typeBox.SelectedIndex == 5)
                    {
                        if (RFIDEncodertype == -1)
                        {
                            typeBox.SelectedIndex = 0;
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? "Selected Reader is not a RFID reader\r\nFixed will be automatically converted into type of RFID reader." : "ÃÄ¦â€¦Ã¹/Â¡Ã•Â©â„¢â€¢Â±Â±Ã¿Ã•Ã«â€º\r\nÃ›Â¿Ã…â€¢Å’Ã‰â€¢Â±Â±Â¡ÃŸÃ•Ã«Ã”ÂµÂ°.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            mainTabs.SelectedIndex = 1;
                            return;
                        }
                        else if ((RFIDEncodertype != 0) && (RFIDEncodertype != 4))
                        {
                            typeBox.SelectedIndex = 0;
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith("en") ? "Selected Reader don't support change serial number, only Agile AR-RH800H serise reader RFID reader support." : "ÃÄ¦â€¦Ã¹/â–â‰¥â€¡Ã©Â¡ÂªÂµÃ–ÃÄ±Ã–Ã•Ã«â€º\r\nÂ¯â€“Ã¯â‰¥Â¡Â¥Ã·Ã§â€”AR-RH800HÃ§â€“ÃÃ¼ Ã•Ã«Ã”Ââ‰¥Ã·Ã§â€“ Ã”Ââ‰¥Ã·Ã§Ã¢â€¦.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        if (dataTextBox.Text == "ABCDEFGH")
                        {
                            dataTextBox.Text = "9D9F1E049C440070042F50E0";
                        }
                    }
                    // The data box text is saved into the entry, which is then stored back at its
                    // index in partVariables.
                    Variables6.data = dataTextBox.Text;
                    partVariables[listVariablesindex] = Variables6;
                    // For a shared part every row is scanned, not only the selected one. Every row
                    // whose Tag id matches gets the new type label.
                    if (Variables6.sharename.Length > 0)
                    {
                        foreach (ListViewItem item in variableList.Items)
                        {
                            int id = Convert.ToInt32(item.Tag);
                            if (MyInt5.thisVariableID == id)
                            {
                                if (typeBox.SelectedIndex == 0)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Fixed - Type" : "Ã› Â¿Ã…Â¸";
                                }
                                else if (typeBox.SelectedIndex == 1)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Retrieved - Type" : "Ã‚Ã‰â€¹Ã Ã¿Â¿â€¡";
                                }
                                else if (typeBox.SelectedIndex == 2)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "DateTime - Type" : "ÃÃ‚ÂºÃ•â€¹Â°";
                                }
                                else if (typeBox.SelectedIndex == 3)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Database - Type" : "Database - Type";
                                }
                                else if (typeBox.SelectedIndex == 4)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Serialized - Type" : "Ã’Â²Â¿â€¡Í¼";
                                }
                                else if (typeBox.SelectedIndex == 5)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Keyboard - Type" : "Keyboard - Type";
                                }
                                else if (typeBox.SelectedIndex == 6 || typeBox.SelectedIndex == 8)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Counter - Type" : "Â¼Ã†Â¿â„¢Ã†â€™";
                                }
                                else if (typeBox.SelectedIndex == 7)
                                {
                                    item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Hex-ASCII - Type" : "ÃÃ¶â€”Â¤/jÂ©Â¿Â­";
                                }
                            }
                        }
                    }
                    else if (typeBox.SelectedIndex == 8)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith("en"))
                        {
                            MessageBox.Show("Identifier function is not supported in RFID label.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith("japanese"))
                        {
                            MessageBox.Show("ÃÃ±Â¡Â¦Ã¯Â¸â€“Ã”Ââ€¢Ã¦â€“  Ã›Â¨RFIDÃ–Âª...", "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            MessageBox.Show("RFIDÃ–Âª ÃÃ±Â¡Â¦Ã¯Â¸â€“Ã”Ââ€¢Ã¦â€“  Ã›Â¨.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        ShareNameBox.Focus();
                        return;
                    }
                }
            }
        }
    }
}
