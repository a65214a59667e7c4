/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * The wall game (aid 1086). The world's Wall element holds the account's charm, points, level,
 * tonext (points to the next level) and chance (shown to friends as last_chance); its Question
 * elements (qid and the right key), its Kind elements (the kinds of action it may use: id, name,
 * left) and one On element per friend it acts on now (uid, kid, qid of its own question, times,
 * hours left, text). The friends acting on an account are the On elements that name it.
 * Rules: a friend must be in the game and online and not acted on by the account already; a kind
 * with nothing left is refused; the account needs a question of its own; the one acted on ends
 * the action by answering the actor's question with its right key.
 */
using System.Text;
using System.Xml;

namespace Kaixin001Server
{
    public class WallPages
    {
        public const string AppID = "1086";
        public const int ActionHours = 24;

        /// <summary>
        /// The error divs every error page carries, by number.
        /// </summary>
        private static readonly string[][] Errors = new string[][]
        {
            new[] { "2", "你刚刚“非礼”过TA，冷却中，请稍后再来" },
            new[] { "9", "没有这个好友" },
            new[] { "10", "此人已离线" },
            new[] { "14", "这种手段的次数已经用完" },
            new[] { "30", "目前没有人对你“非礼”" },
        };

        private StandInServer server;

        public WallPages(StandInServer server)
        {
            this.server = server;
            server.App(AppID, GamePage);
            server.Route("/~walls/setting_question_add.php", r => Page.Document("非常礼遇", string.Format("<form action=\"/!walls/question_submit.php\"><input type=\"hidden\" name=\"verify\" value=\"{0}\"></form>", r.Session.Verify)));
            server.Route("/!walls/question_submit.php", SubmitQuestion);
            server.Route("/!walls/!do_dialog.php", DoDialog);
            server.Route("/!walls/!do.php", Do);
            server.Route("/!walls/!escape_dialog.php", EscapeDialog);
            server.Route("/!walls/!escape_submit.php", EscapeSubmit);
        }

        private World World
        {
            get { return server.World; }
        }

        private XmlElement Wall(XmlElement account)
        {
            return World.Game(account, "Wall");
        }

        private static Page ErrorPage(string number)
        {
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<script>$('error{0}').style.display = 'block';</script>\n<div class=\"errors\">\n", number);
            foreach (string[] error in Errors)
                body.AppendFormat("<div id=\"error{0}\" style=\"display:none;\">{1}</div>\n", error[0], error[1]);
            body.Append("        </div>");
            return Page.Document("非常礼遇", body.ToString());
        }

        /// <summary>
        /// The first On element of a friend acting on the account, or null.
        /// </summary>
        private XmlElement ActingOn(XmlElement account)
        {
            return (XmlElement)World.Document.SelectSingleNode("/World/Account/Wall/On[@uid='" + account.GetAttribute("uid") + "']");
        }

        private static XmlElement ActorOf(XmlElement on)
        {
            return (XmlElement)on.ParentNode.ParentNode;
        }

