/*
 * Holds one room of the house game as plain settable properties, plus a friend list and a resident
 * cap derived from the area. The Area setter is the only place canLiveNum changes, so CanLiveNum
 * always reflects the last area assigned.
 */
using System.Collections.Generic;

namespace SNSHelper.Kaixin001.Entity.House
{
    public class Room
    {
        private string roomName = string.Empty;
        private int roomID;
        private string position = string.Empty;
        private int area;
        private string layer = string.Empty;
        private string price = string.Empty;
        /// <summary>
        /// The default cap of 2 applies until Area is set and matches the lower clamp in the Area
        /// setter.
        /// </summary>
        private int canLiveNum = 2;
        private int needNum;
        private bool isILive;
        private long myStayTime;
        private string myStayTimeDesc = string.Empty;
        private int pageNum;
        private List<RoomFriend> roomFriends = new List<RoomFriend>();

        public int PageNum
        {
            get { return pageNum; }
            set { pageNum = value; }
        }
        public int RoomID
        {
            get { return roomID; }
            set { roomID = value; }
        }
        public string RoomName
        {
            get { return roomName; }
            set { roomName = value; }
        }
        public string Position
        {
            get { return position; }
            set { position = value; }
        }
        public int Area
        {
            get { return area; }
            set 
            {
                area = value;
                // The cap is area divided by 100 with integer division, clamped to 2..6: area 250
                // gives 2, 450 gives 4, 900 gives 9 which clamps to 6, and 0 or a negative area
                // gives 2.
                canLiveNum = area / 100;
                if (canLiveNum < 2)
                    canLiveNum = 2;
                if (canLiveNum > 6)
                    canLiveNum = 6;
            }
        }
        /// <summary>
        /// 楼层
        /// </summary>
        public string Layer
        {
            get { return layer; }
            set { layer = value; }
        }
        public string Price
        {
            get { return price; }
            set { price = value; }
        }
        /// <summary>
        /// 最大人数
        /// </summary>
        public int CanLiveNum
        {
            get { return canLiveNum; }
        }
        /// <summary>
        /// 需要打扫的人数
        /// </summary>
        public int NeedNum
        {
            get { return needNum; }
            set { needNum = value; }
        }
        /// <summary>
        /// 我是否入住
        /// </summary>
        public bool IsILive
        {
            get { return isILive; }
            set { isILive = value; }
        }
        public long MyStayTime
        {
            get { return myStayTime; }
            set { myStayTime = value; }
        }
        public string MyStayTimeDesc
        {
            get { return myStayTimeDesc; }
            set { myStayTimeDesc = value; }
        }
        /// <summary>
        /// Read-only reference to the list created with the object, so it is never null; callers
        /// add or remove friends on it directly.
        /// </summary>
        public List<RoomFriend> RoomFriends
        {
            get { return roomFriends; }
        }
    }
}
