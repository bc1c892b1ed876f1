/*
 * Event handlers of the barcode property form keep the rows of variableListView in step with the
 * Variables list. Each row's Tag holds a variable id, which is converted with Convert.ToInt32 and
 * matched against the id of entries in Variables through FindIndex. Deleting and reordering rows
 * change the list and then call ReBuildBarcodeLabels. ApplyVariableChanges writes the chosen type
 * and value text into the matching variable, shows the controls for that type, and rejects RFID
 * types that the current RFIDEncodertype does not allow. Shared variables carry a sharename and a
 * sharetimes count, and deletion lowers that count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class BarcodePropertyForm : Form
    {
        /// <summary>
        /// The Count &gt; 1 guard means the last remaining row can never be deleted. The Tag id and
        /// the row index are both read before Remove is called, because the rest of the method
        /// needs them after the row is gone.
        /// </summary>
        void OnDeleteClick(object sender, EventArgs e)
        {
            if (variableListView.SelectedItems.Count > 0 && variableListView.Items.Count > 1)
            {
                int thisVariableID = Convert.ToInt32(variableListView.SelectedItems[0].Tag);
                int index = variableListView.SelectedItems[0].Index;
                variableListView.SelectedItems[0].Remove();
                // The row now sitting in the removed slot is selected, or the new last row when
                // the removed row was the last one. For example, deleting index 0 of three rows
                // selects the new index 0, while deleting index 2 leaves two rows and selects
                // index 1.
                if (index < variableListView.Items.Count - 1)
                {
                    variableListView.Items[index].Selected = true;
                }
                else
                {
                    variableListView.Items[variableListView.Items.Count - 1].Selected = true;
                }
                int findindex = Variables.FindIndex(
                    delegate(CommonClass.Variable variable)
                    {
                        return variable.id.Equals(thisVariableID);
                    }
                );
                if (findindex > -1)
                {
                    CommonClass.Variable bk = Variables[findindex];
                    // For a shared variable, a delete only lowers sharetimes. For example,
                    // sharetimes 2 becomes 1 and the entry stays, while 1 becomes 0, which removes
                    // both the entry and its name in ShareNameComboBox.
                    if (bk.sharename.Length > 0)//是共享的变量,就必须密度
                    {
                        bk.sharetimes -= 1;
                        if (bk.sharetimes < 1)//相当于变量移除了
                        {
                            ShareNameComboBox.Items.Remove(bk.sharename);
                            Variables.RemoveAt(findindex);
                        }
                        else
                        {
                            // bk is stored back at the same position so the lowered sharetimes is
                            // kept in Variables.
                            Variables[findindex] = bk;
                        }
                    }
                    else
                    {
                        // Entries without a share name are dropped at once.
                        Variables.RemoveAt(findindex);
                    }
                }
                // The rebuild runs after the row and the entry have been handled. It also runs
                // when no entry with that id was found in Variables.
                ReBuildBarcodeLabels();
            }
            // Focus returns to the list whether or not anything was deleted.
            variableListView.Focus();
        }

        /// <summary>
        /// Moves the selected rows up one position. The guard on the first selected row being at
        /// index 0 keeps the top row from being moved, since Insert at -1 would be out of range.
        /// </summary>
        void MoveSelectedUp(object sender, EventArgs e)
        {
            if (variableListView.SelectedItems.Count > 0 && variableListView.SelectedItems[0].Index != 0)
            {
                variableListView.BeginUpdate();
                foreach (ListViewItem item in variableListView.SelectedItems)
                {
                    ListViewItem temp = item;
                    int _index = item.Index;
                    // For example, the row at index 3 is removed and inserted again at index 2, so
                    // it trades places with the row above it.
                    variableListView.Items.RemoveAt(_index);
                    variableListView.Items.Insert(_index - 1, temp);
                }
                variableListView.EndUpdate();
                // The labels are rebuilt only when something moved, because the row order changed.
                ReBuildBarcodeLabels();
            }
            variableListView.Focus();
        }

        /// <summary>
        /// The guard checks that the last selected row is not already the bottom row, so there is
        /// room below the selection.
        /// </summary>
        void MoveSelectedDown(object sender, EventArgs e)
        {
            if (variableListView.SelectedItems.Count > 0 && variableListView.SelectedItems[variableListView.SelectedItems.Count - 1].Index < variableListView.Items.Count - 1)
            {
                variableListView.BeginUpdate();
                // The selection size is taken before the loop, and each row is inserted at index +
                // count. With one selected row at index 1 in A B C, removal leaves A C and insert
                // at 2 gives A C B.
                int count = variableListView.SelectedItems.Count;
                foreach (ListViewItem item in variableListView.SelectedItems)
                {
                    ListViewItem temp = item;
                    int index = item.Index;
                    variableListView.Items.RemoveAt(index);
                    variableListView.Items.Insert(index + count, temp);
                }
                variableListView.EndUpdate();
                // As with moving up, the labels are rebuilt only after an actual move.
                ReBuildBarcodeLabels();
            }
            variableListView.Focus();
        }

        /// <summary>
        /// A press on blank space while nothing is selected selects the focused row again. This
        /// keeps a selection for the handlers here that read SelectedItems[0].
        /// </summary>
        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            if (variableListView.SelectedItems.Count == 0 && variableListView.FocusedItem != null && variableListView.GetItemAt(e.X, e.Y) == null)
            {
                variableListView.FocusedItem.Selected = true;
            }
        }

        /// <summary>
        /// Applies the type index from TypeComboBox and the text of valueTextBox to the selected
        /// row and its variable. Index 0 is fixed text, 1 incremental, 2 date/time, 3 database, 4
        /// EPC, 5 user bank, 6 and 8 last one, and 7 custom script.
        /// </summary>
        private void ApplyVariableChanges(object sender, EventArgs e)
        {
            if (variableListView.SelectedItems.Count > 0)
            {
                int thisVariableID = Convert.ToInt32(variableListView.SelectedItems[0].Tag);

                // The first column's caption follows the type index. It is English when the
                // language starts with "en" and Chinese otherwise, and indexes 6 and 8 share the
                // same caption.
                if (TypeComboBox.SelectedIndex == 0)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Fixed Text" : "固定文本";
                }
                else if (TypeComboBox.SelectedIndex == 1)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Incremental" : "流水号";
                }
                else if (TypeComboBox.SelectedIndex == 2)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Date/Time" : "日期/时间";
                }
                else if (TypeComboBox.SelectedIndex == 3)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Database" : "数据库";
                }
                else if (TypeComboBox.SelectedIndex == 4)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "EPC Coding" : "EPC编码";
                }
                else if (TypeComboBox.SelectedIndex == 5)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "User Bank" : "用户区";
                }
                else if (TypeComboBox.SelectedIndex == 6 || TypeComboBox.SelectedIndex == 8)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Last One" : "前一个";
                }
                else if (TypeComboBox.SelectedIndex == 7)
                {
                    variableListView.SelectedItems[0].SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Custom Script" : "自定义脚本";
                }

                //找到这个变量
                int findindex = Variables.FindIndex(
                    delegate(CommonClass.Variable variable)
                    {
                        return variable.id.Equals(thisVariableID);
                    }
                );
                // The row caption has already been changed by this point. On this path the row
                // shows the new type while Variables stays unchanged.
                if (findindex == -1)
                {
                    System.Windows.Forms.MessageBox.Show("Not find this variable， program run with anomalies ");
                    return;
                }
                CommonClass.Variable cv = Variables[findindex];
                // The new type is set on cv here but only reaches Variables when cv is written
                // back further down.
                cv.type = TypeComboBox.SelectedIndex;
                //参数显示控制,编码格式
                valueTextBox.Height = 55;
                offsetCaptionLabel.Visible = false;
                dayOffsetLabel.Visible = false;
                dayOffsetUpDown.Visible = false;
                if (TypeComboBox.SelectedIndex == 2) //选择 日期/时间 类型时
                {
                    valueTextBox.Height = 36;

                    offsetCaptionLabel.Visible = true;
                    dayOffsetLabel.Visible = true;
                    dayOffsetUpDown.Visible = true;

                    fieldLabel.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Format:" : "格式:";

                    fieldLabel.Visible = true;
                    DatabaseFieldComboBox.Visible = false;
                    dateFormatCombo.Visible = true;

                    // A stored offset of zero leaves dayOffsetUpDown at whatever value it already
                    // shows.
                    if (cv.datetimeoffset != 0)
                    {
                        dayOffsetUpDown.Value = cv.datetimeoffset;
                    }

                    DailyItemRefresh();

                    // Falls back to the first format when DailyItemRefresh leaves nothing
                    // selected.
                    if (dateFormatCombo.SelectedIndex == -1)
                    {
                        dateFormatCombo.SelectedIndex = 0;
                    }
                }
                else if (TypeComboBox.SelectedIndex == 3) //选择 数据库 类型时
                {
                    fieldLabel.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Database:" : "数据库:";

                    fieldLabel.Visible = true;
                    DatabaseFieldComboBox.Visible = true;
                    dateFormatCombo.Visible = false;

                    // The field list is refilled from the column captions, and the first column is
                    // selected, with its index 0 written to databasefield. Applying the database
                    // type again therefore resets the field to the first column. With no table or
                    // no columns, both the list and databasefield stay as they were.
                    if (dataTable != null && dataTable.Columns.Count > 0)
                    {
                        DatabaseFieldComboBox.Items.Clear();
                        for (int i = 0; i < dataTable.Columns.Count; i++)
                        {
                            DatabaseFieldComboBox.Items.Add(dataTable.Columns[i].Caption);
                        }
                        DatabaseFieldComboBox.SelectedIndex = 0;
                        cv.databasefield = DatabaseFieldComboBox.SelectedIndex;
                    }
                }
                else
                {
                    // Types other than date/time and database hide the format and field controls
                    // along with their label.
                    fieldLabel.Visible = false;
                    DatabaseFieldComboBox.Visible = false;
                    dateFormatCombo.Visible = false;
                }
                //选择EPC编码的话
                if (TypeComboBox.SelectedIndex == 4)
                {
                    // Each RFID rejection sets TypeComboBox back to 0 and returns before cv is
                    // written back, so Variables keeps its previous type and data. For EPC, an
                    // RFIDEncodertype of -1, 0 or 4 is rejected.
                    if (RFIDEncodertype == -1)
                    {
                        TypeComboBox.SelectedIndex = 0;

                        MessageBox.Show("This parameter is not supported, please select the RFID encoder model in the printer properties window", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }
                    if (RFIDEncodertype == 0 || RFIDEncodertype == 4)//电子面单机不支持RFID编码
                    {
                        TypeComboBox.SelectedIndex = 0;

                        MessageBox.Show("Warning, You are using not RFID-printer now.\r\nElectronic pattern surface does not support the RFID encoder \r\n\r\nWrong print process may occur high-frequency RFID器焊接  \r\nWarning!!!!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }
                    // An empty value is filled with a hint text in the current language, and that
                    // text is then stored as the variable's data below.
                    if (valueTextBox.Text == "")
                    {
                        valueTextBox.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "(Copy the content from the record you got on the new 'RFID Encoder Setting' window)" : "(1.可从\"RFID编码\"窗口的\"获得EPC\"按钮中的记录中获得;2.EPC长度必须是4字节整数倍,每4字节由[0-9A-F]组成的字符串;3.是整数倍的字符串之间由[,]连接;4.最多支持16组)";
                    }
                }
                else if (TypeComboBox.SelectedIndex == 5)//选择用户区
                {
                    // User bank is the reverse of EPC: -1 is rejected, and only encoder types 0
                    // and 4 are accepted.
                    if (RFIDEncodertype == -1)
                    {
                        TypeComboBox.SelectedIndex = 0;

                        MessageBox.Show("This parameter is not supported, please select the RFID encoder model in the printer properties window", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }
                    if (RFIDEncodertype != 0 && RFIDEncodertype != 4) //只有电子面单机支持用户区RFID编码
                    {
                        TypeComboBox.SelectedIndex = 0;

                        MessageBox.Show("Sorry,only model fj5130-4 and model fj5300-4 support this parameter", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return;
                    }
                    // As with EPC, an empty value receives a language-dependent hint that becomes
                    // the stored data.
                    if (valueTextBox.Text == "")
                    {
                        valueTextBox.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "(Copy the content from the record you got on the new 'RFID Encoder Setting' window)" : "(1.必须是16进制字符串;2.可从\"RFID编码\"窗口的\"获得用户区\"按钮中的记录中获得;3.用户区数据位数无限制;)";
                    }
                }
                else if (TypeComboBox.SelectedIndex == 7)//选择自定义脚本
                {
                    // An empty value gets a starter script, and the English and Chinese starters
                    // differ.
                    if (valueTextBox.Text == "")
                    {
                        valueTextBox.Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "var now = new Date();" : "var now = new Date(); now.getTime();";
                    }
                }
                // From here on, the type and value text are stored in Variables for every path
                // that got this far.
                cv.data = valueTextBox.Text;
                Variables[findindex] = cv;
                //同步共享变量
                if (cv.sharename.Length > 0)
                {
                    // For a shared variable, every row whose Tag holds the same id gets the new
                    // caption too, so all of those rows show one type.
                    foreach (ListViewItem item in variableListView.Items)
                    {
                        int _variableID = Convert.ToInt32(item.Tag);
                        if (thisVariableID == _variableID)
                        {
                            if (TypeComboBox.SelectedIndex == 0)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Fixed Text" : "固定文本";
                            }
                            else if (TypeComboBox.SelectedIndex == 1)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Incremental" : "流水号";
                            }
                            else if (TypeComboBox.SelectedIndex == 2)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Date/Time" : "日期/时间";
                            }
                            else if (TypeComboBox.SelectedIndex == 3)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Database" : "数据库";
                            }
                            else if (TypeComboBox.SelectedIndex == 4)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "EPC Coding" : "EPC编码";
                            }
                            else if (TypeComboBox.SelectedIndex == 5)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "User Bank" : "用户区";
                            }
                            else if (TypeComboBox.SelectedIndex == 6 || TypeComboBox.SelectedIndex == 8)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Last One" : "前一个";
                            }
                            else if (TypeComboBox.SelectedIndex == 7)
                            {
                                item.SubItems[0].Text = CommonClass.LannoVelLanguage.StartsWith("en") ? "Custom Script" : "自定义脚本";
                            }
                        }
                    }
                }
                //循环变量参数不允许在这里选择变量
                else if (TypeComboBox.SelectedIndex == 8)
                {
                    // Type 8 is refused only for variables without a share name, and only after
                    // the type and data have already been stored. The message is English for "en",
                    // Japanese for "jp" and Chinese otherwise, and focus then moves to
                    // ShareNameComboBox.
                    if (CommonClass.LannoVelLanguage.StartsWith("en"))
                    {
                        System.Windows.Forms.MessageBox.Show("Can't select this type, this type of variable can only be set by the repeat object's property window", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith("jp"))
                    {
                        System.Windows.Forms.MessageBox.Show("このタイプが選択できない、このようなタイプ変量は繰り返した対象のプロパティウィンドウだけで設定できる ", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("不能选择该类型, 此类型的变量只能由循环重复对象的属性窗口设置", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    ShareNameComboBox.Focus();
                    return;
                }
            }
        }
    }
}
