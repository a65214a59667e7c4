/*
 * Plain data holder that pairs a user id string with an integer-to-integer dictionary; both start
 * non-null, and either can be replaced as a whole through its setter.
 */
using System.Collections.Generic;

namespace SNSHelper.Setting.Entity
{
    public class WallQA
    {
        private string uid = string.Empty;
        private Dictionary<int, int> qaDic = new Dictionary<int, int>();

        public string UID
        {
            get { return uid; }
            set { uid = value; }
        }

        public Dictionary<int, int> QADic
        {
            get { return qaDic; }
            set { qaDic = value; }
        }
    }
}
