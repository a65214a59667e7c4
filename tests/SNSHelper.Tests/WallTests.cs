using System;
using System.Linq;
using SNSHelper.Kaixin001;
using SNSHelper.Kaixin001.Entity.Wall;
using SNSHelper.Setting.Entity;
using SNSHelper.Setting.Provider;
using Xunit;

namespace SNSHelper.Tests
{
    public class WallTests
    {
        static WallHelper Opened(StandIn site, string uid)
        {
            WallHelper helper = new WallHelper(site.LoggedIn(uid));
            string errMsg;
            helper.GetWallDetail(out errMsg);
            return helper;
        }

        [Fact]
        public void DetailReadsFiguresStatusAndFriends()
        {
            using (StandIn site = new StandIn())
            {
                string errMsg;
                WallHelper zhang = new WallHelper("zhangsan@example.com", "zs123456");
                Assert.True(zhang.GetWallDetail(out errMsg));
                WallInfo info = zhang.WallInfo;
                Assert.Equal(new[] { 88, 120, 3, 30, 1 }, new[] { info.Meili, info.Jifen, info.Dengji, info.NextNeedJifen, info.Status });
                Assert.Equal("李四正在对我“非礼”：拥抱了一下", info.StatusString);
                WalledFriendInfo walled = info.WalledFriendList.Single();
                Assert.Equal(new object[] { 1003, "王五", 2, 5, "拥抱了一下" }, new object[] { walled.fuid, walled.name, walled.walledTimes, walled.endhour, walled.text_cont });
                Assert.Equal(new[] { "1002:李四:1:0:2", "1003:王五:0:1:1" },
                    info.CanWallFriendList.Select(f => f.uid + ":" + f.real_name + ":" + f.online + ":" + f.status + ":" + f.last_chance));

                Assert.Equal(0, Opened(site, "1002").WallInfo.Status);
            }
        }

        [Fact]
        public void InstallAddsQuestionsAndKeepsTheirKeys()
        {
            using (StandIn site = new StandIn(w =>
            {
                w.AccountByUid("1003").SetAttribute("apps", "1062");
                w.AccountByUid("1003").RemoveChild(w.AccountByUid("1003")["Wall"]);
            }))
            {
                SettingFiles.Write(WallQAProvider.WallQAFileName, null);
                string errMsg;
                WallHelper wang = new WallHelper(site.LoggedIn("1003"));
                Assert.Equal("未安装组件！", Assert.Throws<Exception>(() => wang.GetWallDetail(out errMsg)).Message);

                Assert.True(wang.GetWallDetail(true, out errMsg));
                var questions = site.Game("1003", "Wall").SelectNodes("Question").Cast<System.Xml.XmlElement>().ToList();
                Assert.Equal(15, questions.Count);
                WallQAProvider.WallQAs = null;
                foreach (var question in questions)
                    Assert.Equal(question.GetAttribute("key"), WallQAProvider.GetAnswer("1003", int.Parse(question.GetAttribute("qid"))).ToString());
                SettingFiles.Write(WallQAProvider.WallQAFileName, null);
            }
        }

        [Fact]
        public void WallFriendSkipsUsedUpKindsAndReportsErrorGroups()
        {
            using (StandIn site = new StandIn())
            {
                string errMsg;
                WallHelper zhang = Opened(site, "1001");
                // Kind 3 is skipped by the caller; kind 5 has nothing left (error14, group -4).
                string skip = ",3,";
                Assert.Equal(0, zhang.WallFriend("1002", ref skip, out errMsg));
                Assert.Equal("握手", errMsg);
                Assert.Equal(",3,5,", skip);
                Assert.Equal("握手", site.Game("1001", "Wall").SelectSingleNode("On[@uid='1002']").Attributes["text"].Value);

                Assert.Equal(-2, zhang.WallFriend("1002", ref skip, out errMsg));
                Assert.StartsWith("错误代码：2，", errMsg);
                Assert.Equal(-3, zhang.WallFriend("1003", ref skip, out errMsg));
                Assert.Equal("错误代码：10，此人已离线", errMsg);
            }
        }

        [Fact]
        public void EscapeFollowsTheSettingsAndSavesTheGuessedAnswer()
        {
            using (StandIn site = new StandIn())
            {
                SettingFiles.Write(WallQAProvider.WallQAFileName, null);
                string errMsg;
                WallHelper helper = Opened(site, "1001");
                AccountSetting zhang = new AccountSetting();
                zhang.FriendSettings.Add(new FriendSetting { UID = "1002" });
                FriendWallsSetting lisi = zhang.GetFriendSetting("1002").FriendAppSetting.FriendWallsSetting;

                zhang.AccountAppSetting.AccountWallsSetting.IsAutoEscape = false;
                Assert.False(helper.EscapeWall(zhang, out errMsg));
                Assert.Equal("根据你的设置，不终止该好友的非礼！", errMsg);
                zhang.AccountAppSetting.AccountWallsSetting.IsAutoEscape = true;
                lisi.IsEscape = "N";
                Assert.False(helper.EscapeWall(zhang, out errMsg));

                // 李四's Y overrides the account's switch; no answer is stored, so 1 to 5 are tried.
                zhang.AccountAppSetting.AccountWallsSetting.IsAutoEscape = false;
                lisi.IsEscape = "Y";
                Assert.True(helper.EscapeWall(zhang, out errMsg));
                Assert.Equal("终止享受非常礼遇成功！", errMsg);
                Assert.Null(site.Game("1002", "Wall").SelectSingleNode("On"));
                WallQAProvider.WallQAs = null;
                Assert.Equal(5, WallQAProvider.GetAnswer("1002", 3));
                SettingFiles.Write(WallQAProvider.WallQAFileName, null);
            }
        }

        [Fact]
        public void EscapeTriesTheStoredAnswerFirst()
        {
            // 张三's key 12 is out of the guessing range: only the stored answer ends the action.
            using (StandIn site = new StandIn(w => ((System.Xml.XmlElement)w.AccountByUid("1001").SelectSingleNode("Wall/Question[@qid='1']")).SetAttribute("key", "12")))
            {
                SettingFiles.Write(WallQAProvider.WallQAFileName, null);
                string errMsg;
                WallHelper wang = Opened(site, "1003");
                Assert.False(wang.EscapeWall(new AccountSetting(), out errMsg));
                Assert.Equal("未知错误！", errMsg);

                WallQAProvider.SetAnswer("1001", 1, 12);
                Assert.True(wang.EscapeWall(new AccountSetting(), out errMsg));
                Assert.Null(site.Game("1001", "Wall").SelectSingleNode("On"));
                // Nobody acts on 王五 any more: the dialog's error page 30 counts as done.
                Assert.True(wang.EscapeWall(new AccountSetting(), out errMsg));
                Assert.StartsWith("错误代码：30，", errMsg);
                SettingFiles.Write(WallQAProvider.WallQAFileName, null);
            }
        }
    }
}
