using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace LannoVel
{
    /// <summary>
    /// Encodes a 1-bit bitmap as a PCX image (version 5, one plane, run-length coded), the form
    /// the printer's image upload command takes (LabelForm.SheetStream.cs, LabelForm.ContextMenu.cs).
    /// </summary>
    public class BMPtoPCX
    {
        public Bitmap BmpImage;

        public byte[] GetPcxByte()
        {
            int width = this.BmpImage.Width;
            int height = this.BmpImage.Height;
            // PCX rows hold an even number of bytes.
            int bytesPerLine = ((width + 7) / 8 + 1) / 2 * 2;
            List<byte> pcx = new List<byte>();
            byte[] header = new byte[128];
            header[0] = 0x0A;   // manufacturer
            header[1] = 5;      // version
            header[2] = 1;      // run-length coding
            header[3] = 1;      // bits per pixel
            PutWord(header, 8, width - 1);
            PutWord(header, 10, height - 1);
            PutWord(header, 12, (int)this.BmpImage.HorizontalResolution);
            PutWord(header, 14, (int)this.BmpImage.VerticalResolution);
            // The 16-colour palette: entries 0 and 1 are the bitmap's two colours.
            Color[] entries = this.BmpImage.Palette.Entries;
            for (int i = 0; i < 2 && i < entries.Length; i++)
            {
                header[16 + i * 3] = entries[i].R;
                header[17 + i * 3] = entries[i].G;
                header[18 + i * 3] = entries[i].B;
            }
            header[65] = 1;     // planes
            PutWord(header, 66, bytesPerLine);
            PutWord(header, 68, 1);
            pcx.AddRange(header);

            BitmapData data = this.BmpImage.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            byte[] row = new byte[Math.Max(data.Stride, bytesPerLine)];
            for (int y = 0; y < height; y++)
            {
                Array.Clear(row, 0, row.Length);
                Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, data.Stride);
                // Runs of up to 63 equal bytes; a single byte of 0xC0 or more needs a count too.
                int x = 0;
                while (x < bytesPerLine)
                {
                    int run = 1;
                    while (x + run < bytesPerLine && run < 63 && row[x + run] == row[x])
                    {
                        run++;
                    }
                    if (run > 1 || row[x] >= 0xC0)
                    {
                        pcx.Add((byte)(0xC0 | run));
                    }
                    pcx.Add(row[x]);
                    x += run;
                }
            }
            this.BmpImage.UnlockBits(data);
            return pcx.ToArray();
        }

        private static void PutWord(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value & 0xFF);
            buffer[offset + 1] = (byte)((value >> 8) & 0xFF);
        }
    }
}
