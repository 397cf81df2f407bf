/*
 * Keeps string settings for one account in nodes_ and persists them as an XML file of elements
 * that each carry a value attribute. initLocalSave must run first, since it clears nodes_ and
 * builds the file path that readSave and writeSave use.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System;

public abstract partial class GameClient
{

    public class LocalSave
    {
        private string save_path_;
        public Dictionary<string, string> nodes_;

        public LocalSave()
        {
            save_path_ = string.Empty;
            nodes_ = new Dictionary<string, string>();
        }
        /// <summary>
        /// The path is the directory string with the account name and ".xml" appended directly; for
        /// example, "../" and "abc" give "../abc.xml".
        /// </summary>
        public void initLocalSave(string account_name)
        {
            nodes_.Clear();
            save_path_ = "../";
            if (GameClient.wr_path_.Length > 0)
            {
                save_path_ = GameClient.wr_path_;
            }
            Directory.CreateDirectory(save_path_);
            save_path_ += account_name;
            save_path_ += ".xml";
        }
        public int readSave()
        {
            if (!File.Exists(save_path_))
            {
                return 0;
            }
            XmlDocument save_file = new XmlDocument();
            // With no resolver, loading does not fetch external entities or DTDs named in the
            // file.
            save_file.XmlResolver = null;
            save_file.Load(save_path_);
            if (save_file.DocumentElement.IsEmpty)
            {
                return 0;
            }
            // Each child element's name becomes a key and its value attribute the value; a
            // repeated name keeps the last one read.
            for (XmlNode node = save_file.DocumentElement.FirstChild; node != null; node = node.NextSibling)
            {   
                XmlElement element = (XmlElement)node;
                nodes_[element.Name] = element.GetAttribute("value");
            }
            return 0;
        }
        public int writeSave()
        {
            // Before initLocalSave the path is empty, so nothing is written.
            if (save_path_.Length == 0)
            {
                return 0;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<saves/>");
            foreach(KeyValuePair<string, string> save_node in nodes_)
            {
                // Empty or null values are left out of the file, so setting a node to an empty
                // string removes it after the next save and reload.
                if (save_node.Value == null || save_node.Value.Length == 0)
                    continue;
                XmlElement node = doc.CreateElement(save_node.Key);
                node.SetAttribute("value", save_node.Value);
                doc.DocumentElement.AppendChild(node);
            }
            doc.Save(save_path_);
            return 0;
        }

        public string getNode(string node_path)
        {
            if (!nodes_.ContainsKey(node_path))
                return string.Empty;
            return nodes_[node_path];
        }
        public void createNode(string key_path, string str_val)
        {
            nodes_[key_path] = str_val;
        }
    }
}
public class MonoPInvokeCallbackAttribute : System.Attribute
{
    private Type type;
    public MonoPInvokeCallbackAttribute(Type t) { type = t; }
}
