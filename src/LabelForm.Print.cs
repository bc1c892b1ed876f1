using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace LannoVel
{
    /// <summary>
    /// The print entry (menu, toolbar and the /p command line), the page drawing shared by the
    /// printer driver and the preview, and the sheet render the raw printer paths use.
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Prints the label: printCount labels, copyCount copies of each. checkStatus asks the
        /// printer for its state first; showProgress shows the progress window while the job runs.
        /// Labels go out as raw printer data when the printer is used without a driver, is a
        /// network printer (its port carries the network-port marker), is a serial printer, the label holds RFID objects or a
        /// pause between labels is set; through a second printer when objects name one; otherwise
        /// through the printer driver (PrintDocument).
        /// </summary>
        public void PrintLabel(bool checkStatus, bool showProgress)
        {
            if (this.isLocked)
            {
                return;
            }
            // The /v switch of the command line asks for the preview instead of the print.
            if (CommonClass.CMDpreview)
            {
                PreviewLabel();
                return;
            }
            // A network printer is reached at the address in its port; a USB printer without a
            // driver through its device path.
            this.CutOnly = this.printerInfo.printerport.IndexOf(LocalizedText.StringTable.GetString(117516)) != -1;
            this.hostName = this.CutOnly ? this.printerInfo.printerport.Replace(LocalizedText.StringTable.GetString(117516), "").Trim() : "";
            this.PeelOnly = CommonClass.UsePrinterNoDriver && !this.CutOnly;
            this.isDirectPrint = this.CutOnly;
            if (checkStatus && !CheckPrinterStatus())
            {
                return;
            }
            this.currentprintnum = 0;
            this.currentCopyIndex = 0;
            this.cancelprint = false;
            // The printer image cache lives for one job: its last sheet deletes the image.
            this.LastLabelId = "";
            if (showProgress)
            {
                this.printDataForm = new PrintDataForm();
                this.printDataForm.Text = this.Text;
                this.printDataForm.Show();
            }
            PrinterInfo secondPrinter = FindSecondPrinter();
            if (secondPrinter != null)
            {
                PrintJobState job = new PrintJobState();
                job.oneprinterinfo = this.printerInfo;
                job.secondprinterinfo = secondPrinter;
                job.printjobnum = 1;
                job.Owner = this;
                job.RunPrintJob();
            }
            else if (CommonClass.UsePrinterNoDriver || this.drawnObjectCount > 0 || CommonClass.printSleepSeconds > 0 || this.printerInfo.printerport.IndexOf(LanguageStringClass.SerialPort) != -1 || this.isDirectPrint)
            {
                LabelPrintState batch = new LabelPrintState();
                batch.thisLabelObjectList = new List<LabelObject>();
                foreach (LabelObject labelObject in this.labelObjects)
                {
                    batch.thisLabelObjectList.Add(labelObject.Clone());
                }
                batch.curDatabaseRecordIndex = this.currentRecordIndex;
                batch.Owner = this;
                batch.PrintLabels();
            }
            else
            {
                PrintWithDriver();
            }
        }

        /// <summary>
        /// The printer a label object names (Specifiedprintername), as the second printer of a
        /// two-printer job; null when no object names one.
        /// </summary>
        private PrinterInfo FindSecondPrinter()
        {
            foreach (LabelObject labelObject in this.labelObjects)
            {
                if (string.IsNullOrEmpty(labelObject.Specifiedprintername))
                {
                    continue;
                }
                PrinterInfo second = new PrinterInfo();
                second.printername = labelObject.Specifiedprintername;
                second.printerport = labelObject.Specifiedprinterport.Replace("USB", "").Replace("COM", "");
                second.printerdpi = this.printerInfo.printerdpi;
                second.printSpeed = this.printerInfo.printSpeed;
                second.printDarkness = this.printerInfo.printDarkness;
                second.labelhavegap = this.printerInfo.labelhavegap;
                second.pageDirection = this.printerInfo.pageDirection;
                second.isSecondPrinter = true;
                foreach (CommonClass.PrinterUSBINFO usbPrinter in CommonClass.GetUSBPrinters())
                {
                    if (usbPrinter.printername == second.printername)
                    {
                        second.printerdevpath = usbPrinter.printerdevpath;
                    }
                }
                return second;
            }
            return null;
        }

        /// <summary>
        /// Prints through the printer driver: printDocument draws each sheet in document_PrintPage.
        /// The objects and the record index come back afterwards unless keepObjectsCache is set.
        /// </summary>
        private void PrintWithDriver()
        {
            this.isLocked = true;
            List<LabelObject> snapshot = new List<LabelObject>();
            foreach (LabelObject labelObject in this.labelObjects)
            {
                snapshot.Add(labelObject.Clone());
            }
            int recordIndex = this.currentRecordIndex;
            this.printDocument.DocumentName = this.Text;
            if (this.PrintInverted)
            {
                SetPageRotate_right();
                SetPageRotate_right();
            }
            // Under Mono a preview leaves its controller on the document; printing must not go
            // to it.
            if (this.printDocument.PrintController.IsPreview)
            {
                this.printDocument.PrintController = new StandardPrintController();
            }
            try
            {
                this.printDocument.PrinterSettings.PrinterName = this.printerInfo.printername;
                // The paper is the whole sheet, in hundredths of an inch.
                float paperWidth = this.SheetSize.Width;
                float paperHeight = this.SheetSize.Height;
                this.printDocument.DefaultPageSettings.Landscape = this.printerInfo.pageDirection == 2;
                this.printDocument.DefaultPageSettings.PaperSize = this.printerInfo.pageDirection == 2
                    ? new PaperSize("lsUserdefinePapersize", (int)(100 * paperHeight / 25.4f + 0.5), (int)(100 * paperWidth / 25.4f + 0.5))
                    : new PaperSize("lsUserdefinePapersize", (int)(100 * paperWidth / 25.4f + 0.5), (int)(100 * paperHeight / 25.4f + 0.5));
                // The page is drawn at the printer's resolution, in which the label render counts
                // its dots.
                this.printDocument.DefaultPageSettings.PrinterResolution = new PrinterResolution { Kind = PrinterResolutionKind.Custom, X = this.printerInfo.printerdpi, Y = this.printerInfo.printerdpi };
                this.printDocument.Print();
            }
            catch (Exception ex)
            {
                this.cancelprint = true;
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            if (this.printDataForm != null && !this.printDataForm.IsDisposed)
            {
                this.printDataForm.CloseForm();
            }
            if (this.PrintInverted)
            {
                SetPageRotate_right();
                SetPageRotate_right();
            }
            if (!this.keepObjectsCache)
            {
                lock (syncLock)
                {
                    this.labelObjects.Clear();
                    this.labelObjects.AddRange(snapshot);
                }
                this.currentRecordIndex = recordIndex;
            }
            else
            {
                this.isModified = true;
                this.designPanel?.Invalidate();
            }
            this.isLocked = false;
        }

        /// <summary>What CreateFont multiplies its size by while RenderLabelSheet draws a sheet.</summary>
        private float fontDpiScale = 1f;

        /// <summary>The whole sheet in millimetres: the label cells with their gaps, and the page edges across.</summary>
        private SizeF SheetSize
        {
            get
            {
                return new SizeF(this.pageLeftEdges + this.pageRightEdges + this.labelWidth * this.labelColumnCount + this.labelColumnGap * (this.labelColumnCount - 1),
                    this.labelHeight * this.labelRowCount + this.labelRowGap * (this.labelRowCount - 1));
            }
        }

        /// <summary>
        /// Draws one sheet of labels on the printer's (or the preview's) page and asks for another
        /// page while labels remain.
        /// </summary>
        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (this.printDataForm != null && !this.printDataForm.IsDisposed)
            {
                this.printDataForm.ShowPrintNum((this.currentprintnum + 1).ToString() + " / " + this.printCount.ToString());
            }
            // The label render works in device pixels of the page's resolution.
            e.Graphics.PageUnit = GraphicsUnit.Pixel;
            string drawCommands;
            if (Type.GetType("Mono.Runtime") == null || ((PrintDocument)sender).PrintController.IsPreview)
            {
                e.HasMorePages = RenderLabelSheet(e.Graphics, this.labelObjects, this.printerInfo, out drawCommands, true) && !this.cancelprint;
                return;
            }
            // Mono's printer graphics place text drawn in pixels at one point a pixel, so there the sheet
            // is drawn as for printer commands, into a picture at the printer's resolution put on the page.
            using (Bitmap sheet = new Bitmap((int)(this.SheetSize.Width * this.printerInfo.printerdpi / 25.4f + 0.5f), (int)(this.SheetSize.Height * this.printerInfo.printerdpi / 25.4f + 0.5f)))
            {
                sheet.SetResolution(this.printerInfo.printerdpi, this.printerInfo.printerdpi);
                using (Graphics graphics = Graphics.FromImage(sheet))
                {
                    e.HasMorePages = RenderLabelSheet(graphics, this.labelObjects, this.printerInfo, out drawCommands, true) && !this.cancelprint;
                }
                e.Graphics.DrawImage(sheet, 0, 0, sheet.Width, sheet.Height);
            }
        }

        /// <summary>
        /// Draws one sheet: every label cell in the page's label order (row by row, or column by
        /// column with pageLabelOrder 1) until currentprintnum reaches printCount. Returns whether
        /// labels remain; commands collects the RFID and direct command text of the cells.
        /// </summary>
        private bool RenderLabelSheet(Graphics graphics, List<LabelObject> labels, PrinterInfo printer, out string commands, bool allowprintednumchange)
        {
            graphics.Clear(Color.White);
            // libgdiplus sizes fonts at 96 dpi on any surface, GDI+ at the surface's resolution.
            this.fontDpiScale = Type.GetType("Mono.Runtime") == null ? 1f : graphics.DpiY / 96f;
            StringBuilder text = new StringBuilder();
            bool more = false;
            int outerCount = this.pageLabelOrder == 0 ? this.labelRowCount : this.labelColumnCount;
            int innerCount = this.pageLabelOrder == 0 ? this.labelColumnCount : this.labelRowCount;
            try
            {
                for (int outer = 0; outer < outerCount; outer++)
                {
                    for (int inner = 0; inner < innerCount; inner++)
                    {
                        int column = this.pageLabelOrder == 0 ? inner : outer;
                        int row = this.pageLabelOrder == 0 ? outer : inner;
                        text.Append(BuildLabelCommands(labels, column, row, graphics, printer, allowprintednumchange));
                        more = this.currentprintnum < this.printCount && !this.cancelprint;
                        if (!more)
                        {
                            break;
                        }
                    }
                    if (!more)
                    {
                        break;
                    }
                }
            }
            finally
            {
                this.fontDpiScale = 1f;
            }
            commands = text.ToString();
            return more;
        }

        /// <summary>Ends the label cell's clip, so what is drawn next is not confined to the cell.</summary>
        private void DrawCheckRegion(Graphics graphics, List<LabelObject> labels)
        {
            graphics.ResetClip();
        }

        /// <summary>Rotates a bitmap clockwise by 90, 180 or 270 degrees, in place.</summary>
        private Bitmap RotateImage(Bitmap image, int angle)
        {
            if (angle == 90)
            {
                image.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            else if (angle == 180)
            {
                image.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            else if (angle == 270)
            {
                image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            return image;
        }

        /// <summary>The hex digits of a text in the named character set ("ascii", "utf-8", "gb2312").</summary>
        private string StringToHexString(string value, string charset)
        {
            return GetHexString(value, Encoding.GetEncoding(charset));
        }

        /// <summary>A database record has filled a variable: mainForm's record buttons apply.</summary>
        private void SetbarcodeVariablevalue()
        {
            SetDatabasetoolStripButton(true);
        }
    }
}
