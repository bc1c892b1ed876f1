// Stands in for the printer maker's native DLL (HanXinEncoder.ZM_2DMAKE_HANXIN, the Han Xin symbol maker).
using System.Text;

/// <summary>
/// Making a Han Xin symbol needs the maker's DLL, which is not here: the call answers 0 modules
/// with an empty result, and the callers take their own "no symbol" paths (nothing is drawn).
/// </summary>
public static partial class HanXinEncoder
{
    public static int ZM_2DMAKE_HANXIN(int a1, int a2, int a3, int a4, int a5, int a6, int a7, int ecl, int a9, string data, StringBuilder result)
    {
        result.Length = 0;
        return 0;
    }
}
