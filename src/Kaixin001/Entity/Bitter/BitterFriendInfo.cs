/*
 * A bitter-game friend record. uid and level start at -1 to mark them as unset, strings start
 * empty, and online starts false.
 */
namespace SNSHelper.Kaixin001.Entity.Bitter
{
    public class BitterFriendInfo
    {
        public int uid = -1;// 好友UID
        public string name = string.Empty;// 好友名称
        public string sex = string.Empty;// 好友性别
        public bool online = false;// 是否在线
        public int level = -1;// 级别
    }
}
