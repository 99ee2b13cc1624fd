using System.Collections.Generic;

namespace TabTale.Zenmenia
{
    /// <summary>
    /// UI texts by key in the chosen language. Only English texts are at hand, so every language
    /// reads them; a key without a text reads as the key itself.
    /// </summary>
    public static class GameLocalization
    {
        /// <summary>
        /// The language key, such as "language_en" (set by GamePluginManager).
        /// </summary>
        public static string language = "language_en";

        public static bool localizationHasBeenSet;

        private static readonly Dictionary<string, string> s_English = new Dictionary<string, string>()
        {
            { "txt_store_msg_noads", "No Ads" },
            { "txt_store_ads_removed", "Ads Removed" },
            { "txt_store_product_unlocked", "Unlocked" },
        };

        public static string Get(string key)
        {
            string text;
            return s_English.TryGetValue(key, out text) ? text : key;
        }
    }
}
