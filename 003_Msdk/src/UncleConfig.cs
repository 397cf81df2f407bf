/*
 * Static configuration store. It keeps user settings in an ini-style file through ConfigUtlis,
 * holds default values, and provides resource path fragments. InitConfig must run first: it
 * records Unity's folder paths, writes a default file if none exists, then loads the address, user
 * name, resource version and recent achievements. Setters for the stored settings write through to
 * m_config, which stays null until InitConfig has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class UncleConfig
{
    /// <summary>
    /// InitPath looks for this name under Application.persistentDataPath to decide whether default
    /// values must be written.
    /// </summary>
    static string ConfigPath = "UncleConfig.ini";
    
    //path
    static string StreamingAssetsPath;
    static string PersistentDataPath;
    static string DataPath;

    //defaultConfig
    static string defaultAdress = "192.168.100.6:25000";
    /// <summary>
    /// Server endpoints in host:port form. defaultAdress is replaced by the file's Default_IP value
    /// in InitConfig.
    /// </summary>
    public static List<string> addressList = new List<string> {
        "192.168.100.6:15000",
        "192.168.100.6:20000",
        "192.168.100.6:21000",
        "192.168.100.6:22000",
        "192.168.100.6:23000",
        "192.168.100.6:24000",
        "192.168.100.6:25000",
        "192.168.100.6:26000",
        "192.168.100.6:27000",       
        "203.0.113.10:21000"
    };
    static string userName = string.Empty;
    /// <summary>
    /// appVersion has no setter and is not read from the file. Updater.CheckAppVersion compares it
    /// with the server's AppVersion.
    /// </summary>
    static int appVersion = 1;
    /// <summary>
    /// Starts at 0 and is loaded from, and saved to, the UserData section. Updater raises it after
    /// unpacking packages and after each patch it applies.
    /// </summary>
    static int resVersion = 0;
    static int maxMessageDispatchPerFrame = 100000;
    static float normalScaleSize = 1f;

    //recent achievement
    static AchievementRecentFinish recentAchievement = new AchievementRecentFinish();

    //res load path
    public static string UpdatePath = "/Update/";
    public static string ScenePath = "/Scene/";
    public static string EffectPath = "/Effect/";
    public static string ModelPath = "/Model/";
    public static string UIPath = "/UI/";
    public static string SoundPath = "/Sound/";
    public static string BytesPath = "/Bytes/";
    public static string CommonPath = "/Common/";
    public static string MaterialPath = "/Material/";
    /// <summary>
    /// Unlike the other path fields, this one holds an absolute folder taken from Unity when the
    /// static fields are initialized.
    /// </summary>
    public static string BundlePath = Application.streamingAssetsPath;
    public static string ServerPath;
    public static string BundleInfoPath;
    public static string PathPrefix;
    public static string VersionININame = "ServerVersion.ini";
    public static string AssetBundleExt = ".bundle";
    public static string EditorEffectPath = "Assets/ArtRes/Effect/EffectPrefab/";
    public static string PrefabExt = ".prefab";
    public static string LoadModelPath = "/RResources/Prefab/GamePlayerPrefab/";
    public static string LoadOperaPath = "/RResources/Prefab/OperaPrefab/";

    static ConfigUtlis m_config;

    /// <summary>
    /// Order matters. InitPath may first write a new file from the in-memory defaults; the file is
    /// then opened again and its values replace those defaults.
    /// </summary>
    public static void InitConfig()
    {
        InitPath();
        m_config = new ConfigUtlis(ConfigPath, false);
        EldaRaCore.Log("InitConfig");
        defaultAdress = m_config.GetString("UserData", "Default_IP");
        userName = m_config.GetString("UserData", "UserName");
        resVersion = m_config.GetInt("UserData", "ResVersion");

        // Achievement entries are loaded only when the section exists and its stored UserName
        // equals the user name just read, so records saved for a different user are ignored.
        if (m_config.GetSection("AchievementData") != null && m_config.GetSection("AchievementData").ContainsKey("UserName") && m_config.GetSection("AchievementData")["UserName"].ToString() == userName)
        {
            var e = m_config.GetSection("AchievementData").GetEnumerator();
            while (e.MoveNext())
            {
                KeyValuePair<string, object> kv = e.Current;
                if (e.Current.Key == "UserName")
                {
                    recentAchievement.userName = (string)kv.Value;
                }
                else
                {
                    // Each value is split at its last underscore into a name and an integer:
                    // "boss_fire_3" gives "boss_fire" and 3. A value with no underscore makes
                    // Substring throw, and a part that is not a number makes Convert.ToInt32
                    // throw.
                    string n = ((string)kv.Value).Substring(0, ((string)kv.Value).LastIndexOf('_'));
                    string s = ((string)kv.Value).Substring(((string)kv.Value).LastIndexOf('_') + 1);
                    recentAchievement.finished.Add(kv.Key, new KeyValuePair<string, int>(n, Convert.ToInt32(s)));
                }
            }
        }
    }

    static void InitPath()
    {
        StreamingAssetsPath = Application.streamingAssetsPath;
        PersistentDataPath = Application.persistentDataPath;
        DataPath = Application.dataPath;

        // CreatNewFile runs only when the file is missing; an existing file is left as it is.
        if (!File.Exists(Application.persistentDataPath + "/" + ConfigPath))
        {
            CreatNewFile();
        }

        // ServerPath and PathPrefix are set to fixed values on every call and are not read from
        // the config file.
        ServerPath = "http://192.168.100.6/arpg/bundle/android";
        PathPrefix = string.Empty;
    }

    /// <summary>
    /// Writes the current defaults to a ConfigUtlis for the same file name, including achievement
    /// entries in the name_number form that InitConfig parses. InitConfig then replaces m_config
    /// with a new instance.
    /// </summary>
    static void CreatNewFile()
    {
        EldaRaCore.Log("CreatNewFile");
        m_config = new ConfigUtlis(ConfigPath, false);
        m_config.SetString("UserData", "Default_IP", defaultAdress);
        m_config.SetString("UserData", "UserName", userName);

        m_config.SetString("AchievementData", "UserName", recentAchievement.userName);
        m_config.SetInt("UserData", "ResVersion", resVersion);
        if (recentAchievement.finished == null)
        {
            recentAchievement.finished = new Dictionary<string, KeyValuePair<string, int>>();
        }
        var e = recentAchievement.finished.GetEnumerator();
        while (e.MoveNext())
        {
            KeyValuePair<string, int> f = e.Current.Value;
            m_config.SetString("AchievementData", e.Current.Key, string.Format("{0}_{1}", f.Key, f.Value));
        }
    }
    //server config
    #region
    public static string Default_Address
    {
        get { return defaultAdress; }
        // Each setter here stores the value in memory and in the file's UserData section. Calling
        // one before InitConfig dereferences a null m_config and throws NullReferenceException.
        set
        {
            defaultAdress = value;
            m_config.SetString("UserData", "Default_IP", defaultAdress);
        }
    }
    #endregion

    //user config
    #region
    public static string UserName
    {
        get { return userName; }
        set
        {
            userName = value;
            m_config.SetString("UserData", "UserName", userName);
        }
    }
    /// <summary>
    /// 设置新手引导
    /// </summary>
    public static void SetIsOpenGuide(bool IfUse)
    {
        // IsOpenGuide is written here, and nothing in this class reads it back.
        m_config.SetBool("UserData", "IsOpenGuide", IfUse);
    }
    public static int AppVersion
    {
        get { return appVersion; }
    }
    public static int ResVersion
    {
        get { return resVersion; }
        set
        {
            resVersion = value;
            m_config.SetInt("UserData", "ResVersion", resVersion);
        }
    }
    public static int MAX_MSG_DISPARTCH_PER_FRAME
    {
        get { return maxMessageDispatchPerFrame; }
        // This value is not stored in the file, so a change lasts only for the running session.
        set { maxMessageDispatchPerFrame = value; }
    }
    public static float NormalScaleSize
    {
        get { return normalScaleSize; }
    }

    public static AchievementRecentFinish RecentAchievement
    {
        get { return recentAchievement; }
        // The whole AchievementData section is cleared before the new record is written, so
        // entries from the previous record do not survive. A null finished dictionary is replaced
        // with an empty one first.
        set
        {
            recentAchievement = value;
            if (m_config.GetSection("AchievementData") != null) m_config.GetSection("AchievementData").Clear();
            m_config.SetString("AchievementData", "UserName", recentAchievement.userName);
            if (recentAchievement.finished == null)
            {
                recentAchievement.finished = new Dictionary<string, KeyValuePair<string, int>>();
            }
            var e = recentAchievement.finished.GetEnumerator();
            while (e.MoveNext())
            {
                KeyValuePair<string, int> f = e.Current.Value;
                m_config.SetString("AchievementData", e.Current.Key, string.Format("{0}_{1}", f.Key, f.Value));
            }
        }
    }
    #endregion

    //Go Path
    #region
    public static string persistentDataPath
    {
        // These three path getters return null until InitPath has run.
        get { return PersistentDataPath; }
    }
    public static string streamingAssetsPath
    {
        get { return StreamingAssetsPath; }
    }
    public static string dataPath
    {
        get { return DataPath; }
    }
    #endregion
}

/// <summary>
/// finished maps a config key to a pair of name and number. In the file it is stored as the string
/// "name_number".
/// </summary>
public class AchievementRecentFinish
{
    public string userName;
    public Dictionary<string, KeyValuePair<string, int>> finished = new Dictionary<string, KeyValuePair<string, int>>();
}
