// Stands in for the maker's lsfacilitate library (GetComputerSymbol): a plain machine identity, and a licence symbol that no file can hold (PLAN decision 3).
using System;

namespace lsfacilitate
{
    public static class GetComputerSymbol
    {
        /// <summary>The machine's identity: its name and the user's, as plain text.</summary>
        public static string symbol()
        {
            return Environment.MachineName + "-" + Environment.UserName;
        }

        /// <summary>
        /// The licence symbol for a machine identity. It is a fresh random value on every call,
        /// so no stored licence ever matches it and the program stays unlicensed.
        /// </summary>
        public static string jhsymbol(int kind, string computersymbol)
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }
    }
}
