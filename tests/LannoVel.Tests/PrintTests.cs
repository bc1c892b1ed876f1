/*
 * Tests drive a label window through preview, printing and command building. FilledBox and Label
 * build a one-object window and set the static CommonClass print settings. LabelHelpers reaches
 * the window's private fields by name. Preview hooks the document's PrintPage and EndPrint events
 * and runs a WinForms timer that closes the modal preview dialog once printing has ended. Tests
 * that need a printer return early when LabelHelpers.Printer() gives null or no "PDF" queue is
 * installed. Each test clears isModified before closing its window in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using LannoVel;
using Xunit;

namespace LannoVel.Tests
{
    /// <summary>Printing a label: preview, the printer driver (CUPS), the raw network path, and the counters.</summary>
    public class PrintTests
    {
        /// <summary>
        /// A filled black rectangle from (10, 10) to (30, 20), in the millimetres the page test
        /// measures at 96 dpi, with no group membership.
        /// </summary>
        internal static LabelObject FilledBox()
        {
            LabelObject box = new LabelObject();
            box.id = 1;
            box.ObjectName = "Rectangle-1";
            box.enable = true;
            box.groupidlist = new List<int>();
            box.startXposition = 10f;
            box.startYposition = 10f;
            box.endXposition = 30f;
            box.endYposition = 20f;
            box.lineWidth = 0.5f;
            box.lineColor = Color.Black;
            box.fillRectangle = true;
            return box;
        }

        /// <summary>A label window with one object, printing count labels of copies copies each.</summary>
        internal static LabelForm Label(LabelObject o, int count, int copies)
        {
            // The print path chosen depends on these program-wide settings; other tests may change them.
            CommonClass.CMDpreview = false;
            CommonClass.UsePrinterNoDriver = false;
            CommonClass.printSleepSeconds = 0;
            LabelForm form = LabelHelpers.NewLabel();
            LabelHelpers.Objects(form).Add(o);
            LabelHelpers.Set(form, "printCount", count);
            LabelHelpers.Set(form, "copyCount", copies);
            return form;
        }

        /// <summary>
        /// The window's printDocument field, read by name, so tests can hook its events and swap
        /// its print controller.
        /// </summary>
        private static PrintDocument Document(LabelForm form)
        {
            return (PrintDocument)LabelHelpers.Get(form, "printDocument");
        }

        /// <summary>Opens the preview as the menu does and closes it once its pages are made; the page count (0 if it shows no page).</summary>
        private static int Preview(LabelForm form)
        {
            // pages counts every PrintPage raised during the preview, and done turns true on
            // EndPrint. The result is also 0 when no white pixel is found, so counted pages only
            // count if the dialog really showed one; for example, three labels give three
            // PrintPage events and a return of 3.
            int pages = 0;
            bool done = false, shown = false;
            PrintPageEventHandler count = (s, e) => pages++;
            PrintEventHandler end = (s, e) => done = true;
            Document(form).PrintPage += count;
            Document(form).EndPrint += end;
            DateTime until = DateTime.Now.AddSeconds(30);
            // A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
            // PreviewLabel blocks in the modal dialog. It waits every 200 ms until EndPrint has
            // fired or 30 seconds have passed.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                if (!done && DateTime.Now < until) return;
                // A snapshot of the open forms, so closing a dialog does not change the collection
                // being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f is PrintPreviewDialog)
                    {
                        // A shown page is white on the control's grey.
                        Control view = f.Controls.OfType<PrintPreviewControl>().First();
                        using (Bitmap shot = new Bitmap(view.Width, view.Height))
                        {
                            view.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                            // Every fourth pixel in both directions is sampled, and sampling stops
                            // at the first pure white one.
                            for (int y = 0; y < shot.Height && !shown; y += 4)
                                for (int x = 0; x < shot.Width && !shown; x += 4)
                                    shown = shot.GetPixel(x, y).ToArgb() == Color.White.ToArgb();
                        }
                        f.Close();
                    }
            };
            closer.Start();
            form.PreviewLabel();
            closer.Stop();
            closer.Dispose();
            // The handlers are taken off so a second Preview of the same window does not count its
            // pages twice.
            Document(form).PrintPage -= count;
            Document(form).EndPrint -= end;
            return shown ? pages : 0;
        }

        [Fact]
        public void Preview_shows_one_page_per_label_and_gives_the_objects_back()
        {
            if (LabelHelpers.Printer() == null) return;
            LabelObject text = LabelHelpers.TextObject(LabelHelpers.Variable(1, "N001", 0));
            LabelForm form = Label(text, 3, 1);
            try
            {
                // Three labels of one copy each make three pages.
                Assert.Equal(3, Preview(form));
                // A second preview of the same window makes its pages again.
                Assert.Equal(3, Preview(form));
                // The variable still holds its text after the preview, so the preview leaves the
                // objects' data in place.
                Assert.Equal("N001", LabelHelpers.Objects(form)[0].Variables[0].data);
            }
            finally
            {
                LabelHelpers.Set(form, "isModified", false);
                form.Close();
            }
        }

        [Fact]
        public void A_page_draws_the_label_objects_at_their_place()
        {
            if (LabelHelpers.Printer() == null) return;
            LabelForm form = Label(FilledBox(), 1, 1);
            try
            {
                PrintDocument document = Document(form);
                // 60 x 40 mm, as PreviewLabel sizes the paper.
                document.DefaultPageSettings.PaperSize = new PaperSize("label", 236, 157);
                // The preview controller draws each page to an image instead of a printer, so the
                // test can read pixels.
                PreviewPrintController preview = new PreviewPrintController();
                document.PrintController = preview;
                document.Print();
                PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
                Assert.Single(pages);
                Bitmap page = (Bitmap)pages[0].Image;
                // The box spans 10-30 mm across and 10-20 mm down; the page is at 96 dpi.
                Assert.Equal(0, page.GetPixel(75, 56).R);
                Assert.Equal(255, page.GetPixel(150, 56).R);
                Assert.Equal(255, page.GetPixel(75, 100).R);
            }
            finally
            {
                LabelHelpers.Set(form, "isModified", false);
                form.Close();
            }
        }

        [Fact]
        public void Printing_after_a_preview_to_the_cups_pdf_queue_ends_in_a_pdf_page_with_the_barcode_and_its_digits()
        {
            // ~/PDF is where the CUPS PDF queue writes its files; the files already there are
            // noted so the new one can be told apart.
            if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains("PDF")) return;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            List<string> before = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").ToList() : new List<string>();
            LabelForm form = LabelFormDesignTests.NewWindow();
            try
            {
                form.LabelObjectModel = 11;
                // The dialog opened by the press gets the value ABC123 and is accepted with
                // OKButton.
                LabelFormDesignTests.WithDialog<BarcodePropertyForm>(d => BarcodePropertyFormTests.Ctl<TextBox>(d, "valueTextBox").Text = "ABC123", "OKButton",
                    () => LabelFormDesignTests.Down(form, LabelFormDesignTests.At(form, 5, 16)));
                CommonClass.CMDpreview = false;
                CommonClass.UsePrinterNoDriver = false;
                LabelHelpers.Set(form, "printCount", 1);
                LabelHelpers.Set(form, "copyCount", 1);
                Assert.True(LabelHelpers.ChoosePrinter(form, "PDF"));
                // The chosen queue must report 300 dpi, the resolution the rendering checks below
                // use.
                Assert.Equal(300, form.ThisPrinterInfo.printerdpi);
                Preview(form);
                form.PrintLabel(true, true);
                DateTime until = DateTime.Now.AddSeconds(30);
                string pdf = null;
                // Polls every 200 ms for up to 30 seconds for a PDF that was not in the folder
                // before printing.
                while (DateTime.Now < until && (pdf = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").Except(before).FirstOrDefault() : null) == null)
                {
                    System.Threading.Thread.Sleep(200);
                }
                Assert.NotNull(pdf);
                // Printing must leave the window unlocked.
                Assert.False((bool)LabelHelpers.Get(form, "isLocked"));
                // The page rendered at 300 dpi: 60 x 40 mm, the bars read, and the digits stand under them.
                string png = LabelHelpers.TempFile(".png");
                System.Threading.Thread.Sleep(500);
                // Ghostscript renders the PDF as a greyscale PNG at 300 dpi.
                System.Diagnostics.Process.Start("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pnggray -r300 -sOutputFile=" + png + " " + pdf).WaitForExit();
                using (Bitmap page = new Bitmap(png))
                {
                    // At 300 dpi, 60 mm is about 708.7 px and 40 mm about 472.4 px, so the ranges
                    // allow a few pixels either way.
                    Assert.InRange(page.Width, 700, 712);
                    Assert.InRange(page.Height, 465, 476);
                    ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
                    ZXing.Result result = reader.Decode(page);
                    Assert.Equal("ABC123", result.Text);
                    // Below the rows that repeat the bars, the digits ink about their font's cap height at 300 dpi.
                    int left = (int)result.ResultPoints[0].X, right = (int)result.ResultPoints[1].X, bottom = (int)result.ResultPoints[0].Y;
                    // ink counts dark pixels (red below 128) across the bar span in row y.
                    Func<int, int> ink = y => Enumerable.Range(left, right - left).Count(x => page.GetPixel(x, y).R < 128);
                    // bottom moves down while a row inks exactly as many pixels as the read row,
                    // so it stops at the first row where the bars end or the digits begin.
                    int bars = ink(bottom);
                    while (ink(bottom) == bars) bottom++;
                    // The font size in points becomes pixels at 300 dpi; for example, 10 pt gives
                    // 41.7 px. The digits must then ink between 25 and 35 of the next 60 rows.
                    float em = LabelHelpers.Objects(form)[0].fontsize * 300 / 72f;
                    Assert.InRange(Enumerable.Range(bottom, 60).Count(y => ink(y) > 0), em * 0.6f, em * 0.85f);
                }
            }
            finally
            {
                LabelHelpers.Set(form, "isModified", false);
                form.Close();
            }
        }

        [Fact]
        public void Serials_advance_once_per_copy_group_and_dates_are_filled()
        {
            if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains("PDF")) return;
            // The serial's number field steps by one, and the digit width and the "-7" tail stay
            // as they are.
            LabelObject text = LabelHelpers.TextObject(LabelHelpers.Variable(1, "A0099-7", 0));
            CommonClass.Variable serial = text.Variables[0];
            serial.serialstep = 1;
            text.Variables[0] = serial;
            CommonClass.Variable date = LabelHelpers.Variable(2, "", 0);
            date.id = 2;
            // The assertion below expects the date variable to hold tomorrow's date as yyyy-MM-dd.
            date.datetimetype = 3;
            date.datetimeoffset = 1;
            text.Variables.Add(date);
            LabelForm form = Label(text, 3, 2);
            try
            {
                LabelHelpers.Set(form, "keepObjectsCache", true);
                form.ThisPrinterInfo.printername = "PDF";
                List<string> serials = new List<string>();
                // Records the serial as it stands after each page's PrintPage event; three labels
                // of two copies give six pages.
                Document(form).PrintPage += (s, e) => serials.Add(LabelHelpers.Objects(form)[0].Variables[0].data);
                int printed = CommonClass.printednum_Label;
                form.PrintLabel(true, false);
                // After the first page the serial moves up once, then once after every second
                // page, from 0099 to 0102.
                Assert.Equal(new[] { "A0099-7", "A0100-7", "A0100-7", "A0101-7", "A0101-7", "A0102-7" }, serials);
                Assert.Equal(DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), LabelHelpers.Objects(form)[0].Variables[1].data);
                // The program-wide label counter grows by 3 × 2 = 6 pages.
                Assert.Equal(printed + 6, CommonClass.printednum_Label);
            }
            finally
            {
                LabelHelpers.Set(form, "isModified", false);
                form.Close();
            }
        }

        [Fact]
        public void Rfid_data_through_the_driver_is_written_as_whole_encoded_bytes()
        {
            LabelObject rfid = LabelHelpers.TextObject(LabelHelpers.Variable(0, "", 0));
            rfid.ObjectName = "RFID-1";
            rfid.datachild_IDs = "1";
            LabelForm form = Label(rfid, 1, 1);
            // Sets the RFID data type, text encoding and value, then calls the private
            // BuildLabelCommands by its exact parameter types so one overload is chosen, drawing
            // on a throwaway 10 × 10 bitmap.
            Func<int, int, string, string> commands = (datatype, encoding, value) =>
            {
                rfid.RFIDDatatype = datatype;
                rfid.RFIDTextencoding = encoding;
                CommonClass.Variable v = rfid.Variables[0];
                v.data = value;
                rfid.Variables[0] = v;
                using (Bitmap page = new Bitmap(10, 10))
                using (Graphics g = Graphics.FromImage(page))
                {
                    return (string)typeof(LabelForm).GetMethod("BuildLabelCommands", BindingFlags.Instance | BindingFlags.NonPublic, null,
                        new[] { typeof(List<LabelObject>), typeof(int), typeof(int), typeof(Graphics), typeof(PrinterInfo), typeof(bool) }, null)
                        .Invoke(form, new object[] { LabelHelpers.Objects(form), 0, 0, g, form.ThisPrinterInfo, false });
                }
            };
            try
            {
                // A tab is one byte, 09 (the data padded to whole words).
                Assert.Contains(",41094200\r\n", commands(0, 0, "A\tB"));
                // NDEF with a prefix: "中" is 3 bytes in UTF-8, so the record holds 8 + 3 bytes and
                // the TLV 3 more.
                Assert.Contains("030ED10103" + "3733364437353730" + "E4B8AD" + "FE", commands(4, 1, "中"));
                // GB block data without text writes its header and trailer.
                Assert.Contains("0193FFFE", commands(5, 0, ""));
            }
            finally
            {
                LabelHelpers.Set(form, "isModified", false);
                form.Close();
            }
        }

        [Fact]
        public void The_right_click_menu_follows_the_selection()
        {
            LabelForm form = Label(FilledBox(), 1, 1);
            try
            {
                // The menu handler is called directly with a null sender and a fresh
                // CancelEventArgs, so it only reads the selection.
                MethodInfo opening = typeof(LabelForm).GetMethod("OnContextMenuOpening", BindingFlags.Instance | BindingFlags.NonPublic);
                opening.Invoke(form, new object[] { null, new System.ComponentModel.CancelEventArgs() });
                // With nothing selected, Copy is off while Delete stays on.
                Assert.False(((ToolStripMenuItem)LabelHelpers.Get(form, "CopyButtonMenu")).Enabled);
                Assert.True(((ToolStripMenuItem)LabelHelpers.Get(form, "DeleteButtonMenu")).Enabled);
                ((List<LabelObject>)LabelHelpers.Get(form, "selectedObjects")).Add(LabelHelpers.Objects(form)[0]);
                opening.Invoke(form, new object[] { null, new System.ComponentModel.CancelEventArgs() });
                // One selected object turns on Copy and saving the image to the printer, but not
                // Group.
                Assert.True(((ToolStripMenuItem)LabelHelpers.Get(form, "CopyButtonMenu")).Enabled);
                Assert.True(((ToolStripMenuItem)LabelHelpers.Get(form, "SaveImageToPrinterButtonMenu")).Enabled);
                Assert.False(((ToolStripMenuItem)LabelHelpers.Get(form, "GroupButtonMenu")).Enabled);
                // A clone is added to the objects and the selection, so two objects are selected
                // and Group turns on.
                LabelObject second = LabelHelpers.Objects(form)[0].Clone();
                LabelHelpers.Objects(form).Add(second);
                ((List<LabelObject>)LabelHelpers.Get(form, "selectedObjects")).Add(second);
                opening.Invoke(form, new object[] { null, new System.ComponentModel.CancelEventArgs() });
                Assert.True(((ToolStripMenuItem)LabelHelpers.Get(form, "GroupButtonMenu")).Enabled);
            }
            finally
            {
                LabelHelpers.Set(form, "isModified", false);
                form.Close();
            }
        }
    }
}
