/*
 * Drives the virtual-friend feature of the game for one account. A helper is built either from
 * login credentials or from an existing Utility, and its HttpHelper gets that Utility's cookies.
 * GetTrueManDetail must run first: it loads the feature page, logs in or installs the component
 * when needed, and stores the verify token that DoAction and AddTrueMan put into every request. It
 * also parses the page's embedded JSON into a TrueManInfo and adds any unseen action ids to
 * TrueManActionProvider, saving that shared list once if it changed. DoAction then sends care
 * actions and turns each JSON reply into a TrueManActionResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Json;
using SNSHelper.Setting.Provider;
using SNSHelper.Setting.Entity;
using SNSHelper.Common;
using SNSHelper.Kaixin001.Entity.TrueMan;
using System.Text.RegularExpressions;
namespace SNSHelper.Kaixin001
{
    /// <summary>
    /// 开心网虚拟朋友Helper
    /// </summary>
    public class TrueManHelper : AppHelperBase
    {
        #region Class Member
        /// <summary>
        /// Set only by GetTrueManDetail and null until then; DoAction and AddTrueMan format
        /// whatever it holds into their requests.
        /// </summary>
        string verify;
        /// <summary>
        /// verify码
        /// </summary>
        public string Verify
        {
            get
            {
                return verify;
            }
        }

        /// <summary>
        /// Replaced by a new object on each parse in GetTrueManDetail, but kept as it was when that
        /// parse fails before the object is created.
        /// </summary>
        TrueManInfo trueManInfo;
        /// <summary>
        /// 状态信息
        /// </summary>
        public TrueManInfo TrueManInfo
        {
            get
            {
                return trueManInfo;
            }
            set
            {
                trueManInfo = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// sample construct,AccountSetting is in Utitly.
        /// </summary>
        /// <param name="utility"></param>
        public TrueManHelper(Utility utility)
        {
            // A delay of -1 makes InitClass use the Utility's own NetworkDelay.
            InitClass(utility, -1);
        }

        /// <summary>
        /// sample construct with network delay,AccountSetting is in Utility.
        /// </summary>
        /// <param name="utility"></param>
        /// <param name="delay"></param>
        public TrueManHelper(Utility utility, int delay)
        {
            InitClass(utility, delay);
        }

        /// <summary>
        /// construct with login email and login password.
        /// </summary>
        /// <param name="loginEmail"></param>
        /// <param name="loginPassword"></param>
        public TrueManHelper(string loginEmail, string loginPassword)
        {
            InitClass(loginEmail, loginPassword, -1);
        }

        /// <summary>
        /// construct with login email and login password and network delay
        /// </summary>
        /// <param name="loginEmail"></param>
        /// <param name="loginPassword"></param>
        /// <param name="delay"></param>
        public TrueManHelper(string loginEmail, string loginPassword, int delay)
        {
            InitClass(loginEmail, loginPassword, delay);
        }
        #endregion

        /// <summary>
        /// A negative delay means the new Utility's NetworkDelay, which GetUtility has taken from
        /// the global settings, so the proxy and retry settings come from there too.
        /// </summary>
        private void InitClass(string loginEmail, string loginPassword, int delay)
        {
            AppID = "1068";

            _utility = GlobalAppHelper.GetUtility(loginEmail, loginPassword);
            if (delay < 0)
            {
                delay = _utility.NetworkDelay;
            }

            httpHelper = GlobalAppHelper.GetHttpHelper(_utility, delay);
        }

        /// <summary>
        /// The caller's Utility is kept as _utility and its Cookies are handed to the new
        /// HttpHelper, so requests run with whatever login that Utility already holds.
        /// </summary>
        private void InitClass(Utility utility, int delay)
        {
            AppID = "1068";

            _utility = utility;
            if (delay < 0)
            {
                delay = _utility.NetworkDelay;
            }

            httpHelper = GlobalAppHelper.GetHttpHelper(utility, delay);
        }

        /// <summary>
        /// 获取虚拟朋友信息
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool GetTrueManDetail(out string errMsg)
        {
            // Read-only call: it never installs the component or adds a friend, so a missing
            // component returns true with errMsg set, and a missing friend throws.
            return GetTrueManDetail(false, false, "", "", out errMsg);
        }

        /// <summary>
        /// 获取虚拟朋友信息（可设置未结交朋友时是否自动结交）
        /// </summary>
        /// <param name="autoInstall"></param>
        /// <param name="autoAddTrueman">未结交朋友时是否自动结交</param>
        /// <param name="roleid"></param>
        /// <param name="rename"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool GetTrueManDetail(bool autoInstall, bool autoAddTrueman, string roleid, string rename, out string errMsg)
        {
            errMsg = string.Empty;

            string content = httpHelper.GetHtml(AppUrl + AppID);
            // A login page title in the reply means the session is not signed in; Login is tried
            // once and the page is fetched again.
            if (content.Contains("<title>登录 - 开心网</title>"))
            {
                if (!Login())
                {
                    errMsg = "登录失败！";
                    return false;
                }
                content = httpHelper.GetHtml(AppUrl + AppID);
            }
            // With autoInstall off this returns true with only errMsg set, and trueManInfo is left
            // as it was, so callers must check errMsg as well as the result.
            if (content.IndexOf("<title>添加组件 - 开心网</title>") != -1)
            {
                if (!autoInstall)
                {
                    errMsg = "未安装组件";
                    return true;
                }
                // Posts the install form; its reply becomes the content that is checked next.
                string vs = string.Format("aid={0}&isinstall=1", AppID);
                content = httpHelper.GetHtml(AppInstallUrl, vs, true);
            }

            // Any page without the feature name ends here with an exception rather than a false
            // result, including an install reply that is not the feature page.
            if (!content.Contains("虚拟朋友"))
            {
                throw new Exception("读取虚拟朋友信息出错");
            }

            //获取verify
            string roleHtml = httpHelper.GetHtml("http://www.kaixin001.com/!trueman/role.php");
            verify = ContentHelper.GetVerifyCode(roleHtml);
            if (string.IsNullOrEmpty(verify))
            {
                throw new Exception("获取verify错误！");
            }


            // This placeholder image marks an account with no virtual friend yet; after AddTrueMan
            // the page is fetched again so ajData describes the new friend. The result of
            // AddTrueMan is not checked.
            if (content.Contains("<img src=\"http://img.kaixin001.com.cn/i3/trueman/no_friend.jpg\""))
            {
                if (!autoAddTrueman)//未结交朋友，并且不自动结交
                {
                    throw new Exception("未结交朋友！");
                }
                AddTrueMan(roleid, rename);
                content = httpHelper.GetHtml(AppUrl + AppID);
            }

            // ajData is a JSON string literal in the page script, cut out between its opening
            // quote and the quote, semicolon and newline that close it.
            string ajData = ContentHelper.GetMidString(content, "ajData = \"", "\";\n");
            if (string.IsNullOrEmpty(ajData))
            {
                throw new Exception("读取虚拟朋友信息出错");
            }

            // Turns the script literal back into JSON text: for example, {\"a\":1} becomes
            // {"a":1}. Escaped quotes are replaced before doubled backslashes.
            ajData = ajData.Replace("\\\"", "\"").Replace("\\\\", "\\");
            // A missing key, a wrong type or a parse error anywhere in this block ends the method
            // with false and errMsg set.
            try
            {
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse(ajData);

                JsonObjectCollection col = (JsonObjectCollection)obj;
                JsonObjectCollection hot = (JsonObjectCollection)col["hot"];
                JsonObjectCollection menu = (JsonObjectCollection)col["menu"];
                JsonObjectCollection status = (JsonObjectCollection)col["status"];
                // care is the menu's care array and inter its interaction array; both hold plain
                // integer action ids.
                JsonArrayCollection care = (JsonArrayCollection)menu["care"];
                JsonArrayCollection inter = (JsonArrayCollection)menu["inter"];
                // menuaction maps each interaction id, given as a property name, to its display
                // name.
                JsonObjectCollection menuA = (JsonObjectCollection)col["menuaction"];
                JsonObjectCollection menuaction = (JsonObjectCollection)menuA["inter"];
                trueManInfo = new TrueManInfo();
                trueManInfo.roleId = JsonHelper.GetJsonIntegerValue(hot, "roleid");
                trueManInfo.health = JsonHelper.GetJsonIntegerValue(status, "health");
                trueManInfo.happyness = JsonHelper.GetJsonIntegerValue(status, "happyness");
                trueManInfo.intimacy = JsonHelper.GetJsonIntegerValue(status, "intimacy");
                // roleName is filled only for a positive id that TrueManObjects.Roles knows;
                // otherwise it keeps its default.
                if (trueManInfo.roleId > 0 && TrueManObjects.Roles.ContainsKey(trueManInfo.roleId))
                {
                    trueManInfo.roleName = TrueManObjects.Roles[trueManInfo.roleId];
                }

                trueManInfo.cares = new List<int>();
                foreach (JsonObject jType in care)
                {
                    trueManInfo.cares.Add(JsonHelper.GetIntegerValue(jType));
                }

                trueManInfo.inters = new List<int>();
                foreach (JsonObject jInter in inter)
                {
                    trueManInfo.inters.Add(JsonHelper.GetIntegerValue(jInter));
                }

                // isAdd records whether the shared action list changed, so that list is saved once
                // at the end rather than once per action.
                bool isAdd = false;
                foreach (JsonObject jAction in menuaction)
                {
                    try
                    {
                        // A property name that is not an integer, or a value that is not a string,
                        // throws here, and the continue skips that entry.
                        int actionId = int.Parse(jAction.Name);
                        string actionName = (string)jAction.GetValue();
                        TrueManAction action = TrueManActionProvider.GetTrueManActionByID(actionId);
                        if (action == null)
                        {
                            action = new TrueManAction();
                            action.ActionId = actionId;
                            action.ActionName = actionName;
                            TrueManActionProvider.TrueManActions.Add(action);
                            action.IsCare = false;
                            isAdd = true;
                        }
                        else
                        {
                            // A renamed action counts as an interaction again: IsCare is reset to
                            // false and the list is marked for saving.
                            if (action.ActionName != actionName)
                            {
                                action.ActionName = actionName;
                                action.IsCare = false;
                                isAdd = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }

                // Care ids carry no names in the JSON, so an unknown id is added with IsCare true
                // and no ActionName. An id that is already stored is left unchanged, even one
                // stored as an interaction.
                foreach (int actionId in trueManInfo.cares)
                {
                    TrueManAction action = TrueManActionProvider.GetTrueManActionByID(actionId);
                    if (action == null)
                    {
                        action = new TrueManAction();
                        action.ActionId = actionId;
                        action.IsCare = true;
                        TrueManActionProvider.TrueManActions.Add(action);
                        isAdd = true;
                    }
                }
                if (isAdd)
                {
                    TrueManActionProvider.SaveTrueManActions(TrueManActionProvider.TrueManActions);
                }

                //昵称
                trueManInfo.truemanName = ContentHelper.GetMidString(content
                    , "<span><strong style=\"color:#996633;font-size:16px;\">", "<");
                
                //天数
                string dayBuff = ContentHelper.GetMidString(content, "<span class=\"c9\">已认识", "天</span>");
                // The day count is shown as one image per digit, and the digits are joined in page
                // order; for example, images num/1.gif and num/2.gif give 12.
                string numPattern = @"trueman/num/(?<num>[0-9]+).gif";
                MatchCollection matches = Regex.Matches(dayBuff, numPattern);
                if (matches != null && matches.Count > 0)
                {
                    string number = string.Empty;
                    foreach (Match m in matches)
                    {
                        if (m.Success)
                        {
                            number += m.Groups["num"].Value;
                        }
                    }
                    
                    // If the joined digits cannot be parsed, for example because they are too long
                    // for an int, addDayCount keeps its default.
                    try
                    {
                        trueManInfo.addDayCount = int.Parse(number);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
                errMsg = "读取虚拟朋友信息出错";
                return false;
            }

            return trueManInfo != null;
        }

        /// <summary>
        /// 执行相关操作
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="action"></param>
        public TrueManActionResult DoAction(string uid, string action)
        {
            string url;
            // feed and drink first need a request with type 1 or 2. If that result is not 1, it is
            // returned and the status request is skipped.
            if (action == "feed" || action == "drink")
            {
                url = string.Format("http://www.kaixin001.com/trueman/aj_if.php?verify={0}&uid={1}&type={2}&r={3}",
                                                verify, uid, action == "feed" ? "1" : "2", RandomValue);
                string content = httpHelper.GetHtml302(url);

                TrueManActionResult r = GetActionResult(content);
                if (r.result != 1)
                {
                    return r;
                }
            }

            // Every action ends with this status request, and its parsed reply is returned; for
            // feed and drink this happens only after a first result of 1.
            url = string.Format("http://www.kaixin001.com/trueman/aj_status.php?verify={0}&uid={1}&action={2}&r={3}",
                                                verify, uid, action, RandomValue);
            string content2 = httpHelper.GetHtml302(url);

            return GetActionResult(content2);
        }

        /// <summary>
        /// Parse errors are swallowed, so content that cannot be parsed yields a
        /// TrueManActionResult with default fields. The health and happiness gains are read only
        /// from a status object in the reply.
        /// </summary>
        private TrueManActionResult GetActionResult(string content)
        {
            TrueManActionResult result = new TrueManActionResult();
            try
            {
                JsonTextParser parser = new JsonTextParser();
                JsonObject obj = parser.Parse(content);

                if (obj != null)
                {
                    JsonObjectCollection col = (JsonObjectCollection)obj;

                    result.result = JsonHelper.GetJsonIntegerValue(col, "result");

                    if (col["status"] != null)
                    {
                        JsonObjectCollection status = (JsonObjectCollection)col["status"];
                        result.healthAdd = JsonHelper.GetJsonIntegerValue(status, "health");
                        result.happynessAdd = JsonHelper.GetJsonIntegerValue(status, "happyness");
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// 结交朋友
        /// </summary>
        /// <param name="roleid"></param>
        /// <param name="rename"></param>
        /// <returns></returns>
        public bool AddTrueMan(string roleid, string rename)
        {
            // Two posts go to the same dialog endpoint: action 1 adds the chosen role, then action
            // 4 sets the name, but only when rename is not empty. The replies are not read, so
            // this always returns true.
            string para = string.Format("verify={0}&action=1&do=add&roleid={1}", verify, roleid);
            httpHelper.GetHtml302("http://www.kaixin001.com/trueman/add_dlg.php", para, true);
            if (!string.IsNullOrEmpty(rename))
            {
                para = string.Format("tname={0}&verify={1}&action=4&do=name&roleid={2}&rsubmit=", HttpHelper.EncodePostData(rename), verify, roleid);
                httpHelper.GetHtml302("http://www.kaixin001.com/trueman/add_dlg.php", para, true);
            }

            return true;
        }
    }
}
