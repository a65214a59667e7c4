using System;

namespace SNSHelper.Kaixin001.Entity.TrueMan
{
    public class TrueManActionResult
    {
        /// <summary>
        /// 操作结果
        /// </summary>
        public Int32 result;
        /// <summary>
        /// 能量增量
        /// </summary>
        public Int32 healthAdd;
        /// <summary>
        /// 快乐增量
        /// </summary>
        public Int32 happynessAdd;
    }//End Class
}
