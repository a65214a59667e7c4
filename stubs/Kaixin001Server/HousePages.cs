/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * The house game (aid 1062). A new player gets a starter room. The world's House element holds the account's cash, total assets,
 * city, jobdone date and its Room elements; a Room holds the Resident elements of the people
 * staying in it. Where an account stays is found from the rooms: in its own room, in a friend's
 * room, or nowhere (on the street). The day's jobs are the world's Jobs/Job elements.
 * Rules: a room takes area/100 people (2 to 6); grabbing a friend who stays in someone else's
 * house costs GrabFee; nobody moves on before a stay of one hour; the former landlord gets
 * RentPerHour for each full hour; driving a guest away costs DriveAwayFee; one job a day.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Kaixin001Server
{
    public class HousePages
    {
        public const string AppID = "1062";
        public const int GrabFee = 100;
        public const int RentPerHour = 10;
        public const int DriveAwayFee = 200;

        private StandInServer server;

        public HousePages(StandInServer server)
        {
            this.server = server;
            server.App(AppID, r => HousePage(r, r.Account, r["roomid"]));
            server.Route("/!house/index.php", HouseIndex);
            server.Route("/house/changecity.php", ChangeCity);
            server.Route("/house/mystay_dialog.php", r => FriendDialog(r, false));
            server.Route("/house/friendfree_dialog.php", r => FriendDialog(r, true));
            server.Route("/house/stayhouse.php", StayHouse);
            server.Route("/house/stayhouse_dialog.php", StayDialog);
            server.Route("/house/driveaway.php", DriveAway);
            server.Route("/!house/jobslist.php", JobsList);
            server.Route("/house/dojob.php", DoJob);
            server.Route("/!guess/index.php", r => Page.Document("猜房价", "猜猜这套房子值多少钱？"));
        }

        private World World
        {
            get { return server.World; }
        }

        /// <summary>
        /// The account's House element; a new one gets a starter room the account stays in.
        /// </summary>
        private XmlElement House(XmlElement account)
        {
            XmlElement house = World.Game(account, "House");
            if (house.SelectSingleNode("Room") == null)
            {
                XmlElement room = house.OwnerDocument.CreateElement("Room");
                room.SetAttribute("id", account.GetAttribute("uid") + "1");
                room.SetAttribute("name", "小窝");
                room.SetAttribute("zone", "郊区");
                room.SetAttribute("area", "100");
                room.SetAttribute("floor", "1");
                room.SetAttribute("price", "10000");
                house.AppendChild(room);
                if (ResidentOf(account.GetAttribute("uid")) == null)
                    AddResident(room, account.GetAttribute("uid"));
            }
            return house;
        }

        private XmlElement Room(XmlElement account, string roomid)
        {
            foreach (XmlElement room in House(account).SelectNodes("Room"))
            {
                if (room.GetAttribute("id") == roomid)
                    return room;
            }
            return null;
        }

        private static void AddResident(XmlElement room, string uid)
        {
            XmlElement resident = room.OwnerDocument.CreateElement("Resident");
            resident.SetAttribute("uid", uid);
            World.SetSince(resident, DateTime.Now);
            room.AppendChild(resident);
        }

        /// <summary>
        /// Where uid stays: its Resident element (null on the street), whose parent is the room
        /// and whose grandparent's parent is the landlord's account.
        /// </summary>
        private XmlElement ResidentOf(string uid)
        {
            return (XmlElement)World.Document.SelectSingleNode("//Resident[@uid='" + uid + "']");
        }

        private static XmlElement LandlordOf(XmlElement resident)
        {
            return (XmlElement)resident.ParentNode.ParentNode.ParentNode;
        }

        private static int Capacity(XmlElement room)
        {
            return Math.Min(6, Math.Max(2, World.Int(room, "area") / 100));
        }

        /// <summary>
        /// A stay time as the game shows it, e.g. 2小时13分钟.
        /// </summary>
        private static string StayText(XmlElement resident)
        {
            long seconds = World.SecondsSince(resident);
            if (seconds >= 3600)
                return string.Format("{0}小时{1}分钟", seconds / 3600, seconds % 3600 / 60);
            if (seconds >= 60)
                return string.Format("{0}分钟", seconds / 60);
            return seconds + "秒";
        }

        private string StayStatus(XmlElement account)
        {
            XmlElement resident = ResidentOf(account.GetAttribute("uid"));
            if (resident == null)
                return "露宿街头";
            XmlElement landlord = LandlordOf(resident);
            if (landlord == account)
                return "住在自己家";
            return string.Format("住在<a href=/!house/index.php?fuid={0} class=\"sl\">{1}</a>家", landlord.GetAttribute("uid"), landlord.GetAttribute("name"));
        }

        private Page HouseIndex(PageRequest r)
        {
            string fuid = r["fuid"];
            if (fuid.Length == 0 || fuid == r.Uid)
                return HousePage(r, r.Account, r["roomid"]);
            XmlElement friend = World.AccountByUid(fuid);
            if (friend == null || !World.HasApp(friend, AppID))
                return Page.Document("买房子", "该用户没有添加买房子组件");
            return HousePage(r, friend, r["roomid"]);
        }

        /// <summary>
        /// The game page of owner's house, showing the room roomid (or the first room). For the
        /// account itself it carries the account block; for a friend, that friend's rooms with
        /// the account's own stay marked by a leave link.
        /// </summary>
        private Page HousePage(PageRequest r, XmlElement owner, string roomid)
        {
            bool mine = owner == r.Account;
            XmlElement house = House(owner);
            XmlElement room = Room(owner, roomid) ?? (XmlElement)house.SelectSingleNode("Room");
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<script>var g_verify = \"{0}\";</script>\n", r.Session.Verify);
            if (mine)
            {
                body.AppendFormat("<div id=\"nav\"><a href=\"/!house/setting.php\">设置</a> <a href=\"/home/\" class=\"sl2\">{0}</a> <span>我目前{1}</span></div>\n",
                    owner.GetAttribute("name"), StayStatus(owner));
                body.AppendFormat("<div>现金：<span title=\"{0}元\">{0}元</span> 总资产：<span title=\"{1}元\">{1}元</span></div>\n",
                    house.GetAttribute("cash"), house.GetAttribute("allmoney"));
                body.AppendFormat("<div><a href=\"javascript:void(0);\" onclick=\"javascript:weather_url('{0}')\">天气</a></div>\n",
                    house.GetAttribute("city").Length > 0 ? house.GetAttribute("city") : "北京");
            }
            else
            {
                body.AppendFormat("<div>{0}的房子</div>\n", owner.GetAttribute("name"));
            }

            body.Append("<div class=\"room\">住在我房子里的人\n");
            body.AppendFormat("<a href=\"/!house/index_room.php?roomid={0}\">房间详情</a>\n", room.GetAttribute("id"));
            body.AppendFormat("<div class=\"f14 tac\" style=\"margin:0;*margin:10px 0 0 0;padding:10px 0 0 0;*padding:0;\">{0}</div>\n", room.GetAttribute("name"));
            body.AppendFormat("地段：<span id=\"zone\">{0}</span> 面积：<span id=\"area\">{1}</span> 楼层：<span id=\"floor\">{2}</span> 价格：<span id=\"totalprice\">{3}</span>\n",
                room.GetAttribute("zone"), room.GetAttribute("area"), room.GetAttribute("floor"), room.GetAttribute("price"));
            foreach (XmlElement resident in room.SelectNodes("Resident"))
            {
                string uid = resident.GetAttribute("uid");
                if (uid == r.Uid)
                {
                    body.AppendFormat("<div>我<br>已住{0}</div>\n<div><a href=\"javascript:leave({1});\">离开</a></div>\n", StayText(resident), room.GetAttribute("id"));
                }
                else
                {
                    XmlElement guest = World.AccountByUid(uid);
                    body.AppendFormat("<div><a href=\"/!house/index.php?fuid={0}\" class=\"sl\">{1}</a><br>已住{2}</div>\n<div>{3}</div>\n",
                        uid, guest == null ? uid : guest.GetAttribute("name"), StayText(resident),
                        mine ? string.Format("<a href=\"javascript:driveaway({0},{1});\">驱赶</a>", uid, room.GetAttribute("id")) : string.Empty);
                }
            }
            body.Append("我在小区内的动态</div>\n<div id=\"rooms\">");
            foreach (XmlElement other in house.SelectNodes("Room"))
            {
                if (mine)
                    body.AppendFormat("<a href=\"/!house/index.php?roomid={0}\"><img src=\"http://img.kaixin001.com.cn/i/house/room.gif\" /></a> ", other.GetAttribute("id"));
                else
                    body.AppendFormat("<a href=\"/!house/index.php?fuid={0}&roomid={1}\"><img src=\"http://img.kaixin001.com.cn/i/house/room.gif\" /></a> ", owner.GetAttribute("uid"), other.GetAttribute("id"));
            }
            body.Append("</div>");
            return Page.Document("买房子", body.ToString());
        }

        private Page ChangeCity(PageRequest r)
        {
            if (r.VerifyOk && r["city"].Length > 0)
                House(r.Account).SetAttribute("city", r["city"]);
            return Page.Redirect("/app/app.php?aid=" + AppID);
        }

        /// <summary>
        /// The friends with their gender (0 boy, 1 girl): all of them, or those of the house game
        /// who stay nowhere.
        /// </summary>
        private Page FriendDialog(PageRequest r, bool onlyFree)
        {
            if (!r.VerifyOk)
                return Page.Html("非法操作，请检查！");
            StringBuilder body = new StringBuilder();
            int n = 0;
            foreach (XmlElement friend in World.Friends(r.Account))
            {
                string uid = friend.GetAttribute("uid");
                if (onlyFree && (!World.HasApp(friend, AppID) || ResidentOf(uid) != null))
                    continue;
                n++;
                body.AppendFormat("<input name=\"gender\" type=\"hidden\" id=gender_{0} value=\"{1}\">\n", n, friend.GetAttribute("sex") == "女" ? "1" : "0");
                body.AppendFormat("<div class=\"l\"><img src=\"{0}\" /></div>\n", World.Logo50(uid));
                body.AppendFormat("<div class=\"l\"><a href=\"javascript:gotoUser({0});\" class=\"sl\">{1}</a></div>\n", uid, friend.GetAttribute("name"));
            }
            return Page.Html(body.ToString());
        }

        /// <summary>
        /// What grabbing fuid costs: GrabFee when fuid stays in someone else's house, else 0.
        /// </summary>
        private int GrabFeeFor(string fuid)
        {
            XmlElement resident = ResidentOf(fuid);
            return resident != null && LandlordOf(resident).GetAttribute("uid") != fuid ? GrabFee : 0;
        }

        private Page StayDialog(PageRequest r)
        {
            if (!r.VerifyOk)
                return Page.Html("非法操作，请检查！");
            int fee = GrabFeeFor(r["fuid"]);
            return Page.Html("把TA抢到你家来住吗？" + (fee > 0 ? string.Format("需要支付{0}元抢人费", fee) : "免费"));
        }

        private Page StayHouse(PageRequest r)
        {
            string me = r.Uid;
            string fuid = r["fuid"];
            string tuid = r["tuid"];
            XmlElement mover = World.AccountByUid(fuid);
            XmlElement landlord = World.AccountByUid(tuid);
            XmlElement room = landlord == null || !World.HasApp(landlord, AppID) ? null : Room(landlord, r["roomid"]);
            XmlElement current = ResidentOf(fuid);
            int cash = 0;
            int staycash = 0;
            int flag;
            if (!r.VerifyOk || mover == null || room == null || (fuid != me && tuid != me))
                flag = 6;
            else if (fuid != tuid && !World.IsFriend(mover, landlord))
                flag = 1;
            else if (current != null && current.ParentNode == room)
                flag = 2;
            else if (room.SelectNodes("Resident").Count >= Capacity(room))
                flag = 4;
            else if (current != null && LandlordOf(current) != mover && World.SecondsSince(current) < 3600)
                flag = 5;
            else if (fuid != me && GrabFeeFor(fuid) > World.Int(House(r.Account), "cash"))
                flag = 3;
            else
            {
                flag = 0;
                if (fuid != me)
                    World.Add(House(r.Account), "cash", -GrabFeeFor(fuid));
                if (current != null)
                {
                    XmlElement former = LandlordOf(current);
                    if (former != mover)
                    {
                        cash = (int)(World.SecondsSince(current) / 3600) * RentPerHour;
                        World.Add(House(former), "cash", cash);
                    }
                    current.ParentNode.RemoveChild(current);
                }
                if (tuid != me)
                {
                    staycash = World.Int(room, "area") / 10;
                    World.Add(House(r.Account), "cash", staycash);
                }
                AddResident(room, fuid);
            }
            return Page.Html(string.Format("<script>parent.stayhouse_newret('{0}','{1}','{2}','{3}','{4}');</script>", fuid, tuid, flag, cash, staycash));
        }

        private Page DriveAway(PageRequest r)
        {
            string tuid = r["tuid"];
            XmlElement room = Room(r.Account, r["roomid"]);
            XmlElement guest = room == null ? null : (XmlElement)room.SelectSingleNode("Resident[@uid='" + tuid + "']");
            int flag;
            if (!r.VerifyOk || guest == null || tuid == r.Uid)
                flag = 1;
            else if (World.SecondsSince(guest) < 3600)
                flag = 2;
            else if (World.Int(House(r.Account), "cash") < DriveAwayFee)
                flag = 3;
            else
            {
                flag = 0;
                World.Add(House(r.Account), "cash", -DriveAwayFee);
                room.RemoveChild(guest);
            }
            return Page.Html(string.Format("<script>parent.driveaway_ret({0},{1});</script>", tuid, flag));
        }

        private Page JobsList(PageRequest r)
        {
            if (World.IsToday(House(r.Account), "jobdone"))
                return Page.Document("打工", "你今天已经打过工了，休息一下吧，别累坏了！");
            StringBuilder body = new StringBuilder();
            foreach (XmlElement job in World.Document.SelectNodes("/World/Jobs/Job"))
            {
                body.AppendFormat("<div class=\"l\"><input name=\"petid\" type=\"radio\" value=\"{0}\" /> {1}</div>\n<div class=\"r c9\">工资：{2}元/天</div>\n",
                    job.GetAttribute("id"), job.GetAttribute("title"), job.GetAttribute("pay"));
            }
            return Page.Document("打工", body.ToString());
        }

        private Page DoJob(PageRequest r)
        {
            XmlElement job = (XmlElement)World.Document.SelectSingleNode("/World/Jobs/Job[@id='" + r["petid"] + "']");
            int flag = 2;
            if (r.VerifyOk && job != null && !World.IsToday(House(r.Account), "jobdone"))
            {
                flag = 0;
                World.Add(House(r.Account), "cash", World.Int(job, "pay"));
                World.Today(House(r.Account), "jobdone");
            }
            return Page.Html(string.Format("<script>parent.dojob_ret({0},{1});</script>", r["petid"], flag));
        }
    }
}
