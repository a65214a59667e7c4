using System;
using System.IO;
using SNSHelper.Kaixin001;
using SNSHelper.Kaixin001.Entity.TrueMan;
using SNSHelper.Setting.Provider;
using Xunit;

namespace SNSHelper.Tests
{
    public class TrueManTests
    {
        [Fact]
        public void DetailReadsTheFriendAndSavesNewActions()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1003").SetAttribute("apps", "1062")))
            {
                SettingFiles.Write(TrueManActionProvider.TrueManActionFileName, null);
                string errMsg;
                TrueManHelper zhang = new TrueManHelper("zhangsan@example.com", "zs123456");
                Assert.True(zhang.GetTrueManDetail(false, false, "", "", out errMsg));
                TrueManInfo info = zhang.TrueManInfo;
                Assert.Equal(new[] { 24, 60, 50, 10, 12 }, new[] { info.roleId, info.health, info.happyness, info.intimacy, info.addDayCount });
                Assert.Equal("妩媚女郎", info.roleName);
                Assert.Equal("小美", info.truemanName);
                Assert.Equal(new[] { 1, 2 }, info.cares);
                Assert.Equal(new[] { 6, 31 }, info.inters);

                // hug (31) is not among the built-in actions: it is added and the file saved.
                Assert.True(File.Exists(SettingFiles.PathOf(TrueManActionProvider.TrueManActionFileName)));
                TrueManActionProvider.TrueManActions = null;
                Assert.Equal("hug", TrueManActionProvider.GetTrueManActionByID(31).ActionName);
                Assert.False(TrueManActionProvider.GetTrueManActionByID(31).IsCare);

                TrueManHelper wang = new TrueManHelper(site.LoggedIn("1003"));
                Assert.True(wang.GetTrueManDetail(out errMsg));
                Assert.Equal("未安装组件", errMsg);
                Assert.Null(wang.TrueManInfo);
                SettingFiles.Write(TrueManActionProvider.TrueManActionFileName, null);
            }
        }

        [Fact]
        public void AFriendIsAddedOnlyWhenAllowed()
        {
            using (StandIn site = new StandIn())
            {
                string errMsg;
                TrueManHelper li = new TrueManHelper(site.LoggedIn("1002"));
                Assert.Equal("未结交朋友！", Assert.Throws<Exception>(() => li.GetTrueManDetail(false, false, "25", "小丽", out errMsg)).Message);

                Assert.True(li.GetTrueManDetail(false, true, "25", "小丽", out errMsg));
                Assert.Equal(25, li.TrueManInfo.roleId);
                Assert.Equal("活泼少女", li.TrueManInfo.roleName);
                Assert.Equal("小丽", li.TrueManInfo.truemanName);
                Assert.Equal(new[] { 1, 2 }, li.TrueManInfo.cares);
                SettingFiles.Write(TrueManActionProvider.TrueManActionFileName, null);
            }
        }

        [Fact]
        public void ActionsAddTheirGainsAndFeedingStopsWhenFull()
        {
            using (StandIn site = new StandIn())
            {
                string errMsg;
                TrueManHelper zhang = new TrueManHelper(site.LoggedIn("1001"));
                zhang.GetTrueManDetail(out errMsg);

                TrueManActionResult fed = zhang.DoAction("1001", "feed");
                Assert.Equal(new[] { 1, 10, 2 }, new[] { fed.result, fed.healthAdd, fed.happynessAdd });
                TrueManActionResult played = zhang.DoAction("1001", "tita");
                Assert.Equal(new[] { 1, 0, 8 }, new[] { played.result, played.healthAdd, played.happynessAdd });
                zhang.GetTrueManDetail(out errMsg);
                Assert.Equal(new[] { 70, 60, 12 }, new[] { zhang.TrueManInfo.health, zhang.TrueManInfo.happyness, zhang.TrueManInfo.intimacy });

                site.Game("1001", "TrueMan").SetAttribute("health", "100");
                Assert.Equal(0, zhang.DoAction("1001", "feed").result);
                Assert.Equal("60", site.Game("1001", "TrueMan").GetAttribute("happyness"));
                SettingFiles.Write(TrueManActionProvider.TrueManActionFileName, null);
            }
        }
    }
}
