// Stand-in for UnityEngine's SystemLanguage, plus the mapping from a .NET culture that Application.systemLanguage uses.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    /// Not Unity API: the engine stand-in's culture-to-language mapping.
    public static class SystemLanguageMap
    {
        /// The language of a culture's neutral root ("zh-CN" -> Chinese); Unknown if it has no member.
        public static SystemLanguage FromCulture(CultureInfo culture)
        {
            while (culture.Parent != null && culture.Parent.Name != "")
            {
                culture = culture.Parent;
            }
            string english = culture.EnglishName;
            int bracket = english.IndexOf(" (", StringComparison.Ordinal);
            if (bracket >= 0)
            {
                english = english.Substring(0, bracket);
            }
            SystemLanguage language;
            return Enum.TryParse(english, out language) && Enum.IsDefined(typeof(SystemLanguage), language) ? language : SystemLanguage.Unknown;
        }
    }
}
