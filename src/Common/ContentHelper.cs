/*
 * Cuts values out of page HTML: the text between two markers, the same as an integer, a page's
 * verify token, plain text without tags, and Chinese durations in seconds.
 */
using System;
using System.Text.RegularExpressions;

namespace SNSHelper.Common
{
    public class ContentHelper
    {
        /// <summary>
        /// 取start之后、end之前的内容，找不到时返回null
        /// </summary>
        public static string GetMidString(string content, string start, string end)
        {
            int index;
            return GetMidString(content, start, end, out index);
        }

        /// <summary>
        /// 取start之后、end之前的内容；index为end之后的位置，找不到时为0
        /// </summary>
        public static string GetMidString(string content, string start, string end, out int index)
        {
            index = 0;
            if (content == null)
                return null;
            int begin = content.IndexOf(start, StringComparison.Ordinal);
            if (begin < 0)
                return null;
            begin += start.Length;
            int stop = content.IndexOf(end, begin, StringComparison.Ordinal);
            if (stop < 0)
                return null;
            index = stop + end.Length;
            return content.Substring(begin, stop - begin);
        }

        /// <summary>
        /// 取start之后、end之前的整数，找不到或不是数字时返回-1
        /// </summary>
        public static int GetMidInteger(string content, string start, string end)
        {
            int index;
            return GetMidInteger(content, start, end, out index);
        }

        public static int GetMidInteger(string content, string start, string end, out int index)
        {
            return GetInteger(GetMidString(content, start, end, out index));
        }

        /// <summary>
        /// 字符串转整数，为空或不是数字时返回-1
        /// </summary>
        public static int GetInteger(string s)
        {
            int n;
            if (s != null && int.TryParse(s.Trim(), out n))
                return n;
            return -1;
        }

        /// <summary>
        /// 去掉Html标签
        /// </summary>
        public static string NoHtml(string html)
        {
            if (html == null)
                return string.Empty;
            return Regex.Replace(html, "<[^>]*>", string.Empty).Trim();
        }

        /// <summary>
        /// 页面中防止CSRF攻击的校验码
        /// </summary>
        public static string GetVerifyCode(string html)
        {
            if (html == null)
                return null;
            Match m = Regex.Match(html, "verify\\s*=\\s*[\"']?(?<verify>[0-9A-Za-z_]+)");
            return m.Success ? m.Groups["verify"].Value : null;
        }

        /// <summary>
        /// 时间描述转为秒数，如“2小时13分钟”为7980
        /// </summary>
        public static long TimeStr2Int(string text)
        {
            long seconds = 0;
            if (string.IsNullOrEmpty(text))
                return seconds;
            foreach (Match m in Regex.Matches(text, "(?<num>[0-9]+)\\s*(?<unit>天|小时|分钟|分|秒)"))
            {
                long n = long.Parse(m.Groups["num"].Value);
                switch (m.Groups["unit"].Value)
                {
                    case "天":
                        seconds += n * 86400;
                        break;
                    case "小时":
                        seconds += n * 3600;
                        break;
                    case "分钟":
                    case "分":
                        seconds += n * 60;
                        break;
                    default:
                        seconds += n;
                        break;
                }
            }
            return seconds;
        }
    }
}
