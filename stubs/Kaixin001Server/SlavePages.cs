/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * The friend-trading game (aid 1028). The world's Slave element holds the account's price, cash,
 * total assets, history (times sold), maxslaves, the fawn and comfort types it is offered and
 * those the game refuses now (fawnrefused, comfortrefused), the dates it last fawned, and one
 * Owned element per slave it owns (uid, stay seconds since bought, working, nick, and the dates it
 * was comforted or pained). An account's host is whoever owns it.
 * Rules: a slave is held two days before it can be freed; a purchase costs the slave's price,
 * which goes to the former owner, and raises the price by a tenth; one fawn a day, one comfort and
 * one pain a day for each slave; fawn and comfort pay as SlaveHelper counts.
 */
using System;
using System.Text;
using System.Xml;

namespace Kaixin001Server
{
    public class SlavePages
    {
        public const string AppID = "1028";
        private const string Button = "<input type=\"button\" value=\"确定\">";

        private StandInServer server;

        public SlavePages(StandInServer server)
        {
            this.server = server;
            server.App(AppID, GamePage);
            server.Route("/!slave/index.php", FriendPage);
            server.Route("/slave/free_dialog.php", FreeDialog);
            server.Route("/slave/free.php", Free);
            server.Route("/slave/selslave_dialog.php", ForSale);
            server.Route("/slave/buy_dialog.php", BuyDialog);
            server.Route("/slave/buy.php", Buy);
            server.Route("/slave/fawn_dialog.php", r => TypeDialog(r, "fawntype", World.IsToday(Slave(r.Account), "fawned") ? string.Empty : Slave(r.Account).GetAttribute("fawntypes")));
            server.Route("/slave/fawn1.php", Fawn);
            server.Route("/slave/comfort_dialog.php", r => TypeDialog(r, "comforttype", Owned(r.Account, r["slaveuid"]) == null || World.IsToday(Owned(r.Account, r["slaveuid"]), "comforted") ? string.Empty : Slave(r.Account).GetAttribute("comforttypes")));
            server.Route("/slave/comfort1.php", Comfort);
            server.Route("/slave/pain_dialog.php", r => Page.Html("<form name=\"painform\"></form>"));
            server.Route("/slave/pain2.php", Pain);
        }

        private World World
        {
            get { return server.World; }
        }

        private XmlElement Slave(XmlElement account)
        {
            return World.Game(account, "Slave");
        }

        private XmlElement Owned(XmlElement owner, string uid)
        {
            return (XmlElement)Slave(owner).SelectSingleNode("Owned[@uid='" + uid + "']");
        }

        /// <summary>
        /// The Owned element that makes someone the owner of uid, or null for a free person.
        /// </summary>
        private XmlElement OwnedElementOf(string uid)
        {
            return (XmlElement)World.Document.SelectSingleNode("/World/Account/Slave/Owned[@uid='" + uid + "']");
        }

        private static XmlElement OwnerOf(XmlElement owned)
        {
            return (XmlElement)owned.ParentNode.ParentNode;
        }

        private static string Pronoun(XmlElement account)
        {
            return account.GetAttribute("sex") == "女" ? "她" : "他";
        }

        /// <summary>
        /// The four figures of an account as the game shows them.
        /// </summary>
        private string Figures(XmlElement account)
        {
            XmlElement slave = Slave(account);
            return string.Format("<div>身　价：<strong class=\"dgreen\">&yen;{0}</strong></div>\n<div>总资产：<strong class=\"dgreen\">&yen;{1}</strong></div>\n"
                + "<div>现　金：<strong class=\"dgreen\">&yen;{2}</strong></div>\n<div>奴隶数：<strong class=\"dred\">{3}</strong></div>\n",
                slave.GetAttribute("price"), slave.GetAttribute("allmoney"), slave.GetAttribute("cash"), slave.SelectNodes("Owned").Count);
        }

        /// <summary>
        /// A reply that shows the element id (flagN or errorN) with its message.
        /// </summary>
        private static Page Reply(string id, string message)
        {
            return Page.Html(string.Format("<script>\n\t$(\"{0}\").style.display = \"block\";\n</script>\n<div id=\"{0}\" style=\"display:none;\"><strong>{1}</strong>\n{2}</div>", id, message, Button));
        }

