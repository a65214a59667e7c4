/*
 * Part of the stand-in for www.kaixin001.com (stubs/Kaixin001Server), not the site itself.
 * One reply of the stand-in: an HTML text, an image, or a 302 redirect, with the cookies to set.
 */
using System.Collections.Generic;

namespace Kaixin001Server
{
    public class Page
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public string Text = string.Empty;
        public byte[] Bytes;
        public string Location;
        public List<string> Cookies = new List<string>();

        public static Page Html(string text)
        {
            Page page = new Page();
            page.Text = text;
            return page;
        }

        public static Page Redirect(string location)
        {
            Page page = new Page();
            page.Status = 302;
            page.Location = location;
            return page;
        }

        public static Page Png(byte[] bytes)
        {
            Page page = new Page();
            page.ContentType = "image/png";
            page.Bytes = bytes;
            return page;
        }

        /// <summary>
        /// A whole page with a title and the given body.
        /// </summary>
        public static Page Document(string title, string body)
        {
            return Html("<html><head><meta charset=\"utf-8\"><title>" + title + " - 开心网</title></head><body>\n" + body + "\n</body></html>");
        }
    }
}
