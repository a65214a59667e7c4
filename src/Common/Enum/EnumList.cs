/*
 * Shared enumerations: car colour, house-stay status, friend list and friend type, the reply flags
 * for stay and drive-away requests, and profile sex and action types. None gives explicit values
 * past the first, so members count up in declaration order.
 */
using System;

namespace SNSHelper.Common.Enum
{
    public enum EnumCarColor
    {
        /// <summary>
        /// Random is 0, the default; the colours after it are 1 to 6, so reordering them changes
        /// any stored numbers.
        /// </summary>
        Random = 0,
        White,
        Silver,
        Black,
        Red,
        Blue,
        Yellow,
    }

    //统一口径
    public enum EnumStayStatus
    {
        StayUnknown = 0,
        StayInMySelf,//住在自己偷的房间
        StayInFriend,//住在朋友偷的房间
        StayFree,//没住客栈
    }
    public enum EnumFriendListType
    {
        /// <summary>
        /// WhiteList is 0, so an unset EnumFriendListType reads as WhiteList, not Normal.
        /// </summary>
        WhiteList = 0,
        Normal,
        BlackList,
        Not,
    }
    public enum EnumFriendType
    {
        Normal = 0,
        Master,// 师傅
        Slave,// 登登
    }
    /// <summary>
    /// 接口返回的状态标志
    /// </summary>
    public enum EnumStayHouseNewRetFlag
    {
        /// <summary>
        /// Success is 0 without saying so. Each later flag takes the next number, so adding a
        /// member in the middle moves every value after it.
        /// </summary>
        Success, // 成功
        NotFriend, //不是朋友关系
        AlreadyStay,//	已在当前房间入住
        NotEnoughMoney, //	金币不足
        RoomFull,//	该房间已经住满了
        LessThanOneHour,//再入住客栈一次最少要间隔1个小时哦
        IllegalOperation,//非法操作
        StayContinuous,//该房间暂不接受连续入住的请求
        NetworkBusy//网络繁忙，请稍后再试
    }

    /// <summary>
    /// 驱逐卡返回结果
    /// </summary>
    public enum EnumDriveAwayRetFlag
    {
        Success, // 成功
        AlreadyLeft,// 客人已离开
        NotEnoughOneHour, //客人已入住没满一小时
        NotEnoughMoney, // 金币不足
    }

    /// <summary>
    /// K岁真人历史性别
    /// </summary>
    public enum SEX
    {
        /// <summary>
        /// BOY is 0, so an unset SEX reads as BOY, not UNKNOWN.
        /// </summary>
        BOY,
        GIRL,
        UNKNOWN
    }

    /// <summary>
    /// K岁真人对应行为类型
    /// </summary>
    public enum TrueManActionType
    {
        /// <summary>
        /// UNKNOWN comes first, so it is 0 and also the default.
        /// </summary>
        UNKNOWN,
        GOOD,
        BAD
    }
}
