using System;
using System.Linq;
using SNSHelper.Kaixin001;
using SNSHelper.Kaixin001.Entity.Bitter;
using Xunit;

namespace SNSHelper.Tests
{
    public class BiteTests
    {
        static BitterHelper Opened(StandIn site, string uid)
        {
            BitterHelper helper = new BitterHelper(site.LoggedIn(uid));
            helper.GetBitterDetails(false);
            return helper;
        }

        [Fact]
        public void DetailsReadFiguresStatusAndRestRequest()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1003").SetAttribute("apps", "1062")))
            {
                BitterHelper zhang = new BitterHelper("zhangsan@example.com", "zs123456");
                zhang.GetBitterDetails(false);
                BitterInfo info = zhang.MyBitterInfo;
                Assert.False(string.IsNullOrEmpty(zhang.Verify));
                Assert.Equal(new[] { 120, 2, 15, 1, 85, 4, 6 }, new[] { info.ryzs, info.ryzshypm, info.bzryxz, info.bzryxzhypm, info.tili, info.level, info.nextLevelNeedCount });
                Assert.Equal(BitterStatus.Normal, info.bitterStatus);
                Assert.Equal(1002, info.beRestUID);
                Assert.Equal("李四", info.beRestName);
                Assert.True(info.beRestAgree);

                BitterInfo lisi = Opened(site, "1002").MyBitterInfo;
                Assert.Equal(BitterStatus.Resting, lisi.bitterStatus);
                Assert.Equal(1001, lisi.restUID);
                Assert.Equal("张三", lisi.restName);
                Assert.InRange(lisi.restTime, 7920, 8040);
                Assert.True(lisi.restAgree);

                BitterHelper wang = new BitterHelper(site.LoggedIn("1003"));
                Assert.Equal("未安装组件", Assert.Throws<Exception>(() => wang.GetBitterDetails(false)).Message);
                wang.GetBitterDetails(true);
                Assert.Equal(2, wang.MyBitterInfo.level);
            }
        }

        [Fact]
        public void FriendListsGiveLevelsAndOnline()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1003").SetAttribute("apps", "1062")))
            {
                BitterHelper zhang = Opened(site, "1001");
                Assert.Equal(new[] { "1002:李四:1:5", "1003:王五:0:0" }, zhang.GetBitableList().Select(f => f.uid + ":" + f.name + ":" + f.sex + ":" + f.level));
                BitterFriendInfo li = zhang.GetRestableList().Single();
                Assert.Equal(new object[] { 1002, 5, true }, new object[] { li.uid, li.level, li.online });
            }
        }

        [Fact]
        public void BiteFallsBackToOfferedStylesAndIsRefusedWhenShortOrShielded()
        {
            using (StandIn site = new StandIn())
            {
                BitterHelper zhang = Opened(site, "1001");
                // "z" is not offered and position "0" means no wish: the helper's order picks e and c.
                ReturnResult bitten = zhang.DoBit("1002", "z", "0");
                Assert.Equal("1", bitten.ret);
                Assert.Equal("你咬了李四一口(手法e，部位c)", bitten.prompt);
                zhang.GetBitterDetails(false);
                Assert.Equal(new[] { 70, 5 }, new[] { zhang.MyBitterInfo.tili, zhang.MyBitterInfo.nextLevelNeedCount });

                ReturnResult tired = Opened(site, "1002").DoBit("1001", "a", "a");
                Assert.Equal("65011102", tired.ret);
                Assert.Contains("你当前体力值为10点，不足15点", tired.prompt);

                Assert.Equal("1", Opened(site, "1003").DoProtect("1003").ret);
                ReturnResult shielded = zhang.DoBit("1003", "a", "a");
                Assert.Equal(new[] { "65011201", "对方开启了防护罩，暂时不能咬TA" }, new[] { shielded.ret, shielded.prompt });

                site.Account("1003").SetAttribute("apps", "1062");
                ReturnResult notJoined = zhang.DoBit("1003", "a", "a");
                Assert.Equal(new[] { "错误", "TA还没有加入咬人" }, new[] { notJoined.ret, notJoined.prompt });
            }
        }

        [Fact]
        public void RestShieldAndAgreeChangeTheNextDetails()
        {
            using (StandIn site = new StandIn())
            {
                BitterHelper wang = Opened(site, "1003");
                Assert.Equal("1", wang.GoRecover("1001").ret);
                wang.GetBitterDetails(false);
                Assert.Equal(BitterStatus.Resting, wang.MyBitterInfo.bitterStatus);
                Assert.Equal("张三", wang.MyBitterInfo.restName);
                Assert.False(wang.MyBitterInfo.restAgree);

                BitterHelper zhang = Opened(site, "1001");
                Assert.Equal(1003, zhang.MyBitterInfo.beRestUID);
                Assert.False(zhang.MyBitterInfo.beRestAgree);
                zhang.AgreeRest("1003", "1");
                wang.GetBitterDetails(false);
                Assert.True(wang.MyBitterInfo.restAgree);
                // A new rest that 张三 has not agreed to yet.
                Assert.Equal("1", wang.GoRecover("1001").ret);
                wang.GetBitterDetails(false);
                Assert.False(wang.MyBitterInfo.restAgree);

                zhang.AgreeRest("1003", "0");
                wang.GetBitterDetails(false);
                Assert.Equal(BitterStatus.Normal, wang.MyBitterInfo.bitterStatus);
                Assert.Equal(-1, wang.MyBitterInfo.restUID);

                Assert.Equal("1", wang.DoProtect("1003").ret);
                ReturnResult tooTired = wang.DoProtect("1003");
                Assert.Equal("65011101", tooTired.ret);
                wang.GetBitterDetails(false);
                Assert.Equal(20, wang.MyBitterInfo.tili);

                // After the session ends the site answers with its login page, which is no JSON.
                Utility session = site.LoggedIn("1001");
                BitterHelper expired = new BitterHelper(session);
                expired.GetBitterDetails(false);
                session.Logout();
                Assert.Equal("错误", expired.DoProtect("1001").ret);
            }
        }
    }
}
