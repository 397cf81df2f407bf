/*
 * Reads and writes a simple INI-style key/value file, or parses the same format from a byte array.
 * Parsing turns each "key=value" line into an int, bool, float or string, going by its quotes and
 * dots, and files it under the most recent [section] or under "Default". Typed getters cast the
 * stored object back. Every setter or delete that changes a value rewrites the whole file at once.
 * Two static helpers rebuild a Bundle/Android folder tree and list the name attributes from an XML
 * document.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class ConfigUtlis
{

	private string m_path;
    private bool m_bDirty;
    private string[] m_allLines;
	/// <summary>
	/// Maps section name to key to typed value; values are boxed int, bool, float, string, or null
	/// for unrecognised text.
	/// </summary>
	private Dictionary<string, Dictionary<string, object>> m_content = new Dictionary<string,Dictionary<string,object>>();
    private string m_defaultSection = "Default";
    
    /// <summary>
    /// A relative name is placed under persistentDataPath. A missing file is created empty so the
    /// read below finds it, and each line is logged before parsing.
    /// </summary>
    public ConfigUtlis(string configName,bool absolute = false)
    {
        if(!absolute)
        {
            m_path = UnityEngine.Application.persistentDataPath + "/" + configName;
        }
        else
        {
            m_path = configName;
		}
        if ( !File.Exists(m_path) )
        {
            File.Create(m_path).Close();
        }
        m_content.Clear();
        m_allLines = File.ReadAllLines(m_path);
		
		for( int i=0;i<m_allLines.Length;i++ )
		{
			EldaRaCore.Log(m_allLines[i]);
		}
        ParseContent(m_allLines);
    }
    /// <summary>
    /// This instance has no m_path, so Save returns at its empty-path check and changes stay in
    /// memory only. Splitting on both '\n' and '\r' turns each CRLF break into an extra empty line,
    /// which parsing skips.
    /// </summary>
    public ConfigUtlis(byte[] content)
    {
        m_content.Clear();
        string txt = Encoding.UTF8.GetString(content);
        m_allLines = txt.Split(new char[] { '\n', '\r' });
        ParseContent(m_allLines);
    }
    private void ParseContent(string[] lines)
    {
        string sec = m_defaultSection;
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].Trim();
            // Blank lines and lines starting with "#" are ignored.
            if (!string.IsNullOrEmpty(line) && line.Length != 0 && !line.StartsWith("#"))
            {
                // Any line containing a bracket starts a new section; the name is the line with
                // all brackets removed, so "[Audio]" becomes "Audio".
                if (line.Contains("[") || line.Contains("]"))
                {
                    //subsection
                    sec = line.Replace("[", string.Empty);
                    sec = sec.Replace("]", string.Empty);
                }
                else
                {
                    string[] keyValue = line.Split('=');
                    // Lines with no '=' or with more than one are skipped, so a value cannot
                    // contain '='.
                    if (keyValue.Length != 2)
                    {
                        continue;
                    }
                    string key = keyValue[0].Trim();
                    object val = null;
                    string valueString = keyValue[1];
                    // Only the key is trimmed here; the value text is classified and parsed as it
                    // stands after the whole line was trimmed.
                    ValueType vType = GetValueType(valueString);
                    switch (vType)
                    {
                        case ValueType.Int:
                            // int.Parse throws FormatException on any text that is not a float, a
                            // bool or quoted, such as mode=fast, and the exception leaves the
                            // constructor.
                            val = int.Parse(valueString);
                            break;
                        case ValueType.Bool:
                            val = bool.Parse(valueString);
                            break;
                        case ValueType.Float:
                            val = float.Parse(valueString, CultureInfo.InvariantCulture);
                            break;
                        case ValueType.String:
                            {
                                // Drops the first and last characters, so name="abc" stores abc.
                                valueString = valueString.Remove(0, 1);
                                val = valueString.Remove(valueString.Length - 1, 1);
                            }
                            break;
                        default:
                            break;
                    }
                    // A key repeated later in the same section overwrites the earlier value.
                    if (!m_content.ContainsKey(sec))
                        m_content[sec] = new Dictionary<string, object>();
                    m_content[sec][key] = val;
                }
            }
        }
    }
    

    /// <summary>
    /// Two quotes mean string; no quotes and exactly one dot mean float; "true" or "false" in any
    /// case means bool; anything else without quotes is int. One or three quotes give Invalid,
    /// which stores null.
    /// </summary>
    private ValueType GetValueType(string str)
    {
        if (StringUtlis.Count(str,'"') == 2)
            return ValueType.String;
        if (StringUtlis.Count(str, '"') == 0)
        {
            if (StringUtlis.Count(str, '.') == 1)
                return ValueType.Float;
            if (str.ToLower().Equals("true") || str.ToLower().Equals("false"))
                return ValueType.Bool;
            return ValueType.Int;
        }
        return ValueType.Invalid;
    }
    /// <summary>
    /// Writes every section and value and drops null values; comments and the original layout are
    /// not kept.
    /// </summary>
    private void Save()
    {
        if (m_bDirty)
        {
            m_bDirty = false;
            if (string.IsNullOrEmpty(m_path))
                return;
            StreamWriter writer = new StreamWriter(m_path, false);
            foreach (KeyValuePair<string, Dictionary<string, object>> sec in m_content)
            {
                writer.WriteLine("[{0}]", sec.Key);
                foreach (KeyValuePair<string, object> pair in sec.Value)
                {
                    if (pair.Value == null)
                        continue;
                    Type vType = pair.Value.GetType();
                    if (vType == typeof(float))
                    {
                        // "R" keeps a round-trippable value, and ".0" is added to whole numbers so
                        // 2 is written as 2.0 and reloads as a float rather than an int.
                        string f = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
                        writer.WriteLine("{0}={1}", pair.Key, (f.Contains(".") || f.Contains("E")) ? f : f + ".0");
                    }
                    else if (vType == typeof(int) || vType == typeof(bool))
                    {
                        writer.WriteLine("{0}={1}", pair.Key, pair.Value);
                    }
                    else if (vType == typeof(string))
                    {
                        writer.WriteLine("{0}=\"{1}\"", pair.Key, pair.Value);
                    }
                }
                writer.WriteLine();
            }
            writer.Flush();
            writer.Close();
        }
    }
    /// <summary>
    /// A missing section or key gives default(T). The cast unboxes, so the stored type must match
    /// exactly: GetFloat on a value written as "3" (stored as int) throws InvalidCastException.
    /// </summary>
    private T Get<T>(string section, string key)
    {
        Dictionary<string, object> sec = null;
        if (m_content.TryGetValue(section, out sec))
        {
            object val = null;
            if (sec.TryGetValue(key, out val))
            {
                return (T)val;
            }
        }
        return default(T);
    }
    public float GetFloat(string section, string key)
    {
        return Get<float>(section, key);
    }
    public float GetFloat(string key)
    {
        return Get<float>(m_defaultSection, key);
    }
    public int GetInt(string section, string key)
    {
        return Get<int>(section, key);
    }
    public int GetInt(string key)
    {
        return Get<int>(m_defaultSection, key);
    }
    public bool GetBool(string section, string key)
    {
        return Get<bool>(section, key);
    }
    public bool GetBool(string key)
    {
        return Get<bool>(m_defaultSection, key);
    }
    public string GetString(string section, string key)
    {
        return Get<string>(section, key);
    }
    public string GetString(string key)
    {
        return Get<string>(m_defaultSection, key);
    }
    /// <summary>
    /// Only a new key or a changed value marks the file dirty and saves, so setting the same value
    /// again causes no disk write.
    /// </summary>
    private void Set<T>(string section, string key, T value)
    {
        if (!m_content.ContainsKey(section))
            m_content[section] = new Dictionary<string, object>();
        if (!m_content[section].ContainsKey(key) || (m_content[section].ContainsKey(key) && !value.Equals(m_content[section][key])))
        {
            m_content[section][key] = value;
            m_bDirty = true;
            Save();
        }
    }
    public void SetFloat(string section, string key, float value)
    {
        Set<float>(section, key, value);
    }
    public void SetFloat(string key, float value)
    {
        Set<float>(m_defaultSection, key, value);
    }
    public void SetInt(string section, string key, int value)
    {
        Set<int>(section, key, value);
    }
    public void SetInt(string key, int value)
    {
        Set<int>(m_defaultSection, key, value);
    }
    public void SetBool(string section, string key, bool value)
    {
        Set<bool>(section, key, value);
    }
    public void SetBool(string key, bool value)
    {
        Set<bool>(m_defaultSection, key, value);
    }
    /// <summary>
    /// Null strings are ignored, since Set calls value.Equals, which would throw on null.
    /// </summary>
    public void SetString(string section, string key, string value)
    {
        if (value != null)
            Set<string>(section, key, value);
    }
    public void SetString(string key, string value)
    {
        if (value != null)
            Set<string>(m_defaultSection, key, value);
    }
    public void Delete(string key)
    {
        Delete(m_defaultSection, key);
    }
    /// <summary>
    /// Removing a section's last key also removes the section, so Save writes no empty header.
    /// </summary>
    public void Delete(string section, string key)
    {
        if (!m_content.ContainsKey(section) || !m_content[section].ContainsKey(key))
            return;
        m_content[section].Remove(key);
        if (m_content[section].Count == 0)
            m_content.Remove(section);
        m_bDirty = true;
        Save();
    }
    public Dictionary<string, object> GetSection(string section)
    {
        Dictionary<string, object> sec = null;
        m_content.TryGetValue(section, out sec);
        return sec;
    }
    /// <summary>
    /// Returns the lines as read at construction; later Set or Delete calls are not reflected.
    /// </summary>
    public string[] GetAllLines()
    {
        return m_allLines;
    }
    /// <summary>
    /// Works on the raw lines, not on parsed values: it returns the trimmed lines after the
    /// "[section]" header up to the next line containing a bracket, blank and "#" lines included.
    /// An unknown section gives an empty array.
    /// </summary>
    public string[] GetSectionLines(string section)
    {
        List<string> list_line = new List<string>();
        bool foundline = false;
        string section_line = "[" + section + "]";
        for (int i = 0; i < m_allLines.Length; i++)
        {
            if (foundline)
            {
                if (m_allLines[i].Contains("[") || m_allLines[i].Contains("]"))
                    break;
                list_line.Add(m_allLines[i].Trim());
            }
            if (m_allLines[i].Contains(section_line))
            {
                foundline = true;
            }
        }
        return list_line.ToArray();
    }
	
	/// <summary>
	/// Deletes any existing Bundle folder with its contents, then recreates Bundle/Android with one
	/// empty subfolder per bundle kind plus Update.
	/// </summary>
	public static void CreateDiffDirectory(string _des)
	{
		string _str = string.Empty;
		if( Directory.Exists(_des + "/Bundle") )
		{
			Directory.Delete(_des + "/Bundle", true);
		}
		Directory.CreateDirectory(_des + "/Bundle/Android/");
		_str = _des + "/Bundle/Android/";
		Directory.CreateDirectory(_str + "Bytes/");
		Directory.CreateDirectory(_str + "Common/");
		Directory.CreateDirectory(_str + "Effect/");
		Directory.CreateDirectory(_str + "Material/");
		Directory.CreateDirectory(_str + "Model/");
		Directory.CreateDirectory(_str + "Scene/");
		Directory.CreateDirectory(_str + "Sound/");
		Directory.CreateDirectory(_str + "UI/");
		Directory.CreateDirectory(_str + "Update/");
	}
	
	/// <summary>
	/// Returns the non-empty name attributes of the root's direct child elements, in document
	/// order; GetAttribute gives an empty string when the attribute is absent. Null input returns
	/// an empty list, while malformed XML makes LoadXml throw.
	/// </summary>
	public static   List<string>  ReadResourcesPathXml(string fileDoc)
	{	
		List<string> _assPathlist = new List<string>();

		if( null == fileDoc )		
		{
			return _assPathlist;
		}

		XmlDocument document = new XmlDocument();
		// With no resolver, external references in the document are not fetched.
		document.XmlResolver = null;
		document.LoadXml(fileDoc);
		XmlElement root = document.DocumentElement;

		for (var i = 0; i < root.ChildNodes.Count; i++)
		{
			XmlNode childNode = root.ChildNodes[i];
			if (!(childNode is XmlElement))
			{
				continue;
			}
			var element = childNode as XmlElement;
			var assetPath = element.GetAttribute("name");
			
			if (assetPath != string.Empty)
			{
				_assPathlist.Add(assetPath);
			}
		}
		root = null;
		document = null;
		return _assPathlist;
	}

    /// <summary>
    /// Nested private enum; inside this class its name hides System.ValueType.
    /// </summary>
    private enum ValueType
    {
        Invalid,
        String,
        Int,
        Bool,
        Float
    }
}
