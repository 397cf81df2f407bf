using System.Collections;
using UnityEngine;

/// <summary>
/// The concrete GameClient and the centre of the program: the start class creates it, and the code
/// reaches it through GetIntance(). It owns the event manager, the sub-systems and the UI root,
/// sends text commands to the native core, and turns the core's callbacks (GameClient's abstract
/// methods, EldaRaCore.Handlers.cs) into FromServer events.
/// </summary>
public partial class EldaRaCore : GameClient
{
    static EldaRaCore s_instance;
    static string s_sceneName;

    GameEventMgr m_eventMgr = new GameEventMgr();
    SubSysMgr m_subSysMgr = new SubSysMgr();
    MonoBehaviour m_coroutineHost;
    GameObject m_uiCameraParent;
    GameObject m_uiCameraGO;
    GameObject m_connectGO;

    public EClientMode relogin_mode;
    public bool needMaxLvExp;
    public int timer;
    public int timerForLimitDiscount;
    public int timerForRefreshStore;

    public bool IsIosReview { get; private set; }

    /// <summary>
    /// The host runs the routines of StartCoroutine. The UI root ("UI Root" with the NGUI camera
    /// "Camera") and the connecting indicator live through level loads.
    /// </summary>
    public EldaRaCore(MonoBehaviour coroutineHost)
    {
        s_instance = this;
        m_coroutineHost = coroutineHost;
        commerceActMgr = new CommerceActivityManager();
        m_uiCameraParent = new GameObject("UI Root");
        m_uiCameraParent.AddComponent<UIRoot>();
        GameObject.DontDestroyOnLoad(m_uiCameraParent);
        m_uiCameraGO = new GameObject("Camera");
        m_uiCameraGO.transform.parent = m_uiCameraParent.transform;
        m_uiCameraGO.AddComponent<Camera>();
        m_uiCameraGO.AddComponent<UICamera>();
        m_connectGO = new GameObject("ConnectGO");
        m_connectGO.transform.parent = m_uiCameraGO.transform;
        m_connectGO.SetActive(false);
    }

    public static EldaRaCore GetIntance()
    {
        return s_instance;
    }

    /// <summary>
    /// A text command for the native core; the next gameClientUpdate hands it over.
    /// </summary>
    public static void HandleGMCmd(string cmd)
    {
        setCommand(cmd);
    }

    public static void Log(object msg, int level = 0)
    {
        Debug.Log(msg);
    }

    public static void LogError(object msg)
    {
        Debug.LogError(msg);
    }

    public static void LogWarning(object msg)
    {
        Debug.LogWarning(msg);
    }

    /// <summary>
    /// The screens report the limit system and the scene the player enters and leaves; the tree
    /// shows no native call or command for them, so they are logged.
    /// </summary>
    public static void EnterCheckSys(ELimitSystemType sys)
    {
        Log("EnterCheckSys " + sys);
    }

    public static void LeaveCheckSys(ELimitSystemType sys)
    {
        Log("LeaveCheckSys " + sys);
    }

    public static void EnterScene(string sceneName)
    {
        s_sceneName = sceneName;
        Log("EnterScene " + sceneName);
    }

    public static void LeaveScene()
    {
        Log("LeaveScene " + s_sceneName);
        s_sceneName = null;
    }

    public static void LoginPlayer(string account, string pwd)
    {
        ClientImport.loginPlayer(s_instance.local_client_id_, account, pwd, (int)s_instance.client_mode_);
    }

    public static void LoginPlayer(SPlayerLoginData data)
    {
        s_instance.tloginPlayer(data);
    }

    public static void SkillAttack(int unitId, int skillId, int targetId, int targetPart)
    {
        s_instance.skillAttack(unitId, skillId, targetId, targetPart, 0);
    }

    public static SCardStarData GetCardStarData(byte starLevel)
    {
        return s_instance.getCardStarData(starLevel);
    }

    public static SCardData GetCardData(int cardSid)
    {
        return s_instance.getCardData(cardSid);
    }

    public static SFightFieldData GetStaticFieldData(int fieldId)
    {
        return s_instance.getFieldData(fieldId);
    }

    public static SOfficialRankData GetStaticOfficialRankData(int cardSid, byte officialRank)
    {
        return s_instance.getOfficialRankData(cardSid, officialRank);
    }

