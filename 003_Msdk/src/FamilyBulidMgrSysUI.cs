/*
 * Builds and runs the family building management window. The constructor creates the main window
 * from a prefab dictionary and, under it, a confirm dialog, a workshop list, a level-up result
 * popup and a welfare panel, then wires buttons whose clicks go back to the IFamilyBuildMgr
 * callback. SetData is the main entry after that. For WorkShop and Welfare types it fills the
 * nested WorkShopPanel from the supplied data function; for other types it shows the nested
 * WelfarePanel with costs and the level-up button state. The level-up button passes the flag and
 * costs stored by the last such SetData to the callback, and the Submit button runs whatever
 * action ShowDialog stored. Destroy removes the whole hierarchy, and DestoryDuote drops every
 * cached reference, including those held by the two nested panels.
 */
using static GameClient;
using Proto;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ProtoBuf;

/// <summary>
/// Every GameObject this class instantiates is a child of m_ui, so all of them share its lifetime.
/// </summary>
public class FamilyBulidMgrSysUI
{
	#region ExtraUIBind    
    private GameObject m_ui = null;
    private GameObject m_closeGo = null;
    private UILabel m_closeLabel = null;
    private GameObject m_dialogGo = null;
    private GameObject m_closeDialog = null;
    private GameObject m_levelUpBtn = null;
    private GameObject m_buildUpParticleGo = null;
    private UISprite m_levelUpSpr = null;
    private UITexture m_build = null;
    private UISprite m_winBgClose = null;
    private UILabel m_buildCurLev = null;
    private UILabel m_buildNextLev = null;
    private UILabel m_levelUpLab = null;
    private UILabel m_curName = null;
    private UILabel m_dialogHufu = null;
    private UILabel m_dialogCoin = null;
    /// <summary>
    /// Red dot objects of the three tab buttons, keyed by the int value of FamilyFuncType;
    /// SetRetPoint sends any other key to the workshop panel.
    /// </summary>
    private Dictionary<int, GameObject> m_redPointDic = null;
    #endregion

    /// <summary>
    /// Copied from the last SetData call for a non-list building and passed unchanged to
    /// BuildLevelUp on click, together with m_costCoin and m_costStone.
    /// </summary>
    private bool m_canLevelUp = false;                      //是否可以升级
    private IFamilyBuildMgr m_callBack = null;               //回调
    private Action m_submitCall = null;                     //升级

