/*
 * Turns a PCX file into a 24-bit Bitmap: it reads the whole file, checks the manufacturer byte,
 * then picks a decoder from the plane count and bits per pixel (three planes of 8 bits, one plane
 * of 8 bits with a palette, or one plane of 1 bit). All decoders undo the same run-length scheme
 * and share the position field as a read cursor into the file bytes, so each call resumes where
 * the previous one stopped. Other plane and bit combinations return a blank bitmap of the header's
 * size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


namespace PcxImaging
{
    class PcxDecoder
    {
        // PCX file header
        private PcxHeader header;
        // Index to current byte in stream
        private int position;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap Decode(string path)
        {
            if (!File.Exists(path))
                return null;

            byte[] fileBytes = File.ReadAllBytes(path);
            // Pixel data follows the 128-byte header; the cursor must be reset here before any
            // decoder runs, or a second Decode call on the same instance would resume at the old
            // offset.
            position = 128;
            header = new PcxHeader(fileBytes);

            // 0x0A is the PCX manufacturer marker; anything else is rejected as not a PCX file.
            if (header.GetManufacturer() != 0x0A)
                return null;

            PixelFormat bmPixFormat = PixelFormat.Format24bppRgb;
            Bitmap bitmap = new Bitmap(header.GetWidth(), header.GetHeight(), bmPixFormat);

            if ((header.GetPlaneCount() == 0x03) && (header.GetBitsPerPixel() == 0x08))
            {
                BitmapData bmData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bmPixFormat);

                byte[] pixelData = new byte[bmData.Height * bmData.Stride];
                byte[] lineData = new byte[0];

                for (int i = 0; i < bmData.Height; i++)
                {
                    // Each call decodes one full scan line of all three planes and leaves position
                    // at the next line; bytes beyond the bitmap stride are dropped.
                    lineData = DecodeRgbScanLine(fileBytes);
                    for (int j = 0; j < lineData.Length && j < bmData.Stride; j++)
                    {
                        pixelData[i * bmData.Stride + j] = lineData[j];
                    }
                }
                System.Runtime.InteropServices.Marshal.Copy(pixelData, 0, bmData.Scan0, pixelData.Length);

                bitmap.UnlockBits(bmData);
            }
            else if ((header.GetPlaneCount() == 0x01) && (header.GetBitsPerPixel() == 0x08))     //8-bit palette
            {
                bitmap = DecodePaletted(fileBytes);

            }
            else if ((header.GetPlaneCount() == 0x01) && (header.GetBitsPerPixel() == 0x01))
            {
                bitmap = DecodeSinglePlane(fileBytes);
            }
            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap DecodeSinglePlane(byte[] paintSrc)
        {
            byte[] rawdata = new byte[header.GetHeight() * header.GetBytesPerLine()];
            int iLen = paintSrc.Length;

            int scanLine = 0;
            Bitmap bitmap = new Bitmap(header.GetWidth(), header.GetHeight(), PixelFormat.Format24bppRgb);
            int g = 0;
            byte value;

            while (position < iLen && scanLine < rawdata.Length)
            {
                value = paintSrc[position];

                // A byte above 192 is a run: value minus 192 gives the count and the next byte is
                // repeated that many times, so 195 followed by 0x7F writes three 0x7F bytes. Runs
                // are clipped at the end of rawdata.
                if (value > 192)
                {
                    int rev = value - 192;
                    position += 1;
                    if (position >= paintSrc.Length)
                        break;

                    for (int i = 0; i < rev && i + scanLine < rawdata.Length; i++)
                    {
                        int pos = i + scanLine;
                        rawdata[pos] = paintSrc[position];
                    }

                    scanLine += rev;
                    position += 1;
                }
                else
                {
                    int pos = scanLine;
                    rawdata[pos] = value;
                    position += 1;
                    scanLine += 1;
                }
            }
            for (int h = 0; h < bitmap.Height; h++)
            {
                for (int d = 0; d < bitmap.Width; d++)
                {
                    // Pixels are packed eight per byte, most significant bit first; pixel 10 of a
                    // row uses byte 1 of that row and shifts it right by 5. A set bit becomes
                    // white, a clear bit black.
                    byte bits = rawdata[h * header.GetBytesPerLine() + (d >> 3)];
                    int v = ((bits >> (7 - (d & 7))) & 1) * 255;
                    bitmap.SetPixel(d, h, Color.FromArgb(v, v, v));
                    g += 1;
                }
            }

            return bitmap;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap DecodePaletted(byte[] paintSrc)
        {
            byte[] rawdata = new byte[header.GetHeight() * header.GetBytesPerLine()];
            // Decoding stops before the last 769 bytes, which hold the byte preceding the palette
            // and the 768-byte palette itself.
            int iLen = paintSrc.Length - 1 - (3 * 256);

            int scanLine = 0;
            Bitmap bitmap = new Bitmap(header.GetWidth(), header.GetHeight(), PixelFormat.Format24bppRgb);
            int g = 0;
            byte value;

            Palette palette = new Palette(paintSrc);
            Color[] colors = palette.GetColors();

            while (position < iLen && scanLine < rawdata.Length)
            {
                value = paintSrc[position];

                if (value > 192)
                {
                    int rev = value - 192;
                    position += 1;
                    if (position >= paintSrc.Length)
                        break;

                    for (int i = 0; i < rev && i + scanLine < rawdata.Length; i++)
                    {
                        int pos = i + scanLine;
                        rawdata[pos] = paintSrc[position];
                    }

                    scanLine += rev;
                    position += 1;
                }
                else
                {
                    int pos = scanLine;
                    rawdata[pos] = value;
                    position += 1;
                    scanLine += 1;
                }
            }
            for (int h = 0; h < bitmap.Height; h++)
            {
                for (int d = 0; d < bitmap.Width; d++)
                {
                    // Each byte of rawdata is an index into the 256 colours; rows are read at
                    // bytesPerLine intervals, which may exceed the width.
                    bitmap.SetPixel(d, h, colors[rawdata[h * header.GetBytesPerLine() + d]]);
                    g += 1;
                }
            }

            return bitmap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] DecodeRgbScanLine(byte[] source)
        {
            int stride = header.GetBytesPerLine();
            if (stride <= 0)
                return new byte[0];
            byte[] ouput = new byte[stride * 3];
            // Planes arrive as red, green, blue, but a 24bpp Bitmap stores each pixel as blue,
            // green, red, so the first plane goes to byte offset 2 and p counts down to 0.
            int p = 2;
            int PixelCount = 0;
            do
            {
                if (position >= source.Length)
                    break;
                byte value = source[position];
                if (value > 192)
                {
                    int rev = value - 192;
                    position += 1;
                    if (position >= source.Length)
                        break;

                    for (int i = 0; i < rev; i++)
                    {
                        // A run may cross into the next plane. With stride 4, PixelCount 3 and a
                        // run of 3, pixel 3 is written, then rev becomes 2 and pixels 0 and 1 of
                        // the next plane are written, leaving PixelCount at 2.
                        if ((i + PixelCount) >= stride)
                        {
                            rev -= i;
                            i = 0;
                            PixelCount = 0;
                            p -= 1;
                            if (p == -1)
                                break;
                        }
                        int pos = (i + PixelCount) * 3 + p;
                        ouput[pos] = source[position];
                    }

                    PixelCount += rev;
                    position += 1;
                }
                else
                {
                    int pos = PixelCount * 3 + p;
                    ouput[pos] = value;
                    position += 1;
                    PixelCount += 1;
                }

                // When a plane is full the next plane begins; the loop ends once p passes 0.
                if (PixelCount >= stride)
                {
                    PixelCount = 0;
                    p -= 1;
                }
            } while (p != -1);

            return ouput;
        }
    }
}
