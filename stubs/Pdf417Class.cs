// Stands in for Pdf417Class (a pdf417lib-style PDF417 encoder the program used), handing the encoding on to ZXing.Net.
using System;

namespace LannoVel
{
    /// <summary>
    /// The PDF417 maker CreatePdf417Bitmap uses (a pdf417lib-style class: set the text and the
    /// options, paintCode, read the packed bit rows), handing the encoding on to ZXing.Net.
    /// Options: 1 fixed rows and columns, 2 fixed columns, 4 fixed rows, 16 use ErrorLevel,
    /// 128 inverted bitmap (set bits are the spaces).
    /// </summary>
    public class Pdf417Class
    {
        private string text = "";
        private int charEncoding;

        public int Options;
        public int CodeRows;
        public int CodeColumns;
        public int ErrorLevel;
        public int BitColumns;
        public sbyte[] OutBits;

        public void setText(string s, int charencoding)
        {
            text = s;
            charEncoding = charencoding;
        }

        public void paintCode()
        {
            ZXing.PDF417.PDF417EncodingOptions options = new ZXing.PDF417.PDF417EncodingOptions();
            options.Margin = 0;
            options.CharacterSet = charEncoding == 1 ? "CP949" : "UTF-8";
            int minCols = 1, maxCols = 30, minRows = 3, maxRows = 90;
            if ((Options & 1) != 0 || (Options & 2) != 0)
            {
                minCols = maxCols = Math.Max(1, Math.Min(30, CodeColumns));
            }
            if ((Options & 1) != 0 || (Options & 4) != 0)
            {
                minRows = maxRows = Math.Max(3, Math.Min(90, CodeRows));
            }
            options.Dimensions = new ZXing.PDF417.Internal.Dimensions(minCols, maxCols, minRows, maxRows);
            if ((Options & 16) != 0)
            {
                options.ErrorCorrection = (ZXing.PDF417.Internal.PDF417ErrorCorrectionLevel)Math.Max(0, Math.Min(8, ErrorLevel));
            }
            ZXing.BarcodeWriterGeneric writer = new ZXing.BarcodeWriterGeneric();
            writer.Format = ZXing.BarcodeFormat.PDF_417;
            writer.Options = options;
            // ZXing draws each module row four pixels high with one pixel per module.
            ZXing.Common.BitMatrix matrix = writer.Encode(text);
            const int rowHeight = 4;
            BitColumns = matrix.Width;
            CodeRows = matrix.Height / rowHeight;
            CodeColumns = (BitColumns - 1) / 17 - 4;
            int bytesPerRow = (BitColumns - 1) / 8 + 1;
            bool inverted = (Options & 128) != 0;
            OutBits = new sbyte[CodeRows * bytesPerRow];
            for (int row = 0; row < CodeRows; row++)
            {
                for (int col = 0; col < BitColumns; col++)
                {
                    if (matrix[col, row * rowHeight] != inverted)
                    {
                        OutBits[row * bytesPerRow + col / 8] |= (sbyte)(1 << (7 - col % 8));
                    }
                }
            }
        }
    }
}
