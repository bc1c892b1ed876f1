/*
 * Holds a fixed 128-byte header and reads its fields at fixed byte offsets. A header starts empty,
 * or as a copy of the first 128 bytes of an array or a file. Each getter reads from that private
 * copy. 16-bit fields are decoded by BitConverter in the machine's byte order. Width and height
 * come from the inclusive bounds.
 */
using System;
using System.IO;

namespace PcxImaging
{
    internal class PcxHeader
    {
        private byte[] _buffer;

        public PcxHeader()
        {
            _buffer = new byte[128];
        }

        public PcxHeader(byte[] src)
        {
            _buffer = new byte[128];
            // Throws if src has fewer than 128 bytes. Only a copy is kept, so later changes to src
            // do not reach this header.
            Array.Copy(src, _buffer, 128);
        }
        
        public PcxHeader(string srcFile)
        {
            _buffer = new byte[128];
            // The whole file is read into memory, but only its first 128 bytes are kept. A shorter
            // file makes Array.Copy throw.
            Array.Copy(File.ReadAllBytes(srcFile), _buffer, 128);
        }

        public byte GetManufacturer()
        {
            return _buffer[0];
        }

        public byte GetVersion()
        {
            return _buffer[1];
        }

        public byte Encoding
        {
            get
            {
                return _buffer[2];
            }
        }

        public byte GetBitsPerPixel()
        {
            return _buffer[3];
        }

        public ushort GetXMin()
        {
            return BitConverter.ToUInt16(_buffer, 4);
        }

        public ushort GetYMin()
        {
            return BitConverter.ToUInt16(_buffer, 6);
        }

        public ushort GetXMax()
        {
            return BitConverter.ToUInt16(_buffer, 8);
        }

        public ushort GetYMax()
        {
            return BitConverter.ToUInt16(_buffer, 10);
        }

        public ushort GetHorizontalDpi()
        {
            return BitConverter.ToUInt16(_buffer, 12);
        }

        public ushort GetVerticalDpi()
        {
            return BitConverter.ToUInt16(_buffer, 14);
        }

        public byte[] GetColorMap()
        {
            // A new array is returned on each call, so callers cannot change the stored header
            // through it.
            byte[] patrns = new byte[48];
            Array.Copy(_buffer, 16, patrns, 0, 48);
            return patrns;
        }

        public byte GetReserved()
        {
            return _buffer[64];
        }

        public byte GetPlaneCount()
        {
            return _buffer[65];
        }

        public ushort GetBytesPerLine()
        {
            return BitConverter.ToUInt16(_buffer, 66);
        }

        public ushort GetPaletteInfo()
        {
            return BitConverter.ToUInt16(_buffer, 68);
        }

        public byte[] GetFiller()
        {
            byte[] spare = new byte[58];
            Array.Copy(_buffer, 70, spare, 0, 58);
            return spare;
        }

        public int GetWidth()
        {
            // Bounds are inclusive, so XMin 0 and XMax 639 give 640. The ushort values widen to
            // int, so an XMax below XMin gives zero or a negative number instead of wrapping.
            return (GetXMax() - GetXMin() + 1);
        }

        public int GetHeight()
        {
            return (GetYMax() - GetYMin() + 1);
        }
    }
}
