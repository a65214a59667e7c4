using System.IO;
using System.Xml;
using SNSHelper.Setting.Entity;
using SNSHelper.Setting.Provider;
using Xunit;

namespace SNSHelper.Tests
{
    public class SettingProviderTests
    {
        const string SettingsXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Settings>
  <GlobalSetting><NetworkDelay>0</NetworkDelay><IsUsingProxy>1</IsUsingProxy><ProxyServer>127.0.0.1</ProxyServer><ProxyPort>8123</ProxyPort></GlobalSetting>
  <AccountSettings>
    <AccountSetting>
      <LoginEmail>zhang@example.com</LoginEmail><LoginPassword>secret1</LoginPassword><UID>1001</UID><IsOperate>False</IsOperate>
      <AccountRuntimeSetting><JobHasDoneDate>2026-12-01</JobHasDoneDate><TruemanHasCaredTime>3</TruemanHasCaredTime></AccountRuntimeSetting>
      <AccountAppSetting>
        <AccountHouseSetting><City>上海</City><NotFreeJob>1</NotFreeJob></AccountHouseSetting>
        <AccountWallsSetting><IsAutoEscape>0</IsAutoEscape></AccountWallsSetting>
      </AccountAppSetting>
      <FriendSettings>
        <FriendSetting><UID>1002</UID><Name>李四</Name><Sex>女</Sex>
          <FriendAppSetting><FriendWallsSetting><IsEscape>N</IsEscape></FriendWallsSetting></FriendAppSetting>
        </FriendSetting>
        <FriendSetting><UID>1003</UID><Name>王五</Name></FriendSetting>
      </FriendSettings>
    </AccountSetting>
  </AccountSettings>
</Settings>";

        [Fact]
        public void LoadsAccountsFriendsAndGameSections()
        {
            // A broken file gives no settings to save over it, and is read again once mended.
            SettingFiles.Write(AppSettingProvider.SNSAppSettingFileName, "<Settings><GlobalSetting>");
            Assert.Null(AppSettingProvider.AppSetting);
            File.WriteAllText(SettingFiles.PathOf(AppSettingProvider.SNSAppSettingFileName), SettingsXml);

            SNSAppSetting setting = AppSettingProvider.AppSetting;

            Assert.True(setting.GlobalSetting.IsUsingProxy);
            Assert.Equal(8123, setting.GlobalSetting.ProxyPort);
            AccountSetting account = setting.GetAccountSetting("ZHANG@example.com");
            Assert.Equal("secret1", account.LoginPassword);
            Assert.False(account.IsOperate);
            Assert.Equal("2026-12-01", account.AccountRuntimeSetting.JobHasDoneDate);
            Assert.Equal(3, account.AccountRuntimeSetting.TruemanHasCaredTime);
            Assert.Equal("上海", account.AccountAppSetting.AccountHouseSetting.City);
            Assert.True(account.AccountAppSetting.AccountHouseSetting.NotFreeJob);
            Assert.Equal(3, account.AccountAppSetting.AccountHouseSetting.MoveHour);
            Assert.False(account.AccountAppSetting.AccountWallsSetting.IsAutoEscape);
            Assert.Equal(2, account.FriendSettings.Count);
            Assert.Equal("女", account.GetFriendSetting("1002").Sex);
            Assert.Equal("N", account.GetFriendSetting("1002").FriendAppSetting.FriendWallsSetting.IsEscape);
            Assert.Equal("王五", account.GetFriendSetting("1003").Name);
        }

        [Fact]
        public void SaveEncryptsPasswordsAndLoadsBackTheSame()
        {
            SettingFiles.Write(AppSettingProvider.SNSAppSettingFileName, SettingsXml);
            SNSAppSetting setting = AppSettingProvider.AppSetting;

            Assert.True(AppSettingProvider.SaveAppSetting(setting));

            string saved = File.ReadAllText(SettingFiles.PathOf(AppSettingProvider.SNSAppSettingFileName));
            Assert.DoesNotContain("secret1", saved);
            Assert.DoesNotContain("FriendRuntimeSetting", saved);
            Assert.Equal("secret1", setting.AccountSettings[0].LoginPassword);

            AppSettingProvider.AppSetting = null;
            AccountSetting account = AppSettingProvider.AppSetting.GetAccountSetting("zhang@example.com");
            Assert.True(AppSettingProvider.AppSetting.GlobalSetting.IsEncryptPassword);
            Assert.Equal("secret1", account.LoginPassword);
            Assert.Equal("上海", account.AccountAppSetting.AccountHouseSetting.City);
            Assert.False(account.AccountAppSetting.AccountWallsSetting.IsAutoEscape);
            Assert.Equal("N", account.GetFriendSetting("1002").FriendAppSetting.FriendWallsSetting.IsEscape);
            Assert.Equal(new[] { "1002", "1003" }, account.FriendSettings.ConvertAll(f => f.UID));
        }

        [Fact]
        public void AppSettingSectionsConvertToXmlNodesAndBack()
        {
            AccountSetting account = new AccountSetting();
            account.AccountAppSetting.AccountHouseSetting.City = "广州";
            account.AccountAppSetting.AccountTrueManSetting.IsAutoAddTrueMan = true;
            FriendSetting friend = new FriendSetting();
            friend.FriendAppSetting.FriendWallsSetting.IsEscape = "Y";

            XmlNode accountNode = AppSettingProvider.GetAccountAppSettingXmlNodeFromAccountSetting(account);
            XmlNode friendNode = AppSettingProvider.GetFriendAppSettingXmlNodeFromFriendSetting(friend);
            AccountAppSetting accountBack = AppSettingProvider.GetAccountAppSettingFromXmlNode(accountNode);
            FriendAppSetting friendBack = AppSettingProvider.GetFriendAppSettingFromXmlNode(friendNode);

            Assert.Equal(7, accountNode.ChildNodes.Count);
            Assert.Equal("广州", accountBack.AccountHouseSetting.City);
            Assert.True(accountBack.AccountTrueManSetting.IsAutoAddTrueMan);
            Assert.Equal(6, friendNode.ChildNodes.Count);
            Assert.Equal("Y", friendBack.FriendWallsSetting.IsEscape);
        }
    }
}
