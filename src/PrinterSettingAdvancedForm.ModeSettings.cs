/*
 * Sends printer setting commands from the advanced settings form. Each click handler first calls
 * IsPrinterReady, then validates or confirms the user's values. It then builds a command from
 * string table fragments, encodes it with CommonClass.softwareencoding and sends it over one of
 * three transports. The transport is a driverless device path, a network address when the port
 * contains a marker, or the named printer's driver. Only after a successful send does a handler
 * store the value through UpdateSettingsRecord under a fixed slot (10, 11 or 13) and show a
 * confirmation. A failed send shows an error and leaves the stored settings unchanged.
 */
#pragma warning disable
using System;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Data;
using System.Runtime.CompilerServices;
namespace LannoVel
{
    /// <summary>
    /// 打印机高级参数设置
    /// </summary>
    public partial class PrinterSettingAdvancedForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Asks for input through ExtinputForm and continues only if that input equals a fixed
        /// table string. The user must then accept a warning, enter an integer from 0 to 20, and
        /// accept a second confirmation that shows that integer. Only then is the command sent and
        /// slot 10 recorded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSetVariableClick(object sender, EventArgs e)
        {
            // A printer that is not ready ends the handler before any dialog opens.
            if (!IsPrinterReady())
            {
                return;
            }
            ExtinputForm _extinput = new ExtinputForm();
            // The prompt label is picked by language prefix, with a third entry for any language
            // that matches neither prefix.
            if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                _extinput.VariableName = StringTable.StringLookup.GetString(207902);
            else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                _extinput.VariableName = StringTable.StringLookup.GetString(207930);

            else
                _extinput.VariableName = StringTable.StringLookup.GetString(207958);

            // ShowDialog is modal, so the result read below is final once the form closes.
            _extinput.ShowDialog();
            // Any result other than Yes, including closing the window, ends the handler without a
            // message.
            if (_extinput.DialogResult == DialogResult.Yes)
            {
                // String.Compare returns 0 only on a match under the default culture-sensitive,
                // case-sensitive comparison, so text that differs only in case is rejected. A
                // mismatch falls through silently.
                if (String.Compare(_extinput.InputData, StringTable.StringLookup.GetString(208006)) == 0)
                {
                    string str = "";
                    if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                        str = StringTable.StringLookup.GetString(210050);
                    else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                        str = StringTable.StringLookup.GetString(210158);

                    // The warning shows str when the language has the English prefix, otherwise a
                    // separate table entry. Answering No ends the handler.
                    if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)) ? str : StringTable.StringLookup.GetString(210266), StringTable.StringLookup.GetString(40534), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        // The starting 10 never reaches the command, because Parse either replaces
                        // it or throws and the catch returns.
                        int _value = 10;
                        try
                        {
                            // Int32.Parse throws on empty text, non-numeric text or values outside
                            // Int32. The bare catch treats every such case as invalid input.
                            _value = Int32.Parse(advancedTextBox6.Text);
                        }
                        catch
                        {
                            // Focusing and selecting the box lets the user retype the value right
                            // after closing the error.
                            advancedTextBox6.Focus();
                            advancedTextBox6.SelectAll();
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207830) : StringTable.StringLookup.GetString(207168), StringTable.StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        // Only 0 through 20 inclusive pass. For example, "20" is accepted, while
                        // "21" and "-1" stop here with an error.
                        if (_value < 0 || _value > 20)
                        {
                            advancedTextBox6.Focus();
                            advancedTextBox6.SelectAll();
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207310) : StringTable.StringLookup.GetString(207224), StringTable.StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }

