/*
 * Formats local time to the millisecond, with a colon before the milliseconds.
 */
using System;

namespace ADS.common
{
    class DateUtil
    {
        public static string getNowDate()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff");
        }
    }
}
