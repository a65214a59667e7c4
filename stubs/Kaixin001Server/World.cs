/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * The world the stand-in serves: an XML document written by the user (see world.xml) with one
 * Account element per account and, inside it, one element per game. Pages read it and actions
 * change it in memory, so the next page shows the change. Friendship is mutual: an account is a
 * friend of every uid in its friends attribute and of every account that lists it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Kaixin001Server
{
    public class World
    {
        private XmlDocument doc = new XmlDocument();

        public World(string xml)
        {
            doc.LoadXml(xml);
            // How long ago something began is given in seconds (stay); it is kept as the moment.
            foreach (XmlElement element in doc.SelectNodes("//*[@stay]"))
            {
                SetSince(element, DateTime.Now.AddSeconds(-Int(element, "stay")));
            }
        }

        public XmlDocument Document
        {
            get { return doc; }
        }

        public IEnumerable<XmlElement> Accounts
        {
            get
            {
                foreach (XmlElement account in doc.DocumentElement.SelectNodes("Account"))
                    yield return account;
            }
        }

        public XmlElement AccountByEmail(string email)
        {
            foreach (XmlElement account in Accounts)
            {
                if (string.Equals(account.GetAttribute("email"), email, StringComparison.OrdinalIgnoreCase))
                    return account;
            }
            return null;
        }

        public XmlElement AccountByUid(string uid)
        {
            foreach (XmlElement account in Accounts)
            {
                if (account.GetAttribute("uid") == uid)
                    return account;
            }
            return null;
        }

        public List<XmlElement> Friends(XmlElement account)
        {
            List<XmlElement> friends = new List<XmlElement>();
            foreach (XmlElement other in Accounts)
            {
                if (other != account && IsFriend(account, other))
                    friends.Add(other);
            }
            return friends;
        }

        public bool IsFriend(XmlElement a, XmlElement b)
        {
            return a != null && b != null && a != b
                && (ListOf(a, "friends").Contains(b.GetAttribute("uid")) || ListOf(b, "friends").Contains(a.GetAttribute("uid")));
        }

        public bool HasApp(XmlElement account, string aid)
        {
            return ListOf(account, "apps").Contains(aid);
        }

        public void Install(XmlElement account, string aid)
        {
            List<string> apps = ListOf(account, "apps");
            if (!apps.Contains(aid))
                apps.Add(aid);
            account.SetAttribute("apps", string.Join(",", apps));
        }

        /// <summary>
        /// The account's element for one game, created empty when the world has none.
        /// </summary>
        public XmlElement Game(XmlElement account, string name)
        {
            XmlElement game = account[name];
            if (game == null)
            {
                game = doc.CreateElement(name);
                account.AppendChild(game);
            }
            return game;
        }

        /// <summary>
        /// The address of an account's 50px logo, the same on every page.
        /// </summary>
        public static string Logo50(string uid)
        {
            return "http://pic.kaixin001.com.cn/logo/" + uid + "_50.jpg";
        }

        public static int Int(XmlElement element, string name)
        {
            int n;
            int.TryParse(element.GetAttribute(name), out n);
            return n;
        }

        /// <summary>
        /// Whether the attribute holds today's date, as Today writes it.
        /// </summary>
        public static bool IsToday(XmlElement element, string name)
        {
            return element.GetAttribute(name) == DateTime.Today.ToString("yyyy-MM-dd");
        }

        public static void Today(XmlElement element, string name)
        {
            element.SetAttribute(name, DateTime.Today.ToString("yyyy-MM-dd"));
        }

        public static void Add(XmlElement element, string name, int amount)
        {
            element.SetAttribute(name, (Int(element, name) + amount).ToString());
        }

        public static List<string> ListOf(XmlElement element, string name)
        {
            List<string> items = new List<string>();
            foreach (string item in element.GetAttribute(name).Split(','))
            {
                if (item.Trim().Length > 0)
                    items.Add(item.Trim());
            }
            return items;
        }

        public static DateTime Since(XmlElement element)
        {
            return new DateTime(long.Parse(element.GetAttribute("since"), CultureInfo.InvariantCulture));
        }

        public static void SetSince(XmlElement element, DateTime when)
        {
            element.SetAttribute("since", when.Ticks.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Whole seconds since the element's since moment.
        /// </summary>
        public static long SecondsSince(XmlElement element)
        {
            return (long)(DateTime.Now - Since(element)).TotalSeconds;
        }
    }
}
