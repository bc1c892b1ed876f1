// Stands in for DataMatrix.net (DmtxImageEncoder), handing the encoding on to ZXing.Net's Data Matrix writer.
using System;
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;

namespace DataMatrix.net
{
    public enum DmtxSymbolSize
    {
        DmtxSymbolRectAuto = -3,
        DmtxSymbolSquareAuto = -2,
        DmtxSymbolShapeAuto = -1,
        DmtxSymbol10x10 = 0,
        DmtxSymbol12x12,
        DmtxSymbol14x14,
        DmtxSymbol16x16,
        DmtxSymbol18x18,
        DmtxSymbol20x20,
        DmtxSymbol22x22,
        DmtxSymbol24x24,
        DmtxSymbol26x26,
        DmtxSymbol32x32,
        DmtxSymbol36x36,
        DmtxSymbol40x40,
        DmtxSymbol44x44,
        DmtxSymbol48x48,
        DmtxSymbol52x52,
        DmtxSymbol64x64,
        DmtxSymbol72x72,
        DmtxSymbol80x80,
        DmtxSymbol88x88,
        DmtxSymbol96x96,
        DmtxSymbol104x104,
        DmtxSymbol120x120,
        DmtxSymbol132x132,
        DmtxSymbol144x144,
        DmtxSymbol8x18,
        DmtxSymbol8x32,
        DmtxSymbol12x26,
        DmtxSymbol12x36,
        DmtxSymbol16x36,
        DmtxSymbol16x48
    }

    public class DmtxImageEncoderOptions
    {
        public DmtxSymbolSize SizeIdx = DmtxSymbolSize.DmtxSymbolSquareAuto;
        public int MarginSize = 10;
        public int ModuleSize = 5;
        public Color ForeColor = Color.Black;
        public Color BackColor = Color.White;
    }

    public class DmtxImageEncoder
    {
        /// <summary>Draws the symbol, ModuleSize pixels a module and MarginSize pixels of quiet zone.
        /// Throws when the data does not fit the chosen size.</summary>
        public Bitmap EncodeImage(string val, DmtxImageEncoderOptions options)
        {
            DatamatrixEncodingOptions zo = new DatamatrixEncodingOptions();
            zo.Margin = 0;
            if (options.SizeIdx == DmtxSymbolSize.DmtxSymbolSquareAuto)
            {
                zo.SymbolShape = SymbolShapeHint.FORCE_SQUARE;
            }
            else if (options.SizeIdx == DmtxSymbolSize.DmtxSymbolRectAuto)
            {
                zo.SymbolShape = SymbolShapeHint.FORCE_RECTANGLE;
            }
            else if (options.SizeIdx != DmtxSymbolSize.DmtxSymbolShapeAuto)
            {
                // The name holds rows x columns, e.g. DmtxSymbol8x18.
                string[] rc = options.SizeIdx.ToString().Substring("DmtxSymbol".Length).Split('x');
                Dimension d = new Dimension(int.Parse(rc[1]), int.Parse(rc[0]));
                zo.MinSize = d;
                zo.MaxSize = d;
                zo.SymbolShape = d.Width == d.Height ? SymbolShapeHint.FORCE_SQUARE : SymbolShapeHint.FORCE_RECTANGLE;
            }
            // The encodation is left to ZXing's Data Matrix writer, which picks it itself, whereas
            // DataMatrix.net's options carry a Scheme field, ASCII by default, that this stub does
            // not have.
            BitMatrix m = new DataMatrixWriter().encode(val, BarcodeFormat.DATA_MATRIX, 0, 0, zo.Hints);
            int module = Math.Max(1, options.ModuleSize);
            int margin = Math.Max(0, options.MarginSize);
            Bitmap bmp = new Bitmap(m.Width * module + 2 * margin, m.Height * module + 2 * margin);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush fore = new SolidBrush(options.ForeColor))
            {
                g.Clear(options.BackColor);
                for (int y = 0; y < m.Height; y++)
                {
                    for (int x = 0; x < m.Width; x++)
                    {
                        if (m[x, y])
                            g.FillRectangle(fore, margin + x * module, margin + y * module, module, module);
                    }
                }
            }
            return bmp;
        }
    }
}
