/*
 * Converts loosely typed values to int or DateTime, returning a fallback value instead of throwing
 * when a value cannot be converted.
 */
using System;
using System.Globalization;

namespace Solredex.CC.DigitalHelper
{
    /// <summary>
    /// 数据类型转换
    /// </summary>
    public static class DigitalConvert
    {
        /// <summary>
        /// 转换为整数,不能转换时返回默认值
        /// </summary>
        public static int ToInt(object value, int defaultValue)
        {
            int result;
            // Parses value.ToString(), so 12 or "12" gives 12, while "1.5", "abc" or 3000000000
            // (beyond int range) all give defaultValue.
            if (value == null || !int.TryParse(value.ToString(), out result))
            {
                return defaultValue;
            }
            return result;
        }

        /// <summary>
        /// 转换为日期('yyyy-MM-dd HH:mm:ss'或'yyyy-MM-dd'),不能转换时返回DateTime.MinValue
        /// </summary>
        public static DateTime ToDateTime(string value)
        {
            DateTime result;
            // On failure TryParse leaves result at default(DateTime), which is DateTime.MinValue;
            // the invariant culture also accepts forms other than the two listed.
            DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
            return result;
        }
    }
}
