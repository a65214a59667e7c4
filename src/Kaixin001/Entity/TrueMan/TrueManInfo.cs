using System;
using System.Collections.Generic;

namespace SNSHelper.Kaixin001.Entity.TrueMan
{
    /// <summary>
    /// 真人状态详情数据实体类
    /// 取能量很低的关心列表和快乐很低的关心列表
    /// 取感兴趣的真人列表
    /// </summary>
    public class TrueManInfo
    {       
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
        /// <summary>
        /// 真人关心UID列表
        /// </summary>
        public List<Int32> cares;
        /// <summary>
        /// 真人感兴趣UID列表
        /// </summary>
        public List<Int32> inters;
    }//End Class

    public class TrueManObjects
    {
        static Dictionary<int, string> roles;
        public static Dictionary<int, string> Roles
        {
            get
            {
                if (roles == null)
                {
                    roles = new Dictionary<int, string>();
                    roles.Add(25, "活泼少女");
                    roles.Add(24, "妩媚女郎");
                    roles.Add(27, "小Rain");
                    roles.Add(23, "窈窕淑女");
                    roles.Add(28, "邻家小美女");
                    roles.Add(26, "嚣张老板");
                    roles.Add(29, "时尚靓女");
                    roles.Add(30, "健美教练");
                }

                return roles;
            }
        }
    }
}
