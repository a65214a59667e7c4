/*
 * Groups one settings object per game under a single account. Every game section is created
 * eagerly with its own defaults, so a freshly built account has all of them available without null
 * checks. Each section derives from AccountAppBaseSetting and so also carries IsOperate and
 * IsAutoInstall. The setters replace a section wholesale, and assigning null would remove it for
 * later readers.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountAppSetting
    {
        /// <summary>
        /// Each section starts from its own class defaults, so changing a default there changes
        /// every new account.
        /// </summary>
        private AccountWallsSetting accountWallsSetting = new AccountWallsSetting();
        private AccountTrueManSetting accountTrueManSetting = new AccountTrueManSetting();
        private AccountParkingSetting accountParkingSetting = new AccountParkingSetting();
        private AccountHouseSetting accountHouseSetting = new AccountHouseSetting();
        /// <summary>
        /// This section adds nothing beyond the base class settings.
        /// </summary>
        private AccountGardenSetting accountGardenSetting = new AccountGardenSetting();
        private AccountSlaveSetting accountSlaveSetting = new AccountSlaveSetting();
        private AccountBitterSetting accountBitterSetting = new AccountBitterSetting();

        /// <summary>
        /// The setters store whatever object they receive, so one section instance could end up
        /// shared between accounts if a caller assigns it that way.
        /// </summary>
        public AccountWallsSetting AccountWallsSetting
        {
            get
            {
                return this.accountWallsSetting;
            }
            set
            {
                this.accountWallsSetting = value;
            }
        }

        public AccountTrueManSetting AccountTrueManSetting
        {
            get
            {
                return this.accountTrueManSetting;
            }
            set
            {
                this.accountTrueManSetting = value;
            }
        }

        public AccountParkingSetting AccountParkingSetting
        {
            get
            {
                return this.accountParkingSetting;
            }
            set
            {
                this.accountParkingSetting = value;
            }
        }

        public AccountHouseSetting AccountHouseSetting
        {
            get
            {
                return this.accountHouseSetting;
            }
            set
            {
                this.accountHouseSetting = value;
            }
        }

        public AccountGardenSetting AccountGardenSetting
        {
            get
            {
                return this.accountGardenSetting;
            }
            set
            {
                this.accountGardenSetting = value;
            }
        }

        public AccountSlaveSetting AccountSlaveSetting
        {
            get
            {
                return this.accountSlaveSetting;
            }
            set
            {
                this.accountSlaveSetting = value;
            }
        }

        public AccountBitterSetting AccountBitterSetting
        {
            get
            {
                return this.accountBitterSetting;
            }
            set
            {
                this.accountBitterSetting = value;
            }
        }
    }
}
