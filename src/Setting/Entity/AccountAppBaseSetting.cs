/*
 * Common switches every per-game settings class inherits. IsOperate is a string that starts empty,
 * unlike the bool of the same name on AccountSetting, and IsAutoInstall starts true.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountAppBaseSetting
    {
        /// <summary>
        /// Empty until set. Code reading it must handle the empty starting value.
        /// </summary>
        private string isOperate = string.Empty;
        private bool isAutoInstall = true;

        public string IsOperate
        {
            get
            {
                return this.isOperate;
            }
            set
            {
                this.isOperate = value;
            }
        }

        public bool IsAutoInstall
        {
            get
            {
                return this.isAutoInstall;
            }
            set
            {
                this.isAutoInstall = value;
            }
        }
    }
}
