// Stands in for the printer maker's native DLL (HanXinEncoder ZM_HF_* network HF tag reads, LabelForm.PrinterStatus.cs).
using System.Text;

/// <summary>
/// The HF read-id calls over the network: the encoder type is kept; no HF reader is reached
/// here, so a read answers "no printer" with an empty buffer and the caller clears its data.
/// </summary>
public static partial class HanXinEncoder
{
    private static int hfType;

    public static int ZM_HF_SetType(int encoderType)
    {
        hfType = encoderType;
        return 0;
    }

    public static int ZM_HF_GetTagInfo_Net(string printerHost, int printerPort, string localIp, int localPort, StringBuilder buffer, int timeoutMs)
    {
        buffer.Length = 0;
        return NoPrinter;
    }
}
