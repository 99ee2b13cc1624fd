using System.Globalization;

namespace TabTale.Zenmenia
{
    /// <summary>
    /// Bridge to the Android device settings.
    /// </summary>
    public static class TallenorCommonAndroid
    {
        /// <summary>
        /// The device locale with an underscore before the region, such as "zh_CN" or "ja".
        /// </summary>
        public static string GetCurrentLanguage()
        {
            return CultureInfo.CurrentUICulture.Name.Replace('-', '_');
        }
    }
}
