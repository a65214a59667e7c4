using System;
using System.Linq;
using SNSHelper.Kaixin001;
using SNSHelper.Kaixin001.Entity.Slave;
using Xunit;

namespace SNSHelper.Tests
{
    public class SlaveTests
    {
        static SlaveHelper Opened(StandIn site, string uid)
        {
            SlaveHelper helper = new SlaveHelper(site.LoggedIn(uid));
            helper.GetSlaveDetails(false);
            return helper;
        }

        [Fact]
        public void DetailsReadTheAccountAndItsSlaves()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1002").SetAttribute("apps", "1062")))
            {
                SlaveHelper zhang = new SlaveHelper("zhangsan@example.com", "zs123456");
                zhang.GetSlaveDetails(false);
                Assert.False(string.IsNullOrEmpty(zhang.Verify));
                Assert.Null(zhang.AccountInfo.HostName);
                Assert.Equal(new[] { 1200, 9000, 3000, 1 }, new[] { zhang.AccountInfo.Price, zhang.AccountInfo.CashCount, zhang.AccountInfo.Cash, zhang.AccountInfo.SlaveNum });
                SlaveInfo wang = zhang.SlaveList.Single();
                Assert.Equal(new[] { "王五", "1003", "他" }, new[] { wang.Name, wang.Id, wang.Sex });
                Assert.Equal(new[] { 600, 2000, 300, 0 }, new[] { wang.Price, wang.CashCount, wang.Cash, wang.SlaveNum });
                Assert.True(wang.isWorking);
                Assert.InRange((DateTime.Now - wang.BuyDate).TotalHours, 71.9, 72.1);

                SlaveHelper wangwu = Opened(site, "1003");
                Assert.Equal("张三", wangwu.AccountInfo.HostName);
                Assert.Equal("1001", wangwu.AccountInfo.HostID);
                Assert.Empty(wangwu.SlaveList);

                SlaveHelper li = new SlaveHelper(site.LoggedIn("1002"));
                Assert.Equal("未安装组件！", Assert.Throws<Exception>(() => li.GetSlaveDetails(false)).Message);
                li.GetSlaveDetails(true);
                Assert.Equal(800, li.AccountInfo.Price);
            }
        }

        [Fact]
        public void BuyingPaysThePriceOrGivesTheRefusalCode()
        {
            using (StandIn site = new StandIn())
            {
                SlaveHelper li = Opened(site, "1002");
                var forSale = li.GetCanBuySlaveList();
                Assert.Equal(new[] { "1001:张三:1200", "1003:王五:600" }, forSale.Select(s => s.Id + ":" + s.Name + ":" + s.Price));

                int newPrice = 0;
                string errMsg;
                Assert.Equal(-2, li.BuySlave(forSale[0], null, 9, ref newPrice, out errMsg));
                Assert.Equal("现金不足", errMsg);

                SlaveInfo wang = forSale[1];
                Assert.Equal(1, li.BuySlave(wang, "小五", 9, ref newPrice, out errMsg));
                Assert.Equal(660, newPrice);
                Assert.Equal(new[] { "小五", "他" }, new[] { wang.Name, wang.Sex });
                li.GetSlaveDetails(false);
                Assert.Equal(200, li.AccountInfo.Cash);
                Assert.Equal("小五", li.SlaveList.Single().Name);
                Assert.Equal(3600, Opened(site, "1001").AccountInfo.Cash);

                Assert.True(li.GetSlaveInfoDetail(wang));
                Assert.Equal(new[] { 660, 5 }, new[] { wang.Price, wang.HistoryNum });

                site.Game("1002", "Slave").SetAttribute("cash", "5000");
                site.Game("1002", "Slave").SetAttribute("maxslaves", "1");
                Assert.Equal(2, li.BuySlave(forSale[0], null, 9, ref newPrice, out errMsg));
                Assert.Equal(-1, Opened(site, "1003").BuySlave(new SlaveInfo { Id = "1002" }, null, 9, ref newPrice, out errMsg));
            }
        }

        [Fact]
        public void ReleaseOnlyAfterTwoDays()
        {
            using (StandIn site = new StandIn())
            {
                string msg;
                SlaveHelper li = Opened(site, "1002");
                int newPrice = 0;
                Assert.Equal(1, li.BuySlave(li.GetCanBuySlaveList().Single(s => s.Id == "1003"), null, 9, ref newPrice, out msg));
                Assert.False(li.ReleaseSlave("1003", out msg));
                Assert.Equal("未满两天，不释放！", msg);

                site.Game("1002", "Slave").SelectSingleNode("Owned").Attributes["since"].Value = DateTime.Now.AddDays(-2).Ticks.ToString();
                Assert.True(li.ReleaseSlave("1003", out msg));
                li.GetSlaveDetails(false);
                Assert.Empty(li.SlaveList);
            }
        }

        [Fact]
        public void FawnComfortAndPainOncePerDay()
        {
            using (StandIn site = new StandIn())
            {
                string msg;
                SlaveHelper wang = Opened(site, "1003");
                // Type 5 is refused (error203), so the next lower type 3 is tried.
                Assert.True(wang.DoFawn(out msg));
                Assert.Equal("你讨好了主人张三，获得15元 +15元", msg);
                Assert.Equal(315, wang.AccountInfo.Cash);
                Assert.False(wang.DoFawn(out msg));
                Assert.Equal("已经讨好过了", msg);

                SlaveHelper zhang = Opened(site, "1001");
                // Type 14 comes first but is refused (error181), so type 3 is sent.
                Assert.True(zhang.DoGood("1003", out msg));
                Assert.Equal("你安抚了王五，获得40元 +40元", msg);
                Assert.Equal(3040, zhang.AccountInfo.Cash);
                Assert.False(zhang.DoGood("1003", out msg));
                Assert.Equal("已经安抚过了", msg);

                Assert.True(zhang.DoBad("1003", false, out msg));
                Assert.Equal("你让王五吃了点苦头", msg);
                Assert.False(zhang.DoBad("1003", false, out msg));
                zhang.GetSlaveDetails(false);
                Assert.Equal(3040, zhang.AccountInfo.Cash);
            }
        }
    }
}
