/*
 * Keeps string settings in a dictionary that the constructor fills from the /settings/setting
 * elements of an XML file, serves every read from memory, and rewrites the whole file from the
 * dictionary on each set. Reads and sets share one lock on the dictionary, and Save runs inside
 * that lock, so writes to the file don't overlap. With a null path nothing is loaded or saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   Key and value settings kept in an XML file (&lt;settings&gt;&lt;setting key value/&gt;).
    ///   Every change is written at once; a null path keeps the values in memory only.
    /// </summary>
    public class FenveviaConfigSettings
    {
        private readonly string m_sPath;
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public FenveviaConfigSettings(string _sPath)
        {
            m_sPath = _sPath;
            // A missing file starts empty and is created by the first set; a key listed twice in
            // the file keeps its last value.
            if (m_sPath != null && File.Exists(m_sPath))
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(m_sPath);
                foreach (XmlElement xSetting in xDoc.SelectNodes("/settings/setting"))
                {
                    m_Values[xSetting.GetAttribute("key")] = xSetting.GetAttribute("value");
                }
            }
        }

        /// <summary>
        ///   A missing key reads as ""; setting null removes the key.
        /// </summary>
        public string this[string _sKey]
        {
            get
            {
                lock (m_Values)
                {
                    string sValue;
                    return m_Values.TryGetValue(_sKey, out sValue) ? sValue : "";
                }
            }
            set
            {
                lock (m_Values)
                {
                    if (value == null)
                    {
                        m_Values.Remove(_sKey);
                    }
                    else
                    {
                        m_Values[_sKey] = value;
                    }
                    // Even removing a key that was not there rewrites the file.
                    Save();
                }
            }
        }

        public int GetInt(string _sKey, int _Default)
        {
            int iRet;
            // A missing key reads as "", which does not parse, so "12" gives 12 while "" or "abc"
            // gives _Default.
            return int.TryParse(this[_sKey], out iRet) ? iRet : _Default;
        }

        public override string ToString()
        {
            return m_sPath ?? "(in memory)";
        }

        private void Save()
        {
            if (m_sPath == null)
            {
                return;
            }
            // Resolving the full path first gives a bare file name a folder to create.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_sPath)));
            XmlWriterSettings xSettings = new XmlWriterSettings() { Indent = true };
            using (XmlWriter xW = XmlWriter.Create(m_sPath, xSettings))
            {
                xW.WriteStartElement("settings");
                foreach (KeyValuePair<string, string> kv in m_Values)
                {
                    xW.WriteStartElement("setting");
                    xW.WriteAttributeString("key", kv.Key);
                    xW.WriteAttributeString("value", kv.Value);
                    xW.WriteEndElement();
                }
                xW.WriteEndElement();
            }
        }
    }
}
