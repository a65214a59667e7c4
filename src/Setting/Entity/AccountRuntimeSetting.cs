/*
 * Per-account bookkeeping of what has already been done. The date and list values are stored as
 * strings, and this class neither parses nor checks them, so their format is whatever the writers
 * use. Every string starts empty and the single counter starts at 0.
 */
namespace SNSHelper.Setting.Entity
{
    public class AccountRuntimeSetting
    {
        /// <summary>
        /// Each date field here is paired with a list or counter below. Readers must treat the
        /// empty starting value as "never recorded".
        /// </summary>
        private string hasDoBadDate = string.Empty;
        /// <summary>
        /// Free-form list strings. Their separator and content are set by the code that writes
        /// them.
        /// </summary>
        private string hasDoBadList = string.Empty;
        private string hasDoGoodList = string.Empty;
        private string hasBitedMaxDate = string.Empty;
        private string hasBitedMaxList = string.Empty;
        private string truemanHasCaredDate = string.Empty;
        /// <summary>
        /// Only integer in this class. It starts at 0 and pairs with TruemanHasCaredDate.
        /// </summary>
        private int truemanHasCaredTime;
        /// <summary>
        /// Like the other dates, this is a plain string with no parsing here.
        /// </summary>
        private string teamMatchHasBegunDate = string.Empty;
        private string jobHasDoneDate = string.Empty;

        public string HasDoBadDate
        {
            get
            {
                return this.hasDoBadDate;
            }
            set
            {
                this.hasDoBadDate = value;
            }
        }

        public string HasDoBadList
        {
            get
            {
                return this.hasDoBadList;
            }
            set
            {
                this.hasDoBadList = value;
            }
        }

        public string HasDoGoodList
        {
            get
            {
                return this.hasDoGoodList;
            }
            set
            {
                this.hasDoGoodList = value;
            }
        }

        public string HasBitedMaxDate
        {
            get
            {
                return this.hasBitedMaxDate;
            }
            set
            {
                this.hasBitedMaxDate = value;
            }
        }

        public string HasBitedMaxList
        {
            get
            {
                return this.hasBitedMaxList;
            }
            set
            {
                this.hasBitedMaxList = value;
            }
        }

        public string TruemanHasCaredDate
        {
            get
            {
                return this.truemanHasCaredDate;
            }
            set
            {
                this.truemanHasCaredDate = value;
            }
        }

        public int TruemanHasCaredTime
        {
            get
            {
                return this.truemanHasCaredTime;
            }
            set
            {
                this.truemanHasCaredTime = value;
            }
        }

        public string TeamMatchHasBegunDate
        {
            get
            {
                return this.teamMatchHasBegunDate;
            }
            set
            {
                this.teamMatchHasBegunDate = value;
            }
        }

        public string JobHasDoneDate
        {
            get
            {
                return this.jobHasDoneDate;
            }
            set
            {
                this.jobHasDoneDate = value;
            }
        }
    }
}
