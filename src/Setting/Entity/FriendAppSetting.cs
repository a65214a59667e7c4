/*
 * Groups one settings section per game for a single friend, each created eagerly so a new friend
 * has all of them without null checks.
 */
namespace SNSHelper.Setting.Entity
{
    public class FriendAppSetting
    {
        private FriendParkingSetting friendParkingSetting = new FriendParkingSetting();
        private FriendSlaveSetting friendSlaveSetting = new FriendSlaveSetting();
        private FriendHouseSetting friendHouseSetting = new FriendHouseSetting();
        private FriendGardenSetting friendGardenSetting = new FriendGardenSetting();
        private FriendBitterSetting friendBitterSetting = new FriendBitterSetting();
        private FriendWallsSetting friendWallsSetting = new FriendWallsSetting();

        public FriendParkingSetting FriendParkingSetting
        {
            get
            {
                return this.friendParkingSetting;
            }
            set
            {
                this.friendParkingSetting = value;
            }
        }

        public FriendSlaveSetting FriendSlaveSetting
        {
            get
            {
                return this.friendSlaveSetting;
            }
            set
            {
                this.friendSlaveSetting = value;
            }
        }

        public FriendHouseSetting FriendHouseSetting
        {
            get
            {
                return this.friendHouseSetting;
            }
            set
            {
                this.friendHouseSetting = value;
            }
        }

        public FriendGardenSetting FriendGardenSetting
        {
            get
            {
                return this.friendGardenSetting;
            }
            set
            {
                this.friendGardenSetting = value;
            }
        }

        public FriendBitterSetting FriendBitterSetting
        {
            get
            {
                return this.friendBitterSetting;
            }
            set
            {
                this.friendBitterSetting = value;
            }
        }

        public FriendWallsSetting FriendWallsSetting
        {
            get
            {
                return this.friendWallsSetting;
            }
            set
            {
                this.friendWallsSetting = value;
            }
        }
    }
}
