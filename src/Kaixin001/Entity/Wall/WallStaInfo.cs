/*
 * Plain field holder for one account's quiz-game statistics. Meili, Jifen, Dengji and
 * NextNeedJifen start at -1, while uid and WalledFriendCount start at 0.
 */
using System;

namespace SNSHelper.Kaixin001.Entity.Wall
{
    /* 非常礼遇人数统计*/
    public class WallStaInfo
    {
        public int uid;
        public string Email = String.Empty;
        public string accountName;
        public int Meili = -1;
        public int Jifen = -1;
        public int Dengji = -1;
        public int NextNeedJifen = -1;
        public string StatusString = String.Empty;
        public int WalledFriendCount;
    }
}
