using System;
using System.Linq;
using SNSHelper.Common.Enum;
using SNSHelper.Kaixin001;
using SNSHelper.Kaixin001.Entity.House;
using Xunit;

namespace SNSHelper.Tests
{
    public class HouseTests
    {
        static HouseHelper Opened(StandIn site, string uid, out string html)
        {
            HouseHelper helper = new HouseHelper(site.LoggedIn(uid));
            string errMsg;
            html = helper.GetHouseDetailHtml(false, null, out errMsg);
            return helper;
        }

        [Fact]
        public void OpeningLogsInAgainAndInstallsIntoTheCity()
        {
            using (StandIn site = new StandIn(w =>
            {
                w.AccountByUid("1003").SetAttribute("apps", "1028");
                w.AccountByUid("1003").RemoveChild(w.AccountByUid("1003")["House"]);
            }))
            {
                string errMsg;
                HouseHelper renewed = new HouseHelper("zhangsan@example.com", "zs123456");
                Assert.Contains("阳光小屋", renewed.GetHouseDetailHtml(false, null, out errMsg));
                Assert.False(string.IsNullOrEmpty(renewed.Verify));

                HouseHelper newcomer = new HouseHelper(site.LoggedIn("1003"));
                Exception refused = Assert.Throws<Exception>(() => newcomer.GetHouseDetailHtml(false, "上海", out errMsg));
                Assert.Equal("未安装组件", refused.Message);

                Account account = newcomer.GetAccountStatus(newcomer.GetHouseDetailHtml(true, "上海", out errMsg));
                Assert.Equal("上海", account.City);
                Assert.Equal("小窝", account.Rooms.Single().RoomName);
                Assert.Equal(EnumStayStatus.StayInFriend, account.StayStatus);
            }
        }

        [Fact]
        public void StatusReadsTheAccountAndEveryRoom()
        {
            using (StandIn site = new StandIn())
            {
                string html;
                Account zhang = Opened(site, "1001", out html).GetAccountStatus(html);
                Assert.Equal("张三", zhang.Name);
                Assert.Equal("5000", zhang.Cash);
                Assert.Equal("80000", zhang.AllMoney);
                Assert.Equal("北京", zhang.City);
                Assert.Equal(EnumStayStatus.StayInMySelf, zhang.StayStatus);
                Room sunny = zhang.Rooms[0];
                Assert.Equal(101, sunny.RoomID);
                Assert.Equal("三环", sunny.Position);
                Assert.Equal(200, sunny.Area);
                Assert.True(sunny.IsILive);
                Assert.InRange(sunny.MyStayTime, 7900, 8100);
                RoomFriend guest = sunny.RoomFriends.Single();
                Assert.Equal(1002, guest.FriendID);
                Assert.Equal("李四", guest.FriendName);
                Assert.InRange(guest.StayTime, 10740, 10900);
                Room sea = zhang.Rooms[1];
                Assert.Equal(new[] { 102, 1 }, new[] { sea.RoomID, sea.PageNum });
                Assert.Equal(4, sea.CanLiveNum);
                Assert.False(sea.IsILive);

                HouseHelper li = Opened(site, "1002", out html);
                Account lisi = li.GetAccountStatus(html);
                Assert.Equal(EnumStayStatus.StayInFriend, lisi.StayStatus);
                Assert.Equal(1001, lisi.LiveInFriendID);
                Assert.Equal("张三", lisi.LiveInFriendName);
                Assert.Equal(new[] { 101, 102 }, li.GetRoomList("1001"));
                Assert.InRange(li.GetMyStayTime("1002", "1001"), 10740, 10900);
                Assert.Equal(int.MaxValue, li.GetMyStayTime("1002", "1003"));
            }
        }

        [Fact]
        public void FriendListsGiveSexAndWhoSleepsOnTheStreet()
        {
            using (StandIn site = new StandIn())
            {
                string html;
                HouseHelper zhang = Opened(site, "1001", out html);
                var friends = zhang.GetHouseFriend();
                Assert.Equal(new[] { "李四", "1" }, friends["1002"]);
                Assert.Equal(new[] { "王五", "0" }, friends["1003"]);
                Assert.Empty(zhang.GetStayFreeList());

                Assert.True(zhang.DriveAway("1002", "101").IsSuccess);
                Assert.Equal(new[] { "1002" }, zhang.GetStayFreeList().Keys);
            }
        }

