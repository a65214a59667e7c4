/*
 * State snapshot with public fields. The three counts start at -1, which marks them as not yet
 * filled in and distinct from a real zero.
 */
namespace SNSHelper.Kaixin001.Entity.House
{
    public class HouseStaInfo
    {
        public int Cash;
        public int AllMoney;
        public string City = string.Empty;
        public string Email = string.Empty;
        public string Name = string.Empty;
        public int RoomCount = -1;
        public int CanLiveNum = -1;
        public int HasLiveNum = -1;
        public int UID;
    }
}
