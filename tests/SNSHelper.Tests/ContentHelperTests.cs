using SNSHelper.Common;
using Xunit;

namespace SNSHelper.Tests
{
    public class ContentHelperTests
    {
        [Fact]
        public void CutsBetweenMarkersAndReportsTheOffsetPastTheEnd()
        {
            int index;
            Assert.Equal("42", ContentHelper.GetMidString("a[42]b[7]", "[", "]", out index));
            Assert.Equal(5, index);
            Assert.Equal(7, ContentHelper.GetMidInteger("a[42]b[7]".Substring(index), "[", "]"));
            Assert.Null(ContentHelper.GetMidString("a[42", "[", "]", out index));
            Assert.Equal(0, index);
            Assert.Null(ContentHelper.GetMidString(null, "[", "]"));
            Assert.Equal(-1, ContentHelper.GetMidInteger("a[x]", "[", "]"));
            Assert.True(ContentHelper.GetInteger(null) <= 0);
        }

        [Fact]
        public void ReadsTokensTextAndDurations()
        {
            Assert.Equal("ab_12", ContentHelper.GetVerifyCode("<script>var g_verify = \"ab_12\";</script>"));
            Assert.Equal("现在是自由身了", ContentHelper.NoHtml(" <b>现在是<i>自由身</i>了</b> "));
            Assert.Equal(string.Empty, ContentHelper.NoHtml(null));
            Assert.Equal(3415581L, ContentHelper.TimeStr2Int("3415581秒"));
            Assert.Equal(7980L, ContentHelper.TimeStr2Int("2小时13分钟"));
            Assert.Equal(90061L, ContentHelper.TimeStr2Int("已休息1天1小时1分1秒"));
            Assert.Equal("Xy9", ScriptHelper.GetAccCode_Re("<script>var acc = \"Xy9\";</script>"));
        }
    }
}
