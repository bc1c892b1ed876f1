// Stands in for the maker's build of BarcodeLib (Barcode.Encode2String), handing the linear codes on to ZXing.Net's writers.
using System;
using System.Text;
using ZXing.OneD;

namespace BarcodeLib
{
    /// <summary>
    /// Encode2String picks an encoder for the TYPE, puts the data with any check digit or character
    /// it computes into RawData, and builds a module array. It gets that array from ZXing.Net's
    /// one-dimensional writers or from its own pattern tables for 2 of 5, UPC supplements, PostNet
    /// and Code 11. Ratio widens the wide elements of ITF, Interleaved 2 of 5 and Code 39 when
    /// Widthratio is above 2. The array is then written out as EncodedValue, one '1' or '0' per
    /// module. In this stub, types without a case here throw NotSupportedException, and
    /// IncludeLabel is stored but never read.
    /// </summary>
    public enum TYPE
    {
        UNSPECIFIED, UPCA, UPCE, UPC_SUPPLEMENTAL_2DIGIT, UPC_SUPPLEMENTAL_5DIGIT, EAN13, EAN8, Interleaved2of5, Standard2of5,
        Industrial2of5, CODE39, CODE39Extended, Codabar, PostNet, BOOKLAND, ISBN, JAN13, MSI_Mod10, MSI_2Mod10, MSI_Mod11,
        MSI_Mod11_Mod10, Modified_Plessey, CODE11, USD8, UCC12, UCC13, LOGMARS, CODE128, CODE128A, CODE128B, CODE128C, ITF14,
        CODE93, TELEPEN, FIM, PHARMACODE, EAN128, EAN128A, EAN128B, EAN128C
    }

    public class Barcode
    {
        /// <summary>Wide-to-narrow ratio of the two-width codes (Code 39, 2 of 5, ITF); 0 keeps 2.</summary>
        public int Widthratio { get; set; }

        /// <summary>Code 39 / LOGMARS: append the modulo 43 check character.</summary>
        public bool NeedCheckSum { get; set; }

        public bool IncludeLabel { get; set; }

        /// <summary>One character per module: '1' bar, '0' space (PostNet: '1' tall bar, '0' short bar).</summary>
        public string EncodedValue { get; private set; } = "";

        /// <summary>The data as encoded, check digits included.</summary>
        public string RawData { get; private set; } = "";

        public string Encode2String(TYPE type, string data)
        {
            RawData = data;
            bool[] modules;
            switch (type)
            {
                case TYPE.UPCA:
                case TYPE.UCC12:
                    RawData = WithCheckDigit(data, 12);
                    modules = new EAN13Writer().encode("0" + RawData);
                    break;
                case TYPE.UPCE:
                    RawData = data.Length == 7 ? data + UpcECheck(data) : data;
                    modules = new UPCEWriter().encode(RawData);
                    break;
                case TYPE.EAN13:
                case TYPE.JAN13:
                case TYPE.UCC13:
                    RawData = WithCheckDigit(data, 13);
                    modules = new EAN13Writer().encode(RawData);
                    break;
                case TYPE.BOOKLAND:
                case TYPE.ISBN:
                    string isbn = data.Replace("-", "");
                    if (isbn.Length == 10) isbn = isbn.Substring(0, 9);
                    if (!isbn.StartsWith("978") && !isbn.StartsWith("979")) isbn = "978" + isbn;
                    RawData = WithCheckDigit(isbn, 13);
                    modules = new EAN13Writer().encode(RawData);
                    break;
                case TYPE.EAN8:
                    RawData = WithCheckDigit(data, 8);
                    modules = new EAN8Writer().encode(RawData);
                    break;
                case TYPE.UPC_SUPPLEMENTAL_2DIGIT:
                case TYPE.UPC_SUPPLEMENTAL_5DIGIT:
                    modules = UpcSupplement(data, type == TYPE.UPC_SUPPLEMENTAL_2DIGIT ? 2 : 5);
                    break;
                case TYPE.Interleaved2of5:
                    modules = Ratio(new ITFWriter().encode(data.Length % 2 == 1 ? "0" + data : data));
                    RawData = data.Length % 2 == 1 ? "0" + data : data;
                    break;
                case TYPE.ITF14:
                    RawData = WithCheckDigit(data, 14);
                    modules = Ratio(new ITFWriter().encode(RawData));
                    break;
                case TYPE.Standard2of5:
                case TYPE.Industrial2of5:
                    modules = Industrial2of5(data);
                    break;
                case TYPE.CODE39:
                case TYPE.CODE39Extended:
                case TYPE.LOGMARS:
                    string c39 = type == TYPE.CODE39Extended ? data : data.ToUpperInvariant();
                    if (NeedCheckSum) c39 += Code39Check(c39);
                    RawData = c39;
                    modules = Ratio(new Code39Writer().encode(c39));
                    break;
                case TYPE.CODE93:
                    modules = new Code93Writer().encode(data.ToUpperInvariant());
                    break;
                case TYPE.Codabar:
                    modules = new CodaBarWriter().encode(data);
                    break;
                case TYPE.MSI_Mod10:
                    RawData = data + Luhn(data);
                    modules = new MSIWriter().encode(RawData);
                    break;
                case TYPE.CODE128:
                case TYPE.CODE128A:
                case TYPE.CODE128B:
                case TYPE.CODE128C:
                    modules = new Code128Writer().encode(data);
                    break;
                case TYPE.EAN128:
                case TYPE.EAN128A:
                case TYPE.EAN128B:
                case TYPE.EAN128C:
                    // ZXing writes FNC1 for the character U+00F1.
                    modules = new Code128Writer().encode("\u00f1" + data);
                    break;
                case TYPE.PostNet:
                    modules = PostNet(data);
                    break;
                case TYPE.CODE11:
                    modules = Code11(data);
                    break;
                default:
                    throw new NotSupportedException(type.ToString());
            }
            StringBuilder sb = new StringBuilder(modules.Length);
            foreach (bool m in modules) sb.Append(m ? '1' : '0');
            EncodedValue = sb.ToString();
            return EncodedValue;
        }

