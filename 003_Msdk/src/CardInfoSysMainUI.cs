/*
 * Builds and drives the card information screen. It instantiates the CardInfoSys prefab under a
 * parent, finds child objects by name and creates sub-panel objects that each own part of the
 * layout. The constructor's type argument picks one of two layouts: EquipCase builds the equipment
 * panel and pet UI and hides the tab row, while any other type builds the property, skill and
 * destiny panels with their tab toggles and red-point markers. Most public setters forward data
 * straight to one sub-panel, so calling a setter for a panel the chosen layout did not create hits
 * a null field. Tab, arrow and back clicks are reported through the ICardInfoSystem callback, and
 * DestroyUI releases every panel and then the root object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//---------------------------------------------------------
public class CardInfoSysMainUI: IInteractedSysUiCallback
{
    /// <summary>
    /// Resource path passed to PubMethod.GetInstanceGObyPath to create m_mainUIGo; the other
    /// constants are names of child objects looked up under it.
    /// </summary>
    private const string m_cardInfoSysMainUI = "CardInfoSys/CardInfoSys";
    private const string m_backBtnStr = "Button_Back";
    private const string m_leftBtnStr = "Button_Left";
    private const string m_rightBtnStr = "Button_Right";
    private const string m_propCaseGoStr = "CardInfoPropCase";// 属性
    private const string m_skillCaseGoStr = "CardInfoSkillCase";// 技能
    private const string m_destinyCaseGoStr = "CardInfoDestinyCase";//缘分
    private const string m_equipCaseGoStr = "CardInfoWeaponCase";// 装备
    private const string m_starCaseGoStr = "CardInfoStarCase";//头像类
    private const string m_showCaseGoStr = "CardInfoShowCase";// 展示类
    private const string m_labelStr = "Label";//技能类型名字

    public GameObject m_mainUIGo;

    /// <summary>
    /// 按钮切换按钮
    /// </summary> 
    private GameObject m_leftBtn;
    private GameObject m_rightBtn;

    private GameObject box_bb;
	
    // item list
    private CardLeftPanelUI m_leftPanelUI;
    private CardPropPanelUI m_propPanelUI;
    private CardSkillPanelUI m_skillPanelUI;
    private CardStarUpCheckDialog m_checkDialog;
    private CardEquipPanelUI m_equipPanelUI;
    private CardPropValueEffectUI m_propValueEffectUI;
    private List<UIToggle> m_toggleList;
    private List<UILabel> m_toggleLabelList;
    /// <summary>
    /// Maps each tab toggle's object name to the function type it shows. It drives toggle discovery
    /// in the constructor, the name check in OnSelectToggle and the panel lookup in SetTogglesInfo,
    /// and being static it is shared by every instance.
    /// </summary>
    private static readonly Dictionary<string, CardInfoSysFuncType> m_funcTypeDic =  new Dictionary<string, CardInfoSysFuncType> 
    { {"Toggle_Prop", CardInfoSysFuncType.PropCase}, 
      {"Toggle_Skill", CardInfoSysFuncType.SkillCase},
      {"Toggle_Destiny", CardInfoSysFuncType.DestinyCase} };
    /// <summary>
    /// Despite its name, this is keyed by function type cast to int and holds the content panel
    /// (prop, skill or destiny case) that SetTogglesInfo shows or hides.
    /// </summary>
    private Dictionary<int, GameObject> m_toggleNameToGoDic;
    /// <summary>
    /// Keyed by function type cast to int and holding the toggle button object for that type; only
    /// toggles that were found get an entry.
    /// </summary>
    private Dictionary<int, GameObject>  m_toggleBtnToGoDic;
    private CardDestinyPanelUI m_destinyPanelUI;
    private CardDestinyOnLeftUI m_destinyOnLeftUi;
    private CardDestinyItemDetailUI m_destinyItemDetailUi;
    /// <summary>
    /// Set from the constructor argument, then overwritten by SetTogglesInfo whenever a visible
    /// toggle is on; in the equipment layout it keeps the given value.
    /// </summary>
    private CardInfoSysFuncType m_curFuncType;

    private ICardInfoSystem m_callBack;
    private UIGrid m_toggleBtnGrid;

    /// <summary>
    /// Red tip sprite for each function type (cast to int), found under each toggle as
    /// Sprite_RedTip.
    /// </summary>
    private Dictionary<int, GameObject> m_redPointDic;

    CardPetInfoOnLeftUI m_cardPetInfoOnLeftUI;

    public CardInfoSysMainUI(GameObject parent, ICardInfoSystem callBack,
            List<CardInfoHeroData> heroDataList, Material material, CardInfoSysFuncType type)
    {
        m_callBack = callBack;
        m_curFuncType = type;
        m_mainUIGo = PubMethod.GetInstanceGObyPath(m_cardInfoSysMainUI, parent);
        GameObject backBtn = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_backBtnStr);
        // 箭头按钮
        m_leftBtn = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_leftBtnStr);
        m_rightBtn = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_rightBtnStr);
        // Both arrows share OnArrowBtn, which tells them apart by comparing the clicked object
        // with m_leftBtn.
        TGCommonFunc.AddBtnMsg(m_leftBtn,
            new UIMsgDelegate(OnArrowBtn), UIButtonMsg.Trigger.OnClick, AudioType.HomePage);
        TGCommonFunc.AddBtnMsg(m_rightBtn,
            new UIMsgDelegate(OnArrowBtn), UIButtonMsg.Trigger.OnClick, AudioType.HomePage);

        GameObject leftPanelParent = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_showCaseGoStr);
        m_leftPanelUI = new CardLeftPanelUI(leftPanelParent,
            callBack, heroDataList, material, type);
        //第二层的按钮       
        m_toggleBtnGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_mainUIGo, "FuncCaseToggles");

        box_bb = TGCommonFunc.GetGameObjectByName(m_mainUIGo, "box_bb");
        // Starts hidden, and only Setbox_bb changes it afterwards.
        Setbox_bb(false);

        if ( m_curFuncType == CardInfoSysFuncType.EquipCase)
        {
            GameObject checkDialog = TGCommonFunc.GetGameObjectByName(m_mainUIGo, "CardStarUpCheckDialog");
            if (null != checkDialog)
            {
                checkDialog.SetActive(false);
            }

            // The equipment layout has no tabs, so the toggle row is hidden and m_toggleList,
            // m_redPointDic and both tab dictionaries stay null.
            m_toggleBtnGrid.gameObject.SetActive(false);
            GameObject propEffect = TGCommonFunc.GetGameObjectByName(m_mainUIGo, "PropValueEffect");
            if(null != propEffect)
            {
                propEffect.SetActive(false);
            }
            GameObject equipCase = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_equipCaseGoStr);
            m_equipPanelUI = new CardEquipPanelUI(equipCase, callBack);

            //更换宠物UI
            m_cardPetInfoOnLeftUI = new CardPetInfoOnLeftUI(m_mainUIGo, callBack);

            // The pet UI is enabled only when the check returns null or an empty string.
            bool isSysOpen = string.IsNullOrEmpty(PubMethod.CheckSysOpenWithWarningString(GameClient.ELimitSystemType.ChangePetSys, true, true));
            m_cardPetInfoOnLeftUI.Enable(isSysOpen);
        }
        else
        {
            GameObject propCase = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_propCaseGoStr);
            m_propPanelUI = new CardPropPanelUI(propCase, callBack);
            GameObject skillCase = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_skillCaseGoStr);
            m_skillPanelUI = new CardSkillPanelUI(skillCase, callBack);

            GameObject destinyCase = TGCommonFunc.GetGameObjectByName(m_mainUIGo, m_destinyCaseGoStr);
            m_destinyPanelUI = new CardDestinyPanelUI(destinyCase, callBack);
            m_propValueEffectUI = new CardPropValueEffectUI(m_mainUIGo);
            // check dialog
            m_checkDialog = new CardStarUpCheckDialog(m_mainUIGo);
            #region 下面触发临时作为头像框来显示状态的toggle按键
            //第二层的按钮       
            m_toggleBtnGrid.gameObject.SetActive(true);
            m_toggleList = new List<UIToggle>();
            m_toggleLabelList = new List<UILabel>();

            // Panels are keyed by function type so that SetTogglesInfo can show the one whose
            // toggle is on.
            m_toggleNameToGoDic = new Dictionary<int, GameObject>{{(int)CardInfoSysFuncType.PropCase,
            propCase},{(int)CardInfoSysFuncType.SkillCase,skillCase},{(int)CardInfoSysFuncType.DestinyCase, destinyCase}};

            m_toggleBtnToGoDic = new Dictionary<int, GameObject>();
            m_redPointDic = new Dictionary<int, GameObject>();

            GameObject toggleGo = null, redCGo = null;
            UIToggle toggleItem = null;
            UILabel toggleLabel = null;

            if (m_funcTypeDic != null)
            {
                // Toggles missing from the prefab are skipped, so the lists can hold fewer than
                // three entries. m_toggleLabelList gets an entry even when the label lookup fails,
                // while m_toggleList only gets objects that carry a UIToggle.
                foreach (var item in m_funcTypeDic)
                {
                    toggleGo = TGCommonFunc.GetGameObjectByName(m_mainUIGo, item.Key);
                    if (toggleGo)
                    {
                        m_toggleBtnToGoDic.Add((int)item.Value, toggleGo);
                        redCGo = TGCommonFunc.GetGameObjectByName(toggleGo, "Sprite_RedTip");
                        m_redPointDic.Add((int)item.Value, redCGo);
                        toggleItem = toggleGo.GetComponent<UIToggle>();
                        if (toggleItem != null)
                        {
                            m_toggleList.Add(toggleItem);
                        }
                        toggleLabel = TGCommonFunc.GetComponentByName<UILabel>(toggleGo, m_labelStr);
                        m_toggleLabelList.Add(toggleLabel);
                        TGCommonFunc.AddBtnMsg(toggleGo, new UIMsgDelegate(OnSelectToggle),
                            UIButtonMsg.Trigger.OnClick, AudioType.Tab);
                    }
                }
            }
            // The destiny red tip starts hidden. This indexes by the destiny type directly, so it
            // throws KeyNotFoundException if Toggle_Destiny was not found above.
            m_redPointDic[(int)m_funcTypeDic["Toggle_Destiny"]].SetActive(false);
            // The initial type must be one of the three tab types, or this lookup throws. The call
            // turns that toggle on and shows its panel.
            SetTogglesInfo(m_toggleBtnToGoDic[(int)m_curFuncType]);
            #endregion


            // 缘分页面左侧信息
            m_destinyOnLeftUi = new CardDestinyOnLeftUI(leftPanelParent);


            // Clicking the destiny summary on the left acts like clicking the destiny tab.
            TGCommonFunc.AddBtnMsg(m_destinyOnLeftUi.gameObject, (go)=>{
                OnSelectToggle(TGCommonFunc.GetGameObjectByName(m_mainUIGo,"Toggle_Destiny"));
                                        }, 
                                   UIButtonMsg.Trigger.OnClick,
                                   AudioType.HomePage );
        }
        // back btn
        TGCommonFunc.AddBtnMsg(backBtn,
            new UIMsgDelegate(OnBackToLastSys), UIButtonMsg.Trigger.OnClick, AudioType.HomePage);

    }

    /// <summary>
    /// Does nothing once DestroyUI has cleared m_mainUIGo.
    /// </summary>
    public void Enable(bool enable)
    {
        if (m_mainUIGo != null)
        {
            m_mainUIGo.SetActive(enable);
        }

    }

    /// <summary>
    /// This is an explicit interface implementation, so callers holding IInteractedSysUiCallback
    /// reach DestroyUI through Destroy.
    /// </summary>
    void IInteractedSysUiCallback.Destroy()
    {
        DestroyUI();
    }
    /// <summary>
    /// Destroys each sub-panel and clears its field, skipping any panel the chosen layout never
    /// created; a second call finds the fields null and destroys nothing. The equipment panel's two
    /// timers are killed before the panel itself is destroyed, and the root object goes last, after
    /// the panels built from it.
    /// </summary>
    public void DestroyUI()
    {

        if (m_propValueEffectUI != null)
        {
            m_propValueEffectUI.Destroy();
            m_propValueEffectUI = null;
        }
        m_leftBtn = null;
        m_rightBtn = null;
        if (m_leftPanelUI != null)
        {
            m_leftPanelUI.Destroy();
            m_leftPanelUI = null;
        }
        if (m_propPanelUI != null)
        {
            m_propPanelUI.Destroy();
            m_propPanelUI = null;
        }
        if (m_skillPanelUI != null)
        {
            m_skillPanelUI.DestroyUI();
            m_skillPanelUI = null;
        }
        if (m_checkDialog != null)
        {
            m_checkDialog.Destroy();
            m_checkDialog = null;
        }
        if (m_equipPanelUI != null)
        {
            TimerHelper.KillTimer(m_equipPanelUI.m_timerID);
            TimerHelper.KillTimer(m_equipPanelUI.m_timerID_0);
            m_equipPanelUI.Destroy();
            m_equipPanelUI = null;
        }
        if (m_toggleList != null)
        {
            int count = m_toggleList.Count;
            for (int i = 0; i < count; i++)
            {
                m_toggleList[i] = null;
            }
            m_toggleList = null;
        }
        if (m_toggleLabelList != null)
        {
            int count = m_toggleLabelList.Count;
            for (int i = 0; i < count; i++)
            {
                m_toggleLabelList[i] = null;
            }
            m_toggleLabelList = null;
        }
        
        if (m_toggleNameToGoDic != null)
        {
            m_toggleNameToGoDic.Clear();
            m_toggleNameToGoDic = null;
        }
        if (m_redPointDic != null)
        {
            m_redPointDic.Clear();
            m_redPointDic = null;
        }
        m_callBack = null;

        if (m_destinyPanelUI != null)
        {
            m_destinyPanelUI.Destroy();
            m_destinyPanelUI = null;
        }

        if (m_destinyOnLeftUi != null)
        {
            m_destinyOnLeftUi.Destroy();
            m_destinyOnLeftUi = null;
        }

        if (m_destinyItemDetailUi != null)
        {
            m_destinyItemDetailUi.Destroy();
            m_destinyItemDetailUi = null;
        }

        m_toggleBtnGrid = null;


        if(m_cardPetInfoOnLeftUI != null)
        {
            m_cardPetInfoOnLeftUI.Destroy();
            m_cardPetInfoOnLeftUI = null;
        }
        if (m_mainUIGo != null)
        {
            UnityEngine.Object.Destroy(m_mainUIGo);
            m_mainUIGo = null;
        }
    }
    /// <summary>
    /// Does nothing in the equipment layout, where the skill panel is absent.
    /// </summary>
    public void ReworkSkillToggle(int id)
    {
        if (m_skillPanelUI != null)
        {
            m_skillPanelUI.ReworkSkillToggle(id);
        }
    }

    public void Setbox_bb(bool bo) 
    {
        if (box_bb!=null)
        {
            box_bb.SetActive(bo);
        }
    }

    /// <summary>
    /// Usable only in the tabbed layout, where m_toggleList exists. activeList is read by position
    /// in m_toggleList, so it needs at least as many entries as there are toggles. The property red
    /// tip is always hidden. The skill red tip follows LazyUpChecker.CheckCardSkill for the card
    /// found in the card bag, and an unknown cardId leaves it hidden.
    /// </summary>
    public void SetToggleBtnActive(List<bool>  activeList, int cardId)
    {
        for (int i = 0; i < m_toggleList.Count; i++)
        {
            m_toggleList[i].gameObject.SetActive(activeList[i]);
        }
        m_redPointDic[(int)CardInfoSysFuncType.PropCase].SetActive(false);
        bool isRed = false;
        var gameCard = EldaRaCore.GetIntance().card_bag_.getGameCard(cardId);
        if (gameCard != null)
        {
            List<GameClient.ESkillSlot> skillSlot;
            isRed = LazyUpChecker.CheckCardSkill(gameCard, out skillSlot, true);
        }
        m_redPointDic[(int)CardInfoSysFuncType.SkillCase].SetActive(isRed);
    }

    //属性-升级 红点
    public void SetUpgradeRedPoint(bool active)
    {
        // Needs the tabbed layout, because m_propPanelUI is null in the equipment layout.
        m_propPanelUI.ShowRedPoint(active);
    }
    //  Toggle按钮
    public void SetSelectPanel(CardInfoSysFuncType type)
    {
        // prevFuncType is read before SetTogglesInfo because that call overwrites m_curFuncType.
        // OnToggleClick then fires only when the requested type differs from the one held before
        // the call.
        CardInfoSysFuncType prevFuncType = m_curFuncType;
        SetTogglesInfo(m_toggleBtnToGoDic[(int)type]);
        if (prevFuncType != type)
        {
            m_curFuncType = type;
            m_callBack.OnToggleClick();
        }
    }

    // 概要界面左侧信息
    public void SetLeftPanelData(CardInfoLeftPanelData data, CardInfoSysFuncType type,int _level,bool _isShow,int cost_coin_)
    {
        m_leftPanelUI.SetLeftPanelData(data, type);
        m_leftPanelUI.SetLevel(_level,_isShow, cost_coin_);
    }

    public void SetPetInfo(Dictionary<int, CardEquipmentData> equipmentPetDic, int cardId)
    {
        // Only the equipment layout creates the pet UI, so in the other layout this does nothing.
        if(m_cardPetInfoOnLeftUI != null)
        {
            m_cardPetInfoOnLeftUI.SetData(equipmentPetDic, cardId);
        }
    }

    //-------------- 缘分
    public void SetDestinyPanelData(List<CardDestinyItemData> datas)
    {
        m_destinyPanelUI.SetData(datas);
    }

    public void SetDestinyInofOnLeft(List<string> names)
    {
        m_destinyOnLeftUi.SetData(names);
    }


    void EnableDestinyToggleBtn(bool enable)
    {
        for (int i = 0; i < m_toggleList.Count; i++)
        {
            // Matches by the toggle's object name, the same name used as a key in m_funcTypeDic.
            if (m_toggleList[i].name.Equals("Toggle_Destiny"))
            {
                m_toggleList[i].gameObject.SetActive(enable); 
            }
        }
        // Re-lays out the toggle row after the destiny toggle's visibility changes.
        m_toggleBtnGrid.Reposition() ;
    }

    void EnableDestinyInfoOnLeft(bool enable)
    {
        m_destinyOnLeftUi.Enable (enable);
    }
    /// <summary>
    /// Keeps the left-side destiny summary and the destiny tab shown or hidden together.
    /// </summary>
    public void EnableDestinyInfo(bool enable)
    {
        EnableDestinyInfoOnLeft(enable);
        EnableDestinyToggleBtn(enable);
    }

    public void SetDestinyDetail(CardDestinyItemDetailData data)
    {
        // The detail view is created under the root object on first use and reused afterwards;
        // DestroyUI releases it if it was ever made.
        if (m_destinyItemDetailUi == null)
        {
            m_destinyItemDetailUi = new CardDestinyItemDetailUI(m_mainUIGo);
        }

        m_destinyItemDetailUi.SetData (data);
    }

    public void SetHeroDataList(List<CardInfoHeroData> heroDataList)
    {
        m_leftPanelUI.SetHeroDataList(heroDataList);
    }
    public void ShowAnimationGo(Action callBack)
    {
        m_leftPanelUI.ShowAnimationGo(callBack);
    }

    public void OnLeftPanelEquiped(GameClient.EEquipIndex index)
    {
        m_leftPanelUI.OnEquiped(index);
    }

    public void OnLeftPanelEquiped(List<GameClient.EEquipIndex > list)
    {
        m_leftPanelUI.OnEquiped(list);
    }

    public void OnLeftPanelStarUp()
    {
        m_leftPanelUI.OnStarUp();
    }

    public void OnLeftPanelHideEquiped()
    {
        if (m_leftPanelUI != null)
        {
            m_leftPanelUI.HideEquiped();
        }
    }
    public void SetSelectHeroInfo(int cardID)
    {
        m_leftPanelUI.SetSelectHeroInfo(cardID);
    }

    public void SetPropPanelData(CardPropPanelData data)
    {
        m_propPanelUI.SetCardPropData(data);
    }

    public void SetPropFightNum(int fightNum)
    {
        m_propPanelUI.SetFightNum(fightNum);
    }

    public void SetEuipPanelData(GameCard gameCard,bool updata=false,byte type=0,List<byte> equip_slots=null)
    {
        // Null-checked, so it does nothing in the tabbed layout, where no equipment panel exists.
        if (m_equipPanelUI != null)
            m_equipPanelUI.SetCardEquipData(gameCard,updata,type,equip_slots);
    }
    public void EquipDropStar()
    {
        if (m_equipPanelUI != null)
            m_equipPanelUI.EquipDropStar();
    }

    public void SetSkillPanelData(CardSkillPanelData data)
    {
        m_skillPanelUI.SetSkillPanelData(data);
    }

    public void SkillPointValue(string skillPoint, string skillTime,int cardId)
    {
        m_skillPanelUI.SkillPointValue(skillPoint, skillTime);
        // Same red-point update as SetToggleBtnActive: the property tip is turned off, and the
        // skill tip is set from CheckCardSkill, staying hidden when the card is not in the bag.
        m_redPointDic[(int)CardInfoSysFuncType.PropCase].SetActive(false);
        bool isRed= false;
        var gameCard = EldaRaCore.GetIntance().card_bag_.getGameCard(cardId);
        if (gameCard != null)
        {
            List<GameClient.ESkillSlot> skillSlot;
            isRed = LazyUpChecker.CheckCardSkill(gameCard, out skillSlot, true);
        }
        m_redPointDic[(int)CardInfoSysFuncType.SkillCase].SetActive(isRed);
    }

    public void StarUpParticle()
    {
        m_skillPanelUI.StarUpParticle();
    }

    public void ShowCheckDialog(Action callBack, string cost)
    {
        m_checkDialog.ShowDialog(callBack, cost);
    }

    public void HideCheckDialog()
    {
        m_checkDialog.HideDialog();
    }
    public CardInfoSysFuncType GetFuncType()
    {
        return m_curFuncType;
    }

    public void SetTextList(List<string> textList, Action callBack)
    {
        m_propValueEffectUI.SetTextList(textList, callBack);
    }
    /// <summary>
    /// First turns on the toggle whose object name matches go and leaves the others as they are;
    /// with go null, nothing is turned on. Then each toggle's panel is shown only if that toggle is
    /// on and itself active. The last such toggle in list order sets m_curFuncType and the arrows,
    /// which are hidden only for StarCase. For example, with Toggle_Skill on and active, the skill
    /// case is shown, the prop and destiny cases are hidden, and m_curFuncType becomes SkillCase.
    /// </summary>
    private void SetTogglesInfo(GameObject go = null)
    {
        for (int i = 0; i < m_toggleList.Count; i++)
        {
            if (null != go && (m_toggleList[i].gameObject).name == go.name)
            {
                m_toggleList[i].value = true;
            }
        }

        for (int i = 0; i < m_toggleList.Count; i++)
        {
            m_toggleNameToGoDic[(int)m_funcTypeDic[m_toggleList[i].name]].SetActive(m_toggleList[i].value && m_toggleList[i].gameObject.activeSelf);
            if (m_toggleList[i].value && m_toggleList[i].gameObject.activeSelf)
            {
                m_curFuncType = m_funcTypeDic[m_toggleList[i].name];
                m_leftBtn.SetActive((m_curFuncType != CardInfoSysFuncType.StarCase));
                m_rightBtn.SetActive((m_curFuncType != CardInfoSysFuncType.StarCase));
            }
        }
    }
    //-----------------------------------------------------------------------------
    // NGUI
    
    //-------------------------------------------------------------------------
    private void OnSelectToggle(GameObject go)
    {
        // Objects whose names are not tab keys are ignored. Unlike SetSelectPanel, this fires
        // OnToggleClick on every click, even on the tab already shown.
        if (m_funcTypeDic.ContainsKey(go.name))
        {
            m_skillPanelUI.HideParticle();
            SetTogglesInfo(go);
            m_callBack.OnToggleClick();
        }
    }
    //---------------------------------------------------------------------------
    private void OnBackToLastSys(GameObject go)
    {
        // When the card subsystem is found, its weapon indices are reset to 0 and
        // CardEquipType.Intensify before the callback is asked to leave.
        CardInfoSystem mCardInfoSys = EldaRaCore.GetIntance().GetSubSys<CardInfoSystem>();
        if (mCardInfoSys != null)
        {
            mCardInfoSys.weaponIndex = 0;
            mCardInfoSys.weaponIndex_0 = CardEquipType.Intensify;
        }
        
        m_callBack.OnBackToLastSys();
    }

    //----------------------------------------------------------------------
    private void OnArrowBtn(GameObject go)
    {
        // Any object other than m_leftBtn counts as the right arrow.
        bool isLeft = (go == m_leftBtn);
        m_callBack.OnArrowClick(isLeft);
    }

}
