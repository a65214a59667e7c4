/*
 * Reads string and integer values out of parsed JSON, either from one value or by member name
 * from an object. Integers may come as JSON numbers or as numeric strings.
 */
using System;
using System.Globalization;
using System.Net.Json;

namespace SNSHelper.Common
{
    public class JsonHelper
    {
        /// <summary>
        /// 取字符串值，obj为null时抛出异常
        /// </summary>
        public static string GetStringValue(JsonObject obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            object value = obj.GetValue();
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 取整数值，不是数字时返回-1
        /// </summary>
        public static int GetIntegerValue(JsonObject obj)
        {
            if (obj == null)
                return -1;
            object value = obj.GetValue();
            if (value is long || value is double)
                return Convert.ToInt32(value);
            return ContentHelper.GetInteger(value as string);
        }

        /// <summary>
        /// 取对象中指定名称的字符串值，不存在时返回null
        /// </summary>
        public static string GetJsonStringValue(JsonObjectCollection collection, string name)
        {
            if (collection == null || collection[name] == null)
                return null;
            return GetStringValue(collection[name]);
        }

        /// <summary>
        /// 取对象中指定名称的整数值，不存在或不是数字时返回-1
        /// </summary>
        public static int GetJsonIntegerValue(JsonObjectCollection collection, string name)
        {
            if (collection == null)
                return -1;
            return GetIntegerValue(collection[name]);
        }
    }
}
