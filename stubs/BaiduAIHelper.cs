// Stands in for the Baidu AI text recognition service (a cloud HTTP service with the maker's key, not reachable here).
using System.Drawing;

namespace LannoVel
{
    /// <summary>A sign-in service that can't be reached: it recognises no text lines.</summary>
    public static class BaiduAIHelper
    {
        public static string Ocr(Image image)
        {
            return "{\"words_result_num\":0,\"words_result\":[]}";
        }
    }
}
