/*
 * Gives one lazily created instance that loads the ADS.lang.lang resources and picks a culture
 * from the saved lang setting. getString then looks up keys in that culture.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace ADS.common
{
    class LanguageUtil
    {
        private static LanguageUtil language;
        private static ResourceManager resource;
        private static CultureInfo culture;
        private static string nowstring;

        private LanguageUtil() { }

        public static LanguageUtil instance()
        {
            if (language == null)
            {
                language = new LanguageUtil();
                resource = new ResourceManager("ADS.lang.lang", Assembly.GetExecutingAssembly());
                string lang = ADS.Properties.Settings.Default.lang;
                language.changeLanguage(lang);
            }
            return language;
        }

        public void changeLanguage(string lang)
        {
            // "cn" gives zh-CN and "en" gives en-US; any other value, null included, falls through
            // to zh-CN.
            switch (lang)
            {
                case "cn":
                    culture = new CultureInfo("zh-CN");
                    return;
                case "en":
                    culture = new CultureInfo("en-us");
                    return;
            }
            culture = new CultureInfo("zh-CN");
        }

        public string getString(string key)
        {
            // ResourceManager falls back to neutral resources when the culture has no entry, and
            // returns null if the key exists nowhere.
            return resource.GetString(key, culture);
        }
    }
}
