/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * The bite game (aid 1048). The world's Bite element holds the account's popularity and weekly
 * figures, stamina, level, tonext (bites to the next level), the styles and positions it may bite
 * with, shield="1" once a shield is on, and a Rest element (uid, stay seconds, agreed) while it
 * rests in a friend's room; a friend's Rest naming the account is a request to rest in its room.
 * Friend ranks count the friends in the game with a higher figure.
 * Rules: a bite takes BiteStamina and is refused below it; a shield takes ShieldStamina; a bite
 * adds one to the bitten friend's figures and takes one off the biter's tonext, a level up at 0;
 * a shielded or not joined friend can't be bitten; biting and resting need the acc code.
 */
using System.Text;
using System.Web;
using System.Xml;

namespace Kaixin001Server
{
    public class BitePages
    {
        public const string AppID = "1048";
        public const int BiteStamina = 15;
        public const int ShieldStamina = 30;

        private StandInServer server;

        public BitePages(StandInServer server)
        {
            this.server = server;
            server.App(AppID, GamePage);
            server.Route("/bite/style.php", Style);
            server.Route("/bite/bite.php", BiteAction);
            server.Route("/bite/rest.php", Rest);
            server.Route("/bite/shield.php", Shield);
            server.Route("/bite/agree.php", Agree);
            server.Route("/bite/bitable.php", r => FriendList(r, false));
            server.Route("/bite/restable.php", r => FriendList(r, true));
        }

        private World World
        {
            get { return server.World; }
        }

        private XmlElement Bite(XmlElement account)
        {
            return World.Game(account, "Bite");
        }

        private bool Joined(XmlElement account)
        {
            return account != null && World.HasApp(account, AppID);
        }

        private static string Json(string ret, string prompt)
        {
            return "{\"ret\":\"" + ret + "\",\"prompt\":\"" + HttpUtility.JavaScriptStringEncode(prompt) + "\"}";
        }

        private int Rank(XmlElement account, string figure)
        {
            int rank = 1;
            foreach (XmlElement friend in World.Friends(account))
            {
                if (Joined(friend) && World.Int(Bite(friend), figure) > World.Int(Bite(account), figure))
                    rank++;
            }
            return rank;
        }

        /// <summary>
        /// The friend's request to rest in the account's room: an unagreed one first.
        /// </summary>
        private XmlElement RequestTo(XmlElement account)
        {
            XmlNodeList rests = World.Document.SelectNodes("/World/Account/Bite/Rest[@uid='" + account.GetAttribute("uid") + "']");
            foreach (XmlElement rest in rests)
            {
                if (rest.GetAttribute("agreed") != "1")
                    return rest;
            }
            return rests.Count > 0 ? (XmlElement)rests[0] : null;
        }

        private string Status(XmlElement account)
        {
            XmlElement bite = Bite(account);
            XmlElement rest = bite["Rest"];
            if (rest != null)
            {
                XmlElement host = World.AccountByUid(rest.GetAttribute("uid"));
                long seconds = World.SecondsSince(rest);
                return string.Format("正在<a href=\"/!bite/index.php?touid={0}\">{1}</a>的房间休息(已休息{2}小时{3}分钟，{4})",
                    host.GetAttribute("uid"), host.GetAttribute("name"), seconds / 3600, seconds % 3600 / 60, rest.GetAttribute("agreed") == "1" ? "对方已同意" : "等待对方同意");
            }
            if (World.Int(bite, "stamina") < BiteStamina)
                return "体力已耗尽，明天再来吧";
            return "正常";
        }

