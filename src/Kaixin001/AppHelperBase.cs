/*
 * Base of the game helpers. It holds the game's app id, the account's Utility and the HttpHelper
 * that shares the Utility's cookies, so logging in again through the Utility renews the session
 * for the helper too.
 */
using System;
using SNSHelper.Common;

namespace SNSHelper.Kaixin001
{
    public class AppHelperBase
    {
        /// <summary>
        /// 组件页面地址，后接组件ID
        /// </summary>
        public static readonly string AppUrl = "http://www.kaixin001.com/app/app.php?aid=";
        /// <summary>
        /// 安装组件的地址，POST aid={0}&amp;isinstall=1
        /// </summary>
        public static readonly string AppInstallUrl = "http://www.kaixin001.com/app/install.php";

        private static Random random = new Random();

        /// <summary>
        /// 组件ID
        /// </summary>
        protected string AppID;
        protected Utility _utility;
        protected HttpHelper httpHelper;

        /// <summary>
        /// 重新登录
        /// </summary>
        protected bool Login()
        {
            return _utility.Login();
        }

        /// <summary>
        /// 请求中防止缓存的随机数
        /// </summary>
        protected static string RandomValue
        {
            get
            {
                lock (random)
                {
                    return random.NextDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