    private WelfarePanel m_openUI = null;
    public WorkShopPanel m_workShopUI = null;
    private int m_costCoin = 0;                             //升级金币花费
    private int m_costStone = 0;                            //升级护符花费
    /// <summary>
    /// Returns the item list for a list type. It is set at the end of the constructor, and SetData
    /// returns early for WorkShop and Welfare while it is null.
    /// </summary>
    private Func<FamilyFuncType, List<WorkShopItemData>> m_getDatas = null;
    /// <summary>
    /// Window titles by building type, read by getCurName; a type not present here gives an empty
    /// title.
    /// </summary>
    private Dictionary<int, string> typeDic = new Dictionary<int, string>()
    {
        {(int)FamilyFuncType.Welfare,"军团福利"},
        {(int)FamilyFuncType.WorkShop,"研 究 所"},
        {(int)FamilyFuncType.Chamber,"大 本 营"},
    };
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="Dic">预设集合@param name="getdatas">得到数据方法</param>
    public FamilyBulidMgrSysUI(Dictionary<string, UnityEngine.Object> Dic, IFamilyBuildMgr callBack,Func<FamilyFuncType,List<WorkShopItemData>> getdata)
    {
        m_callBack = callBack;
        GameObject uiparent = EldaRaCore.GetIntance().GetUICameraGO();
        // Each prefab is looked up by its exact key, and a missing key makes the dictionary
        // indexer throw, so all six keys must be present.
        UnityEngine.Object UO = Dic["FamilySys/FamilyBulidMgrSys/FamilyBuildMgrSys"];
        m_ui = UnityEngine.Object.Instantiate(UO) as GameObject;
        PubMethod.DefineChildPosition(m_ui, uiparent);
        m_ui.name = UO.name;

        // The dialog, workshop panel, result popup and welfare panel are all parented to m_ui, so
        // destroying m_ui in Destroy removes them too.
        UO = Dic["FamilySys/FamilyBulidMgrSys/Dialog"];
        m_dialogGo = UnityEngine.Object.Instantiate(UO) as GameObject;
        PubMethod.DefineChildPosition(m_dialogGo,m_ui);
        m_dialogGo.name = UO.name;
        m_dialogGo.SetActive(false);

        UO = Dic["FamilySys/FamilyBulidMgrSys/WorkShopPanel"];
        GameObject workshopui = UnityEngine.Object.Instantiate(UO) as GameObject;
        PubMethod.DefineChildPosition(workshopui, m_ui);
        workshopui.name = UO.name;
        // The item prefab is not instantiated here; WorkShopPanel keeps it and clones it once per
        // entry in ShowUi.
        UO = Dic["FamilySys/FamilyBulidMgrSys/WorkShopItem"];
        m_workShopUI = new WorkShopPanel(workshopui, UO,callBack);

        UO = Dic["FamilySys/FamilyBulidMgrSys/BuildUpParticle"];
        m_buildUpParticleGo = UnityEngine.Object.Instantiate(UO) as GameObject;
        PubMethod.DefineChildPosition(m_buildUpParticleGo, m_ui);
        m_buildUpParticleGo.name = UO.name;

        UO = Dic["FamilySys/FamilyBulidMgrSys/WelfarePanel"];
        GameObject welfareUI = UnityEngine.Object.Instantiate(UO) as GameObject;
        PubMethod.DefineChildPosition(welfareUI, m_ui);
        welfareUI.name = UO.name;
        m_openUI = new WelfarePanel(welfareUI);

        // The Init calls must come after every instantiation above, because InitBtns reads labels
        // from m_buildUpParticleGo and InitBuildInfo finds its close button inside m_dialogGo.
        InitBtns();
        InitBuildInfo();
        InitDialog();
        // The window starts hidden; a caller has to call SetActive(true) to show it.
        SetActive(false);
        m_getDatas = getdata;
    }
    private void InitBtns()
    {
        // Created before the data map check, so the dictionary exists even when InitBtns returns
        // early.
        m_redPointDic = new Dictionary<int, GameObject>();

        FamilyLevelUpDataMap datamap = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>();
        // Without the level-up table nothing below runs: no tab, close or level-up handler is
        // bound, and the result popup labels stay null.
        if (datamap == null)
        {
            EldaRaCore.LogError("datamap is null!!");
            return;
        }

        //大本营
        FamilyLevelUpData data = datamap.GetFamilyLevelUpData(FamilyFuncType.Chamber);
        GameObject btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Chamber");
        UILabel label = TGCommonFunc.GetComponentByName<UILabel>(btn, "Label");
        // The tab keeps its prefab text when the table has no entry for this type. The normal
        // label and the white label always get the same name.
        if(data != null)
        {
            label.text = data.m_sysName;
        }
        label = TGCommonFunc.GetComponentByName<UILabel>(btn,"Label_white");
        if (data != null)
        {
            label.text = data.m_sysName;
        }
        GameObject sign = TGCommonFunc.GetGameObjectByName(btn, "Sprite_Point");
        // The click only reports the chosen tab type to the callback; this class changes no panel
        // itself until SetData is called.
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => { m_callBack.FamilyBuildType(FamilyFuncType.Chamber); }, UIButtonMsg.Trigger.OnClick, AudioType.ChangeTab);

        m_redPointDic.Add((int)FamilyFuncType.Chamber, sign);