                        // The second confirmation embeds the parsed value, formatted with table
                        // entry 5632, between a language-specific prefix and suffix.
                        if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                            str = StringTable.StringLookup.GetString(210646) + _value.ToString(StringTable.StringLookup.GetString(5632)) + StringTable.StringLookup.GetString(209050);
                        else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                            str = StringTable.StringLookup.GetString(210674) + _value.ToString(StringTable.StringLookup.GetString(5632)) + StringTable.StringLookup.GetString(209154);
                        else
                            str = StringTable.StringLookup.GetString(210702) + _value.ToString(StringTable.StringLookup.GetString(5632)) + StringTable.StringLookup.GetString(209314);
                        if (MessageBox.Show(str, StringTable.StringLookup.GetString(40534), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // The command is a prefix, the formatted value and the terminator
                            // entry 108408, which all three handlers end with.
                            string _sendcommand = StringTable.StringLookup.GetString(210780) + _value.ToString(StringTable.StringLookup.GetString(5632)) + StringTable.StringLookup.GetString(108408);
                            bool _result = false;
                            // The encoded bytes feed the driverless and network paths. The driver
                            // path takes the string itself plus a table-derived third argument.
                            byte[] _sendbytes = CommonClass.softwareencoding.GetBytes(_sendcommand);
                            
                                // UsePrinterNoDriver takes priority. Otherwise a port containing
                                // the marker is sent over the network to the port text with the
                                // marker removed and trimmed, and anything else goes to the
                                // printer by name. Each handler repeats this three-way choice, so
                                // a transport change must be made in all three.
                                if (CommonClass.UsePrinterNoDriver)
                                    _result = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, _sendbytes, false);
                                else if (printerInfo.printerport.IndexOf(StringTable.StringLookup.GetString(117516)) != -1)
                                    _result = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(StringTable.StringLookup.GetString(117516), "").Trim(), _sendbytes);
                                else
                                    _result = PrinterClass.SendStringToPrinter(printerInfo.printername, _sendcommand, StringTable.StringLookup.GetString(210796));
                                // Returning here keeps UpdateSettingsRecord from running, so slot
                                // 10 only changes after the printer accepted the command.
                                if (_result == false)
                                {//打印失败提示

                                    if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                                        str = StringTable.StringLookup.GetString(205622);
                                    else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                                        str = StringTable.StringLookup.GetString(205644);

                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)) ? str : StringTable.StringLookup.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(205760) : StringTable.StringLookup.GetString(205728),
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                                // The raw box text is stored, not the formatted value. For
                                // example, " 5" parses to 5 because Int32.Parse allows surrounding
                                // spaces, but it is recorded with its spaces.
                                UpdateSettingsRecord(10, advancedTextBox6.Text);

                                if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                                    str = StringTable.StringLookup.GetString(210824);
                                else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                                    str = StringTable.StringLookup.GetString(210896);
                                // The success message uses a language-picked title and the
                                // information icon, as the other handlers do.
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)) ? str : StringTable.StringLookup.GetString(210968), CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207578) : StringTable.StringLookup.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            
                        }
                    }
                }

            }

        }


       

        /// <summary>
        /// Sends the media type combo's selected index as a decimal string, with no validation and
        /// no confirmation. Slot 11 is recorded after a successful send.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSendModeClick(object sender, EventArgs e)
        {
            if (!IsPrinterReady())
            {
                return;
            }
            // SelectedIndex is -1 when nothing is selected, and that text goes into the command as
            // is. Index 2 gives the prefix, "2" and the terminator.
            string sendcommand = StringTable.StringLookup.GetString(211240) + mediaTypeCombo.SelectedIndex.ToString() + StringTable.StringLookup.GetString(108408);
            bool _result = false;
            byte[] _sendbytes = CommonClass.softwareencoding.GetBytes(sendcommand);
            
                if (CommonClass.UsePrinterNoDriver)
                    _result = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, _sendbytes, false);
                else if (printerInfo.printerport.IndexOf(StringTable.StringLookup.GetString(117516)) != -1)
                    _result = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(StringTable.StringLookup.GetString(117516), "").Trim(), _sendbytes);
                else
                    _result = PrinterClass.SendStringToPrinter(printerInfo.printername, sendcommand, StringTable.StringLookup.GetString(211256));

                // One variable holds either the failure text or the success text, depending on the
                // branch taken.
                string str = "";
                // A failed send returns before the record step, as in the other handlers.
                if (_result == false)
                {//打印失败提示

                    if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                        str = StringTable.StringLookup.GetString(205622);
                    else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                        str = StringTable.StringLookup.GetString(205644);

                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)) ? str : StringTable.StringLookup.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(205760) : StringTable.StringLookup.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // In this handler the success message is shown before the settings record is
                // written. The other two handlers write the record first.
                if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                    str = StringTable.StringLookup.GetString(207376);
                else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                    str = StringTable.StringLookup.GetString(207404);

                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)) ? str : StringTable.StringLookup.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207578) : StringTable.StringLookup.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Slot 11 stores the same index string that was sent.
                UpdateSettingsRecord(11, mediaTypeCombo.SelectedIndex.ToString());

            
           

        }

        /// <summary>
        /// Checks three text boxes in the order 4, 3, 2, stopping at the first invalid one. The
        /// three texts are sent in one command, and slot 13 is recorded after a successful send.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnSendValuesClick(object sender, EventArgs e)
        {
            if (!IsPrinterReady())
            {
                return;
            }

            // Each box is tested by IsValidInput and gets the same error text. Focus moves to the
            // failing box so only that one needs correcting.
            if (!IsValidInput(aboutTextBox4.Text))
            {
                aboutTextBox4.Focus();
                aboutTextBox4.SelectAll();
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207210) : StringTable.StringLookup.GetString(207168), StringTable.StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }
            if (!IsValidInput(aboutTextBox3.Text))
            {
                aboutTextBox3.Focus();
                aboutTextBox3.SelectAll();
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207210) : StringTable.StringLookup.GetString(207168), StringTable.StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
                
            }
            if (!IsValidInput(aboutTextBox2.Text))
            {
                aboutTextBox2.Focus();
                aboutTextBox2.SelectAll();
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207210) : StringTable.StringLookup.GetString(207168), StringTable.StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;

            }
            // The values are used as raw text, with no trimming or number conversion, so the
            // pattern in IsValidInput alone decides what reaches the command.
            string firstValue = aboutTextBox4.Text;
            string secondValue = aboutTextBox3.Text;
            string thirdValue = aboutTextBox2.Text;

            // The layout is prefix, first value, separator, second value, a different separator,
            // third value, then the shared terminator.
            string sendcommand = StringTable.StringLookup.GetString(211284) + firstValue + StringTable.StringLookup.GetString(211300) + secondValue + StringTable.StringLookup.GetString(211320) + thirdValue + StringTable.StringLookup.GetString(108408) ;
            byte[] _sendbytes = CommonClass.softwareencoding.GetBytes(sendcommand);
            bool _result = false;
            // The transport choice matches the other handlers, but the driver path gets its own
            // third argument entry.
            if (CommonClass.UsePrinterNoDriver)
                _result = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, _sendbytes, false);
            else if (printerInfo.printerport.IndexOf(StringTable.StringLookup.GetString(117516)) != -1)
                _result = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(StringTable.StringLookup.GetString(117516), "").Trim(), _sendbytes);
            else
                _result = PrinterClass.SendStringToPrinter(printerInfo.printername, sendcommand, StringTable.StringLookup.GetString(211340));
            string str="";
            // On failure the handler returns without recording, so slot 13 keeps its earlier
            // values.
            if (_result == false)
            {//打印失败提示

                if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                    str = StringTable.StringLookup.GetString(205622);
                else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                    str = StringTable.StringLookup.GetString(205644);

                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)) ? str : StringTable.StringLookup.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(205760) : StringTable.StringLookup.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            else
            {
                // Slot 13 stores the three texts joined by table entry 39882, in the order sent.
                // Code that reads this record must split on that same entry to recover them.
                UpdateSettingsRecord(13, aboutTextBox4.Text + StringTable.StringLookup.GetString(39882) + aboutTextBox3.Text + StringTable.StringLookup.GetString(39882) + aboutTextBox2.Text);
                if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)))//中文
                    str = StringTable.StringLookup.GetString(207376);
                else if (CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)))//英文  
                    str = StringTable.StringLookup.GetString(207404);

                // Without the English prefix, the success text comes from a separate table entry
                // rather than str.
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(38406)) ? str : StringTable.StringLookup.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(StringTable.StringLookup.GetString(23192)) ? StringTable.StringLookup.GetString(207578) : StringTable.StringLookup.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// Regex.IsMatch uses a pattern from the string table and returns true if the pattern
        /// matches anywhere in the input, unless the pattern itself is anchored. A null input
        /// throws ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidInput(string inputStr)
        {
            return Regex.IsMatch(inputStr, StringTable.StringLookup.GetString(211368));
        }




    }


}
