/*
 * Per-account options for the house game: the city defaults to "北京", automatic jobs and staying at
 * one's own house start on, the three "only" restrictions start off, and MoveHour starts at 3.
 * None of the setters validate, so a MoveHour outside 0–23 or a negative reserve count is stored
 * as given.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountHouseSetting : AccountAppBaseSetting
    {
        private bool notFreeJob;
        /// <summary>
        /// Starts at 0, so by default nothing is held back.
        /// </summary>
        private int reserveForSlaveNum;
        /// <summary>
        /// Stored as the city's display text, not as a code.
        /// </summary>
        private string city = "北京";
        private bool isAutoDoJob = true;
        /// <summary>
        /// The three restriction flags start off, so no restriction applies by default.
        /// </summary>
        private bool isOnlyStayWhite;
        private bool isOnlyRobWhite;
        private bool isOnlyRobFree;
        private bool isStayInSelf = true;
        /// <summary>
        /// Plain integer starting at 3 with no range check here.
        /// </summary>
        private int moveHour = 3;

        public bool NotFreeJob
        {
            get
            {
                return this.notFreeJob;
            }
            set
            {
                this.notFreeJob = value;
            }
        }

        public int ReserveForSlaveNum
        {
            get
            {
                return this.reserveForSlaveNum;
            }
            set
            {
                this.reserveForSlaveNum = value;
            }
        }

        public string City
        {
            get
            {
                return this.city;
            }
            set
            {
                this.city = value;
            }
        }

        public bool IsAutoDoJob
        {
            get
            {
                return this.isAutoDoJob;
            }
            set
            {
                this.isAutoDoJob = value;
            }
        }

        public bool IsOnlyStayWhite
        {
            get
            {
                return this.isOnlyStayWhite;
            }
            set
            {
                this.isOnlyStayWhite = value;
            }
        }

        public bool IsOnlyRobWhite
        {
            get
            {
                return this.isOnlyRobWhite;
            }
            set
            {
                this.isOnlyRobWhite = value;
            }
        }

        public bool IsOnlyRobFree
        {
            get
            {
                return this.isOnlyRobFree;
            }
            set
            {
                this.isOnlyRobFree = value;
            }
        }

        public bool IsStayInSelf
        {
            get
            {
                return this.isStayInSelf;
            }
            set
            {
                this.isStayInSelf = value;
            }
        }

        public int MoveHour
        {
            get
            {
                return this.moveHour;
            }
            set
            {
                this.moveHour = value;
            }
        }
    }
}
