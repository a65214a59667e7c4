/*
 * Per-account options for the walls game. A skip-list string starts empty, automatic escape and
 * wall actions start on, and IsHeretoFirst starts off. The setters accept any value unchecked.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountWallsSetting : AccountAppBaseSetting
    {
        /// <summary>
        /// Plain string. Its separator and format are decided by the code that writes it.
        /// </summary>
        private string skipKStyles = string.Empty;
        private bool isAutoEscape = true;
        private bool isAutoWall = true;
        /// <summary>
        /// The only option in this class that defaults to false.
        /// </summary>
        private bool isHeretoFirst;

        public string SkipKStyles
        {
            get
            {
                return this.skipKStyles;
            }
            set
            {
                this.skipKStyles = value;
            }
        }

        public bool IsAutoEscape
        {
            get
            {
                return this.isAutoEscape;
            }
            set
            {
                this.isAutoEscape = value;
            }
        }

        public bool IsAutoWall
        {
            get
            {
                return this.isAutoWall;
            }
            set
            {
                this.isAutoWall = value;
            }
        }

        public bool IsHeretoFirst
        {
            get
            {
                return this.isHeretoFirst;
            }
            set
            {
                this.isHeretoFirst = value;
            }
        }
    }
}
