/*
 * Per-account options for the slave game: whether and how cheaply to buy, how many to keep,
 * nicknames, which actions to perform, and when to release. Most flags start true. The price cap
 * starts at int.MaxValue, which means no limit, and the counts start at 9, 20 and 2. Nothing here
 * enforces consistency between the two slave-count limits or any other pair of values.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountSlaveSetting : AccountAppBaseSetting
    {
        private bool isBuyLowPriceSlave = true;
        /// <summary>
        /// int.MaxValue, so any price qualifies as low until a cap is set.
        /// </summary>
        private int maxPrice4BuyLow = int.MaxValue;
        /// <summary>
        /// Starts at 9, the same as MaxSlaveNum below. The two are separate settings and can be set
        /// to different values.
        /// </summary>
        private int maxHaveSlaves = 9;
        /// <summary>
        /// Starts at 20. It is a plain integer with no lower bound enforced here.
        /// </summary>
        private int minHistoryNum = 20;
        /// <summary>
        /// Nicknames start empty. Code using them has to handle the empty case.
        /// </summary>
        private string slaveNickBoy = string.Empty;
        private string slaveNickGirl = string.Empty;
        /// <summary>
        /// The three action flags all start on, so every action runs by default.
        /// </summary>
        private bool isDoFawn = true;
        private bool isDoGood = true;
        private bool isDoBad = true;
        private int maxSlaveNum = 9;
        /// <summary>
        /// Starts at 2 and is stored as a plain integer with no range check.
        /// </summary>
        private int releaseDay = 2;
        private bool isBuyBoy = true;
        private bool isBuyGirl = true;
        /// <summary>
        /// Only buying preference that starts off.
        /// </summary>
        private bool isHeteroFirst;

        public bool IsBuyLowPriceSlave
        {
            get
            {
                return this.isBuyLowPriceSlave;
            }
            set
            {
                this.isBuyLowPriceSlave = value;
            }
        }

        public int MaxPrice4BuyLow
        {
            get
            {
                return this.maxPrice4BuyLow;
            }
            set
            {
                this.maxPrice4BuyLow = value;
            }
        }

        public int MaxHaveSlaves
        {
            get
            {
                return this.maxHaveSlaves;
            }
            set
            {
                this.maxHaveSlaves = value;
            }
        }

        public int MinHistoryNum
        {
            get
            {
                return this.minHistoryNum;
            }
            set
            {
                this.minHistoryNum = value;
            }
        }

        public string SlaveNickBoy
        {
            get
            {
                return this.slaveNickBoy;
            }
            set
            {
                this.slaveNickBoy = value;
            }
        }

        public string SlaveNickGirl
        {
            get
            {
                return this.slaveNickGirl;
            }
            set
            {
                this.slaveNickGirl = value;
            }
        }

        public bool IsDoFawn
        {
            get
            {
                return this.isDoFawn;
            }
            set
            {
                this.isDoFawn = value;
            }
        }

        public bool IsDoGood
        {
            get
            {
                return this.isDoGood;
            }
            set
            {
                this.isDoGood = value;
            }
        }

        public bool IsDoBad
        {
            get
            {
                return this.isDoBad;
            }
            set
            {
                this.isDoBad = value;
            }
        }

        public int MaxSlaveNum
        {
            get
            {
                return this.maxSlaveNum;
            }
            set
            {
                this.maxSlaveNum = value;
            }
        }

        public int ReleaseDay
        {
            get
            {
                return this.releaseDay;
            }
            set
            {
                this.releaseDay = value;
            }
        }

        public bool IsBuyBoy
        {
            get
            {
                return this.isBuyBoy;
            }
            set
            {
                this.isBuyBoy = value;
            }
        }

        public bool IsBuyGirl
        {
            get
            {
                return this.isBuyGirl;
            }
            set
            {
                this.isBuyGirl = value;
            }
        }

        public bool IsHeteroFirst
        {
            get
            {
                return this.isHeteroFirst;
            }
            set
            {
                this.isHeteroFirst = value;
            }
        }
    }
}
