/*
 * One account's session on the site. Login posts the e-mail and password, asks for the captcha
 * through frmVerifyCodeInput when the site wants one, and reads the account's uid, name and sex
 * from the home page it lands on. All requests go through one HttpHelper whose cookie container
 * the game helpers share, so a login here renews their session too. The retry, delay and proxy
 * members are that HttpHelper's own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SNSHelper.Common;
using SNSHelper.Common.Enum;

namespace SNSHelper.Kaixin001
{
    public class Utility
    {
        private const string LoginUrl = "http://www.kaixin001.com/login/login.php";
        private const string LogoutUrl = "http://www.kaixin001.com/login/logout.php";
        private const string FriendsUrl = "http://www.kaixin001.com/friend/list.php";

        private string loginEmail;
        private string loginPassword;
        private HttpHelper httpHelper = new HttpHelper();
        /// <summary>
        /// The captcha image address from the last login page that asked for one.
        /// </summary>
        private string verifyCodeUrl = string.Empty;
        private string uid = string.Empty;
        private string name = string.Empty;
        private SEX sex = SEX.UNKNOWN;

        public Utility(string loginEmail, string loginPassword)
        {
            this.loginEmail = loginEmail;
            this.loginPassword = loginPassword;
        }

        public string LoginEmail { get { return loginEmail; } }
        public CookieContainer Cookies { get { return httpHelper.CookieContainer; } }
        public int MaxTry { get { return httpHelper.MaxTry; } set { httpHelper.MaxTry = value; } }
        public int NetworkDelay { get { return httpHelper.NetworkDelay; } set { httpHelper.NetworkDelay = value; } }
        public string ProxyServer { get { return httpHelper.ProxyServer; } set { httpHelper.ProxyServer = value; } }
        public int ProxyPort { get { return httpHelper.ProxyPort; } set { httpHelper.ProxyPort = value; } }
        public string ProxyLoginName { get { return httpHelper.ProxyLoginName; } set { httpHelper.ProxyLoginName = value; } }
        public string ProxyLoginPsd { get { return httpHelper.ProxyLoginPsd; } set { httpHelper.ProxyLoginPsd = value; } }
        public string UID { get { return uid; } }
        public string Name { get { return name; } }
        public SEX Sex { get { return sex; } }

        /// <summary>
        /// 登录，需要验证码时弹出输入窗口
        /// </summary>
        public bool Login()
        {
            string para = string.Format("email={0}&password={1}", HttpHelper.EncodePostData(loginEmail), HttpHelper.EncodePostData(loginPassword));
            string html = httpHelper.GetHtml(LoginUrl, para, true);
            string imgUrl = ContentHelper.GetMidString(html, "<img id=\"verifyimg\" src=\"", "\"");
            if (!string.IsNullOrEmpty(imgUrl))
            {
                verifyCodeUrl = imgUrl.StartsWith("/") ? "http://www.kaixin001.com" + imgUrl : imgUrl;
                string code;
                using (frmVerifyCodeInput frm = new frmVerifyCodeInput(this))
                {
                    if (frm.ShowDialog() != DialogResult.OK)
                        return false;
                    code = frm.VerifyCode;
                }
                html = httpHelper.GetHtml(LoginUrl, para + "&code=" + HttpHelper.EncodePostData(code), true);
            }

            // 登录后的首页：<a href="/home/?uid=*****" class="sl2">姓名</a> <span id="mygender">男</span>
            string tuid = ContentHelper.GetMidString(html, "<a href=\"/home/?uid=", "\"");
            if (string.IsNullOrEmpty(tuid))
                return false;
            uid = tuid;
            name = ContentHelper.GetMidString(html, "<a href=\"/home/?uid=" + uid + "\" class=\"sl2\">", "</a>") ?? string.Empty;
            string tsex = ContentHelper.GetMidString(html, "<span id=\"mygender\">", "</span>");
            sex = tsex == null ? SEX.UNKNOWN : EnumUtil.GetSex(tsex);
            return true;
        }

        /// <summary>
        /// 注销
        /// </summary>
        public void Logout()
        {
            httpHelper.GetHtml(LogoutUrl);
        }

        /// <summary>
        /// 获取验证码图片
        /// </summary>
        public Bitmap GetVerifyCode()
        {
            return httpHelper.GetImage(verifyCodeUrl);
        }

        /// <summary>
        /// 获取好友列表，uid对应{姓名, 50像素头像}，count为网站给出的好友总数
        /// </summary>
        public Dictionary<string, string[]> GetFriends(out int count)
        {
            Dictionary<string, string[]> friends = new Dictionary<string, string[]>();
            string html = httpHelper.GetHtml(FriendsUrl);
            count = ContentHelper.GetMidInteger(html, "<div id=\"friendnum\">共", "个好友</div>");
            string regstr = "<a href=\"/home/\\?uid=(?<uid>[0-9]+)\"><img src=\"(?<logo>[^\"]+)\" /></a><a href=\"/home/\\?uid=\\k<uid>\" class=\"sl\">(?<name>[^<]+)</a>";
            foreach (Match m in Regex.Matches(html, regstr))
            {
                string fuid = m.Groups["uid"].Value;
                if (!friends.ContainsKey(fuid))
                    friends.Add(fuid, new string[] { m.Groups["name"].Value, m.Groups["logo"].Value });
            }
            return friends;
        }

        /// <summary>
        /// 从买房子组件的好友列表获取好友性别，uid对应{姓名, 性别(0男1女)}
        /// </summary>
        public Dictionary<string, string[]> GetFriendsSex()
        {
            try
            {
                HouseHelper houseHelper = new HouseHelper(this);
                string errMsg;
                if (houseHelper.GetHouseDetailHtml(false, null, out errMsg) != null)
                    return houseHelper.GetHouseFriend();
            }
            catch (Exception ex)
            {
                ExceptionHelper.Record("获取好友性别失败：" + ex.Message);
            }
            return new Dictionary<string, string[]>();
        }
    }
}
