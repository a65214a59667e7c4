/*
 * Values worked out while the program runs and never stored in the settings file: the initials
 * and full pinyin spellings of the friend's name, used to find friends by pinyin.
 */
namespace SNSHelper.Setting.Entity
{
    using SNSHelper.Common;
    using System.Collections.Generic;

    public class FriendRuntimeSetting
    {
        private List<string> nameJianPins = new List<string>();
        private List<string> nameQuanPins = new List<string>();

        /// <summary>
        /// 名字的拼音首字母
        /// </summary>
        public List<string> NameJianPins
        {
            get
            {
                return this.nameJianPins;
            }
        }

        /// <summary>
        /// 名字的全拼
        /// </summary>
        public List<string> NameQuanPins
        {
            get
            {
                return this.nameQuanPins;
            }
        }

        /// <summary>
        /// 按名字重新计算拼音
        /// </summary>
        public void SetName(string name)
        {
            PinyinHelper.GetPinyinArray(name, out this.nameQuanPins, out this.nameJianPins);
        }
    }
}