        private Page GamePage(PageRequest r)
        {
            if (r["url"] == "index.php")
            {
                r.Session.BiteAcc = StandInServer.Token();
                return Page.Document("咬人", string.Format("<script>var acc = \"{0}\";</script>", r.Session.BiteAcc));
            }
            XmlElement bite = Bite(r.Account);
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<script>var g_verify = \"{0}\";</script>\n<ul>\n", r.Session.Verify);
            body.AppendFormat("<li><span>人缘指数：</span>{0}(好友排名：{1})</li>\n", bite.GetAttribute("popularity"), Rank(r.Account, "popularity"));
            body.AppendFormat("<li><span>本周人缘新增：</span>{0}(好友排名：{1})</li>\n", bite.GetAttribute("weekly"), Rank(r.Account, "weekly"));
            body.AppendFormat("<li><span>体力：</span>{0} 点</li>\n", World.Int(bite, "stamina"));
            body.AppendFormat("<li><span>级别：</span>{0}(再咬{1}口就可晋级)</li>\n", bite.GetAttribute("level"), bite.GetAttribute("tonext"));
            body.AppendFormat("<li><span>状态：</span>{0}</li>\n</ul>\n", Status(r.Account));
            XmlElement request = RequestTo(r.Account);
            if (request != null)
            {
                XmlElement friend = (XmlElement)request.ParentNode.ParentNode;
                body.AppendFormat("<div><a href=\"javascript:gotoUser({0});\" class=\"sl\"><strong>{1}</strong></a> 想在你的房间休息 <a href=\"javascript:agree({0});\">同意</a></div>\n",
                    friend.GetAttribute("uid"), friend.GetAttribute("name"));
                body.AppendFormat("<script>var g_be_rest_agree = parseInt(\"{0}\");</script>\n", request.GetAttribute("agreed") == "1" ? "1" : "0");
            }
            return Page.Document("咬人", body.ToString());
        }

        /// <summary>
        /// Why the account can't bite uid now: null when it can, else the JSON refusal.
        /// </summary>
        private string Refusal(PageRequest r, XmlElement target)
        {
            if (!Joined(target) || !World.IsFriend(r.Account, target))
                return "{\"ret\":\"TA还没有加入咬人\"}";
            if (Bite(target).GetAttribute("shield") == "1")
                return Json("65011201", "对方开启了防护罩，暂时不能咬TA");
            return null;
        }

        private Page Style(PageRequest r)
        {
            if (!r.VerifyOk)
                return Page.Html("<script>var data = " + Json("65011001", "参数错误") + ";</script>");
            string refusal = Refusal(r, World.AccountByUid(r["touid"]));
            if (refusal != null)
                return Page.Html("<script>var data = " + refusal + ";</script>");
            StringBuilder body = new StringBuilder();
            foreach (string style in World.ListOf(Bite(r.Account), "styles"))
                body.AppendFormat("<input type=radio name=style value=\"{0}\">\n", style);
            foreach (string position in World.ListOf(Bite(r.Account), "positions"))
                body.AppendFormat("<input type=radio name=position value=\"{0}\">\n", position);
            return Page.Html(body.ToString());
        }

        private bool AccOk(PageRequest r)
        {
            return r.VerifyOk && r.Session.BiteAcc != null && r["acc"] == r.Session.BiteAcc;
        }

        private Page BiteAction(PageRequest r)
        {
            XmlElement bite = Bite(r.Account);
            XmlElement target = World.AccountByUid(r["touid"]);
            if (!AccOk(r))
                return Page.Html(Json("65011001", "参数错误"));
            string refusal = Refusal(r, target);
            if (refusal != null)
                return Page.Html(refusal);
            if (!World.ListOf(bite, "styles").Contains(r["style"]) || !World.ListOf(bite, "positions").Contains(r["position"]))
                return Page.Html(Json("65011003", "不能使用这种手法"));
            int stamina = World.Int(bite, "stamina");
            if (stamina < BiteStamina)
                return Page.Html(Json("65011102", string.Format("咬好友一次需体力{0}点，你当前体力值为{1}点，不足{0}点。今日体力已耗完，明日0:00 再来咬TA吧。", BiteStamina, stamina)));
            World.Add(bite, "stamina", -BiteStamina);
            World.Add(bite, "tonext", -1);
            if (World.Int(bite, "tonext") <= 0)
            {
                World.Add(bite, "level", 1);
                bite.SetAttribute("tonext", (World.Int(bite, "level") * 2).ToString());
            }
            World.Add(Bite(target), "popularity", 1);
            World.Add(Bite(target), "weekly", 1);
            return Page.Html(Json("1", string.Format("你咬了{0}一口(手法{1}，部位{2})", target.GetAttribute("name"), r["style"], r["position"])));
        }

