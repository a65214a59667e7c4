/*
 * Plain holder for one read of the quiz-game page. Its numeric fields and Status start at -1, and
 * both friend lists stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace SNSHelper.Kaixin001.Entity.Wall
{
    /* 非常礼遇页面数据*/
    public class WallInfo
    {
        public int Meili = -1;
        public int Jifen = -1;
        public int Dengji = -1;
        public int NextNeedJifen = -1;
        public string StatusString = String.Empty;
        public int Status = -1;

        public List<WalledFriendInfo> WalledFriendList;
        public List<WallFriendInfo> CanWallFriendList;
    }
}