        private Page GamePage(PageRequest r)
        {
            XmlElement wall = Wall(r.Account);
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<a href=\"/!walls/index.php?verify={0}&t=home\">非常礼遇</a> <a href=\"/home/?uid={1}\">{2}</a>\n",
                r.Session.Verify, r.Uid, r.Account.GetAttribute("name"));
            body.AppendFormat("<div>魅力值：{0}<br>积&nbsp;&nbsp;&nbsp;分：{1}<br>等&nbsp;&nbsp;&nbsp;级：{2}<br>离下一级还有{3}分</div>\n",
                World.Int(wall, "charm"), World.Int(wall, "points"), World.Int(wall, "level"), World.Int(wall, "tonext"));
            XmlElement acting = ActingOn(r.Account);
            if (acting == null)
                body.Append("<div>我目前没有被人“非礼”</div>\n");
            else
                body.AppendFormat("<div class=\"c3\">{0}正在对我“非礼”：{1} <a href=\"javascript:escape();\">终止“非礼”</a></div>\n", ActorOf(acting).GetAttribute("name"), acting.GetAttribute("text"));
            foreach (XmlElement on in wall.SelectNodes("On"))
            {
                XmlElement friend = World.AccountByUid(on.GetAttribute("uid"));
                body.AppendFormat("<div>我“非礼”过{0}次</div>\n<ul>\n<li><a class=\"sl\" href=\"/!walls/index.php?fuid={1}\">{2}</a></li>\n<li>({3}小时后终止)</li>\n<li></li>\n<li class=\"text_cont\"><p>{4}</p></li>\n</ul>\n",
                    on.GetAttribute("times"), friend.GetAttribute("uid"), friend.GetAttribute("name"), on.GetAttribute("hours"), on.GetAttribute("text"));
            }
            StringBuilder friends = new StringBuilder();
            foreach (XmlElement friend in World.Friends(r.Account))
            {
                if (!World.HasApp(friend, AppID))
                    continue;
                friends.AppendFormat("{0}\"{1}\":{{\"real_name\":\"{2}\",\"online\":{3},\"status\":{4},\"last_chance\":{5}}}", friends.Length > 0 ? "," : string.Empty,
                    friend.GetAttribute("uid"), friend.GetAttribute("name"), friend.GetAttribute("online") == "1" ? 1 : 0, ActingOn(friend) == null ? 0 : 1, World.Int(Wall(friend), "chance"));
            }
            body.AppendFormat("<script>\nvar g_friendsinfo = {{{0}}};\n</script>", friends);
            return Page.Document("非常礼遇", body.ToString());
        }

        private Page SubmitQuestion(PageRequest r)
        {
            if (!r.VerifyOk)
                return Page.Html("非法操作");
            XmlElement wall = Wall(r.Account);
            XmlElement question = (XmlElement)wall.SelectSingleNode("Question[@qid='" + r["qid"] + "']");
            if (question == null)
            {
                question = World.Document.CreateElement("Question");
                question.SetAttribute("qid", r["qid"]);
                wall.AppendChild(question);
            }
            question.SetAttribute("key", r["rightkey"]);
            return Page.Document("非常礼遇", "问题已保存");
        }

        /// <summary>
        /// Why the account can't act on friend now: null when it can, else the error number.
        /// </summary>
        private string Refusal(PageRequest r, XmlElement friend)
        {
            if (friend == null || !World.IsFriend(r.Account, friend) || !World.HasApp(friend, AppID))
                return "9";
            if (friend.GetAttribute("online") != "1")
                return "10";
            if (Wall(r.Account).SelectSingleNode("On[@uid='" + friend.GetAttribute("uid") + "']") != null)
                return "2";
            return null;
        }

        private Page DoDialog(PageRequest r)
        {
            XmlElement friend = World.AccountByUid(r["fuid"]);
            string refusal = r.VerifyOk ? Refusal(r, friend) : "9";
            if (refusal != null)
                return ErrorPage(refusal);
            XmlElement wall = Wall(r.Account);
            XmlElement question = (XmlElement)wall.SelectSingleNode("Question");
            if (question == null)
                return Page.Document("非常礼遇", "你的问题不够，请添加一道新的问题");
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<div>请选择对{0}的“非礼”手段：</div>\n", friend.GetAttribute("name"));
            body.AppendFormat("<input type=\"hidden\" name=\"qid\" value=\"{0}\">\n<input type=\"hidden\" name=\"custom_question\" value=\"0\">\n", question.GetAttribute("qid"));
            body.AppendFormat("<input type=\"hidden\" name=\"fuid\" value=\"{0}\">\n<input type=\"hidden\" name=\"use_power\" value=\"0\">\n<ul>\n", friend.GetAttribute("uid"));
            foreach (XmlElement kind in wall.SelectNodes("Kind"))
                body.AppendFormat("<li class=\"k\"><input name=\"kid\" type=\"radio\" value=\"{0}\" /><b>{1}</b><br></li>\n", kind.GetAttribute("id"), kind.GetAttribute("name"));
            body.Append("</ul>");
            return Page.Document("非常礼遇", body.ToString());
        }

        private Page Do(PageRequest r)
        {
            XmlElement friend = World.AccountByUid(r["fuid"]);
            string refusal = r.VerifyOk ? Refusal(r, friend) : "9";
            XmlElement wall = Wall(r.Account);
            XmlElement kind = (XmlElement)wall.SelectSingleNode("Kind[@id='" + r["kid"] + "']");
            if (refusal == null && (kind == null || World.Int(kind, "left") <= 0))
                refusal = "14";
            if (refusal != null)
                return ErrorPage(refusal);
            World.Add(kind, "left", -1);
            XmlElement on = World.Document.CreateElement("On");
            on.SetAttribute("uid", friend.GetAttribute("uid"));
            on.SetAttribute("kid", kind.GetAttribute("id"));
            on.SetAttribute("qid", r["qid"]);
            on.SetAttribute("times", "1");
            on.SetAttribute("hours", ActionHours.ToString());
            on.SetAttribute("text", kind.GetAttribute("name"));
            wall.AppendChild(on);
            return Page.Document("非常礼遇", string.Format("对{0}“非礼”成功！", friend.GetAttribute("name")));
        }

        private Page EscapeDialog(PageRequest r)
        {
            XmlElement on = ActingOn(r.Account);
            if (!r.VerifyOk || on == null)
                return ErrorPage("30");
            XmlElement actor = ActorOf(on);
            StringBuilder body = new StringBuilder();
            body.AppendFormat("<form action=\"/!walls/!escape_submit.php\" method=\"post\">\n<div>{0}正在对你“非礼”，答对TA的问题就能终止：</div>\n", actor.GetAttribute("name"));
            body.AppendFormat("<input type=\"hidden\" name=\"kid\" value=\"{0}\">\n<input type=\"hidden\" name=\"qid\" value=\"{1}\">\n<input type=\"hidden\" name=\"custom_question\" value=\"0\">\n",
                on.GetAttribute("kid"), on.GetAttribute("qid"));
            body.AppendFormat("<input type=\"hidden\" name=\"fuid\" value=\"{0}\">\n<input type=\"hidden\" name=\"kuid\" value=\"{1}\">\n</form>", actor.GetAttribute("uid"), r.Uid);
            return Page.Document("非常礼遇", body.ToString());
        }

        private Page EscapeSubmit(PageRequest r)
        {
            XmlElement actor = World.AccountByUid(r["fuid"]);
            XmlElement on = actor == null ? null : (XmlElement)Wall(actor).SelectSingleNode("On[@uid='" + r.Uid + "']");
            if (!r.VerifyOk || on == null)
                return ErrorPage("30");
            XmlElement question = (XmlElement)Wall(actor).SelectSingleNode("Question[@qid='" + on.GetAttribute("qid") + "']");
            if (question == null || question.GetAttribute("key") != r["answer"])
                return Page.Html(string.Format("<script>document.location = \"/!walls/!escape_dialog.php?verify={0}\";</script>", r.Session.Verify));
            on.ParentNode.RemoveChild(on);
            return Page.Document("非常礼遇", "终止享受非常礼遇成功！");
        }
    }
}
