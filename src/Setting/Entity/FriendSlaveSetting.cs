/*
 * Per-friend section of the slave game. It holds no options yet; the settings file keeps an
 * empty element for it.
 */
namespace SNSHelper.Setting.Entity
{
    public class FriendSlaveSetting
    {
    }
}
