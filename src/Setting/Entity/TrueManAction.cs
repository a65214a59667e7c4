using System;
namespace SNSHelper.Setting.Entity
{
    public class TrueManAction
    {
        /// <summary>
        /// 真人操作的ID
        /// </summary>
        private int actionId = -1;

        public int ActionId
        {
            get { return actionId; }
            set { actionId = value; }
        }
        /// <summary>
        /// 真人操作的名称
        /// </summary>
        private string actionName = string.Empty;

        public string ActionName
        {
            get { return actionName; }
            set { actionName = value; }
        }
        /// <summary>
        /// 操作对应是否关心
        /// </summary>
        private bool isCare;

        public bool IsCare
        {
            get { return isCare; }
            set { isCare = value; }
        }
        /// <summary>
        /// 操作描述
        /// </summary>
        private string actionDescription = string.Empty;

        public string ActionDescription
        {
            get { return actionDescription; }
            set { actionDescription = value; }
        }
        /// <summary>
        /// 操作类型
        /// </summary>
        private string actionType = 
            SNSHelper.Common.Enum.EnumUtil.GetTrueManActionTypeString(
                SNSHelper.Common.Enum.TrueManActionType.UNKNOWN);

        public string ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }
    }


}
