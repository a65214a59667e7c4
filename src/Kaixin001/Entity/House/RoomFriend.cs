/*
 * A plain record for a friend staying in a house room, holding room and friend IDs, a name, and
 * the time left both as text and as a number. Strings start empty rather than null, and StayTime
 * starts at 0. Nothing keeps StayTimeDesc and StayTime in step.
 */
using System.Net.Json;


namespace SNSHelper.Kaixin001.Entity.House
{
    public class RoomFriend
    {
        private int roomID;
        private int friendID;
        private string friendName = string.Empty;
        private string stayTimeDesc = string.Empty;
        private long stayTime = 0;//剩余停留时间,单位为秒

        public int RoomID { get =>roomID; set => roomID = value; }//房间ID
        public int FriendID { get =>friendID; set => friendID = value; }//朋友ID
        public string FriendName { get => friendName; set => friendName = value; }
        public string StayTimeDesc { get => stayTimeDesc; set => stayTimeDesc = value; }//剩余停留时间
        public long StayTime { get => stayTime; set => stayTime = value; }
    }

}
