/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * An HTTP proxy on this machine that answers every http://www.kaixin001.com/... request the
 * library sends through its proxy setting. Requests are handled one at a time on a background
 * thread: the path picks the page, the session cookie picks the account, and a page that needs a
 * session answers with the login page when there is none. The games register their pages and
 * their app.php page here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace Kaixin001Server
{
    public class StandInServer
    {
        public const string SessionCookie = "_kxsid";

        private HttpListener listener = new HttpListener();
        private Thread thread;
        private World world;
        private Dictionary<string, Func<PageRequest, Page>> routes = new Dictionary<string, Func<PageRequest, Page>>();
        private Dictionary<string, Func<PageRequest, Page>> openRoutes = new Dictionary<string, Func<PageRequest, Page>>();
        private Dictionary<string, Func<PageRequest, Page>> apps = new Dictionary<string, Func<PageRequest, Page>>();
        private Dictionary<string, Session> sessions = new Dictionary<string, Session>();

        public StandInServer(World world, int port)
        {
            this.world = world;
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
            new SessionPages(this);
            new HousePages(this);
            new SlavePages(this);
            new BitePages(this);
            new TrueManPages(this);
            new WallPages(this);
        }

        public World World
        {
            get { return world; }
        }

        /// <summary>
        /// A page that needs a logged-in session.
        /// </summary>
        public void Route(string path, Func<PageRequest, Page> handler)
        {
            routes[path] = handler;
        }

        /// <summary>
        /// A page that answers without a session.
        /// </summary>
        public void OpenRoute(string path, Func<PageRequest, Page> handler)
        {
            openRoutes[path] = handler;
        }

        /// <summary>
        /// The game page that /app/app.php?aid= shows once the game is installed.
        /// </summary>
        public void App(string aid, Func<PageRequest, Page> handler)
        {
            apps[aid] = handler;
        }

        public Page AppPage(PageRequest r, string aid)
        {
            if (!apps.ContainsKey(aid) || !world.HasApp(r.Account, aid))
                return Page.Document("添加组件", "<form action=\"/app/install.php\" method=\"post\"><input type=\"hidden\" name=\"aid\" value=\"" + aid + "\"><input type=\"submit\" value=\"添加组件\"></form>");
            return apps[aid](r);
        }

        public Session NewSession(System.Xml.XmlElement account)
        {
            Session session = new Session();
            session.Id = Token();
            session.Account = account;
            session.Verify = Token();
            sessions[session.Id] = session;
            return session;
        }

        public void EndSession(Session session)
        {
            if (session != null)
                sessions.Remove(session.Id);
        }

        public static string Token()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 16);
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            PageRequest r = new PageRequest();
            r.Path = request.Url.AbsolutePath;
            r.Query = HttpUtility.ParseQueryString(request.Url.Query, Encoding.UTF8);
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            r.Form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
            Cookie cookie = request.Cookies[SessionCookie];
            if (cookie != null && sessions.ContainsKey(cookie.Value))
                r.Session = sessions[cookie.Value];

            Page page;
            if (openRoutes.ContainsKey(r.Path))
                page = openRoutes[r.Path](r);
            else if (!routes.ContainsKey(r.Path))
                page = Page.Document("页面不存在", "页面不存在");
            else if (r.Session == null)
                page = SessionPages.LoginPage(string.Empty, null);
            else
                page = routes[r.Path](r);

            HttpListenerResponse response = context.Response;
            response.StatusCode = page.Status;
            response.ContentType = page.ContentType;
            foreach (string setCookie in page.Cookies)
                response.Headers.Add("Set-Cookie", setCookie);
            if (page.Location != null)
                response.RedirectLocation = page.Location;
            byte[] bytes = page.Bytes ?? Encoding.UTF8.GetBytes(page.Text);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
