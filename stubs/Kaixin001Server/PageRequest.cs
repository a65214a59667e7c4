/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * One request as the pages see it: path, query and form values, and the session its cookie names.
 */
using System.Collections.Specialized;
using System.Xml;

namespace Kaixin001Server
{
    public class PageRequest
    {
        public string Path;
        public NameValueCollection Query;
        public NameValueCollection Form;
        public Session Session;

        /// <summary>
        /// A form value, else a query value, else the empty string.
        /// </summary>
        public string this[string name]
        {
            get { return Form[name] ?? Query[name] ?? string.Empty; }
        }

        public XmlElement Account
        {
            get { return Session == null ? null : Session.Account; }
        }

        public string Uid
        {
            get { return Account.GetAttribute("uid"); }
        }

        public bool VerifyOk
        {
            get { return Session != null && this["verify"] == Session.Verify; }
        }
    }
}
