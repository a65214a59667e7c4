using System;

namespace SNSHelper.Kaixin001.Entity.TrueMan
{
    /// <summary>
    /// 真人状态数据实体类
    /// 状态中增加用户信息，没有真人信息则生成新的对象
    /// </summary>
    public class TrueManStaInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public Int32 UID;
        /// <summary>
        /// 用户Email，状态的主要数据
        /// </summary>
        public string Email = string.Empty;
        /// <summary>
        /// 用户姓名
        /// </summary>
        public string Name = string.Empty;        
        /// <summary>
        /// 角色ID
        /// </summary>
        public Int32 roleId = -1;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string roleName = string.Empty;
        /// <summary>
        /// 真人名称
        /// </summary>        
        public string truemanName = string.Empty;
        /// <summary>
        /// 真人已经过去的天数
        /// </summary>
        public Int32 addDayCount = -1;
        /// <summary>
        /// 真人能量值
        /// </summary>
        public Int32 health = -1;
        /// <summary>
        /// 真人快乐值
        /// </summary>
        public Int32 happyness = -1;
        /// <summary>
        /// 真人亲密度
        /// </summary>
        public Int32 intimacy = -1;
    }


}
