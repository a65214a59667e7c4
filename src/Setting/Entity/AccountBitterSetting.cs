/*
 * Per-account options for the bitter game. The defaults are permissive: levels span the whole int
 * range, timeout is int.MaxValue, both sexes are allowed, and the type and position choices start
 * at code 0 labelled "automatic". Midnight avoidance and hetero-first preference start off.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountBitterSetting : AccountAppBaseSetting
    {
        private bool isRestToOthers = true;
        /// <summary>
        /// int.MaxValue, so by default the timeout is never reached in practice.
        /// </summary>
        private int restTimeOut = int.MaxValue;
        private bool isAllowAllRest = true;
        private bool isBitterOthers = true;
        /// <summary>
        /// With the int.MaxValue maximum and the int.MinValue minimum below, every level passes a
        /// min ≤ level ≤ max test until the user narrows the range. Setting min above max would let
        /// nothing through.
        /// </summary>
        private int bitterOtherMaxLevel = int.MaxValue;
        private int bitterOtherMinLevel = int.MinValue;
        private bool isBitterOtherBoy = true;
        private bool isBitterOtherGirl = true;
        private bool isNotBitterMidnight;
        /// <summary>
        /// The four type and position strings are "code,label" pairs. Code 0 with the "automatic"
        /// label is the default for each.
        /// </summary>
        private string bitterBoyType = "0,自动";
        private string bitterBoyPos = "0,自动";
        private string bitterGirlType = "0,自动";
        private string bitterGirlPos = "0,自动";
        /// <summary>
        /// Starts off. This class spells the name "Hereto", while the slave settings spell it
        /// "Hetero".
        /// </summary>
        private bool isBitterHeretoFirst;

        public bool IsRestToOthers
        {
            get
            {
                return this.isRestToOthers;
            }
            set
            {
                this.isRestToOthers = value;
            }
        }

        public int RestTimeOut
        {
            get
            {
                return this.restTimeOut;
            }
            set
            {
                this.restTimeOut = value;
            }
        }

        public bool IsAllowAllRest
        {
            get
            {
                return this.isAllowAllRest;
            }
            set
            {
                this.isAllowAllRest = value;
            }
        }

        public bool IsBitterOthers
        {
            get
            {
                return this.isBitterOthers;
            }
            set
            {
                this.isBitterOthers = value;
            }
        }

        public int BitterOtherMaxLevel
        {
            get
            {
                return this.bitterOtherMaxLevel;
            }
            set
            {
                this.bitterOtherMaxLevel = value;
            }
        }

        public int BitterOtherMinLevel
        {
            get
            {
                return this.bitterOtherMinLevel;
            }
            set
            {
                this.bitterOtherMinLevel = value;
            }
        }

        public bool IsBitterOtherBoy
        {
            get
            {
                return this.isBitterOtherBoy;
            }
            set
            {
                this.isBitterOtherBoy = value;
            }
        }

        public bool IsBitterOtherGirl
        {
            get
            {
                return this.isBitterOtherGirl;
            }
            set
            {
                this.isBitterOtherGirl = value;
            }
        }

        public bool IsNotBitterMidnight
        {
            get
            {
                return this.isNotBitterMidnight;
            }
            set
            {
                this.isNotBitterMidnight = value;
            }
        }

        public string BitterBoyType
        {
            get
            {
                return this.bitterBoyType;
            }
            set
            {
                this.bitterBoyType = value;
            }
        }

        public string BitterBoyPos
        {
            get
            {
                return this.bitterBoyPos;
            }
            set
            {
                this.bitterBoyPos = value;
            }
        }

        public string BitterGirlType
        {
            get
            {
                return this.bitterGirlType;
            }
            set
            {
                this.bitterGirlType = value;
            }
        }

        public string BitterGirlPos
        {
            get
            {
                return this.bitterGirlPos;
            }
            set
            {
                this.bitterGirlPos = value;
            }
        }

        public bool IsBitterHeretoFirst
        {
            get
            {
                return this.isBitterHeretoFirst;
            }
            set
            {
                this.isBitterHeretoFirst = value;
            }
        }
    }
}
