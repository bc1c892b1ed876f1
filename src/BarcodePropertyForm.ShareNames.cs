/*
 * Keeps the barcode dialog's variable list in step with its share-name combo box, so that several
 * list entries can point at one shared variable. Each list item's Tag holds the id of a variable
 * in Variables, and sharetimes counts how many entries use that variable; when the count falls
 * below 1, the variable and its name leave both the list and the combo. ApplyShareName handles a
 * new name, a known name or an emptied box, and OnShareReassigned repeats the known-name steps.
 * Every path reads SelectedItems[0], so an entry must be selected. OnEditChildOptionsClicked edits
 * the selected variable in a modal form.
 */
namespace LannoVel
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class BarcodePropertyForm : Form
    {
        /// <summary>
        /// Reconciles the selected entry's variable with the text in ShareNameComboBox, taking one
        /// of three cases: a name not yet in the combo, a name already listed, or an empty box.
        /// </summary>
        private void ApplyShareName()
        {
            if (this.ShareNameComboBox.Text.Length > 0)
            {
                // For a new name, the name joins the combo first. The selected variable then
                // either takes the name itself or leaves its old share for a fresh variable.
                if (!this.ShareNameComboBox.Items.Contains(this.ShareNameComboBox.Text))
                {
                    this.ShareNameComboBox.Items.Add(this.ShareNameComboBox.Text);
                    // The Tag of the selected list item holds the id of the variable it uses.
                    int thisVariableID = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
                    int index = this.Variables.FindIndex(v => v.id == thisVariableID);
                    if (index == -1)
                    {
                        MessageBox.Show(LocalizedText.StringTable.GetString(0xb4dc));
                    }
                    else
                    {
                        CommonClass.Variable variable = this.Variables[index];
                        // An unshared variable simply adopts the name, with its count going from 0
                        // to 1, and is stored back at the same index. The method returns here, so
                        // no new variable is made.
                        if (variable.sharename.Length == 0)
                        {
                            variable.sharename = this.ShareNameComboBox.Text;
                            variable.sharetimes++;
                            this.Variables[index] = variable;
                            return;
                        }
                        else
                        {
                            // The variable already belongs to another share, so this entry leaves
                            // it. For example, a count of 2 becomes 1 and the variable stays,
                            // while a count of 1 becomes 0 and both the variable and its name are
                            // removed.
                            variable.sharetimes--;
                            if (variable.sharetimes < 1)
                            {
                                this.ShareNameComboBox.Items.Remove(variable.sharename);
                                this.Variables.RemoveAt(index);
                            }
                            else
                            {
                                this.Variables[index] = variable;
                            }
                        }
                        // A fresh entry holds the new share name with a count of 1. It takes its
                        // settings from the current dialog controls and its id from GetNextVariableId.
                        CommonClass.Variable item = new CommonClass.Variable {
                            type = this.TypeComboBox.SelectedIndex,
                            id = this.GetNextVariableId(),
                            status = 0,
                            sharename = this.ShareNameComboBox.Text,
                            sharetimes = 1,
                            data = this.valueTextBox.Text,
                            serialtype = 0,
                            serialstep = 1,
                            fixedlength = 0,
                            serialchars = LocalizedText.StringTable.GetString(0x3ea),
                            databasefield = this.DatabaseFieldComboBox.SelectedIndex,
                            keyboardprompt = "",
                            datetimetype = this.dateFormatCombo.SelectedIndex,
                            datetimeoffset = 0
                        };
                        this.Variables.Add(item);
                        // Repointing the Tag makes the selected entry use the new variable, so
                        // later lookups by this entry find it.
                        this.variableListView.SelectedItems[0].Tag = item.id;
                    }
                }
                else
                {
                    // For a name already in the combo, these are the same steps as
                    // OnShareReassigned. The id from the Tag must be present in Variables here,
                    // because this branch has no -1 check.
                    int thisVariableID = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
                    int index = this.Variables.FindIndex(v => v.id == thisVariableID);
                    CommonClass.Variable variable = this.Variables[index];
                    // Only a real change of name does anything. Picking the variable's current
                    // name again leaves all counts as they are.
                    if (string.Compare(variable.sharename, this.ShareNameComboBox.Text) != 0)
                    {
                        if (variable.sharename.Length > 0)
                        {
                            variable.sharetimes--;
                            this.Variables[index] = variable;
                        }
                        // The first variable carrying the chosen name becomes the target. Its
                        // count rises, the entry's Tag moves to it, and the dialog controls are
                        // reloaded from it so they show the shared settings.
                        index = this.Variables.FindIndex(v => string.Compare(v.sharename, this.ShareNameComboBox.Text) == 0);
                        if (index > -1)
                        {
                            variable = this.Variables[index];
                            variable.sharetimes++;
                            this.Variables[index] = variable;
                            this.variableListView.SelectedItems[0].Tag = variable.id;
                            this.TypeComboBox.SelectedIndex = variable.type;
                            // The date format is restored for type index 2. The database field is
                            // restored for type index 3, but only while its index is below the
                            // combo's item count, which avoids an out-of-range selection.
                            if (this.TypeComboBox.SelectedIndex == 2)
                            {
                                this.dateFormatCombo.SelectedIndex = variable.datetimetype;
                            }
                            else if ((this.TypeComboBox.SelectedIndex == 3) && (this.DatabaseFieldComboBox.Items.Count > variable.databasefield))
                            {
                                this.DatabaseFieldComboBox.SelectedIndex = variable.databasefield;
                            }
                            this.valueTextBox.Text = variable.data;
                        }
                        // The old variable is found again by id because index was reused for the
                        // target. It is dropped when it was unshared, since the entry now uses the
                        // target, or when its count fell below 1.
                        index = this.Variables.FindIndex(v => v.id == thisVariableID);
                        if ((index > -1) && ((this.Variables[index].sharename.Length == 0) || (this.Variables[index].sharetimes < 1)))
                        {
                            if ((this.Variables[index].sharetimes < 1) && (this.Variables[index].sharename.Length > 0))
                            {
                                this.ShareNameComboBox.Items.Remove(this.Variables[index].sharename);
                            }
                            this.Variables.RemoveAt(index);
                        }
                    }
                }
            }
            else
            {
                // An empty box unshares the selected entry. If its variable has no share name,
                // nothing changes.
                int thisVariableID = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
                int index = this.Variables.FindIndex(v => v.id == thisVariableID);
                if (index == -1)
                {
                    MessageBox.Show(LocalizedText.StringTable.GetString(0xb502));
                    return;
                }
                CommonClass.Variable variable = this.Variables[index];
                if (variable.sharename.Length != 0)
                {
                    // Leaving the share lowers the count and may remove the shared variable. The
                    // entry then gets its own variable, with an empty sharename and a count of 0,
                    // built from the current controls, so the remaining entries keep the shared
                    // one.
                    variable.sharetimes--;
                    if (variable.sharetimes < 1)
                    {
                        this.ShareNameComboBox.Items.Remove(variable.sharename);
                        this.Variables.RemoveAt(index);
                    }
                    else
                    {
                        this.Variables[index] = variable;
                    }
                    CommonClass.Variable item = new CommonClass.Variable {
                        type = this.TypeComboBox.SelectedIndex,
                        id = this.GetNextVariableId(),
                        status = 0,
                        sharename = "",
                        sharetimes = 0,
                        data = this.valueTextBox.Text,
                        serialtype = 0,
                        serialstep = 1,
                        fixedlength = 0,
                        serialchars = LocalizedText.StringTable.GetString(0x3ea),
                        databasefield = this.DatabaseFieldComboBox.SelectedIndex,
                        keyboardprompt = "",
                        datetimetype = this.dateFormatCombo.SelectedIndex,
                        datetimeoffset = 0
                    };
                    this.Variables.Add(item);
                    this.variableListView.SelectedItems[0].Tag = item.id;
                }
            }
        }

        /// <summary>
        /// All share-name logic runs in ApplyShareName.
        /// </summary>
        private void OnShareNameChanged(object sender, EventArgs e)
        {
            this.ApplyShareName();
        }

        /// <summary>
        /// Moves the selected entry from its current share to the first variable with the chosen
        /// name. Unlike ApplyShareName, it never adds names to the combo and never creates
        /// variables, and it expects the Tag's id to exist in Variables.
        /// </summary>
        private void OnShareReassigned(object sender, EventArgs e)
        {
            int thisVariableID = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
            int index = this.Variables.FindIndex(v => v.id == thisVariableID);
            CommonClass.Variable variable = this.Variables[index];
            // The comparison is case-sensitive, so a name differing only in case counts as a
            // change.
            if (string.Compare(variable.sharename, this.ShareNameComboBox.Text) != 0)
            {
                if (variable.sharename.Length > 0)
                {
                    variable.sharetimes--;
                    this.Variables[index] = variable;
                }
                index = this.Variables.FindIndex(v => string.Compare(v.sharename, this.ShareNameComboBox.Text) == 0);
                if (index > -1)
                {
                    variable = this.Variables[index];
                    variable.sharetimes++;
                    this.Variables[index] = variable;
                    this.variableListView.SelectedItems[0].Tag = variable.id;
                    this.TypeComboBox.SelectedIndex = variable.type;
                    if (this.TypeComboBox.SelectedIndex == 2)
                    {
                        this.dateFormatCombo.SelectedIndex = variable.datetimetype;
                    }
                    else if ((this.TypeComboBox.SelectedIndex == 3) && (this.DatabaseFieldComboBox.Items.Count > variable.databasefield))
                    {
                        this.DatabaseFieldComboBox.SelectedIndex = variable.databasefield;
                    }
                    this.valueTextBox.Text = variable.data;
                }
                // If the old variable was unshared or its count dropped below 1, it is removed.
                // Its name leaves the combo only when it had one.
                index = this.Variables.FindIndex(v => v.id == thisVariableID);
                if (index > -1)
                {
                    if ((this.Variables[index].sharename.Length == 0) || (this.Variables[index].sharetimes < 1))
                    {
                        if ((this.Variables[index].sharetimes < 1) && (this.Variables[index].sharename.Length > 0))
                        {
                            this.ShareNameComboBox.Items.Remove(this.Variables[index].sharename);
                        }
                        this.Variables.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the selected variable in a modal datachildoptionsForm. Only a Yes result stores
        /// form.Variable back at the same index, and an id missing from Variables shows a localized
        /// message instead.
        /// </summary>
        private void OnEditChildOptionsClicked(object sender, EventArgs e)
        {
            int thisVariableID = Convert.ToInt32(this.variableListView.SelectedItems[0].Tag);
            int index = this.Variables.FindIndex(v => v.id == thisVariableID);
            if (index == -1)
            {
                MessageBox.Show(LocalizedText.StringTable.GetString(0xb52a));
            }
            else
            {
                datachildoptionsForm form = new datachildoptionsForm {
                    Variable = this.Variables[index]
                };
                form.ShowDialog();
                if (form.DialogResult == DialogResult.Yes)
                {
                    this.Variables[index] = form.Variable;
                }
            }
        }
    }
}
