// Stands in for the printer maker's native DLL (HanXinEncoder.ZM_2DMAKE_HANXIN, the Han Xin symbol maker), handing the encoding on to zint (zmcode, libzint 2.11).
using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Makes a Han Xin symbol with zint (BARCODE_HANXIN). The answer is the number of modules per side
/// and the modules row by row, one character each: '0' dark, '1' light, as the callers read them.
/// The callers' markers around the data ("{C}{\}", "&lt;L&gt;") are taken off; ecl counts from 0
/// (zint's level 1 to 4); the other arguments are the maker's and are not used. 0 when zint refuses.
/// </summary>
public static partial class HanXinEncoder
{
    /// <summary>zint_symbol of zint 2.11, up to the modules (zint allocates the whole struct).</summary>
    [StructLayout(LayoutKind.Sequential)]
    private unsafe struct ZintSymbol
    {
        public int symbology;
        public float height, scale;
        public int whitespace_width, whitespace_height, border_width, output_options;
        public fixed byte fgcolour[10], bgcolour[10];
        public IntPtr fgcolor, bgcolor;
        public fixed byte outfile[256], primary[128];
        public int option_1, option_2, option_3, show_hrt, fontsize, input_mode, eci;
        public float dot_size, guard_descent;
        public int structapp_index, structapp_count;
        public fixed byte structapp_id[32];
        public int warn_level, debug;
        public fixed byte text[128];
        public int rows, width;
        public fixed byte encoded_data[200 * 144];
    }

    [DllImport("zmcode.dll")]
    private static extern IntPtr ZBarcode_Create();

    [DllImport("zmcode.dll")]
    private static extern int ZBarcode_Encode(IntPtr symbol, byte[] source, int length);

    [DllImport("zmcode.dll")]
    private static extern void ZBarcode_Delete(IntPtr symbol);

    public static unsafe int ZM_2DMAKE_HANXIN(int a1, int a2, int a3, int a4, int a5, int a6, int a7, int ecl, int a9, string data, StringBuilder result)
    {
        result.Length = 0;
        foreach (string mark in new[] { "{C}{\\}", "<L>" })
        {
            if (data.Length >= 2 * mark.Length && data.StartsWith(mark) && data.EndsWith(mark))
            {
                data = data.Substring(mark.Length, data.Length - 2 * mark.Length);
                break;
            }
        }
        IntPtr handle = ZBarcode_Create();
        ZintSymbol* symbol = (ZintSymbol*)handle;
        try
        {
            symbol->symbology = 116;     // BARCODE_HANXIN
            symbol->input_mode = 1;      // UNICODE_MODE: UTF-8 in
            symbol->option_1 = ecl + 1;
            byte[] source = Encoding.UTF8.GetBytes(data);
            if (ZBarcode_Encode(handle, source, source.Length) >= 5)   // ZINT_ERROR and up
                return 0;
            for (int y = 0; y < symbol->rows; y++)
            {
                for (int x = 0; x < symbol->width; x++)
                {
                    result.Append(((symbol->encoded_data[y * 144 + (x >> 3)] >> (x & 7)) & 1) == 1 ? '0' : '1');
                }
            }
            return symbol->width;
        }
        finally
        {
            ZBarcode_Delete(handle);
        }
    }
}
