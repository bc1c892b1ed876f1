/*
 * Turns a grid of labels (labelRowCount rows by labelColumnCount columns per sheet) into printer
 * byte streams, by one of two paths. BuildCommandBytes keeps writing sheets, each a settings
 * header, the label commands from BuildLabelStream and a trailer, until the label count is
 * reached. RenderLabelsAsPcx and RenderLabelsWithRandomId instead draw one sheet through
 * RenderLabelSheet, convert it to a 1-bit PCX image and send it as a stored image wrapped in
 * id-based commands, plus any text commands the renderer returned. Each image call covers one
 * sheet and reports through hasMore whether another call is needed. The fields currentprintnum and
 * printCount end the text path, and LastLabelId carries a cached image id from one
 * RenderLabelsAsPcx call to the next.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Threading;            //使用线程类必须引进的命名空间
using StringTable;

namespace LannoVel
{
    public partial class LabelForm : System.Windows.Forms.Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// Appends BuildLabelCommands output for each grid cell of one sheet and returns it as one
        /// array; hasMore is true only if the last cell visited left currentprintnum below
        /// printCount. With zero rows or columns no commands are added and hasMore is false.
        /// </summary>
        private byte[] BuildLabelStream(List<LabelObject> labels, out bool hasMore, Encoding encoding)
        {
            List<byte> commands = new List<byte>();
            bool more = false;
            // Order 0 fills row by row; any other value fills column by column. For a 2 by 2 grid,
            // order 0 visits (column 0, row 0), (1, 0), (0, 1), (1, 1), and otherwise (0, 0), (0,
            // 1), (1, 0), (1, 1).
            if (pageLabelOrder == 0)
            {
                for (int row = 0; row < labelRowCount; row++)
                {
                    for (int column = 0; column < labelColumnCount; column++)
                    {
                        commands.AddRange(BuildLabelCommands(labels, column, row, encoding));
                        // The check runs after the cell's commands are added, so the cell that
                        // brings currentprintnum up to printCount is still included before both
                        // loops stop.
                        if (currentprintnum < printCount)
                        {
                            more = true;
                        }
                        else
                        {
                            more = false;
                            break;
                        }
                    }
                    // The inner break only leaves the inner loop, so the flag is checked again
                    // here to stop the outer loop as well.
                    if (!more)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Same stop rule as the row-first branch, with the loops nested the other way
                // round.
                for (int column = 0; column < labelColumnCount; column++)
                {
                    for (int row = 0; row < labelRowCount; row++)
                    {
                        commands.AddRange(BuildLabelCommands(labels, column, row, encoding));
                        if (currentprintnum < printCount)
                        {
                            more = true;
                        }
                        else
                        {
                            more = false;
                            break;
                        }
                    }
                    if (!more)
                    {
                        break;
                    }
                }
            }
            hasMore = more;
            return commands.ToArray();
        }

        /// <summary>
        /// Builds the whole text-command job in one buffer with the caller's encoding. It repeats
        /// header, sheet body and trailer while BuildLabelStream reports more labels, so one call
        /// may cover several sheets. It returns null for pageDirection 2.
        /// </summary>
        private byte[] BuildCommandBytes(List<LabelObject> labels, PrinterInfo printer, Encoding encoding)
        {
            // Direction 2 is rejected on this path and only a message box is shown. The image
            // methods below handle it by rotating the bitmap.
            if (printer.pageDirection == 2)
            {
                // The message language is chosen by the prefix of LannoVelLanguage. Any language
                // matching neither prefix gets the third text.
                if (CommonClass.LannoVelLanguage.StartsWith(StringLookup.GetString(23192)))
                {
                    MessageBox.Show(StringLookup.GetString(165146), StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                else if (CommonClass.LannoVelLanguage.StartsWith(StringLookup.GetString(38406)))
                {
                    MessageBox.Show(StringLookup.GetString(165190), StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                else
                {
                    MessageBox.Show(StringLookup.GetString(165234), StringLookup.GetString(39750), MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
                }
                // Null here means no job at all, distinct from an empty array.
                return null;
            }
            List<byte> commands = new List<byte>();
            // Starting at true makes the loop body run at least once. After that,
            // BuildLabelStream's out value decides whether another sheet follows.
            bool hasMore = true;
            // Adds pageLeftEdges and pageRightEdges to the columns and to the count-1 gaps between
            // them. Example: two 50 mm columns, 3 mm gap and 1 mm at each edge give 105 mm.
            float pageWidth = ((this.pageLeftEdges + this.pageRightEdges) + (this.labelWidth * this.labelColumnCount)) + (this.labelColumnGap * (this.labelColumnCount - 1));
            // Height has no edge margins, only rows and the gaps between them. Example: one 30 mm
            // row gives 30 mm, since the gap term is multiplied by zero.
            float pageHeight = (this.labelHeight * this.labelRowCount) + (this.labelRowGap * (this.labelRowCount - 1));
            int printSpeed = printer.printSpeed;
            int printDarkness = printer.printDarkness;
            bool labelhavegap = printer.labelhavegap;
            while (hasMore)
            {
                string header = "";
                header = header + StringLookup.GetString(165404);
                // Speeds 1 to 8 each add their own text. Any other value adds nothing, so the
                // header then carries no speed setting.
                if (printSpeed == 1)
                {
                    header = header + StringLookup.GetString(165428);
                }
                else if (printSpeed == 2)
                {
                    header = header + StringLookup.GetString(165442);
                }
                else if (printSpeed == 3)
                {
                    header = header + StringLookup.GetString(165456);
                }
                else if (printSpeed == 4)
                {
                    header = header + StringLookup.GetString(165470);
                }
                else if (printSpeed == 5)
                {
                    header = header + StringLookup.GetString(165484);
                }
                else if (printSpeed == 6)
                {
                    header = header + StringLookup.GetString(165498);
                }
                else if (printSpeed == 7)
                {
                    header = header + StringLookup.GetString(165512);
                }
                else if (printSpeed == 8)
                {
                    header = header + StringLookup.GetString(165526);
                }
                // Darkness is written as the raw integer from the printer settings, between two
                // looked-up texts.
                header = header + StringLookup.GetString(7198) + printDarkness.ToString() + StringLookup.GetString(108408);
                // Millimetres become printer dots as mm * dpi / 25.4, and adding 0.5 before the
                // int cast rounds to the nearest dot. Example: 105 mm at 203 dpi is 839.17 + 0.5,
                // which is 839 dots.
                header = header + StringLookup.GetString(8838) + ((int) (((pageWidth * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(108408);
                // Both branches write the same height in dots. Only the closing text differs,
                // chosen by whether the media has gaps between labels.
                header = labelhavegap ? (header + StringLookup.GetString(7558) + ((int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(165540)) : (header + StringLookup.GetString(7558) + ((int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(163634));
                header = header + StringLookup.GetString(165554);
                // Only this text path writes a print-direction setting. The image paths instead
                // turn the bitmap itself (rotate180, pageDirection).
                if (this.PrintInverted)
                {
                    header = header + StringLookup.GetString(165564);
                }
                else
                {
                    header = header + StringLookup.GetString(165576);
                }
                // The header is encoded on each pass, so every sheet in the buffer carries its own
                // full settings block.
                commands.AddRange(encoding.GetBytes(header));
                // hasMore is overwritten here and controls the while loop. It ends the job once
                // currentprintnum reaches printCount inside this sheet.
                commands.AddRange(this.BuildLabelStream(labels, out hasMore, encoding));
                // The trailer closes each sheet, so the number of trailers equals the number of
                // sheets.
                commands.AddRange(encoding.GetBytes(StringLookup.GetString(165588)));
            }
            return commands.ToArray();
        }

        /// <summary>
        /// Renders one sheet as an image and sends it through the printer's image store. When every
        /// variable on every label has type 0 and SkipLabelCache is off, the image id is kept in
        /// LastLabelId between calls so later sheets can reuse it.
        /// </summary>
        private byte[] RenderLabelsAsPcx(List<LabelObject> labels, PrinterInfo printer, out bool hasMore, bool renderFlag, bool rotate180)
        {
            float pageWidth = ((this.pageLeftEdges + this.pageRightEdges) + (this.labelWidth * this.labelColumnCount)) + (this.labelColumnGap * (this.labelColumnCount - 1));
            float pageHeight = (this.labelHeight * this.labelRowCount) + (this.labelRowGap * (this.labelRowCount - 1));
            List<byte> commands = new List<byte>();
            int printSpeed = printer.printSpeed;
            int printDarkness = printer.printDarkness;
            bool labelhavegap = printer.labelhavegap;
            string drawCommands = "";
            // The bitmap size is the page size in dots, with the same rounding as the header, so
            // the image and the declared page match one for one.
            Bitmap image = new Bitmap((int) (((pageWidth * printer.printerdpi) / 25.4f) + 0.5f), (int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f), PixelFormat.Format32bppArgb);
            // Setting the bitmap's DPI to the printer's makes Graphics drawing in physical units
            // land at the right dot positions.
            image.SetResolution(printer.printerdpi, printer.printerdpi);
            Graphics graphics = Graphics.FromImage(image);
            // The bool result tells whether labels remain after this sheet. The text output is
            // appended after the image is placed.
            hasMore = this.RenderLabelSheet(graphics, labels, printer, out drawCommands, renderFlag);
            graphics.Dispose();
            // This particular text output aborts the job with no more labels and no bytes.
            if (string.Compare(drawCommands, StringLookup.GetString(165604)) == 0)
            {
                hasMore = false;
                return null;
            }
            // The image is turned 90 degrees and width and height are swapped, so the size header
            // below describes the rotated page.
            if (printer.pageDirection == 2)
            {
                image = this.RotateImage(image, 90);
                float swap = pageWidth;
                pageWidth = pageHeight;
                pageHeight = swap;
            }
            // The 180-degree turn runs after the 90-degree one, so both can apply together.
            if (rotate180)
            {
                image = this.RotateImage(image, 180);
            }
            // The mirror is applied last, to the already rotated image.
            if (this.MirrorImage)
            {
                image = this.FlipImageHorizontally(image);
            }
            // The 32-bit ARGB sheet is reduced to 1 bit per pixel before PCX encoding.
            Bitmap bmp = CommonClass.ConvertBMPTo1bpp(image, 0, false);
            // buffer holds the complete PCX file bytes. Its length is sent in the upload command
            // ahead of the raw data.
            byte[] buffer = new BMPtoPCX { BmpImage = bmp }.GetPcxByte();
            string header = "";
            header = header + StringLookup.GetString(165404);
            if (printSpeed == 1)
            {
                header = header + StringLookup.GetString(165428);
            }
            else if (printSpeed == 2)
            {
                header = header + StringLookup.GetString(165442);
            }
            else if (printSpeed == 3)
            {
                header = header + StringLookup.GetString(165456);
            }
            else if (printSpeed == 4)
            {
                header = header + StringLookup.GetString(165470);
            }
            else if (printSpeed == 5)
            {
                header = header + StringLookup.GetString(165484);
            }
            else if (printSpeed == 6)
            {
                header = header + StringLookup.GetString(165498);
            }
            else if (printSpeed == 7)
            {
                header = header + StringLookup.GetString(165512);
            }
            else if (printSpeed == 8)
            {
                header = header + StringLookup.GetString(165526);
            }
            header = header + StringLookup.GetString(7198) + printDarkness.ToString() + StringLookup.GetString(108408);
            header = header + StringLookup.GetString(8838) + ((int) (((pageWidth * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(108408);
            header = labelhavegap ? (header + StringLookup.GetString(7558) + ((int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(165540)) : (header + StringLookup.GetString(7558) + ((int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(163634));
            header = header + StringLookup.GetString(165554);
            // This header uses CommonClass.softwareencoding, not a passed-in encoding, and has no
            // direction setting.
            commands.AddRange(CommonClass.softwareencoding.GetBytes(header));
            // allFixed stays true for an empty label list or for labels with no variables. The
            // scan stops at the first variable whose type is not 0.
            bool allFixed = true;
            string imageId;
            foreach (LabelObject label in labels)
            {
                for (int i = 0; i < label.Variables.Count; i++)
                {
                    if (label.Variables[i].type != 0)
                    {
                        allFixed = false;
                        break;
                    }
                }
                if (!allFixed)
                {
                    break;
                }
            }
            // A cached image is reused only while labels remain and an id is already stored. The
            // last sheet uploads it again under the fixed id and deletes it after printing.
            imageId = this.LastLabelId;
            // Trace with every variable fixed and caching on: the first sheet (hasMore true,
            // LastLabelId empty) uploads under the fixed id and stores it. The middle sheets only
            // send the print command for that id. The last sheet (hasMore false) uploads again and
            // then gets the trailing command and a cleared LastLabelId below.
            if (allFixed && !this.SkipLabelCache)
            {
                // Before each upload the command built from 165644 is sent for the same id, then
                // the upload with the PCX byte count, the raw bytes, a terminator, and the 165664
                // command for that id.
                if (!hasMore || string.IsNullOrEmpty(imageId))
                {
                    imageId = StringLookup.GetString(165624);
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165644) + imageId + StringLookup.GetString(162422)));
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165654) + imageId + StringLookup.GetString(5718) + buffer.Length.ToString() + StringLookup.GetString(108408)));
                    commands.AddRange(buffer);
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(108408)));
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165664) + imageId + StringLookup.GetString(162422)));
                    // This stored id is what lets the next call take the else branch and skip
                    // sending the image again.
                    this.LastLabelId = imageId;
                }
                else
                {
                    // The reuse branch sends no image data, only the 165664 command with the
                    // cached id.
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165664) + imageId + StringLookup.GetString(162422)));
                }
            }
            else
            {
                // With any non-fixed variable or caching off, a fresh id is made from a prefix and
                // Next(1000, 9999), which gives 1000 to 9998. Seeding from a new Guid's hash gives
                // each Random its own seed.
                imageId = StringLookup.GetString(165682) + new Random(Guid.NewGuid().GetHashCode()).Next(1000, 9999).ToString();
                commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165644) + imageId + StringLookup.GetString(162422)));
                commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165654) + imageId + StringLookup.GetString(5718) + buffer.Length.ToString() + StringLookup.GetString(108408)));
                commands.AddRange(buffer);
                commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(108408)));
                commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165664) + imageId + StringLookup.GetString(162422)));
            }
            // Text commands from RenderLabelSheet go after the image command, so they are placed
            // after the image in the stream.
            if (!string.IsNullOrEmpty(drawCommands))
            {
                commands.AddRange(CommonClass.softwareencoding.GetBytes(drawCommands));
            }
            // With cutter or peeler on, PeelOnly wins over CutOnly, and if neither is set the same
            // trailer as the plain case is used.
            if (this.UseCutter || this.UsePeeler)
            {
                if (this.PeelOnly)
                {
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165692)));
                }
                else if (this.CutOnly)
                {
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165710)));
                }
                else
                {
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165588)));
                }
            }
            else
            {
                commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165588)));
            }
            // Mirrors the branch above: every image that is not reused by a later sheet of this job
            // is followed by the 165644 command, and a deleted image is no longer cached, so the
            // next sheet (a further copy of the job) uploads it again.
            if (!allFixed || this.SkipLabelCache || !hasMore)
            {
                commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165644) + imageId + StringLookup.GetString(162422)));
                this.LastLabelId = "";
            }
            // Both bitmaps are released once the bytes are built. Only the final image from the
            // last rotation or flip step is disposed here.
            bmp.Dispose();
            image.Dispose();
            return commands.ToArray();
        }

        /// <summary>
        /// Same steps as RenderLabelsAsPcx, except it always uploads under a new random id. It
        /// never reads or writes LastLabelId or SkipLabelCache, so each sheet carries its full
        /// image.
        /// </summary>
        private byte[] RenderLabelsWithRandomId(List<LabelObject> labels, PrinterInfo printer, out bool hasMore, bool renderFlag, bool rotate180)
        {
            float pageWidth = ((this.pageLeftEdges + this.pageRightEdges) + (this.labelWidth * this.labelColumnCount)) + (this.labelColumnGap * (this.labelColumnCount - 1));
            float pageHeight = (this.labelHeight * this.labelRowCount) + (this.labelRowGap * (this.labelRowCount - 1));
            List<byte> commands = new List<byte>();
            int printSpeed = printer.printSpeed;
            int printDarkness = printer.printDarkness;
            bool labelhavegap = printer.labelhavegap;
            string drawCommands = "";
            Bitmap image = new Bitmap((int) (((pageWidth * printer.printerdpi) / 25.4f) + 0.5f), (int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f), PixelFormat.Format32bppArgb);
            image.SetResolution(printer.printerdpi, printer.printerdpi);
            Graphics graphics = Graphics.FromImage(image);
            hasMore = this.RenderLabelSheet(graphics, labels, printer, out drawCommands, renderFlag);
            graphics.Dispose();
            if (string.Compare(drawCommands, StringLookup.GetString(165604)) == 0)
            {
                hasMore = false;
                return null;
            }
            if (printer.pageDirection == 2)
            {
                image = this.RotateImage(image, 90);
                float swap = pageWidth;
                pageWidth = pageHeight;
                pageHeight = swap;
            }
            if (rotate180)
            {
                image = this.RotateImage(image, 180);
            }
            if (this.MirrorImage)
            {
                image = this.FlipImageHorizontally(image);
            }
            Bitmap bmp = CommonClass.ConvertBMPTo1bpp(image, 0, false);
            byte[] buffer = new BMPtoPCX { BmpImage = bmp }.GetPcxByte();
            string header = "";
            header = header + StringLookup.GetString(165404);
            if (printSpeed == 1)
            {
                header = header + StringLookup.GetString(165428);
            }
            else if (printSpeed == 2)
            {
                header = header + StringLookup.GetString(165442);
            }
            else if (printSpeed == 3)
            {
                header = header + StringLookup.GetString(165456);
            }
            else if (printSpeed == 4)
            {
                header = header + StringLookup.GetString(165470);
            }
            else if (printSpeed == 5)
            {
                header = header + StringLookup.GetString(165484);
            }
            else if (printSpeed == 6)
            {
                header = header + StringLookup.GetString(165498);
            }
            else if (printSpeed == 7)
            {
                header = header + StringLookup.GetString(165512);
            }
            else if (printSpeed == 8)
            {
                header = header + StringLookup.GetString(165526);
            }
            header = header + StringLookup.GetString(7198) + printDarkness.ToString() + StringLookup.GetString(108408);
            header = header + StringLookup.GetString(8838) + ((int) (((pageWidth * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(108408);
            header = labelhavegap ? (header + StringLookup.GetString(7558) + ((int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(165540)) : (header + StringLookup.GetString(7558) + ((int) (((pageHeight * printer.printerdpi) / 25.4f) + 0.5f)).ToString() + StringLookup.GetString(163634));
            header = header + StringLookup.GetString(165554);
            commands.AddRange(CommonClass.softwareencoding.GetBytes(header));
            // Same id rule as the uncached branch above: prefix plus a number from 1000 to 9998
            // from a Guid-seeded Random.
            string imageId = StringLookup.GetString(165682) + new Random(Guid.NewGuid().GetHashCode()).Next(1000, 9999).ToString();
            commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165644) + imageId + StringLookup.GetString(162422)));
            commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165654) + imageId + StringLookup.GetString(5718) + buffer.Length.ToString() + StringLookup.GetString(108408)));
            commands.AddRange(buffer);
            commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(108408)));
            commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165664) + imageId + StringLookup.GetString(162422)));
            if (!string.IsNullOrEmpty(drawCommands))
            {
                commands.AddRange(CommonClass.softwareencoding.GetBytes(drawCommands));
            }
            if (this.UseCutter || this.UsePeeler)
            {
                if (this.PeelOnly)
                {
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165692)));
                }
                else if (this.CutOnly)
                {
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165710)));
                }
                else
                {
                    commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165588)));
                }
            }
            else
            {
                commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165588)));
            }
            // This is sent for every sheet after the trailer, so no id from this method is ever
            // reused by a later call.
            commands.AddRange(CommonClass.softwareencoding.GetBytes(StringLookup.GetString(165644) + imageId + StringLookup.GetString(162422)));
            bmp.Dispose();
            image.Dispose();
            return commands.ToArray();
        }
    }
}
