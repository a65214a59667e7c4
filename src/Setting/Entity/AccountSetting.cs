/*
 * Stores everything kept for one login: credentials and profile strings, runtime bookkeeping,
 * per-game settings and a list of friend settings. The three nested members are created eagerly,
 * so a new instance never has them null unless a setter assigns null. The lookup methods search
 * friendSettings in place and return the stored objects, not copies.
 */
namespace SNSHelper.Setting.Entity
{
    using System;
    using SNSHelper.Common.Enum;
    using System.Collections.Generic;

    public class AccountSetting
    {
        private string loginEmail = string.Empty;
        private string loginPassword = string.Empty;
        private string uid = string.Empty;
        private string name = string.Empty;
        /// <summary>
        /// Accounts default to being operated on. Callers must clear this explicitly to skip one.
        /// </summary>
        private bool isOperate = true;
        /// <summary>
        /// Stored as the string EnumUtil produces for SEX.UNKNOWN, not as the enum itself.
        /// </summary>
        private string sex = EnumUtil.GetSexString(SEX.UNKNOWN);
        private AccountRuntimeSetting accountRuntimeSetting = new AccountRuntimeSetting();
        private AccountAppSetting accountAppSetting = new AccountAppSetting();
        private List<FriendSetting> friendSettings = new List<FriendSetting>();

        public AccountRuntimeSetting AccountRuntimeSetting
        {
            get
            {
                return this.accountRuntimeSetting;
            }
            set
            {
                this.accountRuntimeSetting = value;
            }
        }

        public AccountAppSetting AccountAppSetting
        {
            get
            {
                return this.accountAppSetting;
            }
            set
            {
                this.accountAppSetting = value;
            }
        }

        public List<FriendSetting> FriendSettings
        {
            get
            {
                return this.friendSettings;
            }
            set
            {
                this.friendSettings = value;
            }
        }

        /// <summary>
        /// Returns the first friend whose FriendType maps to Master, or null if none does. If
        /// several match, list order decides.
        /// </summary>
        public FriendSetting GetMaster()
        {
            return this.friendSettings.Find(f => EnumUtil.GetFriendType(f.FriendType) == EnumFriendType.Master);
        }

        /// <summary>
        /// Exact, case-sensitive UID comparison, returning the first match or null.
        /// </summary>
        public FriendSetting GetFriendSetting(string uid)
        {
            return this.friendSettings.Find(f => f.UID == uid);

        }

        /// <summary>
        /// Lowercases the key and matches it against the lowercased name, the UID, and each
        /// short-form or full-form name entry. Those entries and the UID are not lowercased, so
        /// only lowercase text in them can match. An empty key matches every friend because every
        /// string contains "". A null key throws on ToLower.
        /// </summary>
        public List<FriendSetting> GetFriendSettings(string key)
        {
            return this.friendSettings.FindAll(fs => (fs.Name.ToLower().Contains(key.ToLower()) || fs.UID.Contains(key.ToLower())) || (!string.IsNullOrEmpty(fs.FriendRuntimeSetting.NameJianPins.Find(s => s.Contains(key.ToLower()))) || !string.IsNullOrEmpty(fs.FriendRuntimeSetting.NameQuanPins.Find(s => s.Contains(key.ToLower())))));
        }

        /// <summary>
        /// Per-account switch, stored as a bool here, unlike the string-typed IsOperate on the
        /// per-game settings.
        /// </summary>
        public bool IsOperate
        {
            get
            {
                return this.isOperate;
            }
            set
            {
                this.isOperate = value;
            }
        }

        public string LoginEmail
        {
            get
            {
                return this.loginEmail;
            }
            set
            {
                this.loginEmail = value;
            }
        }

        public string LoginPassword
        {
            get
            {
                return this.loginPassword;
            }
            set
            {
                this.loginPassword = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string Sex
        {
            get
            {
                return this.sex;
            }
            set
            {
                this.sex = value;
            }
        }

        public string UID
        {
            get
            {
                return this.uid;
            }
            set
            {
                this.uid = value;
            }
        }
    }
}
