/*
 * Reads values that a page sets in its script.
 */
using System.Text.RegularExpressions;

namespace SNSHelper.Common
{
    public class ScriptHelper
    {
        /// <summary>
        /// 用正则表达式取页面脚本中的acc码，如 var acc = "XXXX"; 找不到时返回null
        /// </summary>
        public static string GetAccCode_Re(string html)
        {
            if (html == null)
                return null;
            Match m = Regex.Match(html, "\\bacc\\s*=\\s*[\"'](?<acc>[^\"']+)[\"']");
            return m.Success ? m.Groups["acc"].Value : null;
        }
    }
}
