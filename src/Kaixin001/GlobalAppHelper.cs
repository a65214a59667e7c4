/*
 * Builds the shared network objects that the helpers use, and syncs an account's friend list into
 * its settings. GetUtility creates a Utility from the global settings. GetHttpHelper copies that
 * Utility's cookies, retry count, delay and proxy values into an HttpHelper. UpdateFriends logs
 * in, stores the account's own details, merges two friend lists from the server into
 * FriendSettings through UpdateFriendList, reports progress through the optional showStatus
 * callback, and logs out.
 */
using System;
using System.Collections.Generic;
using SNSHelper.Setting.Provider;
using SNSHelper.Setting.Entity;
using SNSHelper.Common;
using SNSHelper.Common.Enum;

namespace SNSHelper.Kaixin001
{
    public class GlobalAppHelper : AppHelperBase
    {
        /// <summary>
        /// Returns false only for a null account or for a login that fails or throws. Fetch
        /// problems after login are reported through showStatus, and the method still returns true.
        /// </summary>
        public static bool UpdateFriends(AccountSetting account, ShowStatusMethod showStatus, out string errMsg)
        {
            errMsg = "";

            if (account == null)
            {
                errMsg = "account 不能为空！";
                return false;
            }

            string loginEmail = account.LoginEmail;
            string loginPassword = account.LoginPassword;
            if (showStatus != null)
            {
                showStatus("正在登录...");
            }
            Utility utility = GetUtility(loginEmail, loginPassword);
            try
            {
                if (!utility.Login())
                {
                    errMsg = "登录失败！";
                    return false;
                }
            }
            catch (Exception ex)
            {
                errMsg = "登录失败：" + ex.Message;
                return false;
            }

            // Only non-empty or known values overwrite the stored account details, so a partial
            // profile read keeps the old ones.
            if (!string.IsNullOrEmpty(utility.UID))
            {
                account.UID = utility.UID;
            }
            if (!string.IsNullOrEmpty(utility.Name))
            {
                account.Name = utility.Name;
            }
            if (utility.Sex != SEX.UNKNOWN)
            {
                account.Sex = EnumUtil.GetSexString(utility.Sex);
            }

            if (showStatus != null)
            {
                showStatus("登录成功！\r\n正在获取好友列表数据...");
            }
            int friendCount = 0;
            Dictionary<string, string[]> friends = utility.GetFriends(out friendCount);
            string msg = "获取好友列表数据完全失败，可能网络连接错误！";
            int addnum = 0;
            int delnum = 0;
            // Stale friends are removed only when the fetch looks complete, meaning the server's
            // total is positive and at least that many entries came back. For example, 120 of 120
            // removes stale friends, while 80 of 120 only adds and updates.
            if (friends.Count > 0)
            {
                bool isRemove = friendCount > 0 && friends.Count >= friendCount;
                UpdateFriendList(account, friends, "logo50", isRemove, ref addnum, ref delnum);

                if (isRemove) msg = "获取好友列表数据成功！";
                else msg = "获取好友列表数据部分失败，没有获得全部的好友列表！";
            }



            if (showStatus != null)
            {
                showStatus(msg + "\r\n正在获取好友性别数据...");
            }
            // The sex pass never removes friends and uses the same add counter, so friends found
            // only in this pass also count as added.
            friends = utility.GetFriendsSex();
            msg = "获取好友性别数据失败，可能网络连接错误，或者您没有添加买房子组件！";
            if (friends.Count > 0)
            {
                UpdateFriendList(account, friends, "sex", false, ref addnum, ref delnum);

                msg = "获取好友性别数据成功！";
            }

            if (showStatus != null)
            {
                showStatus(msg + string.Format("\r\n好友数据获取完毕！\r\n添加 {0} 个好友，删除 {1} 个好友！\r\n正在注销...", addnum, delnum));
            }
            utility.Logout();

            return true;
        }

        /// <summary>
        /// Each value array holds the name at index 0 and, depending on secondType, the Logo50
        /// value or a sex string at index 1. The name is overwritten on every pass.
        /// </summary>
        private static void UpdateFriendList(AccountSetting account, Dictionary<string, string[]> friends
            , string secondType, bool isRemove, ref int addnum, ref int delnum)
        {
            FriendSetting fs;
            foreach (string uid in friends.Keys)
            {
                fs = account.GetFriendSetting(uid);
                if (fs == null)
                {
                    fs = new FriendSetting();
                    fs.UID = uid;
                    account.FriendSettings.Add(fs);
                    addnum++;
                }

                fs.Name = friends[uid][0];
                if (secondType == "logo50")
                {
                    fs.Logo50 = friends[uid][1];
                }
                else if (secondType == "sex")
                {
                    fs.Sex = EnumUtil.GetSexString(friends[uid][1]);
                }
            }

            // Entries are removed by index, and i steps back so that the entry moved into the
            // freed slot is still checked.
            if (isRemove)
            {
                for (int i = 0; i < account.FriendSettings.Count; i++)
                {
                    if (!friends.ContainsKey(account.FriendSettings[i].UID))
                    {
                        account.FriendSettings.RemoveAt(i);
                        i--;
                        delnum++;
                    }
                }
            }
        }

        /// <summary>
        /// Proxy fields are set only when the global setting turns the proxy on; otherwise they
        /// keep the Utility's own values.
        /// </summary>
        public static Utility GetUtility(string loginEmail, string loginPassword)
        {
            Utility utility = new Utility(loginEmail, loginPassword);
            utility.MaxTry = AppSettingProvider.AppSetting.GlobalSetting.MaxTry;
            utility.NetworkDelay = AppSettingProvider.AppSetting.GlobalSetting.NetworkDelay;
            if (AppSettingProvider.AppSetting.GlobalSetting.IsUsingProxy)
            {
                utility.ProxyServer = AppSettingProvider.AppSetting.GlobalSetting.ProxyServer;
                utility.ProxyPort = AppSettingProvider.AppSetting.GlobalSetting.ProxyPort;
                utility.ProxyLoginName = AppSettingProvider.AppSetting.GlobalSetting.ProxyLoginName;
                utility.ProxyLoginPsd = AppSettingProvider.AppSetting.GlobalSetting.ProxyLoginPsd;
            }

            return utility;
        }

        /// <summary>
        /// A negative delay keeps the Utility's NetworkDelay; zero or more overrides it for this
        /// helper only.
        /// </summary>
        public static HttpHelper GetHttpHelper(Utility utility, int delay)
        {
            HttpHelper helper = new HttpHelper(utility.Cookies);
            helper.MaxTry = utility.MaxTry;
            helper.NetworkDelay = utility.NetworkDelay;
            helper.ProxyServer = utility.ProxyServer;
            helper.ProxyPort = utility.ProxyPort;
            helper.ProxyLoginName = utility.ProxyLoginName;
            helper.ProxyLoginPsd = utility.ProxyLoginPsd;
            if (delay >= 0)
            {
                helper.NetworkDelay = delay;
            }

            return helper;
        }
    }
}
