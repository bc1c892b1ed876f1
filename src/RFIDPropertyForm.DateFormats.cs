/*
 * Fills a date-format dropdown with sample renderings of the current time shifted by a day offset,
 * and keeps the variable list in step with the selected list row. Each handler reads the row's Tag
 * as an integer id, finds the matching entry in partVariables through a finder object, changes
 * that entry and stores it back at the same index. Value edits also update the list view's second
 * column, refresh the result text and show a length. Only OnValueChanged checks that a row is
 * selected; the other two handlers read SelectedItems[0] directly.
 */
using System;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class RFIDPropertyForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds the dropdown from the offset date, in the order that OnDateFormatChanged later
        /// stores as the chosen index. Each language branch adds 21 entries, so a stored index
        /// points to an entry in every branch.
        /// </summary>
        private void FillDateFormats()
        {
            //set datetime property
            int dt_offset = int.Parse(dayOffsetBox.Value.ToString());
            // Local time. The hour, minute and second entries below show this clock time, since
            // AddDays keeps the time of day.
            DateTime dtToday = System.DateTime.Now;

            // A zero offset leaves the current date. A negative offset moves back, so -1 shows
            // yesterday's date.
            if (dt_offset != 0)
            {
                dtToday = dtToday.AddDays((double)dt_offset);
            }

            // Clearing first keeps repeated calls from appending a second set of 21 entries.
            dateFormatBox.Items.Clear();
            
            // The check is by prefix, so any language value starting with "hu" takes this branch.
            // Values that match neither prefix get the English-labelled list.
            if (CommonClass.LannoVelLanguage.StartsWith("hu"))
            {
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + ". ÉV " + dtToday.Month.ToString("00") + ". HÓ " + dtToday.Day.ToString("00") + ". NAP");
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + dtToday.Month.ToString("00") + dtToday.Day.ToString("00"));
                // The year is padded to four characters, so Substring(2, 2) keeps its last two
                // digits.
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(2, 2) + dtToday.Month.ToString("00") + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + "-" + dtToday.Month.ToString("00") + "-" + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(2, 2) + " ÉVE");
                // Substring(3, 1) keeps only the last digit of the padded year.
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(3, 1) + " MINDEN NAPJA");
                dateFormatBox.Items.Add(dtToday.Month.ToString("00") + ". HÓ");
                // This is the unpadded form of the entry above: month 3 gives "03. HÓ" there and
                // "3. HÓNAP" here.
                dateFormatBox.Items.Add(dtToday.Month + ". HÓNAP");
                dateFormatBox.Items.Add(dtToday.Day.ToString("00") + ". NAP");
                dateFormatBox.Items.Add(dtToday.Day + ". NAPJA");
                dateFormatBox.Items.Add(dtToday.Hour.ToString("00") + ":" + dtToday.Minute.ToString("00") + ":" + dtToday.Second.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Hour.ToString("00") + " ÓRAKOR");
                // For hours 10 and up, this text differs from the padded entry above only by the
                // trailing space. Hour 14 gives "14 ÓRAKOR" and "14 ÓRAKOR ".
                dateFormatBox.Items.Add(dtToday.Hour + " ÓRAKOR ");
                dateFormatBox.Items.Add(dtToday.Minute.ToString("00") + " PERCCOR");
                dateFormatBox.Items.Add(dtToday.Minute + " PERCCOR ");
                dateFormatBox.Items.Add(dtToday.Second.ToString("00") + " MPERCCOR");
                dateFormatBox.Items.Add(dtToday.Second + " MPERCCOR ");
                // GetWeekOfYear is passed the day offset, not dtToday.
                dateFormatBox.Items.Add(CommonClass.GetWeekOfYear(dt_offset).ToString("00") + ". HETE");
                dateFormatBox.Items.Add(CommonClass.GetWeekOfYear(dt_offset) + ". HETÉNEK");
                // The "X" format writes the month as a hexadecimal digit: month 11 gives "B." and
                // month 9 gives "9.".
                dateFormatBox.Items.Add(dtToday.Month.ToString("X") + ".");
            }
            else if (CommonClass.LannoVelLanguage.StartsWith("de"))
            {
                // This list matches the "hu" one except for the hour and week labels, so indexes
                // line up between the two.
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + ". ÉV " + dtToday.Month.ToString("00") + ". HÓ " + dtToday.Day.ToString("00") + ". NAP");
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + dtToday.Month.ToString("00") + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(2, 2) + dtToday.Month.ToString("00") + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + "-" + dtToday.Month.ToString("00") + "-" + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(2, 2) + " ÉVE");
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(3, 1) + " MINDEN NAPJA");
                dateFormatBox.Items.Add(dtToday.Month.ToString("00") + ". HÓ");
                dateFormatBox.Items.Add(dtToday.Month + ". HÓNAP");
                dateFormatBox.Items.Add(dtToday.Day.ToString("00") + ". NAP");
                dateFormatBox.Items.Add(dtToday.Day + ". NAPJA");
                dateFormatBox.Items.Add(dtToday.Hour.ToString("00") + ":" + dtToday.Minute.ToString("00") + ":" + dtToday.Second.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Hour.ToString("00") + " UHR");
                dateFormatBox.Items.Add(dtToday.Hour + " UHR ");
                dateFormatBox.Items.Add(dtToday.Minute.ToString("00") + " PERCCOR");
                dateFormatBox.Items.Add(dtToday.Minute + " PERCCOR ");
                dateFormatBox.Items.Add(dtToday.Second.ToString("00") + " MPERCCOR");
                dateFormatBox.Items.Add(dtToday.Second + " MPERCCOR ");
                dateFormatBox.Items.Add(CommonClass.GetWeekOfYear(dt_offset).ToString("00") + " KALENDERWOCHE");
                dateFormatBox.Items.Add(CommonClass.GetWeekOfYear(dt_offset) + " KALENDERWOCHE");
                dateFormatBox.Items.Add(dtToday.Month.ToString("X") + ".");
            }
            else
            {
                // The first and fourth entries produce the same text here. They still take
                // separate indexes, which keeps this list the same length as the others.
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + "-" + dtToday.Month.ToString("00") + "-" + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + dtToday.Month.ToString("00") + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(2, 2) + dtToday.Month.ToString("00") + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000") + "-" + dtToday.Month.ToString("00") + "-" + dtToday.Day.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000"));
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(2, 2) + " YEAR");
                dateFormatBox.Items.Add(dtToday.Year.ToString("0000").Substring(3, 1) + " ALL DAY");
                dateFormatBox.Items.Add(dtToday.Month.ToString("00") + " MONTH");
                dateFormatBox.Items.Add(dtToday.Month + " MONTH");
                dateFormatBox.Items.Add(dtToday.Day.ToString("00") + " DAY");
                dateFormatBox.Items.Add(dtToday.Day + " DAY");
                dateFormatBox.Items.Add(dtToday.Hour.ToString("00") + ":" + dtToday.Minute.ToString("00") + ":" + dtToday.Second.ToString("00"));
                dateFormatBox.Items.Add(dtToday.Hour.ToString("00") + ".HOUR");
                dateFormatBox.Items.Add(dtToday.Hour + ".HOUR ");
                dateFormatBox.Items.Add(dtToday.Minute.ToString("00") + ".MINUTTE");
                dateFormatBox.Items.Add(dtToday.Minute + ".MINUTE ");
                dateFormatBox.Items.Add(dtToday.Second.ToString("00") + ".SECOND");
                dateFormatBox.Items.Add(dtToday.Second + ".SECOND ");
                dateFormatBox.Items.Add(CommonClass.GetWeekOfYear(dt_offset).ToString("00") + ". .WEEK");
                dateFormatBox.Items.Add(CommonClass.GetWeekOfYear(dt_offset) + ". .WEEK ");
                dateFormatBox.Items.Add(dtToday.Month.ToString("X") + ".");
            }
        }
        /// <summary>
        /// Records the chosen database column on the selected variable, then shows that column's
        /// value from the current data row.
        /// </summary>
        private void OnFieldSelected(object sender, System.EventArgs e)
        {
            int rfidvarableindex;

            RFIDPropertyForm.VariableIdFinder variableIdFinder_ = new RFIDPropertyForm.VariableIdFinder();
            // Requires a selected row, because SelectedItems[0] throws when none is selected.
            variableIdFinder_.thisVariableID = System.Convert.ToInt32(this.variableList.SelectedItems[0].Tag);
            rfidvarableindex = this.partVariables.FindIndex(new Predicate<CommonClass.Variable>(variableIdFinder_.IsTargetVariable));

            // When no entry matches, a message is shown and nothing is changed.
            if (rfidvarableindex == -1)
            {
                MessageBox.Show("rfidvarableindex == -1");
                return;
            }
            CommonClass.Variable rfidVariable = partVariables[rfidvarableindex];

            // SelectedIndex is -1 when no field is chosen. That -1 is stored too, but the text box
            // is then left as it was.
            rfidVariable.databasefield = databaseFieldBox.SelectedIndex;
            partVariables[rfidvarableindex] = rfidVariable;
            if (databaseFieldBox.SelectedIndex > -1)
            {
                // get database record from datasource
                object objrecord = dataTable.Rows[currentRowNumber - 1][databaseFieldBox.SelectedIndex];
                // currentRowNumber counts from 1, so row 1 reads dataTable.Rows[0]. A database
                // null shows as empty text.
                if (objrecord != System.DBNull.Value)
                {
                    // Any column type shows as its text.
                    dataTextBox.Text = objrecord.ToString();
                }
                else
                {
                    dataTextBox.Text = "";
                }
            }
        }
        /// <summary>
        /// Saves the edited text into the selected variable. If the variable has a share name, rows
        /// with the same id are updated too. The length label is refreshed whether or not a row is
        /// selected.
        /// </summary>
        private void OnValueChanged(object sender, System.EventArgs e)
        {

            string rfiddata = "";


            if (this.variableList.SelectedItems.Count > 0)
            {
                RFIDPropertyForm.ValueIdFinder valueIdFinder_ = new RFIDPropertyForm.ValueIdFinder();
                // The row's second column is updated before the lookup, so it shows the new text
                // even if the lookup then fails.
                this.variableList.SelectedItems[0].SubItems[1].Text = this.dataTextBox.Text;
                valueIdFinder_.thisVariableID = System.Convert.ToInt32(this.variableList.SelectedItems[0].Tag);
                int rfidvarableindex = this.partVariables.FindIndex(new Predicate<CommonClass.Variable>(valueIdFinder_.IsTargetVariable));
                if (rfidvarableindex == -1)
                {
                    MessageBox.Show("rfidvarableindex == -1");
                    return;
                }
                CommonClass.Variable rfidVariable = this.partVariables[rfidvarableindex];
                rfidVariable.data = this.dataTextBox.Text;
                this.partVariables[rfidvarableindex] = rfidVariable;
                // A non-empty share name means other rows may show this value. Every list item
                // whose Tag equals this id gets the new text, not just the selected one.
                if (rfidVariable.sharename.Length > 0)
                {
                    // a megosztott változó értékét frissítjük a listviewban is (mert csak a szövegdobozt írtuk fölül, de a megosztott
                    // változókat megváltoztatja a többi, ezért a lista nézetbe betöltött adatokat is frissítünk, ha a szöveg
                    // megosztott változó volt)
                    foreach (ListViewItem item in variableList.Items)
                    {
                        int item_id = Convert.ToInt32(item.Tag);
                        if (valueIdFinder_.thisVariableID == item_id)
                        {
                            item.SubItems[1].Text = this.dataTextBox.Text;
                        }
                    }
                }
                // Runs only after the entry has been stored back, so the result text is built from
                // the updated value.
                UpdateResultText();
            }
            // The length below is computed from the text box, independent of whether a row was
            // selected.
            rfiddata = this.dataTextBox.Text;
            // HEX ASCII kezelés
            if (RFIDObject.processasciicontrolchar == true)
            {
                // With the flag set, the label shows the length after this conversion, so it can
                // differ from the raw text length.
                rfiddata = CommonClass.fromASCIIcontrolcharacters(rfiddata, true);
            }
            this.lengthLabel.Text = rfiddata.Length.ToString();

        }
        /// <summary>
        /// Stores the dropdown index as the variable's date-time type and puts the shown sample,
        /// cut at its first dot, into the text box.
        /// </summary>
        private void OnDateFormatChanged(object sender, System.EventArgs e)
        {
            //update rfid datatype
            int rfidvarableindex;
            string s;

            RFIDPropertyForm.DateIdFinder dateIdFinder_ = new RFIDPropertyForm.DateIdFinder();

            dateIdFinder_.thisVariableID = System.Convert.ToInt32(this.variableList.SelectedItems[0].Tag);
            rfidvarableindex = this.partVariables.FindIndex(new Predicate<CommonClass.Variable>(dateIdFinder_.IsTargetVariable));
            if (rfidvarableindex == -1)
            {
                MessageBox.Show("rfidvarableindex == -1");
                return;
            }
            CommonClass.Variable rfidVariable = this.partVariables[rfidvarableindex];
            // The index, not the text, is stored. It relies on FillDateFormats keeping the same
            // entry order.
            rfidVariable.datetimetype = dateFormatBox.SelectedIndex;

            this.partVariables[rfidvarableindex] = rfidVariable;
            s = dateFormatBox.Text;
            // Only text before the first dot is kept: "07. HÓ" gives "07", "05.HOUR" gives "05"
            // and "B." gives "B". Text with no dot, such as "14 ÓRAKOR", is kept whole.
            if (s.IndexOf(".") != -1)
            {
                s = s.Substring(0, s.IndexOf("."));
            }
            dataTextBox.Text = s;
        }
    }
}