        // Widens every wide element (two modules in ZXing's pattern) to Widthratio modules.
        private bool[] Ratio(bool[] modules)
        {
            if (Widthratio <= 2) return modules;
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < modules.Length)
            {
                int j = i;
                while (j < modules.Length && modules[j] == modules[i]) j++;
                int run = j - i;
                sb.Append(modules[i] ? '1' : '0', run == 2 ? Widthratio : run);
                i = j;
            }
            bool[] result = new bool[sb.Length];
            for (int k = 0; k < sb.Length; k++) result[k] = sb[k] == '1';
            return result;
        }

        private static string WithCheckDigit(string data, int length)
        {
            if (data.Length == length) return data;
            if (data.Length != length - 1) throw new ArgumentException("length");
            int sum = 0;
            for (int i = data.Length - 1, w = 3; i >= 0; i--, w = 4 - w)
                sum += (data[i] - '0') * w;
            return data + ((10 - sum % 10) % 10).ToString();
        }

        private static string UpcECheck(string data)
        {
            string upca = UPCEReader.convertUPCEtoUPCA(data + "0");
            return WithCheckDigit(upca.Substring(0, 11), 12).Substring(11);
        }

        private static string Luhn(string data)
        {
            int sum = 0;
            bool twice = true;
            for (int i = data.Length - 1; i >= 0; i--, twice = !twice)
            {
                int d = (data[i] - '0') * (twice ? 2 : 1);
                sum += d / 10 + d % 10;
            }
            return ((10 - sum % 10) % 10).ToString();
        }

        private const string Code39Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        private static string Code39Check(string data)
        {
            int sum = 0;
            foreach (char c in data) sum += Math.Max(0, Code39Chars.IndexOf(c));
            return Code39Chars[sum % 43].ToString();
        }

        private static bool[] FromString(string pattern)
        {
            bool[] result = new bool[pattern.Length];
            for (int i = 0; i < pattern.Length; i++) result[i] = pattern[i] == '1';
            return result;
        }

        // 2 of 5 (industrial): each digit is five bars (wide = 3 modules), narrow spaces.
        private bool[] Industrial2of5(string data)
        {
            string[] digits = { "NNWWN", "WNNNW", "NWNNW", "WWNNN", "NNWNW", "WNWNN", "NWWNN", "NNNWW", "WNNWN", "NWNWN" };
            int wide = Widthratio > 1 ? Widthratio : 3;
            StringBuilder sb = new StringBuilder("11011010");
            foreach (char c in data)
            {
                foreach (char e in digits[c - '0'])
                    sb.Append('1', e == 'W' ? wide : 1).Append('0');
            }
            sb.Append("11010110");
            return FromString(sb.ToString());
        }

        private static bool[] UpcSupplement(string data, int length)
        {
            string[] l = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };
            string[] g = { "0100111", "0110011", "0011011", "0100001", "0011101", "0111001", "0000101", "0010001", "0001001", "0010111" };
            string parity;
            if (length == 2)
            {
                string[] p2 = { "LL", "LG", "GL", "GG" };
                parity = p2[int.Parse(data) % 4];
            }
            else
            {
                string[] p5 = { "GGLLL", "GLGLL", "GLLGL", "GLLLG", "LGGLL", "LLGGL", "LLLGG", "LGLGL", "LGLLG", "LLGLG" };
                int sum = 0;
                for (int i = 0; i < 5; i++) sum += (data[i] - '0') * (i % 2 == 0 ? 3 : 9);
                parity = p5[sum % 10];
            }
            StringBuilder sb = new StringBuilder("1011");
            for (int i = 0; i < length; i++)
            {
                if (i > 0) sb.Append("01");
                int d = data[i] - '0';
                sb.Append(parity[i] == 'L' ? l[d] : g[d]);
            }
            return FromString(sb.ToString());
        }

        // PostNet: one character per bar, '1' full height, '0' half height; check digit appended.
        private bool[] PostNet(string data)
        {
            string[] digits = { "11000", "00011", "00101", "00110", "01001", "01010", "01100", "10001", "10010", "10100" };
            string clean = data.Replace("-", "");
            int sum = 0;
            foreach (char c in clean) sum += c - '0';
            RawData = clean + ((10 - sum % 10) % 10).ToString();
            StringBuilder sb = new StringBuilder("1");
            foreach (char c in RawData) sb.Append(digits[c - '0']);
            sb.Append('1');
            return FromString(sb.ToString());
        }

        // Code 11 with its C check character (K as well for data of ten or more characters).
        private bool[] Code11(string data)
        {
            const string chars = "0123456789-";
            string[] pattern = { "101011", "1101011", "1001011", "1100101", "1011011", "1101101", "1001101", "1010011", "1101001", "110101", "101101" };
            string full = data;
            for (int round = 0; round < (data.Length >= 10 ? 2 : 1); round++)
            {
                int sum = 0, weight = 1, max = round == 0 ? 10 : 9;
                for (int i = full.Length - 1; i >= 0; i--)
                {
                    sum += chars.IndexOf(full[i]) * weight;
                    weight = weight == max ? 1 : weight + 1;
                }
                full += chars[sum % 11];
            }
            RawData = full;
            StringBuilder sb = new StringBuilder("1011001");
            foreach (char c in full) sb.Append('0').Append(pattern[chars.IndexOf(c)]);
            sb.Append("01011001");
            return FromString(sb.ToString());
        }
    }
}
