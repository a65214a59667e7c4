using System.Collections.Generic;
using System.Linq;
using SNSHelper.Common;
using SNSHelper.Setting.Entity;
using SNSHelper.Setting.Provider;
using Xunit;

namespace SNSHelper.Tests
{
    public class PinyinTests
    {
        [Fact]
        public void FriendsAreFoundByNameUidInitialsAndFullPinyin()
        {
            SettingFiles.Write(AppSettingProvider.SNSAppSettingFileName, @"<?xml version=""1.0"" encoding=""utf-8""?>
<Settings><GlobalSetting /><AccountSettings><AccountSetting><LoginEmail>a@example.com</LoginEmail><FriendSettings>
<FriendSetting><UID>1001</UID><Name>张三</Name></FriendSetting>
<FriendSetting><UID>1002</UID><Name>李四</Name></FriendSetting>
</FriendSettings></AccountSetting></AccountSettings></Settings>");
            AccountSetting account = AppSettingProvider.AppSetting.AccountSettings[0];

            Assert.Equal("1001", account.GetFriendSettings("张").Single().UID);
            Assert.Equal("1002", account.GetFriendSettings("1002").Single().UID);
            Assert.Equal("1001", account.GetFriendSettings("zs").Single().UID);
            Assert.Equal("1001", account.GetFriendSettings("ZhangSan").Single().UID);
            Assert.Equal("1002", account.GetFriendSettings("lisi").Single().UID);
            Assert.Empty(account.GetFriendSettings("ww"));

            account.GetFriendSetting("1002").Name = "王五";
            Assert.Equal("1002", account.GetFriendSettings("ww").Single().UID);
            SettingFiles.Write(AppSettingProvider.SNSAppSettingFileName, null);
        }

        [Fact]
        public void ACharacterWithTwoReadingsGivesBothSpellings()
        {
            List<string> quanpins, jianpins;
            PinyinHelper.GetPinyinArray("重庆", out quanpins, out jianpins);

            Assert.Contains("zhongqing", quanpins);
            Assert.Contains("chongqing", quanpins);
            Assert.Contains("cq", jianpins);
            Assert.Contains("zq", jianpins);
            PinyinHelper.GetPinyinArray("绿", out quanpins, out jianpins);
            Assert.Contains("lv", quanpins);
        }
    }
}
