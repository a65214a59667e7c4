/*
 * The pinyin table of PinyinHelper: every character of the CJK block U+4E00..U+9FA5 with its
 * readings, lower case and without tones (ü as v), several for a character that has several.
 * The readings come from the embedded resource Pinyin.txt, one line per reading followed by its
 * characters; a character the table does not hold has no readings.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SNSHelper.Common
{
    public partial class PinyinHelper
    {
        static PinyinHelper()
        {
            MinPinyinChar = '\u4e00';
            MaxPinyinChar = '\u9fa5';
            List<string>[] readings = new List<string>[MaxPinyinChar - MinPinyinChar + 1];
            using (Stream stream = typeof(PinyinHelper).Assembly.GetManifestResourceStream("SNSHelper.Common.Pinyin.txt"))
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int space = line.IndexOf(' ');
                    if (space <= 0)
                        continue;
                    string pinyin = line.Substring(0, space);
                    for (int i = space + 1; i < line.Length; i++)
                    {
                        int index = line[i] - MinPinyinChar;
                        if (index < 0 || index >= readings.Length)
                            continue;
                        if (readings[index] == null)
                            readings[index] = new List<string>();
                        readings[index].Add(pinyin);
                    }
                }
            }
            PinyinArray = new string[readings.Length][];
            for (int i = 0; i < readings.Length; i++)
            {
                if (readings[i] != null)
                    PinyinArray[i] = readings[i].ToArray();
            }
        }
    }
}
