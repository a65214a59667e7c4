using System;

namespace SNSHelper.Setting.Entity
{
    public class GlobalSetting
    {
        public GlobalSetting(){}
        private string guid = Guid.NewGuid().ToString();

        public string SettingGUID
        {
            get { return guid; }
            set { guid = value; }
        }

        /// <summary>
        /// 验证码输入倒计时
        /// </summary>
        private int verifyCodeInputCountDown = 0;
        /// <summary>
        /// 验证码输入倒计时
        /// </summary>
        public int VerifyCodeInputCountDown
        {
            get { return verifyCodeInputCountDown; }
            set { verifyCodeInputCountDown = value; }
        }
        /// <summary>
        /// 所有帐号先执行完一个步骤再执行下一个
        /// </summary>
        private bool finishOneActionFirstForAllAccount = true;
        /// <summary>
        /// 所有帐号先执行完一个步骤再执行下一个
        /// </summary>
        public bool FinishOneActionFirstForAllAccount
        {
            get { return finishOneActionFirstForAllAccount; }
            set { finishOneActionFirstForAllAccount = value; }
        }

        /// <summary>
        /// 真人网络请求延时
        /// </summary>
        private int networkTrueManDelay = 3000;
        /// <summary>
        /// 真人网络请求延时
        /// </summary>
        public int NetworkTrueManDelay
        {
            get { return networkTrueManDelay; }
            set { networkTrueManDelay = value; }
        }

        /// <summary>
        /// 进也网络请求延时
        /// </summary>
        private int networkBiteDelay = 3000;

        /// <summary>
        /// 进也网络请求延时
        /// </summary>
        public int NetworkBiteDelay
        {
            get { return networkBiteDelay; }
            set { networkBiteDelay = value; }
        }

        /// <summary>
        /// 声望网络请求延时
        /// </summary>
        private int networkWallsDelay = 3000;

        /// <summary>
        /// 声望网络请求延时
        /// </summary>
        public int NetworkWallsDelay
        {
            get { return networkWallsDelay; }
            set { networkWallsDelay = value; }
        }

        /// <summary>
        /// 牵手网络请求延时
        /// </summary>
        private int networkSlaveDelay = 3000;

        /// <summary>
        /// 牵手网络请求延时
        /// </summary>
        public int NetworkSlaveDelay
        {
            get { return networkSlaveDelay; }
            set { networkSlaveDelay = value; }
        }

        /// <summary>
        /// 开心家园网络请求延时
        /// </summary>
        private int networkHouseDelay = 3000;

        /// <summary>
        /// 开心家园网络请求延时
        /// </summary>
        public int NetworkHouseDelay
        {
            get { return networkHouseDelay; }
            set { networkHouseDelay = value; }
        }

        /// <summary>
        /// 开心停车场网络请求延时
        /// </summary>
        private int networkParkingDelay = 3000;

        /// <summary>
        /// 开心停车场网络请求延时
        /// </summary>
        public int NetworkParkingDelay
        {
            get { return networkParkingDelay; }
            set { networkParkingDelay = value; }
        }

        /// <summary>
        /// 通用网络请求延时
        /// </summary>
        private int networkDelay = 3000;

        /// <summary>
        /// 通用网络请求延时
        /// </summary>
        public int NetworkDelay
        {
            get { return networkDelay; }
            set { networkDelay = value; }
        }

        /// <summary>
        /// 加密密码
        /// </summary>
        private bool isEncryptPassword = false;

        /// <summary>
        /// 加密密码
        /// </summary>
        public bool IsEncryptPassword
        {
            get { return isEncryptPassword; }
            set { isEncryptPassword = value; }
        }

        /// <summary>
        /// 自动保存日志
        /// </summary>
        private bool autoSaveLog = true;

        /// <summary>
        /// 自动保存日志
        /// </summary>
        public bool AutoSaveLog
        {
            get { return autoSaveLog; }
            set { autoSaveLog = value; }
        }

        /// <summary>
        /// 自动保存统计信息
        /// </summary>
        private bool autoSaveSummary = true;

        /// <summary>
        /// 自动保存统计信息
        /// </summary>
        public bool AutoSaveSummary
        {
            get { return autoSaveSummary; }
            set { autoSaveSummary = value; }
        }

        /// <summary>
        /// 是否启用代理设置
        /// </summary>
        private bool isUsingProxy = false;
        /// <summary>
        /// 是否启用代理设置
        /// </summary>
        public bool IsUsingProxy
        {
            get { return isUsingProxy; }
            set { isUsingProxy = value; }
        }

        /// <summary>
        /// 代理服务器地址
        /// </summary>
        private string proxyServer = string.Empty;
        /// <summary>
        /// 代理服务器地址
        /// </summary>
        public string ProxyServer
        {
            get { return proxyServer; }
            set { proxyServer = value; }
        }

        /// <summary>
        /// 代理服务器端口
        /// </summary>
        private int proxyPort = 80;
        /// <summary> 
        /// 代理服务器端口
        /// </summary>
        public int ProxyPort
        {
            get { return proxyPort; }
            set { proxyPort = value; }
        }

        /// <summary>
        /// 代理服务器登录名
        /// </summary>
        private string proxyLoginName = string.Empty;
        /// <summary>
        /// 代理服务器登录名
        /// </summary>
        public string ProxyLoginName
        {
            get { return proxyLoginName; }
            set { proxyLoginName = value; }
        }

