/*
 * Plain field holder for one friend; uid starts at -1 and real_name empty.
 */
using System;

namespace SNSHelper.Kaixin001.Entity.Wall
{
    public class WallFriendInfo
    {
        public int uid = -1;
        public string real_name = String.Empty;
        public int online;
        public int status;
        public int last_chance;
    }
}