        private Page GamePage(PageRequest r)
        {
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<script>var g_verify = \"{0}\";</script>\n", r.Session.Verify);
            body.AppendFormat("<strong class=\"f14 dblue\">{0}</strong>\n", r.Account.GetAttribute("name"));
            XmlElement mine = OwnedElementOf(r.Uid);
            if (mine == null)
                body.Append("<div>我目前是自由身</div>\n");
            else
                body.AppendFormat("<div>目前我是{0}的奴隶 <a href=\"javascript:fawnHost({1});\">讨好主人</a></div>\n", OwnerOf(mine).GetAttribute("name"), OwnerOf(mine).GetAttribute("uid"));
            body.Append(Figures(r.Account));
            body.Append("<div class=\"c\"></div>\n");
            foreach (XmlElement owned in Slave(r.Account).SelectNodes("Owned"))
            {
                XmlElement slave = World.AccountByUid(owned.GetAttribute("uid"));
                string uid = slave.GetAttribute("uid");
                body.Append("<div class=\"w265 l c6\">\n");
                body.AppendFormat("<a href=\"/!slave/index.php?uid={0}\" class=\"sl2\">{1}</a>\n", uid, owned.GetAttribute("nick").Length > 0 ? owned.GetAttribute("nick") : slave.GetAttribute("name"));
                body.AppendFormat("<div onclick=\"location.href='/home/?uid={0}'\">主页</div>\n", uid);
                body.AppendFormat("<a href=\"javascript:freeSlave({0});\">我要释放{1}</a>\n", uid, Pronoun(slave));
                body.Append(Figures(slave));
                if (owned.GetAttribute("working") == "1")
                    body.Append("<div>被主人派去打工了</div>\n");
                body.AppendFormat("<div class=\"gw13\">{0}</div>\n\t\t\t </div>\n", World.Since(owned).ToString("yyyy-MM-dd HH:mm:ss"));
            }
            return Page.Document("朋友买卖", body.ToString());
        }

        private Page FriendPage(PageRequest r)
        {
            XmlElement friend = World.AccountByUid(r["uid"]);
            if (friend == null || !World.HasApp(friend, AppID))
                return Page.Document("开心网", "该用户没有添加组件");
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<strong>{0}</strong>\n", friend.GetAttribute("name"));
            body.Append(Figures(friend));
            for (int i = 0; i < World.Int(Slave(friend), "history"); i++)
                body.Append("<img src=\"http://img.kaixin001.com.cn/i/slave/che.gif\" />");
            return Page.Document("朋友买卖", body.ToString());
        }

        private bool HeldTwoDays(XmlElement owned)
        {
            return owned != null && World.SecondsSince(owned) >= 2 * 86400;
        }

        private Page FreeDialog(PageRequest r)
        {
            XmlElement owned = Owned(r.Account, r["slaveuid"]);
            if (!r.VerifyOk || owned == null)
                return Page.Html("非法操作");
            return Page.Html(string.Format("<script>\n\t$(\"{0}\").style.display = \"block\";\n</script>", HeldTwoDays(owned) ? "flag2" : "flag1"));
        }

        private Page Free(PageRequest r)
        {
            XmlElement owned = Owned(r.Account, r["slaveuid"]);
            if (!r.VerifyOk || !HeldTwoDays(owned))
                return Reply("error1", "未满两天，不能释放");
            owned.ParentNode.RemoveChild(owned);
            return Reply("flag1", "现在是自由身了");
        }

        /// <summary>
        /// Why the account can't buy uid now: null when it can, else the errorN or flagN to show.
        /// </summary>
        private string BuyRefusal(PageRequest r, XmlElement target)
        {
            XmlElement mine = OwnedElementOf(r.Uid);
            if (target == null || !World.IsFriend(r.Account, target) || !World.HasApp(target, AppID)
                || Owned(r.Account, target.GetAttribute("uid")) != null || (mine != null && OwnerOf(mine) == target))
                return "error11";
            if (World.Int(Slave(r.Account), "cash") < World.Int(Slave(target), "price"))
                return "error52";
            if (Slave(r.Account).SelectNodes("Owned").Count >= World.Int(Slave(r.Account), "maxslaves"))
                return "flag1";
            return null;
        }

        private Page ForSale(PageRequest r)
        {
            StringBuilder body = new StringBuilder();
            foreach (XmlElement friend in World.Friends(r.Account))
            {
                if (BuyRefusal(r, friend) == "error11")
                    continue;
                body.AppendFormat("<div><a href=\"javascript:gotouser({0});\"><img src=\"{3}\" /></a> <strong>{1}</strong> (价格：￥{2})</div>\n",
                    friend.GetAttribute("uid"), friend.GetAttribute("name"), Slave(friend).GetAttribute("price"), World.Logo50(friend.GetAttribute("uid")));
            }
            return Page.Html(body.ToString());
        }

        private Page BuyDialog(PageRequest r)
        {
            if (!r.VerifyOk)
                return Page.Html("非法操作");
            string refusal = BuyRefusal(r, World.AccountByUid(r["slaveuid"]));
            if (refusal == "error11")
                return Page.Html("<div id=\"error11\">此人你现在买不了</div>");
            r.Session.Acc = StandInServer.Token();
            string shown = refusal == null ? string.Empty : string.Format("\t$(\"{0}\").style.display = \"block\";\n", refusal);
            return Page.Html(string.Format("<script>\n{0}var acc = \"{1}\";\n</script>\n<form action=\"/slave/buy.php\"></form>", shown, r.Session.Acc));
        }

