/*
 * Tracks the current player's bitter-game state. BitterStatus starts at Unknown, and its values
 * count up from 0. Every count and ID in BitterInfo starts at -1, not 0, so it shows a value that
 * has not been read yet. A rest invitation sent and one received each keep their own ID, name and
 * time, plus an acceptance flag.
 */
using SNSHelper.Kaixin001.Entity.Bitter;

namespace SNSHelper.Kaixin001.Entity.Bitter
{
    public enum BitterStatus
    {
        /// <summary>
        /// Being 0, Unknown is also default(BitterStatus); Normal, Resting and NoLife follow as 1,
        /// 2 and 3.
        /// </summary>
        Unknown = 0,
        Normal, // 正常
        Resting,// 休息中
        NoLife // 没有生命了
    }

    public class BitterInfo
    { 
        public bool restAgree = false;// 已经发起的休息请求是否已被接受
        public bool beRestAgree = false;// 已接受的休息请求是否已开始（因为可以延后开始）

        public BitterStatus bitterStatus = BitterStatus.Unknown;// 当前状态信息

        public int ryzs = -1;// 人憎数量
        public int ryzshypm = -1;// 人憎好友排名
        public int bzryxz = -1;// 被人憎下载数量
        public int bzryxzhypm = -1;// 被人憎下载数量好友排名

        public int tili = -1;// 体力
        public int level = -1;// 级别
        public int nextLevelNeedCount = -1;// 转向下一级别需要的人憎数量

        public string statusString = string.Empty;// 状态字符串

        public int restUID = -1;// 发起休息邀请的ID
        public string restName = string.Empty;// 发起休息邀请的名字
        public long restTime = -1;// 发起休息时间（休息开始时间，可能随时间变化等待接受）
        public int beRestUID = -1;// 接受休息邀请的ID
        public string beRestName = string.Empty;// 接受休息邀请的名字
        public long beRestTime = -1;// 接受休息邀请的时间

        public string myInfo = string.Empty;// 我给自己的话
    }
}
