/*
 * Four handlers with the (sender, EventArgs) signature each take one value from a text box, check
 * it, build a command string and send it to the printer, then record the typed text and report the
 * result. Width, height and offset are read as millimetres and converted to printer dots using
 * printerInfo.printerdpi; the hours value is read as a whole number and sent as it is. Each
 * handler does nothing unless IsPrinterReady returns true, picks one of three transports from
 * CommonClass and printerInfo state, and calls UpdateSettingsRecord only after the send reports
 * success. Every message is chosen by testing CommonClass.LannoVelLanguage against prefixes
 * fetched from LocalizedText.StringTable.
 */
namespace LannoVel
{
    using System;
    using System.Globalization;
    using System.IO.Ports;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public partial class PrinterSettingAdvancedForm : Form
    {
        /// <summary>
        /// Sends the width from advancedTextBox4. It parses millimetres, converts them to dots,
        /// rejects results outside 0 to 999, builds a command around the dot count, sends it and
        /// records the typed text under slot 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyWidth(object a, EventArgs b)
        {
            // When IsPrinterReady returns false this handler parses nothing, sends nothing and
            // shows nothing of its own.
            if (this.IsPrinterReady())
            {
                float num = 0f;
                try
                {
                    // The invariant number format makes the period the decimal separator whatever
                    // the Windows regional setting is. Empty text or letters throw and fall into
                    // the catch below.
                    num = float.Parse(this.advancedTextBox4.Text, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch
                {
                    // Any parse exception puts focus back in the box with its text selected so the
                    // user can retype it. The error then appears with the Hand icon, and the
                    // handler returns before anything is built or sent.
                    this.advancedTextBox4.Focus();
                    this.advancedTextBox4.SelectAll();
                    // The message body depends on whether the language setting starts with the
                    // prefix from entry 23192. The title entry is the same for both cases.
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207210) : LocalizedText.StringTable.GetString(207168), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Millimetres become dots: multiply by the printer dpi, divide by 25.4 mm per inch
                // and add 0.5 so the truncating int cast rounds to the nearest dot. For 50 mm at
                // 203 dpi, 50 × 203 / 25.4 = 399.6, plus 0.5 is 400.1, giving 400 dots.
                int num2 = (int) ((num * this.printerInfo.printerdpi) / 25.4 + 0.5);
                // The allowed range is in dots, so the millimetre limit depends on dpi. At 203
                // dpi, 125 mm gives 999 and passes, while 125.1 mm gives 1000 and is rejected.
                if ((num2 < 0) || (num2 > 999))
                {
                    this.advancedTextBox4.Focus();
                    this.advancedTextBox4.SelectAll();
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207310) : LocalizedText.StringTable.GetString(207224), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // The command is a prefix, the dot count formatted with the table's format
                    // string, and a suffix, all taken from the string table. Only the middle part
                    // changes with the input.
                    string inputData = LocalizedText.StringTable.GetString(207594) + num2.ToString(LocalizedText.StringTable.GetString(20550)) + LocalizedText.StringTable.GetString(108408);
                    bool flag = false;
                    // The encoded bytes are used only by the driverless and network paths. The
                    // driver path receives inputData as a string, so softwareencoding does not
                    // shape what that call gets.
                    byte[] buffer = CommonClass.softwareencoding.GetBytes(inputData);
                    // The driverless flag is checked before the port, so while UsePrinterNoDriver
                    // is set a network-style port is never used.
                    if (CommonClass.UsePrinterNoDriver)
                    {
                        flag = PrinterClass.SendBytestoPrinterNoDriver(this.printerInfo.printerdevpath, buffer, false);
                    }
                    else if (this.printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                    {
                        // A port that contains the marker string counts as a network printer. The
                        // marker is removed and the rest trimmed, and that remainder is the target
                        // passed to SendBytestoPrinterByNet.
                        flag = PrinterClass.SendBytestoPrinterByNet(this.printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), buffer);
                    }
                    else
                    {
                        // Otherwise the text goes to the installed printer named in printerInfo.
                        // The third argument comes from the string table and is a different entry
                        // in each of the four handlers.
                        flag = PrinterClass.SendStringToPrinter(this.printerInfo.printername, inputData, LocalizedText.StringTable.GetString(207610));
                    }
                    // text2 stays empty when the language matches neither prefix; the fixed
                    // fallback body is shown in that case instead.
                    string text2 = "";
                    if (!flag)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205622);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205644);
                        }
                        // The body uses text2 only when the language starts with the second
                        // prefix, and the title is picked by the first prefix. The two choices are
                        // made separately.
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(205760) : LocalizedText.StringTable.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        // The setting is recorded only after a successful send, under slot 3, as
                        // the millimetre text the user typed rather than the converted dot count.
                        // A failed send records nothing.
                        this.UpdateSettingsRecord(3, this.advancedTextBox4.Text);
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207376);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207404);
                        }
                        // A success uses the same language choice as a failure but different table
                        // entries and the Asterisk icon instead of Hand.
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207578) : LocalizedText.StringTable.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as ApplyWidth but reads aboutTextBox5. It uses its own command
        /// prefix and driver-path argument, keeps the 0 to 999 dot limit and records under slot 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyHeight(object a, EventArgs b)
        {
            if (this.IsPrinterReady())
            {
                float num = 0f;
                try
                {
                    // The same invariant-culture parse applies, so the decimal separator must be a
                    // period here too.
                    num = float.Parse(this.aboutTextBox5.Text, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch
                {
                    this.aboutTextBox5.Focus();
                    this.aboutTextBox5.SelectAll();
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207210) : LocalizedText.StringTable.GetString(207168), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Same rounding as width. For 10 mm at 300 dpi, 10 × 300 / 25.4 = 118.11, plus 0.5
                // is 118.61, giving 118 dots.
                int num2 = (int) ((num * this.printerInfo.printerdpi) / 25.4 + 0.5);
                // At 300 dpi the 999-dot cap allows about 84.6 mm. The value 84.6 gives 999 dots,
                // while 84.7 gives 1000 and is rejected.
                if ((num2 < 0) || (num2 > 999))
                {
                    this.aboutTextBox5.Focus();
                    this.aboutTextBox5.SelectAll();
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207310) : LocalizedText.StringTable.GetString(207224), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Only the prefix differs from the width command; the format string and suffix
                    // entries are the same.
                    string inputData = LocalizedText.StringTable.GetString(207638) + num2.ToString(LocalizedText.StringTable.GetString(20550)) + LocalizedText.StringTable.GetString(108408);
                    bool flag = false;
                    byte[] buffer = CommonClass.softwareencoding.GetBytes(inputData);
                    if (CommonClass.UsePrinterNoDriver)
                    {
                        flag = PrinterClass.SendBytestoPrinterNoDriver(this.printerInfo.printerdevpath, buffer, false);
                    }
                    else if (this.printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                    {
                        flag = PrinterClass.SendBytestoPrinterByNet(this.printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), buffer);
                    }
                    else
                    {
                        flag = PrinterClass.SendStringToPrinter(this.printerInfo.printername, inputData, LocalizedText.StringTable.GetString(207654));
                    }
                    string text2 = "";
                    if (!flag)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205622);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205644);
                        }
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(205760) : LocalizedText.StringTable.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        // Slot 4 gets the height text as typed, and only when the send succeeded.
                        this.UpdateSettingsRecord(4, this.aboutTextBox5.Text);
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207376);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207404);
                        }
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207578) : LocalizedText.StringTable.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Sends a whole-number hour value from generalTextBox1 with no unit conversion. It accepts
        /// 0 to 24 inclusive and records the text under slot 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyHours(object a, EventArgs b)
        {
            if (this.IsPrinterReady())
            {
                int num = 0;
                try
                {
                    // int.Parse gets no culture here, so the current culture's rules apply. A
                    // decimal such as 1.5 throws and gets the same bad-input message as any other
                    // unparsable text.
                    num = int.Parse(this.generalTextBox1.Text);
                }
                catch
                {
                    this.generalTextBox1.Focus();
                    this.generalTextBox1.SelectAll();
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207210) : LocalizedText.StringTable.GetString(207168), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // The bounds are inclusive: 0 and 24 pass, while -1 or 25 show the range error and
                // send nothing.
                if ((num < 0) || (num > 24))
                {
                    this.generalTextBox1.Focus();
                    this.generalTextBox1.SelectAll();
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207310) : LocalizedText.StringTable.GetString(207224), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // The hour uses a different format-string entry from the dot-count handlers
                    // and then takes the same suffix as width and height.
                    string inputData = LocalizedText.StringTable.GetString(207682) + num.ToString(LocalizedText.StringTable.GetString(5632)) + LocalizedText.StringTable.GetString(108408);
                    bool flag = false;
                    byte[] buffer = CommonClass.softwareencoding.GetBytes(inputData);
                    if (CommonClass.UsePrinterNoDriver)
                    {
                        flag = PrinterClass.SendBytestoPrinterNoDriver(this.printerInfo.printerdevpath, buffer, false);
                    }
                    else if (this.printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                    {
                        flag = PrinterClass.SendBytestoPrinterByNet(this.printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), buffer);
                    }
                    else
                    {
                        // The driver-path argument is this handler's own table entry. Transport
                        // selection is otherwise the same as in the other handlers.
                        flag = PrinterClass.SendStringToPrinter(this.printerInfo.printername, inputData, LocalizedText.StringTable.GetString(207698));
                    }
                    string text2 = "";
                    if (!flag)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205622);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205644);
                        }
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(205760) : LocalizedText.StringTable.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        // Slot 5 receives the hour text exactly as typed after a successful send.
                        this.UpdateSettingsRecord(5, this.generalTextBox1.Text);
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207376);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207404);
                        }
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207578) : LocalizedText.StringTable.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors ApplyWidth for advancedTextBox2 but allows up to 9999 dots. It uses its own
        /// format string and suffix and records under slot 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyOffset(object a, EventArgs b)
        {
            if (this.IsPrinterReady())
            {
                float num = 0f;
                try
                {
                    num = float.Parse(this.advancedTextBox2.Text, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch
                {
                    this.advancedTextBox2.Focus();
                    this.advancedTextBox2.SelectAll();
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207210) : LocalizedText.StringTable.GetString(207168), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Same rounding as the other size handlers. For 2.5 mm at 203 dpi, 2.5 × 203 /
                // 25.4 = 19.98, plus 0.5 is 20.48, giving 20 dots.
                int num2 = (int) ((num * this.printerInfo.printerdpi) / 25.4 + 0.5);
                // The cap is ten times the width limit, which allows roughly 1251 mm at 203 dpi.
                if ((num2 < 0) || (num2 > 9999))
                {
                    this.advancedTextBox2.Focus();
                    this.advancedTextBox2.SelectAll();
                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207310) : LocalizedText.StringTable.GetString(207224), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    // Unlike width and height, the number format and the suffix both come from
                    // different table entries. A change to the dot-count layout here does not
                    // affect the other commands.
                    string inputData = LocalizedText.StringTable.GetString(207726) + num2.ToString(LocalizedText.StringTable.GetString(45174)) + LocalizedText.StringTable.GetString(207742);
                    bool flag = false;
                    byte[] buffer = CommonClass.softwareencoding.GetBytes(inputData);
                    if (CommonClass.UsePrinterNoDriver)
                    {
                        flag = PrinterClass.SendBytestoPrinterNoDriver(this.printerInfo.printerdevpath, buffer, false);
                    }
                    else if (this.printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
                    {
                        flag = PrinterClass.SendBytestoPrinterByNet(this.printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim(), buffer);
                    }
                    else
                    {
                        // This handler passes its own table entry as the driver-path argument.
                        flag = PrinterClass.SendStringToPrinter(this.printerInfo.printername, inputData, LocalizedText.StringTable.GetString(207758));
                    }
                    string text2 = "";
                    if (!flag)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205622);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(205644);
                        }
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(205666), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(205760) : LocalizedText.StringTable.GetString(205728), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        // Slot 6 receives the offset text in millimetres as typed, and only after
                        // the printer accepted the send.
                        this.UpdateSettingsRecord(6, this.advancedTextBox2.Text);
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207376);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text2 = LocalizedText.StringTable.GetString(207404);
                        }
                        // The success message uses the same entries as the other three handlers,
                        // so the user sees the same confirmation whichever setting was applied.
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? text2 : LocalizedText.StringTable.GetString(207432), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(207578) : LocalizedText.StringTable.GetString(207544), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
    }
}
