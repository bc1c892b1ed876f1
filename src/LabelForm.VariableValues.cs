/*
 * Fills in the per-print values of label variables, working in place on lists of LabelObject.
 * IncrementSerials steps serial variables by their step in decimal, FromColumnLetters, base-36,
 * hexadecimal or custom-alphabet notation, and copies FixedData into type 9 variables.
 * ResolveVariables stamps date and time text, reads field values from the current dataTable
 * record, spreads SharedData over same-named shares, and moves the record cursor and copy count
 * on. PromptForInputs asks the operator for external-input values and can cancel printing. Each
 * method reads a variable, edits it and stores it back at its index, and all three share form
 * state such as currentRecordIndex, currentprintnum, printCount, copyCount, cancelprint and
 * InputCacheTable.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using ZXing;
using System.ServiceProcess;
using System.Text;
using System.IO;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.Web;
using System.Drawing.Imaging;

namespace LannoVel
{
	public partial class LabelForm : System.Windows.Forms.Form, mainForm.IMergeToolStrip
	{
        #region replace variable value

        /// <summary>
        /// Advances each serial variable (type 1) in every label of list by its serialstep, in the
        /// notation chosen by serialtype, and sets each type 9 variable to FixedData. In every
        /// notation only the first regex match in data is rewritten and the text around it is kept.
        /// A failing conversion throws, the catch at the end reports it in a message box, and the
        /// loop stops there, so variables after the failing one keep their old data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void IncrementSerials(List<LabelObject> list)
        {
            try
            {
                foreach (LabelObject l in list)
                {
                    for (int j = 0; j < l.Variables.Count; j++)
                    {
                        // Only types 1 and 9 are edited here; other variables are left as they
                        // are.
                        CommonClass.Variable v = l.Variables[j];
                        if (v.type == 1)
                        {
                            // Decimal notation: the first run of digits is the counter, e.g.
                            // "LOT0099" with step 1 gives 99 + 1 = 100, padded to the run's width
                            // as "0100", so data becomes "LOT0100".
                            if (v.serialtype == 0)
                            {
                                string datastr = v.data;
                                Regex r = new Regex(@"\d+");
                                if (r.IsMatch(datastr))
                                {
                                    MatchCollection ms = r.Matches(datastr);
                                    string SerialValue = ms[0].Value;
                                    string strnewdata = "";
                                    // Only the last 17 digits of a long run are parsed, which
                                    // keeps the number within long range; the leading digits are
                                    // copied over unchanged as a prefix.
                                    if (SerialValue.Length > 17)
                                    {
                                        SerialValue = SerialValue.Substring(SerialValue.Length - 17, 17);
                                        long serial = long.Parse(SerialValue) + v.serialstep;
                                        string serialstr = serial.ToString();
                                        // Zeros restore the 17-digit width when the sum is
                                        // shorter, e.g. "00000000000000005" + 1 gives "6" and 16
                                        // zeros are put in front; if a carry makes the sum longer
                                        // than 17 digits, nothing is trimmed and the run grows.
                                        int spt = SerialValue.Length - serialstr.Length;
                                        if (spt > 0)
                                        {
                                            for (int jj = 0; jj < spt; jj++)
                                            {
                                                serialstr = "0" + serialstr;
                                            }
                                        }
                                        // The prefix is the part of the full match in front of its
                                        // last 17 digits, so the rebuilt run has the same leading
                                        // digits as before.
                                        string newserialvalue = ms[0].Value.Substring(0, ms[0].Value.Length - SerialValue.Length) + serialstr;
                                        // The count argument 1 limits Replace to the first match,
                                        // the same one ms[0] was taken from.
                                        strnewdata = r.Replace(datastr, newserialvalue, 1);
                                    }
                                    else
                                    {
                                        // PadLeft only widens: if the sum has more digits than the
                                        // original run, e.g. "99" + 1 gives "100", the run grows
                                        // instead of wrapping to "00".
                                        long serial = long.Parse(SerialValue) + v.serialstep;
                                        strnewdata = r.Replace(datastr, serial.ToString().PadLeft(ms[0].Value.Length, '0'), 1);
                                    }
                                    v.data = strnewdata;
                                }
                            }
                            else if (v.serialtype == 1)
                            {
                                // serialtype 1: the match is read with FromColumnLetters, the step
                                // is added and the result is written back with ToColumnLetters.
                                string datastr = v.data;
                                // Each of the seven parts of this pattern takes at least one
                                // character, so a match is at least seven characters long.
                                Regex r = new Regex(@"[1-9,a-z,A-Z][2-9,a-z,A-Z][3-9,a-z,A-Z]+\d[0-9,a-z,A-Z][1-9,a-z,A-Z][1-9,a-z,A-Z]+");
                                if (r.IsMatch(datastr))
                                {
                                    MatchCollection ms = r.Matches(datastr);
                                    string SerialValue = ms[0].Value;
                                    string strnewdata = "";
                                    if (SerialValue.Length > 6)
                                    {
                                        // Only the last 6 characters are converted; everything
                                        // before them in the match is kept as a prefix in front of
                                        // the ToColumnLetters result.
                                        SerialValue = SerialValue.Substring(SerialValue.Length - 6, 6);
                                        long serial = FromColumnLetters(SerialValue) + v.serialstep;
                                        string newserialvalue = ms[0].Value.Substring(0, ms[0].Value.Length - SerialValue.Length) + ToColumnLetters(serial);
                                        strnewdata = r.Replace(datastr, newserialvalue, 1);
                                    }
                                    else
                                    {
                                        long serial = FromColumnLetters(SerialValue) + v.serialstep;
                                        strnewdata = r.Replace(datastr, ToColumnLetters(serial).PadLeft(ms[0].Value.Length, '0'), 1);
                                    }
                                    v.data = strnewdata;
                                }
                            }
                            else if (v.serialtype == 2)
                            {
                                // serialtype 2: the last 6 characters of the match are read with
                                // FromBase36, stepped and written back with ToBase36, and zeros
                                // are put in front until the result is 6 characters again.
                                string datastr = v.data;
                                Regex r = new Regex(@"[0-9,a-z,A-Z][2-9,a-z,A-Z][3-9,a-z,A-Z]+\d[0-9,a-z,A-Z][0-9,a-z,A-Z][1-9,a-z,A-Z]+");
                                if (r.IsMatch(datastr))
                                {
                                    MatchCollection ms = r.Matches(datastr);
                                    string SerialValue = ms[0].Value;
                                    string strnewdata = "";
                                    if (SerialValue.Length > 6)
                                    {
                                        SerialValue = SerialValue.Substring(SerialValue.Length - 6, 6);
                                        long serial = FromBase36(SerialValue) + v.serialstep;
                                        string serialstr = ToBase36(serial);
                                        int spt = SerialValue.Length - serialstr.Length;
                                        if (spt > 0)
                                        {
                                            for (int jj = 0; jj < spt; jj++)
                                            {
                                                serialstr = "0" + serialstr;
                                            }
                                        }
                                        string newserialvalue = ms[0].Value.Substring(0, ms[0].Value.Length - SerialValue.Length) + serialstr;
                                        strnewdata = r.Replace(datastr, newserialvalue, 1);
                                    }
                                    else
                                    {
                                        long serial = FromBase36(SerialValue) + v.serialstep;
                                        strnewdata = r.Replace(datastr, ToBase36(serial).PadLeft(ms[0].Value.Length, '0'), 1);

                                    }
                                    v.data = strnewdata;
                                }
                            }
                            else if (v.serialtype == 3)
                            {
                                // serialtype 3: up to the last 10 characters of the match are read
                                // as hexadecimal with Convert.ToInt64(…, 16), so any character
                                // there that is not a hex digit throws and lands in the catch at
                                // the end.
                                string datastr = v.data;
                                Regex r = new Regex(@"[1-9,a-z,A-Z][2-9,a-z,A-Z][3-9,a-z,A-Z]+\d[0-9,a-z,A-Z][1-9,a-z,A-Z][1-9,a-z,A-Z]\w+");
                                if (r.IsMatch(datastr))
                                {
                                    MatchCollection ms = r.Matches(datastr);
                                    string SerialValue = ms[0].Value;
                                    string strnewdata = "";
                                    if (SerialValue.Length > 10)
                                    {
                                        SerialValue = SerialValue.Substring(SerialValue.Length - 10, 10);
                                        long serial = Convert.ToInt64(SerialValue, 16) + v.serialstep;
                                        // "X" writes uppercase hex, e.g. last 10 characters
                                        // "00000000FF" + 1 give "100", padded back to
                                        // "0000000100".
                                        string serialstr = serial.ToString("X");
                                        int spt = SerialValue.Length - serialstr.Length;
                                        if (spt > 0)
                                        {
                                            for (int jj = 0; jj < spt; jj++)
                                            {
                                                serialstr = "0" + serialstr;
                                            }
                                        }
                                        string newserialvalue = ms[0].Value.Substring(0, ms[0].Value.Length - SerialValue.Length) + serialstr;
                                        strnewdata = r.Replace(datastr, newserialvalue, 1);
                                    }
                                    else
                                    {
                                        long serial = Convert.ToInt64(SerialValue, 16) + v.serialstep;
                                        strnewdata = r.Replace(datastr, serial.ToString("X").PadLeft(ms[0].Value.Length, '0'), 1);
                                    }
                                    v.data = strnewdata;
                                }
                            }
                            else if (v.serialtype == 4)
                            {
                                // serialtype 4: serialchars is the digit alphabet of a
                                // NumberSystem, and its first character takes the place of zero
                                // when padding.
                                string strserialchar = v.serialchars;
                                // With an all-digit alphabet the whole of data goes to FromString
                                // and is replaced by the stepped result, with no search for a
                                // sub-match and no padding. A null serialchars throws in
                                // Regex.IsMatch, and an empty one throws at Substring in the else
                                // branch; both end in the catch at the end.
                                if (Regex.IsMatch(strserialchar, @"^\d+$"))
                                {
                                    NumberSystem namberSystem = new NumberSystem(strserialchar);
                                    string datastr = v.data;
                                    long serial = namberSystem.FromString(datastr) + v.serialstep;
                                    string serialstr = namberSystem.ToString(serial);
                                    v.data = serialstr;
                                }
                                else
                                {
                                    NumberSystem namberSystem = new NumberSystem(strserialchar);
                                    string datastr = v.data;
                                    // The pattern is a character range from the first to the last
                                    // alphabet character, e.g. serialchars "ABCDEF" gives
                                    // "[A-F]+\w[A-F]+", so the alphabet must run in character
                                    // order; if the first character sorts after the last, the
                                    // range is reversed and the Regex constructor throws.
                                    string expr = @"[" + strserialchar.Substring(0, 1) + "-" + strserialchar.Substring(strserialchar.Length - 1, 1) + "]+\\w[" + strserialchar.Substring(0, 1) + "-" + strserialchar.Substring(strserialchar.Length - 1, 1) + "]+";
                                    Regex r = new Regex(expr);
                                    if (r.IsMatch(datastr))
                                    {
                                        MatchCollection ms = r.Matches(datastr);
                                        string SerialValue = ms[0].Value;
                                        string strnewdata = "";
                                        // Matches longer than 10 characters keep all but their
                                        // last 10 as an unchanged prefix.
                                        if (SerialValue.Length > 10)
                                        {
                                            SerialValue = SerialValue.Substring(SerialValue.Length - 10, 10);
                                            long serial = namberSystem.FromString(SerialValue) + v.serialstep;
                                            string serialstr = namberSystem.ToString(serial);
                                            int spt = SerialValue.Length - serialstr.Length;
                                            if (spt > 0)
                                            {
                                                for (int jj = 0; jj < spt; jj++)
                                                {
                                                    // Padding uses the alphabet's first character, the
                                                    // zero of this system, instead of '0'.
                                                    serialstr = strserialchar[0].ToString() + serialstr;
                                                }
                                            }
                                            string newserialvalue = ms[0].Value.Substring(0, ms[0].Value.Length - SerialValue.Length) + serialstr;
                                            strnewdata = r.Replace(datastr, newserialvalue, 1);

                                        }
                                        else
                                        {
                                            long serial = namberSystem.FromString(SerialValue) + v.serialstep;
                                            // Shorter matches are padded with the alphabet's first
                                            // character to the match's original width.
                                            strnewdata = r.Replace(datastr, namberSystem.ToString(serial).PadLeft(ms[0].Value.Length, strserialchar[0]), 1);

                                        }
                                        v.data = strnewdata;
                                    }
                                }
                            }
                            // Storing v back at index j makes the list hold the edited value
                            // whether Variable is a class or a struct.
                            l.Variables[j] = v;
                        }
                        else if (v.type == 9)
                        {
                            // Type 9 variables take the form's FixedData as it is, every time this
                            // method runs.
                            v.data = FixedData;
                            l.Variables[j] = v;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // The error is shown and swallowed, so the caller carries on with whatever values
                // were updated before the failure.
                MessageBox.Show(ex.Message, "Label Variable", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }
        }

        /// <summary>
        /// Fills date and time (type 2), database field (type 3) and shared (types 4 and 5)
        /// variables. When any database field was read, it moves currentRecordIndex on to the next
        /// record. The while loop normally makes one pass. It repeats only when the copy count
        /// comes from the database and is below 1; that record is then skipped and every variable
        /// is resolved again from the next one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResolveVariables(List<LabelObject> list)
        {
            try
            {
                while (true)
                {
                    // Becomes true once any database field is read in this pass, and decides
                    // whether the record cursor and copy count are handled at all.
                    bool bReplaceVariable = false;
                    // Share names met in this pass; a name appears once per matching variable, so
                    // duplicates only repeat the same assignment.
                    List<string> sshares = new List<string>();
                    foreach (LabelObject l in list)
                    {
                        for (int j = 0; j < l.Variables.Count; j++)
                        {
                            CommonClass.Variable v = l.Variables[j];
                            if (v.type == 2)
                            {
                                // The clock is read once per variable, so two time variables can
                                // differ if a second passes between them; datetimeoffset adds
                                // whole days and goes back when negative.
                                DateTime defaultdatetime = DateTime.Now;
                                if (v.datetimeoffset != 0)
                                {
                                    defaultdatetime = defaultdatetime.AddDays(v.datetimeoffset);

                                }
                                // Type 0 gives year-month-day with dashes and a trailing space,
                                // types 1 and 2 drop the dashes with a four- or two-digit year,
                                // and type 3 is type 0 without the space.
                                if (v.datetimetype == 0)//date
                                {
                                    v.data = defaultdatetime.Year.ToString("D4") + "-" + defaultdatetime.Month.ToString("D2") + "-" + defaultdatetime.Day.ToString("D2") + " ";
                                }
                                else if (v.datetimetype == 1)//date
                                {
                                    v.data = defaultdatetime.Year.ToString("D4") + defaultdatetime.Month.ToString("D2") + defaultdatetime.Day.ToString("D2");
                                }
                                else if (v.datetimetype == 2)//date
                                {
                                    v.data = defaultdatetime.Year.ToString("D4").Substring(2, 2) + defaultdatetime.Month.ToString("D2") + defaultdatetime.Day.ToString("D2");
                                }
                                else if (v.datetimetype == 3)//date
                                {
                                    v.data = defaultdatetime.Year.ToString("D4") + "-" + defaultdatetime.Month.ToString("D2") + "-" + defaultdatetime.Day.ToString("D2");
                                }
                                else if (v.datetimetype == 4)
                                {
                                    v.data = defaultdatetime.Year.ToString("D4");
                                }
                                else if (v.datetimetype == 5)
                                {
                                    // Types 5 and up each give one part: a two-digit year, the
                                    // last digit of the year (6), then month, day, hour, minute
                                    // and second, each zero-padded with "D2" or unpadded with the
                                    // empty format. Types 18 and 19 take the week number from
                                    // CommonClass.GetWeekOfYear, which is passed the day offset
                                    // and not the date. Type 20 writes the month as one hex digit,
                                    // e.g. 12 becomes "C". Any other datetimetype leaves data
                                    // unchanged.
                                    v.data = defaultdatetime.Year.ToString("D4").Substring(2, 2);
                                }
                                else if (v.datetimetype == 6) v.data = defaultdatetime.Year.ToString("D4").Substring(3, 1);
                                else if (v.datetimetype == 7) v.data = defaultdatetime.Month.ToString("D2");
                                else if (v.datetimetype == 8) v.data = defaultdatetime.Month.ToString("");
                                else if (v.datetimetype == 9) v.data = defaultdatetime.Day.ToString("D2");
                                else if (v.datetimetype == 10) v.data = defaultdatetime.Day.ToString("");
                                else if (v.datetimetype == 11) v.data = defaultdatetime.Hour.ToString("D2") + ":" + defaultdatetime.Minute.ToString("D2") + ":" + defaultdatetime.Second.ToString("D2");
                                else if (v.datetimetype == 12) v.data = defaultdatetime.Hour.ToString("D2");
                                else if (v.datetimetype == 13) v.data = defaultdatetime.Hour.ToString("");
                                else if (v.datetimetype == 14) v.data = defaultdatetime.Minute.ToString("D2");
                                else if (v.datetimetype == 15) v.data = defaultdatetime.Minute.ToString("");
                                else if (v.datetimetype == 16) v.data = defaultdatetime.Second.ToString("D2");
                                else if (v.datetimetype == 17) v.data = defaultdatetime.Second.ToString("");
                                else if (v.datetimetype == 18) v.data = CommonClass.GetWeekOfYear(v.datetimeoffset).ToString("D2");
                                else if (v.datetimetype == 19) v.data = CommonClass.GetWeekOfYear(v.datetimeoffset).ToString("");
                                else if (v.datetimetype == 20) v.data = defaultdatetime.Month.ToString("X");
                            }
                            else if (v.type == 3)
                            {
                                // Without a dataTable, database variables keep their data and do
                                // not count as read.
                                if (dataTable != null)
                                {
                                    // currentRecordIndex is 1-based: record n is row n - 1.
                                    if (currentRecordIndex < 1) currentRecordIndex = 1;
                                    // Past the last record, recordsUsedTips decides what happens.
                                    // If it is set, the operator either starts again at record 1
                                    // or, on No, is told the data ran out; currentprintnum is then
                                    // set to printCount and the last record is used again. If it
                                    // is not set, the index silently wraps to 1. With an empty
                                    // table the row lookup below throws and the catch at the end
                                    // reports it.
                                    if (currentRecordIndex > dataTable.Rows.Count)
                                    {
                                        if (recordsUsedTips)
                                        {
                                            string str = "";
                                            if (CommonClass.LannoVelLanguage.StartsWith("cn"))
                                            {
                                                str = "“{0}”组数据不足，是否从第一组开始打印？";
                                            }
                                            else if (CommonClass.LannoVelLanguage.StartsWith("tw"))
                                            {
                                                str = "“{0}”數據組數不足，是否從第一組開始打印？";
                                            }
                                            else
                                            {
                                                str = "“{0}”The datasets of the database is not enough, does it start over from the first one?";
                                            }

                                            if (MessageBox.Show(str, "Content Dataset", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                                            {
                                                currentRecordIndex = 1;
                                            }
                                            else
                                            {
                                                if (CommonClass.LannoVelLanguage.StartsWith("cn"))
                                                {
                                                    str = "“{0}”打印完成后，数据组数不足。";
                                                }
                                                else if (CommonClass.LannoVelLanguage.StartsWith("tw"))
                                                {
                                                    str = "“{0}”打印完成後，數據組數不足。";
                                                }
                                                else
                                                {
                                                    str = "When Printed \"{0}\", The datasets of the database is not enough.";
                                                }
                                                MessageBox.Show(str, "Content Dataset", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                this.currentprintnum = this.printCount;
                                                currentRecordIndex = dataTable.Rows.Count;
                                            }
                                        }
                                        else
                                        {
                                            currentRecordIndex = 1;
                                        }
                                    }

                                    // An out-of-range column index falls back to column 0; since v
                                    // is stored back, the fallback stays in the variable.
                                    if (v.databasefield < 0 || v.databasefield > dataTable.Columns.Count - 1) v.databasefield = 0;
                                    // Every database variable in this pass reads the same current
                                    // record, so all fields on a label come from one row.
                                    string datatmp = dataTable.Rows[currentRecordIndex - 1][v.databasefield].ToString();
                                    v.data = datatmp;
                                    bReplaceVariable = true;
                                    // Called once for each database variable read.
                                    SetbarcodeVariablevalue();
                                }
                            }
                            else if (v.type == 4 || v.type == 5)
                            {
                                if (!string.IsNullOrEmpty(v.sharename)) sshares.Add(v.sharename);
                                // Types 4 and 5 take SharedData; a non-empty share name is
                                // remembered so the value can be spread below.
                                v.data = SharedData;

                            }
                            l.Variables[j] = v;
                        }
                    }
                    // Every variable of any type in this.labelObjects with a collected share name
                    // also gets SharedData, including variables of labels outside list, so
                    // same-named shares stay in step across the form.
                    if (sshares.Count > 0)
                    {
                        for (int jj = 0; jj < sshares.Count; jj++)
                        {
                            string strshare = sshares[jj];
                            foreach (LabelObject l in this.labelObjects)
                            {
                                for (int j = 0; j < l.Variables.Count; j++)
                                {
                                    // string.Compare with no options is case-sensitive and
                                    // culture-sensitive; 0 means the names are equal.
                                    if (string.Compare(strshare, l.Variables[j].sharename) == 0)
                                    {
                                        CommonClass.Variable vv = l.Variables[j];
                                        vv.data = SharedData;
                                        l.Variables[j] = vv;
                                    }
                                }
                            }
                        }
                    }
                    // Returning here skips the currentRecordIndex++ at the end, so the record
                    // cursor moves only when a database field was read.
                    if (!bReplaceVariable) return;
                    // The copy count comes from column DataColumnIndex of the current record.
                    // Example: with values 0 and then 3, record 1 gives 0, so currentRecordIndex
                    // and currentprintnum go up by one and the loop resolves again from record 2,
                    // which sets copyCount to 3.
                    if (copyCountFromDatabase)
                    {
                        try
                        {
                            string datatmp = dataTable.Rows[currentRecordIndex - 1][DataColumnIndex].ToString();
                            copyCount = int.Parse(datatmp);
                            if (copyCount < 1)
                            {
                                currentRecordIndex++;
                                currentprintnum++;
                                // Once skipped records reach printCount, the loop stops and the
                                // current record is used with copyCount 1.
                                if (currentprintnum < printCount)
                                {
                                    continue;
                                }
                                else
                                {
                                    copyCount = 1;
                                }
                            }
                            else
                                break;
                        }
                        catch
                        {
                            // A non-numeric value, or a DataColumnIndex outside the table, gives
                            // copyCount 1.
                            copyCount = 1;

                        }
                        break;

                    }
                    else
                    {
                        break;
                    }
                }
                // Leaves currentRecordIndex on the record after the one just used, ready for the
                // next call.
                currentRecordIndex++;
            }
            catch (Exception ex)
            {

                // Errors are shown and swallowed; if one happens before the increment above, the
                // record cursor stays where it was.
                MessageBox.Show(ex.Message, "Specific Content", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            }

        }

        /// <summary>
        /// Asks the operator for each type 6 and type 8 variable in a modal ExtinputForm and stores
        /// the answer in its data. Variables without a share name are labelled "Ext 1", "Ext 2" and
        /// so on, with one counter for both types, and are always asked. Named ones are asked once
        /// and then served from a cache. Any answer other than Yes sets cancelprint and returns at
        /// once, leaving later variables unfilled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PromptForInputs(List<LabelObject> list)
        {
            int i = 1;
            string rstr = "";

            // Cache of type 6 answers keyed by share name; it is built anew on each call, so a
            // named type 6 share is asked once per call and asked again on the next one.
            DataTable dataExtInput = new DataTable("InputExtData");
            dataExtInput.Columns.Clear();
            dataExtInput.Columns.Add("share");
            dataExtInput.Columns.Add("data");

            foreach (LabelObject l in list)
            {
                for (int j = 0; j < l.Variables.Count; j++)
                {
                    bool rb = false;
                    CommonClass.Variable v = l.Variables[j];

                    if (v.type == 6)
                    {
                        string strlabel = "";
                        if (string.IsNullOrEmpty(v.sharename))
                        {
                            strlabel = "Ext " + i.ToString();
                            i++;
                        }
                        else
                        {
                            // Quotes in the share name are doubled to fit DataTable filter syntax,
                            // e.g. a'b becomes 'a''b'.
                            DataRow[] drs = dataExtInput.Select("share='" + v.sharename.Replace("'", "''") + "'");
                            if (drs.Length > 0)
                            {
                                // A cached answer fills data and skips the dialog through
                                // continue.
                                object o = drs[0]["data"];
                                if (o != null)
                                {
                                    string vdata = Convert.ToString(o);
                                    v.data = vdata;
                                    l.Variables[j] =v;
                                    continue;
                                }
                            }
                            strlabel = v.sharename;
                            // rb marks named variables, so only their answers are added to the
                            // cache after the dialog.
                            rb = true;
                        }

                        ExtinputForm frmExtinput = new ExtinputForm();
                        frmExtinput.VariableName = strlabel;
                        // ShowDialog blocks until the operator closes the form; only
                        // DialogResult.Yes counts as an answer.
                        frmExtinput.ShowDialog();
                        if (frmExtinput.DialogResult == DialogResult.Yes)
                        {
                            rstr = frmExtinput.InputData;
                            v.data = rstr;
                            l.Variables[j] = v;
                            if (rb) dataExtInput.Rows.Add(new object[] { v.sharename, rstr });
                            #region record
                            // Each answer is added to a log named after the form's Text plus the
                            // date as yyyyMMdd and ".log", relative to the current directory and
                            // written with Encoding.Default, one "HH:mm:ss Ext:value" line per
                            // answer. Any I/O error is swallowed, so logging never stops printing.
                            try
                            {
                                DateTime timenow = DateTime.Now;
                                StreamWriter sw = new System.IO.StreamWriter(this.Text + "-" + timenow.Year.ToString("D4") + timenow.Month.ToString("D2") + timenow.Day.ToString("D2") + ".log", true, System.Text.Encoding.Default);
                                sw.WriteLine(timenow.Hour.ToString("D2") + ":" + timenow.Minute.ToString("D2") + ":" + timenow.Second.ToString("D2") + " Ext:" + rstr);
                                sw.Flush();
                                sw.Close();
                            }
                            catch (Exception) { }
                            #endregion
                        }
                        else
                        {
                            // cancelprint is set and the method returns at once; the remaining
                            // input variables keep their old data.
                            cancelprint = true;
                            return;
                        }
                    }
                    else if (v.type == 8)
                    {
                        string strlabel = "";
                        if (string.IsNullOrEmpty(v.sharename))
                        {
                            strlabel = "Ext " + i.ToString();
                            i++;
                        }
                        else
                        {
                            // Type 8 works like type 6 but uses InputCacheTable, which is not
                            // created in this method, so its rows outlive the call and a named
                            // answer can be reused on later calls.
                            DataRow[] drs = InputCacheTable.Select("share='" + v.sharename.Replace("'", "''") + "'");
                            if (drs.Length > 0)
                            {
                                object o = drs[0]["data"];
                                if (o != null)
                                {
                                    string vdata = Convert.ToString(o);
                                    v.data = vdata;
                                    l.Variables[j] = v;
                                    continue;
                                }
                            }
                            strlabel = v.sharename;
                            rb = true;
                        }

                        ExtinputForm frmExtinput = new ExtinputForm();
                        frmExtinput.VariableName = strlabel;
                        // The same "Ext n" counter runs on from any type 6 prompts earlier in this
                        // call.
                        frmExtinput.ShowDialog();
                        if (frmExtinput.DialogResult == DialogResult.Yes)
                        {
                            rstr = frmExtinput.InputData;
                            v.data = rstr;
                            l.Variables[j] = v;
                            if (rb) InputCacheTable.Rows.Add(new object[] { v.sharename, rstr });
                            #region record
                            // Same log entry as for type 6, with errors swallowed in the same way.
                            try
                            {
                                DateTime timenow = DateTime.Now;
                                StreamWriter sw = new System.IO.StreamWriter(this.Text + "-" + timenow.Year.ToString("D4") + timenow.Month.ToString("D2") + timenow.Day.ToString("D2") + ".log", true, System.Text.Encoding.Default);
                                sw.WriteLine(timenow.Hour.ToString("D2") + ":" + timenow.Minute.ToString("D2") + ":" + timenow.Second.ToString("D2") + " Ext:" + rstr);
                                sw.Flush();
                                sw.Close();
                            }
                            catch (Exception) { }
                            #endregion
                        }
                        else
                        {
                            // As for type 6, cancelling stops all further prompts for this call.
                            cancelprint = true;
                            return;
                        }
                    }
                }

            }

        }



        #endregion


    }
}
