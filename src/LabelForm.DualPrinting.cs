/*
 * Runs one print job that feeds two printers side by side from a snapshot of the form's label
 * objects. Each pass of the main loop renders a page twice, once per printer, and sends both byte
 * buffers, swapping which printer goes first on every page. When delayedPageCount is positive, the
 * second printer's pages are held in the form's delayedPages queue and released that many pages
 * later. A text payload built from the first printer's settings fills the gaps, both while the
 * queue fills and in a flush loop after the main loop. Any render or send failure sets the form's
 * cancelprint flag, which stops both loops. Afterwards the method undoes the inverted-print
 * rotation, restores either the record index or the label objects, and clears isLocked, which it
 * holds for the whole run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Text;
using static LannoVel.mainForm;
using MySql.Data.MySqlClient;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Web;

namespace LannoVel
{
    public partial class LabelForm : Form, IMergeToolStrip
    {
        private sealed partial class PrintJobState
        {
            /// <summary>
            /// Runs from start to finish in one call. State shared with the rest of the form goes
            /// through Owner (isLocked, cancelprint, currentRecordIndex, delayedPages,
            /// sendFirstPrinterFirst) and through this object's pagenum, printjobnum and msgtitle
            /// fields. cancelprint is read before each page and each flush round, so setting it
            /// elsewhere stops the job between pages, not during a send.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RunPrintJob()
            {
                // Set before anything else and cleared only on the last line, so it covers the
                // snapshot, rendering, sending and restore.
                Owner.isLocked = true;
                // Rendering works on clones, so the form's own labelObjects are never handed to
                // the renderer. When keepObjectsCache is set, this working list is what gets
                // copied back at the end.
                List<LabelObject> list = new List<LabelObject>();
                foreach (LabelObject Obj in Owner.labelObjects)
                {
                    list.Add(Obj.Clone());
                }
                // Record index at the start; it is put back at the end when keepObjectsCache is
                // false.
                int num = Owner.currentRecordIndex;
                // Two right rotations are applied before rendering. The same pair is repeated
                // after the job, so the change brackets all rendering and sending.
                if (Owner.PrintInverted)
                {
                    Owner.SetPageRotate_right();
                    Owner.SetPageRotate_right();
                }
                // Loop control, written through the out parameter of each render call. It starts
                // true, so at least one page is attempted unless printing is already cancelled.
                bool flag = true;
                while (flag && !Owner.cancelprint)
                {
                    // Rises by one per page and drops back to 0 only when both sends for that page
                    // succeed.
                    pagenum++;
                    // Progress shows the current copy as currentprintnum + 1 beside printCount;
                    // for example, currentprintnum 2 and printCount 10 show 3 and 10. The form may
                    // already be closed, hence the disposed check.
                    if (Owner.printDataForm != null && !Owner.printDataForm.IsDisposed)
                    {
                        Owner.printDataForm.ShowPrintNum((Owner.currentprintnum + 1) + LocalizedText.StringTable.GetString(6282) + Owner.printCount);
                    }
                    // The same clone list is rendered once per printer, with false as the fourth
                    // argument for the first printer and true for the second. Both calls write
                    // flag, so the value from the second call decides whether another page
                    // follows.
                    byte[] array = Owner.RenderLabelsWithRandomId(list, oneprinterinfo, out flag, false, Owner.PrintInverted);
                    byte[] array2 = Owner.RenderLabelsWithRandomId(list, secondprinterinfo, out flag, true, Owner.PrintInverted);
                    // A null buffer from either printer means nothing is sent for this page. Both
                    // printers are skipped so they stay in step, and cancelprint ends the loop.
                    if (array == null || array2 == null)
                    {
                        // msgtitle is picked by the language prefix, but the box below shows it
                        // only when the second prefix matches. Under the first prefix a fixed
                        // string-table entry is shown, and msgtitle just keeps the value set here.
                        if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)))
                        {
                            msgtitle = LocalizedText.StringTable.GetString(284580);
                        }
                        else if (CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)))
                        {
                            msgtitle = LocalizedText.StringTable.GetString(284630);
                        }
                        // ServiceNotification displays the box on the active desktop without
                        // needing an owner window.
                        MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(38406)) ? msgtitle : LocalizedText.StringTable.GetString(284676), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        Owner.cancelprint = true;
                    }
                    else
                    {
                        // Cancel may have been set while the two pages were rendering. Breaking
                        // here skips both sending and queuing, so neither printer gets this page.
                        if (Owner.cancelprint)
                        {
                            break;
                        }
                        // Delay queue: each second-printer page joins the tail of delayedPages,
                        // and the second printer is sent the page queued delayedPageCount pages
                        // earlier. Example with delayedPageCount 2: page 1 gives queue [p1] and
                        // text is sent; page 2 gives [p1,p2] and text again; page 3 gives
                        // [p1,p2,p3], so p1 is sent and removed, leaving [p2,p3].
                        if (Owner.delayedPageCount > 0)
                        {
                            // Added before the count check, so the check counts this page too.
                            // Between iterations the queue therefore holds at most
                            // delayedPageCount pages.
                            Owner.delayedPages.Add(array2);
                            // While the queue is still filling, the second printer gets a text
                            // payload built from the layout and the first printer's settings in
                            // place of a label page.
                            if (Owner.delayedPages.Count <= Owner.delayedPageCount)
                            {
                                // Width is both page edges plus every column and the gaps between
                                // them; height has no edge term. Example: two 40 mm columns, gap
                                // 2, edges 1 and 1 give 1 + 1 + 80 + 2 = 84.
                                float totalwidth = Owner.pageLeftEdges + Owner.pageRightEdges + (float)Owner.labelWidth * Owner.labelColumnCount + Owner.labelColumnGap * (float)(Owner.labelColumnCount - 1);
                                float totalhight = Owner.labelHeight * (float)Owner.labelRowCount + Owner.labelRowGap * (float)(Owner.labelRowCount - 1);
                                string text = "";
                                text += LocalizedText.StringTable.GetString(165404);
                                // printSpeed values 1 to 7 each pick their own string-table entry.
                                // Zero, negatives and anything above 7 all share the last entry.
                                if (oneprinterinfo.printSpeed == 1)
                                {
                                    text += LocalizedText.StringTable.GetString(165428);
                                }
                                else if (oneprinterinfo.printSpeed == 2)
                                {
                                    text += LocalizedText.StringTable.GetString(165442);
                                }
                                else if (oneprinterinfo.printSpeed == 3)
                                {
                                    text += LocalizedText.StringTable.GetString(165456);
                                }
                                else if (oneprinterinfo.printSpeed == 4)
                                {
                                    text += LocalizedText.StringTable.GetString(165470);
                                }
                                else if (oneprinterinfo.printSpeed == 5)
                                {
                                    text += LocalizedText.StringTable.GetString(165484);
                                }
                                else if (oneprinterinfo.printSpeed == 6)
                                {
                                    text += LocalizedText.StringTable.GetString(165498);
                                }
                                else if (oneprinterinfo.printSpeed == 7)
                                {
                                    text += LocalizedText.StringTable.GetString(165512);
                                }
                                else
                                {
                                    text += LocalizedText.StringTable.GetString(165526);
                                }
                                // Darkness comes from the first printer's settings even though
                                // this payload goes to the second printer. The same holds for
                                // speed, dpi and gap.
                                text = text + LocalizedText.StringTable.GetString(7198) + oneprinterinfo.printDarkness + LocalizedText.StringTable.GetString(108408);
                                // Millimetres to dots is value * dpi / 25.4, with 0.5 added before
                                // the int cast so positive values round to the nearest dot.
                                // Example: 84 at 203 dpi is 671.34, plus 0.5 is 671.84, cast to
                                // 671.
                                text = text + LocalizedText.StringTable.GetString(8838) + (int)(totalwidth * (float)oneprinterinfo.printerdpi / 25.4f + 0.5f) + LocalizedText.StringTable.GetString(108408);
                                // labelhavegap only changes the entry after the height; the height
                                // number is the same in both branches.
                                if (oneprinterinfo.labelhavegap)
                                {
                                    text = text + LocalizedText.StringTable.GetString(7558) + (int)(totalhight * (float)oneprinterinfo.printerdpi / 25.4f + 0.5f) + LocalizedText.StringTable.GetString(165540);
                                }
                                else
                                {
                                    text = text + LocalizedText.StringTable.GetString(7558) + (int)(totalhight * (float)oneprinterinfo.printerdpi / 25.4f + 0.5f) + LocalizedText.StringTable.GetString(163634);
                                }
                                text += LocalizedText.StringTable.GetString(284838);
                                // Encoding.Default depends on the runtime: the system ANSI code
                                // page on .NET Framework and UTF-8 on .NET Core and later.
                                // Non-ASCII characters in the string-table entries may therefore
                                // encode differently between them.
                                array2 = Encoding.Default.GetBytes(text);
                            }
                            else
                            {
                                // Once the queue holds more than delayedPageCount pages, the
                                // oldest is sent and removed, which keeps the lag fixed.
                                array2 = Owner.delayedPages[0];
                                Owner.delayedPages.RemoveAt(0);
                            }
                        }
                        // Cleared by any failed send below. Both sends are still attempted after
                        // the first one fails.
                        bool flag2 = true;
                        // Flipped on every page, so the printer that gets its data first
                        // alternates from page to page. It is not reset in this method, so the
                        // starting order depends on its value before the job.
                        Owner.sendFirstPrinterFirst = !Owner.sendFirstPrinterFirst;
                        // The device-path route is taken only when no-driver mode is on and both
                        // printers have a device path. If either path is empty, both pages go
                        // through the named-printer route below.
                        if (CommonClass.UsePrinterNoDriver && !string.IsNullOrEmpty(oneprinterinfo.printerdevpath) && !string.IsNullOrEmpty(secondprinterinfo.printerdevpath))
                        {
                            if (Owner.sendFirstPrinterFirst)
                            {
                                if (!PrinterClass.SendBytestoPrinterNoDriver(oneprinterinfo.printerdevpath, array, false))
                                {
                                    // The message reports the device path and the buffer length in
                                    // bytes. The language prefix only chooses the string-table
                                    // wording around them.
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(284966) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array.Length) : (LocalizedText.StringTable.GetString(284856) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag2 = false;
                                }
                                if (!PrinterClass.SendBytestoPrinterNoDriver(secondprinterinfo.printerdevpath, array2, false))
                                {
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285104) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array2.Length) : (LocalizedText.StringTable.GetString(284994) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array2.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag2 = false;
                                }
                            }
                            else
                            {
                                // Reverse order: second printer first, then the first, with the
                                // same failure handling.
                                if (!PrinterClass.SendBytestoPrinterNoDriver(secondprinterinfo.printerdevpath, array2, false))
                                {
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285104) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array2.Length) : (LocalizedText.StringTable.GetString(284994) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array2.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag2 = false;
                                }
                                if (!PrinterClass.SendBytestoPrinterNoDriver(oneprinterinfo.printerdevpath, array, false))
                                {
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(284966) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array.Length) : (LocalizedText.StringTable.GetString(284856) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag2 = false;
                                }
                            }
                        }
                        else if (Owner.sendFirstPrinterFirst)
                        {
                            // Spooled route: the job name is the form's Text, a separator entry
                            // and printjobnum. printjobnum rises after each successful page, so
                            // both printers' jobs for one page share a number.
                            if (!PrinterClass.SendBytesToPrinter(oneprinterinfo.printername, array, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285250) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array.Length) : (LocalizedText.StringTable.GetString(285132) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag2 = false;
                            }
                            if (!PrinterClass.SendBytesToPrinter(secondprinterinfo.printername, array2, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285402) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array2.Length) : (LocalizedText.StringTable.GetString(285284) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array2.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag2 = false;
                            }
                        }
                        else
                        {
                            // Reverse order for the spooled route, with each failure reported
                            // separately.
                            if (!PrinterClass.SendBytesToPrinter(secondprinterinfo.printername, array2, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285402) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array2.Length) : (LocalizedText.StringTable.GetString(285284) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array2.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag2 = false;
                            }
                            if (!PrinterClass.SendBytesToPrinter(oneprinterinfo.printername, array, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285250) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array.Length) : (LocalizedText.StringTable.GetString(285132) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag2 = false;
                            }
                        }
                        // Success advances printjobnum and resets pagenum. Failure cancels, which
                        // ends the while loop at its next check and makes the flush loop stop at
                        // once.
                        if (flag2)
                        {
                            printjobnum++;
                            pagenum = 0;
                        }
                        else
                        {
                            Owner.cancelprint = true;
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(153664) : LocalizedText.StringTable.GetString(153720), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        }
                    }
                }
                // Flush: after the main loop, delayedPageCount more rounds are sent so the queued
                // second-printer pages come out. In these rounds the first printer gets the text
                // payload, the reverse of the fill-up rounds at the start.
                if (Owner.delayedPageCount > 0)
                {
                    // Each round rebuilds the same text; nothing in it depends on num2.
                    for (int num2 = 0; num2 < Owner.delayedPageCount; num2++)
                    {
                        // Checked at the start of each round, so a failure in one round stops the
                        // next.
                        if (Owner.cancelprint)
                        {
                            break;
                        }
                        float totalwidth2 = Owner.pageLeftEdges + Owner.pageRightEdges + (float)Owner.labelWidth * Owner.labelColumnCount + Owner.labelColumnGap * (float)(Owner.labelColumnCount - 1);
                        float totalhight2 = Owner.labelHeight * (float)Owner.labelRowCount + Owner.labelRowGap * (float)(Owner.labelRowCount - 1);
                        string text2 = "";
                        text2 += LocalizedText.StringTable.GetString(165404);
                        if (oneprinterinfo.printSpeed == 1)
                        {
                            text2 += LocalizedText.StringTable.GetString(165428);
                        }
                        else if (oneprinterinfo.printSpeed == 2)
                        {
                            text2 += LocalizedText.StringTable.GetString(165442);
                        }
                        else if (oneprinterinfo.printSpeed == 3)
                        {
                            text2 += LocalizedText.StringTable.GetString(165456);
                        }
                        else if (oneprinterinfo.printSpeed == 4)
                        {
                            text2 += LocalizedText.StringTable.GetString(165470);
                        }
                        else if (oneprinterinfo.printSpeed == 5)
                        {
                            text2 += LocalizedText.StringTable.GetString(165484);
                        }
                        else if (oneprinterinfo.printSpeed == 6)
                        {
                            text2 += LocalizedText.StringTable.GetString(165498);
                        }
                        else if (oneprinterinfo.printSpeed == 7)
                        {
                            text2 += LocalizedText.StringTable.GetString(165512);
                        }
                        else
                        {
                            text2 += LocalizedText.StringTable.GetString(165526);
                        }
                        text2 = text2 + LocalizedText.StringTable.GetString(7198) + oneprinterinfo.printDarkness + LocalizedText.StringTable.GetString(108408);
                        text2 = text2 + LocalizedText.StringTable.GetString(8838) + (int)(totalwidth2 * (float)oneprinterinfo.printerdpi / 25.4f + 0.5f) + LocalizedText.StringTable.GetString(108408);
                        if (oneprinterinfo.labelhavegap)
                        {
                            text2 = text2 + LocalizedText.StringTable.GetString(7558) + (int)(totalhight2 * (float)oneprinterinfo.printerdpi / 25.4f + 0.5f) + LocalizedText.StringTable.GetString(165540);
                        }
                        else
                        {
                            text2 = text2 + LocalizedText.StringTable.GetString(7558) + (int)(totalhight2 * (float)oneprinterinfo.printerdpi / 25.4f + 0.5f) + LocalizedText.StringTable.GetString(163634);
                        }
                        text2 += LocalizedText.StringTable.GetString(284838);
                        // bytes carries the text payload to the first printer in every round.
                        // array3 starts as a separate copy of the same text and is replaced by a
                        // queued page when one is due.
                        byte[] bytes = Encoding.Default.GetBytes(text2);
                        byte[] array3 = Encoding.Default.GetBytes(text2);
                        // delayedPages is read here but not emptied, so Count and the offset
                        // delayedPageCount - Count stay fixed for the whole loop, and the queued
                        // pages fill the last rounds in order. Example: delayedPageCount 3 with
                        // two pages queued gives offset 1, so round 0 sends text and rounds 1 and
                        // 2 send pages[0] and pages[1]. An empty queue makes every round text
                        // only.
                        if (num2 >= Owner.delayedPageCount - Owner.delayedPages.Count)
                        {
                            array3 = Owner.delayedPages[num2 - (Owner.delayedPageCount - Owner.delayedPages.Count)];
                        }
                        bool flag3 = true;
                        // Keeps alternating from the value the main loop left.
                        Owner.sendFirstPrinterFirst = !Owner.sendFirstPrinterFirst;
                        // Same route choice as in the main loop: device paths only when both are
                        // present.
                        if (CommonClass.UsePrinterNoDriver && !string.IsNullOrEmpty(oneprinterinfo.printerdevpath) && !string.IsNullOrEmpty(secondprinterinfo.printerdevpath))
                        {
                            if (Owner.sendFirstPrinterFirst)
                            {
                                if (!PrinterClass.SendBytestoPrinterNoDriver(oneprinterinfo.printerdevpath, bytes, false))
                                {
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285436) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length) : (LocalizedText.StringTable.GetString(284856) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag3 = false;
                                }
                                if (!PrinterClass.SendBytestoPrinterNoDriver(secondprinterinfo.printerdevpath, array3, false))
                                {
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285466) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array3.Length) : (LocalizedText.StringTable.GetString(284994) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array3.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag3 = false;
                                }
                            }
                            else
                            {
                                if (!PrinterClass.SendBytestoPrinterNoDriver(secondprinterinfo.printerdevpath, array3, false))
                                {
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285466) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array3.Length) : (LocalizedText.StringTable.GetString(284994) + secondprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)array3.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag3 = false;
                                }
                                if (!PrinterClass.SendBytestoPrinterNoDriver(oneprinterinfo.printerdevpath, bytes, false))
                                {
                                    MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285436) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length) : (LocalizedText.StringTable.GetString(284856) + oneprinterinfo.printerdevpath + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                    flag3 = false;
                                }
                            }
                        }
                        else if (Owner.sendFirstPrinterFirst)
                        {
                            // Same job naming; printjobnum continues from where the main loop left
                            // it.
                            if (!PrinterClass.SendBytesToPrinter(oneprinterinfo.printername, bytes, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285496) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length) : (LocalizedText.StringTable.GetString(285132) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag3 = false;
                            }
                            if (!PrinterClass.SendBytesToPrinter(secondprinterinfo.printername, array3, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285532) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array3.Length) : (LocalizedText.StringTable.GetString(285284) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array3.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag3 = false;
                            }
                        }
                        else
                        {
                            if (!PrinterClass.SendBytesToPrinter(secondprinterinfo.printername, array3, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285532) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array3.Length) : (LocalizedText.StringTable.GetString(285284) + secondprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)array3.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag3 = false;
                            }
                            if (!PrinterClass.SendBytesToPrinter(oneprinterinfo.printername, bytes, Owner.Text + LocalizedText.StringTable.GetString(1514) + printjobnum, false))
                            {
                                MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? (LocalizedText.StringTable.GetString(285496) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length) : (LocalizedText.StringTable.GetString(285132) + oneprinterinfo.printername + LocalizedText.StringTable.GetString(39882) + (object)bytes.Length), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                                flag3 = false;
                            }
                        }
                        // Same bookkeeping as the main loop. A failure cancels, and the next round
                        // breaks out.
                        if (flag3)
                        {
                            printjobnum++;
                            pagenum = 0;
                        }
                        else
                        {
                            Owner.cancelprint = true;
                            MessageBox.Show(CommonClass.LannoVelLanguage.StartsWith(LocalizedText.StringTable.GetString(23192)) ? LocalizedText.StringTable.GetString(285568) : LocalizedText.StringTable.GetString(153720), LocalizedText.StringTable.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                        }
                    }
                }
                // After a cancelled job the record index steps back by one, but not below 1. When
                // keepObjectsCache is false, the assignment further down replaces this with the
                // index saved at the start.
                if (Owner.cancelprint && Owner.currentRecordIndex > 1)
                {
                    Owner.currentRecordIndex--;
                }
                // The progress form is closed whether the job finished or was cancelled.
                if (Owner.printDataForm != null && !Owner.printDataForm.IsDisposed)
                {
                    Owner.printDataForm.CloseForm();
                }
                // The second pair of right rotations, matching the pair applied before rendering
                // when PrintInverted is set.
                if (Owner.PrintInverted)
                {
                    Owner.SetPageRotate_right();
                    Owner.SetPageRotate_right();
                }
                // keepObjectsCache decides what the form gets back. Without it, only the record
                // index returns to its starting value. With it, the label objects are replaced and
                // the index is left as the job left it.
                if (!Owner.keepObjectsCache)
                {
                    Owner.currentRecordIndex = num;
                }
                else
                {
                    // Holding syncLock while replacing labelObjects keeps code that takes the same
                    // lock from seeing the list half cleared.
                    lock (syncLock)
                    {
                        Owner.labelObjects.Clear();
                        foreach (LabelObject item in list)
                        {
                            // Fresh clones again, so the working list used during printing is not
                            // shared with the form.
                            Owner.labelObjects.Add(item.Clone());
                        }
                    }
                    // Marks the label as modified and repaints the design panel so the replaced
                    // objects show.
                    Owner.isModified = true;
                    Owner.designPanel.Invalidate();
                }
                // Cleared last, after the restore, so other code that checks isLocked waits until
                // the form's state is settled.
                Owner.isLocked = false;
            }
        }
    }
}
