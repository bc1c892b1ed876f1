/*
 * Pictures are turned into design pieces in steps. A picture is first thresholded to black and
 * white. A grid of cells, with 0 for black, is then flood-marked from a start cell and the marked
 * cells are boxed; marks stay in the shared grid, so the box covers every area marked so far.
 * Separately, text is sized to fit a width in millimetres, and a MaxiCode symbol is drawn by the
 * native zint encoder and copied into a managed bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace LannoVel
{
    /// <summary>
    /// The picture helpers of the picture-to-design job (BarcodeScanner.ScanImage, LabelForm.ImageRecognition.cs).
    /// </summary>
    public partial class LabelForm : Form, mainForm.IMergeToolStrip
    {
        /// <summary>
        /// A 24-bit copy of the picture, same size, in black (0) and white (255): a pixel whose
        /// gray level is at most threshold is black.
        /// </summary>
        private Bitmap ResizeGrayBitmap(Bitmap source, int threshold)
        {
            Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb);
            for (int y = 0; y < source.Height; y++)
            {
                for (int x = 0; x < source.Width; x++)
                {
                    Color c = source.GetPixel(x, y);
                    // The weights sum to 128, so the shift keeps the gray level in 0..255.
                    // Example: pure red gives 255*38 = 9690, and 9690 >> 7 = 75, which is black
                    // for any threshold of 75 or more.
                    result.SetPixel(x, y, (c.R * 38 + c.G * 75 + c.B * 15) >> 7 <= threshold ? Color.Black : Color.White);
                }
            }
            return result;
        }

        /// <summary>
        /// Marks (with 1) the black cells (0) joined to the cell at x, y, and raises maxX to the
        /// rightmost column reached.
        /// </summary>
        private void FindMaxBlack(ref int[,] cells, int x, int y, ref int maxX)
        {
            // An explicit stack rather than recursion, so a large black area cannot overflow the
            // call stack.
            Stack<Point> open = new Stack<Point>();
            open.Push(new Point(x, y));
            while (open.Count > 0)
            {
                Point p = open.Pop();
                // Out-of-range points and any cell that is not 0, including ones already marked,
                // are dropped here. Duplicate pushes are therefore harmless, and each cell is
                // marked at most once. If the start cell is not 0, nothing is marked.
                if (p.X < 0 || p.Y < 0 || p.X >= cells.GetLength(0) || p.Y >= cells.GetLength(1) || cells[p.X, p.Y] != 0)
                {
                    continue;
                }
                cells[p.X, p.Y] = 1;
                // maxX only grows, so a larger value passed in by the caller is kept.
                maxX = Math.Max(maxX, p.X);
                open.Push(new Point(p.X + 1, p.Y));
                open.Push(new Point(p.X - 1, p.Y));
                open.Push(new Point(p.X, p.Y + 1));
                open.Push(new Point(p.X, p.Y - 1));
            }
        }

        /// <summary>The bounds of the cells FindMaxBlack marked.</summary>
        private Rectangle GetMaxBlackRect(ref int[,] cells)
        {
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (int x = 0; x < cells.GetLength(0); x++)
            {
                for (int y = 0; y < cells.GetLength(1); y++)
                {
                    // Marks persist across FindMaxBlack calls, so every area marked so far counts
                    // here.
                    if (cells[x, y] == 1)
                    {
                        left = Math.Min(left, x);
                        top = Math.Min(top, y);
                        right = Math.Max(right, x);
                        bottom = Math.Max(bottom, y);
                    }
                }
            }
            // Right and bottom are made exclusive. Example: marks at (2,3) and (4,5) give a 3 by 3
            // rectangle at (2,3). No marks give an empty rectangle at 0,0.
            return right < 0 ? new Rectangle() : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        /// <summary>The largest font size (points, half steps) at which the text fits widthMm.</summary>
        private float GetMaxFontSize(string text, float widthMm, string fontName, int fontStyle)
        {
            float size = 1f;
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Widths are measured in millimetres, matching widthMm.
                graphics.PageUnit = GraphicsUnit.Millimeter;
                while (size < 500f)
                {
                    // Each step tests the next half size, so the returned size is the last one
                    // that fitted. Example: 10.5 fits, 11 is too wide, so 10.5 is returned. Size 1
                    // is returned without being tested, and 500 is the largest possible result.
                    using (Font font = new Font(fontName, size + 0.5f, (FontStyle)fontStyle))
                    {
                        if (graphics.MeasureString(text, font, PointF.Empty, this.textFormat).Width > widthMm)
                        {
                            break;
                        }
                    }
                    size += 0.5f;
                }
            }
            return size;
        }

        /// <summary>A MaxiCode symbol of the text at scale 1, drawn by the zint encoder (mode from errorcorrection).</summary>
        private Bitmap CreateMaxiCodeBitmap(string text, int errorcorrection)
        {
            IntPtr encoder = zmcodeClass.ZBarcode_Create();
            // The encoder's default settings are read, then edited and copied into a separate
            // zeroed block. Encoding runs on that block.
            zmcodeClass.zint_symbol symbol = (zmcodeClass.zint_symbol)Marshal.PtrToStructure(encoder, typeof(zmcodeClass.zint_symbol));
            symbol.symbology = 57;
            symbol.scale = 1;
            symbol.option_1 = errorcorrection;
            IntPtr pSymbol = Marshal.AllocHGlobal(Marshal.SizeOf(symbol));
            Marshal.Copy(new byte[Marshal.SizeOf(symbol)], 0, pSymbol, Marshal.SizeOf(symbol));
            try
            {
                Marshal.StructureToPtr(symbol, pSymbol, false);
                byte[] data = Encoding.UTF8.GetBytes(text);
                if (zmcodeClass.ZBarcode_Encode_and_Buffer(pSymbol, data, 0, 0) != 0)
                {
                    return new Bitmap(1, 1);
                }
                // The struct is read back after encoding to get the bitmap pointer and its size.
                symbol = (zmcodeClass.zint_symbol)Marshal.PtrToStructure(pSymbol, typeof(zmcodeClass.zint_symbol));
                byte[] rgb = new byte[symbol.bitmap_width * symbol.bitmap_height * 3];
                Marshal.Copy(symbol.bitmap, rgb, 0, rgb.Length);
                Bitmap result = new Bitmap(symbol.bitmap_width, symbol.bitmap_height);
                for (int i = 0; i < symbol.bitmap_width * symbol.bitmap_height; i++)
                {
                    // The buffer holds 3 bytes (R, G, B) per pixel, row by row. Example: width 10,
                    // i = 23 gives pixel (3, 2) from bytes 69 to 71.
                    result.SetPixel(i % symbol.bitmap_width, i / symbol.bitmap_width, Color.FromArgb(rgb[i * 3], rgb[i * 3 + 1], rgb[i * 3 + 2]));
                }
                return result;
            }
            finally
            {
                // Runs on the failure return too. It deletes the handle from ZBarcode_Create and
                // frees the copied block.
                zmcodeClass.ZBarcode_Delete(encoder);
                Marshal.FreeHGlobal(pSymbol);
            }
        }
    }

    /// <summary>The wait window shown while a picture is turned into a design.</summary>
    public class ProcessTextOcrForm : Form
    {
        public void CloseForm()
        {
            this.Close();
        }
    }
}
