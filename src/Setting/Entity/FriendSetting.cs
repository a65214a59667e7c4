/*
 * Everything kept for one friend of an account: uid, name, 50px logo, sex and friend type as
 * shown strings, the runtime spellings of the name, and per-game settings. Setting Name keeps the
 * runtime spellings current.
 */
namespace SNSHelper.Setting.Entity
{
    using SNSHelper.Common.Enum;

    public class FriendSetting
    {
        private string uid = string.Empty;
        private string name = string.Empty;
        private string logo50 = string.Empty;
        private string sex = EnumUtil.GetSexString(SEX.UNKNOWN);
        private string friendType = EnumUtil.GetFriendTypeString(EnumFriendType.Normal);
        private FriendRuntimeSetting friendRuntimeSetting = new FriendRuntimeSetting();
        private FriendAppSetting friendAppSetting = new FriendAppSetting();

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

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.friendRuntimeSetting.SetName(value);
            }
        }

        public string Logo50
        {
            get
            {
                return this.logo50;
            }
            set
            {
                this.logo50 = value;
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

        public string FriendType
        {
            get
            {
                return this.friendType;
            }
            set
            {
                this.friendType = value;
            }
        }

        public FriendRuntimeSetting FriendRuntimeSetting
        {
            get
            {
                return this.friendRuntimeSetting;
            }
            set
            {
                this.friendRuntimeSetting = value;
            }
        }

        public FriendAppSetting FriendAppSetting
        {
            get
            {
                return this.friendAppSetting;
            }
            set
            {
                this.friendAppSetting = value;
            }
        }
    }
}