        //军团福利
        data = datamap.GetFamilyLevelUpData(FamilyFuncType.Welfare);
        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Welfare");
        label = TGCommonFunc.GetComponentByName<UILabel>(btn, "Label");
        if(data != null)
        {
            label.text = data.m_sysName;
        }
        label = TGCommonFunc.GetComponentByName<UILabel>(btn,"Label_white");
        if (data != null)
        {
            label.text = data.m_sysName;
        }
        sign = TGCommonFunc.GetGameObjectByName(btn, "Sprite_Point");
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => { m_callBack.FamilyBuildType(FamilyFuncType.Welfare); }, UIButtonMsg.Trigger.OnClick, AudioType.ChangeTab);

        m_redPointDic.Add((int)FamilyFuncType.Welfare, sign);

        //研究所
        data = datamap.GetFamilyLevelUpData(FamilyFuncType.WorkShop);
        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_WorkShop");
        label = TGCommonFunc.GetComponentByName<UILabel>(btn, "Label");
        if(data != null)
        {
            label.text = data.m_sysName;
        }
        label = TGCommonFunc.GetComponentByName<UILabel>(btn,"Label_white");
        if (data != null)
        {
            label.text = data.m_sysName;
        }
        sign = TGCommonFunc.GetGameObjectByName(btn, "Sprite_Point");
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => { m_callBack.FamilyBuildType(FamilyFuncType.WorkShop); }, UIButtonMsg.Trigger.OnClick, AudioType.ChangeTab);

        m_redPointDic.Add((int)FamilyFuncType.WorkShop, sign);

        //关闭
        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Close");
        // Close and background both go to the callback's Destroy. InitDialog later registers
        // further handlers on these same two buttons that hide the dialog.
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => { m_callBack.Destroy(); });

        //背景
        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Background");
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => { m_callBack.Destroy(); });

        m_buildCurLev = TGCommonFunc.GetComponentByName<UILabel>(m_buildUpParticleGo, "Label_BuildCurLev");
        m_buildNextLev = TGCommonFunc.GetComponentByName<UILabel>(m_buildUpParticleGo, "Label_BuildNextLev");
        m_winBgClose = TGCommonFunc.GetComponentByName<UISprite>(m_buildUpParticleGo, "Sprite_BuildWinBg");
        // Clicking the result popup's background hides it early; otherwise it stays visible until
        // HideDialog or Destroy.
        TGCommonFunc.AddBtnMsg(m_winBgClose.gameObject, (GameObject ojb) =>
        {
            if (null != m_buildUpParticleGo)
            {
                m_buildUpParticleGo.SetActive(false);
            }
        });
        m_buildUpParticleGo.SetActive(false);

        //升级
        m_levelUpBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_LevelUp");
        // The lambda reads the three fields at click time. It uses the values from the most recent
        // SetData for a non-list building, or false, 0 and 0 if there has been none yet.
        TGCommonFunc.AddBtnMsg(m_levelUpBtn, (GameObject obj) => { m_callBack.BuildLevelUp(m_canLevelUp, m_costCoin, m_costStone); });
        m_levelUpSpr = TGCommonFunc.GetComponentByName<UISprite>(m_levelUpBtn,"Sprite");
        m_levelUpLab = TGCommonFunc.GetComponentByName<UILabel>(m_levelUpBtn,"Label");
    }
    /// <summary>
    /// 军团建设信息
    /// </summary>
    private void InitBuildInfo()
    {
        // SetData shows this Close node when the building is not open.
        m_closeGo = TGCommonFunc.GetGameObjectByName(m_ui, "Close");
        m_closeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_closeGo,"Label_des");
        //升级确认面板
        m_closeDialog = TGCommonFunc.GetGameObjectByName(m_dialogGo, "Button_CloseDialog");
        // This button hides only the dialog and leaves m_submitCall as it was.
        TGCommonFunc.AddBtnMsg(m_closeDialog, (GameObject obj) => { m_dialogGo.SetActive(false); });

        m_build = TGCommonFunc.GetComponentByName<UITexture>(m_ui, "Sprite_Build");
        m_curName = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_CurName");

    }

    private void InitDialog()
    {
        // These are the same Close and Background buttons bound in InitBtns; the handlers added
        // here also hide the dialog.
        GameObject btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Close");
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => {if (m_dialogGo != null) m_dialogGo.SetActive(false); });

        //背景
        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Background");
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => { if (m_dialogGo != null) m_dialogGo.SetActive(false); });

        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Cancel");
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => { if (m_dialogGo != null) m_dialogGo.SetActive(false); });

        // Submit does nothing until ShowDialog stores an action. After that, every click runs the
        // latest stored action, and this handler does not hide the dialog.
        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Submit");
        TGCommonFunc.AddBtnMsg(btn, (GameObject obj) => {if (m_submitCall != null) m_submitCall(); });

        m_dialogHufu = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGo, "Label_HuFu");
        m_dialogCoin = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGo, "Label_Coin");
    }

    /// <summary>
    /// 设置显示激活
    /// </summary>
    /// <param name="active"></param>
    public void SetActive(bool active)
    {
        // After Destroy, m_ui is null, so this becomes a no-op instead of touching a destroyed
        // object.
        if (m_ui != null)
        {
            m_ui.SetActive(active);
        }
    }

    /// <summary>
    /// 显示确认对话框
    /// </summary>
    public void ShowDialog(Action callBack,int familyCoinCost,int familyStoneCost)
    {
        // The action replaces any earlier one. The stone cost goes into the HuFu label and the
        // coin cost into the Coin label; for example, ShowDialog(a, 500, 20) shows 20 and 500.
        m_submitCall = callBack;
        //大本营面板确认对话框
        m_dialogGo.SetActive(true);
        m_dialogHufu.text = familyStoneCost.ToString();
        m_dialogCoin.text = familyCoinCost.ToString();
    }

    /// <summary>
    /// 隐藏确认对话框
    /// </summary>
    public void HideDialog()
    {
        // Coroutines are stopped through the shared core instance before the popup and the dialog
        // are hidden.
        EldaRaCore.GetIntance().StopAllCoroutine();
        //隐藏升级成功动画
        m_buildUpParticleGo.SetActive(false);
        //隐藏升级确认对话框
        m_dialogGo.SetActive(false);
    }

    /// <summary>
    /// 解构
    /// </summary>
    public void Destroy()
    {
        EldaRaCore.GetIntance().StopAllCoroutine();
        // Guarding on m_ui makes a second Destroy call do nothing, because DestoryDuote sets m_ui
        // to null.
        if (m_ui != null)
        {
            UnityEngine.Object.Destroy(m_ui);
            // References are cleared right after destruction is requested; the nested panels drop
            // their own references through their DestoryDuote.
            DestoryDuote();
        }
    }
    /// <summary>
    /// 解构引用
    /// </summary>
    public void DestoryDuote()
    {
        // Only drops references and destroys no GameObject, so calling it alone leaves the window
        // in the scene.
        m_ui = null;
        m_closeGo = null;
        m_closeLabel = null;
        m_dialogGo = null;
        m_closeDialog = null;
        m_levelUpBtn = null;
        m_buildUpParticleGo = null;
        m_levelUpSpr = null;
        m_build = null;
        m_winBgClose = null;
        m_buildCurLev = null;
        m_buildNextLev = null;
        m_levelUpLab = null;
        m_curName = null;
        m_dialogHufu = null;
        m_dialogCoin = null;
        if(m_redPointDic != null)
        {
            m_redPointDic.Clear();
            m_redPointDic = null;
        }
        if(m_openUI != null)
        {
            m_openUI.DestoryDuote();
            m_openUI = null;
        }
        if(m_workShopUI != null)
        {
            m_workShopUI.DestoryDuote();
            m_workShopUI = null;
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(FamilyBulidMgrData data)
    {
        // Both the data and the workshop panel are required; after DestoryDuote the panel is null
        // and the call returns at once.
        if (data == null || m_workShopUI == null)
        {
            return;
        }
        if (m_levelUpBtn != null)
            m_levelUpBtn.SetActive(data.m_showBtn);

        if (m_build != null)
        {
            // The texture is cleared so that the widget draws the material loaded from
            // "FamilySys/" plus m_build; for example, m_build "Build_1" loads "FamilySys/Build_1".
            m_build.mainTexture = null;
            m_build.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("FamilySys/" + data.m_build);
        }
        if(m_curName != null)
        {
            // The title comes from the callback's current type, not from data.m_type.
            m_curName.text = getCurName();
        }
        // WorkShop and Welfare both use the list panel. For them the welfare panel is hidden, and
        // the stored costs, open state and level-up flag keep their earlier values.
        if (data.m_type == FamilyFuncType.WorkShop || data.m_type == FamilyFuncType.Welfare)
        {
            // When no data function is set the method stops here, after the button, picture and
            // title have already been updated.
            if (m_getDatas == null)
            {
                return;
            }
            List<WorkShopItemData> datas = m_getDatas(data.m_type);
            m_workShopUI.ShowUi(data.m_type, datas);

            if (m_openUI != null)
            {
                m_openUI.HideUI();
            }
            // ShowUi fills the list before the panel is made visible.
            m_workShopUI.HideUI(true);
        }           
        else
        {
            // Any other type, such as Chamber, shows the welfare panel and stores the level-up
            // costs and flag.
            if (m_openUI != null)
            {
                m_openUI.HideUI(true);
            }
            m_workShopUI.HideUI();
            m_costCoin = data.m_costCoin;
            m_costStone = data.m_costStone;

            // The Close node shows when the building is not open, while the welfare panel, through
            // its own SetData, shows only when it is open.
            if (m_closeGo != null)
                m_closeGo.SetActive(!data.m_open);
            m_canLevelUp = data.m_canLevelUp;
            if (m_levelUpSpr != null)
                m_levelUpSpr.spriteName = data.m_canLevelUp?"button1" : "button1_0";

            if (m_levelUpLab != null)
                m_levelUpLab.color = data.m_canLevelUp ? FamilyBulidMgrSysPredefine.m_canClickColor : FamilyBulidMgrSysPredefine.m_noClickColor;

            if (m_openUI != null)
            {
                m_openUI.SetData(data);
            }
        }
    }
    /// <summary>
    /// 显示结果
    /// </summary>
    public void ShowResult()
    {
        //播放升级动画
        m_buildUpParticleGo.SetActive(true);
        // The previous level is the current family level minus one; for example, lev_ 5 shows 4级
        // and 5级. This overload therefore assumes the level has already risen.
        m_buildCurLev.text = (GameClient.game_client_.family_data_.lev_ - 1).ToString() + "级";
        m_buildNextLev.text = (GameClient.game_client_.family_data_.lev_).ToString() + "级";
    }
    /// <summary>
    /// Takes both levels from the caller instead of the family level; for example, (2, 3) shows 2级
    /// and 3级.
    /// </summary>
    public void ShowResult(int left,int right)
    {
        //播放升级动画
        m_buildUpParticleGo.SetActive(true);
        m_buildCurLev.text = (left.ToString() + "级");
        m_buildNextLev.text = ( right.ToString()+ "级");

    }

    public void SetRetPoint(FamilyFuncType type, bool active)
    {
        // The three tab types use their own red dots. Any other type is treated as a workshop gift
        // type and forwarded, which does nothing if no item with that gift type has been built.
        if(m_redPointDic.ContainsKey((int)type))
        {
            m_redPointDic[(int)type].SetActive(active);
        }
        else
        {
            if (m_workShopUI != null)
            {
                m_workShopUI.SetRedPoint((int)type, active);
            }
        }
    }
    IEnumerator EndPlay()
    {
        yield return new UnityEngine.WaitForSeconds(1.2f);
        //隐藏
        m_buildUpParticleGo.SetActive(false);
    }
    private void FreshRedPoints(List<FamilyFuncType> funcTypeList)
    {
    }


    private string getCurName()
    {
        string name = string.Empty;
        // GetType here is the callback interface's method returning the current building type,
        // since its result is assigned to a FamilyFuncType.
        FamilyFuncType type = m_callBack.GetType();
        if (typeDic.ContainsKey((int)type))
        {
            name = typeDic[(int)type];
        }
        return name;
    }
    /// <summary>
    /// Fills the level-up panel with the building level, resource bars, costs, limit text and up to
    /// four welfare lines. It does not destroy its GameObject itself.
    /// </summary>
    public class WelfarePanel
    {
        private GameObject m_ui = null;
        private UILabel m_curLev = null;
        private UISlider m_coin = null;
        private UILabel m_coinCount = null;
        private UISlider m_hufu = null;
        private UILabel m_hufuCount = null;
        private UILabel m_upLevHufu = null;
        private UILabel m_upLevCoin = null;
        private UILabel m_upLevDes = null;
        private List<GameObject> m_welfareList = null;

        public WelfarePanel(GameObject go)
        {
            m_ui = go;
            Transform nodesGo = TGCommonFunc.GetGameObjectByName(m_ui, "Welfares").transform;

            m_welfareList = new List<GameObject>();
            // Slots are found by name, Item_0 up to Item_(n-1), where n is the child count of
            // Welfares, so the slot names must follow this sequence.
            for (int i = 0; i < nodesGo.childCount; i++)
            {
                GameObject item = TGCommonFunc.GetGameObjectByName(nodesGo.gameObject, "Item_" + i);
                m_welfareList.Add(item);
            }
            m_curLev = TGCommonFunc.GetComponentByName<UILabel>(m_ui,"Label_CurLev");
            m_coin = TGCommonFunc.GetComponentByName<UISlider>(m_ui,"Slider_Coin");
            m_coinCount = TGCommonFunc.GetComponentByName<UILabel>(m_ui,"Label_Coin");
            m_hufu = TGCommonFunc.GetComponentByName<UISlider>(m_ui, "Slider_HuFu");
            m_hufuCount = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_HuFu");
            m_upLevHufu = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "label_upLevHufu");
            m_upLevCoin = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "label_upLevCoin");
            m_upLevDes = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_LevLimit");
        }

        public void SetData(FamilyBulidMgrData data)
        {
            if (m_ui != null && data != null)
            {
                // Visibility follows data.m_open and overrides the HideUI(true) done just before
                // by the outer SetData.
                m_ui.SetActive(data.m_open);
                SFamily_FamilyInfo_Pack family_data = game_client_.family_data_;
                SFamily_Active family_active = game_client_.family_active_;
                // Only the level label depends on family_data_; every other field is filled even
                // when it is null.
                if(family_data != null)
                {
                    SFamily_Active.Family_Build_Def def = (SFamily_Active.Family_Build_Def)FamilyBulidMgrData.GetBuildDefIndex(data.m_type);
                    // The chamber shows the family level in this panel. Other buildings read their
                    // level from family_active_.
                    int lev = (def == SFamily_Active.Family_Build_Def.fbf_chamber)? (int)family_data.lev_ : family_active.GetBuildLev(def);
                    m_curLev.text = lev.ToString() + "级";
                }
                // The sliders take the have values directly, while the counts and costs arrive as
                // preformatted strings.
                m_coin.value = data.m_coinHave;
                m_hufu.value = data.m_hufuHave;
                m_coinCount.text = data.m_curCoin;
                m_hufuCount.text = data.m_curHufu;
                m_upLevDes.text = data.m_des;
                m_upLevCoin.text = data.m_coinCost;
                m_upLevHufu.text = data.m_hufuCost;
                // The list must not be longer than the number of slots found in the constructor.
                // With 2 entries, Item_0 and Item_1 get text and are shown, and Item_2 and Item_3
                // are hidden. When the list is null, every slot keeps its previous state.
                if (data.m_upLevWelfareList != null)
                {
                    for (int i = 0; i < data.m_upLevWelfareList.Count; i++)
                    {
                        GameObject item = m_welfareList[i];
                        item.SetActive(true);
                        UILabel label = TGCommonFunc.GetComponentByName<UILabel>(item, "Label_Des");
                        label.text = data.m_upLevWelfareList[i];
                    }
                    int length = data.m_upLevWelfareList.Count;
                    for (int i = length; i < 4; i++)
                    {
                        m_welfareList[i].SetActive(false);
                    }
                }
            }

        }

        /// <summary>
        /// The default hides the panel; HideUI(true) shows it, which is how the outer SetData uses
        /// it.
        /// </summary>
        public void HideUI(bool active = false)
        {
            if (m_ui != null)
            {
                m_ui.SetActive(active);
            }
        }


        /// <summary>
        /// Clears references only; the GameObject itself is destroyed along with the outer m_ui.
        /// </summary>
        public void DestoryDuote()
        {
            m_ui = null;
            m_curLev = null;
            m_coin = null;
            m_coinCount = null;
            m_hufu = null;
            m_hufuCount = null;
            m_upLevHufu = null;
            m_upLevCoin = null;
            m_upLevDes = null;
            if (m_welfareList != null)
            {
                m_welfareList.Clear();
                m_welfareList = null;
            }
        }
    }
    /// <summary>
    /// Shows one clickable item per entry in a table under a scroll view and passes clicks on
    /// activated items to m_elementUI.
    /// </summary>
    public class WorkShopPanel
    {
        private GameObject m_ui = null;
        private UITable m_table = null;
        private UIPanel m_scroll = null;
        private UnityEngine.Object m_itemUo = null;
        private Dictionary<int,GameObject> m_redPoint = null;
        public ElementPanel m_elementUI = null;
        /// <summary>
        /// Scroll position and clip offset recorded at construction; ShowUi uses them to reset the
        /// scroll each time the list is rebuilt.
        /// </summary>
        private float posY = 0;
        private float offsetY = 0;
        public WorkShopPanel(GameObject parent, UnityEngine.Object UO, IFamilyBuildMgr call)
        {
            m_itemUo = UO;
            m_ui = parent;
            m_scroll = TGCommonFunc.GetComponentByName<UIPanel>(parent, "Scroll View");
            posY = m_scroll.transform.localPosition.y;
            offsetY = m_scroll.clipOffset.y;
            m_table = TGCommonFunc.GetComponentByName<UITable>(m_ui, "Table");
            // Starts hidden; the outer SetData shows it with HideUI(true).
            m_ui.SetActive(false);
            m_elementUI = new ElementPanel(m_ui,call);
            m_redPoint = new Dictionary<int, GameObject>();
        }

        public void ShowUi(FamilyFuncType type,List<WorkShopItemData> datas)
        {
            //destroy
            if (m_table.transform.childCount > 0)
            {
                // Every existing child is destroyed before the new items are created.
                for (int i = 0; i < m_table.transform.childCount; i++)
                {
                    GameObject del = m_table.transform.GetChild(i).gameObject;
                    UnityEngine.Object.Destroy(del);
                }
            }
            //create
            for (int i = 0; i < datas.Count; i++)
            {
                WorkShopItemData data = datas[i];
                GameObject item = null;
                item = UnityEngine.Object.Instantiate(m_itemUo) as GameObject;
                PubMethod.DefineChildPosition(item, m_table.gameObject);
                item.name = m_itemUo.name;
                UITexture icon = TGCommonFunc.GetComponentByName<UITexture>(item,"ItemIcon");
                GameObject open =TGCommonFunc.GetGameObjectByName(item, "Open");
                // data is declared inside the loop, so each closure sees its own entry. Locked
                // items show a message and open nothing.
                TGCommonFunc.AddBtnMsg(item, (GameObject btn) => 
                {
                    if (data.m_activate == 0)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("未达到升级条件喔~");
                        return;
                    }
                    SucShowItemUI(data);
                });
                GameObject close = TGCommonFunc.GetGameObjectByName(item, "Close");
                icon.mainTexture = null;
                icon.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("FamilySys/"+data.m_icon);

                // Red dots are keyed by gift type. A later item with the same gift type replaces
                // the earlier entry, and entries from earlier calls stay until they are
                // overwritten.
                if (m_redPoint.ContainsKey((int)data.m_giftType))
                {
                    m_redPoint[(int)data.m_giftType] = TGCommonFunc.GetGameObjectByName(item, "Sprite_Point");
                }
                else
                {
                    m_redPoint.Add((int)data.m_giftType, TGCommonFunc.GetGameObjectByName(item, "Sprite_Point"));
                }
                open.SetActive(data.m_activate != 0);
                close.SetActive(data.m_activate == 0);
            }
            // The scroll is reset to the recorded offsets; with posY 100, the view is placed at y
            // 97.
            m_scroll.clipOffset = new Vector2(0, offsetY);
            m_scroll.transform.localPosition = new Vector3(m_scroll.transform.localPosition.x, posY- 3, m_scroll.transform.localPosition.z);
            // repositionNow makes the table lay out its children again with the new items.
            m_table.repositionNow = true;
        }

        public void HideUI(bool active = false)
        {
            if (m_ui != null)
            {
                m_ui.SetActive(active);
            }
        }
        public void SucShowItemUI(WorkShopItemData data)
        {
            m_elementUI.SetData(data);
        }

        public void SetRedPoint(int type,bool active)
        {
            // The null check also covers dots whose item was destroyed by a later ShowUi, since a
            // destroyed Unity object compares equal to null.
            if(m_redPoint.ContainsKey(type) && m_redPoint[type] != null)
            {
                m_redPoint[type].SetActive(active);
            }
        }
        public void DestoryDuote()
        {
            // m_redPoint is not cleared here; only the scene references and the element panel's
            // references are dropped.
            m_ui = null;
            m_table = null;
            m_scroll = null;
            m_itemUo = null;
            if(m_elementUI != null)
            {
                m_elementUI.DestoryDuote();
                m_elementUI = null;
            }
        }
    }
}
