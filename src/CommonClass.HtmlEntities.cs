/*
 * Rewrites a string by running a fixed list of text substitutions over it, where both the text to
 * find and its replacement are looked up by numeric id through LocalizedText.StringTable. The id
 * pairs live in a static two-column table, and the single public method walks its rows from top to
 * bottom, feeding each substitution's output into the next, so row order decides the final text.
 */
using System.Runtime.CompilerServices;

namespace LannoVel
{
    public partial class CommonClass
    {
        /// <summary>
        /// Each row pairs a lookup id for the text to find (column 0) with one for its replacement
        /// (column 1). Several rows share a replacement id, for example 119820 replaces the texts
        /// for 119806, 120430 and 121436, so different found texts collapse to one output.
        /// </summary>
        private static readonly int[,] HtmlEntityTextIds =
        {
            { 119806, 119820 },
            { 119846, 119860 },
            { 119886, 119900 },
            { 119926, 119940 },
            { 119966, 119980 },
            { 120006, 120020 },
            { 120046, 120060 },
            { 120086, 120100 },
            { 120126, 120140 },
            { 120164, 120178 },
            { 120202, 120216 },
            { 120240, 120254 },
            { 120278, 120292 },
            { 120316, 120330 },
            { 120354, 120368 },
            { 120392, 120406 },
            { 120430, 119820 },
            { 120446, 119860 },
            { 120462, 119900 },
            { 120478, 119940 },
            { 120494, 119980 },
            { 120510, 120020 },
            { 120526, 120060 },
            { 120542, 120100 },
            { 120558, 120140 },
            { 120574, 120178 },
            { 120590, 120216 },
            { 120606, 120254 },
            { 120622, 120292 },
            { 120638, 120330 },
            { 120654, 120368 },
            { 120670, 120406 },
            { 120686, 120702 },
            { 120728, 120744 },
            { 120770, 120786 },
            { 120812, 120828 },
            { 120854, 120870 },
            { 120896, 120912 },
            { 120938, 120954 },
            { 120980, 120996 },
            { 121022, 121038 },
            { 121064, 121080 },
            { 121104, 121120 },
            { 121146, 121162 },
            { 121188, 121204 },
            { 121228, 121244 },
            { 121268, 121284 },
            { 121308, 121324 },
            { 121348, 121364 },
            { 121394, 121410 },
            { 121436, 119820 },
            { 121448, 119860 },
            { 121460, 119900 },
            { 121472, 119940 },
            { 121484, 119980 },
            { 121496, 120020 },
            { 121508, 120060 },
            { 121520, 120100 },
            { 121532, 120140 },
            { 121544, 120178 },
            { 121556, 120216 },
            { 121570, 120254 },
            { 121584, 120292 },
            { 121598, 120330 },
            { 121612, 120368 },
            { 121626, 120406 },
            { 121640, 120702 },
            { 121654, 120744 },
            { 121668, 120786 },
            { 121682, 120828 },
            { 121696, 120870 },
            { 121710, 120912 },
            { 121724, 120954 },
            { 121738, 120996 },
            { 121752, 121038 },
            { 121766, 121080 },
            { 121780, 121120 },
            { 121794, 121162 },
            { 121808, 121204 },
            { 121822, 121244 },
            { 121836, 121284 },
            { 121850, 121324 },
            { 121864, 121364 },
            { 121878, 121410 }
        };

        /// <summary>
        /// html特殊字符处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string htmlToASCIIcontrolcharacters(string source)
        {
            // Strings are immutable, so each Replace yields a new string that takes over this
            // variable; if no row matches, the source comes back unchanged, and a null source
            // fails at the first Replace.
            string result = source;
            // GetLength(0) is the row count, so every pair is applied once, in declaration order.
            for (int i = 0; i < HtmlEntityTextIds.GetLength(0); i++)
            {
                // Both ids are resolved to text on every call here, and a later row also matches
                // text produced by earlier rows.
                result = result.Replace(LocalizedText.StringTable.GetString(HtmlEntityTextIds[i, 0]), LocalizedText.StringTable.GetString(HtmlEntityTextIds[i, 1]));
            }
            return result;
        }
    }
}
