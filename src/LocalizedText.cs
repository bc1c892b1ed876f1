using System.Globalization;

namespace LannoVel.LocalizedText
{
    /// <summary>
    /// The program's look-up of its hidden strings. Nothing is decoded and no text is held:
    /// an id stands for itself, so the same id always gives the same string and different ids
    /// give different strings.
    /// </summary>
    public static class StringTable
    {
        public static string Get(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(int id)
        {
            return Get(id);
        }
    }
}

namespace StringTable
{
    /// <summary>The same look-up under the spelling some parts use.</summary>
    public static class StringLookup
    {
        public static string Get(int id)
        {
            return LannoVel.LocalizedText.StringTable.Get(id);
        }

        public static string GetString(int id)
        {
            return LannoVel.LocalizedText.StringTable.Get(id);
        }
    }
}
