/*
 * Checks before a label job whether the printer is ready, and reads HF tag data back from it, over
 * either a driverless USB device path or a network host. FindPrinterDevPath gets a USB device path
 * from the cached printerInfo or from a fresh USB scan matched by serial number. ReadTagData
 * stores that path back into printerInfo, which later steers CheckPrinterStatus into its
 * device-path branch. CheckPrinterStatus polls a status code, polls again while the code is 4 or
 * 1, and ends in a verdict: true lets the job go on, and false also sets cancelprint. PeelOnly and
 * CutOnly choose USB or network in both methods, and ReadTagData leaves its result in SharedData.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LannoVel
{
	public partial class LabelForm : Form, mainForm.IMergeToolStrip
	{
		/// <summary>
		/// Returns a USB device path for the printer. A path already cached in printerInfo wins,
		/// and serialNumber is then ignored. Otherwise the USB devices are scanned and the one
		/// whose printermbsn matches serialNumber is chosen; if none matches, the first device is
		/// used. With no USB devices at all the result is empty. Example: devices A (serial X) and
		/// B (serial Y) give B for "Y", and A for "Z" or an empty serial.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string FindPrinterDevPath(string serialNumber)
		{
			// Stays empty unless a serial match is found, and is returned as is when the scan
			// finds no devices.
			string text = "";
			if (string.IsNullOrEmpty(printerInfo.printerdevpath))
			{
				// A fresh scan on every call. Nothing here stores the result, so ReadTagData does
				// the caching.
				List<CommonClass.PrinterUSBINFO> uSBPrinters = CommonClass.GetUSBPrinters();
				if (uSBPrinters.Count != 0)
				{
					if (string.IsNullOrEmpty(serialNumber))
					{
						// With no serial to match, the first device is taken without searching the
						// list.
						return uSBPrinters[0].printerdevpath;
					}
					for (int i = 0; i < uSBPrinters.Count; i++)
					{
						// string.Compare with no options is culture-sensitive and case-sensitive,
						// so the serial must match exactly.
						if (string.Compare(uSBPrinters[i].printermbsn, serialNumber) == 0)
						{
							text = uSBPrinters[i].printerdevpath;
							// The first match wins, so for duplicate serials the earlier device in
							// the list is used.
							break;
						}
					}
					if (string.IsNullOrEmpty(text))
					{
						// The fallback to the first device means a wrong or stale serial still
						// gives a path, as long as any USB printer is attached.
						return uSBPrinters[0].printerdevpath;
					}
					return text;
				}
				return text;
			}
			// The cached path is returned without checking that the device is still present.
			return printerInfo.printerdevpath;
		}

        /// <summary>
        /// Returns true to let the job print and false to cancel it, and sets cancelprint whenever
        /// it returns false. The branch is picked from printerInfo: the driverless USB/peel branch,
        /// a network port branch, or no check. The polling branches keep the last status code in
        /// num and fall through to one shared reporting section below. That section turns the code
        /// into a dialog and a verdict. Status calls, sleeps and dialogs all block the calling
        /// thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckPrinterStatus()
        {
            // Holds an error message. The -201/-202 paths fill it and return, so in the final
            // section it is set only by the negative-code step.
            string text = "";
            // Last status code read. It stays 0 when no poll runs, and that path ends in true at
            // the bottom.
            int num = 0;
            CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(156402));
            // The first branch is taken when the printer name starts with one table entry or a
            // device path is already cached. The cached path usually comes from an earlier
            // ReadTagData call in peel mode.
            if (printerInfo.printername.StartsWith(LocalizedText.StringTable.GetString(156454)) || !string.IsNullOrEmpty(printerInfo.printerdevpath))
            {
                // Only this branch is wrapped. Any exception inside it, from a status call, the
                // USB scan or a dialog, makes the method return true, so the job goes ahead.
                try
                {
                    // Logs which mode is about to be checked, choosing one of two table entries by
                    // PeelOnly.
                    CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(156466)
                        + (PeelOnly ? LocalizedText.StringTable.GetString(116890) : LocalizedText.StringTable.GetString(156530)));
                    if (PeelOnly)
                    {
                        // Without a driver, a device path containing this table entry skips the
                        // status read entirely.
                        if (CommonClass.UsePrinterNoDriver && !string.IsNullOrEmpty(printerInfo.printerdevpath) && printerInfo.printerdevpath.IndexOf(
                                LocalizedText.StringTable.GetString(156548)) !=
                            -1)
                        {
                            return true;
                        }

                        // Device path to poll. It comes either from the cache or from a serial
                        // match in a fresh USB scan.
                        string text2 = "";
                        if (string.IsNullOrEmpty(printerInfo.printerdevpath))
                        {
                            // This scan is not cached, so every check without a cached path scans
                            // again.
                            List<CommonClass.PrinterUSBINFO> uSBPrinters = CommonClass.GetUSBPrinters();
                            if (uSBPrinters.Count == 0)
                            {
                                // The cutter or peeler needs a reachable printer, so the job is
                                // cancelled when no USB device is found. Plain printing proceeds
                                // unchecked.
                                if (UseCutter || UsePeeler)
                                {
                                    // The message text is chosen by the UI language prefix, one of
                                    // two table entries. The dialog blocks until it is dismissed,
                                    // and only then is cancelprint set.
                                    MessageBox.Show(
                                        CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192))
                                            ? LocalizedText.StringTable.GetString(156690)
                                            : LocalizedText.StringTable.GetString(156568),
                                        LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand,
                                        MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    cancelprint = true;
                                    return false;
                                }

                                return true;
                            }

                            // Matches on the printerInfo serial with the same exact,
                            // case-sensitive compare as FindPrinterDevPath.
                            for (int i = 0; i < uSBPrinters.Count; i++)
                            {
                                if (string.Compare(uSBPrinters[i].printermbsn, printerInfo.printermbsn) == 0)
                                {
                                    text2 = uSBPrinters[i].printerdevpath;
                                    break;
                                }
                            }

                            // No serial-number match means the job goes ahead unchecked.
                            // FindPrinterDevPath does the opposite and falls back to the first USB
                            // device.
                            if (string.IsNullOrEmpty(text2))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            // A cached path is used directly, with no serial check and no check
                            // that the device is still attached.
                            text2 = printerInfo.printerdevpath;
                        }

                        // A cached path can still be empty only if it was set that way. In that
                        // case it is treated like an unmatched device.
                        if (string.IsNullOrEmpty(text2))
                        {
                            return true;
                        }

                        // Reads the status until it is 0 (ready), a code other than 4 or 1, or 100
                        // reads in all.
                        for (int j = 0; j < 100; j++)
                        {
                            // A zero return ends the check at once with true.
                            num = PrinterClass.GetPrinterStatusNoDriver(text2);
                            if (num == 0)
                            {
                                return true;
                            }

                            // Only codes 4 and 1 are polled again. Any other nonzero code leaves
                            // the loop at once and is reported below. The worst case is 100 reads
                            // with 99 sleeps of 500 ms, about 49.5 s, on the UI thread.
                            if (num != 4 && num != 1)
                            {
                                // num keeps this code for the reporting section. Here -203 and
                                // -204 get no special pass, so unless the code is -103 a negative
                                // code cancels the job. Positive codes go to the Yes/No prompt, or
                                // cancel outright for 81.
                                break;
                            }

                            // The guard skips the pause after the last read, so the loop never
                            // ends with a pointless sleep.
                            if (j < 99)
                            {
                                Thread.Sleep(500);
                            }
                        }
                    }
                    else if (CutOnly)
                    {
                        // When the shared flag is off, nothing is polled. num stays 0 and the
                        // method returns true at the end.
                        if (CommonClass.checkprinterstatuseverytime)
                        {
                            // Same polling rule as the USB loop, but shorter. The worst case is 40
                            // reads with 39 sleeps of 500 ms, about 19.5 s.
                            for (int j = 0; j < 40; j++)
                            {
                                // Polls the host held in hostName, the same field ReadTagData uses
                                // for its network read.
                                num = PrinterClass.GetPrinterStatusByNet(hostName);
                                if (num == 0)
                                {
                                    return true;
                                }

                                if (num != 4 && num != 1)
                                {
                                    break;
                                }

                                // Again no pause after the 40th read.
                                if (j < 39)
                                {
                                    Thread.Sleep(500);
                                }
                            }

                            // Codes -203 and -204 count as a pass and also clear the shared flag.
                            // Every later job in this session then skips network polling, and with
                            // num still 0 it returns true at the end.
                            if (num == -203 || num == -204)
                            {
                                CommonClass.checkprinterstatuseverytime = false;
                                return true;
                            }

                            // -201 and -202 name the host in the message and always cancel. The
                            // raw code is appended so the user can report it.
                            if (num == -201 || num == -202)
                            {
                                // Every message in this method follows the same pattern. The
                                // language prefix is compared with entry 23192 and then 38406, and
                                // a third text is the default. Here the host name sits between two
                                // entries of the chosen language.
                                if (CommonClass.LannoVelLanguage.StartsWith(
                                        LocalizedText.StringTable.GetString(23192)))
                                {
                                    text = LocalizedText.StringTable.GetString(156734) + hostName + LocalizedText.StringTable.GetString(156812);
                                }
                                else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                                {
                                    text = LocalizedText.StringTable.GetString(156828) + hostName + LocalizedText.StringTable.GetString(156906);
                                }
                                else
                                {
                                    text = LocalizedText.StringTable.GetString(156922) + hostName + LocalizedText.StringTable.GetString(157118);
                                }

                                // The dialog returns only after the user closes it. cancelprint is
                                // then set and the job is refused.
                                MessageBox.Show(text + num, LocalizedText.StringTable.GetString(39750),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.ServiceNotification);
                                cancelprint = true;
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // A USB-matched printer in neither peel nor cut mode is not checked.
                        return true;
                    }
                }
                catch
                {
                    // Reached from any exception in the branch above. cancelprint is left
                    // untouched, so its earlier value stays.
                    return true;
                }
            }
            else if (printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1)
            {
                // Network port branch, taken when the port string contains a table entry. The
                // logic matches the CutOnly branch above, but this code is outside the try. An
                // exception from the status call or a dialog goes up to the caller instead of
                // passing the job.
                if (CommonClass.checkprinterstatuseverytime)
                {
                    // Up to 40 reads 500 ms apart, polling again only on codes 4 and 1.
                    for (int j = 0; j < 40; j++)
                    {
                        num = PrinterClass.GetPrinterStatusByNet(hostName);
                        if (num == 0)
                        {
                            return true;
                        }

                        if (num != 4 && num != 1)
                        {
                            break;
                        }

                        if (j < 39)
                        {
                            Thread.Sleep(500);
                        }
                    }

                    // Same shared-flag rule as in the CutOnly branch: after -203 or -204 later
                    // jobs skip network polling.
                    if (num == -203 || num == -204)
                    {
                        CommonClass.checkprinterstatuseverytime = false;
                        return true;
                    }

                    // Same three-language message with the host name and raw code, and the job is
                    // always cancelled.
                    if (num == -201 || num == -202)
                    {
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            text = LocalizedText.StringTable.GetString(156734) + hostName + LocalizedText.StringTable.GetString(156812);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            text = LocalizedText.StringTable.GetString(156828) + hostName + LocalizedText.StringTable.GetString(156906);
                        }
                        else
                        {
                            text = LocalizedText.StringTable.GetString(156922) + hostName + LocalizedText.StringTable.GetString(157118);
                        }

                        MessageBox.Show(text + num, LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK,
                            MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        // The flag is set after the dialog closes, the same order as in the other
                        // cancelling paths.
                        cancelprint = true;
                        return false;
                    }
                }
            }
            else
            {
                // A printer with no USB match and no matching port is printed to without any
                // check.
                return true;
            }

            // Reached with the last status code. A network branch whose flag was off leaves num at
            // 0 and returns true. If the retries run out on 1, case 1 is taken; if they run out on
            // 4, the default message is shown with the code appended.
            if (num != 0)
            {
                // Positive codes come from the printer. Each one picks a message in one of three
                // languages, then the user is asked Yes (continue) or No (cancel).
                if (num > 0)
                {
                    // Body text for the dialog, picked by code and language. Codes without a case
                    // get the generic entry with the code appended.
                    string text3 = "";
                    // Every case picks one of three language entries for the same code. Most break
                    // out to the shared Yes/No prompt below, and 81 and 1 return straight away.
                    switch (num)
                    {
                        // Code 96 takes its own three entries and then goes on to the Yes/No
                        // prompt.
                        case 96:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157146);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157196);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(157246);
                            }

                            break;
                        // Code 88 takes its own three entries and then goes on to the Yes/No
                        // prompt.
                        case 88:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157384);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157454);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(157524);
                            }

                            break;
                        case 81:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157700);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157734);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(157768);
                            }

                            // Codes 81 and 1 cancel the job without the Yes/No prompt.
                            cancelprint = true;
                            return false;
                        // Codes 82, 83, 86, 89 and 90 below each take their own three entries and
                        // go on to the Yes/No prompt.
                        case 82:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157882);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(157932);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(157982);
                            }

                            break;
                        case 83:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(158162);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(158258);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(158354);
                            }

                            break;
                        case 86:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(158668);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(158722);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(158776);
                            }

                            break;
                        case 89:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(158948);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(158980);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(159012);
                            }

                            break;
                        case 90:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(159114);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(159252);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(159394);
                            }

                            break;
                        case 91:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(159808);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(159922);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(160036);
                            }

                            break;
                        // Code 92 uses the same text entries as 91, and 120 below uses the same
                        // entries as 99.
                        case 92:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(159808);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(159922);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(160036);
                            }

                            break;
                        case 99:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(160462);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(160506);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(160550);
                            }

                            break;
                        case 120:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(160462);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(160506);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(160550);
                            }

                            break;
                        // Code 1 ends here only after 100 USB reads or 40 network reads that all
                        // returned 1.
                        case 1:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(160710);
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(160786);
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(160864);
                            }

                            // The job is refused without any dialog, the same as for 81.
                            cancelprint = true;
                            return false;
                        // Any other positive code, including 4 after the retries run out, gets the
                        // generic entry with the number appended. For example, a code of 97 shows
                        // that entry followed by 97.
                        default:

                            if (CommonClass.LannoVelLanguage.StartsWith(
                                    LocalizedText.StringTable.GetString(23192)))
                            {
                                text3 = LocalizedText.StringTable.GetString(161124) + num;
                            }
                            else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                            {
                                text3 = LocalizedText.StringTable.GetString(161154) + num;
                            }
                            else
                            {
                                text3 = LocalizedText.StringTable.GetString(161184) + num;
                            }

                            break;
                    }

                    // text4 becomes the dialog caption, and text5 is appended to the body text.
                    // Both are chosen by the same language rule as the body.
                    string text4 = "";
                    string text5 = "";
                    if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                    {
                        text4 = LocalizedText.StringTable.GetString(161228);
                        text5 = LocalizedText.StringTable.GetString(161242);
                    }
                    else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                    {
                        text4 = LocalizedText.StringTable.GetString(161276);
                        text5 = LocalizedText.StringTable.GetString(161290);
                    }
                    else
                    {
                        text4 = LocalizedText.StringTable.GetString(150384);
                        text5 = LocalizedText.StringTable.GetString(161324);
                    }

                    // Yes clears cancelprint, so an earlier cancellation does not carry over into
                    // this job.
                    if (MessageBox.Show(text3 + text5, text4, MessageBoxButtons.YesNo, MessageBoxIcon.Hand,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification) ==
                        DialogResult.Yes)
                    {
                        cancelprint = false;
                        return true;
                    }

                    // No, or closing the dialog in any way that is not Yes, refuses the job.
                    cancelprint = true;
                    return false;
                }

                // -103 counts as a pass. Every other negative code shows an error and cancels.
                if (num == -103)
                {
                    return true;
                }

                // Only the first two languages set text here. For the rest, text is still empty
                // and the fallback entry below is used. The -201/-202 paths that also fill text
                // have already returned.
                if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                {
                    // The raw code is appended to the message, for example -105 gives the entry
                    // followed by -105.
                    text = LocalizedText.StringTable.GetString(161418) + num;
                }
                else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                {
                    text = LocalizedText.StringTable.GetString(161486) + num;
                }

                // The caption is the same entry used by every other error dialog in this method.
                MessageBox.Show(
                    !string.IsNullOrEmpty(text)
                        ? text
                        : LocalizedText.StringTable.GetString(161554) + num, LocalizedText.StringTable.GetString(39750),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.ServiceNotification);
                // Every negative code other than -103 ends here with the job refused.
                cancelprint = true;
                return false;
            }

            // Reached when num is still 0. This happens only in a network branch whose shared flag
            // was off, so no poll ran.
            return true;
        }

        /// <summary>
        /// Reads HF tag data for the current label into SharedData, which is emptied when nothing
        /// usable comes back. In PeelOnly mode it uses the USB device path, looks it up and caches
        /// it on first use, and sends a one-time setup command. In CutOnly mode it reads through
        /// the network encoder calls using the host and port fields. In neither mode SharedData
        /// keeps its previous value. needsHfInit is shared by both modes and cleared after the
        /// first setup, so setting it again makes the next read redo the setup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadTagData()
		{
			if (PeelOnly)
			{
				// The resolved path is cached into printerInfo. From then on CheckPrinterStatus
				// takes its device-path branch, and later reads skip the USB scan. An empty result
				// stays empty, so the scan runs again next time.
				if (string.IsNullOrEmpty(printerInfo.printerdevpath))
				{
					printerInfo.printerdevpath = FindPrinterDevPath(printerInfo.printermbsn);
				}
				// The HF setup command is sent once, then the flag is cleared without looking at
				// the send's result. The command is the three settings joined by table entry 6168
				// between the fields.
				if (needsHfInit)
				{
					string text =
						LocalizedText.StringTable.GetString(161740)
						+ rfidEncoderType + LocalizedText.StringTable.GetString(6168) + rfidErrorTimes + LocalizedText.StringTable.GetString(6168) + hfModulePower +
						LocalizedText.StringTable.GetString(108408);
					// The text is encoded with CommonClass.softwareencoding before sending, so the
					// bytes depend on that shared encoding.
					PrinterClass.SendBytestoPrinterNoDriver(printerInfo.printerdevpath,
						CommonClass.softwareencoding.GetBytes(text), false);
					needsHfInit = false;
				}
				// Raw reply from the reader for this label.
				string text2 = "";
				// Every label except the last passes 0 as the fifth argument, and the last passes
				// 1. For example, with printCount 5, currentprintnum 0 to 3 pass 0 and 4 passes 1.
				if (currentprintnum < printCount - 1)
				{
					// printCount and currentprintnum come from the surrounding job. The other
					// arguments are the same for every label.
					text2 = PrinterClass.ReadHFDataFromPrinterNoDriver(printerInfo.printerdevpath, 0,
						hfModulePower, 3, 0, readIdTimeout);
				}
				else
				{
					text2 = PrinterClass.ReadHFDataFromPrinterNoDriver(printerInfo.printerdevpath, 0,
						hfModulePower, 3, 1, readIdTimeout);
				}
				if (!string.IsNullOrEmpty(text2))
				{
					// Replies starting with one table entry, or equal to another, count as no tag
					// data.
					if (text2.StartsWith(LocalizedText.StringTable.GetString(161752)) || text2.Equals(LocalizedText.StringTable.GetString(7838)))
					{
						SharedData = "";
						return;
					}
					// Any other non-empty reply is stored unchanged as the tag data.
					SharedData = text2;
					return;
				}
				else
				{
					// A null or empty reply clears SharedData, so stale data from the previous
					// label is never reused.
					SharedData = "";
				}
			}
			else
			{
				// Only CutOnly reads over the network. Otherwise SharedData is not touched at all.
				if (CutOnly)
				{
					// The network encoder type is set once per init request, the same way the USB
					// command is sent.
					if (needsHfInit)
					{
						// The debug log entry is written before the type is set, so the log shows
						// the attempt even if the call throws.
						CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(161768));
						HanXinEncoder.ZM_HF_SetType(rfidEncoderType);
						needsHfInit = false;
					}
					// Receives the tag text from the network read. Its contents are used only when
					// the call returns 0.
					StringBuilder stringBuilder = new StringBuilder();
					// Logs each network read attempt.
					CommonClass.saveToDebugFile(LocalizedText.StringTable.GetString(161810));
					// Any nonzero result counts as failure and clears SharedData. Partial text in
					// the builder is discarded.
					if (HanXinEncoder.ZM_HF_GetTagInfo_Net(hostName, lastPortNumber, hostIpAddress, listenPort, stringBuilder,
							readIdTimeout) != 0)
					{
						SharedData = "";
						return;
					}
					// A zero result stores whatever text the call put into the builder, which may
					// be empty.
					SharedData = stringBuilder.ToString();
				}
			}
		}
	}
}
