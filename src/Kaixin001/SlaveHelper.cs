/*
 * Drives the friend-trading game over HTTP for one account by loading the game page and cutting
 * figures out of the returned HTML between fixed text markers. GetSlaveDetails must run first. It
 * captures the verify token that every later dialog and action request carries, and it fills
 * AccountInfo, including the HostID that DoFawn posts. It also fills SlaveList. Each action first
 * opens its dialog, then posts. The outcome is judged from the ID of the element the response
 * script shows, and GetResult turns that into a sign character followed by the message. Cash won
 * by actions is added to AccountInfo locally.
 */
using System;
using System.Collections.Generic;
using SNSHelper.Common;
using SNSHelper.Kaixin001.Entity.Slave;
using System.Text.RegularExpressions;

namespace SNSHelper.Kaixin001
{
    /// <summary>
    /// 朋友买卖帮助类
    /// </summary>
    public class SlaveHelper : AppHelperBase
    {
        #region 全局状态参数
        /// <summary>
        /// Scraped by GetSlaveDetails and sent with every later request. It stays null until that
        /// call succeeds.
        /// </summary>
        private string verify;

        /// <summary>
        /// Written by BuySlave from the buy dialog and posted with the purchase. It holds only the
        /// most recent value read.
        /// </summary>
        private string acc;

        /// <summary>
        /// Cleared and refilled on each successful pass of GetSlaveDetails.
        /// </summary>
        private List<SlaveInfo> slaveList = new List<SlaveInfo>();

        /// <summary>
        /// 帐户信息
        /// </summary>
        private AccountInfo accountInfo = new AccountInfo();
        #endregion


        #region 属性

        /// <summary>
        /// 本次页面浏览referer验证码
        /// </summary>
        public string Verify
        {
            get { return verify; }
        }

        /// <summary>
        /// Null until a BuySlave call gets past the dialog error checks.
        /// </summary>
        public string Acc
        {
            get { return acc; }
        }

        /// <summary>
        /// 我的奴隶信息
        /// </summary>
        public List<SlaveInfo> SlaveList
        {
            get { return slaveList; }
            // Assigning a list replaces the instance that GetSlaveDetails later clears and
            // refills.
            set { slaveList = value; }
        }

        /// <summary>
        /// 帐户信息
        /// </summary>
        public AccountInfo AccountInfo
        {
            get { return accountInfo; }
            set { accountInfo = value; }
        }

        #endregion

        /// <summary>
        /// Passing -1 makes InitClass fall back to the utility's NetworkDelay.
        /// </summary>
        public SlaveHelper(Utility utility)
        {
            InitClass(utility, -1);
        }

        public SlaveHelper(Utility utility, int delay)
        {
            InitClass(utility, delay);
        }

        /// <summary>
        /// The utility for these credentials comes from GlobalAppHelper, so helpers built with the
        /// same login can share it.
        /// </summary>
        public SlaveHelper(string loginEmail, string loginPassword)
        {
            InitClass(loginEmail, loginPassword, -1);
        }

        public SlaveHelper(string loginEmail, string loginPassword, int delay)
        {
            InitClass(loginEmail, loginPassword, delay);
        }

        #region Init
        private void InitClass(string loginEmail, string loginPassword, int delay)
        {
            // AppID must be set here because GetSlaveDetails builds the game URL as AppUrl plus
            // AppID and posts it when installing. Any negative delay is replaced by NetworkDelay.
            this.AppID = "1028"; //游戏唯一ID
            _utility = GlobalAppHelper.GetUtility(loginEmail, loginPassword); //游戏帮助类
            if (delay < 0)
                delay = _utility.NetworkDelay;
            this.httpHelper = GlobalAppHelper.GetHttpHelper(_utility, delay);//全局Http帮助类
        }

        private void InitClass(Utility utility, int delay)
        {
            // Same setup as the credentials overload, but it uses the caller's utility instead of
            // looking one up.
            this.AppID = "1028"; //游戏唯一ID
            _utility = utility; //游戏帮助类
            if (delay < 0)
                delay = _utility.NetworkDelay;
            this.httpHelper = GlobalAppHelper.GetHttpHelper(utility, delay);//全局Http帮助类
        }
        #endregion