        private Page Buy(PageRequest r)
        {
            XmlElement target = World.AccountByUid(r["slaveuid"]);
            if (!r.VerifyOk || r.Session.Acc == null || r["acc"] != r.Session.Acc)
                return Reply("error3", "购买失败，请刷新页面后重试");
            string refusal = BuyRefusal(r, target);
            if (refusal != null)
                return Reply("error4", "你现在不能购买此人");

            XmlElement targetSlave = Slave(target);
            int price = World.Int(targetSlave, "price");
            World.Add(Slave(r.Account), "cash", -price);
            XmlElement former = OwnedElementOf(target.GetAttribute("uid"));
            if (former != null)
            {
                World.Add((XmlElement)former.ParentNode, "cash", price);
                former.ParentNode.RemoveChild(former);
            }
            XmlElement owned = World.Document.CreateElement("Owned");
            owned.SetAttribute("uid", target.GetAttribute("uid"));
            owned.SetAttribute("nick", r["nick"]);
            World.SetSince(owned, DateTime.Now);
            Slave(r.Account).AppendChild(owned);
            targetSlave.SetAttribute("price", (price + price / 10).ToString());
            World.Add(targetSlave, "history", 1);
            r.Session.Acc = null;
            string name = r["nick"].Length > 0 ? r["nick"] : target.GetAttribute("name");
            return Reply("flag3", string.Format("你成功买下了<span class=\"sl\">{0}</span>！<br />同时，{1}的身价涨到了&yen;{2}", name, Pronoun(target), targetSlave.GetAttribute("price")));
        }

        /// <summary>
        /// A dialog offering the types as radio inputs; no types, no inputs.
        /// </summary>
        private Page TypeDialog(PageRequest r, string name, string types)
        {
            if (!r.VerifyOk)
                return Page.Html("非法操作");
            StringBuilder body = new StringBuilder();
            foreach (string type in types.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                body.AppendFormat("<input type=\"radio\" name=\"{0}\" value=\"{1}\" />\n", name, type);
            return Page.Html(body.Length > 0 ? body.ToString() : "<strong>今天已经做过了，明天再来吧</strong>");
        }

        private Page Fawn(PageRequest r)
        {
            XmlElement slave = Slave(r.Account);
            XmlElement mine = OwnedElementOf(r.Uid);
            string type = r["fawntype"];
            if (!r.VerifyOk || mine == null || OwnerOf(mine).GetAttribute("uid") != r["hostuid"] || World.IsToday(slave, "fawned"))
                return Reply("error151", "你今天已经讨好过主人了");
            if (!World.ListOf(slave, "fawntypes").Contains(type) || World.ListOf(slave, "fawnrefused").Contains(type))
                return Reply("error203", "主人现在不需要这种讨好");
            int n = int.Parse(type);
            int pay = n >= 5 ? 20 : n >= 3 ? 15 : 10;
            World.Add(slave, "cash", pay);
            World.Today(slave, "fawned");
            return Reply("flag" + (4 + n), string.Format("你讨好了主人{0}，获得{1}元", OwnerOf(mine).GetAttribute("name"), pay));
        }

        /// <summary>
        /// What a comfort of this type pays, as SlaveHelper counts it.
        /// </summary>
        private static int ComfortPay(int type)
        {
            switch (type)
            {
                case 14: return 100;
                case 12: return 80;
                case 9: return 70;
                case 5: return 60;
                case 4: return 50;
                case 3: return 40;
                case 2: return 30;
                case 1: return 0;
                default: return 90;
            }
        }

        private Page Comfort(PageRequest r)
        {
            XmlElement slave = Slave(r.Account);
            XmlElement owned = Owned(r.Account, r["slaveuid"]);
            string type = r["comforttype"];
            if (!r.VerifyOk || owned == null || World.IsToday(owned, "comforted"))
                return Reply("error100", "今天已经安抚过TA了");
            if (!World.ListOf(slave, "comforttypes").Contains(type) || World.ListOf(slave, "comfortrefused").Contains(type))
                return Reply("error181", "TA现在不需要这种安抚");
            int pay = ComfortPay(int.Parse(type));
            World.Add(slave, "cash", pay);
            World.Today(owned, "comforted");
            return Reply("flag" + type, string.Format("你安抚了{0}，获得{1}元", World.AccountByUid(r["slaveuid"]).GetAttribute("name"), pay));
        }

        private Page Pain(PageRequest r)
        {
            XmlElement owned = Owned(r.Account, r["slaveuid"]);
            if (!r.VerifyOk || owned == null || World.IsToday(owned, "pained"))
                return Reply("error6", "今天已经折磨过TA了");
            World.Today(owned, "pained");
            return Reply("flag" + r["paintype"], string.Format("你让{0}吃了点苦头", World.AccountByUid(r["slaveuid"]).GetAttribute("name")));
        }
    }
}
