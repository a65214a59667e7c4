/*
 * Sends HTTP requests for the rest of the program and returns page HTML or an image, with every
 * page request running through the same path. Each page method sleeps first, builds a fresh
 * HttpWebRequest with the shared headers, cookie container and optional proxy, then reads the body
 * with the configured encoding. Exceptions are logged through ExceptionHelper and retried up to
 * MaxTry times before string.Empty is returned. GetHtml also refetches kaixin001 pages that
 * contain a throttle notice and records throttled accounts in the static DicHasF5 table.
 * GetHtml302 turns off automatic redirects and follows 302 responses itself, using getNewLocation
 * to build absolute URLs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Threading;
using System.Web;

namespace SNSHelper.Common
{
    #region HttpHelper 通信实现

    /// <summary>
    /// Each instance keeps its own header strings, delay, retry count and proxy settings; the
    /// container held in cc is used by every overload that takes no container argument.
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// Keys are trimmed, lower-cased e-mail addresses taken from the _email cookie; a key being
        /// present is what marks an account as throttled, and the stored value is always true.
        /// Because the field is static, every instance reads and writes the same table.
        /// </summary>
        public static Dictionary<string, bool> DicHasF5 = new Dictionary<string, bool>(); // 是否达到访问频繁的限制

        /// <summary>
        /// 获取Cookies
        /// </summary>
        private CookieContainer cc;
        /// <summary>
        /// 获取Cookies
        /// </summary>
        public CookieContainer CookieContainer { get { return cc; }}
        /// <summary>
        /// 设置页面编码
        /// </summary>
        public Encoding Encoding { get { return encoding; } set { encoding = value; } } 
        /// <summary>
        /// 设置请求的延时
        /// </summary>
        public int NetworkDelay { get { return delay; } set { delay = value; } }
        /// <summary>
        /// 设置请求失败重试的次数
        /// </summary>
        public int MaxTry { get { return maxTry; } set { if (value > 0) maxTry = value; } }
        /// <summary>
        /// 代理IP
        /// </summary>
        public string ProxyServer = string.Empty;
        /// <summary>
        /// 代理端口
        /// </summary>
        public int ProxyPort = 80; 
        /// <summary>
        /// 代理验证 用户名
        /// </summary>
        public string ProxyLoginName = string.Empty;
        /// <summary>
        /// 代理验证 密码
        /// </summary>
        public string ProxyLoginPsd = string.Empty;

        /// <summary>
        /// Sent as Content-Type on every GetHtml and GetHtml302 request, including the GET ones.
        /// </summary>
        private string contentType = "application/x-www-form-urlencoded";
        /// <summary>
        /// Sent as Accept by the page methods only; GetImage sends neither this header nor the
        /// User-Agent.
        /// </summary>
        private string accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/x-silverlight, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-ms-application, application/x-ms-xbap, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-silverlight-2-b1, */*";
        private string userAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 5.1; .NET CLR 2.0.50727; .NET CLR 3.0.04506.648; .NET CLR 3.5.21022)";
        /// <summary>
        /// Used only to decode response bodies; POST bodies are turned into bytes with
        /// Encoding.Default instead.
        /// </summary>
        private Encoding encoding = Encoding.GetEncoding("utf-8");
        /// <summary>
        /// Milliseconds slept before every attempt of GetHtml and GetHtml302, plus
        /// GetDynamicDelay's result; 3000 means 3 s per attempt, so three failed attempts cost at
        /// least 9 s.
        /// </summary>
        private int delay = 3 * 1000;
        /// <summary>
        /// Outer attempt count; the MaxTry setter ignores zero and negative values, so at least one
        /// attempt always runs.
        /// </summary>
        private int maxTry = 3;
        /// <summary>
        /// Inner fetch limit that GetHtml uses while a page shows a throttle notice; with 6,
        /// GetHtml(url, cookieContainer) can spend 6 × 20 s inside a single outer attempt.
        /// </summary>
        private int f5MaxTry = 6; // 遇到访问限制之后的重试次数

        /// <summary>
        /// 构造函数
        /// </summary>
        public HttpHelper()
        {
            // Starts with an empty container, and cookies set by responses build up here across
            // calls to the overloads that take no container.
            cc = new CookieContainer();
        }

        public HttpHelper(CookieContainer cc)
        {
            // Stores a reference to the caller's container, so an existing session is reused and
            // any cookie this helper receives can be seen by every other holder of that container.
            this.cc = cc;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="contentType">
        /// contentType = "application/x-www-form-urlencoded";
        /// </param>
        /// <param name="accept">
        /// 自定义accept，为空时也有默认accept
        /// </param>
        /// <param name="userAgent">
        /// 自定义userAgent，为空时也有默认userAgent
        /// </param>
        public HttpHelper(string contentType, string accept, string userAgent) : this()
        {
            // Starts with an empty container like the default constructor; the three values are
            // stored exactly as passed and replace the field defaults.
            this.contentType = contentType;
            this.accept = accept;
            this.userAgent = userAgent;
        }

        /// <summary>
        /// 获取页面内容的构造函数
        /// </summary>
        /// <param name="cc">页面的Cookies</param>
        /// <param name="contentType">
        /// contentType = "application/x-www-form-urlencoded";
        /// </param>
        /// <param name="accept">
        /// 自定义accept，为空时也有默认accept
        /// </param>
        /// <param name="userAgent">
        /// 自定义userAgent，为空时也有默认userAgent
        /// </param>
        public HttpHelper(CookieContainer cc, string contentType, string accept, string userAgent)
        {
            this.cc = cc;
            this.contentType = contentType;
            this.accept = accept;
            this.userAgent = userAgent;
        }

        /// <summary>
        /// 获取位图对象,src为登录成功后页面上的src=""中的网址*
        /// </summary>
        /// <param name="url">src为登录成功后页面上的src=""中的网址</param>
        /// <returns></returns>
        public Bitmap GetImage(string url)
        {
            // Passes the instance container so image requests carry the same session cookies as
            // page requests.
            return GetImage(url, cc);
        }

        /// <summary>
        /// 获取位图对象,src为登录成功后页面上的src=""中的网址*
        /// </summary>
        /// <param name="url">src为登录成功后页面上的src=""中的网址</param>
        /// <param name="cookieContainer">保证登录的session</param>
        /// <returns></returns>
        public Bitmap GetImage(string url, CookieContainer cookieContainer)
        {
            // At most maxTry passes, but every pass ends in a return of either the bitmap or null.
            int i = maxTry;
            while (i-- > 0)
            {
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);

                    request.CookieContainer = cookieContainer;
                    request.Method = "GET";
                    if (!string.IsNullOrEmpty(ProxyServer))
                    {
                        IWebProxy proxy = new WebProxy(ProxyServer, ProxyPort);
                        if (!string.IsNullOrEmpty(ProxyLoginName))
                        {
                            proxy.Credentials = new NetworkCredential(ProxyLoginName, ProxyLoginPsd);
                        }
                        request.Proxy = proxy;
                    }
                    // No delay, Accept, User-Agent or cache policy is applied here, unlike in the
                    // page methods.
                    var response = (HttpWebResponse)request.GetResponse();
                    Stream stream = response.GetResponseStream();
                    // A bitmap reads its stream for as long as it lives, so it is decoded from an
                    // in-memory copy that stays open; content that is not an image throws and ends
                    // up in the catch.
                    var memory = new MemoryStream();
                    stream.CopyTo(memory);
                    var bitmap = new Bitmap(memory);
                    stream.Close();
                    return bitmap;
                }
                catch (Exception ex)
                {
                    // Any exception is logged with this message and ends the method with null
                    // right away.
                    ExceptionHelper.Record("请求服务器超时：" + ex.Message);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Post Or Get
        /// </summary>
        /// <param name="url">Url</param>
        /// <param name="postData">Data</param>
        /// <param name="isPost">Post or Get</param>
        /// <param name="cookieContainer">Cookies</param>
        /// <returns>返回请求网页的HTML，失败返回string.Empty</returns>
        public string GetHtml(string url, string postData, bool isPost, CookieContainer cookieContainer)
        {
            // A null or empty postData makes this a plain GET and isPost is ignored, so a POST
            // with no body is never sent. A GET carries postData in its query string.
            if (string.IsNullOrEmpty(postData))
                return GetHtml(url, cookieContainer);
            if (!isPost)
                return GetHtml(url + (url.Contains("?") ? "&" : "?") + postData, cookieContainer);

            int i = maxTry;  // 请求失败，延时请求的次数
            // i-- > 0 tests before it decrements, so the loop runs exactly maxTry times: with 3, i
            // is 2, 1 and 0 inside the loop.
            while (i-- > 0) 
            {
                // The sleep also comes before the first attempt, so even a call that succeeds
                // costs NetworkDelay plus GetDynamicDelay milliseconds.
                Thread.Sleep(delay + GetDynamicDelay());
                
                try
                {
                    // j counts fetches of the same URL while the page reports throttling, and it
                    // is reset to f5MaxTry at the start of every outer attempt.
                    int j = f5MaxTry;
                    string html = string.Empty;

                    // Declared outside the inner loop so that the last request and response reach
                    // UpdateDicHasF5 after the loop ends.
                    HttpWebRequest httpWebRequest = null;
                    HttpWebResponse httpWebResponse = null;

                    while (j-- > 0)
                    {
                        // The body bytes use the system default code page rather than the Encoding
                        // property, and they are rebuilt on every inner pass.
                        byte[] data = Encoding.Default.GetBytes(postData);

                        // A new request object is created on each pass because an HttpWebRequest
                        // can be sent only once.
                        httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                        // Bypasses the local cache so each repeated fetch reaches the server
                        // instead of a stored copy.
                        httpWebRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);

                        httpWebRequest.CookieContainer = cookieContainer;
                        httpWebRequest.ContentType = contentType;
                        // The Referer is set to the requested URL itself.
                        httpWebRequest.Referer = url;
                        httpWebRequest.Accept = accept;
                        httpWebRequest.UserAgent = userAgent;
                        httpWebRequest.Method = isPost ? "POST" : "GET";
                        httpWebRequest.ContentLength = data.Length;
                        // A proxy is used only when ProxyServer is non-empty, and credentials are
                        // attached only when a login name is set.
                        if (!string.IsNullOrEmpty(ProxyServer))
                        {
                            IWebProxy proxy = new WebProxy(ProxyServer, ProxyPort);
                            if (!string.IsNullOrEmpty(ProxyLoginName))
                            {
                                proxy.Credentials = new NetworkCredential(ProxyLoginName, ProxyLoginPsd);
                            }
                            httpWebRequest.Proxy = proxy;
                        }
                        // The body must be written before GetResponse, and its length must match
                        // the ContentLength set above.
                        Stream stream = httpWebRequest.GetRequestStream();
                        stream.Write(data, 0, data.Length);
                        stream.Close();

                        httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                        Stream responseStream = httpWebResponse.GetResponseStream();

                        // Decoded with the Encoding property; if it does not match the page's
                        // charset, the text is garbled and CheckContentHasF5 can miss the notice
                        // phrases.
                        StreamReader sr = new StreamReader(responseStream, encoding);
                        html = sr.ReadToEnd();

                        sr.Close();
                        responseStream.Close();

                        // Refetches only kaixin001 login, index or app pages that show a throttle
                        // notice; a page that contains the try-tomorrow login phrase is returned
                        // without waiting.
                        if (url.Contains("kaixin001.com") && (url.Contains("login.php") || url.Contains("index.php") || url.Contains("app.php"))
                            && CheckContentHasF5(html) && !html.Contains("明天再尝试登录"))
                        {
                            // Waits 10 s and then rebuilds the same request; once j runs out, the
                            // last throttled page falls through as the result.
                            Thread.Sleep(10 * 1000);
                            continue;
                        }
                        // Any page that is not a matching throttle notice ends the inner loop
                        // after one fetch.
                        break;
                    }

                    // Uses the same URL test as the refetch check but without the throttle
                    // conditions, so the account record is updated after throttled pages and
                    // normal pages alike.
                    if ((url.Contains("kaixin001.com") && (url.Contains("login.php") || url.Contains("index.php") || url.Contains("app.php"))))
                        UpdateDicHasF5(html, httpWebRequest, httpWebResponse); // <- 访问太快的检查和处理

                    // Returned even when the page is still throttled after f5MaxTry fetches; only
                    // an exception moves on to the next outer attempt.
                    return html;
                }
                catch(Exception ex)
                {
                    // Logs the error and falls through to the next pass, which sleeps again before
                    // it retries.
                    ExceptionHelper.Record(string.Format("访问 {0} 出错：{1}", url, ex.Message));
                }
            }
            // Reached only after maxTry exceptions, so callers get the same value for a failure as
            // for an empty page.
            return string.Empty;
        }

        /// <summary>
        /// 访问网页
        /// </summary>
        /// <param name="url">Url</param>
        /// <param name="cookieContainer">Cookies</param>
        /// <returns>返回请求网页的HTML，失败返回string.Empty</returns>
        public string GetHtml(string url, CookieContainer cookieContainer)
        {
            int i = maxTry;
            while (i-- > 0)
            {
                // Same pre-attempt sleep as the POST overload, so delay is paid on every try,
                // including the first.
                Thread.Sleep(delay + GetDynamicDelay());
                
                try
                {
                    int j = f5MaxTry;
                    string html = string.Empty;

                    HttpWebRequest httpWebRequest = null;
                    HttpWebResponse httpWebResponse = null;

                    // Same throttle refetch loop as the POST overload, but without a request body.
                    while (j-- > 0)
                    {
                        httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                        httpWebRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);

                        httpWebRequest.CookieContainer = cookieContainer;
                        httpWebRequest.ContentType = contentType;
                        httpWebRequest.Referer = url;
                        httpWebRequest.Accept = accept;
                        httpWebRequest.UserAgent = userAgent;
                        httpWebRequest.Method = "GET";
                        if (!string.IsNullOrEmpty(ProxyServer))
                        {
                            IWebProxy proxy = new WebProxy(ProxyServer, ProxyPort);
                            // Credentials are attached here whenever a proxy is set, even when the
                            // login name is empty.
                            proxy.Credentials = new NetworkCredential(ProxyLoginName, ProxyLoginPsd);
                            httpWebRequest.Proxy = proxy;
                        }
                        httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                        Stream stream = httpWebResponse.GetResponseStream();
                        StreamReader sr = new StreamReader(stream, encoding);
                        
                        html = sr.ReadToEnd();

                        sr.Close();
                        stream.Close();

                        // Unlike the POST overload, login.php is not checked here and the wait is
                        // 20 s instead of 10 s.
                        if (url.Contains("kaixin001.com") && (url.Contains("app.php") || url.Contains("index.php"))
                            && CheckContentHasF5(html) && !html.Contains("明天再尝试登录"))
                        {
                            Thread.Sleep(20 * 1000);
                            continue;
                        }
                        break;
                    }

                    // Updates the throttle table after both throttled and normal index or app
                    // pages.
                    if ((url.Contains("kaixin001.com") && (url.Contains("app.php") || url.Contains("index.php"))))
                        UpdateDicHasF5(html, httpWebRequest, httpWebResponse); // 连续访问页面过多的检查和处理

                    // Returns the last page read, which may still be a throttle notice.
                    return html;
                }
                catch(Exception ex)
                {
                    ExceptionHelper.Record(string.Format("访问 {0} 出错：{1}", url, ex.Message));
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// 可获取302自动跳转网页HTML
        /// </summary>
        /// <param name="url">地址</param>
        /// <returns>返回请求网页的HTML，失败返回string.Empty</returns>
        public string GetHtml302(string url)
        {
            int i = maxTry;
            while (i-- > 0)
            {
                // Each attempt, and each redirect hop through the recursive call, sleeps first.
                Thread.Sleep(delay + GetDynamicDelay());
                try
                {
                    var request = (HttpWebRequest)WebRequest.Create(url);
                    request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);

                    // Always uses the instance container; this overload takes no container
                    // argument.
                    request.CookieContainer = cc;
                    request.ContentType = contentType;
                    request.Referer = url;
                    request.Accept = accept;
                    request.UserAgent = userAgent;
                    request.Method = "GET";
                    // With automatic redirects off, a 302 comes back as a response, so its
                    // Location can be resolved by getNewLocation rather than followed by the
                    // framework.
                    request.AllowAutoRedirect = false;
                    if (!string.IsNullOrEmpty(ProxyServer))
                    {
                        IWebProxy proxy = new WebProxy(ProxyServer, ProxyPort);
                        proxy.Credentials = new NetworkCredential(ProxyLoginName, ProxyLoginPsd);
                        request.Proxy = proxy;
                    }
                    var response = (HttpWebResponse)request.GetResponse();
                    // Only 302 Found is followed; any other status falls through and its body is
                    // returned as the page.
                    if (response.StatusCode == HttpStatusCode.Found)
                    {
                        string location = response.GetResponseHeader("Location");
                        if (!string.IsNullOrEmpty(location))
                        {
                            // ResponseUri is the URL requested here, because redirects are not
                            // followed automatically, so a relative Location is resolved against
                            // it.
                            string uri = response.ResponseUri.AbsoluteUri;
                            string newLocation = getNewLocation(uri, location);
                            if (!string.IsNullOrEmpty(newLocation))
                            {
                                // Each hop is a new GET call with its own delay and retry budget.
                                // The 302 response is closed unread, so its connection is free
                                // for the hop.
                                response.Close();
                                return GetHtml302(newLocation);
                            }
                        }
                    }

                    // Reached for non-302 responses and for a 302 whose Location is empty.
                    Stream stream = response.GetResponseStream();
                    var sr = new StreamReader(stream, encoding);
                    string html = sr.ReadToEnd();
                    sr.Close();
                    stream.Close();
                    return html;
                }
                catch (Exception ex)
                {
                    // Logged, and then the same URL is tried again on the next pass.
                    ExceptionHelper.Record(string.Format("访问 {0} 出错：{1}", url, ex.Message));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 可获取302自动跳转网页HTML
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="postData">POST数据</param>
        /// <param name="isPost">提交方式 true为POST false为GET</param>
        /// <returns>返回请求网页的HTML，失败返回string.Empty</returns>
        public string GetHtml302(string url, string postData, bool isPost)
        {
            // Without post data the call is handed over entirely to the GET version, and so is a
            // GET, with postData in its query string.
            if (string.IsNullOrEmpty(postData))
                return GetHtml302(url);
            if (!isPost)
                return GetHtml302(url + (url.Contains("?") ? "&" : "?") + postData);

            int i = maxTry;  // 最多重试3次
            while (i-- > 0)
            {
                Thread.Sleep(delay + GetDynamicDelay());
                try
                {
                    // Encoded with the system default code page, the same as in the POST GetHtml.
                    byte[] data = Encoding.Default.GetBytes(postData);

                    var request = (HttpWebRequest)WebRequest.Create(url);
                    request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    
                    request.CookieContainer = cc;
                    request.ContentType = contentType;
                    request.Referer = url;
                    request.Accept = accept;
                    request.UserAgent = userAgent;
                    request.Method = isPost ? "POST" : "GET";
                    request.ContentLength = data.Length;
                    // Needed so a 302 after the form submission arrives as a response and can be
                    // resolved here.
                    request.AllowAutoRedirect = false;
                    if (!string.IsNullOrEmpty(ProxyServer))
                    {
                        IWebProxy proxy = new WebProxy(ProxyServer, ProxyPort);
                        if (!string.IsNullOrEmpty(ProxyLoginName))
                        {
                            proxy.Credentials = new NetworkCredential(ProxyLoginName, ProxyLoginPsd);
                        }
                        request.Proxy = proxy;
                    }
                    // The body is sent once per attempt; a failure after this point resends it on
                    // the next pass.
                    Stream stream = request.GetRequestStream();
                    stream.Write(data, 0, data.Length);
                    stream.Close();

                    var response = (HttpWebResponse)request.GetResponse();

                    if (response.StatusCode == HttpStatusCode.Found)
                    {
                        string location = response.GetResponseHeader("Location");
                        if (!string.IsNullOrEmpty(location))
                        {
                            string uri = response.ResponseUri.AbsoluteUri;
                            string newLocation = getNewLocation(uri, location);
                            if (!string.IsNullOrEmpty(newLocation))
                            {
                                // The redirect target is fetched by GET, and the post data is not
                                // sent again; the 302 response is closed first, as above.
                                response.Close();
                                return GetHtml302(newLocation);
                            }
                        }
                    }

                    // Non-302 responses are read and returned directly, with no throttle check and
                    // no DicHasF5 update.
                    Stream responseStream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(responseStream, encoding);
                    string html = sr.ReadToEnd();

                    sr.Close();
                    responseStream.Close();
                    return html;
                }
                catch(Exception ex)
                {
                    ExceptionHelper.Record(string.Format("访问 {0} 出错：{1}", url, ex.Message));
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Turns a Location header into a full URL using the URL that produced the redirect,
        /// choosing a branch by the header's first characters.
        /// </summary>
        private string getNewLocation(string uri, string location)
        {
            // The scheme of the page that redirected, kept for a Location given without one.
            string scheme = uri.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase) ? "https://" : "http://";
            if (location.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase) || location.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase))
            {
                return location;
            }
            else if (location.StartsWith("/"))
            {
                string host = ContentHelper.GetMidString(uri, scheme, "/");
                // When no host is found, the location is appended to the whole uri.
                if (string.IsNullOrEmpty(host))
                    return uri + location;
                else
                    return scheme + host + location;
            }
            else if (location.StartsWith("?"))
            {
                string host = ContentHelper.GetMidString(uri, scheme, "?");
                if (string.IsNullOrEmpty(host))
                    return uri + location;
                else
                    return scheme + host + location;
            }
            else
            {
                int index = uri.LastIndexOf("/");
                if (index > 7)
                {
                    string tempHost = uri.Substring(0, index + 1);
                    return tempHost + location;
                }
                else
                {
                    return uri + "/" + location;
                }
            }
        }

        public string GetHtml(string url)
        {
            // Convenience overload that uses the instance container.
            return GetHtml(url, cc);
        }

        public string GetHtml(string url, string postData, bool isPost)
        {
            // Convenience overload that uses the instance container and keeps the empty-postData
            // fallback to GET.
            return GetHtml(url, postData, isPost, cc);
        }

        /// <summary>
        /// Always returns 0, so every wait equals NetworkDelay exactly; each retrying method adds
        /// this value before it sleeps.
        /// </summary>
        private int GetDynamicDelay()
        {
            return 0;
        }
        /// <summary>
        /// 将字符串进行UTF-8编码，用于POST请求提交中文
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string EncodePostData(string data)
        {
            // HttpUtility.UrlEncode without an encoding argument uses UTF-8, so each Chinese
            // character becomes three %XX escapes and spaces become +.
            return HttpUtility.UrlEncode(data);
        }


        /// <summary>
        /// A case-sensitive substring test against fixed notices for speed, daily page-count,
        /// consecutive-page and stranger-visit limits, and for friend-only or hidden content, so a
        /// permission notice also counts as throttled. Null or empty html is never treated as
        /// throttled.
        /// </summary>
        public static bool CheckContentHasF5(string html)
        {
            if (string.IsNullOrEmpty(html))
                return false;
            if (html.Contains("你的访问速度过快") || html.Contains("你今天一天内访问页面数量过多") || html.Contains("你连续访问页面过多")
                || html.Contains("你访问陌生人的频率过快或次数过多！") || html.Contains("你不是她好友，没有权限查看此内容！")
                || html.Contains("你不是他好友，没有权限查看此内容！") || html.Contains("此内容已被对方隐藏，你没有权限查看！"))
                return true;
            return false;
        }

        public static bool CheckHasF5(string email)
        {
            // Applies Trim and ToLower to match the keys that UpdateDicHasF5 stores, but does not
            // URL-decode, so the plain address must be passed in.
            return !string.IsNullOrEmpty(email) && DicHasF5.ContainsKey(email.Trim().ToLower());
        }

        /// <summary>
        /// Marks or clears the account whose _email cookie is in the request's container: a
        /// throttled page adds it to DicHasF5 and any other page removes it, so a single normal
        /// page clears an earlier mark.
        /// </summary>
        private static void UpdateDicHasF5(string html, HttpWebRequest httpWebRequest, HttpWebResponse httpWebResponse)
        {
            // A null request or response can only come from an inner loop that never ran, and in
            // that case nothing is changed.
            if (string.IsNullOrEmpty(html) || httpWebRequest == null || httpWebResponse == null)
                return;
            if (CheckContentHasF5(html))
            {
                if (httpWebRequest.CookieContainer != null)
                {
                    // Reads the cookies the container holds for the response URI, including any
                    // cookie that this response has just set.
                    CookieCollection sentCookies = httpWebRequest.CookieContainer.GetCookies(httpWebResponse.ResponseUri);

                    foreach (Cookie cookie in sentCookies)
                    {
                        // Only the first _email cookie is looked at, because every path inside
                        // this branch breaks out of the loop.
                        if (cookie.Name == "_email")
                        {
                            string email = cookie.Value;

                            if (string.IsNullOrEmpty(email))
                                break;
                            email = HttpUtility.UrlDecode(email).Trim().ToLower();
                            // The ContainsKey check avoids the exception that Dictionary.Add
                            // throws on a duplicate key.
                            if (DicHasF5.ContainsKey(email))
                                break;
                            else
                                DicHasF5.Add(email, true);
                            break;
                        }
                    }
                }
            }
            else
            {
                if (httpWebRequest.CookieContainer != null)
                {
                    CookieCollection sentCookies = httpWebRequest.CookieContainer.GetCookies(httpWebResponse.ResponseUri);

                    foreach (Cookie cookie in sentCookies)
                    {
                        if (cookie.Name == "_email")
                        {
                            string email = cookie.Value;

                            if (string.IsNullOrEmpty(email))
                                break;
                            email = HttpUtility.UrlDecode(email).Trim().ToLower();
                            // Only an account that is already marked is removed; an unmarked
                            // account is left as it is.
                            if (!DicHasF5.ContainsKey(email))
                                break;
                            else
                                DicHasF5.Remove(email);
                            break;
                        }
                    }
                }
            }
        }
    }

    #endregion
}
