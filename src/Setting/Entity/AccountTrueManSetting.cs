/*
 * Per-account options for the true-man game. Auto-adding starts off, the rename string starts
 * empty, and the role to add defaults to a "number,label" pair.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountTrueManSetting : AccountAppBaseSetting
    {
        private bool isAutoAddTrueMan;
        /// <summary>
        /// Comma-separated pair of a numeric code and its display label. Code reading it has to
        /// split on the comma.
        /// </summary>
        private string trueManAddRole = "24,妩媚女郎";
        private string trueManReName = string.Empty;

        public bool IsAutoAddTrueMan
        {
            get
            {
                return this.isAutoAddTrueMan;
            }
            set
            {
                this.isAutoAddTrueMan = value;
            }
        }

        public string TrueManAddRole
        {
            get
            {
                return this.trueManAddRole;
            }
            set
            {
                this.trueManAddRole = value;
            }
        }

        public string TrueManReName
        {
            get
            {
                return this.trueManReName;
            }
            set
            {
                this.trueManReName = value;
            }
        }
    }
}
