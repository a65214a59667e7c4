/*
 * Plays the wall mini-game for one account over HTTP: it requests game pages, scrapes values out
 * of the returned HTML with string cuts and regular expressions, and posts forms back.
 * GetWallDetail must run first, because it loads the app page (logging in or installing the
 * component when needed) and stores the verify token that WallFriend and EscapeWall send with
 * every request. It also fills WallInfo with the score, the player's status and the friend lists.
 * AddQuestion posts a fixed set of quiz questions with random right answers and records those
 * answers per user through WallQAProvider, which EscapeWall later reads and updates.
 * parseErrorPage reduces error pages to a number and a text, and GetErrorType groups that number
 * into the negative codes WallFriend returns.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Net.Json;
using SNSHelper.Setting.Provider;
using SNSHelper.Setting.Entity;
using SNSHelper.Common;
using SNSHelper.Kaixin001.Entity.Wall;

namespace SNSHelper.Kaixin001
{
    /// <summary>
    /// 开心非礼辅助类
    /// </summary>
    public class WallHelper : AppHelperBase
    {
        #region 包含的属性和方法

        /// <summary>
        /// Form token scraped from game pages. GetWallDetail and AddQuestion overwrite it, and
        /// WallFriend and EscapeWall send it with each request, so those two depend on one of the
        /// others having run first.
        /// </summary>
        private string verify;
        public string Verify
        {
            get { return verify; }
        }

        /// <summary>
        /// Snapshot built by the last GetWallDetail call. It is null until then and is replaced
        /// whole on each call.
        /// </summary>
        private WallInfo wallInfo;
        public WallInfo WallInfo
        {
            get { return wallInfo; }
            set { wallInfo = value; }
        }

        #region 构造函数
        /// <summary>
        /// A delay of -1 makes InitClass fall back to the utility's own NetworkDelay.
        /// </summary>
        public WallHelper(Utility utility)
        {
            InitClass(utility, -1);
        }

        public WallHelper(Utility utility, int delay)
        {
            InitClass(utility, delay);
        }

        /// <summary>
        /// Takes a shared utility for these credentials from GlobalAppHelper instead of receiving
        /// one.
        /// </summary>
        public WallHelper(string loginEmail, string loginPassword)
        {
            InitClass(loginEmail, loginPassword, -1);
        }

        public WallHelper(string loginEmail, string loginPassword, int delay)
        {
            InitClass(loginEmail, loginPassword, delay);
        }

        #region 构造函数辅助方法
        /// <summary>
        /// Both InitClass overloads fix AppID, which GetWallDetail appends to AppUrl. They also
        /// build the HTTP helper that every request in this class goes through.
        /// </summary>
        private void InitClass(string loginEmail, string loginPassword, int delay)
        {
            this.AppID = "1086";
            this._utility = GlobalAppHelper.GetUtility(loginEmail, loginPassword);
            // Any negative delay, including the -1 passed by the shorter constructors, is replaced
            // with the utility's NetworkDelay.
            if (delay < 0)
            {
                delay = _utility.NetworkDelay;
            }
            this.httpHelper = GlobalAppHelper.GetHttpHelper(this._utility, delay);
        }

        private void InitClass(Utility utility, int delay)
        {
            this.AppID = "1086";
            this._utility = utility;
            if (delay < 0)
            {
                delay = _utility.NetworkDelay;
            }
            this.httpHelper = GlobalAppHelper.GetHttpHelper(utility, delay);
        }
        #endregion

        #endregion
        #endregion

        #region 方法

        /// <summary>
        /// 获取个人非常礼遇信息
        /// </summary> 
        /// <returns></returns>
        public bool GetWallDetail(out string errMsg)
        {
            // Passes autoInstall as false, so a page asking for installation makes the overload
            // throw instead of installing.
            return GetWallDetail(false, out errMsg);
        }


        /// <summary>
        /// 为用户 uid 添加非礼问题
        /// </summary>
        /// <param name="uid">添加问题的用户名id，如果为空则不保存问题信息</param>
        /// <returns></returns>
        public bool AddQuestion(string uid)
        {
            // Returns true once every submit request has been sent, without checking the replies.
            // It returns false when the form page or its verify token cannot be read, or when any
            // step throws.
            try
            {
                // The question-add page is read only for its hidden verify field. The token is
                // stored in the field, so later calls reuse it.
                string html = httpHelper.GetHtml302("http://www.kaixin001.com/~walls/setting_question_add.php");
                if (string.IsNullOrEmpty(html))
                {
                    return false;
                }

                this.verify = ContentHelper.GetMidString(html, "name=\"verify\" value=\"", "\"");
                if (string.IsNullOrEmpty(this.verify))
                {
                    return false;
                }

                Random random = new Random();
                // Maps each built-in question id to the position of its right option. Next
                // excludes its upper bound, so Next(1,11) yields 1 to 10. For forms that list
                // options the range matches the option count: qid 1 has four options and gets 1 to
                // 4, and qid 15 has seven and gets 1 to 7.
                Dictionary<int, int> QADic = new Dictionary<int, int>
                {
                    {1, random.Next(1,5)},
                    {2, random.Next(1,11)},
                    {3, random.Next(1,11)},
                    {4, random.Next(1,11)},
                    {7, random.Next(1,11)},
                    {8, random.Next(1,11)},
                    {15, random.Next(1,8)},
                    {16, random.Next(1,11)},
                    {19, random.Next(1,11)},
                    {20, random.Next(1,11)},
                    {23, random.Next(1,11)},
                    {35, random.Next(1,11)},
                    {53, random.Next(1,5)},
                    {64, random.Next(1,11)},
                    {69, random.Next(1,11)}
                };

                string nvc;
                // Each request below posts one question form with a fixed option list; only verify
                // and rightkey change between runs. Here rightkey picks one of option1 to option4.
                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&qid=1&question=&option1=33&option2=35&option3=37&option4=39&rightkey={1}", 
                    verify, QADic[1]);
                // Replies are assigned but never inspected, so a rejected question neither stops
                // the remaining posts nor changes the result.
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&qid=2&question=&option1=150&option2=153&option3=156&option4=160&option5=163&option6=166&option7=170&rightkey={1}&option8=173&option9=176&option10=180",
                    verify, QADic[2]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&qid=3&question=&option1=90&option2=95&option3=100&option4=105&rightkey={1}&option5=110&option6=115&option7=120&option8=125&option9=130&option10=135",
                    verify, QADic[3]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=4&question=&option1=0&option2=1&option3=2&option4=3&option5=4&option6=5&option7=6&option8=7&rightkey={1}&option9=8&option10=%E8%B6%85%E8%BF%878%E4%B8%AA",
                    verify, QADic[4]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=7&question=&option1=aa&option2=bb&option3=cc&option4=dd&option5=ee&option6=ff&option7=gg&option8=hh&rightkey={1}&option9=ii&option10=jj",
                    verify, QADic[7]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=8&question=&option1=1000&option2=2000&option3=3000&rightkey={1}&option4=4000&option5=5000&option6=6000&option7=7000&option8=8000&option9=9000&option10=10000",
                    verify, QADic[8]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=15&question=&option1=%E7%99%BD%E8%89%B2&option2=%E7%BA%A2%E8%89%B2&option3=%E8%93%9D%E8%89%B2&option4=%E9%BB%91%E8%89%B2&option5=%E7%BB%BF%E8%89%B2&rightkey={1}&option6=%E9%BB%84%E8%89%B2&option7=%E7%B4%AB%E8%89%B2&option8=&option9=&option10=",
                    verify, QADic[15]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                // Questions 16 and 53 post no option fields, only the right key.
                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=16&question=&rightkey={1}",
                    verify, QADic[16]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=19&question=&option1=4&option2=6&option3=8&option4=10&option5=12&rightkey={1}&option6=14&option7=16&option8=18&option9=20&option10=22",
                    verify, QADic[19]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=20&question=&option1=8&option2=9&option3=10&option4=11&option5=12&option6=13&option7=14&option8=15&rightkey={1}&option9=16&option10=17",
                    verify, QADic[20]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=23&question=&option1=0&rightkey={1}&option2=1&option3=2&option4=3&option5=4&option6=5&option7=6&option8=7&option9=8&option10=9",
                    verify, QADic[23]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=35&question=&option1=0&rightkey={1}&option2=1&option3=2&option4=3&option5=4&option6=5&option7=6&option8=7&option9=8&option10=9",
                    verify, QADic[35]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=53&question=&rightkey={1}",
                    verify, QADic[53]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=64&question=&option1=8&option2=9&option3=10&option4=11&option5=12&option6=1&option7=2&option8=3&option9=4&option10=5&rightkey={1}",
                    verify, QADic[64]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                nvc = string.Format("custom_question=0&fuid=&verify={0}&use_power=&=&qid=69&question=&option1=0&rightkey={1}&option2=1&option3=2&option4=3&option5=4&option6=5&option7=6&option8=7&option9=8&option10=9",
                    verify, QADic[69]);
                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/question_submit.php", nvc, true);

                // 如果uid不为空，将问题信息保存在文件中
                if (!string.IsNullOrEmpty(uid))
                {
                    // An existing record keeps answers for question ids outside this set, and the
                    // fifteen posted ids are overwritten. Afterwards it always holds the answers
                    // just sent.
                    WallQA wallQA = WallQAProvider.GetWallQAByID(uid);
                    if (wallQA == null)
                    {
                        wallQA = new WallQA();
                        wallQA.UID = uid;
                        wallQA.QADic = QADic;
                        WallQAProvider.WallQAs.Add(wallQA);
                    }
                    else
                    {
                        foreach (int qid in QADic.Keys)
                        {
                            if (!wallQA.QADic.ContainsKey(qid))
                            {
                                wallQA.QADic.Add(qid, QADic[qid]);
                            }
                            else
                            {
                                wallQA.QADic[qid] = QADic[qid];
                            }
                        }
                    }
                    // The whole list is written back after every call with a uid, whether the
                    // record is new or not.
                    WallQAProvider.SaveWallQAs(WallQAProvider.WallQAs);
                }

                return true;


            }
            catch (Exception ex)
            {
            }
            // Reached when any step throws, after the questions posted so far have already been
            // submitted.
            return false;
        }

        /// <summary>
        /// 获取个人非常礼遇信息
        /// </summary>
        /// <param name="autoInstall">如果没有安装非礼组件是否自动安装</param>
        /// <param name="errMsg">输出错误信息</param>
        /// <returns></returns>
        public bool GetWallDetail(bool autoInstall, out string errMsg)
        {
            // The order matters: login, then install, then the page check and scraping, because
            // each step replaces content with a freshly fetched page. A failed Login is the only
            // case that returns false with a message; every later failure throws.
            errMsg = string.Empty;
            string content = httpHelper.GetHtml(AppUrl + AppID);
            // A login page in place of the app page means the session has ended. After one
            // successful Login the app page is fetched once more.
            if (content.Contains("<title>登录 - 开心网</title>"))
            {
                if (!Login())
                {
                    errMsg = "登录失败！";
                    return false;
                }
                content = httpHelper.GetHtml(AppUrl + AppID);
            }

            // The add-component page means the app is not installed for this account. Without
            // autoInstall this throws instead of installing.
            if (content.IndexOf("<title>添加组件 - 开心网</title>") != -1)
            {
                if (!autoInstall)
                {
                    throw (new Exception("未安装组件！"));
                }
                // Posts the install form, then reloads the app page. It takes the user id from the
                // first home link in that page to seed the new account's quiz questions, and
                // ignores AddQuestion's result.
                string nvc = string.Format("aid={0}&isinstall=1", this.AppID);
                content = httpHelper.GetHtml(AppHelperBase.AppInstallUrl, nvc, true);
                content = httpHelper.GetHtml(AppUrl + AppID);

                // 添加非礼问题
                string uid = ContentHelper.GetMidString(content, "href=\"/home/?uid=", "\"");
                AddQuestion(uid);
            }

            if (!content.Contains("非常礼遇"))
            {
                throw (new Exception("读取非常礼遇信息出错"));
            }

            // The token is cut from the first ?verify= link up to the next ampersand. It replaces
            // any value AddQuestion stored a moment earlier.
            verify = ContentHelper.GetMidString(content, "?verify=", "&");
            if (string.IsNullOrEmpty(verify))
            {
                throw (new Exception("获取verify出错！"));
            }

            wallInfo = new WallInfo();
            // 获取魅力值，积分，等级
            wallInfo.Meili = ContentHelper.GetMidInteger(content, "魅力值：", "<br>");
            // Each number is the integer between a label and the next <br>. The labels include
            // &nbsp; entities because they are matched against raw HTML.
            wallInfo.Jifen = ContentHelper.GetMidInteger(content, "积&nbsp;&nbsp;&nbsp;分：", "<br>");
            wallInfo.Dengji = ContentHelper.GetMidInteger(content, "等&nbsp;&nbsp;&nbsp;级：", "<br>");
            wallInfo.NextNeedJifen = ContentHelper.GetMidInteger(content, "离下一级还有", "分");

            // 是否被人非礼
            if (content.Contains("我目前没有被人“非礼”"))
            {
                // Status 0 means no one is acting on this player. Status 1 is set only when the c3
                // block that ends in the stop link is found; otherwise Status keeps WallInfo's
                // initial value.
                wallInfo.Status = 0;
                wallInfo.StatusString = "目前没有被人“非礼”";
            }
            else
            {
                string walledFriendInfo = ContentHelper.GetMidString(content, "<div class=\"c3\">", "终止“非礼”</a></div>");
                if (!string.IsNullOrEmpty(walledFriendInfo))
                {
                    wallInfo.Status = 1;
                    wallInfo.StatusString = ContentHelper.NoHtml(walledFriendInfo);
                }
            }

            // The pattern spans several lines of markup: the count of times acted, then two lines
            // on a friend link giving fuid and name, then a line with the hours until the action
            // ends, then two more lines and the text_cont item. Any change to that layout yields
            // no matches.
            string pattern = @"我“非礼”过(?<walledcount>[0-9]+)次.*\n.*\n.*<a.*href="".*fuid=(?<fuid>[0-9]+).*"">(?<name>.*)</a>.*\n.*\((?<endhour>[0-9]+)小时后终止\).*\n.*\n.*<li.*class=""text_cont"".*><p.*>(?<text_cont>.*)</p></li>";
            MatchCollection mc = Regex.Matches(content, pattern);
            if (mc != null && mc.Count > 0)
            {
                // The list is created only when something matches, so it stays null when there are
                // no entries.
                wallInfo.WalledFriendList = new List<WalledFriendInfo>();
                foreach (Match m in mc)
                {
                    WalledFriendInfo wfi = new WalledFriendInfo();
                    // Each number is parsed separately, so a value that fails to parse leaves only
                    // that field at its default and the entry is still added.
                    try
                    {
                        wfi.fuid = int.Parse(m.Groups["fuid"].Value);
                    }
                    catch (Exception ex) { }
                    try
                    {
                        wfi.walledTimes = int.Parse(m.Groups["walledcount"].Value);
                    }
                    catch (Exception ex) { }
                    try
                    {
                        wfi.endhour = int.Parse(m.Groups["endhour"].Value);
                    }
                    catch (Exception ex) { }

                    wfi.name = m.Groups["name"].Value;
                    wfi.text_cont = ContentHelper.NoHtml(m.Groups["text_cont"].Value);


                    wallInfo.WalledFriendList.Add(wfi);
                }
            }

            // g_friendsinfo is a script variable holding a JSON object keyed by friend uid. The
            // text is taken up to the first semicolon followed by a newline.
            string strFriendsInfo = ContentHelper.GetMidString(content, "g_friendsinfo = ", ";\n");
            if (!string.IsNullOrEmpty(strFriendsInfo))
            {
                // A parse error is swallowed and leaves CanWallFriendList null or partly filled. A
                // missing variable throws instead.
                try
                {
                    JsonTextParser parser = new JsonTextParser();
                    JsonObject obj = parser.Parse(strFriendsInfo);
                    JsonObjectCollection collection = obj as JsonObjectCollection;

                    wallInfo.CanWallFriendList = new List<WallFriendInfo>();
                    foreach (JsonObject oj in collection)
                    {
                        int uid = -1;
                        // Only members whose name is a positive integer become friends; every
                        // other key is skipped.
                        if (int.TryParse(oj.Name, out uid) && uid > 0)
                        {
                            WallFriendInfo wfi = new WallFriendInfo();
                            wfi.uid = uid;
                            JsonObjectCollection nextlevel = oj as JsonObjectCollection;

                            wfi.real_name = JsonHelper.GetJsonStringValue(nextlevel, "real_name");
                            wfi.online = JsonHelper.GetJsonIntegerValue(nextlevel, "online");
                            wfi.status = JsonHelper.GetJsonIntegerValue(nextlevel, "status");
                            wfi.last_chance = JsonHelper.GetJsonIntegerValue(nextlevel, "last_chance");

                            wallInfo.CanWallFriendList.Add(wfi);
                        }
                    }
                }
                catch (Exception ex) { }
            }
            else
            {
                // Throws even though the scores and status have already been stored in WallInfo.
                throw (new Exception("获取好友数据失败！"));
            }


            return true;
        }

        /// <summary>
        /// 访问某个好友的非常礼遇
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="skipkstyle"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int WallFriend(string uid, ref string skipkstyle, out string errMsg)
        {
            // Returns 0 on success, with the chosen action's text in errMsg. Otherwise it returns
            // -2, -3 or -4 from GetErrorType, or -1 for every other failure. skipkstyle is a
            // comma-delimited list of action ids to avoid, and it must start with a comma for the
            // first id to match. Ids that fail with -4 are appended, so the caller's list grows
            // across calls: ",3," becomes ",3,5," when kid 5 fails.
            errMsg = string.Empty;

            string getUrl = string.Format("http://www.kaixin001.com/!walls/!do_dialog.php?verify={0}&fuid={1}", verify, uid);
            // The dialog uses the verify token from GetWallDetail. An empty reply means the
            // request failed.
            string html = httpHelper.GetHtml302(getUrl);
            if (string.IsNullOrEmpty(html))
            {
                errMsg = "获取可非礼动作列表失败！";
                return -1;
            }

            // html中含有"请添加一道新的问题"
            if (!Regex.Match(html, @"请选择对.*的“非礼”手段：").Success)
            {
                if(html.Contains("请添加一道新的问题"))
                {
                    errMsg = "您的问题不足，请添加问题！";
                    return -1;
                }

                int nRet = parseErrorPage(html, out errMsg);
                if (nRet > 0)
                {
                    return GetErrorType(nRet);
                }
                else
                {
                    errMsg = "未知错误！";
                }
                return -1;
            }


            // These hidden form fields are echoed back in each action post.
            int qid = ContentHelper.GetMidInteger(html, "name=\"qid\" value=\"", "\"");
            int custom_question = ContentHelper.GetMidInteger(html, "name=\"custom_question\" value=\"", "\"");
            int fuid = ContentHelper.GetMidInteger(html, "name=\"fuid\" value=\"", "\"");
            int use_power = ContentHelper.GetMidInteger(html, "name=\"use_power\" value=\"", "\"");

            // Each radio option with a numeric kid and a bold label is one available action.
            string pattern = @"<li.*<input name=""kid"" type=""radio"" value=""(?<kid>[0-9]+)"".*><b.*>(?<kcontent>.*)</b><br></li>";
            MatchCollection mc = Regex.Matches(html, pattern);
            if (mc == null || mc.Count <= 0)
            {
                errMsg = "获取可非礼的方式失败！";
                return -1;
            }

            // 获取所有法术，并排除屏蔽的法术
            Dictionary<int, string> actionDic = new Dictionary<int, string>();
            foreach (Match m in mc)
            {
                int kid = -1;
                if (m.Success && int.TryParse(m.Groups["kid"].Value, out kid))
                {
                    // Skipped ids are matched with commas on both sides, so kid 3 matches ",3,"
                    // and is not confused with 13 or 30.
                    if (!skipkstyle.Contains("," + kid + ","))
                    {
                        string kcontent = m.Groups["kcontent"].Value;
                        actionDic.Add(kid, kcontent);
                    }
                }
            }

            // If every offered action is skipped, nothing is posted.
            if (actionDic.Count <= 0)
            {
                errMsg = "没有适用于该好友的非礼方式！";
                return -1;
            }


            // Actions are tried in dictionary order until one succeeds. An error grouped as -4
            // records the action and moves to the next one. Any other recognised error ends the
            // call at once. A reply with no recognised error also moves to the next action.
            foreach (int kid in actionDic.Keys)
            {
                string nvc = string.Format("verify={0}&qid={1}&custom_question={2}&fuid={3}&use_power={4}&kid={5}",
                    verify, qid, custom_question, uid, use_power, kid);

                html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/!do.php", nvc, true);
                if (!string.IsNullOrEmpty(html))
                {
                    if (html.Contains("“非礼”成功！"))
                    {
                        errMsg = actionDic[kid];
                        return 0;
                    }
                    else
                    {
                        int nRet = parseErrorPage(html, out errMsg);
                        if (nRet > 0)
                        {
                            nRet = GetErrorType(nRet);
                            if (nRet == -4)
                            {
                                skipkstyle += kid.ToString() + ",";
                                continue;
                            }
                            else
                            {
                                return nRet;
                            }
                        }
                    }
                }
            }

            // When every action has been tried, errMsg holds the last parsed error, if there was
            // one.
            if (string.IsNullOrEmpty(errMsg))
            {
                errMsg = "未知错误";
            }

            return -1;
        }


        /// <summary>
        /// 根据解析到的非礼错误信息中的错误信息，确定是短期错误还是长期错误
        /// </summary>
        /// <param name="nRet"></param>
        /// <returns></returns>
        private int GetErrorType(int nRet)
        {
            // 在CD时间内则无法非礼
            if (nRet == 2 || nRet == 6 || nRet == 7)
            {
                return -2;
            }

            // 没有非礼你的人 | 此人已离线
            if (nRet == 9 || nRet == 10)
            {
                return -3;
            }

            // 次数用完 点数不足 积分不足 此项目已经关闭 没可以非礼的朋友了
            if (nRet >= 14 && nRet <= 17 || (nRet >= 40 && nRet < 50 || nRet == 20))
            {
                return -4;
            }

            return -1;
        }

        /// <summary>
        /// 终止非礼
        /// </summary>
        /// <returns></returns>
        public bool EscapeWall(AccountSetting workingAccountSetting, out string errMsg)
        {
            // Returns true when the escape succeeds or an error page shows number 30. Returns
            // false when the settings say not to escape, an error page appears, or no answer
            // works. It tries the answer saved for this question first, then every answer from 1
            // to 10 except that one, and saves the answer that succeeds.
            errMsg = string.Empty;

            string urlStr = string.Format("http://www.kaixin001.com/!walls/!escape_dialog.php?verify={0}", verify);
            string content = httpHelper.GetHtml302(urlStr);
            if (string.IsNullOrEmpty(content))
            {
                errMsg = "获取问题失败！";
                return false;
            }

            // A dialog without the submit form is an error page. Number 30 counts as success and
            // any other number as failure.
            if (!content.Contains("!escape_submit.php"))
            {
                int nRet = parseErrorPage(content, out errMsg);
                if (nRet == 30)
                {
                    return true;
                }
                return false;
            }

            // These hidden fields identify the question and the friend who started the action; all
            // of them are posted back with each answer.
            int kid = ContentHelper.GetMidInteger(content, "name=\"kid\" value=\"", "\"");
            int qid = ContentHelper.GetMidInteger(content, "name=\"qid\" value=\"", "\"");
            int custom_question = ContentHelper.GetMidInteger(content, "name=\"custom_question\" value=\"", "\"");
            int fuid = ContentHelper.GetMidInteger(content, "name=\"fuid\" value=\"", "\"");
            int kuid = ContentHelper.GetMidInteger(content, "name=\"kuid\" value=\"", "\"");

            // The account-wide auto-escape flag is the default. A friend setting of Y or N
            // overrides it for that friend, and any other value keeps the default.
            bool isAutoEscape = workingAccountSetting.AccountAppSetting.AccountWallsSetting.IsAutoEscape;
            FriendSetting friendSetting = workingAccountSetting.GetFriendSetting(fuid.ToString());
            if (friendSetting != null)
            {
                if (friendSetting.FriendAppSetting.FriendWallsSetting.IsEscape == "Y")
                {
                    isAutoEscape = true;
                }
                else if (friendSetting.FriendAppSetting.FriendWallsSetting.IsEscape == "N")
                {
                    isAutoEscape = false;
                }
            }

            if (!isAutoEscape)
            {
                errMsg = "根据你的设置，不终止该好友的非礼！";
                return false;
            }

            // 终止享受非常礼遇成功！
            int answer = -1;
            // A stored answer is looked up only for a non-negative qid and a positive fuid. A
            // negative answer skips straight to guessing.
            if (qid >= 0 && fuid > 0)
            {
                answer = WallQAProvider.GetAnswer(fuid.ToString(), qid);
            }
            if (answer >= 0)
            {
                string nvc = string.Format("verify={0}&kid={1}&qid={2}&custom_question={3}&fuid={4}&kuid={5}&answer={6}",
                    verify, kid, qid, custom_question, fuid, kuid, answer);

                string html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/!escape_submit.php", nvc, true);
                if (!string.IsNullOrEmpty(html))
                {
                    if (html.Contains("终止享受非常礼遇成功！"))
                    {
                        errMsg = "终止享受非常礼遇成功！";
                        return true;
                    }
                    else
                    {
                        // errMsg is always empty at this point. So a reply that does not redirect
                        // back to the dialog ends the call through parseErrorPage, while a
                        // redirect back falls through to guessing.
                        if (string.IsNullOrEmpty(errMsg))
                        {
                            if (!html.Contains(@"document.location = ""/!walls/!escape_dialog.php"))
                            {
                                int nRet = parseErrorPage(html, out errMsg);
                                if (nRet == 30)
                                {
                                    return true;
                                }
                                return false;
                            }
                        }
                    }
                }
            }

            // Guesses run over answers 1 to 10 and skip the one already tried. A redirect back to
            // the dialog counts as a wrong answer and moves on to the next value.
            const int isTest = 10;
            for (int answerTest = 1; answerTest <= isTest; answerTest++)
            {
                if (answerTest == answer)
                    continue;
                string nvc = string.Format("verify={0}&kid={1}&qid={2}&custom_question={3}&fuid={4}&kuid={5}&answer={6}",
                     verify, kid, qid, custom_question, fuid, kuid, answerTest);

                string html = httpHelper.GetHtml302("http://www.kaixin001.com/!walls/!escape_submit.php", nvc, true);
                if (!string.IsNullOrEmpty(html))
                {
                    if (html.Contains("终止享受非常礼遇成功！"))
                    {
                        errMsg = "终止享受非常礼遇成功！";
                        // The working answer is stored for this friend and question, and the whole
                        // list is saved. The next escape from the same question then succeeds on
                        // its first post.
                        WallQAProvider.SetAnswer(fuid.ToString(), qid, answerTest);
                        WallQAProvider.SaveWallQAs(WallQAProvider.WallQAs);
                        return true;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(errMsg))
                        {
                            if (!html.Contains(@"document.location = ""/!walls/!escape_dialog.php"))
                            {
                                int nRet = parseErrorPage(html, out errMsg);
                                if (nRet == 30)
                                {
                                    return true;
                                }
                                return false;
                            }
                        }
                    }
                }
            }

            // Reached only when all ten guesses redirected back or returned empty replies.
            errMsg = "未知错误！";
            return false;
        }

        private int parseErrorPage(string content, out string errMsg)
        {
            // Finds the script line that reveals an error div and returns its number, with errMsg
            // set to "code n, text". For example, a page showing error9 returns 9. With no such
            // line it returns -1 and errMsg stays empty.
            int nRet = -1;
            errMsg = string.Empty;

            Match m = Regex.Match(content,
                @"\$\('error(?<errnum>[0-9]+)'\).style.display = 'block';",
                RegexOptions.Singleline);

            if (m.Success && int.TryParse(m.Groups["errnum"].Value, out nRet))
            {
                // The text is the content of the hidden div errorN up to the next error div. If
                // that cut is empty, the text runs up to the indented closing div, which covers
                // the last div on the page.
                errMsg = ContentHelper.GetMidString(content,
                    @"<div id=""error" + nRet + @""" style=""display:none;"">", @"<div id=""error");
                if (string.IsNullOrEmpty(errMsg))
                {
                    errMsg = ContentHelper.GetMidString(content,
                        @"<div id=""error" + nRet + @""" style=""display:none;"">", "\n        </div>");
                }
                
                if (!string.IsNullOrEmpty(errMsg))
                {
                    errMsg = ContentHelper.NoHtml(errMsg);
                }
                errMsg = string.Format("错误代码：{0}，{1}", nRet, errMsg);
            }

            return nRet;
        }

        #endregion
    }
}
