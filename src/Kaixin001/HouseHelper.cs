/*
 * Drives the house-renting game through an HTTP helper: it fetches game pages, scrapes them with
 * regular expressions and posts game actions. GetHouseDetailHtml has to run first. It logs in
 * again if a login page comes back, installs the game when allowed, and stores the verify token
 * that every later request sends. GetAccountStatus and GetRoomStatus turn page HTML into Account
 * and Room objects, loading each extra room page one after another. StayHouse and DriveAway read
 * the script callback in the reply into result objects, and DoJob picks a job from the scraped
 * list and submits it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SNSHelper.Kaixin001.Entity;
using SNSHelper.Kaixin001.Entity.House;
using SNSHelper.Common;
using System.Collections.ObjectModel;

namespace SNSHelper.Kaixin001
{
    /// <summary>
    /// 买房子辅助类
    /// </summary>
    public class HouseHelper : AppHelperBase
    {
        /// <summary>
        /// 防止CSRF攻击的校验码
        /// </summary>
        private string verify;
        /// <summary>
        /// 防止CSRF攻击的校验码
        /// </summary>
        public string Verify
        {
            // Empty until GetHouseDetailHtml succeeds, and overwritten each time that method runs.
            get { return verify; }
        }

        /// <summary>
        /// The dialog addresses here get the verify token appended directly, so they only make
        /// sense once verify has been set.
        /// </summary>
        private string houseFriendUrl = "http://www.kaixin001.com/house/mystay_dialog.php?verify=";
        /// <summary>
        /// The room id is appended to this address to load one room page.
        /// </summary>
        private string houseRoomUrl = "http://www.kaixin001.com/!house/index.php?roomid=";
        private string houseFriendFreeUrl = "http://www.kaixin001.com/house/friendfree_dialog.php?verify=";

        /// <summary>
        /// 抢到有人住的别人家里或无人住的自己家（赶人）
        /// 抢人请求：FORM(sttuid,advdclock,residundmonth,status,tuid,fuid,verify,roomid)
        /// 抢人处理页面参数：action=stayhouse&amp;verify=*****&amp;roomid=*****&amp;tuid=*****&amp;fuid=*****&amp;status=0
        /// 抢用户入住请求(POST)：http://www.kaixin001.com/house/stayhouseret_dialog.php?verify=****&amp;tuid=*****&amp;flag=0&amp;fuid=*****&amp;cash=*****
        /// </summary>
        private string stayHouseUrl = "http://www.kaixin001.com/house/stayhouse_dialog.php?verify={0}&tuid={1}&roomid={2}&fuid={3}";
        /// <summary>
        /// 抢用户入住请求(POST)：http://www.kaixin001.com/house/stayhouseret_dialog.php?action=stayhouseret&amp;verify=*****&amp;tuid=*****&amp;fuid=*****&amp;flag=*****&amp;cash=*****
        /// 参数1：http://www.kaixin001.com/house/stayhouseret_dialog.php
        /// 参数2：verify={0}&amp;tuid={1}&amp;flag={2}&amp;fuid={3}&amp;cash={4}
        /// </summary>
        private string stayHouseRetUrl = "http://www.kaixin001.com/house/stayhouseret_dialog.php?verify={0}&tuid={1}&flag={2}&fuid={3}&cash={4}";
        /// <summary>
        /// 抢用户入住请求(POST)：http://www.kaixin001.com/house/stayhouseret_dialog.php?verify=*****&amp;tuid=*****&amp;flag=0&amp;fuid=*****&amp;cash=*****&amp;staycash=*****
        /// 参数1：http://www.kaixin001.com/house/stayhouseret_dialog.php
        /// 参数2：verify={0}&amp;tuid={1}&amp;flag={2}&amp;fuid={3}&amp;cash={4}&amp;staycash={5}
        /// </summary>
        private string stayHouseNewRetUrl = "http://www.kaixin001.com/house/stayhouseret_dialog.php?verify={0}&tuid={1}&flag={2}&fuid={3}&cash={4}&staycash={5}";
        /// <summary>
        /// 抢用户入住请求(POST)：http://www.kaixin001.com/house/stayhouse_dialog.php?status=1&amp;verify=*****&amp;roomid=*****&amp;tuid=*****&amp;fuid=*****
        /// </summary>
        private string stayHouse2Url = "http://www.kaixin001.com/house/stayhouse_dialog.php?status=1&verify={0}&tuid={1}&roomid={2}&fuid={3}";
        /// <summary>
        /// 抢用户入住请求(POST)：http://www.kaixin001.com/house/stayhouse_dialog.php?verify=*****&amp;tuid=***&amp;flag=**&amp;fuid=******&amp;cash=******#*****
        /// 参数1：http://www.kaixin001.com/house/stayhouse_dialog.php 
        /// 参数2：verify={0}&amp;tuid={1}&amp;flag={2}&amp;fuid={3}&amp;cash={4}
        /// </summary>
        private string stayHouse2RetUrl = "http://www.kaixin001.com/house/stayhouseret_dialog.php?verify={0}&tuid={1}&flag={2}&fuid={3}&cash={4}";
        /// <summary>
        /// http://www.kaixin001.com/house/stayhouse_dialog.php?verify=*****&amp;tuid=***&amp;flag=**&amp;fuid=******&amp;cash=******#*****&amp;staycash={5}
        /// </summary>
        private string stayHouse2NewRetUrl = "http://www.kaixin001.com/house/stayhouseret_dialog.php?verify={0}&tuid={1}&flag={2}&fuid={3}&cash={4}&staycash={5}";

        /// <summary>
        /// 工作清单Url
        /// </summary>
        private string jobsListUrl = "http://www.kaixin001.com/!house/jobslist.php";
        /// <summary>
        /// 处理参数的构造函数
        /// </summary>
        /// <param name="utility">Utility类实例</param>
        public HouseHelper(Utility utility)
        {
            // A delay of -1 tells InitClass to use the utility's NetworkDelay instead.
            InitClass(utility, -1);
        }
        /// <summary>
        /// 处理参数的构造函数
        /// </summary>
        /// <param name="utility">Utility类实例</param>
        /// <param name="delay">延时</param>
        public HouseHelper(Utility utility, int delay)
        {
            InitClass(utility, delay);
        }
        /// <summary>
        /// 处理参数的构造函数
        /// </summary>
        /// <param name="loginEmail">登录Email</param>
        /// <param name="loginPassword">登录密码</param>
        public HouseHelper(string loginEmail, string loginPassword)
        {
            InitClass(loginEmail, loginPassword, -1);
        }
        /// <summary>
        /// 处理参数的构造函数
        /// </summary>
        /// <param name="loginEmail">登录Email</param>
        /// <param name="loginPassword">登录密码</param>
        /// <param name="delay">延时</param>
        public HouseHelper(string loginEmail, string loginPassword, int delay)
        {
            // Any negative delay, not only -1, falls back to the utility's NetworkDelay.
            InitClass(loginEmail, loginPassword, delay);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="loginEmail">登录Email</param>
        /// <param name="loginPassword">登录密码</param>
        /// <param name="delay">延时</param>
        private void InitClass(string loginEmail, string loginPassword, int delay)
        {
            // Both InitClass overloads set the same app id, and GetHouseDetailHtml appends it to
            // AppUrl to reach the game page.
            AppID = "1062";
            // Here the utility comes from GlobalAppHelper for these credentials instead of being
            // passed in, and its NetworkDelay is the fallback delay.
            _utility = GlobalAppHelper.GetUtility(loginEmail, loginPassword);
            if (delay < 0)
            {
                delay = _utility.NetworkDelay;
            }
            // The HTTP helper is built last because it needs both the utility and the delay that
            // was just resolved.
            httpHelper = GlobalAppHelper.GetHttpHelper(_utility, delay);
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="utility">Utility类实例</param>
        /// <param name="delay">延时</param>
        private void InitClass(Utility utility, int delay)
        {
            AppID = "1062";
            _utility = utility;
            if (delay < 0)
            {
                delay = _utility.NetworkDelay;
            }
            httpHelper = GlobalAppHelper.GetHttpHelper(utility, delay);
        }

        /// <summary>
        /// 再次获取首页html内容，因为第一次访问买房子应用时返回的Html可能不含有买房子信息
        /// </summary>
        /// <param name="autoInstall">是否自动安装买房子应用</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>Html源码</returns>
        public string GetHouseDetailHtml(bool autoInstall, string city, out string errMsg)
        {
            errMsg = string.Empty;
            // Fetches the game page. A login page in the reply means the session must be renewed
            // first.
            string html = httpHelper.GetHtml(AppUrl + AppID);
            if (html.Contains("<title>登录 - 开心网</title>"))
            {
                // After a successful Login the page is fetched once more. The reply is not tested
                // for the login page a second time.
                if (!Login()) 
                {
                    errMsg = "登录失败！";
                    return null;
                }
                html = httpHelper.GetHtml(AppUrl + AppID);
            }
            
            // The add-component page comes back when the game is not installed for this account.
            if (html.IndexOf("<title>添加组件 - 开心网</title>") != -1)
            {
                // Without autoInstall the caller gets an exception, not an errMsg.
                if (!autoInstall)
                    throw new Exception("未安装组件");
                // 一键安装
                string para = string.Format("aid={0}&isinstall=1", AppID);
                // Posts the one-click install form with the app id. The reply is thrown away and
                // the game page is loaded again, so html holds game content.
                html = httpHelper.GetHtml(AppInstallUrl, para, true);
                // 重新访问买房子，保证html中有值
                html = httpHelper.GetHtml(AppUrl + AppID);
                #region 默认城市问题
                // A newly installed game starts in the city named in this test. For any other
                // non-empty city, the verify token from the new page is posted with the city to
                // the change-city page, and the game page is reloaded. A null or empty city keeps
                // the default.
                if (!string.IsNullOrEmpty(city) && city != "北京") 
                {
                    verify = ContentHelper.GetVerifyCode(html);
                    para = string.Format("city={0}&verify={1}", city, verify);
                    httpHelper.GetHtml302("http://www.kaixin001.com/house/changecity.php", para, true);
                    html = httpHelper.GetHtml(AppUrl + AppID);
                }
                #endregion 默认城市问题
            }

            // The page must contain the game's name. Otherwise it is not the game page and the
            // method throws.
            if (!html.Contains("买房子"))
            {
                throw new Exception("读取买房子信息出错");
            }
            // The token is read from the final page and kept in verify for all later requests. An
            // empty token counts as failure.
            verify = ContentHelper.GetVerifyCode(html);
            if (string.IsNullOrEmpty(verify))
            {
                throw new Exception("获取verify出错！");
            }
            return html;
        }
        /// <summary>
        /// 获取买房子好友列表
        /// </summary>
        /// <returns>买房子好友列表</returns>
        public Dictionary<string, string[]> GetHouseFriend()
        {
            // <input name="gender" type="hidden" id="gender_3" value="1">
            // <a href="http://www.kaixin001.com/house/houseinvite.php?fuid=*****">
            // 点击邀请按钮可以直接赠送房子
            Dictionary<string, string[]> retlist = new Dictionary<string, string[]>();
            // Requests the friend dialog with the current verify token.
            string html = httpHelper.GetHtml302(houseFriendUrl + verify);
            // Each match covers three lines: the hidden gender input with value 0 or 1, one line
            // in between, then the gotoUser(fuid) link that holds the friend's name.
            string regstr = "<input.*id=gender_(?<number>[0-9]+).*value=\"(?<sex>[0-1])\">.*\\n.*\\n.*gotoUser\\((?<fuid>[0-9]+)\\).*>(?<name>[^<]+)</a></div>";
            MatchCollection mcs = Regex.Matches(html, regstr);
            foreach (Match m in mcs)
            {
                if (m.Success)
                {
                    try
                    {
                        string fuid = m.Groups["fuid"].Value;
                        // Keys are friend ids and values are { name, sex }, with sex as the digit
                        // string. An empty id is skipped, and a friend listed twice keeps the
                        // first entry.
                        if (!string.IsNullOrEmpty(fuid) && !retlist.ContainsKey(fuid))
                        {
                            retlist.Add(fuid, new string[] { m.Groups["name"].Value, m.Groups["sex"].Value });
                        }
                    }
                    catch (Exception ex) 
                    {
                        // The error is logged and the loop goes on, so one bad entry does not lose
                        // the others.
                        ExceptionHelper.Record("获取房子好友数据失败：" + ex.Message);
                        continue;
                    }
                }
            }
            return retlist;
        }

        /// <summary>
        /// 获取露宿街头的好友列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string[]> GetStayFreeList()
        {
            // <input name="gender" type="hidden" id="gender_3" value="1">
            // <a href="http://www.kaixin001.com/house/houseinvite.php?fuid=*****">
            // 点击邀请按钮可以直接赠送房子
            Dictionary<string, string[]> retlist = new Dictionary<string, string[]>();
            // Scrapes the same way as GetHouseFriend, but from the dialog that lists friends
            // sleeping on the street.
            string html = httpHelper.GetHtml302(houseFriendFreeUrl + verify);
            string regstr = "<input.*id=gender_(?<number>[0-9]+).*value=\"(?<sex>[0-1])\">.*\\n.*\\n.*gotoUser\\((?<fuid>[0-9]+)\\).*>(?<name>[^<]+)</a></div>";
            MatchCollection mcs = Regex.Matches(html, regstr);
            foreach (Match m in mcs)
            {
                if (m.Success) 
                {
                    try
                    {
                        string fuid = m.Groups["fuid"].Value;
                        if (!string.IsNullOrEmpty(fuid) && !retlist.ContainsKey(fuid))
                        {
                            retlist.Add(fuid, new string[] { m.Groups["name"].Value, m.Groups["sex"].Value });
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionHelper.Record("获取房子好友数据失败：" + ex.Message);
                        continue;
                    }
                }
            }
            return retlist;
        }

        /// <summary>
        /// 获取买房子账户状态
        /// </summary>
        /// <returns>买房子账户状态</returns>
        public Account GetAccountStatus(string html)
        {
            #region 账户信息
            // Expects the game page HTML returned by GetHouseDetailHtml. Every field is cut out
            // with GetMidString between fixed marker strings.
            Account account = new Account();
            // The name is looked for only in the slice between the settings link and the
            // stay-status label, then taken from the home link inside that slice.
            account.Name = ContentHelper.GetMidString(ContentHelper.GetMidString(html, "设置", "我目前"), "<a href=\"/home/\" class=\"sl2\">", "</a>");
            // The text after the stay-status label decides where the user lives: in their own
            // home, on the street, or in a friend's home.
            string stayStatus = ContentHelper.GetMidString(html, "我目前", "</span>");
            if (!string.IsNullOrEmpty(stayStatus))
            {
                if (stayStatus == "住在自己家")
                {
                    account.StayStatus = Common.Enum.EnumStayStatus.StayInMySelf;
                }
                else if (stayStatus == "露宿街头")
                {
                    account.StayStatus = Common.Enum.EnumStayStatus.StayFree;
                }
                else if (stayStatus.StartsWith("住在"))
                {
                    // For a friend's home the status text holds a link. The friend id is read
                    // between "fuid=" and the next space, and Convert.ToInt32 throws if that text
                    // is not a number.
                    account.StayStatus = Common.Enum.EnumStayStatus.StayInFriend;
                    string tfuid = ContentHelper.GetMidString(stayStatus, "fuid=", " ");
                    account.LiveInFriendID = Convert.ToInt32(tfuid);
                    account.LiveInFriendName = ContentHelper.GetMidString(stayStatus, ">", "</a>");
                }
            }
            // The text between the label and 元 gets 元 added back, so the inner GetMidString can
            // read the title attribute's value up to that character. Total assets are read the
            // same way on the next line.
            account.Cash = ContentHelper.GetMidString(ContentHelper.GetMidString(html, "现金：", "元") + "元", "title=\"", "元");
            account.AllMoney = ContentHelper.GetMidString(ContentHelper.GetMidString(html, "总资产：", "元") + "元", "title=\"", "元");
            // The city is taken from the argument of the weather link's onclick handler.
            account.City = ContentHelper.GetMidString(html, " onclick=\"javascript:weather_url('", "')\"");
            #endregion

            #region 房子列表
            // The room shown on the main page is parsed first and gets PageNum 0. Its id is
            // remembered so the link loop does not fetch that room again.
            int defroomid = 0;
            Room defRoom = GetRoomStatus(html);
            if (defRoom != null)
            {
                defroomid = defRoom.RoomID;
                defRoom.PageNum = 0;
                account.Rooms.Add(defRoom);
            }
            //<a href="/!house/index.php?roomid=*****"><img
            string regstr = "<a href=\"/!house/index.php.roomid=(?<roomid>[0-9]+)\"><img";
            // The dot in the pattern matches the "?" of the query string. Each link to another
            // room costs one page request. Rooms that parse get PageNum 1, 2, ... in link order.
            // For example, with links 11, 22 and 33 and main room 22, room 11 gets 1 and room 33
            // gets 2. A link whose page does not parse does not use up a number.
            Regex reg = new Regex(regstr);
            MatchCollection mcs = reg.Matches(html);
            int i = 1;
            foreach (Match m in mcs)
            {
                int roomid = Convert.ToInt32(m.Groups["roomid"].Value);
                if (roomid != defroomid)
                {
                    string toHtml = httpHelper.GetHtml(houseRoomUrl + roomid.ToString());
                    Room toroom = GetRoomStatus(toHtml);
                    if (toroom != null)
                    {
                        toroom.PageNum = i;
                        account.Rooms.Add(toroom);
                        i++;
                    }
                }
            }
            #endregion
            return account;
        }

        /// <summary>
        /// 获取买房子房间状态
        /// </summary>
        /// <param name="html">房间页面Html</param>
        /// <returns>买房子房间状态</returns>
        public Room GetRoomStatus(string html)
        {
            #region 房子状态
            // Returns null for empty html, or when the block between the residents heading and the
            // activity heading is missing. Callers can therefore pass any page.
            if (string.IsNullOrEmpty(html))
                return null;
            // 房子描述内容
            string roomString = ContentHelper.GetMidString(html, "住在我房子里的人", "我在小区内的动态");
            if (string.IsNullOrEmpty(roomString))
                return null;
            Room room = new Room();
            // Room id and area go through Convert.ToInt32 and throw if the text found is not
            // numeric. The other fields are kept as the strings shown on the page.
            room.RoomID = Convert.ToInt32(ContentHelper.GetMidString(roomString, " href=\"/!house/index_room.php?roomid=", "\""));
            room.RoomName = ContentHelper.GetMidString(roomString, "<div class=\"f14 tac\" style=\"margin:0;*margin:10px 0 0 0;padding:10px 0 0 0;*padding:0;\">", "</div>");
            room.Position = ContentHelper.GetMidString(roomString, "地段：<span id=\"zone\">", "</span>");
            room.Area = Convert.ToInt32(ContentHelper.GetMidString(roomString, "面积：<span id=\"area\">", "</span>"));
            room.Layer = ContentHelper.GetMidString(roomString, "楼层：<span id=\"floor\">", "</span>");
            room.Price = ContentHelper.GetMidString(roomString, "价格：<span id=\"totalprice\">", "</span>");
            // A stay time followed on the next line by a leave link marks the user's own stay in
            // this room. Only the first such match counts.
            string regTimeStr = "已住(?<staytime>[^<]+)</div>.*\n.*>离开";
            Regex regTime = new Regex(regTimeStr);
            MatchCollection mcsTime = regTime.Matches(roomString);
            foreach (Match m in mcsTime)
            {
                if (m.Success)
                {
                    room.IsILive = true;
                    room.MyStayTimeDesc = m.Groups["staytime"].Value;
                    room.MyStayTime = ContentHelper.TimeStr2Int(room.MyStayTimeDesc);
                    break;
                }
            }
            #region 朋友居住状态
            // A guest row is a friend link, then the stay time, then a drive-away link on the next
            // line. Each row becomes a RoomFriend tied to this room's id.
            string regstr = "<a href=\"/!house/index.php.fuid=(?<fuid>[0-9]+)\" class=\"sl\">(?<name>[^<]+)</a><br>已住(?<staytime>[^<]+)</div>.*\n.*>驱赶";
            Regex reg = new Regex(regstr);
            MatchCollection mcs = reg.Matches(roomString);
            foreach (Match m in mcs)
            {
                if (m.Success)
                {
                    RoomFriend roomFriend = new RoomFriend();
                    roomFriend.RoomID = room.RoomID;
                    roomFriend.FriendID = Convert.ToInt32(m.Groups["fuid"].Value);
                    roomFriend.FriendName = m.Groups["name"].Value;
                    roomFriend.StayTimeDesc = m.Groups["staytime"].Value;
                    roomFriend.StayTime = ContentHelper.TimeStr2Int(roomFriend.StayTimeDesc);
                    room.RoomFriends.Add(roomFriend);
                }
            }
            #endregion 朋友居住状态
            #endregion 房子状态
            return room;
        }

        /// <summary>
        /// 获取某个用户的房间列表
        /// </summary>
        /// <param name="uid">用户ID</param>
        /// <returns>房间列表，如果不成功，则返回null,房间编号</returns>
        public Collection<int> GetRoomList(string uid)
        {
            // Collects every distinct roomid in the user's game page, in order of first
            // appearance. An empty collection means no room links were found.
            Collection<int> roomIds = new Collection<int>();
            string html = httpHelper.GetHtml("http://www.kaixin001.com/!house/index.php?fuid=" + uid);
            string regstr = "roomid=(?<roomid>[0-9]+)";
            MatchCollection mcs = Regex.Matches(html, regstr);
            foreach (Match m in mcs)
            {
                if (m.Success)
                {
                    int roomid = -1;
                    // The pattern only allows digits, so TryParse rejects only ids too large for
                    // an int, and those are skipped.
                    if (int.TryParse(m.Groups["roomid"].Value, out roomid))
                    {
                        if (!roomIds.Contains(roomid))
                            roomIds.Add(roomid);
                    }
                }
            }
            return roomIds;
        }

        /// <summary>
        /// 获取某好友居住在好友自己房子里的时间
        /// </summary>
        /// <param name="uid">自己的uid</param>
        /// <param name="fuid">好友uid</param>
        /// <returns>时间(秒),如果返回int.MaxValue，则出错了</returns>
        public int GetMyStayTime(string uid, string fuid)
        {
            // Looks first on the friend's main game page for a stay time followed by a leave link,
            // which means the user is staying there.
            string html = httpHelper.GetHtml("http://www.kaixin001.com/!house/index.php?fuid=" + fuid);
            // 已住3415581秒</div>
            // >离开</a></div>
            string regstr = "已住(?<staytime>.*)</div>.*\\n.*>离开</a></div>";
            Match m = Regex.Match(html, regstr);
            if (m.Success)
            {
                return (int)ContentHelper.TimeStr2Int(m.Groups["staytime"].Value);
            }
            else
            {
                // If that is not found, it gathers the distinct room ids linked from the page and
                // fetches each room page in turn.
                Collection<int> roomIds = new Collection<int>();
                //<a href="javascript:goroom(*****)"><img
                regstr = "roomid=(?<roomid>[0-9]+)";
                MatchCollection mcs = Regex.Matches(html, regstr);
                foreach (Match m2 in mcs) 
                {
                    if (m2.Success)
                    {
                        int roomid = -1;
                        if (int.TryParse(m2.Groups["roomid"].Value, out roomid))
                        {
                            if (!roomIds.Contains(roomid))
                                roomIds.Add(roomid);
                        }
                    }
                }
                // Rooms are tried from the last id to the first. With ids [101, 205], room 205 is
                // fetched before 101, and the first stay time found is returned.
                for (int i = roomIds.Count - 1; i >= 0; i--)
                {
                    int roomid = roomIds[i];
                    html = httpHelper.GetHtml(string.Format("http://www.kaixin001.com/!house/index.php?fuid={0}&roomid={1}", fuid, roomid));
                    regstr = "已住(?<staytime>.*)</div>.*\\n.*>离开</a></div>";
                    m = Regex.Match(html, regstr);
                    if (m.Success)
                    {
                        return (int)ContentHelper.TimeStr2Int(m.Groups["staytime"].Value);
                    }
                }
                // int.MaxValue signals that no page showed the user's stay.
                return int.MaxValue;
            }
        }

        /// <summary>
        /// 入驻客人
        /// </summary>
        /// <param name="fuid">入住的用户id</param>
        /// <param name="tuid">房东id</param>
        /// <param name="roomid">房间id</param>
        /// <returns>入住结果，失败返回null</returns>
        public StayHouseNewRet StayHouse(string fuid, string tuid, string roomid)
        {
            string url = "http://www.kaixin001.com/house/stayhouse.php";
            // Posts the stay request with the verify token and status=0. The verify token must
            // already be set by GetHouseDetailHtml.
            string param = string.Format("verify={0}&roomid={1}&tuid={2}&fuid={3}&status=0", verify, roomid, tuid, fuid);
            string html = httpHelper.GetHtml302(url, param, true);
            //parent.stayhouse_newret(fuid,tuid,flag,cash,staycash);
            string[] retvalue = new string[1];
            // The reply calls one of four parent callbacks, and its argument list is cut out and
            // split on commas. If none of the callbacks is present, retvalue stays a one-element
            // array and the method returns null.
            if (html.Contains("parent.stayhouse_newret("))
            {
                retvalue = ContentHelper.GetMidString(html, "parent.stayhouse_newret(", ")").Split(',');
            }
            else if (html.Contains("parent.stayhouse2_newret("))
            {
                retvalue = ContentHelper.GetMidString(html, "parent.stayhouse2_newret(", ")").Split(',');
            }
            else if (html.Contains("parent.stayhouse_ret("))
            {
                retvalue = ContentHelper.GetMidString(html, "parent.stayhouse_ret(", ")").Split(',');
            }
            else if (html.Contains("parent.stayhouse2_ret("))
            {
                retvalue = ContentHelper.GetMidString(html, "parent.stayhouse2_ret(", ")").Split(',');
            }
            // Five values are fuid, tuid, flag, cash and staycash, with quotes stripped from each.
            // A four-value reply has no staycash and gets "0". For example, '1','2','0','300'
            // gives fuid 1, tuid 2, flag 0, cash 300 and staycash 0.
            if (retvalue.Length == 5)
            {
                return new StayHouseNewRet(retvalue[0].Replace("'", ""), retvalue[1].Replace("'", ""), retvalue[2].Replace("'", ""), retvalue[3].Replace("'", ""), retvalue[4].Replace("'", ""));
            }
            else if (retvalue.Length == 4)
            {
                return new StayHouseNewRet(retvalue[0].Replace("'", ""), retvalue[1].Replace("'", ""), retvalue[2].Replace("'", ""), retvalue[3].Replace("'", ""), "0");
            }
            return null;
        }

        /// <summary>
        /// 获取抢人费用
        /// </summary>
        /// <param name="fuid"></param>
        /// <returns>-1:服务器查询出错，没有抢人ftn；0：抢到自己家去的免费抢人 X:抢人费用额</returns>
        public int GetGrabMoney(string fuid)
        {
            // Stays -1 unless the dialog contains the "住吗？" question. Then it becomes 0, or the
            // first number before "元抢人费" if one appears; for example, "500元抢人费" gives 500.
            int ret = -1;
            // Sends tuid and roomid as 0 and asks only about the friend fuid.
            string html = httpHelper.GetHtml302(string.Format("http://www.kaixin001.com/house/stayhouse_dialog.php?status=1&verify={0}&tuid=0&roomid=0&fuid={1}", verify, fuid));
            if (html.Contains("住吗？"))
            {
                ret = 0;
                string regstr = "(?<money>[0-9]+)元抢人费";
                Regex reg = new Regex(regstr);
                MatchCollection mcs = reg.Matches(html);
                foreach (Match m in mcs)
                {
                    if (m.Success)
                    {
                        ret = Convert.ToInt32(m.Groups["money"].Value);
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 驱赶客人
        /// </summary>
        /// <param name="tuid">被驱赶客人id</param>
        /// <param name="roomid">房间id</param>
        /// <returns>驱赶结果</returns>
        public DriveAwayRet DriveAway(string tuid, string roomid)
        {
            // Stays null when the reply has no driveaway_ret callback, or when the callback does
            // not carry exactly two values, which are tuid and flag.
            DriveAwayRet ret = null;
            string url = "http://www.kaixin001.com/house/driveaway.php";
            string param = string.Format("verify={0}&roomid={1}&tuid={2}", verify, roomid, tuid);
            string html = httpHelper.GetHtml302(url, param, true);
            if (html.Contains("parent.driveaway_ret("))
            {
                string[] retvalue = ContentHelper.GetMidString(html, "parent.driveaway_ret(", ")").Split(',');
                if (retvalue.Length == 2)
                {
                    ret = new DriveAwayRet(retvalue[0], retvalue[1]);
                }
            }
            return ret;
        }

        /// <summary>
        /// 打工行为
        /// </summary>
        /// <param name="notFreeJob">是否不做无工资的工作</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns>操作是否成功</returns>
        public bool DoJob(bool notFreeJob, out string errMsg)
        {
            errMsg = string.Empty;
            List<HouseJob> houseJobs = GetJobsList();
            // A null list means the job has already been done, and that counts as success. An
            // empty list counts as failure.
            if (houseJobs == null)
            {
                errMsg = "已经打工了！";
                return true;
            }
            if (houseJobs.Count <= 0)
            {
                errMsg = "无工可打，可能网络连接错误！";
                return false;
            }
            // One pass finds the highest-paying job and the last zero-pay job. Among jobs with
            // equal pay the first one wins, because only a strictly higher pay replaces the
            // current best.
            int maxPay = 0;
            HouseJob maxPayHouse = null;
            HouseJob freeHouse = null;
            foreach (HouseJob hj in houseJobs)
            {
                if (hj.JobPay == 0)
                    freeHouse = hj;
                if (maxPay < hj.JobPay)
                {
                    maxPay = hj.JobPay;
                    maxPayHouse = hj;
                }
            }
            if (maxPayHouse != null && freeHouse != null)
            {
                // With both kinds present, the zero-pay job is chosen only when notFreeJob is
                // false and its id is larger than the top-paying job's id. For example, with job 1
                // paying 30 and job 4 paying 0, 1 < 4, so job 4 is done when notFreeJob is false.
                if (maxPayHouse.JobId < freeHouse.JobId && !notFreeJob)
                {
                    bool rst = DoJob(freeHouse.JobId);
                    // The message gives success or failure, then the job title, id and pay.
                    errMsg = string.Format("打工{0}：{1}({2})，工资：{3}。", rst ? "成功" : "失败",
                        freeHouse.JobTitle, freeHouse.JobId, freeHouse.JobPay);
                    return rst;
                }
                else
                {
                    bool rst = DoJob(maxPayHouse.JobId);
                    errMsg = string.Format("打工{0}：{1}({2})，工资：{3}。", rst ? "成功" : "失败",
                        maxPayHouse.JobTitle, maxPayHouse.JobId, maxPayHouse.JobPay);
                    return rst;
                }
            }
            else if (maxPayHouse != null)
            {
                // Only paid jobs were found.
                bool rst = DoJob(maxPayHouse.JobId);
                errMsg = string.Format("打工{0}：{1}({2})，工资：{3}。", rst ? "成功" : "失败",
                        maxPayHouse.JobTitle, maxPayHouse.JobId, maxPayHouse.JobPay);
                return rst;
            }
            else if (freeHouse != null)
            {
                // Only zero-pay jobs were found. notFreeJob is not checked on this path.
                bool rst = DoJob(freeHouse.JobId);
                errMsg = string.Format("打工{0}：{1}({2})，工资：{3}。", rst ? "成功" : "失败",
                        freeHouse.JobTitle, freeHouse.JobId, freeHouse.JobPay);
                return rst;
            }
            else
            {
                errMsg = "错误：没有找到打工内容！";
                return false;
            }
        }

        public class HouseJob
        {
            /// <summary>
            /// JobId is the petid radio value that DoJob(int) sends, and JobPay is the daily wage
            /// read from the page.
            /// </summary>
            public int JobId;
            public string JobTitle;
            public int JobPay;
            public HouseJob() { }
        }

        /// <summary>
        /// 获得帮工列表
        /// </summary>
        /// <returns>帮工列表(null为已经打工了，空为网络连接错误)</returns>
        public List<HouseJob> GetJobsList()
        {
            List<HouseJob> jobsLists = new List<HouseJob>();
            string url = jobsListUrl;
            string html = httpHelper.GetHtml(url);
            // When this notice is on the page the job has already been done, and that is signalled
            // by null instead of an empty list.
            if (Regex.Match(html, @"别累坏了").Success)
            {
                // 已经打过工了
                return null;
            }
            // Singleline lets .*? cross lines between the radio input and the wage div. The groups
            // are the id, the title with surrounding spaces trimmed by the space runs, and the
            // wage per day.
            string regstr = @"<input +name=""petid"" +type=""radio"" +value=""(\d+)"" */> *(.+?) *</div>.*?<div +class=""r c9""> *工资： *(\d+)元/天";
            for (Match m = Regex.Match(html, regstr, RegexOptions.Singleline); m.Success; m = m.NextMatch())
            {
                HouseJob hj = new HouseJob();
                // int.Parse throws if a captured digit run is too large for an int.
                hj.JobId = int.Parse(m.Result("$1"));
                hj.JobTitle = m.Result("$2");
                hj.JobPay = int.Parse(m.Result("$3"));
                jobsLists.Add(hj);
            }
            return jobsLists;
        }

        /// <summary>
        /// 执行帮工行为
        /// </summary>
        /// <param name="petid">jobid
        /// </param>
        /// <returns>执行是否成功</returns>
        public bool DoJob(int petid)
        {
            // Sends petid with the verify token. The reply is expected to call dojob_ret(jobid,
            // flag).
            string url = string.Format("http://www.kaixin001.com/house/dojob.php?verify={0}&petid={1}", verify, petid);
            string html = httpHelper.GetHtml302(url);
            string regstr = @"dojob_ret\s*\(\s*(?<jobid>[0-9]+)\s*,\s*(?<flag>[0-9]+)\s*\);";
            Match m = Regex.Match(html, regstr);
            if (m.Success)
            {
                try
                {
                    // Flags 0 and 1 both count as success. Any other flag, a missing callback or a
                    // conversion error gives false.
                    int flag = Convert.ToInt32(m.Groups["flag"].Value);
                    if (flag == 0 || flag == 1)
                        return true;
                }
                catch (Exception) { }
            }
            return false;
        }


        /// <summary>
        /// 猜320房子刷好感度
        /// </summary>
        public void AccessGuess()
        {
            // GET http://www.kaixin001.com/!guess/index.php 、GET http://www.kaixin001.com/!777/index.php 、GET http://www.kaixin001.com/!778/index.php 不需要提交任何动作
            httpHelper.GetHtml("http://www.kaixin001.com/!guess/index.php");
        }
    }
}
