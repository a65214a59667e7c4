/*
 * Plain field holder for one friend entry; fuid, walledTimes and endhour start at -1.
 */
using System;

namespace SNSHelper.Kaixin001.Entity.Wall
{
    public class WalledFriendInfo
    {
        public int fuid = -1;
        public string name = String.Empty;
        public int walledTimes = -1;
        public int endhour = -1;
        public string text_cont = String.Empty;
    }
}
