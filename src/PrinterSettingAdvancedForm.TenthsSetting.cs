/*
 * Sends a numeric setting from a text box to the printer as a command and, once the printer
 * accepts it, saves the entered text as setting record 14. The value is parsed, scaled to tenths
 * and range-checked before any command is built. The send goes over one of three routes, picked
 * from global flags and the port name. Each dialog's text is chosen by testing the global language
 * string against table prefixes. The form's Dispose override is also here.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace LannoVel
{
    public partial class PrinterSettingAdvancedForm : Form
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SendValueToPrinter(object sender, System.EventArgs e)
        {
            // IsPrinterReady returning false ends the handler here; this method then shows no
            // message, sends nothing and saves nothing.
            if (!IsPrinterReady())
            {
                return;
            }

            float value = 0f;

            try
            {
                // The invariant culture makes a dot the decimal separator whatever the system
                // locale is; empty or non-numeric text throws and is handled in the catch.
                value = float.Parse(aboutTextBox6.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
            }
            catch
            {
                // Focusing and selecting the bad text lets the user type over it straight after
                // closing the error box.
                aboutTextBox6.Focus();
                aboutTextBox6.SelectAll();
                System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(207210) : LocalizedText.StringTable.Get(207168), LocalizedText.StringTable.Get(39750), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            // The cast truncates toward zero, so "4.56" gives 45.6 and then 45, and "-0.05" gives
            // -0.5 and then 0, which passes the check below.
            int tenths = (int)(value * 10f);

            // Tenths 0 to 99 accept inputs from 0 up to just under 10; "10" gives 100 and is
            // rejected.
            if (tenths < 0 || tenths > 99)
            {
                aboutTextBox6.Focus();
                aboutTextBox6.SelectAll();
                System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(207310) : LocalizedText.StringTable.Get(207224), LocalizedText.StringTable.Get(39750), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            // The command is the tenths value, formatted with a table format string, placed
            // between a table prefix and a table suffix.
            string command = LocalizedText.StringTable.Get(214694) + tenths.ToString(LocalizedText.StringTable.Get(5632)) + LocalizedText.StringTable.Get(108408);
            bool success = false;
            byte[] bytes = CommonClass.softwareencoding.GetBytes(command);

            // The no-driver flag is checked first; a port containing the table marker goes over
            // the network; any other printer receives the command text by its name.
            if (CommonClass.UsePrinterNoDriver)
            {
                success = PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath, bytes, false);
            }
            else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.Get(117516)) != -1)
            {
                // The marker is removed from the port name and the trimmed remainder is used as
                // the network address.
                success = PrinterClass.SendBytestoPrinterByNet(printerInfo.printerport.Replace(LocalizedText.StringTable.Get(117516), "").Trim(), bytes);
            }
            else
            {
                success = PrinterClass.SendStringToPrinter(printerInfo.printername, command, LocalizedText.StringTable.Get(214710));
            }

            string message = "";

            if (!success)
            {
                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)))
                {
                    message = LocalizedText.StringTable.Get(205622);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
                {
                    message = LocalizedText.StringTable.Get(205644);
                }

                // The message variable is shown only when the language matches the second prefix;
                // every other language gets a fixed table string.
                System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)) ? message : LocalizedText.StringTable.Get(205666), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(205760) : LocalizedText.StringTable.Get(205728), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }

            // Only a successful send reaches this point, and it stores the text exactly as typed,
            // not the truncated tenths value.
            UpdateSettingsRecord(14, aboutTextBox6.Text);

            if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)))
            {
                message = LocalizedText.StringTable.Get(207376);
            }
            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)))
            {
                message = LocalizedText.StringTable.Get(207404);
            }

            System.Windows.Forms.MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(38406)) ? message : LocalizedText.StringTable.Get(207432), CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.Get(23192)) ? LocalizedText.StringTable.Get(207578) : LocalizedText.StringTable.Get(207544), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when called with disposing true, while base.Dispose
            // always runs.
            if (disposing && null != components)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