        /// <summary>
        /// 获取自己的所有奴隶的详细信息
        /// </summary>
        public void GetSlaveDetails(bool autoInstall)
        {
            // If the login page comes back, it logs in once and refetches. A failed login returns
            // without an error, leaving verify, AccountInfo and SlaveList as they were.
            string html = httpHelper.GetHtml(AppUrl + AppID);
            if (html.Contains("<title>登录 - 开心网</title>"))
            {
                if (!this.Login())
                    return;
                html = httpHelper.GetHtml(AppUrl + AppID);
            }

            string postData;
            // When the add-component page appears, the game is installed by a POST only if
            // autoInstall is true; otherwise the method throws.
            if (html.IndexOf("<title>添加组件 - 开心网</title>") != -1)
            {
                if (!autoInstall)
                    throw new Exception("未安装组件！");
                postData = string.Format("aid={0}&isinstall=1", AppID);
                html = httpHelper.GetHtml(AppInstallUrl, postData, true);
            }
            if (!html.Contains("朋友买卖"))
                throw new Exception("读取朋友买卖信息出错");

            // Every later request needs this token. If it is missing, the home page is fetched
            // before throwing.
            verify = ContentHelper.GetVerifyCode(html);
            if (string.IsNullOrEmpty(verify))
            {
                httpHelper.GetHtml("http://www.kaixin001.com/home/index.php");
                throw new Exception("获取verify出错！");
            }

            // The list is cleared only after all checks pass, so an exception above keeps the
            // previous contents.
            slaveList.Clear();
            int len;
            // The len returned is an offset past the match. Cutting html at it makes the friend
            // search below start after the account block.
            string accountSection = ContentHelper.GetMidString(html, @"<strong class=""f14 dblue"">", @"<div class=""c""></div>", out len);
            if (!string.IsNullOrEmpty(accountSection))
            {
                html = html.Substring(len);
                // Each field is cut from the account block by its label. HostID is taken from the
                // fawnHost( call and later used by DoFawn.
                accountInfo.HostName = ContentHelper.GetMidString(accountSection, @"目前我是", "的奴隶", out len);
                accountInfo.Price = ContentHelper.GetMidInteger(accountSection, @"身　价：<strong class=""dgreen"">&yen;", "<", out len);
                accountInfo.CashCount = ContentHelper.GetMidInteger(accountSection, @"总资产：<strong class=""dgreen"">&yen;", "<", out len);
                accountInfo.Cash = ContentHelper.GetMidInteger(accountSection, @"现　金：<strong class=""dgreen"">&yen;", "<", out len);
                accountInfo.SlaveNum = ContentHelper.GetMidInteger(accountSection, @"奴隶数：<strong class=""dred"">", "<", out len);
                accountInfo.HostID = ContentHelper.GetMidString(accountSection, @"javascript:fawnHost(", ")", out len);
            }
            // Each friend card runs from the w265 div to a tab-indented closing div. The loop cuts
            // html past each card and searches again until no card is found.
            string slaveSection = ContentHelper.GetMidString(html, @"<div class=""w265 l c6"">", "\t\t\t </div>", out len);
            while (!string.IsNullOrEmpty(slaveSection))
            {
                SlaveInfo slave = new SlaveInfo();
                // This cut must come before the field reads because they overwrite len with
                // offsets inside the card.
                html = html.Substring(len);
                slave.Name = ContentHelper.GetMidString(slaveSection, @"class=""sl2"">", "<", out len);
                slave.Id = ContentHelper.GetMidString(slaveSection, @"/home/?uid=", "'", out len);
                slave.Sex = ContentHelper.GetMidString(slaveSection, @""">我要释放", "<", out len);
                slave.Price = ContentHelper.GetMidInteger(slaveSection, @"身　价：<strong class=""dgreen"">&yen;", "<", out len);
                slave.CashCount = ContentHelper.GetMidInteger(slaveSection, @"总资产：<strong class=""dgreen"">&yen;", "<", out len);
                slave.Cash = ContentHelper.GetMidInteger(slaveSection, @"现　金：<strong class=""dgreen"">&yen;", "<", out len);
                slave.SlaveNum = ContentHelper.GetMidInteger(slaveSection, @"奴隶数：<strong class=""dred"">", "<", out len);
                // The flag is set only when the text occurs after the first character of the card;
                // IndexOf must be greater than 0.
                slave.isWorking = slaveSection.IndexOf("被主人派去") > 0;
                //<div class="gw13">2008-11-09 18:46:10</div>
                DateTime d = DateTime.Now;
                // BuyDate is left unset when the date text is missing or fails to parse.
                string buyDate = ContentHelper.GetMidString(slaveSection, @"<div class=""gw13"">", "</div>", out len);
                if (!string.IsNullOrEmpty(buyDate))
                {
                    if (DateTime.TryParse(buyDate, out d))
                        slave.BuyDate = d;
                }
                // Cards lacking the sex text after the release link, the uid, or the name are
                // skipped.
                if (slave.Sex != null && slave.Id != null && slave.Name != null)
                    slaveList.Add(slave);
                slaveSection = ContentHelper.GetMidString(html, @"<div class=""w265 l c6"">", "\t\t\t </div>", out len);
            }
        }

        /// <summary>
        /// 释放奴隶
        /// </summary>
        /// <param name="id"></param>
        /// <param name="ResultMsg"></param>
        /// <returns></returns>
        public bool ReleaseSlave(string id, out string ResultMsg)
        {
            ResultMsg = string.Empty;
            // The release is posted only when the dialog script shows flag2. The POST reply is not
            // examined, and the success message is fixed text.
            string html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/free_dialog.php?slaveuid=" + id + "&verify=" + this.verify + "&rand=" + RandomValue);
            if (html.IndexOf("$(\"flag2\").style.display") != -1)
            {
                string postData = "verify=" + verify + "&slaveuid=" + id;
                html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/free.php", postData, true);
                ResultMsg = "现在是自由身了。";
                return true;
            }
            else
            {
                ResultMsg = "未满两天，不释放！";
                return false;
            }
        }

        /// <summary>
        /// 获取可以购买的野生奴隶列表
        /// </summary>
        /// <returns></returns>
        public List<SlaveInfo> GetCanBuySlaveList()
        {
            List<SlaveInfo> ret = new List<SlaveInfo>();
            int len;
            // The dialog lists candidates as gotouser(id) calls. After each call the name and
            // price are read from the remaining html, then the next id is sought.
            string html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/selslave_dialog.php?verify=" + verify + "&rand=" + RandomValue);
            string id = ContentHelper.GetMidString(html, "gotouser(", ")", out len);
            while (!string.IsNullOrEmpty(id))
            {
                // The cut is made at the id's offset, so the name and price read next belong to
                // this entry.
                html = html.Substring(len);
                string name = ContentHelper.GetMidString(html, "<strong>", "</strong>", out len);
                int price = ContentHelper.GetMidInteger(html, "(价格：￥", ")", out len);
                SlaveInfo slave = new SlaveInfo();
                slave.Id = id;
                slave.Name = name;
                slave.Price = price;
                ret.Add(slave);

                id = ContentHelper.GetMidString(html, "gotouser(", ")", out len);
            }
            return ret;
        }

        /// <summary>
        /// 买入野生奴隶
        /// </summary>
        /// <param name="slave"></param>
        /// <returns></returns>
        public int BuySlave(SlaveInfo slave, string nick,
            int maxSlaveNum, ref int newPrice, out string errMsg)
        {
            // Returns 1 when bought, 2 when flag1 shows and maxSlaveNum is at most 9, 0 for a null
            // slave or a failed purchase, -1 when the friend cannot be bought, -2 when cash is
            // short, and -3 for a reply under 10 characters.
            errMsg = "错误原因未明";
            if (slave == null)
                return 0;
            // newPrice starts at the listed price. It is replaced by the price in the reply only
            // when the purchase succeeds.
            newPrice = slave.Price;
            if (String.IsNullOrEmpty(nick))
            {
                nick = String.Empty;
            }
            else
            {
                nick = HttpHelper.EncodePostData(nick);
            }
            string postdata = string.Format("slaveuid={0}&verify={1}&rand={2}", slave.Id, verify, RandomValue);
            // The buy dialog is opened first; its script says whether the purchase may go ahead
            // and carries the acc code.
            string html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/buy_dialog.php?" + postdata);
            if (html.IndexOf("<div id=\"error11\"") >= 0)
            {
                errMsg = "此人你现在买不了";
                return -1;
            }
            // A script that shows any errorN element ends the purchase. For example, display =
            // "block" on error52 returns -2, and any other number returns -1.
            Match m = Regex.Match(html, @"\$\(""error(\d+)""\).style\.display *= *""block""");
            int resultCode;
            if (m.Success)
            {
                resultCode = int.Parse(m.Result("$1"));
                if (resultCode == 52)
                {
                    errMsg = "现金不足";
                    return -2;
                }
                else
                {
                    errMsg = "此人你现在买不了";
                    return -1;
                }
            }
            else
            {
                // A flag other than flag1, or flag1 with maxSlaveNum above 9, falls through to the
                // purchase.
                m = Regex.Match(html, @"\$\(""flag(\d+)""\)\.style\.display *= *""block""");
                if (m.Success)
                {
                    string result = m.Result("$1");
                    if (result == "1" && maxSlaveNum <= 9)
                    {
                        errMsg = "已经购买了足够的奴隶（9个）。";
                        return 2;
                    }
                }
            }
            this.acc = ScriptHelper.GetAccCode_Re(html);
            postdata = string.Format("acc={0}&verify={1}&slaveuid={2}&nick={3}",
                acc, verify, slave.Id, nick);
            string ret = httpHelper.GetHtml302("http://www.kaixin001.com/slave/buy.php", postdata, true);
            // Null or very short replies are treated as a failed acc check.
            if (ret == null || ret.Length < 10)
            {
                errMsg = "糟糕，看起来这次购买失败了，可能为ACC错误";
                return -3;
            }
            string buyResult = GetResult(ret);
            // Only a '-' result counts as failure, so '+' and the no-element '*' case both go on
            // to read the new name, sex and price.
            if (buyResult[0] != '-')
            {
                int len;
                string name = ContentHelper.GetMidString(ret, "<span class=\"sl\">", "<", out len);
                if (!string.IsNullOrEmpty(name))
                    slave.Name = name;
                string sex = ContentHelper.GetMidString(ret, "<br />同时，", "的", out len);
                if (!string.IsNullOrEmpty(sex))
                    slave.Sex = sex;
                // newPrice is the integer after the first yen sign in the reply.
                newPrice = ContentHelper.GetInteger(ContentHelper.GetMidString(ret, "&yen;", "<", out len));
                return 1;
            }
            else
            {
                // The message without its sign character.
                errMsg = buyResult.Substring(1);
                return 0;
            }
        }

        /// <summary>
        /// 获取奴隶详细信息
        /// </summary>
        /// <param name="slave"></param>
        /// <returns></returns>
        public bool GetSlaveInfoDetail(SlaveInfo slave)
        {
            // Reads the friend's own game page. Fields that parse as negative keep their old
            // values, and a negative friend count fails the whole call.
            if (slave == null)
                return false;
            string html = httpHelper.GetHtml("http://www.kaixin001.com/!slave/index.php?uid=" + slave.Id);
            if (html.IndexOf("朋友买卖") < 0)
                return false;
            int len;
            int price = ContentHelper.GetMidInteger(html, @"身　价：<strong class=""dgreen"">&yen;", "<", out len);
            int cashCount = ContentHelper.GetMidInteger(html, @"总资产：<strong class=""dgreen"">&yen;", "<", out len);
            int cash = ContentHelper.GetMidInteger(html, @"现　金：<strong class=""dgreen"">&yen;", "<", out len);
            int slaveNum = ContentHelper.GetMidInteger(html, @"奴隶数：<strong class=""dred"">", "<", out len);
            if (slaveNum < 0)
                return false;
            if (price >= 0)
                slave.Price = price;
            if (cashCount >= 0)
                slave.CashCount = cashCount;
            if (cash >= 0)
                slave.Cash = cash;
            if (slaveNum >= 0)
                slave.SlaveNum = slaveNum;

            // HistoryNum is the number of times that image URL appears in the page.
            MatchCollection mc = Regex.Matches(html, @"http://img.kaixin001.com.cn/i/slave/che.gif");
            if (mc != null)
                slave.HistoryNum = mc.Count;

            return true;
        }

        /// <summary>
        /// 讨好主人
        /// </summary>
        public bool DoFawn(out string ResultMsg)
        {
            ResultMsg = string.Empty;
            int len;
            // Needs AccountInfo.HostID from GetSlaveDetails. No fawntype input in the dialog means
            // flattering was already done.
            string html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/fawn_dialog.php?hostuid=" + this.accountInfo.HostID + "&verify=" + verify + "&rand=" + RandomValue);
            string fawn = ContentHelper.GetMidString(html, @"name=""fawntype"" value=""", @"""", out len);
            if (fawn == null)
            {
                ResultMsg = "已经讨好过了";
                return false;
            }

            // Positive type numbers are collected and sorted ascending so the loop below can try
            // them from the highest down.
            List<int> typeList = new List<int>();
            while (fawn != null)
            {
                int n = ContentHelper.GetInteger(fawn);
                if (n > 0)
                    typeList.Add(n);
                html = html.Substring(len);
                fawn = ContentHelper.GetMidString(html, @"name=""fawntype"" value=""", @"""", out len);
            }
            typeList.Sort();

            // Each type is posted in turn, and the first $("id") in the reply decides. A flag
            // returns true, adding 20, 15 or 10 cash for flag9, flag8/7 or flag6/5. error161
            // returns true, and error203 moves on to the next lower type. For example, types
            // [1,3,5] try 5, then 3 after error203.
            for (int i = typeList.Count - 1; i >= 0; i--)
            {
                int type = typeList[i];
                if (type <= 0)
                    break;
                string stype = type.ToString();
                html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/fawn1.php", "verify=" + verify + "&hostuid=" + this.accountInfo.HostID + "&fawntype=" + stype, true);
                fawn = ContentHelper.GetMidString(html, "\t$(\"", "\"", out len);
                if (fawn == null)
                    break;
                // The message is the text after the element id up to </strong>, starting past the
                // first '>', with tags stripped.
                string result = ContentHelper.GetMidString(html, fawn, @"</strong>", out len);
                len = result.IndexOf(">");
                ResultMsg = ContentHelper.NoHtml(result.Substring(len + 1));
                if (fawn.Contains("flag"))
                {
                    if (fawn == "flag9")
                    {
                        ResultMsg += " +20元";
                        accountInfo.Cash += 20;
                    }
                    else if (fawn == "flag8" || fawn == "flag7")
                    {
                        ResultMsg += " +15元";
                        accountInfo.Cash += 15;
                    }
                    else if (fawn == "flag6" || fawn == "flag5")
                    {
                        ResultMsg += " +10元";
                        accountInfo.Cash += 10;
                    }
                    return true;
                }
                else if (fawn.Contains("error"))
                {
                    if (fawn == "error151")
                        return false;
                    else if (fawn == "error161")
                        return true;
                    else if (fawn == "error203")
                        continue;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            // Reached when every type gave error203.
            ResultMsg = "未知错误！";
            return false;
        }

        /// <summary>
        /// Replays an auto-submitting form as a POST. The action is taken from action= up to a
        /// space, then each name= and value=" pair is appended as name=value. The loop stops once
        /// the value search reports no further match through len. The action is appended to the
        /// site root.
        /// </summary>
        private string DoRedirectPost(string content)
        {
            int len;
            string action = ContentHelper.GetMidString(content, "action=", " ", out len);
            content = content.Substring(len);
            string postData = string.Empty;
            while (len > 0)
            {
                string name = ContentHelper.GetMidString(content, "name=", " ");
                string val = ContentHelper.GetMidString(content, "value=\"", "\"", out len);
                if (len > 0)
                {
                    if (postData != string.Empty)
                        postData += "&";
                    postData += name + "=" + val;
                    content = content.Substring(len);
                }
            }
            return httpHelper.GetHtml("http://www.kaixin001.com" + action, postData, true);
        }

        public bool DoBad(string id, bool female, out string ResultMsg)
        {
            // The dialog is fetched before posting; its html is not used after that.
            string html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/pain_dialog.php?slaveuid="
                + id + "&verify=" + verify + "&rand=" + RandomValue);
            // The pain type follows the hour and the female flag. From 6 to 19 it is 17 or 6, from
            // 0 to 5 it is 9 or 18, and from 20 to 23 it is 8 or 7. For example, 22:00 for a male
            // gives 7.
            string typeid = "6";
            int hour = DateTime.Now.Hour;
            if (hour >= 6 && hour <= 19)
            {
                if (female)
                {
                    typeid = "17";
                }
                else
                {
                    typeid = "6";
                }
            }
            else if (hour >= 0 && hour < 6)
            {
                if (female)
                {
                    typeid = "9";
                }
                else
                {
                    typeid = "18";
                }
            }
            else if (female)
            {
                typeid = "8";
            }
            else
            {
                typeid = "7";
            }
            html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/pain2.php", "verify=" + verify +
            "&slaveuid=" + id + "&paintype=" + typeid, true);
            string result = this.GetResult(html);

            // A lone sign character means no message was found. The reply may be a self-submitting
            // painform, which is followed up to twice before the result is read again.
            if (result.Length <= 1)
            {
                if (html.IndexOf("</form><script language=javascript>document.painform.submit();</script></body></html>") > 0)
                    html = DoRedirectPost(html);
                if (html.IndexOf("</form><script language=javascript>document.painform.submit();</script></body></html>") > 0)
                    html = DoRedirectPost(html);
               
                result = this.GetResult(html);
            }

            ResultMsg = result.Substring(1);
            // If the reply mentions the under-16 text, the action is retried once with type 17 for
            // female or 7 for male, following redirects the same way.
            if (ResultMsg.Contains("未满16岁"))
            {
                if (female)
                {
                    typeid = "17";
                }
                else
                {
                    typeid = "7";
                }
                html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/pain2.php", "verify=" + verify +
                "&slaveuid=" + id + "&paintype=" + typeid, true);
                result = this.GetResult(html);

                if (result.Length <= 1)
                {
                    if (html.IndexOf("</form><script language=javascript>document.painform.submit();</script></body></html>") > 0)
                        html = DoRedirectPost(html);
                    if (html.IndexOf("</form><script language=javascript>document.painform.submit();</script></body></html>") > 0)
                        html = DoRedirectPost(html);

                    result = this.GetResult(html);
                }
                ResultMsg = result.Substring(1);
            }

            // True only for a '+' result; both '-' and '*' give false.
            return (result.Substring(0, 1) == "+");
        }

        /// <summary>
        /// The first $(" after a tab names the element the script shows. The message is the text
        /// from that id up to the next button input, past the first '&gt;', with tags stripped. The
        /// prefix is '-' when the id starts with error and '+' otherwise. With no such script, '*'
        /// plus the first strong text is returned, so the result always has at least one character.
        /// </summary>
        private string GetResult(string content)
        {
            int len;
            string resultCont = ContentHelper.GetMidString(content, "\t$(\"", "\"", out len);
            if (resultCont != null)
            {
                string result = ContentHelper.GetMidString(content, resultCont, "<input type=\"button\"", out len);
                len = result.IndexOf(">");
                result = ContentHelper.NoHtml(result.Substring(len + 1));
                if (resultCont.StartsWith("error"))
                {
                    return "-" + result;
                }
                else
                {
                    return "+" + result;
                }
            }
            else
            {
                resultCont = ContentHelper.GetMidString(content, @"<strong>", @"</strong>", out len);
                return '*' + ContentHelper.NoHtml(resultCont);
            }
        }

        public bool DoGood(string id, out string resultMsg)
        {
            resultMsg = string.Empty;
            int len;
            string html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/comfort_dialog.php?slaveuid="
                + id + "&verify=" + verify + "&rand=" + RandomValue);
            // No comforttype input in the dialog means comforting was already done. The positive
            // types offered are kept in typeDic, and the largest is tracked.
            string comfort = ContentHelper.GetMidString(html, @"name=""comforttype"" value=""", @"""", out len);
            if (comfort == null)
            {
                resultMsg = "已经安抚过了";
                return false;
            }

            Dictionary<int, bool> typeDic = new Dictionary<int, bool>();
            int maxComfortType = 0;
            while (comfort != null)
            {
                int n = ContentHelper.GetInteger(comfort);
                if (n > 0)
                {
                    typeDic[n] = true;
                    if (n > maxComfortType)
                        maxComfortType = n;
                }
                html = html.Substring(len);
                comfort = ContentHelper.GetMidString(html, @"name=""comforttype"" value=""", @"""", out len);
            }

            // Offered types are tried in this fixed order. The first time a type below 13 comes up
            // while some offered type exceeds 23, that largest type is sent instead, only once.
            // For example, with {3, 25} offered, 25 is posted when 3 is reached.
            int[] types = new int[] { 14, 19, 18, 23, 22, 21, 20, 17, 16, 15, 13, 12, 9, 5, 4, 3, 2, 1 };
            bool hasUsedMax = false;
            for (int i = 0; i < types.Length; i++)
            {
                if (typeDic.ContainsKey(types[i]))
                {
                    int n = types[i];
                    if (n < 13 && maxComfortType > 23 && !hasUsedMax)
                    {
                        n = maxComfortType;
                        hasUsedMax = true;
                    }
                    html = httpHelper.GetHtml302("http://www.kaixin001.com/slave/comfort1.php", "verify=" + verify +
                    "&slaveuid=" + id + "&comforttype=" + n.ToString(), true);
                    // A flag returns true and adds fixed cash: 100 for flag14, 90 for the listed
                    // flags and any unlisted one, and nothing for flag1. error141 returns true,
                    // error181 and error201 move on to the next type, and any other id returns
                    // false.
                    comfort = ContentHelper.GetMidString(html, "\t$(\"", "\"", out len);
                    if (!String.IsNullOrEmpty(comfort))
                    {
                        string result = ContentHelper.GetMidString(html, comfort, @"</strong>", out len);
                        len = result.IndexOf(">");
                        resultMsg = ContentHelper.NoHtml(result.Substring(len + 1));
                        if (comfort.Contains("flag"))
                        {
                            if (comfort == "flag14")
                            {
                                resultMsg += " +100元";
                                accountInfo.Cash += 100;
                            }
                            else if (comfort == "flag23" || comfort == "flag22" || comfort == "flag21" || comfort == "flag20" || comfort == "flag19" || comfort == "flag18" || comfort == "flag17" || comfort == "flag16" || comfort == "flag15" || comfort == "flag13")
                            {
                                resultMsg += " +90元";
                                accountInfo.Cash += 90;
                            }
                            else if (comfort == "flag12")
                            {
                                resultMsg += " +80元";
                                accountInfo.Cash += 80;
                            }
                            else if (comfort == "flag9")
                            {
                                resultMsg += " +70元";
                                accountInfo.Cash += 70;
                            }
                            else if (comfort == "flag5")
                            {
                                resultMsg += " +60元";
                                accountInfo.Cash += 60;
                            }
                            else if (comfort == "flag4")
                            {
                                resultMsg += " +50元";
                                accountInfo.Cash += 50;
                            }
                            else if (comfort == "flag3")
                            {
                                resultMsg += " +40元";
                                accountInfo.Cash += 40;
                            }
                            else if (comfort == "flag2")
                            {
                                resultMsg += " +30元";
                                accountInfo.Cash += 30;
                            }
                            else if (comfort != "flag1")
                            {
                                resultMsg += " +90元";
                                accountInfo.Cash += 90;
                            }

                            return true;
                        }
                        else if (comfort.Contains("error"))
                        {
                            if (comfort == "error141")
                            {
                                return true;
                            }
                            else if (comfort == "error181" || comfort == "error201")
                            {
                                continue;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Without a script id, the f14 result div is used. Its text becomes the
                        // message, any positive yen amount is added to cash, and true is returned.
                        // If the div is missing, the loop stops.
                        string resultCont = ContentHelper.GetMidString(html, @"<div class=""f14", "</strong></div>");
                        if (string.IsNullOrEmpty(resultCont))
                            break;
                        int n1 = ContentHelper.GetMidInteger(html, @"&yen;", "<");
                        resultMsg = ContentHelper.NoHtml(@"<div class=""f14" + resultCont + "</strong></div>");
                        if (n1 > 0)
                        {
                            accountInfo.Cash += n1;
                        }
                        return true;
                    }
                }
            }
            // Reached when no offered type gave a recognized reply.
            resultMsg = "未知错误！";
            return false;
        }
    }
}