        [Fact]
        public void StayMovesInOrTellsWhyNot()
        {
            using (StandIn site = new StandIn(w => w.AccountByUid("1002").SetAttribute("friends", "")))
            {
                string html;
                HouseHelper zhang = Opened(site, "1001", out html);

                // 王五 has stayed in 李四's room for ten minutes only.
                StayHouseNewRet tooSoon = zhang.StayHouse("1003", "1001", "102");
                Assert.Equal("王五(1003) 在好友家还没住满1小时，你现在不能抢他！", tooSoon.GetReturnMsg("1001", "王五", "张三", SEX.BOY));

                site.World.Document.SelectSingleNode("//Resident[@uid='1003']").Attributes["since"].Value = DateTime.Now.AddHours(-2).Ticks.ToString();
                Assert.Equal(100, zhang.GetGrabMoney("1003"));
                site.Game("1001", "House").SetAttribute("cash", "50");
                Assert.Equal("3", zhang.StayHouse("1003", "1001", "102").flag);
                site.Game("1001", "House").SetAttribute("cash", "5000");

                StayHouseNewRet grabbed = zhang.StayHouse("1003", "1001", "102");
                Assert.True(grabbed.IsSuccess);
                Assert.Equal("20", grabbed.cash);
                Account after = zhang.GetAccountStatus(zhang.GetHouseDetailHtml(false, null, out string errMsg));
                Assert.Equal("4900", after.Cash);
                Assert.Equal(1003, after.Rooms[1].RoomFriends.Single().FriendID);

                // Room 101 holds two and has 张三 and 李四; 李四 and 王五 are not friends here.
                StayHouseNewRet full = Opened(site, "1003", out html).StayHouse("1003", "1001", "101");
                Assert.Equal("张三(1001) 的房子已经住满了，你不能入住！", full.GetReturnMsg("1003", "王五", "张三", SEX.BOY));
                Assert.Equal("1", Opened(site, "1002", out html).StayHouse("1002", "1003", "301").flag);
            }
        }

        [Fact]
        public void DriveAwayAndJobs()
        {
            using (StandIn site = new StandIn())
            {
                string html;
                HouseHelper zhang = Opened(site, "1001", out html);
                Assert.Equal("客人 李四(1002) 已经离开你的房间了！", zhang.DriveAway("1002", "102").GetReturnMsg("李四", SEX.GIRL));
                site.Game("1001", "House").SetAttribute("cash", "100");
                Assert.Equal("3", zhang.DriveAway("1002", "101").flag);
                site.Game("1001", "House").SetAttribute("cash", "5000");
                Assert.Equal("你已经把客人 李四(1002) 赶走了！", zhang.DriveAway("1002", "101").GetReturnMsg("李四", SEX.GIRL));
                Assert.Equal("4800", zhang.GetAccountStatus(zhang.GetHouseDetailHtml(false, null, out string errMsg)).Cash);
                Assert.Empty(zhang.GetAccountStatus(zhang.GetHouseDetailHtml(false, null, out errMsg)).Rooms[0].RoomFriends);

                HouseHelper li = Opened(site, "1002", out html);
                Assert.True(li.StayHouse("1002", "1001", "101").IsSuccess);
                Assert.Equal("李四(1002) 还没住满1小时，你不能赶 她 走！", zhang.DriveAway("1002", "101").GetReturnMsg("李四", SEX.GIRL));

                // The unpaid job has the higher id, so it is taken unless notFreeJob is set.
                Assert.True(zhang.DoJob(false, out errMsg));
                Assert.Equal("打工成功：义工(4)，工资：0。", errMsg);
                Assert.True(zhang.DoJob(false, out errMsg));
                Assert.Equal("已经打工了！", errMsg);
                Assert.True(li.DoJob(true, out errMsg));
                Assert.Equal("打工成功：保安(1)，工资：30。", errMsg);
                // 150 to start, 20 housing allowance for moving in, 30 pay.
                Assert.Equal("200", li.GetAccountStatus(li.GetHouseDetailHtml(false, null, out errMsg)).Cash);
                li.AccessGuess();
            }
        }
    }
}
