/*
 * Holds folder names, port numbers, a size, process and patch names, and version names shared
 * across the program, plus windowStatus, which is the one value here that can change.
 */
namespace ADS.common
{
    class ConstantsKey
    {
        public const string digitalFolder = "ADSDigital";
        public const long needSpaceSize = 524288000L;
        public const int web_port = 8586;
        public const int socket_cn_port = 8123;
        public const int socket_en_port = 8126;
        public const int db_port = 3366;
        public const string debugTag = "debug";
        public const string db_process = "mysqld_cyvara";
        public const string zippwd = "ZIP_PASSWORD_PLACEHOLDER";
        public const string patchname = "patch";
        /// <summary>
        /// Matches CacheUtil's default version, while Program passes "ADS", the same text as
        /// app_version_ads.
        /// </summary>
        public const string app_version_normal = "normal";
        public const string app_version_ads = "ADS";
        public const string app_version_order = "ORDER";
        public const string app_version_gift = "GIFT";
        public const string app_version_sell = "SELL";
        public const string app_version_wechat = "WECHAT";
        public const string app_version_emedia = "EMEDIA";

        public static int windowStatus = 0;
    }
}
