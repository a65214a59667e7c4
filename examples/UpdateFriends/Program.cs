/*
 * Example: syncs the friend lists of every account in SNSAppSetting.xml (next to the program),
 * printing the status lines, and saves the settings with the friends found.
 */
using System;
using SNSHelper.Kaixin001;
using SNSHelper.Setting.Entity;
using SNSHelper.Setting.Provider;

namespace UpdateFriends
{
    public class Program
    {
        public static int Main()
        {
            SNSAppSetting setting = AppSettingProvider.AppSetting;
            foreach (AccountSetting account in setting.AccountSettings)
            {
                Console.WriteLine("== " + account.LoginEmail);
                string errMsg;
                if (GlobalAppHelper.UpdateFriends(account, Console.WriteLine, out errMsg))
                    Console.WriteLine("{0}({1})：{2} 个好友", account.Name, account.UID, account.FriendSettings.Count);
                else
                    Console.WriteLine(errMsg);
            }
            return AppSettingProvider.SaveAppSetting(setting) ? 0 : 1;
        }
    }
}
