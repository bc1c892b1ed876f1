// Stands in for the maker's string cipher (CommonClass.my_LSGetEn / my_LSGetMsg): outside code, so every call returns its input unchanged (PLAN decision 2).
namespace LsCipher
{
    /// <summary>The object behind CommonClass.my_LSGetEn.</summary>
    public class LSGetEn
    {
        public string LSGetDeString(string source)
        {
            return source;
        }

        public string LSGetEnString(string source)
        {
            return source;
        }
    }

    /// <summary>The object behind CommonClass.my_LSGetMsg.</summary>
    public class LSGetMsg
    {
        public string LSGetSpecialString(string source)
        {
            return source;
        }
    }
}
