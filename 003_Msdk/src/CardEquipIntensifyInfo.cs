/*
 * Shows one equipment slot of a card and lets the player strengthen it, feed it exp items, or
 * break it through, by sending requests to the server through GameClient. SetData looks up the
 * equipment's config, strengthen, awaken and break records, fills the top area, and turns on one
 * of four sub-panels (gold strengthen, item-feed strengthen, gold break, stone break) or the max
 * panel. The button handlers are registered once in the constructor but read m_Equip, m_index,
 * m_card_sid_ and m_Equips_ when clicked, so SetData must run before any button is used. Quick-add
 * chooses bag materials and passes them to Show_Obj_I_1, which copies them into the shared items
 * dictionary and stores the previewed cost in CostNum for the feed button to check. Destroy
 * releases the references and the child slot views, and nothing should run after it.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

/// <summary>
/// 武将装备强化属性、突破
/// </summary>
public class CardEquipIntensifyInfo
{ 
    //装备数据
    public GameClient.Equip m_Equip;
    //装备配置表数据
    public GameClient.SEquipConf m_SEquipConf;
    //装备强化相关数据
    GameClient.SEquipStrengthen m_SEquipStrengthen;
    //装备觉醒相关数据
    GameClient.SEquipAwaken m_SEquipAwaken;
    //突破相关数据
    GameClient.SEquipStrengthenBreak m_SEquipStrengthenBreak;
    //装备的下标
    int m_index;
    //武将的sid
    int m_card_sid_;
    //所有装备数据
    List<GameClient.Equip> m_Equips_;
    //武将数据类
    GameCard m_GameCard;
    // 材料消耗总数
    int CostNum;

    //接口
    ICardEquipInfoSystem m_callBack;
    //强化材料
    public Dictionary<int, int> items = new Dictionary<int, int>();
    //强化经验道具类型
    public GameClient.EItemEffect m_EItemEffect;

    //界面根节点
    public GameObject gameObject;
    //火效
    public ParticleRenderQSetter FXU_Effect_WeaponCase_QH;
    /// <summary>
    /// Like the strengthen effect above, this is hidden in the constructor and again on every
    /// SetData; no method here turns it on.
    /// </summary>
    public ParticleRenderQSetter FXU_Effect_WeaponCase_TP;
    /// <summary>
    /// Hidden together with the effects in the constructor and in SetData; no method here shows it.
    /// </summary>
    public UISprite Sprite_IntensifySucceed;
    public GameObject Strengthen_Success;
    //装备星星
    List<UISprite> m_starSprites;
    //装备名称
    UILabel m_Label_ItemName;
    //装备等级
    UILabel m_Label_ItemLv;
    //装备图标
    UISprite m_Sprite_Item;
    //属性节点
    List<GameObject> m_Obj_AttributeList;
    /// <summary>
    /// Parallel to m_Obj_AttributeList: entry i of each list belongs to row i, and all four lists
    /// are filled in the constructor with four entries each.
    /// </summary>
    List<UILabel> m_AttributeList_Label_Name;
    /// <summary>
    /// Icon of row i; it is only set when an icon entry exists for the property, so otherwise it
    /// keeps whatever sprite it already had.
    /// </summary>
    List<UISprite> m_AttributeList_Sprite_PropIcon;
    /// <summary>
    /// Value text of row i, written by ShowTop either as a percentage or as a truncated whole
    /// number.
    /// </summary>
    List<UILabel> m_AttributeList_Label_Num;
    //装备强化状态
    GameObject Obj_I_0;
    /// <summary>
    /// Each Show_* method turns its own panel on and the other three of Obj_I_0, Obj_I_1, Obj_B_0
    /// and Obj_B_1 off, so at most one of them is visible after a refresh.
    /// </summary>
    GameObject Obj_I_1;
    GameObject Obj_B_0;
    GameObject Obj_B_1;
    /// <summary>
    /// Only SetData toggles this panel. It is shown, and all four sub-panels are hidden, when the
    /// equipment reports level_full_ == 1.
    /// </summary>
    GameObject Obj_Max;
    //强化-金币
    GameObject I_0_Obj_Cs;
    /// <summary>
    /// Icon of the first non-item cost of the current strengthen level, set in Show_Obj_I_0.
    /// </summary>
    UISprite I_0_Sprite_Consume;
    UILabel I_0_Label_Consume;
    /// <summary>
    /// Holds the player-level or card-level requirement text, or an empty string when both
    /// requirements are met.
    /// </summary>
    UILabel I_0_leader_level_limit;
    /// <summary>
    /// Sends a strengthen request with a count of 10000, where the single strengthen button sends
    /// 1.
    /// </summary>
    GameObject I_0_Button_QuickIntensify;
    GameObject I_0_Button_Intensify;
    /// <summary>
    /// Strengthens every gold-strengthen equipment of the card in one request, guarded by the
    /// callback's lock.
    /// </summary>
    GameObject I_0_Button_IntensifyAll;
    //强化-强化道具
    UISlider I_1_Slider_Exp;
    /// <summary>
    /// Shows current exp over the exp needed at the current level, text and bar both set in
    /// Show_Obj_I_1.
    /// </summary>
    UILabel I_1_Label_ExpNum;
    /// <summary>
    /// Preview bar: current exp plus the exp of the selected materials, divided by the current
    /// level's requirement; it is 0 when nothing is selected.
    /// </summary>
    UISlider I_1_Slider_Exp_temp;
    /// <summary>
    /// Fills the material slots from the bag until the exp budget for the reachable levels is used
    /// up.
    /// </summary>
    GameObject I_1_Button_QuickAdd;
    GameObject I_1_Button_Intensify;
    /// <summary>
    /// Hidden while a level requirement is unmet, so the cost display and the feed button group
    /// disappear together.
    /// </summary>
    GameObject I_1_Obj_Cs;
    UISprite I_1_Sprite_Consume;
    UILabel I_1_Label_Consume;
    UILabel I_1_leader_level_limit;
    /// <summary>
    /// Four material slots under Obj_I_1; their count also caps how many material kinds quick-add
    /// will pick.
    /// </summary>
    List<AttributeItemInfo> m_AttributeItemInfoList;
    //突破-金币消耗
    GameObject B_0_Obj_Cs;
    UILabel B_0_leader_level_limit;
    UISprite B_0_Sprite_Consume;
    UILabel B_0_Label_Consume;
    /// <summary>
    /// Sends a single break request for this slot at the equipment's current level.
    /// </summary>
    GameObject B_0_Button_Break;
    GameObject B_0_Button_BreakAll;
    /// <summary>
    /// Four slots that show the item costs of a gold break, filled in cost order by Show_Obj_B_0.
    /// </summary>
    List<BreakItemInfo> m_BreakItemInfoList;
    //突破-突破石
    GameObject Sprite_ConsumeBG_0;
    /// <summary>
    /// Background pair chosen by the type of a break cost in Show_Obj_B_1: _0 for ECT_RMB, _1 for
    /// ECT_WINE; other cost types leave both as they were.
    /// </summary>
    GameObject Sprite_ConsumeBG_1;
    UILabel B_1_leader_level_limit;
    GameObject B_1_Button_Break;
    /// <summary>
    /// First and second non-item cost groups of the stone-break panel; Show_Obj_B_1 fills them in
    /// the order the qualifying costs appear.
    /// </summary>
    GameObject B_1_Obj_Cs_0;
    GameObject B_1_Obj_Cs_1;
    UISprite B_1_Sprite_Consume_0;
    UILabel B_1_Label_Consume_0;
    UISprite B_1_Sprite_Consume_1;
    UILabel B_1_Label_Consume_1;

    /// <summary>
    /// 初始化
    /// </summary>
    public CardEquipIntensifyInfo(GameObject go, ICardEquipInfoSystem callBack)
    {
        // Root for every lookup below; all widgets are found by child name under it or under one
        // of the sub-panels.
        gameObject = go;
        // Stored for the handlers and Destroy; the handlers that record fight power use the
        // callBack parameter captured by the lambda instead.
        m_callBack = callBack;
        //火效
        FXU_Effect_WeaponCase_QH = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(gameObject, "FXU_Effect_WeaponCase_QH");
        FXU_Effect_WeaponCase_TP = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(gameObject, "FXU_Effect_WeaponCase_TP");
        Sprite_IntensifySucceed = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_IntensifySucceed");
        Strengthen_Success = TGCommonFunc.GetGameObjectByName(gameObject, "Strengthen_Success");
        // All effect objects start hidden so a freshly built panel shows no leftover success
        // effect.
        FXU_Effect_WeaponCase_QH.gameObject.SetActive(false);
        FXU_Effect_WeaponCase_TP.gameObject.SetActive(false);
        Sprite_IntensifySucceed.gameObject.SetActive(false);
        Strengthen_Success.SetActive(false);
        //装备强化状态
        Obj_I_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_I_0");
        // The five state panels are looked up first because the consume widgets below are searched
        // inside them.
        Obj_I_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_I_1");
        Obj_B_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_B_0");
        Obj_B_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_B_1");
        Obj_Max = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_Max");
        //装备星星
        m_starSprites = new List<UISprite>();
        // Five star sprites named Sprite_Star0 to Sprite_Star4; ShowTop shows the first
        // display_star_ of them.
        for (int i = 0; i < 5; i++)
        {
            m_starSprites.Add(TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Star" + i));
        }
        //装备名称
        m_Label_ItemName = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemName");
        //装备等级
        m_Label_ItemLv = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemLv");
        //装备图标
        m_Sprite_Item = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Item");
        //属性节点
        m_Obj_AttributeList = new List<GameObject>();
        m_AttributeList_Label_Name = new List<UILabel>();
        m_AttributeList_Sprite_PropIcon = new List<UISprite>();
        m_AttributeList_Label_Num = new List<UILabel>();
        // Four attribute rows; their children are looked up inside each row object, so every row
        // can reuse the same child names.
        for (int i = 0; i < 4; i++)
        {
            m_Obj_AttributeList.Add(TGCommonFunc.GetGameObjectByName(gameObject, string.Format("Obj_Attribute_{0}", i)));
            m_AttributeList_Label_Name.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Name"));
            m_AttributeList_Sprite_PropIcon.Add(TGCommonFunc.GetComponentByName<UISprite>(m_Obj_AttributeList[i], "Sprite_PropIcon"));
            m_AttributeList_Label_Num.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Num"));
        }
        //消耗  
        I_0_Obj_Cs = TGCommonFunc.GetGameObjectByName(Obj_I_0, "Obj_Cs");
        // The same child names exist in several panels, so each lookup is scoped to the panel it
        // belongs to.
        I_0_Sprite_Consume = TGCommonFunc.GetComponentByName<UISprite>(Obj_I_0, "Sprite_Consume");
        I_0_Label_Consume = TGCommonFunc.GetComponentByName<UILabel>(Obj_I_0, "Label_Consume");
        //强化
        I_0_Button_QuickIntensify = TGCommonFunc.GetGameObjectByName(Obj_I_0, "Button_QuickIntensify");
        I_0_Button_Intensify = TGCommonFunc.GetGameObjectByName(Obj_I_0, "Button_Intensify");
        I_0_Button_IntensifyAll = TGCommonFunc.GetGameObjectByName(Obj_I_0, "Button_IntensifyAll");
        I_0_leader_level_limit = TGCommonFunc.GetComponentByName<UILabel>(Obj_I_0, "leader_level_limit");
        //突破
        B_0_Obj_Cs = TGCommonFunc.GetGameObjectByName(Obj_B_0, "Obj_Cs");
        // Each panel has its own requirement label, and each Show_* method writes only the label
        // of the panel it shows.
        B_0_leader_level_limit = TGCommonFunc.GetComponentByName<UILabel>(Obj_B_0, "leader_level_limit");
        B_0_Sprite_Consume = TGCommonFunc.GetComponentByName<UISprite>(Obj_B_0, "Sprite_Consume");
        B_0_Label_Consume = TGCommonFunc.GetComponentByName<UILabel>(Obj_B_0, "Label_Consume");
        B_0_Button_Break = TGCommonFunc.GetGameObjectByName(Obj_B_0, "Button_Break");
        B_0_Button_BreakAll = TGCommonFunc.GetGameObjectByName(Obj_B_0, "Button_BreakAll");
        // Break cost slots are found as Item_0 to Item_3 inside Obj_B_0; the material slots later
        // use the same names inside Obj_I_1.
        m_BreakItemInfoList = new List<BreakItemInfo>();
        BreakItemInfo breakItemInfo = null;
        for (int i = 0; i < 4; i++)
        {
            breakItemInfo = new BreakItemInfo(TGCommonFunc.GetGameObjectByName(Obj_B_0, string.Format("Item_{0}", i)));
            m_BreakItemInfoList.Add(breakItemInfo);
        }
        //突破-突破石
        Sprite_ConsumeBG_0 = TGCommonFunc.GetGameObjectByName(Obj_B_1, "Sprite_ConsumeBG_0");
        // Both backgrounds start in whatever state the scene sets; only Show_Obj_B_1 changes them.
        Sprite_ConsumeBG_1 = TGCommonFunc.GetGameObjectByName(Obj_B_1, "Sprite_ConsumeBG_1");
        B_1_Button_Break = TGCommonFunc.GetGameObjectByName(Obj_B_1, "Button_Break");
        B_1_Obj_Cs_0 = TGCommonFunc.GetGameObjectByName(Obj_B_1, "Obj_Cs_0");
        B_1_Obj_Cs_1 = TGCommonFunc.GetGameObjectByName(Obj_B_1, "Obj_Cs_1");
        // The two consume groups share child names, so the sprite and label are looked up under
        // each group object and not under Obj_B_1.
        B_1_Sprite_Consume_0 = TGCommonFunc.GetComponentByName<UISprite>(B_1_Obj_Cs_0, "Sprite_Consume");
        B_1_Label_Consume_0 = TGCommonFunc.GetComponentByName<UILabel>(B_1_Obj_Cs_0, "Label_Consume");
        B_1_Sprite_Consume_1 = TGCommonFunc.GetComponentByName<UISprite>(B_1_Obj_Cs_1, "Sprite_Consume");
        B_1_Label_Consume_1 = TGCommonFunc.GetComponentByName<UILabel>(B_1_Obj_Cs_1, "Label_Consume");
        B_1_leader_level_limit = TGCommonFunc.GetComponentByName<UILabel>(Obj_B_1, "leader_level_limit");
        //属性
        I_1_Slider_Exp = TGCommonFunc.GetComponentByName<UISlider>(Obj_I_1, "Slider_Exp");
        // The exp label is a child of the slider itself, not of Obj_I_1.
        I_1_Label_ExpNum = TGCommonFunc.GetComponentByName<UILabel>(I_1_Slider_Exp.gameObject, "Label_ExpNum");
        I_1_Slider_Exp_temp = TGCommonFunc.GetComponentByName<UISlider>(Obj_I_1, "Slider_Exp_temp");
        //消耗
        I_1_Button_QuickAdd = TGCommonFunc.GetGameObjectByName(Obj_I_1, "Button_QuickAdd");
        I_1_Button_Intensify = TGCommonFunc.GetGameObjectByName(Obj_I_1, "Button_Intensify");
        I_1_Obj_Cs = TGCommonFunc.GetGameObjectByName(Obj_I_1, "Obj_Cs");
        I_1_Sprite_Consume = TGCommonFunc.GetComponentByName<UISprite>(Obj_I_1, "Sprite_Consume");
        I_1_Label_Consume = TGCommonFunc.GetComponentByName<UILabel>(Obj_I_1, "Label_Consume");
        I_1_leader_level_limit = TGCommonFunc.GetComponentByName<UILabel>(Obj_I_1, "leader_level_limit");
        //强化材料列表扩展
        m_AttributeItemInfoList = new List<AttributeItemInfo>();
        AttributeItemInfo attributeItemInfo = null;
        // Each material slot gets the callback, so slot events go to the owner rather than to this
        // class.
        for (int i = 0; i < 4; i++)
        {
            attributeItemInfo = new AttributeItemInfo(TGCommonFunc.GetGameObjectByName(Obj_I_1, string.Format("Item_{0}", i)), m_callBack);
            m_AttributeItemInfoList.Add(attributeItemInfo);
        }
        //一键强化
        TGCommonFunc.AddBtnMsg(I_0_Button_QuickIntensify, (GameObject g) =>
        {
            // Every handler reads the slot, card and equipment fields when it is clicked, so the
            // values come from the latest SetData. Fight power is recorded before the request goes
            // out.
            callBack.RecordFightNum();
            // 战力变化，告诉服务器   
            GameClient.sendEquipStrengthenMessage(m_card_sid_, (byte)m_index, m_Equip.level_, 10000);
            // Hides the guide tool once the quick strengthen request is sent.
            GuideSys.GetInstance().HideGuideTool(true);
        });
        //一键强化所有装备
        TGCommonFunc.AddBtnMsg(I_0_Button_IntensifyAll, (GameObject g) =>
        {
            // While the owner reports the lock, repeated clicks do nothing. This class sets the
            // lock below but never clears it.
            if (m_callBack.GetAllIntensifyLock())
            {
                return;
            }
            // Each entry pairs a slot index with that equipment's current level, both as bytes.
            List<KeyValuePair<byte, byte>> equipIdxs = new List<KeyValuePair<byte, byte>>();

            GameClient.SEquipConf tmp; 
            // Walks every equipment of the card, not only this slot. Only those with a config and
            // strengthen_flag_ == 0 (gold strengthen) are sent; for flags 0, 1, 0 the indices 0
            // and 2 go out.
            for (int i = 0; i < m_Equips_.Count; i++)
            {
                tmp = GameClient.getEquipConf(m_Equips_[i].id_);
                if (tmp != null && tmp.strengthen_flag_ == 0)
                {
                    equipIdxs.Add(new KeyValuePair<byte, byte>((byte)i, m_Equips_[i].level_));
                }
            }
            // When no equipment qualifies, no request is sent and the lock is left unset.
            if (equipIdxs != null && equipIdxs.Count > 0)
            {
                // The lock is set just before the request, so a second click is ignored until the
                // owner releases it.
                m_callBack.SetAllIntensifyLock();
                GameClient.sendEquipStrengthenAllMessage(m_card_sid_, equipIdxs);
            }
        });
        //强化
        TGCommonFunc.AddBtnMsg(I_0_Button_Intensify, (GameObject g) =>
        {
            // Records fight power, then asks the server for one strengthen step of this slot at
            // its current level.
            callBack.RecordFightNum();
            GameClient.sendEquipStrengthenMessage(m_card_sid_, (byte)m_index, m_Equip.level_, 1);
        });
        //突破
        TGCommonFunc.AddBtnMsg(B_0_Button_Break, (GameObject g) =>
        {
            //记录战力
            callBack.RecordFightNum();
            // The same request is sent by the stone-break button; only the panel that shows it
            // differs.
            GameClient.sendEquipStrengthenBreakMessage(m_card_sid_, (byte)m_index, m_Equip.level_);
            // Moves the guide on to its next step after the break request.
            GuideSys.GetInstance().ExcuteNextGuide();    
        });
        //突破所有
        TGCommonFunc.AddBtnMsg(B_0_Button_BreakAll, (GameObject g) =>
        {
            //记录战力
            callBack.RecordFightNum();
            // Picks the same equipment set as the strengthen-all button, but without checking or
            // setting the lock.
            List<KeyValuePair<byte, byte>> equipIdxs = new List<KeyValuePair<byte, byte>>();

            GameClient.SEquipConf tmp;
            for (int i = 0; i < m_Equips_.Count; i++)
            {
                tmp = GameClient.getEquipConf(m_Equips_[i].id_);
                if (tmp != null && tmp.strengthen_flag_ == 0)
                {
                    equipIdxs.Add(new KeyValuePair<byte, byte>((byte)i, m_Equips_[i].level_));
                }
            }
            if (equipIdxs != null && equipIdxs.Count > 0)
            {
                // Sends one break-all request with the collected (index, level) pairs.
                GameClient.sendEquipStrengthenBreakAllMessage(m_card_sid_, equipIdxs);
            }
        });
        //突破一键消耗材料   
        TGCommonFunc.AddBtnMsg(B_1_Button_Break, (GameObject g) =>
        {
            //记录战力
            callBack.RecordFightNum();
            // Sends the same single-slot break request as the gold break button at the current
            // level.
            GameClient.sendEquipStrengthenBreakMessage(m_card_sid_, (byte)m_index, m_Equip.level_);
            // Advances the guide after the request, as the gold break button does.
            GuideSys.GetInstance().ExcuteNextGuide();
        });
        //消耗材料强化  
        TGCommonFunc.AddBtnMsg(I_1_Button_Intensify, (GameObject g) =>
        {
            // CostNum 消耗的材料
            for (int i = 0; i < m_SEquipStrengthen.getCosts().Count; i++)
            {
                // Only the first non-item cost type of the current level is checked. CostNum, the
                // total from the last Show_Obj_I_1 preview, is compared with the money of that
                // type. A gold shortage opens the resource window; any other shortage shows a
                // flash message; both return without sending.
                if (m_SEquipStrengthen.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM)
                {
                    if (CostNum > PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_))
                    {
                        if (m_SEquipStrengthen.getCosts()[i].type_ == (int)GameClient.ECostType.ECT_GOLD)
                        {
                            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                        }
                        else
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("您的财产不足");
                        }
                        return;
                    }
                    // After the first non-item cost is checked and found affordable, the scan
                    // stops.
                    break;
                }
            }

            //记录战力
            callBack.RecordFightNum();
            // Sends the items dictionary exactly as the last Show_Obj_I_1 call left it, together
            // with the current level and exp; an empty selection is still sent.
            GameClient.sendEquipFeedExpMessage(m_card_sid_, (byte)m_index, m_Equip.level_, m_Equip.exp_, items);
        });
        //一键添加所有材料
        TGCommonFunc.AddBtnMsg(I_1_Button_QuickAdd, (GameObject g) =>
        {
            // A fresh dictionary is filled here and then copied into items by Show_Obj_I_1.
            Dictionary<int, int> m_items = new Dictionary<int, int>();
            //获取级数为level强化所需要的所有经验值
            int currentLevelExp = -m_Equip.exp_;
            // The loop has no upper bound of its own; it ends only at the break below, when a
            // level has no record, needs a higher player level, is a break level, or needs a
            // higher card level.
            for (int i = m_Equip.level_; i != -1; i++)
            {
                GameClient.SEquipStrengthen tmSEquipStrengthen = GameClient.getEquipStrengthenByID(m_Equip.id_, (int)i);
                // The current level is checked too, so if it is already blocked the budget stays
                // at minus the current exp and no material is taken.
                if (tmSEquipStrengthen == null ||
                    tmSEquipStrengthen.leader_level_limit_ > GameClient.game_client_.player_.player_level_ ||
                    tmSEquipStrengthen.break_mark_ == 1 ||
                    tmSEquipStrengthen.card_level_limit_ > m_GameCard.game_card_.card_level_)
                {
                    i = -1;
                    break;
                }
                // The exp of each reachable level is added to the budget.
                currentLevelExp = currentLevelExp + tmSEquipStrengthen.exp_;
            }
            List<GameItem> m_GameItems = null;
            int itemSid = 0;
            // Bag stacks are scanned in dictionary order. Matching materials are taken one at a
            // time until the exp budget reaches zero or below. For example, with a budget of 250
            // and items worth 100 each, three items are taken, leaving -50. The last item may
            // therefore overshoot the budget. No more kinds are taken than the four material slots.
            if (GameClient.game_client_.item_bag_.sid_items != null)
            {
                // Bag entries are visited in the dictionary's enumeration order, so which material
                // kinds are used first depends on that order.
                foreach (KeyValuePair<ushort, List<GameItem>> item in GameClient.game_client_.item_bag_.sid_items)
                {
                    // Stops when the budget is spent or when as many kinds are chosen as there are
                    // material slots.
                    if (currentLevelExp <= 0 || m_items.Count >= m_AttributeItemInfoList.Count)
                    {
                        break;
                    }
                    m_GameItems = item.Value;
                    //项目不包含强化材料
                    if (m_GameItems.Count == 0 || m_GameItems[0].item_data_.sitem_data_.item_effect_ != (byte)m_EItemEffect)
                    {
                        // Skips empty stacks and items whose effect is not the exp material type
                        // set in SetData.
                        continue;
                    }
                    // Only the first GameItem of each bag entry is read; its count_ bounds how
                    // many are taken of that kind.
                    itemSid = m_GameItems[0].item_data_.sitem_data_.item_sid_;
                    for (int i = 0; i < m_GameItems[0].count_; i++)
                    {
                        if (currentLevelExp <= 0)
                        {
                            break;
                        }
                        // Both branches subtract the same per-item exp value
                        // (item_effect_param1_); they differ only in adding or incrementing the
                        // dictionary entry.
                        if (m_items.ContainsKey(itemSid))
                        {
                            m_items[itemSid]++;
                            currentLevelExp -= m_GameItems[0].item_data_.sitem_data_.item_effect_param1_;
                        }
                        else
                        {
                            m_items.Add(itemSid, 1);
                            currentLevelExp -= m_GameItems[0].item_data_.sitem_data_.item_effect_param1_;
                        }
                    }
                }
            }     
            //提示：没有可用材料!
            if (m_items.Count == 0)
            {
                // Flashes a message when nothing qualified, but the panel is still refreshed below
                // so the slots and preview are cleared.
                PublicDialogSys.GetInstance().ShowFlashDialog("没有可用材料!");
            }
            //更新界面
            Show_Obj_I_1(m_items);
        });
    }
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="equip">装备数据</param>
    /// <param name="index">装备槽位</param>
    public void SetData(GameClient.Equip equip, int index, int card_sid_, List<GameClient.Equip> equips_, GameCard gameCard)
    {
        // The slot, card and equipment list are stored before the checks, so the handlers see the
        // new slot even if the panel is hidden below.
        m_index = index;
        m_card_sid_ = card_sid_;
        m_Equips_ = equips_;
        m_GameCard = gameCard;
        // A null equipment or card hides the whole panel and leaves m_Equip and the looked-up
        // records as they were.
        if (equip == null || m_GameCard == null)
        {
            gameObject.SetActive(false);
            return;
        }
        //火效
        FXU_Effect_WeaponCase_QH.gameObject.SetActive(false);
        FXU_Effect_WeaponCase_TP.gameObject.SetActive(false);
        Sprite_IntensifySucceed.gameObject.SetActive(false);
        Strengthen_Success.SetActive(false);
        //装备配置表
        m_SEquipConf = GameClient.getEquipConf(equip.id_);
        if (m_SEquipConf == null)
        {
            gameObject.SetActive(false);
            return;
        }

        //装备强化相关数据
        m_SEquipStrengthen = GameClient.getEquipStrengthenByID(equip.id_, (int)equip.level_);
        if (m_SEquipStrengthen == null)
        {
            gameObject.SetActive(false);
            return;
        }

        //装备觉醒相关数据
        m_SEquipAwaken = GameClient.getEquipAwakenByID(equip.id_, (int)equip.star_);
        if (m_SEquipAwaken == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // m_Equip is set only after all lookups succeed, so on any failure above it still points
        // at the previous equipment.
        m_Equip = equip;
        // The config decides which item effect counts as an exp material for quick-add and for the
        // material preview.
        m_EItemEffect = (GameClient.EItemEffect)m_SEquipConf.exp_item_effect_;
        if (items != null)
        {
            // Drops any material selection left from the previous equipment.
            items.Clear();
        }
        //顶部显示
        ShowTop();
        //已经满级
        if (m_Equip.level_full_ == 1)
        {
            Obj_I_0.SetActive(false);
            Obj_I_1.SetActive(false);
            Obj_B_0.SetActive(false);
            Obj_B_1.SetActive(false);
            Obj_Max.SetActive(true);
        }
        else
        {
            Obj_Max.SetActive(false);
            // break_mark_ picks strengthen or break, and strengthen_flag_ picks gold or items:
            // mark 0 and flag 0 gives I_0, mark 0 and another flag gives I_1, another mark and
            // flag 0 gives B_0, anything else gives B_1.
            if (m_SEquipStrengthen.break_mark_ == 0)
            {
                //强化状态
                if (m_SEquipConf.strengthen_flag_ == 0)
                {
                    //强化-金币
                    Show_Obj_I_0();
                }
                else
                {
                    //强化-强化道具
                    Show_Obj_I_1(items);
                }
            }
            else
            {
                //突破状态
                if (m_SEquipConf.strengthen_flag_ == 0)
                {
                    //突破-金币消耗
                    Show_Obj_B_0();
                }
                else
                {
                    //突破-突破石
                    Show_Obj_B_1();
                }
            }
        }
    }

    #region ItemInfo
    /// <summary>
    /// 显示顶部信息
    /// </summary>
    private void ShowTop()
    {
        //星级
        for (int i = 0; i < m_starSprites.Count; i++)
        {
            // Stars are shown from the left up to display_star_; with 3, sprites 0 to 2 are on and
            // 3 and 4 are off.
            if (i < m_SEquipAwaken.display_star_)
            {
                m_starSprites[i].gameObject.SetActive(true);
            }
            else
            {
                m_starSprites[i].gameObject.SetActive(false);
            }
        }
        //名称
        if (m_Equip.star_ > m_SEquipConf.star_)
        {
            // When the equipment's star is above the config's base star, the awakened name and
            // icon are used, with the colour and suffix taken from display_qual_.
            m_Label_ItemName.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen.display_qual_), m_SEquipConf.nameAwaken_, PubMethod.GetRealNameByQuality(string.Empty, (byte)m_SEquipStrengthen.display_qual_));
            m_Sprite_Item.spriteName = m_SEquipConf.iconAwaken_;
        }
        else
        {
            m_Label_ItemName.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen.display_qual_), m_SEquipConf.name_, PubMethod.GetRealNameByQuality(string.Empty, (byte)m_SEquipStrengthen.display_qual_));
            m_Sprite_Item.spriteName = m_SEquipConf.icon_;
        }
        //等级   
        m_Label_ItemLv.text = string.Format("{0}/{1}级", m_SEquipStrengthen.display_level_, m_SEquipStrengthen.display_level_toplimit_);

        // All rows start hidden, and only rows that receive an attribute are turned on again.
        for (int i = 0; i < m_Obj_AttributeList.Count; i++)
        {
            //默认不显示
            m_Obj_AttributeList[i].SetActive(false);
        }
        // attchCount is the next free row, so skipped attributes leave no gaps among the visible
        // rows.
        int attchCount = 0;
        string property = string.Empty;
        TGPropIconDataMap propIconDataMap = null;
        string AttrName = string.Empty;
        string AttrIcon = string.Empty;
        float AttrValue = 0.0f;
        int tempTime = 0;
        //属性   
        for (int i = 0; i < m_Equip.attrs_.Count; i++)
        {
            //最多显示attributeCount个属性
            if (attchCount < m_Obj_AttributeList.Count)
            {
                //属性索引为0时跳过
                if (m_Equip.attrs_[i].attri_index_ == 0)
                {
                    // An attribute with index 0 is skipped and takes no row.
                    continue;
                }
                //名称
                property = EldaRaCore.GetIntance().getPropName(m_Equip.attrs_[i].attri_index_);
                // A row is used only when the icon map exists and the property name was found;
                // otherwise the attribute takes no row.
                propIconDataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
                if (propIconDataMap != null && property != null)
                {
                    // The row is turned on before its texts are set.
                    m_Obj_AttributeList[attchCount].SetActive(true);
                    AttrName = TGLocalDataManager.GetLocalDataMap<LanguageMap>().Translate(property, true);
                    // Without an icon entry the row keeps its previous sprite name.
                    if (propIconDataMap.GetPropIconData(property) != null)
                    {
                        AttrIcon = propIconDataMap.GetPropIconData(property).m_icon;
                        m_AttributeList_Sprite_PropIcon[attchCount].spriteName = AttrIcon;
                    }

                    //装备属性特殊处理 伤害增加、伤害减少 按百分比显示
                    if ("final_add_damage_rate_" == property || "final_minus_damage_rate_" == property || m_Equip.attrs_[i].value_type_ == 1 || m_Equip.attrs_[i].value_type_ == 3)
                    {
                        // Percentages are truncated to two decimals: 0.12345 becomes 1234.5, then
                        // 1234, then 12.34, shown as "+12.34%". Both named damage-rate properties
                        // and value types 1 and 3 take this path.
                        AttrValue = m_Equip.attrs_[i].attri_value_ * 10000;
                        tempTime = (int)AttrValue;
                        AttrValue = tempTime / 100f;
                        m_AttributeList_Label_Num[attchCount].text = string.Format("+{0}%", AttrValue);
                    }
                    else
                    {
                        // Flat values are truncated, not rounded: 12.9 is shown as "+12".
                        AttrValue = (int)m_Equip.attrs_[i].attri_value_;
                        m_AttributeList_Label_Num[attchCount].text = string.Format("+{0}", AttrValue);
                    }

                    // A null translation leaves the previous name text in the row.
                    if (AttrName != null)
                    {
                        m_AttributeList_Label_Name[attchCount].text = string.Format("{0}:", AttrName);
                    }
                    // Only a filled row moves attchCount on, which stops the loop from using more
                    // than the four rows.
                    attchCount++;
                }
            }
        }
    }

    #endregion


    #region 金币消耗

    /// <summary>
    /// 初始化游戏界面--强化->金币消耗
    /// </summary>
    private void Show_Obj_I_0()
    {

        //消耗材料
        if (m_SEquipStrengthen.getCosts() != null && m_SEquipStrengthen.getCosts().Count > 0)
        {
            // Only the first non-item cost is shown; the break below ends the scan.
            for (int i = 0; i < m_SEquipStrengthen.getCosts().Count; i++)
            {
                if (m_SEquipStrengthen.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM)
                {
                    I_0_Sprite_Consume.spriteName = PubMethod.GetSpecialItemInfo((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_).Icon;
                    // When the cost is above the owned amount, the number is wrapped in extra
                    // colour markup; the owned amount is shown in both cases.
                    if (m_SEquipStrengthen.getCosts()[i].value_ > PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_))
                    {
                        I_0_Label_Consume.text = string.Format("[ff3a68]{0}[-][85d8ff](拥有:[-]{1}[85d8ff])[-]", m_SEquipStrengthen.getCosts()[i].value_, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_));
                    }
                    else
                    {
                        I_0_Label_Consume.text = string.Format("{0}[85d8ff](拥有:[-]{1}[85d8ff])[-]", m_SEquipStrengthen.getCosts()[i].value_, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_));
                    }
                    break;
                }
            }

        }
        //显示强化限制条件
        if (m_SEquipStrengthen.leader_level_limit_ > GameClient.game_client_.player_.player_level_)
        {
            // The player-level check comes first, so when both requirements are unmet only the
            // player-level text is shown. Either unmet requirement hides the cost group.
            I_0_leader_level_limit.text = string.Format("等级需求：{0}级", m_SEquipStrengthen.leader_level_limit_);
            I_0_Obj_Cs.SetActive(false);
        }
        else if (m_GameCard.game_card_.card_level_ < m_SEquipStrengthen.card_level_limit_)
        {
            I_0_leader_level_limit.text = string.Format("武将等级：{0}级", m_SEquipStrengthen.card_level_limit_);
            I_0_Obj_Cs.SetActive(false);
        }
        else
        {
            I_0_leader_level_limit.text = string.Empty;
            I_0_Obj_Cs.SetActive(true);
        }

        // Shows this panel and hides the other three sub-panels.
        Obj_I_0.SetActive(true);
        Obj_I_1.SetActive(false);
        Obj_B_0.SetActive(false);
        Obj_B_1.SetActive(false);
    }

    #endregion



    #region 强化材料
    /// <summary>
    /// 初始化游戏界面--强化-》强化物品
    /// </summary>
    public void Show_Obj_I_1(Dictionary<int, int> m_items)
    {
        // items is cleared before the copy, so passing items itself as the argument copies
        // nothing; SetData does this only right after clearing items, when it is already empty.
        items.Clear();
        if (m_items != null)
        {
            foreach (KeyValuePair<int, int> item in m_items)
            {
                items.Add(item.Key, item.Value);
            }
        }           

        // Current exp over the exp needed at the current level.
        I_1_Label_ExpNum.text = string.Format("{0}/{1}", m_Equip.exp_, m_SEquipStrengthen.exp_);
        // Float division gives the bar a fraction, for example 30 of 100 is 0.3.
        I_1_Slider_Exp.value = (float)m_Equip.exp_ / (float)m_SEquipStrengthen.exp_;


        // Total exp of the selected materials; it stays 0 when nothing is selected.
        int currentLevelExp = 0;
        //修改right区域的经验条
        if (items.Count > 0)
        {
            //修改材料列表
            int index = 0;

            GameClient.ItemData tmp = null;
            if (items != null)
            {
                // Materials fill the slots in the dictionary's order; entries with an unknown item
                // or a different effect are skipped and use no slot.
                foreach (KeyValuePair<int, int> item in items)
                {
                    tmp = GameClient.game_client_.getItemData((ushort)item.Key);
                    if (tmp != null && tmp.sitem_data_.item_effect_ == (byte)m_EItemEffect)
                    {
                        //修改每个材料格子的显示
                        m_AttributeItemInfoList[index].SetItemData(item.Key, item.Value);

                        //index是列表中显示的材料个数
                        index++;

                        //计算经验条左侧的现有经验
                        currentLevelExp += tmp.sitem_data_.item_effect_param1_ * item.Value;
                    }
                }
            }

            // Slots after the last filled one are reset with sid 0 and count 0.
            for (int i = 0; i < m_AttributeItemInfoList.Count; i++)
            {
                if (i >= index)
                {
                    m_AttributeItemInfoList[i].SetItemData(0, 0);
                }
            }

            //显示经验条
            I_1_Slider_Exp_temp.value = (float)(m_Equip.exp_ + currentLevelExp) / (float)(m_SEquipStrengthen.exp_);
        }
        else
        {
            //清空材料列表
            for (int i = 0; i < m_AttributeItemInfoList.Count; i++)
            {
                // With no selection all four slots are reset.
                m_AttributeItemInfoList[i].SetItemData(0, 0);
            }

            //清空右侧的显示
            I_1_Slider_Exp_temp.value = 0;

        }
        //只显示第一种非道具消耗的图标
        if (m_SEquipStrengthen.getCosts() != null && m_SEquipStrengthen.getCosts().Count > 0)
        {
            // Only the icon of the first non-item cost is shown; the amount is worked out below.
            for (int i = 0; i < m_SEquipStrengthen.getCosts().Count; i++)
            {
                if (m_SEquipStrengthen.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM)
                {
                    I_1_Sprite_Consume.spriteName = PubMethod.GetSpecialItemInfo((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_).Icon;
                    break;
                }
            }
        }

        #region

        // Steps level by level from the current one with held plus material exp, adding up the
        // first non-item cost of each level the exp can pay for.
        int level = (int)m_Equip.level_;
        int currentExp = currentLevelExp + m_Equip.exp_;
        int CurrentCost = 0;
        // Example: 330 exp, level L needs 100 and costs 50, L+1 needs 200 and costs 80, L+2 needs
        // 500. The steps leave 230 then 30, and 30 < 500 stops the loop, so the cost is 130.
        while (currentExp > 0)
        {
            GameClient.SEquipStrengthen tmSEquipStrengthen = GameClient.getEquipStrengthenByID(m_Equip.id_, (int)level);
            // A missing record ends the simulation with the cost collected so far.
            if (tmSEquipStrengthen == null)
            {
                break;
            }
            if (currentExp >= tmSEquipStrengthen.exp_)
            {
                // Reaching a break level stops the count; that level's cost is not added.
                if (tmSEquipStrengthen.break_mark_ == 1)
                {
                    currentExp = 0;
                    break;
                }
                // Exp is subtracted only together with a non-item cost; a level whose costs are
                // all items raises level without taking exp.
                for (int i = 0; i < tmSEquipStrengthen.getCosts().Count; i++)
                {
                    if (tmSEquipStrengthen.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM)
                    {
                        CurrentCost += tmSEquipStrengthen.getCosts()[i].value_;
                        currentExp -= tmSEquipStrengthen.exp_;
                        break;
                    }
                }

                level++;
            }
            else
            {
                currentExp = 0;
            }
        }
        // Kept for the feed button, which compares it with the money owned before sending.
        CostNum = CurrentCost;
        // The total is shown against the first non-item cost type's owned amount, with colour
        // markup when it is above that amount.
        for (int i = 0; i < m_SEquipStrengthen.getCosts().Count; i++)
        {
            if (m_SEquipStrengthen.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM)
            {
                //金额不足显示红色
                if (CurrentCost > PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_))
                {
                    I_1_Label_Consume.text = string.Format("[ff3a68]{0}[-][85d8ff](拥有:[-]{1}[85d8ff])[-]", CurrentCost, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_));
                }
                else
                {
                    I_1_Label_Consume.text = string.Format("{0}[85d8ff](拥有:[-]{1}[85d8ff])[-]", CurrentCost, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthen.getCosts()[i].type_));
                }
                break;
            }
        }
        #endregion
        //显示强化限制条件
        if (m_SEquipStrengthen.leader_level_limit_ > GameClient.game_client_.player_.player_level_)
        {
            // Same requirement order as the gold panel: the player level is checked before the
            // card level, and either one hides the cost group.
            I_1_leader_level_limit.text = string.Format("等级需求：{0}级", m_SEquipStrengthen.leader_level_limit_);
            I_1_Obj_Cs.SetActive(false);
        }
        else if (m_GameCard.game_card_.card_level_ < m_SEquipStrengthen.card_level_limit_)
        {
            I_1_leader_level_limit.text = string.Format("武将等级：{0}级", m_SEquipStrengthen.card_level_limit_);
            I_1_Obj_Cs.SetActive(false);
        }
        else
        {
            I_1_leader_level_limit.text = string.Empty;
            I_1_Obj_Cs.SetActive(true);
        }
        // Shows this panel and hides the other three sub-panels.
        Obj_I_0.SetActive(false);
        Obj_I_1.SetActive(true);
        Obj_B_0.SetActive(false);
        Obj_B_1.SetActive(false);
    }

    #endregion



    #region 突破材料
    /// <summary>
    /// 初始化游戏界面--突破->金币消耗
    /// </summary>
    private void Show_Obj_B_0()
    {
        // The break record is keyed by equipment id and current level; if it is missing the whole
        // panel is hidden.
        m_SEquipStrengthenBreak = GameClient.getEquipStrengthenBreakByID(m_Equip.id_, (int)m_Equip.level_);
        if (m_SEquipStrengthenBreak == null)
        {
            gameObject.SetActive(false);
            return;
        }
        //清除
        for (int i = 0; i < m_BreakItemInfoList.Count; i++)
        {
            // All break slots are cleared before the costs are laid out.
            m_BreakItemInfoList[i].SetItemData(null);
        }
        //消耗材料
        if (m_SEquipStrengthenBreak.getCosts() != null && m_SEquipStrengthenBreak.getCosts().Count > 0)
        {
            //清除
            B_0_Sprite_Consume.spriteName = string.Empty;
            // Sprite and label are blanked so a break with no non-item cost shows neither.
            B_0_Label_Consume.text = string.Empty;
            int itemIndex = 0;
            // Unlike the strengthen panels, there is no break here: each non-item cost overwrites
            // the icon and label, so the last one wins. Item costs fill the slots in order.
            for (int i = 0; i < m_SEquipStrengthenBreak.getCosts().Count; i++)
            {
                if (m_SEquipStrengthenBreak.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM)
                {
                    B_0_Sprite_Consume.spriteName = PubMethod.GetSpecialItemInfo((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_).Icon;
                    if (m_SEquipStrengthenBreak.getCosts()[i].value_ > PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_))
                    {
                        B_0_Label_Consume.text = string.Format("[ff3a68]{0}[-][85d8ff](拥有:[-]{1}[85d8ff])[-]", m_SEquipStrengthenBreak.getCosts()[i].value_, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_));
                    }
                    else
                    {
                        B_0_Label_Consume.text = string.Format("{0}[85d8ff](拥有:[-]{1}[85d8ff])[-]", m_SEquipStrengthenBreak.getCosts()[i].value_, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_));
                    }
                }
                else
                {
                    // Item costs beyond the fourth have no slot and are not shown.
                    if (itemIndex < m_BreakItemInfoList.Count)
                    {
                        m_BreakItemInfoList[itemIndex].SetItemData(m_SEquipStrengthenBreak.getCosts()[i]);
                        itemIndex++;
                    }
                }
            }
        }
        //显示强化限制条件
        if (m_SEquipStrengthenBreak.leader_level_limit_ > GameClient.game_client_.player_.player_level_)
        {
            // The player level is checked before the card level, as in the strengthen panels.
            B_0_leader_level_limit.text = string.Format("等级需求：{0}级", m_SEquipStrengthenBreak.leader_level_limit_);
            B_0_Obj_Cs.SetActive(false);
        }
        else if (m_GameCard.game_card_.card_level_ < m_SEquipStrengthenBreak.card_level_limit_)
        {
            B_0_leader_level_limit.text = string.Format("武将等级：{0}级", m_SEquipStrengthenBreak.card_level_limit_);
            B_0_Obj_Cs.SetActive(false);
        }
        else
        {
            B_0_leader_level_limit.text = string.Empty;
            B_0_Obj_Cs.SetActive(true);
        }
        // Shows this panel and hides the other three sub-panels.
        Obj_I_0.SetActive(false);
        Obj_I_1.SetActive(false);
        Obj_B_0.SetActive(true);
        Obj_B_1.SetActive(false);
    }

    //总的消耗需求
    private void Show_Obj_B_1()
    {
        // The same break lookup as the gold break panel; a missing record hides the whole panel.
        m_SEquipStrengthenBreak = GameClient.getEquipStrengthenBreakByID(m_Equip.id_, (int)m_Equip.level_);
        if (m_SEquipStrengthenBreak == null)
        {
            gameObject.SetActive(false);
            return;
        }
        //显示突破显示
        #region 显示突破显示
        //消耗材料
        int costIndex = 0;
        // Both groups start hidden; each is shown only when a qualifying cost fills it.
        B_1_Obj_Cs_0.SetActive(false);
        B_1_Obj_Cs_1.SetActive(false);
        if (m_SEquipStrengthenBreak.getCosts() != null && m_SEquipStrengthenBreak.getCosts().Count > 0)
        {
            // Shared by both groups' gold simulations, each of which resets them before it runs.
            int level = 0;
            int currentExp = 0;
            int CurrentCost = 0;
            GameClient.SEquipStrengthen tmSEquipStrengthen = null;
            // Non-item costs with a value above 0 fill group 0 and then group 1; item costs and
            // zero costs are skipped.
            for (int i = 0; i < m_SEquipStrengthenBreak.getCosts().Count; i++)
            {
                //第一种非道具材料
                if (m_SEquipStrengthenBreak.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM && costIndex == 0 && m_SEquipStrengthenBreak.getCosts()[i].value_ > 0)
                {
                    // The background follows this cost's type; the second group's cost can switch
                    // it again.
                    if (m_SEquipStrengthenBreak.getCosts()[i].type_ == (int)GameClient.ECostType.ECT_RMB)
                    {
                        Sprite_ConsumeBG_0.SetActive(true);
                        Sprite_ConsumeBG_1.SetActive(false);
                    }
                    else if (m_SEquipStrengthenBreak.getCosts()[i].type_ == (int)GameClient.ECostType.ECT_WINE)
                    {
                        Sprite_ConsumeBG_0.SetActive(false);
                        Sprite_ConsumeBG_1.SetActive(true);
                    }
                    //突破需要的金币外加突破石升级消耗的金币
                    if (m_SEquipStrengthenBreak.getCosts()[i].type_ == (int)GameClient.ECostType.ECT_GOLD)
                    {
                        // The simulation starts at the level after the break with the exp already
                        // held, working out how much gold the following strengthen steps would
                        // add.
                        level = (int)m_Equip.level_ + 1;
                        currentExp = m_Equip.exp_;
                        // The count starts from the break's own gold cost.
                        CurrentCost = m_SEquipStrengthenBreak.getCosts()[i].value_;
                        while (currentExp > 0)
                        {
                            // Stops when the gold owned is already below the running total.
                            if (PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_) < CurrentCost)
                            {
                                currentExp = 0;
                                break;
                            }
                            tmSEquipStrengthen = GameClient.getEquipStrengthenByID(m_Equip.id_, (int)level);
                            if (tmSEquipStrengthen == null)
                            {
                                currentExp = 0;
                                break;
                            }
                            // Only levels the held exp can fully pay for are counted; the first
                            // one it cannot pay for ends the loop.
                            if (currentExp >= tmSEquipStrengthen.exp_)
                            {
                                // Another break level stops the count.
                                if (tmSEquipStrengthen.break_mark_ == 1)
                                {
                                    currentExp = 0;
                                    break;
                                }
                                for (int j = 0; j < tmSEquipStrengthen.getCosts().Count; j++)
                                {
                                    if (tmSEquipStrengthen.getCosts()[j].type_ == (int)GameClient.ECostType.ECT_GOLD)
                                    {
                                        // A level's gold is added only if owned gold still covers
                                        // the new total. Example: 1000 owned, break 300, next
                                        // level costs 200 and needs 100 of 150 exp: 1000 - 500 ≥
                                        // 0, so the total is 500 with 50 exp left; a next level
                                        // needing 300 stops it.
                                        if ((PubMethod.GetHadMoneyByType((GameClient.ECostType)tmSEquipStrengthen.getCosts()[j].type_) - (CurrentCost + tmSEquipStrengthen.getCosts()[j].value_)) < 0)
                                        {
                                            currentExp = 0;
                                        }
                                        else
                                        {
                                            CurrentCost += tmSEquipStrengthen.getCosts()[j].value_;
                                            currentExp -= tmSEquipStrengthen.exp_;
                                            break;
                                        }
                                    }
                                }

                                level++;
                            }
                            else
                            {
                                currentExp = 0;
                                break;
                            }
                        }
                        // Gold is shown as the simulated total without the shortage colour markup
                        // used in the other panels.
                        B_1_Obj_Cs_0.SetActive(true);
                        B_1_Sprite_Consume_0.spriteName = PubMethod.GetSpecialItemInfo((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_).Icon;
                        B_1_Label_Consume_0.text = string.Format("{0}[85d8ff](拥有:[-]{1}[85d8ff])[-]", CurrentCost, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_));
                        costIndex++;
                    }
                    else
                    {
                        // A non-gold cost shows its own value against the owned amount of that
                        // type.
                        B_1_Obj_Cs_0.SetActive(true);
                        B_1_Sprite_Consume_0.spriteName = PubMethod.GetSpecialItemInfo((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_).Icon;
                        B_1_Label_Consume_0.text = string.Format("{0}[85d8ff](拥有:[-]{1}[85d8ff])[-]", m_SEquipStrengthenBreak.getCosts()[i].value_, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_));
                        costIndex++;
                    }
                }//第二种非道具材料
                else if (m_SEquipStrengthenBreak.getCosts()[i].type_ != (int)GameClient.ECostType.ECT_ITEM && costIndex == 1 && m_SEquipStrengthenBreak.getCosts()[i].value_ > 0)
                {
                    // Same background choice as the first group, so the second cost's type decides
                    // the final background.
                    if (m_SEquipStrengthenBreak.getCosts()[i].type_ == (int)GameClient.ECostType.ECT_RMB)
                    {
                        Sprite_ConsumeBG_0.SetActive(true);
                        Sprite_ConsumeBG_1.SetActive(false);
                    }
                    else if (m_SEquipStrengthenBreak.getCosts()[i].type_ == (int)GameClient.ECostType.ECT_WINE)
                    {
                        Sprite_ConsumeBG_0.SetActive(false);
                        Sprite_ConsumeBG_1.SetActive(true);
                    }
                    //突破需要的金币外加突破石升级消耗的金币
                    if (m_SEquipStrengthenBreak.getCosts()[i].type_ == (int)GameClient.ECostType.ECT_GOLD)
                    {
                        // Same gold simulation as for the first group, reset from the break's own
                        // cost.
                        level = (int)m_Equip.level_ + 1;
                        currentExp = m_Equip.exp_;
                        CurrentCost = m_SEquipStrengthenBreak.getCosts()[i].value_;
                        while (currentExp > 0)
                        {
                            if (PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_) < CurrentCost)
                            {
                                currentExp = 0;
                                break;
                            }
                            tmSEquipStrengthen = GameClient.getEquipStrengthenByID(m_Equip.id_, (int)level);
                            if (tmSEquipStrengthen == null)
                            {
                                currentExp = 0;
                                break;
                            }
                            if (currentExp >= tmSEquipStrengthen.exp_)
                            {
                                if (tmSEquipStrengthen.break_mark_ == 1)
                                {
                                    currentExp = 0;
                                    break;
                                }
                                for (int j = 0; j < tmSEquipStrengthen.getCosts().Count; j++)
                                {
                                    if (tmSEquipStrengthen.getCosts()[j].type_ == (int)GameClient.ECostType.ECT_GOLD)
                                    {
                                        if ((PubMethod.GetHadMoneyByType((GameClient.ECostType)tmSEquipStrengthen.getCosts()[j].type_) - (CurrentCost + tmSEquipStrengthen.getCosts()[j].value_)) < 0)
                                        {
                                            currentExp = 0;
                                        }
                                        else
                                        {
                                            CurrentCost += tmSEquipStrengthen.getCosts()[j].value_;
                                            currentExp -= tmSEquipStrengthen.exp_;
                                            break;
                                        }
                                    }
                                }

                                level++;
                            }
                            else
                            {
                                currentExp = 0;
                                break;
                            }
                        }
                        // Fills the second group with the simulated total.
                        B_1_Obj_Cs_1.SetActive(true);
                        B_1_Sprite_Consume_1.spriteName = PubMethod.GetSpecialItemInfo((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_).Icon;
                        B_1_Label_Consume_1.text = string.Format("{0}[85d8ff](拥有:[-]{1}[85d8ff])[-]", CurrentCost, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_));
                        costIndex++;
                        // After the second group the scan ends, so further costs are not shown.
                        break;
                    }
                    else
                    {
                        // A non-gold second cost shows its own value; the break that follows ends
                        // the scan.
                        B_1_Obj_Cs_1.SetActive(true);
                        B_1_Sprite_Consume_1.spriteName = PubMethod.GetSpecialItemInfo((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_).Icon;
                        B_1_Label_Consume_1.text = string.Format("{0}[85d8ff](拥有:[-]{1}[85d8ff])[-]", m_SEquipStrengthenBreak.getCosts()[i].value_, PubMethod.GetHadMoneyByType((GameClient.ECostType)m_SEquipStrengthenBreak.getCosts()[i].type_));
                    }
                    break;
                }
            }
        }
        //显示强化限制条件
        if (m_SEquipStrengthenBreak.leader_level_limit_ > GameClient.game_client_.player_.player_level_)
        {
            // An unmet player level hides both cost groups and both backgrounds, whatever the loop
            // above showed.
            B_1_leader_level_limit.text = string.Format("等级需求：{0}级", m_SEquipStrengthenBreak.leader_level_limit_);
            B_1_Obj_Cs_0.SetActive(false);
            B_1_Obj_Cs_1.SetActive(false);
            Sprite_ConsumeBG_0.SetActive(false);
            Sprite_ConsumeBG_1.SetActive(false);
        }
        else if (m_GameCard.game_card_.card_level_ < m_SEquipStrengthenBreak.card_level_limit_)
        {
            // An unmet card level hides the same widgets, checked only after the player level
            // passes.
            B_1_leader_level_limit.text = string.Format("武将等级：{0}级", m_SEquipStrengthenBreak.card_level_limit_);
            B_1_Obj_Cs_0.SetActive(false);
            B_1_Obj_Cs_1.SetActive(false);
            Sprite_ConsumeBG_0.SetActive(false);
            Sprite_ConsumeBG_1.SetActive(false);
        }
        else
        {
            // When both requirements are met, the groups and backgrounds stay as the cost loop set
            // them.
            B_1_leader_level_limit.text = string.Empty;
        }

        #endregion  
        // Shows this panel and hides the other three sub-panels.
        Obj_I_0.SetActive(false);
        Obj_I_1.SetActive(false);
        Obj_B_0.SetActive(false);
        Obj_B_1.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Releases the records, widgets and child slots. No other method may run afterwards:
    /// Show_Obj_I_1 uses items without a null check, and the handlers read m_Equip.
    /// </summary>
    public void Destroy()
    {
        m_Equip = null;
        m_SEquipConf = null;
        m_SEquipStrengthen = null;
        m_SEquipAwaken = null;
        m_SEquipStrengthenBreak = null;
        m_callBack = null;

        // items is cleared before it is dropped, so no other holder of the same dictionary keeps
        // the selection.
        items.Clear();
        items = null;

        gameObject = null;
        FXU_Effect_WeaponCase_QH = null;
        FXU_Effect_WeaponCase_TP = null;
        Sprite_IntensifySucceed = null;
        Strengthen_Success = null;

        // The row lists are cleared before being nulled, so a caller still holding one sees it
        // empty.
        m_starSprites.Clear();
        m_starSprites = null;
        m_Label_ItemName = null;
        m_Label_ItemLv = null;
        m_Sprite_Item = null;
        m_Obj_AttributeList.Clear();
        m_AttributeList_Label_Name.Clear();
        m_AttributeList_Sprite_PropIcon.Clear();
        m_AttributeList_Label_Num.Clear();

        m_Obj_AttributeList = null;
        m_AttributeList_Label_Name = null;
        m_AttributeList_Sprite_PropIcon = null;
        m_AttributeList_Label_Num = null;

        Obj_I_0 = null;
        Obj_I_1 = null;
        Obj_B_0 = null;
        Obj_B_1 = null;
        Obj_Max = null;
        I_0_Sprite_Consume = null;
        I_0_Label_Consume = null;
        I_0_Button_QuickIntensify = null;
        I_0_Button_IntensifyAll = null;
        I_0_Button_Intensify = null;

        I_1_Slider_Exp = null;
        I_1_Label_ExpNum = null;
        I_1_Slider_Exp_temp = null;
        I_1_Button_QuickAdd = null;
        I_1_Button_Intensify = null;
        I_1_Sprite_Consume = null;
        I_1_Label_Consume = null;


        B_0_Obj_Cs = null;
        B_0_leader_level_limit = null;
        B_0_Sprite_Consume = null;
        B_0_Label_Consume = null;
        B_0_Button_Break = null;
        B_0_Button_BreakAll = null;

        Sprite_ConsumeBG_0 = null;
        Sprite_ConsumeBG_1 = null;
        B_1_leader_level_limit = null;
        B_1_Button_Break = null;
        B_1_Obj_Cs_0 = null;
        B_1_Obj_Cs_1 = null;
        B_1_Sprite_Consume_0 = null;
        B_1_Label_Consume_0 = null;
        B_1_Sprite_Consume_1 = null;
        B_1_Label_Consume_1 = null;
        // Each material slot is destroyed before its entry is nulled and the list is dropped.
        if (m_AttributeItemInfoList != null)
        {
            for (int i = 0; i < m_AttributeItemInfoList.Count; i++)
            {
                m_AttributeItemInfoList[i].Destroy();
                m_AttributeItemInfoList[i] = null;
            }
            m_AttributeItemInfoList.Clear();
            m_AttributeItemInfoList = null;
            
        }
        // Break slots are torn down the same way as the material slots.
        if (m_BreakItemInfoList != null)
        {
            for (int i = 0; i < m_BreakItemInfoList.Count; i++)
            {
                m_BreakItemInfoList[i].Destroy();
                m_BreakItemInfoList[i] = null;
            }
            m_BreakItemInfoList.Clear();
            m_BreakItemInfoList = null;
        }

    }
}
