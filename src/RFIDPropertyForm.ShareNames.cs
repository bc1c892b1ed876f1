/*
 * Keeps RFID variable share names in step across three places: the name combo box, the
 * partVariables list, and the Tag of the selected variableList entry, which holds the id of the
 * variable that entry uses. Each Variable has a share name and a sharetimes count of the entries
 * using it. Changing the name moves the selected entry to another variable: the old count goes
 * down, and the new variable's count goes up or a new variable is created. A variable whose count
 * drops below 1 is removed, and so is its name in the combo box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using NPOI.SS.Formula;
using System.Data.OleDb;
using System.Data.SqlClient;
using static LannoVel.CommonClass;

namespace LannoVel
{
	//property of RFID data of a element
	public partial class RFIDPropertyForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Takes one of three paths: a name not yet in the box, a name already listed, or empty
		/// text, which stops sharing.
		/// </summary>
		private void ApplyShareName()
		{
			if (ShareNameBox.Text.Length > 0)
			{
				// A new name is added to the box first, so it stays listed even when the lookup
				// below fails and returns.
				if (!ShareNameBox.Items.Contains(ShareNameBox.Text))
				{
					ShareNameBox.Items.Add(ShareNameBox.Text);

					int thisVariableID = Convert.ToInt32(variableList.SelectedItems[0].Tag);
					int index = partVariables.FindIndex(p => p.id == thisVariableID);
					if (index == -1)
					{
						System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.GetString(46300));
						return;
					}
					Variable variable = partVariables[index];

					// An unshared variable takes the new name and becomes its first user, and the
					// method returns without creating another variable.
					if (variable.sharename.Length == 0)
					{
						variable.sharename = ShareNameBox.Text;
						variable.sharetimes++;
						partVariables[index] = variable;
						return;
					}
					else
					{
						// The entry leaves the share it had. For example, a count of 1 drops to 0,
						// so the old variable and its name are removed, while a count of 3 leaves
						// 2 users.
						variable.sharetimes--;
						if (variable.sharetimes < 1)
						{
							ShareNameBox.Items.Remove(variable.sharename);
							partVariables.RemoveAt(index);
						}
						else
						{
							partVariables[index] = variable;
						}
					}

					// A fresh variable built from the current control values carries the new name
					// with one user, and the entry's Tag is pointed at it.
					Variable allocVariable = new Variable();
					allocVariable.type = typeBox.SelectedIndex;
					allocVariable.id = GetNewVariableID();
					allocVariable.status = 0;
					allocVariable.sharename = ShareNameBox.Text;
					allocVariable.sharetimes = 1;
					allocVariable.data = dataTextBox.Text;
					allocVariable.serialtype = 0;
					allocVariable.serialstep = 1;
					allocVariable.fixedlength = 0;
					allocVariable.serialchars = " 0123456789";
					allocVariable.databasefield = databaseFieldBox.SelectedIndex;
					allocVariable.keyboardprompt = "";
					allocVariable.datetimetype = dateFormatBox.SelectedIndex;
					allocVariable.datetimeoffset = 0;
					partVariables.Add(allocVariable);
					variableList.SelectedItems[0].Tag = allocVariable.id;
				}
				else
				{
					// This branch has no -1 check, so the selected Tag must match an element of
					// partVariables.
					int thisVariableID = Convert.ToInt32(variableList.SelectedItems[0].Tag);
					int index = partVariables.FindIndex(p => p.id == thisVariableID);
					Variable thisVariable = partVariables[index];
					if (string.Compare(thisVariable.sharename, ShareNameBox.Text) != 0)
					{
						if (thisVariable.sharename.Length > 0)
						{
							thisVariable.sharetimes--;
							partVariables[index] = thisVariable;
						}

						// The variable matched by HasSelectedShareName gains a user and becomes
						// the entry's target, and its stored type and data are loaded into the
						// controls.
						index = partVariables.FindIndex(HasSelectedShareName);
						if (index > -1)
						{
							thisVariable = partVariables[index];
							thisVariable.sharetimes++;
							partVariables[index] = thisVariable;
							variableList.SelectedItems[0].Tag = thisVariable.id;

							typeBox.SelectedIndex = thisVariable.type;
							if (typeBox.SelectedIndex == 2)
							{
								dateFormatBox.SelectedIndex = thisVariable.datetimetype;
							}
							else if (typeBox.SelectedIndex == 3)
							{
								// The stored field is selected only when the box has more items
								// than its index.
								if (databaseFieldBox.Items.Count > thisVariable.databasefield)
								{
									databaseFieldBox.SelectedIndex = thisVariable.databasefield;
								}
							}
							dataTextBox.Text = thisVariable.data;
						}

						// The old variable is looked up by its id again, since index now points at
						// the joined one. It is dropped if it was never shared or if it lost its
						// last user.
						int intd = partVariables.FindIndex(p => p.id == thisVariableID);
						if (intd > -1 && (partVariables[intd].sharename.Length == 0 || partVariables[intd].sharetimes < 1))
						{
							if (partVariables[intd].sharetimes < 1 && partVariables[intd].sharename.Length > 0)
							{
								ShareNameBox.Items.Remove(partVariables[intd].sharename);
							}
							partVariables.RemoveAt(intd);
						}
					}

				}
			}
			else
			{
				int thisVariableID = Convert.ToInt32(variableList.SelectedItems[0].Tag);
				int index = partVariables.FindIndex(p => p.id == thisVariableID);
				if (index == -1)
				{
					System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.GetString(46300));
					return;
				}
				Variable variable = partVariables[index];
				// Clearing the name of an unshared variable changes nothing.
				if (variable.sharename.Length == 0)
				{
					return;
				}

				variable.sharetimes--;
				if (variable.sharetimes < 1)
				{
					ShareNameBox.Items.Remove(variable.sharename);
					partVariables.RemoveAt(index);
				}
				else
				{
					partVariables[index] = variable;
				}

				// The entry gets its own unshared variable, with sharetimes 0, built from the
				// current control values.
				Variable var;
				var = new Variable();
				var.type = typeBox.SelectedIndex;
				var.id = GetNewVariableID();
				var.status = 0;
				var.sharename = "";
				var.sharetimes = 0;
				var.data = dataTextBox.Text;
				var.serialtype = 0;
				var.serialstep = 1;
				var.fixedlength = 0;
				var.serialchars = " 0123456789";
				var.databasefield = databaseFieldBox.SelectedIndex;
				var.keyboardprompt = "";
				var.datetimetype = dateFormatBox.SelectedIndex;
				var.datetimeoffset = 0;
				partVariables.Add(var);
				variableList.SelectedItems[0].Tag = var.id;
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			ApplyShareName();
		}

		/// <summary>
		/// Follows the same steps as the existing-name path of ApplyShareName, but picks the target
		/// variable with IsSelectedShare.
		/// </summary>
		private void OnReleaseShareClick(object sender, System.EventArgs e)
		{
			int thisVariableID = Convert.ToInt32(variableList.SelectedItems[0].Tag);
			int index = partVariables.FindIndex(p => p.id == thisVariableID);
			Variable thisVariable = partVariables[index];
			if (string.Compare(thisVariable.sharename, ShareNameBox.Text) != 0)
			{
				if (thisVariable.sharename.Length > 0)
				{
					thisVariable.sharetimes--;
					partVariables[index] = thisVariable;
				}

				index = partVariables.FindIndex(IsSelectedShare);
				if (index > -1)
				{
					thisVariable = partVariables[index];
					thisVariable.sharetimes++;
					partVariables[index] = thisVariable;
					variableList.SelectedItems[0].Tag = thisVariable.id;

					typeBox.SelectedIndex = thisVariable.type;
					if (typeBox.SelectedIndex == 2)
					{
						dateFormatBox.SelectedIndex = thisVariable.datetimetype;
					}
					else if (typeBox.SelectedIndex == 3)
					{
						if (databaseFieldBox.Items.Count > thisVariable.databasefield)
						{
							databaseFieldBox.SelectedIndex = thisVariable.databasefield;
						}
					}
					dataTextBox.Text = thisVariable.data;
				}


				index = partVariables.FindIndex(p => p.id == thisVariableID);
				if (index > -1)
				{

					if (partVariables[index].sharename.Length == 0 || partVariables[index].sharetimes < 1)
					{
						if (partVariables[index].sharetimes < 1 && partVariables[index].sharename.Length > 0)
						{
							ShareNameBox.Items.Remove(partVariables[index].sharename);
						}
						partVariables.RemoveAt(index);
					}
				}
			}

		}

		private void OnEditChildOptionsClick(object sender, System.EventArgs e)
		{
			// Child options are edited only for type index 1. The dialog's Variable is written
			// back only when the dialog closes with Yes, so any other result discards the edits.
			if (typeBox.SelectedIndex == 1)
			{
				int thisVariableID = Convert.ToInt32(variableList.SelectedItems[0].Tag);
				int index = partVariables.FindIndex(p => p.id == thisVariableID);
				if (index == -1)
				{
					System.Windows.Forms.MessageBox.Show(LocalizedText.StringTable.GetString(274368));
					return;
				}
				datachildoptionsForm form = new datachildoptionsForm();
				form.Variable = partVariables[index];
				form.ShowDialog();
				if (form.DialogResult == DialogResult.Yes)
				{
					partVariables[index] = form.Variable;
				}
			}
		}
	}
}
