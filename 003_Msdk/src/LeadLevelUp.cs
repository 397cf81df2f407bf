/*
 * Shows the lead character's level-up popup. LeadLevelUpDialog is a lazily created singleton that
 * takes the before and after stats, flags an auto-guide for each newly reached level, looks up the
 * unlock entries for those levels and loads their icon materials asynchronously. After every icon
 * load has called back, it builds LevelUpOpenData items and passes them with the stats to
 * LeadLevelUpDialogUI. The UI fills the labels, shows up to three LevelUpOpenBox rows and resizes
 * the panel. A close click is routed back through LeadLevelUpDialog.Close, which hides the UI,
 * runs the caller's callback and asks the guide system to re-check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主角升级对话框
/// </summary>
public class LeadLevelUpDialog
{
    #region Var
    /// <summary>
    /// Resource path of the dialog prefab. The constructor instantiates it under the UI camera.
    /// </summary>
    private const string m_leadLevelUpDialogName = "LeadLevelUpDialog/LeadLevelupDialog";
    static LeadLevelUpDialog m_instance = null;

    //主角升级对话框控制类
    LeadLevelUpDialogUI m_leadLevelUpDialog = null;
    //点击Btn的回调
    System.Action m_closeCall = null;
    //打开时的时间
    private float m_openTime = 0.0f;
    //剩余数量(目前仅仅适用新功能开启）
    private int m_remainCount = 0;
    //主角升级对话框数据
    LeadLevelUpDialogData m_dialogData = null;
    //显示的信息读取的数据
    private List<LeadLevelUpConfigData> configDataList = new List<LeadLevelUpConfigData>();
    #endregion

    #region Init
    /// <summary>
    /// Because GetInstance caches the instance, this runs at most once. It builds the single UI
    /// object and hands it the row prefab, so LeadLevelUpDialogUI can clone rows later.
    /// </summary>
    public LeadLevelUpDialog()
    {
        GameObject cameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject openBoxPrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("LeadLevelUpDialog/NextLevelOpenBox");
        m_leadLevelUpDialog = new LeadLevelUpDialogUI(PubMethod.GetInstanceGObyPath(m_leadLevelUpDialogName, cameraGO), openBoxPrefab);
    }
    #endregion

    #region Public
    //取得实例
    public static LeadLevelUpDialog GetInstance()
    {
        // Created lazily on first use. Later calls reuse the same dialog and UI objects.
        if (m_instance == null)
        {
            m_instance = new LeadLevelUpDialog();
        }
        return m_instance;
    }
    //开启
    public void ShowLeadLevelUpDialog(LeadLevelUpDialogData dialogData, Action closeCall)
    {
        // This is set before the null check. Close compares Time.time against it to ignore clicks
        // in the first two seconds.
        m_openTime = Time.time;
        // The callback is stored even when dialogData is null. In that case nothing is shown and
        // the method returns below.
        m_closeCall = closeCall;
        if (dialogData == null)
        {
            EldaRaCore.LogError("Debug : 传入null参数");
            return;
        }
        m_dialogData = dialogData;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.LevelUp));

        AutoGuideOpenConfig openConfig = TGLocalDataManager.GetLocalDataMap<AutoGuideOpenConfig>();
        // The server's open-day count is passed to the guide lookup along with each level.
        int serverOpenDays = ClientImport.getServerOpenDays(GameClient.game_client_.local_client_id_);
        if (openConfig != null)
        {
            // Only levels above the previous level are checked, up to and including the new one.
            // Example: PreLeadLevel 5 and CurLeadLevel 7 check levels 6 and 7, in that order. A
            // lookup result of -1 means that level has no guide, and every other id is passed on.
            for (int i = dialogData.PreLeadLevel + 1; i <= dialogData.CurLeadLevel; i++)
            {
                int id = openConfig.GetAutoGuideId(i, serverOpenDays);
                if (id != -1)
                {
                    GuideSys.GetInstance().SetAutoGuideId(id);
                }
            }
        }
        else
        {
            EldaRaCore.LogError("Debug :读取AutoGuideOpenConfig对应表失败");
        }
        LeadLevelUpConfigMap leadLevelUpConfigMap = TGLocalDataManager.getInstance().GetDataMap<LeadLevelUpConfigMap>();
        if (leadLevelUpConfigMap != null)
        {
            // This uses the same level range as the guide loop. If the map is missing,
            // configDataList keeps its current content, which is empty after Hide.
            configDataList = leadLevelUpConfigMap.GetLevelData(dialogData.PreLeadLevel + 1, dialogData.CurLeadLevel, true);
        }
        else
        {
            EldaRaCore.LogError("Debug : 找不到数据类  LeadLevelUpConfigMap");
        }
        // This counts the pending icon loads. CallBack decrements it once per finished load.
        m_remainCount = configDataList.Count;
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        // Without a resource manager the method returns before any load starts, so the dialog is
        // not shown.
        if (resMgr == null) return;
        if (configDataList.Count > 0)
        {
            for (int i = 0; i < configDataList.Count; i++)
            {
                // All loads share CallBack. CallBack only counts completions; it fetches each
                // material again by path once the last one arrives.
                resMgr.AnsycGetResourceByPath(configDataList[i].Icon, AssetType.AT_Material, new AssetBundleManager.BundleLoadedCallback(CallBack));
            }
        }
        else
        {
            // With no entries, CallBack is called directly. The counter goes from 0 to -1, which
            // passes the <= 0 test, so the dialog shows with no rows.
            CallBack(null);
        }
    }
    /// <summary>
    /// Completion handler for the icon loads. Example: with 3 entries the counter starts at 3, and
    /// only the third call brings it to 0 and builds the row data. The loaded object and extra
    /// params are ignored.
    /// </summary>
    void CallBack(UnityEngine.Object bundle, params object[] _params)
    {
        m_remainCount--;
        if (m_remainCount <= 0)
        {
            List<LevelUpOpenData> dataList = new List<LevelUpOpenData>();
            GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
            if (resMgr != null)
            {
                for (int i = 0; i < configDataList.Count; i++)
                {
                    LevelUpOpenData openData = new LevelUpOpenData();
                    // The material is read synchronously by path. This relies on the async load
                    // above having made it available.
                    openData.TextureIcon = resMgr.GetResourceByPath<Material>(configDataList[i].Icon);
                    openData.Title = configDataList[i].Title;
                    openData.Content = configDataList[i].Content;
                    openData.Content1 = configDataList[i].Content1;
                    dataList.Add(openData);
                }
            }
            // Close is passed here, not m_closeCall, so the two-second gate applies to the close
            // button.
            m_leadLevelUpDialog.SetData(m_dialogData, Close, dataList);
        }
    }
    /// <summary>
    /// 关闭对话框
    /// </summary>
    private void Close()
    {
        // Example: opened at time 10.0, a click at 11.5 does nothing and the dialog stays open,
        // while a click at 12.1 closes it.
        if (Time.time - m_openTime > 2.0f)
        {
            Hide();
            if (m_closeCall != null)
                m_closeCall();

            // This runs after the caller's callback, so the guide re-check sees any state that
            // callback changed.
            GuideSys.GetInstance().ReCheckGuide();
        }
    }
    //隐藏
    public void Hide()
    {
        // Both fields are reused by the next ShowLeadLevelUpDialog call, so they are reset here.
        m_dialogData = null;
        configDataList.Clear();
        m_leadLevelUpDialog.HideUI();
    }
    #endregion
}
/// <summary>
/// 主角升级对话框的UI
/// </summary>
public class LeadLevelUpDialogUI
{
    #region Name
    //关闭按键
    private const string m_bgBtnName = "Btn_CloseBg";
    //原主角等级
    private const string m_preLeadLevelName = "Label_PreLeadLevel";
    //新主角等级
    private const string m_curLeadLevelName = "Label_CurLeadLevel";
    //新主角战力
    private const string m_curPowerName = "Label_CurPower";
    //原主角战力
    private const string m_prePowerName = "Label_PrePower";
    //原主角伙伴上限等级
    private const string m_preHeroMaxLevelName = "Label_PreHeroMaxLevel";
    //新主角伙伴上限等级
    private const string m_curHeroMaxLevelName = "Label_CurHeroMaxLevel";
    //原伙伴最大血量
    private const string m_preHpMaxName = "Label_PreHpMax";
    //新伙伴最大血量
    private const string m_curHpMaxName = "Label_CurHpMax";
    #endregion
    #region Var
    //每个条目+的Y轴
    private const int m_perCountChangeY = 35;
    //点击Btn的回调
    private Action m_closeCall = null;
    //点击事件类型
    Dictionary<string, DialogEventType> m_btnNameTypeDic = new Dictionary<string, DialogEventType>()
        {
            {m_bgBtnName, DialogEventType.CloseBtn}
        };
    /// <summary>
    /// 主角升级对话框的预制
    /// </summary>
    GameObject m_dialogGO;
    /// <summary>
    /// The "Box" child is deactivated in the constructor and by HideUI, and activated again by
    /// SetData.
    /// </summary>
    GameObject m_box;
    //原主角等级
    UILabel m_preLeadLevel;
    //新主角等级
    UILabel m_curLeadLevel;
    //原主角战力
    UILabel m_prePower;
    //新主角战力
    UILabel m_curPower;
    //原主角伙伴上限
    UILabel m_preMaxLevel;
    //新主角伙伴上限
    UILabel m_curMaxLevel;
    //原主角血量
    UILabel m_preHpMax;
    //新主角血量
    UILabel m_curHpMax;
    //背景
    UISprite m_bgSprite;
    //默认高度
    private int m_defautHeight;

    //整个预期详细信息
    private GameObject m_infoGO;
    //整个预期详细信息默认Y信息
    private float m_defaultInfoPosY;
    //开启条目预制
    private GameObject m_levelOpenPrefab;
    //开启预期详细信息的分组信息
    private GameObject m_gridGO;
    //开启预期详细信息的分组
    private UIGrid m_grid;
    //开启条目UI类
    private List<LevelUpOpenBox> m_levelUpOpenList;
    #endregion

    #region Init
    /// <summary>
    /// Child objects are found by name. The info Y position and background height are captured once
    /// here, so each SetData call offsets from the original layout instead of adding to the
    /// previous call's offset.
    /// </summary>
    public LeadLevelUpDialogUI(GameObject dialogGO, GameObject levelOpenPrefab)
    {
        m_dialogGO = dialogGO;
        m_levelOpenPrefab = levelOpenPrefab;

        m_box = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Box");

        m_levelUpOpenList = new List<LevelUpOpenBox>();
        m_preLeadLevel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_preLeadLevelName);
        m_curLeadLevel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_curLeadLevelName);
        m_prePower = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_prePowerName);
        m_curPower = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_curPowerName);
        m_preMaxLevel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_preHeroMaxLevelName);
        m_curMaxLevel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_curHeroMaxLevelName);
        m_preHpMax = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_preHpMaxName);
        m_curHpMax = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_curHpMaxName);

        m_infoGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Info");
        m_defaultInfoPosY = m_infoGO.transform.localPosition.y;

        m_gridGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Grid_NextOpen");
        m_grid = m_gridGO.GetComponent<UIGrid>();

        m_bgSprite = TGCommonFunc.GetComponentByName<UISprite>(m_dialogGO, "Sprite_Bg");
        m_defautHeight = m_bgSprite.height;

        // Keeps the box hidden until SetData fills it.
        m_box.SetActive(false);

        // Every key in the name table is wired to the same handler. OnBtnClick then checks the
        // clicked object's name against the table.
        foreach (var item in m_btnNameTypeDic.Keys)
        {
            GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, item);
            TGCommonFunc.AddBtnMsg(btnGO, OnBtnClick);
        }
    }
    #endregion

    #region Public
    /// <summary>
    /// 设置对话框
    /// </summary>
    public void SetData(LeadLevelUpDialogData dialogData, Action closeCall, List<LevelUpOpenData> openDataList)
    {
        m_box.SetActive(true);

        m_closeCall = closeCall;

        m_preLeadLevel.text = dialogData.PreLeadLevel.ToString();
        m_curLeadLevel.text = dialogData.CurLeadLevel.ToString();
        m_prePower.text = dialogData.PrePower.ToString();
        m_curPower.text = dialogData.CurPower.ToString();
        m_preMaxLevel.text = dialogData.PreHeroMaxLevel.ToString();
        m_curMaxLevel.text = dialogData.CurHeroMaxLevel.ToString();
        m_preHpMax.text = dialogData.PreHpMax.ToString();
        m_curHpMax.text = dialogData.CurHpMax.ToString();

        m_dialogGO.SetActive(true);

        int i = 0;
        // Rows are reused across shows, and a new one is cloned under the grid only when the list
        // is too short. At most three rows are ever filled.
        while (i < openDataList.Count && i < 3)
        {
            if (i >= m_levelUpOpenList.Count)
            {
                LevelUpOpenBox openBox = new LevelUpOpenBox(PubMethod.GetInstanceGobyPrefab(m_levelOpenPrefab, m_gridGO));
                m_levelUpOpenList.Add(openBox);
            }
            m_levelUpOpenList[i].SetData(openDataList[i]);
            i++;
        }
        // Hides rows left over from a previous show that had more entries.
        while (i < m_levelUpOpenList.Count)
        {
            m_levelUpOpenList[i].Hide();
            i++;
        }
        // Asks the grid to lay its children out again on its next update.
        m_grid.repositionNow = true;
        // The same cap of three as the row loop. Example: 2 entries move the info block up by 70
        // and grow the background by twice the grid's cell height; 5 entries count as 3.
        int changeCount = Mathf.Clamp(openDataList.Count, 0, 3);
        m_infoGO.transform.localPosition = new Vector3(m_infoGO.transform.localPosition.x, m_defaultInfoPosY + changeCount * m_perCountChangeY);
        m_bgSprite.height = m_defautHeight + (int)m_grid.cellHeight * changeCount;
    }
    /// <summary>
    /// 隐藏UI
    /// </summary>
    public void HideUI()
    {
        if (m_dialogGO != null)
        {
            m_dialogGO.SetActive(false);
            m_box.SetActive(false);
        }
    }
    //点击事件
    void OnBtnClick(GameObject btnGO)
    {
        // Only objects whose name is in the table trigger the callback, and the table holds only
        // the close button.
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            if (m_closeCall != null)
            {
                m_closeCall();
            }
        }
    }
    #endregion
}
/// <summary>
/// 主角升级对话框的数据
/// </summary>
public class LeadLevelUpDialogData
{
    /// <summary>
    /// 原主角等级
    /// </summary>
    public int PreLeadLevel;
    /// <summary>
    /// 新主角等级
    /// </summary>
    public int CurLeadLevel;
    /// <summary>
    /// 原主角战力
    /// </summary>
    public int PrePower;
    /// <summary>
    /// 新主角战力
    /// </summary>
    public int CurPower;
    /// <summary>
    /// 原主角伙伴上限等级
    /// </summary>
    public int PreHeroMaxLevel;
    /// <summary>
    /// 新主角伙伴上限等级
    /// </summary>
    public int CurHeroMaxLevel;
    /// <summary>
    /// 原伙伴最大血量
    /// </summary>
    public int PreHpMax = 1000;
    /// <summary>
    /// 新伙伴最大血量
    /// </summary>
    public int CurHpMax = 2000;
}
/// <summary>
/// 新开放数据
/// </summary>
public class LevelUpOpenData
{
    /// <summary>
    /// 图片
    /// </summary>
    public Material TextureIcon = null;
    /// <summary>
    /// 标题
    /// </summary>
    public string Title = null;
    /// <summary>
    /// 内容
    /// </summary>
    public string Content = null;
    /// <summary>
    /// 内容
    /// </summary>
    public string Content1 = null;
}
/// <summary>
/// 开放条目
/// </summary>
public class LevelUpOpenBox
{
    private GameObject m_boxGO = null;
    private UITexture m_texture = null;
    private UILabel m_title = null;
    private UILabel m_content = null;
    private UILabel m_content1 = null;
    /// <summary>
    /// Looks up the icon and the three labels inside one cloned row.
    /// </summary>
    public LevelUpOpenBox(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_texture = TGCommonFunc.GetComponentByName<UITexture>(m_boxGO, "Texture_Icon");
        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Title");
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Content");
        m_content1 = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Content1");
    }
    public void SetData(LevelUpOpenData data)
    {
        m_boxGO.SetActive(true);
        // The main texture is cleared before the material is assigned, so the icon is drawn from
        // the material.
        m_texture.mainTexture = null;
        m_texture.material = data.TextureIcon;
        m_title.text = data.Title;
        m_content.text = data.Content;
        m_content1.text = data.Content1;
    }
    public void Hide()
    {
        m_boxGO.SetActive(false);
    }
}
