/*
 * Holds the global settings and the per-account settings, and finds an account's settings by its
 * login email.
 */
using System;
using System.Collections.Generic;

namespace SNSHelper.Setting.Entity
{
    /// <summary>
    /// 应用配置
    /// </summary>
    public class SNSAppSetting
    {
        private GlobalSetting globalSetting = new GlobalSetting();

        private List<AccountSetting> accountSettings = new List<AccountSetting>();

        /// <summary>
        /// 全局配置
        /// </summary>
        public GlobalSetting GlobalSetting
        {
            get { return globalSetting; }
            set { globalSetting = value; }
        }

        /// <summary>
        /// 帐户配置
        /// </summary>
        public List<AccountSetting> AccountSettings
        {
            get { return accountSettings; }
            set { accountSettings = value; }
        }

        /// <summary>
        /// 获取指定Email的帐户配置
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public AccountSetting GetAccountSetting(string email)
        {
            // Returns the first account whose LoginEmail matches, ignoring case under the current
            // culture, or null if none does.
            return this.accountSettings.Find(a=> a.LoginEmail.Equals(email, StringComparison.CurrentCultureIgnoreCase));
        }
    }
}
