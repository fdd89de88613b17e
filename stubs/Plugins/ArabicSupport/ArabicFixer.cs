// Stands in for ArabicSupport's ArabicFixer (Arabic glyph shaping): shaping is not rebuilt, so the text comes back as given.
namespace ArabicSupport
{
    public class ArabicFixer
    {
        /// <summary>Returns text unchanged: no letters are joined or reordered, and the tashkeel and
        /// Hindu-numeral options have no effect.</summary>
        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            return text;
        }
    }
}
