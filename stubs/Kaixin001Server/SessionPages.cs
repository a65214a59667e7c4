/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * Login (with the captcha and the locked-account throttle page), logout, the captcha image, the
 * home page, the friend list, and the component pages: the game page when installed, the
 * add-component page when not, and the install action.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using System.Xml;

namespace Kaixin001Server
{
    public class SessionPages
    {
        private StandInServer server;

        public SessionPages(StandInServer server)
        {
            this.server = server;
            server.OpenRoute("/login/login.php", Login);
            server.OpenRoute("/login/logout.php", Logout);
            server.OpenRoute("/login/verifyimg.php", VerifyImage);
            server.Route("/home/", r => HomePage(r.Account));
            server.Route("/home/index.php", r => HomePage(r.Account));
            server.Route("/friend/list.php", FriendList);
            server.Route("/app/app.php", r => server.AppPage(r, r["aid"]));
            server.Route("/app/install.php", Install);
        }

        /// <summary>
        /// The login page, with an error line and, for an account that must give a captcha, the
        /// captcha image and its input.
        /// </summary>
        public static Page LoginPage(string error, XmlElement captchaAccount)
        {
            StringBuilder body = new StringBuilder();
            body.Append("<form action=\"/login/login.php\" method=\"post\">\n");
            body.Append("<div class=\"error\">" + error + "</div>\n");
            body.Append("<input name=\"email\"> <input name=\"password\" type=\"password\">\n");
            if (captchaAccount != null)
            {
                body.AppendFormat("<img id=\"verifyimg\" src=\"/login/verifyimg.php?email={0}\"> <input name=\"code\">\n",
                    HttpUtility.UrlEncode(captchaAccount.GetAttribute("email")));
            }
            body.Append("</form>");
            return Page.Document("登录", body.ToString());
        }

        private Page Login(PageRequest r)
        {
            XmlElement account = server.World.AccountByEmail(r["email"]);
            if (account == null || account.GetAttribute("password") != r["password"])
                return LoginPage("帐号或密码错误", null);
            string emailCookie = "_email=" + HttpUtility.UrlEncode(account.GetAttribute("email")) + "; path=/";
            if (account.GetAttribute("locked") == "1")
            {
                Page throttle = Page.Document("开心网", "你的访问速度过快，帐号已被暂时锁定，请明天再尝试登录。");
                throttle.Cookies.Add(emailCookie);
                return throttle;
            }
            string captcha = account.GetAttribute("captcha");
            if (captcha.Length > 0 && r["code"] != captcha)
                return LoginPage(r["code"].Length == 0 ? "请输入验证码" : "验证码错误", account);

            Session session = server.NewSession(account);
            Page home = HomePage(account);
            home.Cookies.Add(StandInServer.SessionCookie + "=" + session.Id + "; path=/");
            home.Cookies.Add(emailCookie);
            return home;
        }

        private Page Logout(PageRequest r)
        {
            server.EndSession(r.Session);
            return LoginPage(string.Empty, null);
        }

        /// <summary>
        /// A PNG with the account's captcha code drawn in it.
        /// </summary>
        private Page VerifyImage(PageRequest r)
        {
            XmlElement account = server.World.AccountByEmail(r["email"]);
            string code = account == null ? string.Empty : account.GetAttribute("captcha");
            using (Bitmap bitmap = new Bitmap(100, 30))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericMonospace, 14))
            using (MemoryStream stream = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawString(code, font, Brushes.Black, 8, 4);
                bitmap.Save(stream, ImageFormat.Png);
                return Page.Png(stream.ToArray());
            }
        }

        private Page HomePage(XmlElement account)
        {
            return Page.Document("首页", string.Format("<div id=\"myinfo\"><a href=\"/home/?uid={0}\" class=\"sl2\">{1}</a> <span id=\"mygender\">{2}</span></div>",
                account.GetAttribute("uid"), account.GetAttribute("name"), account.GetAttribute("sex")));
        }

        private Page FriendList(PageRequest r)
        {
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<div id=\"friendnum\">共{0}个好友</div>\n", server.World.Friends(r.Account).Count);
            foreach (XmlElement friend in server.World.Friends(r.Account))
            {
                string uid = friend.GetAttribute("uid");
                body.AppendFormat("<div class=\"fri\"><a href=\"/home/?uid={0}\"><img src=\"{2}\" /></a><a href=\"/home/?uid={0}\" class=\"sl\">{1}</a></div>\n",
                    uid, friend.GetAttribute("name"), World.Logo50(uid));
            }
            return Page.Document("我的好友", body.ToString());
        }

        private Page Install(PageRequest r)
        {
            if (r["isinstall"] == "1")
                server.World.Install(r.Account, r["aid"]);
            return server.AppPage(r, r["aid"]);
        }
    }
}
