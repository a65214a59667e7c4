/*
 * Converts between loose user or setting text and the program's enums for car color, friend list
 * type, sex, virtual-friend action type and friend type, and from each enum to a fixed Chinese
 * display label. Each string overload of a method ending in String parses first and then formats,
 * so any spelling comes out as one label. Parsers upper-case their input, so English words match
 * in any case, and text that matches nothing gets a default value instead of an error. A null
 * input throws on ToUpper.
 */
using System;
using System.Linq;

namespace SNSHelper.Common.Enum
{
    public class EnumUtil
    {
        /// <summary>
        /// A round trip: for example, "red" becomes RED, then EnumCarColor.Red, then the red label;
        /// unknown text gives the Random label.
        /// </summary>
        public static string GetCarColorString(string color)
        {
            return GetCarColorString(GetCarColor(color));
        }

        public static string GetCarColorString(EnumCarColor color)
        {
            switch (color)
            {
                case EnumCarColor.White:
                    return "白色";
                case EnumCarColor.Silver:
                    return "银色";
                case EnumCarColor.Black:
                    return "黑色";
                case EnumCarColor.Red:
                    return "红色";
                case EnumCarColor.Blue:
                    return "蓝色";
                case EnumCarColor.Yellow:
                    return "黄色";
                case EnumCarColor.Random:
                default:
                    return "随机";
            }
        }

        /// <summary>
        /// The digits 1 to 6 pick white, silver, black, red, blue and yellow in that order;
        /// anything else, including 0, gives Random.
        /// </summary>
        public static EnumCarColor GetCarColor(string color)
        {
            color = color.ToUpper();
            switch (color)
            {
                case "1":
                case "白":
                case "白色":
                case "WHITE":
                    return EnumCarColor.White;

                case "2":
                case "银":
                case "银色":
                case "SILVER":
                    return EnumCarColor.Silver;

                case "3":
                case "黑":
                case "黑色":
                case "BLACK":
                    return EnumCarColor.Black;

                case "4":
                case "红":
                case "红色":
                case "RED":
                    return EnumCarColor.Red;

                case "5":
                case "蓝":
                case "蓝色":
                case "BLUE":
                    return EnumCarColor.Blue;

                case "6":
                case "黄":
                case "黄色":
                case "YELLOW":
                    return EnumCarColor.Yellow;

                default:
                    return EnumCarColor.Random;
            }
        }

        /// <summary>
        /// Same round trip as the color method, so text such as "black" comes back as the BlackList
        /// label.
        /// </summary>
        public static string GetFriendListTypeString(string pt)
        {
            return GetFriendListTypeString(GetFriendListType(pt));
        }

        public static string GetFriendListTypeString(EnumFriendListType pt)
        {
            switch (pt)
            {
                case EnumFriendListType.WhiteList:
                    return "白名单";
                case EnumFriendListType.BlackList:
                    return "黑名单";
                case EnumFriendListType.Not:
                    return "不";
                case EnumFriendListType.Normal:
                default:
                    return "普通";
            }
        }

        /// <summary>
        /// Unlike the other parsers, this one matches substrings and prefixes, checked in order, so
        /// text containing both list words gives WhiteList. The codes are 0, 2 and 3, while 1 or
        /// unmatched text gives Normal.
        /// </summary>
        public static EnumFriendListType GetFriendListType(string pt)
        {
            pt = pt.ToUpper();
            if (pt.Contains("白名单") || pt.Contains("WHITE") || pt == "0")
            {
                return EnumFriendListType.WhiteList;
            }
            else if (pt.Contains("黑名单") || pt.Contains("BLACK") || pt == "2")
            {
                return EnumFriendListType.BlackList;
            }
            else if (pt.StartsWith("不") || pt.StartsWith("NOT") || pt == "3")
            {
                return EnumFriendListType.Not;
            }
            else
            {
                return EnumFriendListType.Normal;
            }
        }

        /// <summary>
        /// GlobalAppHelper stores account and friend sex through this method, so every spelling it
        /// receives ends up as one of three labels.
        /// </summary>
        public static string GetSexString(string sex)
        {
            return GetSexString(GetSex(sex));
        }

        public static string GetSexString(SEX sex)
        {
            switch (sex)
            {
                case SEX.BOY:
                    return "男";
                case SEX.GIRL:
                    return "女";
                case SEX.UNKNOWN:
                default:
                    return "未知";
            }
        }

        /// <summary>
        /// Here 0 maps to BOY and 1 to GIRL, while the action and friend type parsers start their
        /// codes at 1.
        /// </summary>
        public static SEX GetSex(string sex)
        {
            sex = sex.ToUpper();
            switch (sex)
            {
                case "男":
                case "BOY":
                case "MAN":
                case "MALE":
                case "0":
                case "他":
                    return SEX.BOY;
                case "女":
                case "GIRL":
                case "WOMAN":
                case "FEMALE":
                case "1":
                case "她":
                    return SEX.GIRL;
                default:
                    return SEX.UNKNOWN;
            }
        }

        public static string GetTrueManActionTypeString(string at)
        {
            return GetTrueManActionTypeString(GetTrueManActionType(at));
        }

        public static string GetTrueManActionTypeString(TrueManActionType at)
        {
            switch (at)
            {
                case TrueManActionType.GOOD:
                    return "好";
                case TrueManActionType.BAD:
                    return "坏";
                case TrueManActionType.UNKNOWN:
                default:
                    return "未知";
            }
        }

        /// <summary>
        /// Only 1 and 2 are codes; 0 or any other unmatched text gives UNKNOWN.
        /// </summary>
        public static TrueManActionType GetTrueManActionType(string at)
        {
            at = at.ToUpper();
            switch (at)
            {
                case "好":
                case "GOOD":
                case "1":
                    return TrueManActionType.GOOD;
                case "坏":
                case "BAD":
                case "2":
                    return TrueManActionType.BAD;
                default:
                    return TrueManActionType.UNKNOWN;
            }
        }

        public static string GetFriendTypeString(string ft)
        {
            return GetFriendTypeString(GetFriendType(ft));
        }

        public static string GetFriendTypeString(EnumFriendType ft)
        {
            switch (ft)
            {
                case EnumFriendType.Master:
                    return "主人";
                case EnumFriendType.Slave:
                    return "马甲";
                case EnumFriendType.Normal:
                default:
                    return "普通";
            }
        }

        /// <summary>
        /// Normal is also the default, so 3, the Normal words and any unmatched text all give the
        /// same result.
        /// </summary>
        public static EnumFriendType GetFriendType(string ft)
        {
            ft = ft.ToUpper();
            switch (ft)
            {
                case "主人":
                case "MASTER":
                case "1":
                    return EnumFriendType.Master;
                case "马甲":
                case "SLAVE":
                case "2":
                    return EnumFriendType.Slave;
                case "普通":
                case "NORMAL":
                case "3":
                default:
                    return EnumFriendType.Normal;
            }
        }
    }
}
