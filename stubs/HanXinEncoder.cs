// Stands in for the printer maker's native DLL (HanXinEncoder ZM_* USB RFID queries).
using System.Text;

/// <summary>
/// The RFID state queries the maker's DLL makes over a USB printer picked by its serial number.
/// No such device is reached here, so each call answers "no printer" (a non-zero code) and
/// leaves the buffer empty; the callers then take their own error paths.
/// </summary>
public static partial class HanXinEncoder
{
    /// <summary>Code returned when no USB printer has the given serial number.</summary>
    public const int NoPrinter = -1;

    public static int ZM_GetUHFRfidStateMul(int portType, string usbSerial, int which, StringBuilder buffer, int timeoutMs)
    {
        buffer.Length = 0;
        return NoPrinter;
    }

    public static int ZM_Get_DectAD_SN(int portType, int which, StringBuilder buffer, int timeoutMs, string usbSerial)
    {
        buffer.Length = 0;
        return NoPrinter;
    }

    public static int ZM_Get_UHF_RSSI_SN(int portType, int which, StringBuilder buffer, int timeoutMs, string usbSerial)
    {
        buffer.Length = 0;
        return NoPrinter;
    }

    public static int ZM_Get_DectInlay_SN(int portType, int which, StringBuilder buffer, int timeoutMs, string usbSerial)
    {
        buffer.Length = 0;
        return NoPrinter;
    }
}
