/*
 * Keeps the virtual-pet action definitions in a static list. The list is loaded lazily from an XML
 * file in the application directory, or from a built-in default set when the file is absent. Reads
 * go through the TrueManActions property, so the first lookup triggers the load.
 * SaveTrueManActions writes a given list back to the same file.
 */
using System;
using System.Collections.Generic;
using SNSHelper.Common;
using System.IO;
using System.Xml;
using SNSHelper.Setting.Entity;

namespace SNSHelper.Setting.Provider
{
    /// <summary>
    /// 多重动作管理辅助类
    /// </summary>
    public class TrueManActionProvider
    {
        /// <summary>
        /// A relative name that is always combined with the application base directory, not the
        /// working directory.
        /// </summary>
        public static readonly string TrueManActionFileName = "TrueManAction.xml";

        /// <summary>
        /// 存储所有动作
        /// </summary>
        private static List<TrueManAction> trueManActions = null;

        /// <summary>
        /// 所有动作
        /// </summary>
        public static List<TrueManAction> TrueManActions
        {
            get
            {
                // The load runs only while the field is null, so setting the property to null
                // makes the next read reload from disk.
                if (trueManActions == null)
                {
                    LoadTrueManActions();
                }
                return TrueManActionProvider.trueManActions;
            }
            set { TrueManActionProvider.trueManActions = value; }
        }

        /// <summary>
        /// 根据动作ID获取动作
        /// </summary>
        /// <param name="actionID"></param>
        /// <returns></returns>
        public static TrueManAction GetTrueManActionByID(int actionID)
        {
            // Returns the first action with that id, or the type's default when none matches.
            return TrueManActionProvider.TrueManActions.Find(delegate(TrueManAction tma)
            {
                return tma.ActionId == actionID;
            });
        }

        /// <summary>
        /// 加载所有动作
        /// </summary>
        private static void LoadTrueManActions()
        {
            // The list is created before reading, so a failed load leaves an empty, non-null list
            // that is never retried.
            trueManActions = new List<TrueManAction>();

            XmlDocument doc = new XmlDocument();
            try
            {
                // A missing file is not created here. The defaults are parsed from a string and
                // reach disk only if SaveTrueManActions is called.
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TrueManActionFileName)))
                {
                    // Several default entries share an ActionName under different ActionIds;
                    // lookups match on the id only.
                    string str = @"<?xml version=""1.0"" encoding=""utf-8""?><TrueManActions>";

                    // 红孩子
                    str += "<TrueManAction><ActionId>1</ActionId><IsCare>1</IsCare><ActionName>feed</ActionName>";
                    str += "<ActionDescription>吃饭</ActionDescription><ActionType>好</ActionType></TrueManAction>";
                    str += "<TrueManAction><ActionId>2</ActionId><IsCare>1</IsCare><ActionName>drink</ActionName>";
                    str += "<ActionDescription>喝水</ActionDescription><ActionType>好</ActionType></TrueManAction>";

                    // 巧克力宝宝
                    str += "<TrueManAction><ActionId>7</ActionId><IsCare>1</IsCare><ActionName>feed</ActionName>";
                    str += "<ActionDescription>吃饭</ActionDescription><ActionType>好</ActionType></TrueManAction>";

                    // 小松鼠
                    str += "<TrueManAction><ActionId>13</ActionId><IsCare>1</IsCare><ActionName>drink</ActionName>";
                    str += "<ActionDescription>喝水</ActionDescription><ActionType>好</ActionType></TrueManAction>";

                    // 校园达人
                    str += "<TrueManAction><ActionId>6</ActionId><IsCare>0</IsCare><ActionName>tita</ActionName>";
                    str += "<ActionDescription>练习才艺</ActionDescription><ActionType>好</ActionType></TrueManAction>";

                    str += "</TrueManActions>";
                    doc.LoadXml(str);
                }
                else
                {
                    doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TrueManActionFileName));
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so callers see an empty list.
                ExceptionHelper.Record("加载虚拟朋友动作失败：" + ex.Message);
                return;
            }


            // Every child of the root becomes one action, filled in by XmlHelper from that node.
            foreach (XmlNode childNode in doc.DocumentElement.ChildNodes)
            {
                TrueManAction tma = new TrueManAction();
                XmlHelper.ConvertToEntity(childNode, ref tma);
                trueManActions.Add(tma);
            }
        }


        /// <summary>
        /// 保存动作到文件
        /// </summary>
        /// <param name="tmas"></param>
        /// <returns></returns>
        public static bool SaveTrueManActions(List<TrueManAction> tmas)
        {
            // Builds a fresh document from the given list and overwrites the file, so entries not
            // in the list are dropped. The cached list is not changed.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(XmlHelper.DefaultXmlPI + "<TrueManActions></TrueManActions>");
                foreach (TrueManAction tma in tmas)
                {
                    XmlNode node = doc.CreateElement("TrueManAction");
                    XmlHelper.ConvertToXmlNode(tma, ref node);
                    doc.DocumentElement.AppendChild(node);
                }
                doc.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TrueManActionFileName));

                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false rather than thrown.
                ExceptionHelper.Record("保存虚拟朋友动作文件失败！" + ex.Message);
            }
            return false;
        }
    }
}
