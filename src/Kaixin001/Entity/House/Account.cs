/*
 * Holds one house-game account: money and city as strings, an owned room list, and where the user
 * currently stays. GetLiveStatusText turns StayStatus, plus the friend fields when the user is at
 * a friend's, into a display sentence.
 */
namespace SNSHelper.Kaixin001.Entity.House
{
    using SNSHelper.Common.Enum;
    using System.Collections.Generic;

    public class Account
    {
        private string cash = string.Empty;
        private string allMoney = string.Empty;
        private string name = string.Empty;
        private string city = string.Empty;
        /// <summary>
        /// Created once and exposed without a setter, so callers fill or clear this list in place
        /// but cannot replace it.
        /// </summary>
        private List<Room> rooms = new List<Room>();
        private EnumStayStatus stayStatus;
        private int liveInFriendID;
        private string liveInFriendName = string.Empty;

        public string Cash
        {
            get
            {
                return this.cash;
            }
            set
            {
                this.cash = value;
            }
        }

        public string AllMoney
        {
            get
            {
                return this.allMoney;
            }
            set
            {
                this.allMoney = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Maps each known stay status to a fixed sentence. For StayInFriend the friend's name and
        /// numeric ID are inserted, e.g. ID 123 gives "…name(123)…". Any other enum value falls
        /// through to the unknown-status text.
        /// </summary>
        public string GetLiveStatusText()
        {
            switch (this.stayStatus)
            {
                case EnumStayStatus.StayFree:
                    return "我目前露宿街头";

                case EnumStayStatus.StayInMySelf:
                    return "我目前住在自己家";

                case EnumStayStatus.StayInFriend:
                    return ("我目前住在 " + this.liveInFriendName + "(" + this.liveInFriendID + ") 家");
            }
            return "入住状态未知";
        }

        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                this.city = value;
            }
        }

        public List<Room> Rooms
        {
            get
            {
                return this.rooms;
            }
        }

        public EnumStayStatus StayStatus
        {
            get
            {
                return this.stayStatus;
            }
            set
            {
                this.stayStatus = value;
            }
        }

        public int LiveInFriendID
        {
            get
            {
                return this.liveInFriendID;
            }
            set
            {
                this.liveInFriendID = value;
            }
        }

        public string LiveInFriendName
        {
            get
            {
                return this.liveInFriendName;
            }
            set
            {
                this.liveInFriendName = value;
            }
        }
    }
}
