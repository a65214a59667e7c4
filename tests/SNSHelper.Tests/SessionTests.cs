using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using SNSHelper.Common;
using SNSHelper.Common.Enum;
using SNSHelper.Kaixin001;
using SNSHelper.Setting.Entity;
using Xunit;

namespace SNSHelper.Tests
{
    public class SessionTests
    {
        [Fact]
        public void LoginReadsTheAccountAndLogoutEndsTheSession()
        {
            using (StandIn site = new StandIn())
            {
                Utility utility = GlobalAppHelper.GetUtility("zhangsan@example.com", "zs123456");
                Assert.True(utility.Login());
                Assert.Equal("1001", utility.UID);
                Assert.Equal("张三", utility.Name);
                Assert.Equal(SEX.BOY, utility.Sex);
                int count;
                Assert.Equal(2, utility.GetFriends(out count).Count);

                utility.Logout();
                Assert.Empty(utility.GetFriends(out count));
                Assert.False(GlobalAppHelper.GetUtility("zhangsan@example.com", "wrong").Login());
            }
        }

        [Fact]
        public void CaptchaIsAnsweredThroughTheDialog()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1003").SetAttribute("captcha", "AB12")))
            {
                Utility utility = GlobalAppHelper.GetUtility("wangwu@example.com", "ww123456");
                Task driver = OpenDialogs.Drive(dialog =>
                {
                    PictureBox picture = OpenDialogs.Control<PictureBox>(dialog, "pictureBox1");
                    TextBox code = OpenDialogs.Control<TextBox>(dialog, "txtVerifyCode");
                    Image first = null;
                    OpenDialogs.On(dialog, () => first = picture.Image);
                    Assert.NotNull(first);
                    Assert.Contains("wangwu@example.com", dialog.Text);

                    OpenDialogs.On(dialog, () => OpenDialogs.Raise(OpenDialogs.Control<LinkLabel>(dialog, "linkLabel1"), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null)));
                    OpenDialogs.On(dialog, () => Assert.NotSame(first, picture.Image));

                    // A code that is not four characters long shows a message and keeps the dialog open.
                    OpenDialogs.On(dialog, () => code.Text = "AB1");
                    dialog.BeginInvoke((MethodInvoker)(() => OpenDialogs.Control<Button>(dialog, "btnLogin").PerformClick()));
                    Form message = OpenDialogs.WaitFor(f => f != dialog);
                    OpenDialogs.On(message, () => message.Close());
                    OpenDialogs.On(dialog, () => Assert.True(dialog.Visible));

                    OpenDialogs.On(dialog, () => code.Text = "AB12");
                    OpenDialogs.On(dialog, () => OpenDialogs.Raise(code, "OnKeyDown", new KeyEventArgs(Keys.Enter)));
                });

                bool loggedIn = utility.Login();
                driver.Wait();
                Assert.True(loggedIn);
                Assert.Equal("1003", utility.UID);
            }
        }

        [Fact]
        public void WrongCaptchaOrCountdownFailsTheLogin()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1003").SetAttribute("captcha", "AB12")))
            {
                Utility utility = GlobalAppHelper.GetUtility("wangwu@example.com", "ww123456");
                Task driver = OpenDialogs.Drive(dialog =>
                {
                    TextBox code = OpenDialogs.Control<TextBox>(dialog, "txtVerifyCode");
                    OpenDialogs.On(dialog, () => code.Text = "ZZ99");
                    OpenDialogs.On(dialog, () => OpenDialogs.Raise(code, "OnKeyDown", new KeyEventArgs(Keys.Enter)));
                });
                Assert.False(utility.Login());
                driver.Wait();

                site.Setting.VerifyCodeInputCountDown = 1;
                Assert.False(utility.Login());
                Assert.Empty(Application.OpenForms);
            }
        }

        [Fact]
        public void HelperWithItsOwnHeadersKeepsTheSessionFollowsRedirectsAndSendsGetData()
        {
            using (StandIn site = new StandIn())
            {
                HttpHelper http = new HttpHelper("application/x-www-form-urlencoded", "*/*", "SNSHelper");
                http.NetworkDelay = 0;
                http.MaxTry = 1;
                http.ProxyServer = site.Setting.ProxyServer;
                http.ProxyPort = site.Setting.ProxyPort;
                http.GetHtml("http://www.kaixin001.com/login/login.php", "email=zhangsan%40example.com&password=zs123456", true);
                Assert.Contains("咬人", http.GetHtml("http://www.kaixin001.com/app/app.php", "aid=1048", false));
                Assert.Contains("买房子", http.GetHtml302("http://www.kaixin001.com/app/app.php", "aid=1062", false));
                // Each redirect lets its answer go, so the next one still gets a connection.
                for (int i = 0; i < 3; i++)
                    Assert.Contains("买房子", http.GetHtml302("http://www.kaixin001.com/house/changecity.php", "city=", true));
            }
        }

        [Fact]
        public void LockedAccountIsMarkedAsThrottled()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1002").SetAttribute("locked", "1")))
            {
                Assert.False(GlobalAppHelper.GetUtility("lisi@example.com", "ls123456").Login());
                Assert.True(HttpHelper.CheckHasF5("LiSi@example.com "));
                Assert.False(HttpHelper.CheckHasF5("zhangsan@example.com"));
            }
        }

        [Fact]
        public void UpdateFriendsAddsUpdatesAndRemovesFriends()
        {
            using (StandIn site = new StandIn())
            {
                AccountSetting account = new AccountSetting { LoginEmail = "zhangsan@example.com", LoginPassword = "zs123456" };
                account.FriendSettings.Add(new FriendSetting { UID = "9999", Name = "旧朋友" });
                List<string> status = new List<string>();
                string errMsg;

                Assert.True(GlobalAppHelper.UpdateFriends(account, status.Add, out errMsg));
                Assert.Equal("1001", account.UID);
                Assert.Equal("张三", account.Name);
                Assert.Equal("男", account.Sex);
                Assert.Equal(new[] { "1002", "1003" }, account.FriendSettings.ConvertAll(f => f.UID));
                FriendSetting lisi = account.GetFriendSetting("1002");
                Assert.Equal("李四", lisi.Name);
                Assert.Equal("女", lisi.Sex);
                Assert.Equal("http://pic.kaixin001.com.cn/logo/1002_50.jpg", lisi.Logo50);
                Assert.Equal("男", account.GetFriendSetting("1003").Sex);
                Assert.Contains("获取好友列表数据成功！", status[2]);
                Assert.Contains("添加 2 个好友，删除 1 个好友", status[3]);

                site.Account("1002").SetAttribute("name", "李小四");
                site.Account("1001").SetAttribute("friends", "1002");
                Assert.True(GlobalAppHelper.UpdateFriends(account, null, out errMsg));
                Assert.Equal(new[] { "1002" }, account.FriendSettings.ConvertAll(f => f.UID));
                Assert.Equal("李小四", account.GetFriendSetting("1002").Name);

                account.LoginPassword = "wrong";
                Assert.False(GlobalAppHelper.UpdateFriends(account, null, out errMsg));
                Assert.Equal("登录失败！", errMsg);
            }
        }
    }
}
