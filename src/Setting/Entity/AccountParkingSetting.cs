/*
 * Holds one account's parking-game preferences as private fields with built-in defaults, each
 * exposed through a plain read-write property. The defaults start team departures between hours 16
 * and 18, add fuel, race with the first car, bump, park and buy up to 10 spaces, while founding a
 * team, a first match, waiting for a match and calling the police start switched off. No setter
 * checks its value, so hour windows, retry counts and money thresholds hold whatever a caller
 * assigns.
 */
using System;

namespace SNSHelper.Setting.Entity
{
    /// <summary>
    /// Adds parking-only settings on top of what AccountAppBaseSetting carries.
    /// </summary>
    public class AccountParkingSetting : AccountAppBaseSetting
    {
        ////////////////////////////////////////////////抢车位设置
        //抢车位车队发车设置
        private bool teamBeginWhileMaxOil = true;//满加油前是否发车
        /// <summary>
        /// Together with teamBeginMaxHour this makes a 16 to 18 window by default; nothing here
        /// checks that the minimum stays at or below the maximum.
        /// </summary>
        private int teamBeginMinHour = 16;//车队发车 起始小时
        private int teamBeginMaxHour = 18;//终止
        //抢车位车队设置
        private string teamCarName = "荣威550特别版";
        /// <summary>
        /// The default ID is paired with the default teamCarName, but they are separate fields, so
        /// changing one never updates the other.
        /// </summary>
        private int teamCarID = 95;
        private bool addOil = true;
        //抢车赛车设置
        private bool beginMatch = true;//是否首车比赛
        private bool foundTeam = false;//是否创建车队
        private bool initMatch = false;//是否初次比赛
        /// <summary>
        /// The default joins a number and a label with a comma; the property stores the text as
        /// given and never splits or checks it.
        /// </summary>
        private string matchName = "0,随机";
        private int matchTeamCount = 2;//比赛队伍数字
        private bool toMatch = false;//等待比赛
        private int parkRetryTimes = 1;
        /// <summary>
        /// With parkRetryTimes at 1, a failed park gets one more try after a 10000 ms (10 second)
        /// wait by default.
        /// </summary>
        private int parkRetrySleepMillsecond = 10000;
        //碰瓷,日租，停车
        private int parkerIncome = 10;
        private bool isDoPost = true; // 碰瓷
        private bool isDoParking = true; // 停车
        private int minPostMoney = 1000; // 整份碰瓷（停车）
        private int minMoveMoney = 1000; // 移车停车（碰瓷）
        private bool isAutoBuyCar = true; // 自动购买车位
        private int maxBuyCars = 10; // 自动车位上限
        /// <summary>
        /// Filled in when the object is built, from the text EnumUtil.GetCarColorString returns for
        /// EnumCarColor.Random.
        /// </summary>
        private string buyCarColor = SNSHelper.Common.Enum.EnumUtil.GetCarColorString(SNSHelper.Common.Enum.EnumCarColor.Random); // 购车颜色设定
        private string neighborParkSetting = "普通";   // 公共停车位设定（碰瓷,移车,整份）
        /// <summary>
        /// Starts at int.MaxValue, the largest value an int can hold.
        /// </summary>
        private int neighborParkPriority = int.MaxValue; //公共停车位优先级(整份或改车位置)
        private bool isAutoUpdateFree = true;//接车时更新自由车位信息
        private bool isCallPolice = false;//抢到碰瓷车后是否报警        

        //抢车位车队发车设置
        public bool TeamBeginWhileMaxOil { get => teamBeginWhileMaxOil; set => teamBeginWhileMaxOil = value; }
        public int TeamBeginMinHour { get => teamBeginMinHour; set => teamBeginMinHour = value; }
        public int TeamBeginMaxHour { get => teamBeginMaxHour; set => teamBeginMaxHour = value; }
        //抢车位车队设置
        public string TeamCarName { get => teamCarName; set => teamCarName = value; }
        public int TeamCarID { get => teamCarID; set => teamCarID = value; }
        public bool AddOil { get => addOil; set => addOil = value; }
        //抢车赛车设置
        public bool BeginMatch { get => beginMatch; set => beginMatch = value; }     
        public bool FoundTeam { get => foundTeam; set => foundTeam = value; }//创建车队
        public bool InitMatch { get => initMatch; set => initMatch = value; }//初次比赛
        /// <summary>
        /// Its block-bodied getter and setter pass the value straight through, just like the
        /// one-line properties.
        /// </summary>
        public string MatchName //比赛名字设置
        {
            get => matchName;
            set => matchName = value;
        }
        public int MatchTeamCount { get => matchTeamCount; set => matchTeamCount = value; }
        public bool ToMatch { get => toMatch; set => toMatch = value; }//等待比赛
        public int ParkRetryTimes { get => parkRetryTimes; set => parkRetryTimes = value; }
        public int ParkRetrySleepMillsecond { get => parkRetrySleepMillsecond; set => parkRetrySleepMillsecond = value; }
        //碰瓷
        public int ParkerIncome { get => parkerIncome; set => parkerIncome = value; }
        public bool IsCallPolice { get => isCallPolice; set => isCallPolice = value; }
        public bool IsDoPost { get => isDoPost; set => isDoPost = value; }
        public bool IsDoParking { get => isDoParking; set => isDoParking = value; }
        public int MinPostMoney { get => minPostMoney; set => minPostMoney = value; }
        public int MinMoveMoney { get => minMoveMoney; set => minMoveMoney = value; }
        public bool IsAutoBuyCar { get => isAutoBuyCar; set => isAutoBuyCar = value; }
        public int MaxBuyCars { get => maxBuyCars; set => maxBuyCars = value; }
        public string BuyCarColor { get => buyCarColor; set => buyCarColor = value; }
        public string NeighborParkSetting { get => neighborParkSetting; set => neighborParkSetting = value; }
        public int NeighborParkPriority { get => neighborParkPriority; set => neighborParkPriority = value; }
        public bool IsAutoUpdateFree { get => isAutoUpdateFree; set => isAutoUpdateFree = value; }
    }   
}
