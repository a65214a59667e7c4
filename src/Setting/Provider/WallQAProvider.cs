/*
 * Keeps question-and-answer pairs for a quiz game, per user ID, in one static list. The list is
 * loaded from an XML file in the application base directory the first time WallQAs is read.
 * GetAnswer and SetAnswer work only on that in-memory list, and nothing reaches disk until
 * SaveWallQAs writes the given list back and replaces the file. In the file, each WallQA element
 * holds a UID and QA children whose text is "qid,answer".
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SNSHelper.Setting.Entity;
using System.IO;
using SNSHelper.Common;

namespace SNSHelper.Setting.Provider
{
    public class WallQAProvider
    {
        /// <summary>
        /// 非常礼遇问题答案文件名
        /// </summary>
        public static readonly string WallQAFileName = "WallQA.xml";

        /// <summary>
        /// Null until WallQAs is first read. Setting WallQAs to null makes the next read reload
        /// from the file.
        /// </summary>
        private static List<WallQA> wallQAs = null;

        public static List<WallQA> WallQAs
        {
            get
            {
                if (wallQAs == null)
                {
                    // LoadWallQAs always leaves a list, even after a read error, so loading is not
                    // retried on later reads.
                    LoadWallQAs();
                }
                return WallQAProvider.wallQAs;
            }
            set { wallQAs = value; }
        }

        /// <summary>
        /// 根据用户ID获取WallQA，为空时不存在该WallQA
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static WallQA GetWallQAByID(string uid)
        {
            // Returns the first entry whose UID equals uid with a case-sensitive comparison, or
            // null when none matches.
            return WallQAs.Find(delegate(WallQA wqa) { return wqa.UID.Equals(uid); });
        }

        /// <summary>
        /// 获取用户答案，为-1时表示不存在
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="qid"></param>
        /// <returns></returns>
        public static int GetAnswer(string uid, int qid)
        {
            // Returns -1 when the user has no entry or the question has no stored answer.
            WallQA wqa = GetWallQAByID(uid);
            if (wqa != null && wqa.QADic != null
                && wqa.QADic.Count > 0 && wqa.QADic.ContainsKey(qid))
                return wqa.QADic[qid];
            else
                return -1;
        }

        /// <summary>
        /// 设置用户的问题答案
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="qid"></param>
        /// <param name="answer"></param>
        public static void SetAnswer(string uid, int qid, int answer)
        {
            // Goes through WallQAs, so the list is loaded before wallQAs is used directly below. A
            // missing user entry is created, and an existing answer is overwritten.
            WallQA wqa = GetWallQAByID(uid);
            if (wqa == null)
            {
                wqa = new WallQA();
                wqa.UID = uid;
                wallQAs.Add(wqa);
            }
            if (wqa.QADic.ContainsKey(qid))
                wqa.QADic[qid] = answer;
            else
                wqa.QADic.Add(qid, answer);
        }

        /// <summary>
        /// 从配置文件加载非常礼遇问题答案列表
        /// </summary>
        private static void LoadWallQAs()
        {
            // The list is created before reading, so a failed read logs the error and leaves it
            // empty.
            wallQAs = new List<WallQA>();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities in the file are not fetched.
            doc.XmlResolver = null;
            try
            {
                // A missing file is treated as an empty WallQAs root.
                if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WallQAFileName)))
                {
                    string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><WallQAs></WallQAs>";
                    doc.LoadXml(xml);
                }
                else
                    doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WallQAFileName));
            }
            catch (Exception exp)
            {
                ExceptionHelper.Record("加载非常礼遇问题答案字典失败：" + exp.Message);
                return;
            }
            // Entries without UID text are skipped. For example, <QA>3,2</QA> stores answer 2 for
            // question 3. Text that does not split into two integers is skipped, and a repeated
            // question ID makes Add throw, so the first value is kept.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlNode uidNode = node.SelectSingleNode("UID");
                if (uidNode != null && !String.IsNullOrEmpty(uidNode.InnerText))
                {
                    WallQA wqa = new WallQA();
                    wqa.UID = uidNode.InnerText.Trim();
                    XmlNodeList QANodes = node.SelectNodes("QA");
                    foreach (XmlNode QANode in QANodes)
                    {
                        if (!String.IsNullOrEmpty(QANode.InnerText))
                        {
                            string[] qandaStrs = QANode.InnerText.Trim().Split(",".ToCharArray());
                            if (qandaStrs.Length == 2)
                            {
                                int qid;
                                int answer;
                                try
                                {
                                    qid = int.Parse(qandaStrs[0]);
                                    answer = int.Parse(qandaStrs[1]);
                                    wqa.QADic.Add(qid, answer);
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    // A user is added even when none of its QA lines were valid.
                    wallQAs.Add(wqa);
                }
            }
        }

        /// <summary>
        /// 保存礼遇问题答案字典
        /// </summary>
        /// <param name="wqas">需要保存的字典</param>
        /// <returns></returns>
        public static bool SaveWallQAs(List<WallQA> wqas)
        {
            // Builds a fresh document from wqas using the same "qid,answer" format the loader
            // reads. Any failure is logged and returns false.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(XmlHelper.DefaultXmlPI + "<WallQAs></WallQAs>");

                foreach (WallQA wqa in wqas)
                {
                    XmlElement eltQA = doc.CreateElement("WallQA");

                    XmlElement eltUID = doc.CreateElement("UID");
                    eltUID.InnerText = wqa.UID;
                    eltQA.AppendChild(eltUID);

                    foreach (int qid in wqa.QADic.Keys)
                    {
                        int answer = wqa.QADic[qid];
                        XmlElement eltQandA = doc.CreateElement("QA");
                        eltQandA.InnerText = String.Format("{0},{1}", qid, answer);
                        eltQA.AppendChild(eltQandA);
                    }

                    doc.DocumentElement.AppendChild(eltQA);
                }
                // Overwrites the whole file.
                doc.Save(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, WallQAFileName));
                return true;
            }
            catch (Exception exp)
            {
                ExceptionHelper.Record("保存非常礼遇问题答案字典失败！" + exp.Message);
                return false;
            }

        }
    }
}
