/*
 * Drives a card-bag detail panel built on NGUI widgets. Plain data classes carry what to show, and
 * the UI classes look up named child objects once in their constructors, then copy data into
 * sprites and labels. CardInfoUI owns an activated-card view, built at once, and an
 * unactivated-card view, built on first use, and turns one on and the other off whenever a card is
 * shown. Clicks go to the ICardsBagInterface given at construction and use whatever card data was
 * last set on the view. CardEquipmentUI separately toggles one equipment slot's state icons.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one equipment slot: a state icon chosen from four child objects, the item or empty-slot
/// sprite, and a quality frame.
/// </summary>
public class CardEquipmentUI
{
    /// <summary>
    /// Keys are EquipmentState values cast to int. Several states share one object: CAN_FUSE and
    /// INVALID both show the can-fuse icon, and EQUIPED and EQUIPED_CAN_FUSE both show the equipped
    /// icon.
    /// </summary>
    private Dictionary<int, GameObject> m_equipmentIcon;

    /// <summary>
    /// The four state objects that SetEquipmentState walks, turning each one on or off.
    /// </summary>
    List<GameObject> m_listGo;

    private UISprite m_itemIcon;

    private UISprite m_noItemIcon;

    private UISprite m_qualityBox;

    public CardEquipmentUI(GameObject equip)
    {
        GameObject canEquip = TGCommonFunc.GetGameObjectByName(equip, "Sprite_Equipment_CanEquip");
        GameObject equiped = TGCommonFunc.GetGameObjectByName(equip, "Sprite_Equipment_Equiped");
        GameObject canFuse = TGCommonFunc.GetGameObjectByName(equip, "Sprite_Equipment_CanFuse");

        GameObject canNoEquipItem = TGCommonFunc.GetGameObjectByName(equip, "Sprite_Equipment_NoEquip");

        // The item sprite is looked up by the equipped object's own name, and the empty-slot
        // sprite by the no-equip object's own name.
        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(equiped, equiped.name);
        m_noItemIcon = TGCommonFunc.GetComponentByName<UISprite>(canNoEquipItem, canNoEquipItem.name);
        m_qualityBox = TGCommonFunc.GetComponentByName<UISprite>(equip, "Sprite_Equipment_Quality");
        m_equipmentIcon = new Dictionary<int, GameObject>()
        {
            {(int)GameClient.EquipmentState.CAN_FUSE, canFuse},
            {(int)GameClient.EquipmentState.INVALID, canFuse},
            {(int)GameClient.EquipmentState.EQUIPED, equiped},
            {(int)GameClient.EquipmentState.CAN_NOT_EQUIP, canNoEquipItem},
            {(int)GameClient.EquipmentState.CAN_EQUIP, canEquip},
            {(int)GameClient.EquipmentState.EQUIPED_CAN_FUSE, equiped},
        };
        m_listGo = new List<GameObject>()
        {
            canEquip,
            equiped,
            canFuse,
            canNoEquipItem,
        };
    }

    /// <summary>
    /// Call order matters. SetItemIcon runs before SetEquipmentState, so if an icon sprite sits on
    /// one of the state objects, the state toggling decides whether it ends up visible.
    /// </summary>
    public void SetItemInfo(GameClient.EquipmentState state,
        string name,UIAtlas itemAtlas,UIAtlas greyItemAtlas,
        string qualityBox, bool showBox,GameClient.EquipmentState getState
        = GameClient.EquipmentState.INVALID)
    {
        //itemIcon
        SetItemIcon(name, itemAtlas, greyItemAtlas, state);

        //tabIcon
        SetEquipmentState(state, getState);
        // The frame's visibility and its sprite name are set independently, so a hidden frame
        // still gets the new sprite name.
        m_qualityBox.gameObject.SetActive(showBox);
        m_qualityBox.spriteName = qualityBox;
    }

    /// <param name="getState">当装备状态要取得可以获得的装备状态时，则输入此参数</param>
    private void SetEquipmentState(GameClient.EquipmentState state,
        GameClient.EquipmentState getState = GameClient.EquipmentState.INVALID)
    {
        // A state missing from the dictionary leaves every icon as it was. For example, INVALID
        // with getState CAN_EQUIP becomes CAN_EQUIP, so only the can-equip object stays on.
        bool active = false;
        if (m_equipmentIcon.ContainsKey((int)state))
        {
            for (int i = 0; i < m_listGo.Count; ++i)
            {
                // This check has an effect only on the first pass. Once state is swapped for
                // getState, it stays swapped for the rest of the loop.
                if(state == GameClient.EquipmentState.INVALID)
                {
                    state = getState;
                }
                // Objects are matched by name, not by reference, so the four child objects need
                // distinct names for exactly one of them to light up.
                active = m_equipmentIcon[(int)state].name == m_listGo[i].name;
                m_listGo[i].SetActive(active);
            }
        }
    }

    private void SetItemIcon(string name, UIAtlas itemAtlas,
        UIAtlas greyItemAtlas, GameClient.EquipmentState state)
    {
        // Only the exact EQUIPED state shows the item sprite, and only CAN_NOT_EQUIP shows the
        // empty-slot sprite. Any other state hides both.
        m_itemIcon.gameObject.SetActive(state == GameClient.EquipmentState.EQUIPED);
        m_noItemIcon.gameObject.SetActive(state == GameClient.EquipmentState.CAN_NOT_EQUIP);

        // The empty-slot icon draws from greyItemAtlas, and the item icon draws from itemAtlas.
        m_noItemIcon.atlas = greyItemAtlas;
        m_noItemIcon.spriteName = name;
        m_itemIcon.atlas = itemAtlas;
        m_itemIcon.spriteName = name;
    }
}

/// <summary>
/// Per-slot icon settings, matching the name, atlas, quality-box and show-box arguments of
/// CardEquipmentUI.SetItemInfo.
/// </summary>
public class EquipIconData
{
    public string m_icon;
    public string m_qualityBox;
    public UIAtlas m_itemAtlas;
    public UIAtlas m_greyItemAtlas;
    public bool m_showBox;
}

/// <summary>
/// Pairs a flag with one data object for each card kind. The flag tells which of the two data
/// objects applies.
/// </summary>
public class CardInfoData
{
    public bool m_activeCard;
    public ActivedCardData m_activedData;
    public UnActivedCardData m_unActivedData;
}

public class CardInfoUI
{
    //所有卡牌UI的基类
    private GameObject m_cardInfoUIGo;

    //已激活的卡牌
    private ActivedCardUI m_activedCardUI;

    //未激活的卡牌
    private UnActivedCardUI m_unActivedCardUI;

    private ICardsBagInterface m_callBack;

    /// <summary>
    /// Instantiates the HeroInfo prefab under the panel. If that fails, construction stops early,
    /// and the other public methods (apart from Destroy and GetBoxGO) assume it got past that
    /// point.
    /// </summary>
    public CardInfoUI(GameObject panel, ICardsBagInterface callBack)
    {
        m_callBack = callBack;
        //已激活卡牌的UI的父对象
        m_cardInfoUIGo = PubMethod.GetInstanceGObyPath("CardBagSys/HeroInfo", panel);

        if (null == m_cardInfoUIGo)
        {
            return;
        }
        //初始化已激活的卡牌
        GameObject activedUIGo = TGCommonFunc.GetGameObjectByName(m_cardInfoUIGo, "ActivedHeroInfo");
        m_activedCardUI = new ActivedCardUI(activedUIGo, callBack);
        // The unactivated view is created only when ShowUnActivedCardUI first needs it.
        m_unActivedCardUI = null;
    }

    public void ShowActivedCardUI(ActivedCardData data)
    {
        SwitchActivedCardUI(true);
        m_activedCardUI.SetActivedCardData(data);
    }

    /// <summary>
    /// The view is built lazily and can stay null if its prefab fails to instantiate, so it is
    /// checked again after InitUnActiveUI.
    /// </summary>
    public void ShowUnActivedCardUI(UnActivedCardData data)
    {
        if (null == m_unActivedCardUI)
        {
            InitUnActiveUI();
        }
        SwitchActivedCardUI(false);

        if (null != m_unActivedCardUI)
        {
            m_unActivedCardUI.SetUnActivedCardData(data);
        }
    }

    /// <summary>
    /// Passing true turns on the activated view and, if it exists, the unactivated view together.
    /// Call ShowActivedCardUI or ShowUnActivedCardUI afterwards to leave just one visible.
    /// </summary>
    public void SetActive(bool active)
    {
        m_cardInfoUIGo.SetActive(active);
        m_activedCardUI.SetActivedCardGo(active);
        if (m_unActivedCardUI != null)
        {
            m_unActivedCardUI.SetUnActivedCardGo(active);
        }
    }

    private void SwitchActivedCardUI(bool activeCard)
    {
        m_activedCardUI.SetActivedCardGo(activeCard);
        if (m_unActivedCardUI != null)
        {
            m_unActivedCardUI.SetUnActivedCardGo(!activeCard);
        }
    }

    /// <summary>
    /// Returns whichever card view is active in the hierarchy. If both are active, the unactivated
    /// one wins because it is checked last. If the root is hidden, neither counts as active, so the
    /// result is null.
    /// </summary>
    public GameObject GetUseActiveBoxGO()
    {
        GameObject box = null;
        if (m_activedCardUI.GetActivedCardGO().activeInHierarchy)
        {
            box = m_activedCardUI.GetActivedCardGO();
        }
        if (m_unActivedCardUI != null && m_unActivedCardUI.GetUnActivedCardGo().activeInHierarchy)
        {
            box = m_unActivedCardUI.GetUnActivedCardGo();
        }
        return box;
    }

    public GameObject GetBoxGO()
    {
        return m_cardInfoUIGo;
    }

    private void InitUnActiveUI()
    {
        // The unactivated prefab is parented under the HeroInfo root and nudged 5 units up in
        // local space.
        GameObject unActivedPanel = PubMethod.GetInstanceGObyPath("CardBagSys/UnActiveHeroInfo", m_cardInfoUIGo);
        if (null != unActivedPanel)
        {
            unActivedPanel.transform.localPosition = new Vector3(0, 5, 0);
            m_unActivedCardUI = new UnActivedCardUI(unActivedPanel, m_callBack);
        }
    }

    /// <summary>
    /// Each child view destroys its own object before the root is destroyed.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;
        if(m_activedCardUI != null)
        {
            m_activedCardUI.Destroy();
        }
        if(m_unActivedCardUI != null)
        {
            m_unActivedCardUI.Destroy();
        }
        if(m_cardInfoUIGo != null)
        {
            GameObject.Destroy(m_cardInfoUIGo);
            m_cardInfoUIGo = null;
        }
    }
}

/// <summary>
/// Display values for one activated card. The constructor copies every argument except the fight
/// value, so m_fightVal stays null until a caller assigns it.
/// </summary>
public class ActivedCardData
{
    public NormalCardHeadData m_cardData = new NormalCardHeadData();

    public int m_num;

    public bool m_leaderCard;

    public bool m_showPoint;

    public bool m_showPointEquip;

    public string m_influence;
    public string m_influenceName;

    public string m_attackType;

    public string m_attriType;

    public GameClient.EquipmentState[] m_states;

    public GameClient.EquipmentState[] m_getStates;

    public EquipIconData[] m_icons;

    public GameClient.ECardAttackType m_forceType;
    public string m_fightVal;


    public ActivedCardData(int num, NormalCardHeadData cardData,
        bool leaderCard, bool showPoint, bool showPointEquip,
        string influence, string influenceName, string attackType,
        GameClient.EquipmentState[] states, EquipIconData[] icons,
        GameClient.ECardAttackType forceType, GameClient.EquipmentState[] getStates, string attriStr)
    {
        m_num = num;
        // This replaces the instance created by the field initializer with the caller's object.
        m_cardData = cardData;
        m_leaderCard = leaderCard;
        m_showPoint = showPoint;
        m_showPointEquip = showPointEquip;
        m_influence = influence;
        m_influenceName = influenceName;
        m_attackType = attackType;
        // The constructor argument attriStr is stored as m_attriType.
        m_attriType = attriStr;
        m_states = states;
        m_icons = icons;
        m_forceType = forceType;
        m_getStates = getStates;
    }
}

/// <summary>
/// Activated-card view. Its buttons open the equip and upgrade screens, and a click on the whole
/// card opens the preview.
/// </summary>
public class ActivedCardUI
{
    private ICardsBagInterface m_callBack;

    private NormalCardHeadUI m_cardHead;

    //激活的卡牌的父对象Game
    private GameObject m_activedGo;

    //其余信息所在父对象
    private GameObject m_otherGo;

    //卡牌势力
    private UISprite m_influence;

    //卡牌攻击类型 
    private UISprite m_attackType;


    private UISprite m_attriType;

    private GameObject m_playerBox;

    private GameObject m_halo;

    private GameObject m_equipPoint;
    private GameObject m_upgradePoint;

    private UILabel m_fightVal;

    /// <summary>
    /// Set by SetActivedCardData. The button handlers read this field when clicked, not when
    /// registered, so they always act on the card most recently shown.
    /// </summary>
    private int m_cardID;

    private GameObject m_equipBtn;

    public ActivedCardUI(GameObject activedUIGo, ICardsBagInterface callBack)
    {
        m_callBack = callBack;
        m_activedGo = activedUIGo;
        m_attriType = TGCommonFunc.GetComponentByName<UISprite>(m_activedGo, "Sprite_attri");
        m_cardHead = new NormalCardHeadUI(TGCommonFunc.GetGameObjectByName(m_activedGo, "NormalCardHead"));
        m_otherGo = TGCommonFunc.GetGameObjectByName(activedUIGo, "Sprite_Hero_Influence");

        //卡牌综合信息

        //卡牌势力
        m_influence = TGCommonFunc.GetComponentByName<UISprite>(m_otherGo, m_otherGo.name);

        //卡牌类型
        m_attackType = TGCommonFunc.GetComponentByName<UISprite>(m_activedGo, "Sprite_Occupation");

        //战斗力
        m_fightVal = TGCommonFunc.GetComponentByName<UILabel>(activedUIGo, "Label_FightVal");

        m_equipBtn = TGCommonFunc.GetGameObjectByName(activedUIGo, "Button_Equip");
        m_equipPoint = TGCommonFunc.GetGameObjectByName(m_equipBtn, "Sprite_Point");
        TGCommonFunc.AddBtnMsg(m_equipBtn, delegate(GameObject obj)
        {
            m_callBack.OpenEquipSys(m_cardID);
        }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);

        GameObject upGradeBtn = TGCommonFunc.GetGameObjectByName(activedUIGo, "Button_Upgrade");
        m_upgradePoint = TGCommonFunc.GetGameObjectByName(upGradeBtn, "Sprite_Point");
        TGCommonFunc.AddBtnMsg(upGradeBtn, delegate(GameObject obj)
        {
            m_callBack.OpenUpgradeSys(m_cardID);
        }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);
        TGCommonFunc.AddBtnMsg(m_activedGo, delegate(GameObject gg)
        {
            // The card head may have no box data yet, so the preview request is skipped until
            // SetData has supplied it.
            if(null != m_cardHead && null != m_cardHead.BoxData)
            {
                m_callBack.ChangeToPreviewForActivedCard(m_cardHead.BoxData.Id);
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);
    }

    public void SetActivedCardGo(bool active)
    {
        m_activedGo.SetActive(active);
    }

    public GameObject GetActivedCardGO()
    {
        return m_activedGo;
    }

    public void SetActivedCardData(ActivedCardData data)
    {
        m_cardID = data.m_num;
        // The root object is renamed to the card number, so GetActivedCardGoName later returns
        // that number as a string.
        m_activedGo.name = data.m_num.ToString();
        m_cardHead.SetData(data.m_cardData,false);

        //卡牌势力
        SetCardInfluence(data.m_leaderCard, data.m_influence,data.m_influenceName);

        //卡牌攻击类型
        SetCardAttackType(data.m_attackType);
        SetCarAttriType(data.m_attriType);

        // The fight label may be absent from the prefab, so it is written only when found.
        if (m_fightVal != null)
        {
            m_fightVal.text = data.m_fightVal;
        }

        m_upgradePoint.SetActive(data.m_showPoint);
        m_equipPoint.SetActive(data.m_showPointEquip);
        // The equip button is shown only when PubMethod.CheckSysOpen reports the enhancement
        // system as open. This is rechecked every time data is set.
        m_equipBtn.SetActive(
            PubMethod.CheckSysOpen(GameClient.ELimitSystemType.ELST_ENHANCEMENT));
    }

    public void ShowPoint(bool equipBtn, bool upgradeBtn)
    {
        m_equipPoint.SetActive(equipBtn);
        m_upgradePoint.SetActive(upgradeBtn);
    }

    public string GetActivedCardGoName()
    {
        return m_activedGo.name;
    }

    private void SetCardInfluence(bool leaderCard, string influence,string influenceName)
    {
        //显示卡牌势力图标
        m_influence.spriteName = influence;
    }

    private void SetCardAttackType(string attackType)
    {
        m_attackType.spriteName = attackType;
    }

    private void SetCarAttriType(string attriStr)
    {
        // A UnityEngine.Object converts to false when it is null or destroyed, so a prefab without
        // the attribute sprite is skipped.
        if(m_attriType)
        m_attriType.spriteName = attriStr;
    }

    public void Destroy()
    {
        if (m_cardHead != null)
        {
            m_cardHead.Destory();
            m_cardHead = null;
        }
        m_callBack = null;
        m_otherGo = null;
        m_influence = null;
        m_attackType = null;
        m_attriType = null;
        m_playerBox = null;
        m_halo = null;
        m_equipPoint = null;
        m_upgradePoint = null;
        m_fightVal = null;
        if (m_activedGo != null)
        {
            GameObject.Destroy(m_activedGo);
            m_activedGo = null;
        }
    }
}

/// <summary>
/// Display values for one card not yet activated, including its fragment progress.
/// </summary>
public class UnActivedCardData
{
    public int m_cardNum;//顺序
    public int m_cardID;//卡牌id
    public string m_icon;
    public UIAtlas m_atlas;

    public string m_influence;
    public string m_influenceText;

    public string m_name;
    public string m_quality;

    public string m_attackType;
    public string m_attriType;

    public int m_currentFrag;
    public int m_totalFrag;

    public bool m_showPoint;
    public GameClient.ECardAttackType m_forceType;
    public UnActivedCardData(int cardID, int cardNum,
        string icon, string influence, string influenceText,
        string name, string quality, string attackType,
        int currentFrag, int totalFrag, UIAtlas atlas,
        GameClient.ECardAttackType forceType, string attriType)
    {
        m_cardID = cardID;
        m_cardNum = cardNum;
        m_icon = icon;
        m_influence = influence;
        m_influenceText = influenceText;
        m_name = name;
        m_quality = quality;
        m_attackType = attackType;
        m_currentFrag = currentFrag;
        m_totalFrag = totalFrag;
        m_atlas = atlas;
        // The red point shows once enough fragments are collected. For example, 30 of 30 gives
        // true, and 29 of 30 gives false.
        m_showPoint = currentFrag >= totalFrag;
        m_forceType = forceType;
        // The sprite name gets a fixed "_1" suffix, so an attribute "A" becomes "A_1".
        m_attriType = string.Format("{0}{1}",attriType,"_1");
    }
}

public class UnActivedCardUI
{
    private ICardsBagInterface m_callBack;

    private UnActivedCardData m_unActivedCardData;

    //父对象
    private GameObject m_unActivedGo;

    //卡牌的头像
    private UISprite m_cardHeadIcon;

    //卡牌的势力标志
    private UISprite m_influence;

    //卡牌类型
    private UISprite m_attackType;

    //名称
    private UILabel m_heroName;

    //碎片信息
    private UILabel m_fragInfo;

    //碎片收集进度条
    private UISlider m_fragSlider;

    private UISprite m_attriIcon;

    private Collider2D[] m_colliderArray;

    /// <summary>
    /// Wraps an existing view object. The source button is hidden, and the second collider (the
    /// larger one) is enabled.
    /// </summary>
    public UnActivedCardUI(GameObject unActivedGo, ICardsBagInterface callBack)
    {
        m_callBack = callBack;
        m_unActivedGo = unActivedGo;

        //点击单卡信息，切换不同类型的道具（物品，装备，卡牌）
        TGCommonFunc.AddBtnMsg(m_unActivedGo, OnClickUnActivedCard,
            UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);

        m_cardHeadIcon = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_Hero_HeadIcon");
        m_influence = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_Hero_Influence");
        m_heroName = TGCommonFunc.GetComponentByName<UILabel>(m_unActivedGo, "Label_Name");
        m_attackType = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_Occupation");
        m_fragInfo = TGCommonFunc.GetComponentByName<UILabel>(m_unActivedGo, "Label_Hero_FragmentInfo");
        m_fragSlider = TGCommonFunc.GetComponentByName<UISlider>(m_unActivedGo, "ProgressBar_Hero_Fragment");
        m_attriIcon = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_attri");

        TGCommonFunc.GetGameObjectByName(m_unActivedGo, "Button_Source").SetActive(false);
        GetColliderInfo();
        UseLargerCollider(true);
    }

    /// <summary>
    /// Instantiates its own copy of the unactivated prefab under the given panel, fills it with
    /// data at once, and disables the second collider.
    /// </summary>
    public UnActivedCardUI(GameObject unActivedPanel,
        UnActivedCardData data, ICardsBagInterface callBack)
    {

        m_callBack = callBack;

        GameObject go = null;
        go = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("CardBagSys/UnActiveHeroInfo");
        m_unActivedGo = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
        m_unActivedGo.name = "ActivedHeroInfo";
        m_unActivedGo.transform.parent = unActivedPanel.transform;
        m_unActivedGo.transform.localScale = Vector3.one;

        //点击单卡信息，切换不同类型的道具（物品，装备，卡牌）
        TGCommonFunc.AddBtnMsg(m_unActivedGo, OnClickUnActivedCard,
            UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);

        //进入副本按钮
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_unActivedGo, "Button_Source"),
            delegate(GameObject obj)
            {
                // This handler captures the constructor's callBack parameter rather than
                // m_callBack, so clearing the field in Destroy does not affect it. It sends the
                // data most recently set.
                callBack.ActivedCard(m_unActivedCardData);
            }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);

        m_cardHeadIcon = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_Hero_HeadIcon");
        m_influence = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_Hero_Influence");
        m_heroName = TGCommonFunc.GetComponentByName<UILabel>(m_unActivedGo, "Label_Name");
        m_attackType = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_Occupation");
        m_fragInfo = TGCommonFunc.GetComponentByName<UILabel>(m_unActivedGo, "Label_Hero_FragmentInfo");
        m_fragSlider = TGCommonFunc.GetComponentByName<UISlider>(m_unActivedGo, "ProgressBar_Hero_Fragment");
        m_attriIcon = TGCommonFunc.GetComponentByName<UISprite>(m_unActivedGo, "Sprite_attri");
        SetUnActivedCardData(data);
        GetColliderInfo();
        UseLargerCollider(false);
    }

    private void GetColliderInfo()
    {
        // The collider array is cached once. Colliders added later are not seen by
        // UseLargerCollider.
        m_colliderArray = m_unActivedGo.GetComponents<Collider2D>();
    }

    /// <summary>
    /// Toggles only the second Collider2D on the object. With fewer than two colliders it does
    /// nothing.
    /// </summary>
    public void UseLargerCollider(bool use)
    {
        if (m_colliderArray != null && m_colliderArray.Length > 1)
        {
            m_colliderArray[1].enabled = use;
        }
    }

    public void SetUnActivedCardGo(bool active)
    {

        m_unActivedGo.SetActive(active);
    }

    public GameObject GetUnActivedCardGo()
    {
        return m_unActivedGo;
    }

    public void SetUnActivedCardData(UnActivedCardData data)
    {
        m_unActivedCardData = data;
        // The root is renamed to the card's order number. OnClickUnActivedCard forwards the
        // clicked object's name, which is that number when the click comes from this root.
        m_unActivedGo.name = data.m_cardNum.ToString();
        SetCardInfo(data.m_icon, data.m_influence, data.m_influenceText,
            data.m_name, data.m_quality, data.m_attackType, data.m_currentFrag,
            data.m_totalFrag, data.m_atlas,data.m_attriType);
    }

    private void SetCardInfo(string icon, string influence, string influenceText,
        string name, string quality, string attackType,
        int currentFrag,int totalFrag,UIAtlas atlas, string attriStr)
    {
        SetCardIcon(icon,atlas);
        SetCardInfluence(influence,influenceText);
        SetCardName(name, quality);
        SetCardAttackType(attackType);
        SetFragmentInfo(currentFrag, totalFrag);
        SetCardAttri(attriStr);
    }

    private void SetCardIcon(string icon, UIAtlas atlas)
    {
        // A null atlas keeps the sprite's current atlas and changes only the sprite name.
        if(atlas != null)
        {
            m_cardHeadIcon.atlas = atlas;
        }
        m_cardHeadIcon.spriteName = icon;
    }

    private void SetCardInfluence(string influence, string influenceText)
    {
        m_influence.spriteName = influence;
    }

    private void SetCardName(string name, string quality)
    {
        m_heroName.text = name;
    }

    private void SetCardAttackType(string attackType)
    {
        m_attackType.spriteName = attackType;
    }

    private void SetFragmentInfo(int currentFrag, int totalFrag)
    {
        // Float division. For example, 12 of 40 gives 0.3 and the text "12/40" at size 20. With
        // totalFrag 0, the result is infinity or NaN rather than an exception.
        m_fragSlider.value = (float)currentFrag / (float)totalFrag;
        if (currentFrag >= totalFrag)
        {
            // Once the count reaches the total, the fraction is replaced by a fixed text at the
            // smaller size 18.
            m_fragInfo.fontSize = 18;
            m_fragInfo.text = "可招募";
        }
        else
        {
            m_fragInfo.fontSize = 20;
            m_fragInfo.text = string.Format("{0}/{1}", currentFrag, totalFrag);
        }
    }

    private void SetCardAttri(string attriStr)
    {
        if (m_attriIcon)
        {
            m_attriIcon.spriteName = attriStr;
        }
    }

    private void OnClickUnActivedCard(GameObject go)
    {
        // Sends the stored data. It is null if no data has been set yet or after Destroy.
        m_callBack.ChangeToPreview(m_unActivedCardData, go.name);
    }

    public void Destroy()
    {
        m_unActivedCardData = null;
        m_callBack = null;
        m_cardHeadIcon = null;
        m_influence = null;
        m_attackType = null;
        m_heroName = null;
        m_fragInfo = null;
        m_fragSlider = null;
        m_attriIcon = null;
        if (m_unActivedGo != null)
        {
            GameObject.Destroy(m_unActivedGo);
            m_unActivedGo = null;
        }
    }
}
