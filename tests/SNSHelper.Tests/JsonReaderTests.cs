using System.Net.Json;
using SNSHelper.Kaixin001;
using SNSHelper.Kaixin001.Entity.Bitter;
using SNSHelper.Kaixin001.Entity.Parking;
using Xunit;

namespace SNSHelper.Tests
{
    public class JsonReaderTests
    {
        [Fact]
        public void EntitiesReadTheirMembersFromTheParsedObject()
        {
            JsonObject obj = new JsonTextParser().Parse("{\"money_minute\": 5, \"money_max\": \"800\", \"error\": \"车位已满\"}");

            ConfigInfo config = new ConfigInfo(obj);
            Assert.Equal("5", config.MoneyMinute);
            Assert.Equal("800", config.MoneyMax);
            Assert.Equal("车位已满", new ErrorInfo(obj).Error);
            Assert.Null(new ErrorInfo(new JsonTextParser().Parse("{}")).Error);
        }

        [Fact]
        public void BiteRepliesBecomeReturnResults()
        {
            BitterHelper helper = new BitterHelper(new Utility("a@example.com", "x"));

            ReturnResult good = helper.GetRetResult("{ \"ret\": \"65011102\", \"prompt\": \"<b>体力不足</b>\" }");
            Assert.Equal("65011102", good.ret);
            Assert.Equal("体力不足", good.prompt);

            ReturnResult noPrompt = helper.GetRetResult("{ret: 1}");
            Assert.Equal("1", noPrompt.ret);
            Assert.Equal(string.Empty, noPrompt.prompt);

            ReturnResult shortReply = helper.GetRetResult("{}");
            Assert.Equal("网络错误", shortReply.ret);
        }
    }
}
