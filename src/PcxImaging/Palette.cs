/*
 * Holds a 256-entry colour table as 768 raw bytes, either left zeroed or taken from the last 768
 * bytes of a file or buffer, and turns each three-byte entry into a Color with red, green and blue
 * read in that order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace PcxImaging
{
    class Palette
    {
        //palette holds 256 RGB entries of 8 bits per channel
        private byte[] paletteData;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Palette()
        {
            paletteData = new byte[(768)];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Palette(string path)
        {
            paletteData = new byte[(768)];
            byte[] fileBytes = File.ReadAllBytes(path);
            // The table is read from the end of the input, so input shorter than 768 bytes gives a
            // negative source offset and Array.Copy throws.
            Array.Copy(fileBytes, fileBytes.Length - 768, paletteData, 0, 768);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Palette(byte[] data)
        {
            paletteData = new byte[768];
            Array.Copy(data, data.Length - 768, paletteData, 0, 768);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] PaletteBytes()
        {
            // 256 entries with 3 colors each = 768 bytes
            return paletteData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color[] GetColors()
        {
            int bytesPerEntry = 3;

            Color[] colors = new Color[256];
            Color color;


            for (int i = 0; i < 256; i++)
            {
                // Entry i starts at byte 3*i, so entry 2 uses bytes 6, 7 and 8; FromArgb with
                // three arguments leaves alpha fully opaque.
                color = Color.FromArgb((int)paletteData[i * bytesPerEntry],
                    (int)paletteData[(i * bytesPerEntry) + 1], (int)paletteData[(i * bytesPerEntry) + 2]);

                colors.SetValue(color, i);
            }
            return colors;
        }
    }
}
