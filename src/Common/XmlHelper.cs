/*
 * Turns settings objects into XML elements and back by reflection: one child element per public
 * property, named after it. String, int and bool properties carry their value as text;
 * class-typed properties get an empty element, which the callers fill or remove by name, and are
 * left alone when reading.
 */
using System;
using System.Reflection;
using System.Xml;

namespace SNSHelper.Common
{
    public class XmlHelper
    {
        /// <summary>
        /// Xml文件头
        /// </summary>
        public static readonly string DefaultXmlPI = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

        /// <summary>
        /// 从Xml节点的子节点读取实体的属性值，缺少的子节点保留默认值
        /// </summary>
        public static void ConvertToEntity<T>(XmlNode node, ref T entity)
        {
            foreach (PropertyInfo pi in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!pi.CanWrite || pi.GetIndexParameters().Length > 0)
                    continue;
                XmlNode child = node.SelectSingleNode(pi.Name);
                if (child == null)
                    continue;
                string text = child.InnerText.Trim();
                if (pi.PropertyType == typeof(string))
                {
                    pi.SetValue(entity, child.InnerText, null);
                }
                else if (pi.PropertyType == typeof(int))
                {
                    int n;
                    if (int.TryParse(text, out n))
                        pi.SetValue(entity, n, null);
                }
                else if (pi.PropertyType == typeof(bool))
                {
                    bool b;
                    if (text == "1" || text == "0")
                        pi.SetValue(entity, text == "1", null);
                    else if (bool.TryParse(text, out b))
                        pi.SetValue(entity, b, null);
                }
            }
        }

        /// <summary>
        /// 把实体的属性值写成Xml节点的子节点，类类型的属性写成空节点
        /// </summary>
        public static void ConvertToXmlNode<T>(T entity, ref XmlNode node)
        {
            foreach (PropertyInfo pi in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!pi.CanRead || pi.GetIndexParameters().Length > 0)
                    continue;
                XmlElement child = node.OwnerDocument.CreateElement(pi.Name);
                object value = pi.GetValue(entity, null);
                if ((pi.PropertyType == typeof(string) || pi.PropertyType.IsValueType) && !string.IsNullOrEmpty(Convert.ToString(value)))
                {
                    child.InnerText = value.ToString();
                }
                node.AppendChild(child);
            }
        }
    }
}
