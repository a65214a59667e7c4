/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * A logged-in session: its account, the verify token every action checks, and the acc codes the
 * last buy dialog (Acc) and the last bite acc page (BiteAcc) gave out.
 */
using System.Xml;

namespace Kaixin001Server
{
    public class Session
    {
        public string Id;
        public XmlElement Account;
        public string Verify;
        public string Acc;
        public string BiteAcc;
    }
}
