/*
 * Handles three settings on the advanced printer form: a height in millimetres, a position offset
 * and a speed. Each handler reads a value from a text box and checks it, then builds a command
 * string from table strings and sends it to the selected printer. Only after the send succeeds
 * does it store the entered text with UpdateSettingsRecord. Every handler first returns silently
 * when IsPrinterReady is false. All three choose the transport the same way: the driverless device
 * path when CommonClass.UsePrinterNoDriver is set, a network send when the port name contains
 * table string 117516, and otherwise the Windows printer by name. The speed handler also sits
 * behind an input dialog and up to three yes/no confirmations before it sends anything.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;


namespace LannoVel
{
    public partial class PrinterSettingAdvancedForm : Form
    {
        /// <summary>
        /// Converts the height typed in advancedTextBox3 from millimetres to printer dots at
        /// printerInfo.printerdpi, sends it as a command, and on success stores the typed text
        /// under record index 7.
        /// </summary>
        void SaveMillimetre(object a, EventArgs b)
        {
            // The readiness check comes before any parsing, so an unready printer produces no
            // validation messages and nothing is sent or recorded.
            if (!IsPrinterReady())
                return;

            // Starts at zero, but the value is only used after a successful parse, because the
            // catch block returns.
            float height = 0;
            try
            {
                // InvariantCulture makes the point the decimal separator whatever the user's
                // regional settings are, so the same typed text parses the same way on every
                // machine.
                height = float.Parse(advancedTextBox3.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                // On a parse failure the field gets focus and its text is selected so the user can
                // retype at once. The message text is picked by whether LannoVelLanguage starts
                // with table string 23192.
                advancedTextBox3.Focus(); advancedTextBox3.SelectAll();
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207210) : LocalizedText.StringTable.GetString(207168), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Dots are millimetres times dpi divided by 25.4, plus 0.5 so the cast rounds to the
            // nearest dot. For example, 10 mm at 203 dpi gives 79.92 + 0.5 = 80.42, which becomes
            // 80 dots.
            double mm = height * printerInfo.printerdpi / 25.4 + 0.5;
            // The cast truncates toward zero, so any sum between -1 and 0 (a slightly negative
            // height) becomes 0 and passes the range check.
            int dot = (int)mm;
            // The range is checked in dots, not millimetres, so the largest accepted height
            // depends on the printer's dpi.
            if (dot < 0 || dot > 9999)
            {
                advancedTextBox3.Focus(); advancedTextBox3.SelectAll();
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207310) : LocalizedText.StringTable.GetString(207224), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The command is a table-string prefix, then the dot count formatted with table format
            // 45174, then a table-string suffix.
            string codedata = LocalizedText.StringTable.GetString(207786) + dot.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(207742);
            bool sendok = false;
            // The encoded bytes feed only the driverless and network paths; the driver path below
            // is given the string itself.
            byte[] senddata = CommonClass.softwareencoding.GetBytes(codedata);
            // Selects the transport. The driverless flag takes precedence over the port name, and
            // the byte send is called with false as its third argument.
            if (CommonClass.UsePrinterNoDriver)
            {
                sendok = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, senddata, false);
            }
            else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
            {
                // The marker string is removed from the port name and the rest is trimmed, and
                // that remainder is used as the network target.
                sendok = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), senddata);
            }
            else
            {
                // The printer is addressed by name, with the command string and table string
                // 207802 as the remaining arguments.
                sendok = PrinterClass.SendStringToPrinter(printerInfo.printername, codedata, LocalizedText.StringTable.GetString(207802));
            }
            string errstring = "";
            // On a failed send the handler returns before UpdateSettingsRecord, so the stored
            // setting keeps its earlier value.
            if (!sendok)
            {
                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                {
                    errstring = LocalizedText.StringTable.GetString(205622);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                {
                    errstring = LocalizedText.StringTable.GetString(205644);
                }
                // The body text is errstring only when the language starts with table string
                // 38406; otherwise table string 205666 is shown. The caption depends on the 23192
                // prefix.
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errstring : LocalizedText.StringTable.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(205760) : LocalizedText.StringTable.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Stores the text exactly as typed rather than the converted dot count.
            UpdateSettingsRecord(7, advancedTextBox3.Text);
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                errstring = LocalizedText.StringTable.GetString(207376);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                errstring = LocalizedText.StringTable.GetString(207404);
            }
            // The confirmation picks its body and caption with the same language tests as the
            // failure message above, but uses the success string IDs.
            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errstring : LocalizedText.StringTable.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207578) : LocalizedText.StringTable.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sends the offset typed in advancedTextBox5 unchanged as a command and, on success,
        /// stores the typed text under record index 8.
        /// </summary>
        void SavePosition(object a, EventArgs b)
        {
            if (!IsPrinterReady())
                return;

            int offset = 0;
            try
            {
                // int.Parse uses the current culture and rejects decimals, so "12.5" fails here
                // and leads to the error message.
                offset = int.Parse(advancedTextBox5.Text);
            }
            catch
            {
                advancedTextBox5.Focus(); advancedTextBox5.SelectAll();
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207830) : LocalizedText.StringTable.GetString(207168), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Unlike SaveMillimetre, no unit conversion happens, so the limit 0 to 9999 applies
            // directly to the typed number.
            if (offset < 0 || offset > 9999)
            {
                advancedTextBox5.Focus(); advancedTextBox5.SelectAll();
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207310) : LocalizedText.StringTable.GetString(207224), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Uses the same number format as SaveMillimetre but a different prefix and suffix.
            // Suffix 108408 is shared with the speed command.
            string codedata = LocalizedText.StringTable.GetString(207858) + offset.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(108408);
            bool sendok = false;
            byte[] senddata = CommonClass.softwareencoding.GetBytes(codedata);
            if (CommonClass.UsePrinterNoDriver)
            {
                sendok = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, senddata, false);
            }
            else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
            {
                sendok = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), senddata);
            }
            else
            {
                // The driver path passes table string 207874 as the third argument, where
                // SaveMillimetre passes 207802.
                sendok = PrinterClass.SendStringToPrinter(printerInfo.printername, codedata, LocalizedText.StringTable.GetString(207874));
            }
            string errstring = "";
            // Failure handling mirrors SaveMillimetre: an error message, a return, and nothing
            // recorded.
            if (!sendok)
            {
                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                {
                    errstring = LocalizedText.StringTable.GetString(205622);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                {
                    errstring = LocalizedText.StringTable.GetString(205644);
                }
                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errstring : LocalizedText.StringTable.GetString(205666),
                    CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(205760) : LocalizedText.StringTable.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Record index 8 holds the offset text; it is written only after a confirmed send.
            UpdateSettingsRecord(8, advancedTextBox5.Text);
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                errstring = LocalizedText.StringTable.GetString(207376);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                errstring = LocalizedText.StringTable.GetString(207404);
            }
            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errstring : LocalizedText.StringTable.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207578) : LocalizedText.StringTable.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sends a speed from advancedTextBox7 only after the user passes an input dialog and
        /// accepts the warnings; on success it stores the text under record index 9.
        /// </summary>
        void SaveSpeedWithVariable(object a, EventArgs b)
        {
            if (!IsPrinterReady())
                return;

            // The prompt text given to ExtinputForm through VariableName is chosen by language,
            // with table string 207958 as the fallback.
            ExtinputForm ipform = new ExtinputForm();
            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
            {
                ipform.VariableName = LocalizedText.StringTable.GetString(207902);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
            {
                ipform.VariableName = LocalizedText.StringTable.GetString(207930);
            }
            else
            {
                ipform.VariableName = LocalizedText.StringTable.GetString(207958);
            }
            ipform.ShowDialog();
            // Both conditions must hold: the dialog must close with Yes, and the entered text must
            // equal table string 208006 under string.Compare (culture-sensitive and
            // case-sensitive). Otherwise the method ends with no message.
            if (ipform.DialogResult == DialogResult.Yes && string.Compare(ipform.InputData, LocalizedText.StringTable.GetString(208006)) == 0)
            {
                string forshowinfo = "";
                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                {
                    forshowinfo = LocalizedText.StringTable.GetString(208026);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                {
                    forshowinfo = LocalizedText.StringTable.GetString(208122);
                }
                // First warning, shown before the speed field is even parsed. Any answer other
                // than Yes ends the method silently.
                if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? forshowinfo : LocalizedText.StringTable.GetString(208218), LocalizedText.StringTable.GetString(40534), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    int newh = 0;
                    try
                    {
                        // Parsed with the current culture, as in SavePosition, so only whole
                        // numbers are accepted.
                        newh = int.Parse(advancedTextBox7.Text);
                    }
                    catch
                    {
                        advancedTextBox7.Focus(); advancedTextBox7.SelectAll();
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207830) : LocalizedText.StringTable.GetString(207168), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    // The accepted speed range is 0 to 20 inclusive.
                    if (newh < 0 || newh > 20)
                    {
                        advancedTextBox7.Focus(); advancedTextBox7.SelectAll();
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207310) : LocalizedText.StringTable.GetString(207224), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    // Only 19 and 20 trigger this extra confirmation, which repeats the value in
                    // the message. Declining returns without sending anything.
                    if (newh > 18)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            forshowinfo = LocalizedText.StringTable.GetString(208614) + newh.ToString() + LocalizedText.StringTable.GetString(208640);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            forshowinfo = LocalizedText.StringTable.GetString(208690) + newh.ToString() + LocalizedText.StringTable.GetString(208716);
                        }
                        if (MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? forshowinfo : LocalizedText.StringTable.GetString(208766) + newh.ToString() + LocalizedText.StringTable.GetString(208836), LocalizedText.StringTable.GetString(40534), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    // Builds the final confirmation, which shows the value formatted with table
                    // format 5632. The same format is used in the command below.
                    if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                    {
                        forshowinfo = LocalizedText.StringTable.GetString(209022) + newh.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(209050);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                    {
                        forshowinfo = LocalizedText.StringTable.GetString(209126) + newh.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(209154);
                    }
                    else
                    {
                        forshowinfo = LocalizedText.StringTable.GetString(209230) + newh.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(209314);
                    }
                    // This is the last chance to cancel; only Yes leads to the send.
                    if (MessageBox.Show(forshowinfo, LocalizedText.StringTable.GetString(40534), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // The command is prefix 209584, then the speed formatted with 5632, then
                        // suffix 108408.
                        string codedata = LocalizedText.StringTable.GetString(209584) + newh.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(108408);
                        bool sendok = false;
                        byte[] senddata = CommonClass.softwareencoding.GetBytes(codedata);
                        // The transport choice is identical to the other two handlers, with table
                        // string 209600 passed on the driver path.
                        if (CommonClass.UsePrinterNoDriver)
                        {
                            sendok = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, senddata, false);
                        }
                        else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                        {
                            sendok = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), senddata);
                        }
                        else
                        {
                            sendok = PrinterClass.SendStringToPrinter(printerInfo.printername, codedata, LocalizedText.StringTable.GetString(209600));
                        }
                        string errstring = "";
                        // A failed send shows the shared error message and returns, leaving record
                        // 9 unchanged.
                        if (!sendok)
                        {
                            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                            {
                                errstring = LocalizedText.StringTable.GetString(205622);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                errstring = LocalizedText.StringTable.GetString(205644);
                            }
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? errstring : LocalizedText.StringTable.GetString(205666),
                                CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(205760) : LocalizedText.StringTable.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Stores the raw text of advancedTextBox7, reached only when every
                        // confirmation was accepted and the send succeeded.
                        UpdateSettingsRecord(9, advancedTextBox7.Text);
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            forshowinfo = LocalizedText.StringTable.GetString(209628);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            forshowinfo = LocalizedText.StringTable.GetString(209700);
                        }
                        // The success message uses speed-specific body strings but the same
                        // captions as the other two handlers.
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? forshowinfo : LocalizedText.StringTable.GetString(209772), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207578) : LocalizedText.StringTable.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
    }
}
