/*
 * Turns the flag codes from drive-away and stay replies into Chinese messages and success checks.
 * Each result object keeps the raw string values from the reply. GetReturnMsg picks a template by
 * the numeric flag and fills in names with ids and a pronoun by sex, and IsSuccess is true only
 * for flag "0".
 */
using System;
using SNSHelper.Common;
using SNSHelper.Common.Enum;

namespace SNSHelper.Kaixin001
{
    /// <summary>
    /// 赶走朋友后的返回结果
    /// </summary>
    public class DriveAwayRet
    {
        /// <summary>
        /// The index is the drive-away flag. {tname} becomes name(id) and {tsex} becomes 他 or 她.
        /// </summary>
        public static string[] DriveAwayRetMsg = new string[] {
            "你已经把客人 {tname} 赶走了！",
            "客人 {tname} 已经离开你的房间了！",
            "{tname} 还没住满1小时，你不能赶 {tsex} 走！",
            "你的现金不够200元，不能赶 {tsex} 走！",
            };

        public string tuid = string.Empty;
        public string flag = string.Empty;
        

        public DriveAwayRet(string _tuid, string _flag)
        {
            tuid = _tuid;
            flag = _flag;
        }

        public string GetReturnMsg(string tname, SEX tsex)
        {
            string msg = string.Empty;
            // A flag at or beyond the table length gives an empty message, and a non-numeric flag
            // makes Convert.ToInt32 throw.
            int flagNum = Convert.ToInt32(flag);
            if (flagNum < DriveAwayRetMsg.Length)
            {
                msg = DriveAwayRetMsg[flagNum].Replace("{tname}", tname + "(" + tuid + ")").Replace("{tsex}", tsex == SEX.BOY ? "他" : "她");
            }
            return msg;
        }

        public bool IsSuccess
        {
            get
            {
                return flag == "0";
            }
        }
    }

    public class StayHouseNewRet
    {
        /// <summary>
        /// There are three templates per flag, read at index flag*3 + case. Case 0 is a friend
        /// brought into your house, case 1 is you moving back home, and case 2 is you moving into
        /// someone else's house.
        /// </summary>
        public static string[] StayHouseNewRetMsg = new string[] {
            "你将 {fname} 抢到你的房子里去住了，记得要好好招待你的客人哦！",
            "你搬进自己的房子里住了！原房东获得租金 {cash} 元。 ",
            "你搬进 {tname} 的房子里住了！原房东获得租金 {cash} 元。 系统随机给你一笔住房津贴，数额为：{staycash} 元。",
            "{fname} 不是你的好友，你不能抢！",
            "{fname} 不是你的好友，你不能抢！",
            "{tname} 不是你的好友，你不能抢！",
            "{fname} 已经在你的房子里住了！",
            "你已经在你的房子里住了！",
            "你已经在 {tname} 的房子里住了！",
            "你的现金不够，不能抢 {fname} 到你的房子里住！",
            "你的现金不够，不能抢 {fname} 到你的房子里住！",
            "你的现金不够，不能抢 {fname} 到你的房子里住！",
            "你的这套房子住满人了，不能把 {fname} 抢过来！",
            "你的房子已经住满了！",
            "{tname} 的房子已经住满了，你不能入住！",
            "{fname} 在好友家还没住满1小时，你现在不能抢{fsex}！",
            "你在好友的房子里还没住满1小时，不能换房住！",
            "你上次入住还没满1小时，不能换房居住！",
            "非法操作，请检查！",
            "非法操作，请检查！",
            "非法操作，请检查！",
            "同一个好友不能连续两次住到你家！",
            "你不能连续两次住到同一个人的房子里！",
            "你不能连续两次住到同一个人的房子里！",
            "抱歉，网络繁忙，请稍后再试！",
            "抱歉，网络繁忙，请稍后再试！",
            "抱歉，网络繁忙，请稍后再试！"
            };

        public string fuid = string.Empty;
        public string tuid = string.Empty;
        public string flag = string.Empty;
        public string cash = string.Empty;
        public string staycash = string.Empty;

        public StayHouseNewRet(string _fuid, string _tuid, string _flag, string _cash, string _staycash) 
        {
            // The cash value may carry a suffix after "#" or its encoded form "%23", and only the
            // part before it is kept. For example, "300%23x" becomes "300".
            string[] ss = _cash.Replace("%23", "#").Split('#');
            fuid = _fuid;
            tuid = _tuid;
            flag = _flag;
            cash = ss[0];
            staycash = _staycash;
        }

        public string GetReturnMsg(string myuid, string fname, string tname, SEX fsex)
        {
            string msg = string.Empty;
            int stayCase = 0;
            // The case is worked out from the ids. When you are the landlord, a different guest
            // gives case 0 and yourself gives case 1; any other landlord gives case 2.
            if (tuid == myuid)
            {
                if (fuid != myuid)
                {
                    // 房东搬到自己家住啦
                    stayCase = 0;
                }
                else
                {
                    // 房东 原地不动，还是住自己家
                    stayCase = 1;
                }
            }
            else
            {
                // t(赶房客)1房东搬到你家住啦
                stayCase = 2;
            }
            // For example, flag 3 with case 0 gives index 9, the not-enough-cash message, and flag
            // 0 with case 2 gives index 2. An index past the table leaves the message empty.
            int msgIndex = Convert.ToInt32(flag) * 3 + stayCase; //又分是成功入住还是赶走房客，各自对应三种情况
            if (msgIndex < StayHouseNewRetMsg.Length)
            {
                msg = StayHouseNewRetMsg[msgIndex].Replace("{cash}", cash).Replace("{staycash}", staycash).Replace("{fname}", fname + "(" + fuid + ")").Replace("{tname}", tname + "(" + tuid + ")").Replace("{fsex}", fsex == SEX.BOY ? "他" : "她");
            }
            return msg;
        }

        public bool IsSuccess
        {
            get
            {
                return flag == "0";
            }
        }
    }
}