        /// <summary>
        /// 代理服务器登录密码
        /// </summary>
        private string proxyLoginPsd = string.Empty;

        /// <summary>
        /// 代理服务器登录密码
        /// </summary>
        public string ProxyLoginPsd
        {
            get { return proxyLoginPsd; }
            set { proxyLoginPsd = value; }
        }
        /// <summary>
        /// 最大登录尝试次数，避免密码错误重复登录
        /// </summary>
        private int maxTry = 3;
        /// <summary>
        /// 最大登录尝试次数，避免密码错误重复登录
        /// </summary>
        public int MaxTry
        {
            get { return maxTry; }
            set { maxTry = value; }
        }
        /// <summary>
        /// 正常流程结束后，等待workingInterval秒后启动下一个流程
        /// </summary>
        private int workingInterval = 30;
        /// <summary>
        /// 正常流程结束后，等待workingInterval秒后启动下一个流程
        /// </summary>
        public int WorkingInterval
        {
            get { return workingInterval; }
            set { workingInterval = value; }
        }

        /// <summary>
        /// 开心停车场的刷新周期，刷新周期的倍数
        /// </summary>
        private int parkingIntervalTimes = 7;
        /// <summary>
        /// 开心停车场的刷新周期，刷新周期的倍数
        /// </summary>
        public int ParkingIntervalTimes
        {
            get { return parkingIntervalTimes; }
            set
            {
                if (value > 0)
                {
                    parkingIntervalTimes = value;
                }
            }
        }

        /// <summary>
        /// 开心停车场组队的刷新周期，相对于刷新周期IntervalTimes的倍数，默认为1
        /// </summary>
        private int teamMatchIntervalTimesOfParking = 1;
        /// <summary>
        /// 开心停车场组队的刷新周期，相对于刷新周期IntervalTimes的倍数，默认为1
        /// </summary>
        public int TeamMatchIntervalTimesOfParking
        {
            get { return teamMatchIntervalTimesOfParking; }
            set { teamMatchIntervalTimesOfParking = value; }
        }

        /// <summary>
        /// 开心家园的刷新周期，刷新周期的倍数
        /// </summary>
        private int houseIntervalTimes = 2;
        /// <summary>
        /// 开心家园的刷新周期，刷新周期的倍数
        /// </summary>
        public int HouseIntervalTimes
        {
            get { return houseIntervalTimes; }
            set { houseIntervalTimes = value; }
        }

        /// <summary>
        /// 牵手的刷新周期，刷新周期的倍数
        /// </summary>
        private int slaveIntervalTimes = 6;
        /// <summary>
        /// 牵手的刷新周期，刷新周期的倍数
        /// </summary>
        public int SlaveIntervalTimes
        {
            get { return slaveIntervalTimes; }
            set { slaveIntervalTimes = value; }
        }

        /// <summary>
        /// 声望的刷新周期，刷新周期的倍数
        /// </summary>
        private int wallsIntervalTimes = 9;
        /// <summary>
        /// 声望的刷新周期，刷新周期的倍数
        /// </summary>
        public int WallsIntervalTimes
        {
            get { return wallsIntervalTimes; }
            set { wallsIntervalTimes = value; }
        }

        /// <summary>
        /// 进也的刷新周期，刷新周期的倍数
        /// </summary>
        private int bitterIntervalTimes = 5;
        /// <summary>
        /// 进也的刷新周期，刷新周期的倍数
        /// </summary>
        public int BitterIntervalTimes
        {
            get { return bitterIntervalTimes; }
            set { bitterIntervalTimes = value; }
        }

        /// <summary>
        /// 下次期望执行计划任务的时间，用于下次开始执行检查刷新地址数据的条件
        /// </summary>
        private string nextExpectedExecuteTime = string.Empty;
        /// <summary>
        /// 下次期望执行计划任务的时间，用于下次开始执行检查刷新地址数据的条件
        /// </summary>
        public string NextExpectedExecuteTime
        {
            get { return nextExpectedExecuteTime; }
            set { nextExpectedExecuteTime = value; }
        }

        /// <summary>
        /// 工作次数刷新间隔，单位分钟
        /// </summary>
        private int workingTimesRecountInterval = 60;
        /// <summary>
        /// 工作次数刷新间隔，单位分钟
        /// </summary>
        public int WorkingTimesRecountInterval
        {
            get { return workingTimesRecountInterval; }
            set { workingTimesRecountInterval = value; }
        }
        /// <summary>
        /// 工作次数
        /// </summary>
        private int workingTimes = 0;
        /// <summary>
        /// 工作次数
        /// </summary>
        public int WorkingTimes
        {
            get { return workingTimes; }
            set { workingTimes = value; }
        }


        /// <summary>
        /// 工作开启时立即执行
        /// </summary>
        private bool isWorkImmediately = false;
        /// <summary>
        /// 工作开启时立即执行
        /// </summary>
        public bool IsWorkImmediately
        {
            get { return isWorkImmediately; }
            set { isWorkImmediately = value; }
        }

        /// <summary>
        /// 登录时自动开始
        /// </summary>
        private bool isLogonAutoStart = false;
        /// <summary>
        /// 登录时自动开始
        /// </summary>
        public bool IsLogonAutoStart
        {
            get { return isLogonAutoStart; }
            set { isLogonAutoStart = value; }
        }
    }
}
