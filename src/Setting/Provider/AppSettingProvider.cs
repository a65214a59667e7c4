/*
 * Loads and saves the application's settings as one XML file in the program's base folder and
 * keeps the parsed SNSAppSetting in a static field. The AppSetting getter loads lazily on first
 * read: the file, or a built-in default document when no file exists, is turned section by section
 * into a GlobalSetting and a list of AccountSetting objects with their runtime settings, per-game
 * settings and friend lists. SaveAppSetting walks the same tree the other way and rewrites the
 * whole file, encrypting passwords on the way out. The four public Get methods reuse the private
 * per-game load and save helpers to convert one AccountAppSetting or FriendAppSetting section to
 * or from an XmlNode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SNSHelper.Setting.Entity;
using SNSHelper.Common;

namespace SNSHelper.Setting.Provider
{
    /// <summary>
    /// 应用程序配置文件处理类
    /// </summary>
    public class AppSettingProvider
    {
        /// <summary>
        /// Cache shared by every caller through AppSetting; it is null until a read loads the file
        /// or until the setter assigns a value.
        /// </summary>
        private static SNSAppSetting appSetting;
        /// <summary>
        /// 应用程序配置文件实体类
        /// </summary>
        public static SNSAppSetting AppSetting
        {
            // Loads only while the cache is null; a failed load leaves it null, so this returns null
            // and the next read tries the file again.
            get
            {
                if (appSetting == null)
                    LoadAppSetting();
                return appSetting;
            }
            // Replaces the cache without touching the file; the settings reach disk only when
            // SaveAppSetting is called.
            set
            {
                appSetting = value;
            }
        }

        /// <summary>
        /// 加载应用程序配置文件
        /// </summary>
        static void LoadAppSetting()
        {
            // The settings are cached only once the whole file has been read, so no early return
            // below leaves defaults in the cache that a save would then write over the file.
            SNSAppSetting loaded = new SNSAppSetting();
            GlobalSetting gs = new GlobalSetting();
            List<AccountSetting> accountSettings = new List<AccountSetting>();

            XmlDocument setXml = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file refers
            // to.
            setXml.XmlResolver = null;
            try
            {
                //如果不存在配置文件则在内存中生成一个Xml对象
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SNSAppSettingFileName)))
                {
                    // The only global value is NetworkDelay 3000 and AccountSettings is empty, so
                    // the load yields zero accounts; the file itself appears only once
                    // SaveAppSetting runs.
                    string strXml = @"<?xml version=""1.0"" encoding=""utf-8""?><Settings><GlobalSetting><NetworkDelay>3000</NetworkDelay></GlobalSetting><AccountSettings></AccountSettings></Settings>";
                    setXml.LoadXml(strXml);
                }
                else
                    setXml.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SNSAppSettingFileName));

            }
            catch (Exception ex)
            {
                // Parse and I/O failures are only logged, and the method returns with nothing
                // cached.
                ExceptionHelper.Record("加载配置文件失败：" + ex.Message);
                return;
            }
            XmlNode gsNode = setXml.DocumentElement.SelectSingleNode("GlobalSetting");
            if (gsNode == null)
            {
                ExceptionHelper.Record("加载配置文件失败：不存在GlobalSetting节点！");
                return;
            }
            // gs has to be filled before the accounts are read, because gs.IsEncryptPassword
            // decides below whether each stored password is decrypted.
            XmlHelper.ConvertToEntity<GlobalSetting>(gsNode, ref gs);
            loaded.GlobalSetting = gs;

            XmlNode asNode = setXml.DocumentElement.SelectSingleNode("AccountSettings");
            if (asNode == null)
            {
                ExceptionHelper.Record("加载配置文件失败：不存在AccountSettings节点！");
                return;
            }
            // Every child of AccountSettings is treated as one account, whatever its element name,
            // and accounts are kept in file order.
            foreach (XmlNode accountSettingNode in asNode.ChildNodes)
            {
                AccountSetting accountSetting = new AccountSetting();
                XmlHelper.ConvertToEntity<AccountSetting>(accountSettingNode, ref accountSetting);
                //如果进行了密码加密
                if (gs.IsEncryptPassword)
                    accountSetting.LoginPassword = EncryptHelper.Decrypt(accountSetting.LoginPassword);

                // AccountRuntimeSetting is optional; when the node is missing, the account keeps
                // whatever runtime setting its constructor gives it.
                XmlNode runtimeSettingNode = accountSettingNode.SelectSingleNode("AccountRuntimeSetting");
                if (runtimeSettingNode != null)
                {
                    //账号运行时设置
                    AccountRuntimeSetting accountRuntimeSetting = new AccountRuntimeSetting();
                    XmlHelper.ConvertToEntity<AccountRuntimeSetting>(runtimeSettingNode, ref accountRuntimeSetting);
                    accountSetting.AccountRuntimeSetting = accountRuntimeSetting;
                }
                //账号设置
                LoadAccountAppSetting(accountSettingNode, ref accountSetting);

                XmlNode friendSettingsNode = accountSettingNode.SelectSingleNode("FriendSettings");
                // FriendSettings is always replaced with a fresh list, so an account without a
                // FriendSettings node ends up with an empty list.
                accountSetting.FriendSettings = new List<FriendSetting>();
                if (friendSettingsNode != null)
                {
                    // Enumerating an XmlNode walks its child nodes, so each child becomes one
                    // FriendSetting, in file order.
                    foreach (XmlNode friendSettingNode in friendSettingsNode)
                    {
                        FriendSetting friendSetting = new FriendSetting();
                        XmlHelper.ConvertToEntity<FriendSetting>(friendSettingNode, ref friendSetting);
                        //好友设置
                        LoadFriendAppSetting(friendSettingNode, ref friendSetting);
                        accountSetting.FriendSettings.Add(friendSetting);
                    }
                }
                accountSettings.Add(accountSetting);
            }
            // The list is assigned only after every account has been parsed; nothing in the loop
            // is inside a try, so an exception there propagates out of the AppSetting getter.
            loaded.AccountSettings = accountSettings;
            appSetting = loaded;
        }

        /// <summary>
        /// Turns a standalone AccountAppSetting element back into an object. The node's markup is
        /// wrapped in an AccountSetting root because LoadAccountAppSetting looks for an
        /// AccountAppSetting child, so the node passed in must itself be named AccountAppSetting.
        /// Otherwise nothing matches and the result is the AccountAppSetting of a fresh
        /// AccountSetting with no section replaced; sections missing from the node likewise keep
        /// those defaults.
        /// </summary>
        public static AccountAppSetting GetAccountAppSettingFromXmlNode(XmlNode accountAppSettingNode)
        {
            //账号设置
            AccountSetting accountSetting = new AccountSetting();
            //伪装accountSettingNode
            XmlDocument doc = new XmlDocument();
            // Reparsing OuterXml into a new document works on a copy, so the caller's node and its
            // document are not changed.
            doc.LoadXml(XmlHelper.DefaultXmlPI + "<AccountSetting>" + accountAppSettingNode.OuterXml + "</AccountSetting>");
            LoadAccountAppSetting(doc.DocumentElement, ref accountSetting);
            return accountSetting.AccountAppSetting;
        }
        /// <summary>
        /// Friend counterpart of GetAccountAppSettingFromXmlNode: the node must be a
        /// FriendAppSetting element, which is wrapped in a FriendSetting root so that
        /// LoadFriendAppSetting can find it.
        /// </summary>
        public static FriendAppSetting GetFriendAppSettingFromXmlNode(XmlNode friendAppSettingNode)
        {
            //账号设置
            FriendSetting friendSetting = new FriendSetting();
            //伪装friendSettingNode
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlHelper.DefaultXmlPI + "<FriendSetting>" + friendAppSettingNode.OuterXml + "</FriendSetting>");
            LoadFriendAppSetting(doc.DocumentElement, ref friendSetting);
            return friendSetting.FriendAppSetting;
        }

        /// <summary>
        /// Builds the AccountAppSetting element for one account with all seven per-game sections.
        /// The element is owned by a new document but never attached to it, so a caller adding it
        /// to another XmlDocument has to import it first.
        /// </summary>
        public static XmlNode GetAccountAppSettingXmlNodeFromAccountSetting(AccountSetting accountSetting)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlHelper.DefaultXmlPI + "<AccountSetting></AccountSetting>");
            XmlNode accountAppSettingNode = doc.CreateElement("AccountAppSetting");
            SaveAccountAppSettingNode(doc, accountSetting, ref accountAppSettingNode);
            return accountAppSettingNode;
        }
        /// <summary>
        /// Like the account version, but produces a FriendAppSetting element with six sections,
        /// again owned by its own document and not attached to it.
        /// </summary>
        public static XmlNode GetFriendAppSettingXmlNodeFromFriendSetting(FriendSetting friendSetting)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlHelper.DefaultXmlPI + "<FriendSetting></FriendSetting>");
            XmlNode friendAppSettingNode = doc.CreateElement("FriendAppSetting");
            SaveFriendAppSettingNode(doc, friendSetting, ref friendAppSettingNode);
            return friendAppSettingNode;
        }

        /// <summary>
        /// Reads the optional AccountAppSetting child of an account node. Each per-game section
        /// found by name replaces the matching property on accountSetting.AccountAppSetting, and
        /// absent sections leave that property as it was, so element order in the file does not
        /// matter. It writes through accountSetting.AccountAppSetting, which must already be
        /// non-null; the ref parameter is never reassigned.
        /// </summary>
        static void LoadAccountAppSetting(XmlNode accountSettingNode, ref AccountSetting accountSetting)
        {
            XmlNode asNode = accountSettingNode.SelectSingleNode("AccountAppSetting");
            if (asNode != null)
            {
                XmlNode aCgarden = asNode.SelectSingleNode("AccountGardenSetting");
                if (aCgarden != null)
                {
                    AccountGardenSetting accountGardenSetting = new AccountGardenSetting();
                    XmlHelper.ConvertToEntity<AccountGardenSetting>(aCgarden, ref accountGardenSetting);
                    accountSetting.AccountAppSetting.AccountGardenSetting = accountGardenSetting;
                }
                XmlNode aChouse = asNode.SelectSingleNode("AccountHouseSetting");
                if (aChouse != null)
                {
                    AccountHouseSetting accountHouseSetting = new AccountHouseSetting();
                    XmlHelper.ConvertToEntity<AccountHouseSetting>(aChouse, ref accountHouseSetting);
                    accountSetting.AccountAppSetting.AccountHouseSetting = accountHouseSetting;
                }
                XmlNode aCslave = asNode.SelectSingleNode("AccountSlaveSetting");
                if (aCslave != null)
                {
                    AccountSlaveSetting accountSlaveSetting = new AccountSlaveSetting();
                    XmlHelper.ConvertToEntity<AccountSlaveSetting>(aCslave, ref accountSlaveSetting);
                    accountSetting.AccountAppSetting.AccountSlaveSetting = accountSlaveSetting;
                }
                XmlNode aCparking = asNode.SelectSingleNode("AccountParkingSetting");
                if (aCparking != null)
                {
                    AccountParkingSetting accountParkingSetting = new AccountParkingSetting();
                    XmlHelper.ConvertToEntity<AccountParkingSetting>(aCparking, ref accountParkingSetting);
                    accountSetting.AccountAppSetting.AccountParkingSetting = accountParkingSetting;
                }
                XmlNode aCbitter = asNode.SelectSingleNode("AccountBitterSetting");
                if (aCbitter != null)
                {
                    AccountBitterSetting accountBitterSetting = new AccountBitterSetting();
                    XmlHelper.ConvertToEntity<AccountBitterSetting>(aCbitter, ref accountBitterSetting);
                    accountSetting.AccountAppSetting.AccountBitterSetting = accountBitterSetting;
                }
                XmlNode aCtrueman = asNode.SelectSingleNode("AccountTrueManSetting");
                if (aCtrueman != null)
                {
                    AccountTrueManSetting accountTrueManSetting = new AccountTrueManSetting();
                    XmlHelper.ConvertToEntity<AccountTrueManSetting>(aCtrueman, ref accountTrueManSetting);
                    accountSetting.AccountAppSetting.AccountTrueManSetting = accountTrueManSetting;
                }
                XmlNode aCWalls = asNode.SelectSingleNode("AccountWallsSetting");
                if (aCWalls != null)
                {
                    AccountWallsSetting accountWallsSetting = new AccountWallsSetting();
                    XmlHelper.ConvertToEntity<AccountWallsSetting>(aCWalls, ref accountWallsSetting);
                    accountSetting.AccountAppSetting.AccountWallsSetting = accountWallsSetting;
                }
            }
        }
        /// <summary>
        /// Friend-side mirror of LoadAccountAppSetting covering six sections, with no TrueMan
        /// section; friendSetting.FriendAppSetting must already be non-null.
        /// </summary>
        static void LoadFriendAppSetting(XmlNode friendSettingNode, ref FriendSetting friendSetting)
        {
            XmlNode fsNode = friendSettingNode.SelectSingleNode("FriendAppSetting");
            if (fsNode != null)
            {
                XmlNode aFgarden = fsNode.SelectSingleNode("FriendGardenSetting");
                if (aFgarden != null)
                {
                    FriendGardenSetting friendGardenSetting = new FriendGardenSetting();
                    XmlHelper.ConvertToEntity<FriendGardenSetting>(aFgarden, ref friendGardenSetting);
                    friendSetting.FriendAppSetting.FriendGardenSetting = friendGardenSetting;
                }
                XmlNode aFhouse = fsNode.SelectSingleNode("FriendHouseSetting");
                if (aFhouse != null)
                {
                    FriendHouseSetting friendHouseSetting = new FriendHouseSetting();
                    XmlHelper.ConvertToEntity<FriendHouseSetting>(aFhouse, ref friendHouseSetting);
                    friendSetting.FriendAppSetting.FriendHouseSetting = friendHouseSetting;
                }
                XmlNode aFslave = fsNode.SelectSingleNode("FriendSlaveSetting");
                if (aFslave != null)
                {
                    FriendSlaveSetting friendSlaveSetting = new FriendSlaveSetting();
                    XmlHelper.ConvertToEntity<FriendSlaveSetting>(aFslave, ref friendSlaveSetting);
                    friendSetting.FriendAppSetting.FriendSlaveSetting = friendSlaveSetting;
                }
                XmlNode aFparking = fsNode.SelectSingleNode("FriendParkingSetting");
                if (aFparking != null)
                {
                    FriendParkingSetting friendParkingSetting = new FriendParkingSetting();
                    XmlHelper.ConvertToEntity<FriendParkingSetting>(aFparking, ref friendParkingSetting);
                    friendSetting.FriendAppSetting.FriendParkingSetting = friendParkingSetting;
                }
                XmlNode aFbitter = fsNode.SelectSingleNode("FriendBitterSetting");
                if (aFbitter != null)
                {
                    FriendBitterSetting friendBitterSetting = new FriendBitterSetting();
                    XmlHelper.ConvertToEntity<FriendBitterSetting>(aFbitter, ref friendBitterSetting);
                    friendSetting.FriendAppSetting.FriendBitterSetting = friendBitterSetting;
                }
                XmlNode aFWalls = fsNode.SelectSingleNode("FriendWallsSetting");
                if (aFWalls != null)
                {
                    FriendWallsSetting friendWallsSetting = new FriendWallsSetting();
                    XmlHelper.ConvertToEntity<FriendWallsSetting>(aFWalls, ref friendWallsSetting);
                    friendSetting.FriendAppSetting.FriendWallsSetting = friendWallsSetting;
                }
            }
        }

        /// <summary>
        /// 保存应用程序配置
        /// </summary>
        /// <param name="appSetting">应用程序配置实体对象</param>
        public static bool SaveAppSetting(SNSAppSetting appSetting)
        {
            // Rebuilds the whole document from the object tree and overwrites the file. Any
            // exception is logged and reported as false, including the one raised when a section
            // node that the lines below expect is missing.
            try
            {
                //进行密码加密
                appSetting.GlobalSetting.IsEncryptPassword = true;

                XmlDocument setXml = new XmlDocument();
                // The document starts from an empty Settings root, not from the existing file, so
                // anything in the file that the object tree does not hold is dropped on save.
                setXml.LoadXml(XmlHelper.DefaultXmlPI + "<Settings></Settings>");
                //保存全局项
                XmlNode gsNode = setXml.CreateElement("GlobalSetting");
                // The GlobalSetting written here carries the IsEncryptPassword flag that was just
                // set to true, so LoadAppSetting will decrypt every password it reads back.
                XmlHelper.ConvertToXmlNode<GlobalSetting>(appSetting.GlobalSetting, ref gsNode);
                setXml.DocumentElement.AppendChild(gsNode);

                //保存账号列表
                XmlNode asesNode = setXml.CreateElement("AccountSettings");
                // Each password is encrypted in place on the caller's object before the account is
                // converted, so the AccountSetting node holds the encrypted form. It is decrypted
                // again at the end of the iteration so the object keeps its plain password.
                foreach (AccountSetting accountSetting in appSetting.AccountSettings)
                {
                    //开始进行密码加密
                    accountSetting.LoginPassword = EncryptHelper.Encrypt(accountSetting.LoginPassword);

                    //账号列表项
                    XmlNode aseNode = setXml.CreateElement("AccountSetting");
                    //复制除去子元素的子元素
                    XmlHelper.ConvertToXmlNode<AccountSetting>(accountSetting, ref aseNode);

                    //账号设置项
                    XmlNode arNode = aseNode.SelectSingleNode("AccountRuntimeSetting");
                    // The runtime, app-setting and friend-list children made by the account
                    // conversion are emptied and refilled by their own converters. Each lookup
                    // result is used without a null check, so ConvertToXmlNode must have created
                    // all three children.
                    arNode.InnerXml = string.Empty;
                    XmlHelper.ConvertToXmlNode<AccountRuntimeSetting>(accountSetting.AccountRuntimeSetting, ref arNode);

                    XmlNode anNode = aseNode.SelectSingleNode("AccountAppSetting");
                    anNode.InnerXml = string.Empty;
                    // setXml is passed so that the section elements are created by the document
                    // that owns anNode, which AppendChild requires.
                    SaveAccountAppSettingNode(setXml, accountSetting, ref anNode);

                    XmlNode fsListNode = aseNode.SelectSingleNode("FriendSettings");
                    // Friend entries are rebuilt from accountSetting.FriendSettings, one
                    // FriendSetting element each, in list order.
                    fsListNode.InnerXml = string.Empty;
                    foreach (FriendSetting friendSetting in accountSetting.FriendSettings)
                    {
                        XmlNode fsNode = setXml.CreateElement("FriendSetting");
                        XmlHelper.ConvertToXmlNode<FriendSetting>(friendSetting, ref fsNode);
                        // Friend runtime settings are left out of the saved file, and
                        // LoadAppSetting never reads them back either.
                        fsNode.RemoveChild(fsNode.SelectSingleNode("FriendRuntimeSetting"));
                        //好友设置
                        XmlNode f_anNode = fsNode.SelectSingleNode("FriendAppSetting");
                        f_anNode.InnerXml = string.Empty;
                        SaveFriendAppSettingNode(setXml, friendSetting, ref f_anNode);
                        
                        fsListNode.AppendChild(fsNode);
                    }

                    // fsListNode is already a child of aseNode, so appending it again moves it to
                    // the end, after the runtime and app-setting sections.
                    aseNode.AppendChild(fsListNode);

                    asesNode.AppendChild(aseNode);

                    //停止密码加密
                    accountSetting.LoginPassword = EncryptHelper.Decrypt(accountSetting.LoginPassword);
                }
                setXml.DocumentElement.AppendChild(asesNode);

                // The file is written only after the whole document has been built, so an
                // exception at any earlier step leaves the existing file as it was.
                setXml.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SNSAppSettingFileName));
                return true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Record("保存配置文件失败！" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Creates one element per game from accountSetting.AccountAppSetting and appends them to
        /// accountAppSettingNode; doc must be the document that owns that node. Nothing is cleared
        /// first, which is why both callers pass an empty node, and calling it twice on the same
        /// node would duplicate the sections.
        /// </summary>
        static void SaveAccountAppSettingNode(XmlDocument doc, AccountSetting accountSetting, ref XmlNode accountAppSettingNode)
        {
            XmlNode aCparking = doc.CreateElement("AccountParkingSetting");
            XmlHelper.ConvertToXmlNode<AccountParkingSetting>(accountSetting.AccountAppSetting.AccountParkingSetting, ref aCparking);
            XmlNode aCslave = doc.CreateElement("AccountSlaveSetting");
            XmlHelper.ConvertToXmlNode<AccountSlaveSetting>(accountSetting.AccountAppSetting.AccountSlaveSetting, ref aCslave);
            //开心小屋
            XmlNode aChouse = doc.CreateElement("AccountHouseSetting");
            XmlHelper.ConvertToXmlNode<AccountHouseSetting>(accountSetting.AccountAppSetting.AccountHouseSetting, ref aChouse);
            //开心花园
            XmlNode aCgarden = doc.CreateElement("AccountGardenSetting");
            XmlHelper.ConvertToXmlNode<AccountGardenSetting>(accountSetting.AccountAppSetting.AccountGardenSetting, ref aCgarden);
            // 风云岛
            XmlNode aCbitter = doc.CreateElement("AccountBitterSetting");
            XmlHelper.ConvertToXmlNode<AccountBitterSetting>(accountSetting.AccountAppSetting.AccountBitterSetting, ref aCbitter);
            // 真心郡
            XmlNode aCtrueman = doc.CreateElement("AccountTrueManSetting");
            XmlHelper.ConvertToXmlNode<AccountTrueManSetting>(accountSetting.AccountAppSetting.AccountTrueManSetting, ref aCtrueman);
            // 开心墙
            XmlNode aCWalls = doc.CreateElement("AccountWallsSetting");
            XmlHelper.ConvertToXmlNode<AccountWallsSetting>(accountSetting.AccountAppSetting.AccountWallsSetting, ref aCWalls);
                        
            // All sections are built before any is attached. The append order fixes the element
            // order in the file (parking, slave, house, garden, bitter, true-man, walls), though
            // loading finds the sections by name.
            accountAppSettingNode.AppendChild(aCparking);
            accountAppSettingNode.AppendChild(aCslave);
            accountAppSettingNode.AppendChild(aChouse);
            accountAppSettingNode.AppendChild(aCgarden);
            accountAppSettingNode.AppendChild(aCbitter);
            accountAppSettingNode.AppendChild(aCtrueman);
            accountAppSettingNode.AppendChild(aCWalls);
        }
        /// <summary>
        /// Friend version of SaveAccountAppSettingNode: it appends six sections in the order
        /// parking, slave, house, garden, bitter, walls, with no true-man section, and doc must own
        /// friendAppSettingNode.
        /// </summary>
        static void SaveFriendAppSettingNode(XmlDocument doc, FriendSetting friendSetting, ref XmlNode friendAppSettingNode)
        {
            XmlNode aFparking = doc.CreateElement("FriendParkingSetting");
            XmlHelper.ConvertToXmlNode<FriendParkingSetting>(friendSetting.FriendAppSetting.FriendParkingSetting, ref aFparking);
            XmlNode aFslave = doc.CreateElement("FriendSlaveSetting");
            XmlHelper.ConvertToXmlNode<FriendSlaveSetting>(friendSetting.FriendAppSetting.FriendSlaveSetting, ref aFslave);
            //开心小屋
            XmlNode aFhouse = doc.CreateElement("FriendHouseSetting");
            XmlHelper.ConvertToXmlNode<FriendHouseSetting>(friendSetting.FriendAppSetting.FriendHouseSetting, ref aFhouse);
            //开心花园
            XmlNode aFgarden = doc.CreateElement("FriendGardenSetting");
            XmlHelper.ConvertToXmlNode<FriendGardenSetting>(friendSetting.FriendAppSetting.FriendGardenSetting, ref aFgarden);
            XmlNode aFbitter = doc.CreateElement("FriendBitterSetting");
            XmlHelper.ConvertToXmlNode<FriendBitterSetting>(friendSetting.FriendAppSetting.FriendBitterSetting, ref aFbitter);
            XmlNode aFWalls = doc.CreateElement("FriendWallsSetting");
            XmlHelper.ConvertToXmlNode<FriendWallsSetting>(friendSetting.FriendAppSetting.FriendWallsSetting, ref aFWalls);

            friendAppSettingNode.AppendChild(aFparking);
            friendAppSettingNode.AppendChild(aFslave);
            friendAppSettingNode.AppendChild(aFhouse);
            friendAppSettingNode.AppendChild(aFgarden);
            friendAppSettingNode.AppendChild(aFbitter);
            friendAppSettingNode.AppendChild(aFWalls);

        }

        /// <summary>
        /// 应用程序配置文件名
        /// </summary>
        public readonly static string SNSAppSettingFileName = "SNSAppSetting.xml";
    }
}