        private Page Rest(PageRequest r)
        {
            XmlElement host = World.AccountByUid(r["touid"]);
            if (!AccOk(r))
                return Page.Html(Json("65011001", "参数错误"));
            if (!Joined(host) || !World.IsFriend(r.Account, host))
                return Page.Html(Json("65011301", "不能去TA的房间休息"));
            XmlElement bite = Bite(r.Account);
            if (bite["Rest"] != null)
                bite.RemoveChild(bite["Rest"]);
            XmlElement rest = World.Document.CreateElement("Rest");
            rest.SetAttribute("uid", host.GetAttribute("uid"));
            rest.SetAttribute("agreed", "0");
            World.SetSince(rest, System.DateTime.Now);
            bite.AppendChild(rest);
            return Page.Html(Json("1", string.Format("你去了{0}的房间休息，等待对方同意", host.GetAttribute("name"))));
        }

        private Page Shield(PageRequest r)
        {
            XmlElement target = World.AccountByUid(r["touid"]);
            XmlElement bite = Bite(r.Account);
            int stamina = World.Int(bite, "stamina");
            if (!r.VerifyOk || !Joined(target) || (target != r.Account && !World.IsFriend(r.Account, target)))
                return Page.Html(Json("65011001", "参数错误"));
            if (stamina < ShieldStamina)
                return Page.Html(Json("65011101", string.Format("开启防护罩需体力{0}点，你当前体力值为{1}点，不足{0}点。", ShieldStamina, stamina)));
            World.Add(bite, "stamina", -ShieldStamina);
            Bite(target).SetAttribute("shield", "1");
            return Page.Html(Json("1", "防护罩已开启"));
        }

        private Page Agree(PageRequest r)
        {
            XmlElement friend = World.AccountByUid(r["touid"]);
            XmlElement rest = friend == null ? null : (XmlElement)Bite(friend).SelectSingleNode("Rest[@uid='" + r.Uid + "']");
            if (!r.VerifyOk || rest == null)
                return Page.Html(Json("65011001", "参数错误"));
            if (r["agree"] == "1")
            {
                rest.SetAttribute("agreed", "1");
                return Page.Html(Json("1", string.Format("你同意了{0}在你的房间休息", friend.GetAttribute("name"))));
            }
            rest.ParentNode.RemoveChild(rest);
            return Page.Html(Json("1", string.Format("你没有同意{0}在你的房间休息", friend.GetAttribute("name"))));
        }

        /// <summary>
        /// The friends with gender and level: all of them for biting (level or not joined), those
        /// in the game for resting, with whether they are online.
        /// </summary>
        private Page FriendList(PageRequest r, bool restable)
        {
            if (!r.VerifyOk)
                return Page.Html("非法操作");
            StringBuilder body = new StringBuilder();
            int n = 0;
            foreach (XmlElement friend in World.Friends(r.Account))
            {
                if (restable && !Joined(friend))
                    continue;
                n++;
                string uid = friend.GetAttribute("uid");
                body.AppendFormat("<input type=hidden id=gender_{0} value=\"{1}\">\n", n, friend.GetAttribute("sex") == "女" ? "1" : "0");
                body.AppendFormat("<div class=\"l\"><img src=\"{0}\" /></div>\n", World.Logo50(uid));
                body.AppendFormat("<div class=\"l\" style=\"width:8em;\"><a href=\"javascript:gotoUser({0});\" class=\"sl\">{1}</a></div>\n", uid, friend.GetAttribute("name"));
                string level = Joined(friend) ? "(级别：" + Bite(friend).GetAttribute("level") + ")" : "(未加入)";
                if (restable)
                    body.AppendFormat("<div class=\"l c9\" style=\"width:8em;\">{0}</div>\n<div class=\"l\" style=\"width:1em;\">{1}</div>\n", level, friend.GetAttribute("online") == "1" ? "在线" : string.Empty);
                else
                    body.AppendFormat("<div class=\"l c9\" style=\"width:13em;\">{0}</div>\n", level);
            }
            return Page.Html(body.ToString());
        }
    }
}
