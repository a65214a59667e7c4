/*
 * Per-friend section of the house game. It holds no options yet; the settings file keeps an
 * empty element for it.
 */
namespace SNSHelper.Setting.Entity
{
    public class FriendHouseSetting
    {
    }
}
