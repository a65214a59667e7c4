/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * The virtual-friend game (aid 1068). The world's TrueMan element holds the friend's roleid (none
 * until one is added), name, health, happyness, intimacy and days known, and one Action element
 * per action on its menu (id, name, care="1" for care actions, and the health and happyness it
 * adds). A friend added without actions gets feed and drink.
 * Rules: feed and drink are refused while health is full (MaxHealth); an action adds its gains,
 * up to MaxHealth, and one intimacy.
 */
using System.Text;
using System.Xml;

namespace Kaixin001Server
{
    public class TrueManPages
    {
        public const string AppID = "1068";
        public const int MaxHealth = 100;

        private StandInServer server;

        public TrueManPages(StandInServer server)
        {
            this.server = server;
            server.App(AppID, GamePage);
            server.Route("/!trueman/role.php", r => Page.Document("虚拟朋友", string.Format("<script>var g_verify = \"{0}\";</script>", r.Session.Verify)));
            server.Route("/trueman/add_dlg.php", Add);
            server.Route("/trueman/aj_if.php", CanEat);
            server.Route("/trueman/aj_status.php", Act);
        }

        private World World
        {
            get { return server.World; }
        }

        private XmlElement TrueMan(XmlElement account)
        {
            return World.Game(account, "TrueMan");
        }

        private Page GamePage(PageRequest r)
        {
            XmlElement trueman = TrueMan(r.Account);
            if (trueman.GetAttribute("roleid").Length == 0)
                return Page.Document("虚拟朋友", "<img src=\"http://img.kaixin001.com.cn/i3/trueman/no_friend.jpg\" /> 你还没有结交虚拟朋友");

            StringBuilder cares = new StringBuilder();
            StringBuilder inters = new StringBuilder();
            StringBuilder names = new StringBuilder();
            foreach (XmlElement action in trueman.SelectNodes("Action"))
            {
                if (action.GetAttribute("care") == "1")
                {
                    cares.Append((cares.Length > 0 ? "," : string.Empty) + action.GetAttribute("id"));
                }
                else
                {
                    inters.Append((inters.Length > 0 ? "," : string.Empty) + action.GetAttribute("id"));
                    names.AppendFormat("{0}\"{1}\":\"{2}\"", names.Length > 0 ? "," : string.Empty, action.GetAttribute("id"), action.GetAttribute("name"));
                }
            }
            string json = string.Format("{{\"hot\":{{\"roleid\":{0}}},\"status\":{{\"health\":{1},\"happyness\":{2},\"intimacy\":{3}}},\"menu\":{{\"care\":[{4}],\"inter\":[{5}]}},\"menuaction\":{{\"inter\":{{{6}}}}}}}",
                trueman.GetAttribute("roleid"), World.Int(trueman, "health"), World.Int(trueman, "happyness"), World.Int(trueman, "intimacy"), cares, inters, names);

            StringBuilder body = new StringBuilder();
            body.AppendFormat("<script>\nvar ajData = \"{0}\";\n</script>\n", json.Replace("\\", "\\\\").Replace("\"", "\\\""));
            body.AppendFormat("<span><strong style=\"color:#996633;font-size:16px;\">{0}</strong></span>\n<span class=\"c9\">已认识", trueman.GetAttribute("name"));
            foreach (char digit in World.Int(trueman, "days").ToString())
                body.AppendFormat("<img src=\"http://img.kaixin001.com.cn/i3/trueman/num/{0}.gif\" />", digit);
            body.Append("天</span>");
            return Page.Document("虚拟朋友", body.ToString());
        }

        private Page Add(PageRequest r)
        {
            XmlElement trueman = TrueMan(r.Account);
            if (!r.VerifyOk)
                return Page.Html("非法操作");
            if (r["action"] == "1" && r["do"] == "add")
            {
                trueman.SetAttribute("roleid", r["roleid"]);
                trueman.SetAttribute("name", "朋友");
                trueman.SetAttribute("health", "50");
                trueman.SetAttribute("happyness", "50");
                trueman.SetAttribute("intimacy", "0");
                trueman.SetAttribute("days", "0");
                if (trueman.SelectSingleNode("Action") == null)
                {
                    AddAction(trueman, "1", "feed", 10);
                    AddAction(trueman, "2", "drink", 5);
                }
            }
            else if (r["action"] == "4" && r["do"] == "name")
            {
                trueman.SetAttribute("name", r["tname"]);
            }
            return Page.Html("<script>parent.location.reload();</script>");
        }

        private static void AddAction(XmlElement trueman, string id, string name, int health)
        {
            XmlElement action = trueman.OwnerDocument.CreateElement("Action");
            action.SetAttribute("id", id);
            action.SetAttribute("name", name);
            action.SetAttribute("care", "1");
            action.SetAttribute("health", health.ToString());
            action.SetAttribute("happyness", "0");
            trueman.AppendChild(action);
        }

        private Page CanEat(PageRequest r)
        {
            if (!r.VerifyOk || r["uid"] != r.Uid)
                return Page.Html("{\"result\":-1}");
            if (World.Int(TrueMan(r.Account), "health") >= MaxHealth)
                return Page.Html("{\"result\":0,\"msg\":\"TA已经饱了\"}");
            return Page.Html("{\"result\":1}");
        }

        private Page Act(PageRequest r)
        {
            XmlElement trueman = TrueMan(r.Account);
            XmlElement action = (XmlElement)trueman.SelectSingleNode("Action[@name='" + r["action"] + "']");
            if (!r.VerifyOk || r["uid"] != r.Uid || action == null)
                return Page.Html("{\"result\":-1}");
            int health = System.Math.Min(World.Int(action, "health"), MaxHealth - World.Int(trueman, "health"));
            int happyness = World.Int(action, "happyness");
            World.Add(trueman, "health", health);
            World.Add(trueman, "happyness", happyness);
            World.Add(trueman, "intimacy", 1);
            return Page.Html(string.Format("{{\"result\":1,\"status\":{{\"health\":{0},\"happyness\":{1}}}}}", health, happyness));
        }
    }
}
