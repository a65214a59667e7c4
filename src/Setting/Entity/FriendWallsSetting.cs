/*
 * Per-friend options for the walls game. IsEscape "Y" always ends this friend's action on the
 * account, "N" never does, and any other value follows the account's IsAutoEscape.
 */
namespace SNSHelper.Setting.Entity
{
    public class FriendWallsSetting
    {
        private string isEscape = string.Empty;

        public string IsEscape
        {
            get
            {
                return this.isEscape;
            }
            set
            {
                this.isEscape = value;
            }
        }
    }
}
