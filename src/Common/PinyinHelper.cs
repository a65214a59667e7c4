/*
 * Romanizes a string by expanding every combination of per-character readings. The splitter
 * overload builds each combination as a delimited string, and the out-parameter overload turns
 * each one into a joined full spelling and a string of first letters. Characters between
 * MinPinyinChar and MaxPinyinChar are looked up in PinyinArray by offset, so those static fields
 * must be filled before either method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SNSHelper.Common
{
    public partial class PinyinHelper
    {
        /// <summary>
        /// 最小拼音字符
        /// </summary>
        public static readonly char MinPinyinChar;
        /// <summary>
        /// 最大拼音字符
        /// </summary>
        public static readonly char MaxPinyinChar;

        /// <summary>
        /// 拼音数组
        /// </summary>
        public static readonly string[][] PinyinArray;

        /// <summary>
        /// 获取字符串的拼音数组
        /// </summary>
        /// <param name="str">原字符串</param>
        public static void GetPinyinArray(string str, out List<string> quanpinList, out List<string> jianpinList)
        {
            quanpinList = new List<string>();
            jianpinList = new List<string>();
            // Each entry starts with a splitter: a character with readings "ab" and "cd", followed
            // by "x", yields "|ab|x" and "|cd|x".
            var pinyinList = GetPinyinArray(str, '|');
            if (pinyinList != null)
            {
                foreach (var pinyin in pinyinList)
                {
                    if (string.IsNullOrEmpty(pinyin)) continue;
                    // Trimming drops the leading splitter, and an entry left empty is skipped,
                    // such as the lone "" returned when nothing could be romanized.
                    var tmpPinyin = pinyin.Trim("|".ToCharArray());
                    if (!string.IsNullOrEmpty(tmpPinyin))
                    {
                        var pinyinArry = tmpPinyin.Split("|".ToCharArray());
                        var tmpJianpin = string.Empty;
                        foreach (var py in pinyinArry)
                        {
                            // Only the first letter of each segment is kept, so "|ab|xyz" gives
                            // "ax".
                            tmpJianpin += py[0];
                        }
                        // Initials are deduplicated because different readings can share first
                        // letters; full spellings are not deduplicated.
                        if (!jianpinList.Contains(tmpJianpin))
                            jianpinList.Add(tmpJianpin);
                        quanpinList.Add(tmpPinyin.Replace("|", ""));
                    }
                }
            }
        }

        /// <summary>
        /// 获取字符串的拼音数组
        /// </summary>
        /// <param name="str">原字符串</param>
        /// <param name="pinyinSplitter">拼音间的分割符</param>
        public static List<string> GetPinyinArray(string str, char pinyinSplitter)
        {
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(str))
            {
                //添加初始的字符串
                list.Add("");

                for (int i = 0; i < str.Length; i++)
                {
                    var strChar = str[i];
                    string[] pinyinArray = null;
                    // Indexing by offset needs the character inside the table range; other
                    // characters that are not ASCII letters leave pinyinArray null and are
                    // skipped.
                    if (strChar >= PinyinHelper.MinPinyinChar && strChar <= PinyinHelper.MaxPinyinChar)
                    {
                        pinyinArray = PinyinHelper.PinyinArray[strChar - PinyinHelper.MinPinyinChar];
                    }
                    else if ((strChar >= 'a' && strChar <= 'z') || strChar >= 'A' && strChar <= 'Z')
                    {
                        //读取连续的字母
                        string tmp = strChar.ToString();
                        // This advances i to the last letter of the run, so the outer increment
                        // resumes at the first non-letter.
                        for (; i < str.Length - 1; i++)
                        {
                            char nextChar = str[i + 1];
                            if ((nextChar >= 'a' && nextChar <= 'z') || nextChar >= 'A' && nextChar <= 'Z')
                            {
                                tmp += nextChar;
                            }
                            else
                            {
                                break;
                            }
                        }
                        pinyinArray = new[] { tmp };
                    }
                    if (pinyinArray != null && pinyinArray.Length > 0)
                    {
                        // Every existing prefix is paired with every reading, so the list size
                        // multiplies by the reading count at each step.
                        List<string> newList = list;
                        list = new List<string>();
                        foreach (var item in newList)
                        {
                            foreach (var pinyin in pinyinArray)
                            {
                                list.Add(item + pinyinSplitter + pinyin);
                            }
                        }
                    }
                }
            }
            // Null or empty input returns an empty list, never null.
            return list;
        }
    }
}