    public static void GetUserFieldInfo(int fieldSid, ref byte score, ref byte dailyCount)
    {
        ClientImport.getUserFieldInfo(s_instance.local_client_id_, fieldSid, ref score, ref dailyCount);
    }

    /// <summary>
    /// The highest star level the star table holds.
    /// </summary>
    public static int GetStarLimit()
    {
        int star = 0;
        while (star < byte.MaxValue && s_instance.getCardStarData((byte)(star + 1)) != null)
        {
            star++;
        }
        return star;
    }

    public GameEventMgr GetEventMgr()
    {
        return m_eventMgr;
    }

    public SubSysMgr GetSubSysMgr()
    {
        return m_subSysMgr;
    }

    public T GetSubSys<T>() where T : SubSysBase
    {
        return m_subSysMgr.GetSubSys<T>();
    }

    public T GetSubSys<T>(ESubSys id) where T : SubSysBase
    {
        return m_subSysMgr.GetSubSys<T>(id);
    }

    public ESubSys CurSubSys
    {
        get { return m_subSysMgr.CurSubSys; }
    }

    public GameObject GetUiCameraParent()
    {
        return m_uiCameraParent;
    }

    public GameObject GetUICameraGO()
    {
        return m_uiCameraGO;
    }

    public void ShowConnectGO(bool show)
    {
        m_connectGO.SetActive(show);
    }

    public void StartCoroutine(IEnumerator routine)
    {
        m_coroutineHost.StartCoroutine(routine);
    }

    public void StopCoroutine(IEnumerator routine)
    {
        m_coroutineHost.StopCoroutine(routine);
    }

    public void StopAllCoroutine()
    {
        m_coroutineHost.StopAllCoroutines();
    }

    /// <summary>
    /// A new client for the next login, after LoginSys closed the last one.
    /// </summary>
    public void ReLogin()
    {
        initGameClient();
    }

    void Pump(string cmd, params object[] args)
    {
        m_eventMgr.SendEvent(FromServerData.CreateFromServerEvent(cmd, args));
    }

    public override void errorLog(string str)
    {
        Debug.LogError(str);
    }

    public override void writeLog(EGameLogLevel log_level, string fmt, params object[] args)
    {
        writeLineLog(log_level, fmt, args);
    }

    public override void writeLineLog(EGameLogLevel log_level, string fmt, params object[] args)
    {
        string text = args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
        if (log_level == EGameLogLevel.EGameLogLevel_FATAL || log_level == EGameLogLevel.EGameLogLevel_ERR || log_level == EGameLogLevel.EGameLogLevel_Error)
        {
            Debug.LogError(text);
        }
        else
        {
            Debug.Log(text);
        }
    }

    public override void GameOutputLogCmd(string log_str, int log_type)
    {
        Debug.Log(log_str);
    }

    public override void HandleiOSTestFlag(byte flag)
    {
        IsIosReview = flag != 0;
    }

    // The data of these callbacks is kept (EldaRaCore.Managers.cs) before the listeners hear of it;
    // the timers count the seconds since it came.
    public override void handleAddTimesData(AddTimesData atd)
    {
        timer = 0;
        StoreAddTimesData(atd);
        Pump("handleAddTimesData", atd);
    }

    public override void handleRefreshShop(VarietyStoreData atd)
    {
        timerForRefreshStore = 0;
        StoreVarietyStoreData(atd);
        Pump("handleRefreshShop", atd);
    }

    public override void HandleDailyDiscountTotalStatusCmd(int sys_on, long end_second, int day_index, int normal_buy_limit, int normal_buy_count, int vip_buy_limit, int vip_buy_count)
    {
        StoreDailyDiscountStatus(sys_on, end_second, day_index, normal_buy_limit, normal_buy_count, vip_buy_limit, vip_buy_count);
        Pump("HandleDailyDiscountTotalStatusCmd", sys_on, end_second, day_index, normal_buy_limit, normal_buy_count, vip_buy_limit, vip_buy_count);
    }

    partial void StoreAddTimesData(AddTimesData atd);
    partial void StoreVarietyStoreData(VarietyStoreData atd);
    partial void StoreDailyDiscountStatus(int sys_on, long end_second, int day_index, int normal_buy_limit, int normal_buy_count, int vip_buy_limit, int vip_buy_count);
}
