/*
 * Scrapes and drives the bite mini-game through its web pages. It keeps two tokens that later
 * calls depend on: `verify`, read from the game page by GetBitterDetails, and `acc`, fetched once
 * by GetAccCode. GetBitterDetails therefore has to run before DoBit, GoRecover, DoProtect,
 * AgreeRest or the list methods, since each of them sends `verify`. Player state is parsed out of
 * page text into MyBitterInfo. Friend lists are built by regular-expression matching over the
 * returned HTML. Action replies are JSON and are folded into a ReturnResult by GetRetResult.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net.Json;

using SNSHelper.Common;
using SNSHelper.Kaixin001.Entity.Bitter;


namespace SNSHelper.Kaixin001
{
/// <summary>
/// 咬人
/// </summary>
    public class BitterHelper : AppHelperBase
    {
        /// <summary>
        /// Filled only by GetBitterDetails and sent with every later request, so it stays null
        /// until that method succeeds.
        /// </summary>
        private string verify;
        /// <summary>
        /// Fetched lazily by GetAccCode and then reused for every later bite and rest; nothing
        /// shown here clears it once it is set.
        /// </summary>
        private string acc;

        /// <summary>
        /// verify
        /// </summary>
        public string Verify { get { return verify; } }

        /// <summary>
        /// acc
        /// </summary>
        public string Acc { get { return acc; } }

        /// <summary>
        /// 咬人信息
        /// </summary>
        public BitterInfo MyBitterInfo = new BitterInfo();
        #region 初始化相关

        /// <summary>
        /// 初始化
        /// </summary>
        public BitterHelper(Utility utility)
        {
            // Passing -1 makes InitClass fall back to the utility's own NetworkDelay.
            InitClass(utility, -1);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public BitterHelper(Utility utility, int delay)
        {
            InitClass(utility, delay);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public BitterHelper(string loginEmail, string loginPassword)
        {
            InitClass(loginEmail, loginPassword, -1);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public BitterHelper(string loginEmail, string loginPassword, int delay)
        {
            InitClass(loginEmail, loginPassword, delay);
        }


        /// <summary>
        ///初始化
        /// </summary>
        private void InitClass(string loginEmail, string loginPassword, int delay)
        {
            AppID = "1048";

            // Takes the utility from GlobalAppHelper for these credentials, so helpers built with
            // the same login can share one utility.
            _utility = GlobalAppHelper.GetUtility(loginEmail, loginPassword);
            // Any negative delay, not just -1, selects the utility's NetworkDelay.
            if (delay < 0)
                delay = _utility.NetworkDelay;
            httpHelper = GlobalAppHelper.GetHttpHelper(_utility, delay);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitClass(Utility utility, int delay)
        {
            AppID = "1048";

            _utility = utility;
            if (delay < 0)
                delay = _utility.NetworkDelay;
            // Unlike the credentials overload, the caller's utility is used as given.
            httpHelper = GlobalAppHelper.GetHttpHelper(utility, delay);
        }
        #endregion

        /// <summary>
        /// 获取个人咬人详情
        /// </summary>
        public void GetBitterDetails(bool autoInstall)
        {
            // Loads the game's app page; its text feeds every field read below.
            string returnMsg = httpHelper.GetHtml(AppHelperBase.AppUrl + AppID);
            // A login-page title means the session has lapsed, so it logs in once and reloads. If
            // Login fails the method throws, like the other read failures below.
            if (returnMsg.Contains("<title>登录 - 开心网</title>"))
            {
                if (!Login())
                {
                    throw new Exception("登录失败！");
                }

                returnMsg = httpHelper.GetHtml(AppHelperBase.AppUrl + AppID);
            }

            // An install-page title means the game is not added yet; it either throws or posts the
            // install form and continues with the page the install returns.
            if (returnMsg.IndexOf("<title>添加组件 - 开心网</title>") != -1)
            {
                if (!autoInstall)
                {
                    throw new Exception("未安装组件");
                }

                string formUrl = string.Format("aid={0}&isinstall=1", AppID);

                returnMsg = httpHelper.GetHtml(AppInstallUrl, formUrl, true);
            }

            // A page without the game's name is treated as a read failure rather than parsed
            // further.
            if (!returnMsg.Contains("咬人"))
                throw new Exception("读取咬人信息出错");

            // If verify cannot be found, the home page is requested before the exception is
            // thrown.
            verify = ContentHelper.GetVerifyCode(returnMsg);
            if (string.IsNullOrEmpty(verify))
            {
                httpHelper.GetHtml("http://www.kaixin001.com/home/index.php");
                throw new Exception("获取 verify 出错");
            }

            int index;

            // Cuts out the status block that runs from the popularity label to the end of its
            // list; all the numbers below come from this block.
            string rewardCreditString = ContentHelper.GetMidString(returnMsg, "<li><span>人缘指数：", "</ul>");
            if (!string.IsNullOrEmpty(rewardCreditString))
            {
                // A rest link inside the block means the player is resting in someone's room;
                // without one the id is -1, so a rest that has ended is not kept.
                int restUID = ContentHelper.GetMidInteger(rewardCreditString, "index.php?touid=", "\">");
                MyBitterInfo.restUID = restUID;

                // The label is put back in front because the next lookup searches for it, and
                // NoHtml strips the tags so the labels sit next to plain text.
                rewardCreditString = "人缘指数：" + ContentHelper.NoHtml(rewardCreditString);
                MyBitterInfo.myInfo = rewardCreditString;

                // Each read returns the index where it stopped, and the string is cut there. This
                // matters because the friend-rank label appears twice: the first rank read belongs
                // to ryzs, and only after the cut does the second read land on the weekly figure's
                // rank.
                MyBitterInfo.ryzs = ContentHelper.GetMidInteger(rewardCreditString, "人缘指数：", "(", out index);
                rewardCreditString = rewardCreditString.Substring(index);

                MyBitterInfo.ryzshypm = ContentHelper.GetMidInteger(rewardCreditString, "好友排名：", ")", out index);
                rewardCreditString = rewardCreditString.Substring(index);

                MyBitterInfo.bzryxz = ContentHelper.GetMidInteger(rewardCreditString, "本周人缘新增：", "(", out index);
                rewardCreditString = rewardCreditString.Substring(index);

                MyBitterInfo.bzryxzhypm = ContentHelper.GetMidInteger(rewardCreditString, "好友排名：", ")", out index);
                rewardCreditString = rewardCreditString.Substring(index);

                MyBitterInfo.tili = ContentHelper.GetMidInteger(rewardCreditString, "体力：", " ", out index);
                rewardCreditString = rewardCreditString.Substring(index);

                MyBitterInfo.level = ContentHelper.GetMidInteger(rewardCreditString, "级别：", "(", out index);
                rewardCreditString = rewardCreditString.Substring(index);

                MyBitterInfo.nextLevelNeedCount = ContentHelper.GetMidInteger(rewardCreditString, "再咬", "口就可晋级", out index);
                // A trailing "<" gives the status read an end marker, since NoHtml has removed the
                // original tags.
                rewardCreditString = rewardCreditString.Substring(index) + "<";

                MyBitterInfo.statusString = ContentHelper.GetMidString(rewardCreditString, "状态：", "<");
                // Status text that matches none of the three phrases leaves bitterStatus as it was
                // before.
                if (MyBitterInfo.statusString.Contains("的房间休息"))
                    MyBitterInfo.bitterStatus = BitterStatus.Resting;
                else if (MyBitterInfo.statusString.Contains("体力已耗尽"))
                    MyBitterInfo.bitterStatus = BitterStatus.NoLife;
                else if (MyBitterInfo.statusString.Contains("正常"))
                    MyBitterInfo.bitterStatus = BitterStatus.Normal;

                // Rest details are parsed only when a rest link was found. restAgree is read
                // afresh for each rest, so an earlier rest's agreement is not carried over.
                if (restUID > 0)
                {
                    MyBitterInfo.restName = ContentHelper.GetMidString(MyBitterInfo.statusString, "正在", "的房间休息");
                    // The rest time is the text between the opening bracket and the first Chinese
                    // comma, converted by TimeStr2Int.
                    MyBitterInfo.restTime = ContentHelper.TimeStr2Int(ContentHelper.GetMidString(MyBitterInfo.statusString, "的房间休息(", "，"));
                    MyBitterInfo.restAgree = MyBitterInfo.statusString.Contains("，对方已同意)");
                }
            }
            // An agree(...) call on the page marks a friend asking to rest in the player's room;
            // its argument is that friend's id.
            string uidString = ContentHelper.GetMidString(returnMsg, "javascript:agree(", ")", out index);
            int touid = ContentHelper.GetInteger(uidString);
            if (touid > 0)
            {
                MyBitterInfo.beRestUID = touid;

                string touname = ContentHelper.GetMidString(returnMsg, "\"sl\"><strong>", "</strong>", out index);
                if (!string.IsNullOrEmpty(touname))
                {
                    MyBitterInfo.beRestName = touname;
                }

                // Only the value 1 counts as agreement; any other value leaves beRestAgree
                // untouched.
                int agree = ContentHelper.GetMidInteger(returnMsg, "var g_be_rest_agree = parseInt(\"", "\")");
                if (agree == 1)
                {
                    MyBitterInfo.beRestAgree = true;
                }

            }
        }

        /// <summary>
        /// 同意或不同意对方休息
        /// </summary>
        /// <param name="uid">对方的id</param>
        /// <param name="agree">不同意为0，同意为1</param>
        public void AgreeRest(string uid, string agree)
        {
            // agree is passed through unchecked, and the callers are expected to send "0" or "1".
            string formUrl = "verify=" + verify + "&touid=" + uid + "&agree=" + agree + "&_=";

            httpHelper.GetHtml302("http://www.kaixin001.com/bite/agree.php", formUrl, true);
        }

        /// <summary>
        /// 咬人
        /// 返回信息:{ "ret": "65011102", "prompt": "咬好友一次需体力15点，你当前体力值为0点，不足15点。今日体力已耗完，明日0:00 再来咬TA吧。" }
        /// </summary>
        /// <param name="uid">uid</param>
        /// <param name="style">手法（a至i）</param>
        /// <param name="position">部位（a至g）</param>
        public ReturnResult DoBit(string uid, string style, string position)
        {
            Dictionary<string, bool> styleDict = new Dictionary<string, bool>();
            Dictionary<string, bool> positionDict = new Dictionary<string, bool>();
            // The style page both lists the allowed styles and positions and, when biting is
            // refused, carries the reason.
            string result = httpHelper.GetHtml302("http://www.kaixin001.com/bite/style.php?verify=" + verify + "&touid=" + uid);

            // Each radio input named style adds its value as an allowed key. Duplicates simply
            // overwrite the same entry.
            MatchCollection matches = Regex.Matches(result, "name=style value=\"([a-z]*)\"", RegexOptions.Singleline);
            foreach (Match match in matches)
            {
                styleDict[match.Result("$1")] = true;
            }

            // No style options means the page is a refusal. Its embedded data object is parsed
            // instead and returned without biting.
            if (styleDict.Count == 0)
            {
                ReturnResult r = new ReturnResult();
                string styleString = ContentHelper.GetMidString(result, "var data = {", "}");
                if (string.IsNullOrEmpty(styleString))
                {
                    r.ret = "错误";
                    r.prompt = "未获取到错误信息";
                }
                else
                {
                    styleString = "{" + styleString + "}";
                    r = GetRetResult(styleString);
                    // When only ret came back, that text is moved into prompt and ret is set to
                    // the generic error word, so callers always find a message in prompt.
                    if (string.IsNullOrEmpty(r.prompt) && !string.IsNullOrEmpty(r.ret))
                    {
                        r.prompt = r.ret;
                        r.ret = "错误";
                    }
                }
                return r;
            }

            matches = Regex.Matches(result, "name=position value=\"([a-z]*)\"", RegexOptions.Singleline);
            foreach (Match match in matches)
            {
                positionDict[match.Result("$1")] = true;
            }

            // The requested style and position are kept only if the page offered them; otherwise a
            // fallback is chosen from the allowed sets.
            string style2 = GetStyle(style, styleDict);
            string position2 = GetPosition(position, positionDict);

            // The bite request needs acc, so the method stops with a network-error result if acc
            // cannot be obtained.
            if (!GetAccCode(uid))
            {
                return new ReturnResult { ret = "网络错误", prompt = "获取ACC错误！" };
            }

            string formUrl = "verify=" + verify + "&touid=" + uid + "&style=" + style2 + "&position=" + position2 + "&acc=" + acc + "&_=";
            result = httpHelper.GetHtml302("http://www.kaixin001.com/bite/bite.php", formUrl, true);

            return GetRetResult(result);
        }

        /// <summary>
        /// 获取坏坏的部位。
        /// </summary>
        /// <param name="pos">想要的部位，若没有，则按优先顺序选择允许的部位，都没有则为a部。</param>
        /// <param name="positions">所有允许选择的部位。</param>
        /// <returns></returns>
        private string GetPosition(string pos, Dictionary<string, bool> positions)
        {
            // An empty value or "0" means no preference. For example, pos "0" with allowed {a, c}
            // walks the list until "c" is reached and returns "c".
            if (!string.IsNullOrEmpty(pos) && pos != "0" && positions.ContainsKey(pos))
            {
                return pos;
            }

            // The order of this array decides which allowed position wins; "a" is both the last
            // choice here and the default when nothing is allowed.
            string[] preferredPositions = new string[] { "sa", "s", "r", "m", "h", "c", "n", "l", "k", "j", "i", "g", "f", "e", "d", "b", "o", "p", "a" };
            foreach (string preferred in preferredPositions)
            {
                if (positions.ContainsKey(preferred))
                {
                    return preferred;
                }
            }

            // Default value 'a'
            return "a";
        }

        /// <summary>
        /// 获取坏坏的手法。
        /// </summary>
        /// <param name="style">想要的手法，若没有，则按优先顺序选择允许的手法，都没有则为a。</param>
        /// <param name="styles">所有允许选择的手法。</param>
        /// <returns></returns>
        private string GetStyle(string style, Dictionary<string, bool> styles)
        {
            // Same rule as GetPosition. For example, style "z" with allowed {b, e} is not offered,
            // so the list reaches "e" before "b" and returns "e".
            if (!string.IsNullOrEmpty(style) && style != "0" && styles.ContainsKey(style))
            {
                return style;
            }

            string[] preferredStyles = new string[] { "l", "j", "h", "d", "c", "k", "i", "g", "f", "e", "b", "a" };
            foreach (string preferred in preferredStyles)
            {
                if (styles.ContainsKey(preferred))
                {
                    return preferred;
                }
            }

            // Default value 'a'
            return "a";
        }

        /// <summary>
        /// 得到本人房间内可以咬的列表
        /// </summary>
        /// <returns></returns>
        public List<BitterFriendInfo> GetBitableList()
        {
            List<BitterFriendInfo> bitableList = new List<BitterFriendInfo>();
            string result = httpHelper.GetHtml302("http://www.kaixin001.com/bite/bitable.php?verify=" + verify);
            // Depends on the exact page layout: the gender input, two lines, the name link, then a
            // 13em level div. Because "." does not cross newlines, each ".*\n" consumes exactly
            // one line.
            string mpattern = @"<input type=hidden id=gender_(?<number>[0-9]+) value=""(?<sex>[0-1])"">.*\n.*\n.*<div class=""l"" style=""width:8em;""><a href=""javascript:gotoUser\((?<fuid>[0-9]+)\);"" class=""sl"">(?<name>[^<]+)</a></div>.*\n.*<div class=""l c9"" style=""width:13em;"">\(级别：(?<level>[0-9]+)\)</div>";
            // 分析获得内容里面匹配模式短语的集合
            MatchCollection matches = Regex.Matches(result, mpattern);
            // 遍历搜索到的信息列表
            foreach (Match match in matches)
            {
                // 如果这次匹配成功
                if (match.Success)
                {
                    BitterFriendInfo bitFriendInfo = new BitterFriendInfo();

                    // The groups accept only digits, so int.Parse fails only if a number overflows
                    // Int32.
                    bitFriendInfo.uid = int.Parse(match.Groups["fuid"].Value);
                    bitFriendInfo.name = match.Groups["name"].Value;
                    bitFriendInfo.sex = match.Groups["sex"].Value;
                    bitFriendInfo.level = int.Parse(match.Groups["level"].Value);
                    bitableList.Add(bitFriendInfo);
                }
            }
            // A second pass picks up friends shown as not joined. They get level 0 and are
            // appended after all the joined friends, so the list is not in page order.
            mpattern = @"<input type=hidden id=gender_(?<number>[0-9]+) value=""(?<sex>[0-1])"">.*\n.*\n.*<div class=""l"" style=""width:8em;""><a href=""javascript:gotoUser\((?<fuid>[0-9]+)\);"" class=""sl"">(?<name>[^<]+)</a></div>.*\n.*<div class=""l c9"" style=""width:13em;"">\(未加入\)</div>";
            matches = Regex.Matches(result, mpattern);
            foreach (Match match in matches)
            {
                // 如果这次匹配成功
                if (match.Success)
                {
                    BitterFriendInfo bitFriendInfo = new BitterFriendInfo();

                    bitFriendInfo.uid = int.Parse(match.Groups["fuid"].Value);
                    bitFriendInfo.name = match.Groups["name"].Value;
                    bitFriendInfo.sex = match.Groups["sex"].Value;
                    bitFriendInfo.level = 0;
                    bitableList.Add(bitFriendInfo);
                }
            }
            return bitableList;
        }

        /// <summary>
        /// 得到能去休息的朋友列表
        /// </summary>
        /// <returns></returns>
        public List<BitterFriendInfo> GetRestableList()
        {
            List<BitterFriendInfo> restableList = new List<BitterFriendInfo>();
            string result = httpHelper.GetHtml302("http://www.kaixin001.com/bite/restable.php?verify=" + verify);
            // The layout differs from the bitable page, with an 8em level column plus an online
            // column, so the two patterns cannot be swapped.
            string mpattern = @"<input type=hidden id=gender_(?<number>[0-9]+) value=""(?<sex>[0-1])"">.*\n.*\n.*<div class=""l"" style=""width:8em;""><a href=""javascript:gotoUser\((?<fuid>[0-9]+)\);"" class=""sl"">(?<name>[^<]+)</a></div>.*\n.*<div class=""l c9"" style=""width:8em;"">\(级别：(?<level>[0-9]+)\)</div>.*\n.*<div class=""l"" style=""width:1em;"">(?<online>.*)</div>";
            MatchCollection matches = Regex.Matches(result, mpattern);
            foreach (Match match in matches)
            {
                if (match.Success)
                {
                    BitterFriendInfo bitFriendInfo = new BitterFriendInfo();

                    bitFriendInfo.uid = Int32.Parse(match.Groups["fuid"].Value);
                    bitFriendInfo.name = match.Groups["name"].Value;
                    bitFriendInfo.sex = match.Groups["sex"].Value;
                    bitFriendInfo.level = Int32.Parse(match.Groups["level"].Value);
                    // The friend counts as online only when the cell contains the online text; an
                    // empty cell gives false.
                    bitFriendInfo.online = match.Groups["online"].Value.Contains("在线");
                    restableList.Add(bitFriendInfo);
                }
            }
            return restableList;
        }

        /// <summary>
        /// 开始休息
        /// </summary>
        public ReturnResult GoRecover(string uid)
        {
            // Resting needs acc just as biting does.
            if (!GetAccCode(uid))
            {
                return new ReturnResult { ret = "网络错误", prompt = "没有获取到ACC。" };
            }

            string formUrl = "verify=" + verify + "&touid=" + uid + "&acc=" + acc + "&_=";
            string result = httpHelper.GetHtml302("http://www.kaixin001.com/bite/rest.php", formUrl, true);

            return GetRetResult(result);
        }

        /// <summary>
        /// 获取坏坏的第一字符串的acc参数。
        /// </summary>
        /// <param name="uid">对方的id</param>
        /// <returns></returns>
        public bool GetAccCode(string uid)
        {
            // acc is fetched only while it is empty. The uid matters only on the first call, and
            // later calls reuse the cached value whatever uid they pass.
            if (string.IsNullOrEmpty(acc))
            {
                string returnMsg = httpHelper.GetHtml("http://www.kaixin001.com/app/app.php?aid=1048&url=index.php&touid=" + uid);
                if (!string.IsNullOrEmpty(returnMsg))
                {
                    // An empty reply leaves acc unset, so the method returns false and the next
                    // call tries again.
                    acc = ScriptHelper.GetAccCode_Re(returnMsg);
                }
            }

            return !string.IsNullOrEmpty(acc);
        }

        /// <summary>
        /// 防护罩
        /// 返回信息:{ "ret": "65011101", "prompt": "脱光自己，强行咬好友一次需体力30点，你当前体力值为0点，不足30点。今日体力已耗完，明日0:00 再来咬TA吧。" }
        /// </summary>
        /// <param name="uid">uid</param>
        public ReturnResult DoProtect(string uid)
        {
            // A shield needs only verify and the target id, not acc.
            string formUrl = "verify=" + verify + "&touid=" + uid + "&_=";
            string result = httpHelper.GetHtml302("http://www.kaixin001.com/bite/shield.php", formUrl, true);

            return GetRetResult(result);
        }

        /// <summary>
        /// Turns an action's JSON reply into a ReturnResult. A null reply or one shorter than four
        /// characters becomes a network-error result without any parsing.
        /// </summary>
        public ReturnResult GetRetResult(string content)
        {
            ReturnResult rs = new ReturnResult();

            if (string.IsNullOrEmpty(content) || content.Length < 4)
            {
                rs.ret = "网络错误";
                rs.prompt = "没有获取到网页内容。";
                return rs;
            }

            JsonTextParser parser = new JsonTextParser();
            JsonObject obj = null;
            try
            {
                obj = parser.Parse(content);
            }
            catch (Exception)
            {
            }
            // If the reply is not JSON, such as an error or login page, or not a JSON object, col
            // is null and both lookups below throw, which sets ret to the error word and prompt to
            // empty.
            JsonObjectCollection col = obj as JsonObjectCollection;

            try
            {
                // A missing ret key throws and falls into the catch, so ret then holds the error
                // word.
                rs.ret = ContentHelper.NoHtml(JsonHelper.GetStringValue(col["ret"]));
            }
            catch (Exception)
            {
                rs.ret = "错误";
            }

            try
            {
                // A missing prompt yields an empty string, which DoBit relies on when it moves ret
                // into prompt.
                rs.prompt = ContentHelper.NoHtml(JsonHelper.GetStringValue(col["prompt"]));
            }
            catch (Exception)
            {
                rs.prompt = string.Empty;
            }

            return rs;
        }
    }
}
