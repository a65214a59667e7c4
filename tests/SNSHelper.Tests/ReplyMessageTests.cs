using SNSHelper.Common.Enum;
using SNSHelper.Kaixin001;
using Xunit;

namespace SNSHelper.Tests
{
    public class ReplyMessageTests
    {
        [Fact]
        public void DriveAwayMessagesUseTheGuestsPronoun()
        {
            Assert.Equal("小明(1002) 还没住满1小时，你不能赶 他 走！", new DriveAwayRet("1002", "2").GetReturnMsg("小明", SEX.BOY));
            Assert.Equal("你的现金不够200元，不能赶 她 走！", new DriveAwayRet("1002", "3").GetReturnMsg("小红", SEX.GIRL));
            Assert.True(new DriveAwayRet("1002", "0").IsSuccess);
            Assert.Equal(string.Empty, new DriveAwayRet("1002", "9").GetReturnMsg("小红", SEX.GIRL));
        }

        [Fact]
        public void StayMessagesDependOnWhoMovesWhere()
        {
            // A friend brought into my house, me moving home, me moving into a friend's house.
            Assert.StartsWith("你将 李四(1002) 抢到", new StayHouseNewRet("1002", "1001", "0", "300", "0").GetReturnMsg("1001", "李四", "张三", SEX.GIRL));
            Assert.Equal("你搬进自己的房子里住了！原房东获得租金 300 元。 ", new StayHouseNewRet("1001", "1001", "0", "300%23x", "0").GetReturnMsg("1001", "张三", "张三", SEX.BOY));
            Assert.Contains("数额为：50 元", new StayHouseNewRet("1001", "1003", "0", "300", "50").GetReturnMsg("1001", "张三", "王五", SEX.BOY));
            Assert.Equal("李四(1002) 在好友家还没住满1小时，你现在不能抢他！", new StayHouseNewRet("1002", "1001", "5", "0", "0").GetReturnMsg("1001", "李四", "张三", SEX.BOY));
            Assert.False(new StayHouseNewRet("1002", "1001", "3", "0", "0").IsSuccess);
        }
    }
}
