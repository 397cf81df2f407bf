/*
 * NGUI view controllers for an equipment card screen: a material picker for equipment enhancement,
 * one row per unit of a material, a before-and-after result panel for enhancement or awakening,
 * and a tab button. Each class takes a GameObject (rows instantiate a prefab instead), finds its
 * widgets by child name and wires clicks in the constructor; SetData fills and shows it, and
 * Destroy ends its life. In the picker, rows built from the item bag call back into SetItemGou,
 * which owns the sid-to-count selection, and Submit hands that selection to the
 * ICardEquipInfoSystem owner. Tabs also report clicks to that owner, and grid layout is redone one
 * frame later through coroutines run on EldaRaCore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using static GameClient;

/// <summary>
/// 装备强化（选材料界面）
/// </summary>
public class IntensifyAddItemPanelInfo : IntensifyAddItemPanelInfoSystem
{
    /// <summary>
    /// Item effect type the bag is filtered by in SetData: only bag groups whose first item has
    /// item_effect_ equal to this value, as a byte, become rows.
    /// </summary>
    public GameClient.EItemEffect m_EItemEffect;
    /// <summary>
    /// Current selection: item sid mapped to how many units of that sid are ticked. Row clicks
    /// change it through SetItemGou, and Submit passes this same dictionary object, not a copy, to
    /// the callback.
    /// </summary>
    public Dictionary<int, int> m_items = new Dictionary<int, int>();
    /// <summary>
    /// Root of the panel; shown at the end of a SetData that found rows, hidden by the close
    /// button, the background or Submit.
    /// </summary>
    public GameObject gameObject;
    
    /// <summary>
    /// Final teardown: clears and nulls both dictionaries, runs each row's Destroy and then
    /// destroys the panel root. Afterwards the dictionaries and the row list are null, so SetData
    /// and SetItemGou must not be called again.
    /// </summary>
    public void Destroy()
    {
        m_items.Clear();
        m_items = null;
        m_tempItems.Clear();
        m_tempItems = null;
        m_callBack = null;

        m_Button_Close = null;
        m_Button_Submit = null;
        m_Sprite_CloseBg = null;
        m_Label_Consume = null;
        m_Panel_Hero_Actived_UIGrid = null;
        m_Panel_ItemGameObjs_UIScrollView = null;
        if(intensifyAItemPanelInfoList != null)
        {
            for (int i = 0; i < intensifyAItemPanelInfoList.Count; i++ )
            {
                intensifyAItemPanelInfoList[i].Destroy();
            }
            intensifyAItemPanelInfoList = null;
        }
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// Nothing is shown until SetData. The close button and the background sprite both use Cloose,
    /// which only hides the panel and keeps the selection.
    /// </summary>
    public IntensifyAddItemPanelInfo(GameObject go, ICardEquipInfoSystem callBack )
    {
        gameObject = go;
        m_callBack = callBack;
        //关闭界面按钮
        m_Button_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        //提交按钮
        m_Button_Submit = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Submit");
        //关闭界面
        m_Sprite_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_CloseBg");
        //消耗
        m_Label_Consume = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Consume");
        m_Panel_Hero_Actived_UIGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Panel_Hero_Actived");
        //物品0滑动
        m_Panel_ItemGameObjs_UIScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Panel_ItemGameObjs");

        TGCommonFunc.AddBtnMsg(m_Button_Close, this.Cloose, UIButtonMsg.Trigger.OnClick, AudioType.ETT_OTHER_OPEN);
        TGCommonFunc.AddBtnMsg(m_Sprite_CloseBg, this.Cloose, UIButtonMsg.Trigger.OnClick, AudioType.ETT_OTHER_OPEN);
        TGCommonFunc.AddBtnMsg(m_Button_Submit,
            (g) =>
            {
                // m_items is not cleared after submitting; it is replaced on the next SetData.
                callBack.UpdataObj_Intensify(m_items);// 装备强化请求
                gameObject.SetActive(false);
            }, 
            UIButtonMsg.Trigger.OnClick, AudioType.ETT_OTHER_OPEN);
    }

    /// <summary>
    /// Called by a row when its tick is toggled; the return value tells the row whether to flip its
    /// own tick. Ticking adds one unit of the sid, unticking removes one and drops the key at zero.
    /// Example: ticking two rows of sid 7 gives {7:2}; unticking one leaves {7:1}, unticking the
    /// other removes key 7.
    /// </summary>
    bool IntensifyAddItemPanelInfoSystem.SetItemGou(int id, bool gou)
    {
        if(m_items.ContainsKey(id))
        {
            if(gou)
            {
                m_items[id]++;
                return true;
            }
            else
            {
                // Keys are removed as they reach zero, so a count of zero or less here can only
                // come from the dictionary passed to SetData; such a key is removed and false is
                // returned.
                if(m_items[id] > 0)
                {
                    m_items[id]--;
                    if( m_items[id] <= 0)
                    {
                        m_items.Remove(id);
                    }
                    return true;
                }
                m_items.Remove(id);
                return false;
            }
        }
        else
        {
            // The limit of 4 counts distinct sids, not units, and is checked only when a new sid
            // would be added; more units of an already chosen sid are always accepted. A refusal
            // shows a flash message and returns false, so the row stays unticked.
            if(m_items.Count >= 4)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("选择材料种类过多");
                return false;
            }
            m_items.Add(id, 1);
            return true;
        }
    }

    /// <summary>
    /// Owner of the equipment screen; receives the submitted selection.
    /// </summary>
    ICardEquipInfoSystem m_callBack;

    /// <summary>
    /// Scratch counter used only while SetData builds rows: sid mapped to how many rows have
    /// already been built for that sid, which decides whether the next row starts ticked.
    /// </summary>
    Dictionary<int, int> m_tempItems = new Dictionary<int, int>();

    // 界面显示数据
    public void SetData(GameClient.EItemEffect eItemEffect, Dictionary<int, int> items, GameClient.SEquipConf m_SEquipConf)
    {
        // The incoming selection is copied entry by entry, so later ticks change m_items and not
        // the caller's dictionary; a null items starts with an empty selection.
        m_EItemEffect = eItemEffect;
        m_items.Clear();
        if(items != null)
        {
            foreach( KeyValuePair<int, int> kv in items)
            {
                m_items.Add(kv.Key, kv.Value);
            }
        }
        m_tempItems.Clear();
        intensifyAItemPanelInfoList.Clear();
        // Old rows are removed by destroying every child of the grid. Unity defers
        // GameObject.Destroy to the end of the frame, so the old children still sit in the grid
        // while new rows are added; rePos waits a frame so the layout sees only the new rows.
        for (int i = 0; i < m_Panel_Hero_Actived_UIGrid.transform.childCount; ++i)
        {
            GameObject.Destroy(m_Panel_Hero_Actived_UIGrid.transform.GetChild(i).gameObject);
        }
        List<GameItem> UseList = null;
        int sid = 0;
        IntensifyAItemPanelInfo intensifyAItemPanelInfo = null;

        // Walks the bag grouped by sid. Only the first GameItem of each group is read, both for
        // the effect filter and for its count_, which sets how many one-unit rows are built.
        if (GameClient.game_client_.item_bag_.sid_items != null)
        {
            foreach (KeyValuePair<ushort, List<GameItem>> kv in GameClient.game_client_.item_bag_.sid_items)
            {
                UseList = kv.Value;
                if(UseList.Count == 0 || UseList[0].item_data_.sitem_data_.item_effect_ != (byte)m_EItemEffect)
                {
                    continue;
                }
                // The cap is checked before each group, not per row, so the list can pass 51: with
                // 50 rows and a next group of count_ 10 the result is 60 rows.
                if(intensifyAItemPanelInfoList.Count > 50)
                {
                    break;
                }
                sid = UseList[0].item_data_.sitem_data_.item_sid_;

                // One row per unit. A row starts ticked while the selected count for this sid
                // exceeds the rows already built for it. Example: m_items[sid] = 2 and count_ = 5
                // give m_tempItems values 0, 1, 2, 3, 4 before each row, so rows one and two start
                // ticked and rows three to five unticked.
                for (int i = 0; i < UseList[0].count_; i++)
                {
                    if(m_tempItems.ContainsKey(sid))
                    {
                        if(m_items.ContainsKey(sid))
                        {
                            if (m_items[sid] > m_tempItems[sid])
                            {
                                intensifyAItemPanelInfo = new IntensifyAItemPanelInfo(m_Panel_Hero_Actived_UIGrid.gameObject, this);
                                intensifyAItemPanelInfo.SetData(UseList[0], true);
                                intensifyAItemPanelInfoList.Add(intensifyAItemPanelInfo);
                            }
                            else
                            {
                                intensifyAItemPanelInfo = new IntensifyAItemPanelInfo(m_Panel_Hero_Actived_UIGrid.gameObject, this);
                                intensifyAItemPanelInfo.SetData(UseList[0], false);
                                intensifyAItemPanelInfoList.Add(intensifyAItemPanelInfo);
                            }
                        }
                        else
                        {
                            intensifyAItemPanelInfo = new IntensifyAItemPanelInfo(m_Panel_Hero_Actived_UIGrid.gameObject, this);
                            intensifyAItemPanelInfo.SetData(UseList[0], false);
                            intensifyAItemPanelInfoList.Add(intensifyAItemPanelInfo);
                        }
                        m_tempItems[sid]++;
                    }
                    else
                    {
                        // First unit of this sid: the counter starts at 0 and then goes through
                        // the same ticked test as the branch above.
                        m_tempItems.Add(sid, 0);

                        if(m_items.ContainsKey(sid))
                        {
                            if (m_items[sid] > m_tempItems[sid])
                            {
                                intensifyAItemPanelInfo = new IntensifyAItemPanelInfo(m_Panel_Hero_Actived_UIGrid.gameObject, this);
                                intensifyAItemPanelInfo.SetData(UseList[0], true);
                                intensifyAItemPanelInfoList.Add(intensifyAItemPanelInfo);
                            }
                            else
                            {
                                intensifyAItemPanelInfo = new IntensifyAItemPanelInfo(m_Panel_Hero_Actived_UIGrid.gameObject, this);
                                intensifyAItemPanelInfo.SetData(UseList[0], false);
                                intensifyAItemPanelInfoList.Add(intensifyAItemPanelInfo);
                            }
                        }
                        else
                        {
                            intensifyAItemPanelInfo = new IntensifyAItemPanelInfo(m_Panel_Hero_Actived_UIGrid.gameObject, this);
                            intensifyAItemPanelInfo.SetData(UseList[0], false);
                            intensifyAItemPanelInfoList.Add(intensifyAItemPanelInfo);
                        }
                        m_tempItems[sid]++;
                    }
                }
            }
        }

        // No matching material in the bag: the picker stays hidden and the acquisition-path dialog
        // for this equipment's configured sid opens instead.
        if (intensifyAItemPanelInfoList.Count <= 0 )
        {
            PublicDialogSys.GetInstance().ShowGetPathDialog((ushort)m_SEquipConf.show_getpath_sid_, 0, null);
            return;
        }
        // Shows the number of distinct sids selected against the limit of 4 enforced in
        // SetItemGou, e.g. "2/4".
        m_Label_Consume.text = string.Format("{0}/4", m_items.Count);
        // The class is not a MonoBehaviour, so the coroutine is started on EldaRaCore's instance.
        EldaRaCore.GetIntance().StartCoroutine(rePos());
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the panel without clearing the selection or the rows.
    /// </summary>
    private void Cloose(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits one frame so destroyed rows are gone, then lays out the grid and resets the scroll
    /// view to its start. The null checks let it end quietly if Destroy ran in between.
    /// </summary>
    IEnumerator rePos()
    {
        yield return 0;
        if (m_Panel_Hero_Actived_UIGrid != null)
        {
            m_Panel_Hero_Actived_UIGrid.repositionNow = true;
            m_Panel_Hero_Actived_UIGrid.Reposition();
        }
        if (m_Panel_ItemGameObjs_UIScrollView != null)
        {
            m_Panel_ItemGameObjs_UIScrollView.ResetPosition();
        }
    }

    // 界面中所有对象
    GameObject m_Button_Close;
    GameObject m_Button_Submit;
    GameObject m_Sprite_CloseBg;
    UILabel m_Label_Consume;
    UIGrid m_Panel_Hero_Actived_UIGrid;
    UIScrollView m_Panel_ItemGameObjs_UIScrollView;

    // 自己的类
    List<IntensifyAItemPanelInfo> intensifyAItemPanelInfoList = new List<IntensifyAItemPanelInfo>();
}

/// <summary>
/// One unit of a material in the picker: an instance of the WeaponIntensifyItem prefab under the
/// grid, with a tick that reports changes through SetItemGou. Several rows may share one sid, each
/// standing for one unit.
/// </summary>
public class IntensifyAItemPanelInfo
{
    IntensifyAddItemPanelInfoSystem m_callBack;
    public GameObject gameObject;
    GameItem m_GameItem;
    /// <summary>
    /// Whether this row is ticked. It changes only after the callback accepts the change, so the
    /// row and the picker's count stay in step.
    /// </summary>
    bool bo;
    public IntensifyAItemPanelInfo(GameObject parent, IntensifyAddItemPanelInfoSystem callBack )
    {
        // The prefab is instantiated as a child of parent, so destroying the grid's children in
        // the picker also removes these rows.
        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/WeaponIntensifyItem", parent);
        m_callBack = callBack;
        //名字
        m_Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        //经验
        m_Label_Exp = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Exp");
        //品质
        m_Sprite_Quality = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Quality");
        //图像
        m_Sprite_ItemIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_ItemIcon");
        //选择
        m_Sprite_Gou = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Gou");
        //选择背景
        m_Sprite_GouBg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_GouBg");

        // Clicking the visible tick asks to remove one unit; ignored when the row is already
        // unticked.
        TGCommonFunc.AddBtnMsg(m_Sprite_Gou,
            (go) =>
            {
                if (bo == false)
                    return;
                if (m_callBack.SetItemGou(m_GameItem.item_data_.sitem_data_.item_sid_, false))
                {
                    bo = false;
                    m_Sprite_Gou.SetActive(false);
                }
            },
            UIButtonMsg.Trigger.OnClick, AudioType.ETT_OTHER_OPEN);
        // Clicking the tick background asks to add one unit; ignored when already ticked, and the
        // row stays unticked when the callback refuses, such as for a fifth distinct sid.
        TGCommonFunc.AddBtnMsg(m_Sprite_GouBg,
            (go) =>
            {
                if (bo == true)
                    return;
                if (m_callBack.SetItemGou(m_GameItem.item_data_.sitem_data_.item_sid_, true))
                {
                    bo = true;
                    m_Sprite_Gou.SetActive(true);
                }
            },
            UIButtonMsg.Trigger.OnClick, AudioType.ETT_OTHER_OPEN);
    }

    /// <summary>
    /// Fills the row from the item's data and sets the initial tick without calling back, because
    /// the picker has already counted this unit in m_items. The background stays active so the row
    /// can always be ticked.
    /// </summary>
    public void SetData(GameItem gameItem, bool gou)
    {
        m_GameItem = gameItem;
        bo = gou;
        m_Label_Name.text = gameItem.item_data_.itemName_.ToString();
        // Shows item_effect_param1_ with a plus sign, e.g. a value of 50 reads "+50".
        m_Label_Exp.text = string.Format("+{0}", gameItem.item_data_.sitem_data_.item_effect_param1_);
        m_Sprite_Quality.spriteName = PubMethod.GetQualityBGName(gameItem.item_data_.sitem_data_.quality_level_, 0);
        m_Sprite_ItemIcon.spriteName = gameItem.item_data_.itemIcon_;
        m_Sprite_ItemIcon.atlas = PubMethod.GetAtlasByAtlasName(gameItem.item_data_.itemAtlas_);

        if (bo == true)
        {
            m_Sprite_Gou.SetActive(true);
        }
        else
        {
            m_Sprite_Gou.SetActive(false);
        }
        m_Sprite_GouBg.SetActive(true);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Releases the widgets and destroys the row's instance; the picker runs this for each row in
    /// its own Destroy.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;
        m_GameItem = null;

        m_Label_Name = null;
        m_Label_Exp = null;
        m_Sprite_Quality = null;
        m_Sprite_ItemIcon = null;
        m_Sprite_Gou = null;
        m_Sprite_GouBg = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    UILabel m_Label_Name;      //名字
    UILabel m_Label_Exp;      //经验
    UISprite m_Sprite_Quality;     //品质
    UISprite m_Sprite_ItemIcon;    //图像
    GameObject m_Sprite_Gou;      //选择
    GameObject m_Sprite_GouBg;    //选择背景
}

// 升星-装备升级提示面板
public class CardInfoWeaponRankUpPanelInfo
{
    // 存储数据
    GameClient.Equip m_Equip_0;
    /// <summary>
    /// Config rows for the before equipment (_0), looked up in SetData; the _1 fields hold the same
    /// for the after equipment.
    /// </summary>
    GameClient.SEquipConf m_SEquipConf_0;
    GameClient.SEquipAwaken m_SEquipAwaken_0;
    GameClient.SEquipStrengthen m_SEquipStrengthen_0;

    GameClient.Equip m_Equip_1;
    GameClient.SEquipConf m_SEquipConf_1;
    GameClient.SEquipAwaken m_SEquipAwaken_1;
    GameClient.SEquipStrengthen m_SEquipStrengthen_1;

    /// <summary>
    /// Binds both equipment slots, up to five star sprites per slot and four attribute rows (name,
    /// before, after, gain) by child name. The close background is the only click handler; callBack
    /// is not stored.
    /// </summary>
    public CardInfoWeaponRankUpPanelInfo(GameObject go, ICardEquipInfoSystem callBack)
    {
        gameObject = go;
        back = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");
        //标题界面师傅sprite_title
        m_Sprite_Title = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Title");
        //装备“Equipment_0”
        m_Equipment_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Equipment_0");
        //字体框sprite_qualitybox
        Sprite_QualityBox_0 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_0, "Sprite_QualityBox");
        //图标sprite_itemicon
        Sprite_ItemIcon_0 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_0, "Sprite_ItemIcon");
        //等级label_lv
        Label_Lv_0 = TGCommonFunc.GetComponentByName<UILabel>(m_Equipment_0, "Label_Lv");
        //星星
        m_starGrid_0 = TGCommonFunc.GetComponentByName<UIGrid>(m_Equipment_0, "StarInfo");
        //名字
        m_Label_ItemName_0 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemName_0");
        //星星sprite
        m_starSprites_0 = new List<UISprite>();
        // This test and the != null test for slot 1 both use UnityEngine.Object's overloads, which
        // also treat a destroyed grid as missing; a missing grid leaves the star list empty, so
        // SetData's star loops do nothing.
        if (m_starGrid_0)
        {
            for (int i = 0; i < 5; i++)
            {
                m_starSprites_0.Add(TGCommonFunc.GetComponentByName<UISprite>(m_starGrid_0.gameObject, string.Format("Sprite_Star{0}", i)));
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////
        //装备“Equipment_1”
        m_Equipment_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Equipment_1");
        //字体框sprite_qualitybox
        Sprite_QualityBox_1 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_1, "Sprite_QualityBox");
        //图标sprite_itemicon
        Sprite_ItemIcon_1 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_1, "Sprite_ItemIcon");
        //等级label_lv
        Label_Lv_1 = TGCommonFunc.GetComponentByName<UILabel>(m_Equipment_1, "Label_Lv");
        //星星
        m_starGrid_1 = TGCommonFunc.GetComponentByName<UIGrid>(m_Equipment_1, "StarInfo");
        //名字
        m_Label_ItemName_1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemName_1");
        //星星sprite
        m_starSprites_1 = new List<UISprite>();
        if (m_starGrid_1 != null)
        {
            for (int i = 0; i < 5; i++)
            {
                m_starSprites_1.Add(TGCommonFunc.GetComponentByName<UISprite>(m_starGrid_1.gameObject, string.Format("Sprite_Star{0}", i)));
            }
        }
        m_Obj_AttributeList = new List<GameObject>();
        m_AttributeList_Label_Name = new List<UILabel>();
        m_AttributeList_Label_Num_0 = new List<UILabel>();
        m_AttributeList_Label_Num_1 = new List<UILabel>();
        m_AttributeList_Label_Num_2 = new List<UILabel>();

        // Exactly four attribute rows; SetData fills at most this many.
        for (int i = 0; i < 4; ++i)
        {
            m_Obj_AttributeList.Add(TGCommonFunc.GetGameObjectByName(gameObject, string.Format("Obj_Attribute_{0}", i)));
            m_AttributeList_Label_Name.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Name"));
            m_AttributeList_Label_Num_0.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Num_0"));
            m_AttributeList_Label_Num_1.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Num_1"));
            m_AttributeList_Label_Num_2.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Num_2"));
        }
        // Closing only hides the panel; the stored data stays until the next SetData.
        TGCommonFunc.AddBtnMsg(back,
            (g)=>{
                gameObject.SetActive(false);
            }, 
            UIButtonMsg.Trigger.OnClick, AudioType.ETT_OTHER_OPEN);
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="equip_0"></param>装备0
    /// <param name="equip_1"></param>装备1
    /// <param name="type"></param>(强化、升星)
    public void SetData(GameClient.Equip equip_0, GameClient.Equip equip_1, CardEquipType type, byte iType = 0)
    {
        // The equipment is stored before any check, so after an early return these fields can
        // still hold the rejected pair.
        m_Equip_0 = equip_0;
        m_Equip_1 = equip_1;
        // Each check below hides the panel and returns: a null equip, no change in both level and
        // star, or a missing conf, awaken or strengthen row for either equip.
        if (equip_0 == null || equip_1 == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // Example: level 5 star 2 both before and after hides the panel; a change in level alone
        // or in star alone passes.
        if (equip_0.level_ == equip_1.level_ && equip_0.star_ == equip_1.star_)
        {
            gameObject.SetActive(false);
            return;
        }

        m_SEquipConf_0 = GameClient.getEquipConf(m_Equip_0.id_);
        m_SEquipConf_1 = GameClient.getEquipConf(m_Equip_1.id_);
        if (m_SEquipConf_0 == null || m_SEquipConf_1 == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Awaken rows are keyed by id and star, strengthen rows by id and level; the quality,
        // level and star shown below come from these rows, not from the equip itself.
        m_SEquipAwaken_0 = GameClient.getEquipAwakenByID(m_Equip_0.id_, (int)m_Equip_0.star_);
        m_SEquipAwaken_1 = GameClient.getEquipAwakenByID(m_Equip_1.id_, (int)m_Equip_1.star_);
        if(m_SEquipAwaken_0 == null || m_SEquipAwaken_1 == null)
        {
            gameObject.SetActive(false);
            return;
        }
        m_SEquipStrengthen_0 = GameClient.getEquipStrengthenByID(m_Equip_0.id_, (int)m_Equip_0.level_);
        m_SEquipStrengthen_1 = GameClient.getEquipStrengthenByID(m_Equip_1.id_, (int)m_Equip_1.level_);
        if (m_SEquipStrengthen_0 == null || m_SEquipStrengthen_1 == null)
        {
            gameObject.SetActive(false);
            return;
        }

        //强化
        if ((byte)type == 0)
        {
            // Type 0 picks an enhancement title: iType 0 shows the success title, any other iType
            // the breakthrough title. Any other type shows the awakening title.
            if(iType == 0)
            {
                m_Sprite_Title.spriteName = "txt_qianghuachenggong";    //强化成功
            }
            else
            {
                m_Sprite_Title.spriteName = "txt_tupochenggong";        //突破
            }
        }
        else   //升星
        {
            m_Sprite_Title.spriteName = "txt_juexingchenggong";     //觉醒
        }
        // Before slot: quality frame, "+level" label, icon and coloured name. When the equip's
        // star exceeds the conf's base star, the awakened icon and name are used. The name is
        // wrapped in an NGUI colour tag, "[colour]name…[-]", followed by the text
        // GetRealNameByQuality returns for the quality.
        Sprite_QualityBox_0.spriteName = PubMethod.GetQualityBGName((byte)m_SEquipStrengthen_0.display_qual_, 1);
        Label_Lv_0.text = string.Format("+{0}", m_SEquipStrengthen_0.display_level_);
        if (m_Equip_0.star_ > m_SEquipConf_0.star_)
        {
            Sprite_ItemIcon_0.spriteName = m_SEquipConf_0.iconAwaken_;
            // [c542bd]独角六阶 [-]
            m_Label_ItemName_0.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen_0.display_qual_), m_SEquipConf_0.nameAwaken_, PubMethod.GetRealNameByQuality("", (byte)m_SEquipStrengthen_0.display_qual_));
        }
        else
        {
            Sprite_ItemIcon_0.spriteName = m_SEquipConf_0.icon_;
            // [c542bd]独角六阶 [-]
            m_Label_ItemName_0.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen_0.display_qual_), m_SEquipConf_0.name_, PubMethod.GetRealNameByQuality("", (byte)m_SEquipStrengthen_0.display_qual_));
        }

        // Shows the first display_star_ sprites and hides the rest: with five sprites and
        // display_star_ 3, stars 0 to 2 are shown and 3 to 4 hidden.
        for (int i = 0; i < m_starSprites_0.Count; ++i)
        {
            if (i < m_SEquipAwaken_0.display_star_)
            {
                m_starSprites_0[i].gameObject.SetActive(true);
            }
            else
            {
                m_starSprites_0[i].gameObject.SetActive(false);
            }
        }


        // Same layout for the after slot, driven by the _1 rows.
        Sprite_QualityBox_1.spriteName = PubMethod.GetQualityBGName((byte)m_SEquipStrengthen_1.display_qual_, 1);
        Label_Lv_1.text = string.Format("+{0}", m_SEquipStrengthen_1.display_level_);
        if (m_Equip_1.star_ > m_SEquipConf_1.star_)
        {
            Sprite_ItemIcon_1.spriteName = m_SEquipConf_1.iconAwaken_;
            // [c542bd]独角六阶 [-]
            m_Label_ItemName_1.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen_1.display_qual_), m_SEquipConf_1.nameAwaken_, PubMethod.GetRealNameByQuality("", (byte)m_SEquipStrengthen_1.display_qual_));
        }
        else
        {
            Sprite_ItemIcon_1.spriteName = m_SEquipConf_1.icon_;
            // [c542bd]独角六阶 [-]
            m_Label_ItemName_1.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen_1.display_qual_), m_SEquipConf_1.name_, PubMethod.GetRealNameByQuality("", (byte)m_SEquipStrengthen_1.display_qual_));
        }

        for (int i = 0; i < m_starSprites_1.Count; ++i)
        {
            if (i < m_SEquipAwaken_1.display_star_)
            {
                m_starSprites_1[i].gameObject.SetActive(true);
            }
            else
            {
                m_starSprites_1[i].gameObject.SetActive(false);
            }
        }

        // All attribute rows are hidden first, so rows not reached below stay hidden.
        for (int i = 0; i < m_Obj_AttributeList.Count; ++i)
        {
            m_Obj_AttributeList[i].SetActive(false);
        }

        int index = 0;
        string show_prop = string.Empty;
        TGPropIconDataMap pdm = null;
        string show_name = string.Empty;

        float v = 0.0f;
        int vi = 0;
        // Rows are filled from the before equipment's attributes in order; index counts the rows
        // used and stops at four. An attribute with index 0 takes no row, and neither does any
        // attribute while the prop icon map is missing.
        for (int i = 0; i < m_Equip_0.attrs_.Count; ++i)
        {
            if (index >= m_Obj_AttributeList.Count)
            {
                break;
            }
            if (m_Equip_0.attrs_[i].attri_index_ == 0)
            {
                continue;
            }
            show_prop = EldaRaCore.GetIntance().getPropName(m_Equip_0.attrs_[i].attri_index_);
            pdm = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
            if (pdm != null)
            {
                m_Obj_AttributeList[index].SetActive(true);
                show_name = TGLocalDataManager.GetLocalDataMap<LanguageMap>().Translate(show_prop);
                // The two named damage rates and value types 1 and 3 are shown as percentages with
                // two decimals, truncated rather than rounded: 0.03125 × 10000 = 312.5, cast to
                // 312, divided by 100 gives 3.12, shown "3.12%". Other values are truncated to a
                // whole number.
                if ("final_add_damage_rate_" == show_prop || "final_minus_damage_rate_" == show_prop
                    || 1 == m_Equip_0.attrs_[i].value_type_ || 3 == m_Equip_0.attrs_[i].value_type_)
                {
                    v = m_Equip_0.attrs_[i].attri_value_ * 10000;
                    vi = (int)v;
                    v = vi / 100.0f;
                    m_AttributeList_Label_Num_0[index].text = string.Format("{0}%", v);
                }
                else
                {
                    v = (int)m_Equip_0.attrs_[i].attri_value_;
                    m_AttributeList_Label_Num_0[index].text = v.ToString();
                }
                // If the translation returns null, the name label keeps the text it already had.
                if (show_name != null)
                {
                    m_AttributeList_Label_Name[index].text = string.Format("{0}:", show_name);
                }

                // Cleared before matching, so an attribute the after equipment lacks shows only
                // the before value.
                m_AttributeList_Label_Num_1[index].text = string.Empty;
                m_AttributeList_Label_Num_2[index].text = string.Empty;

                float v_0 = 0.0f;
                int vi_0 = 0;
                float v_1 = 0.0f;
                int vi_1 = 0;
                // Finds the after equipment's attribute with the same index; the before
                // attribute's value_type_ picks the format for both, and only the first match is
                // used.
                for (int j = 0; j < m_Equip_1.attrs_.Count; ++j)
                {
                    if (m_Equip_1.attrs_[j].attri_index_ == m_Equip_0.attrs_[i].attri_index_)
                    {
                        if ("final_add_damage_rate_" == show_prop || "final_minus_damage_rate_" == show_prop
                            || 1 == m_Equip_0.attrs_[i].value_type_ || 3 == m_Equip_0.attrs_[i].value_type_)
                        {
                            v_0 = m_Equip_1.attrs_[j].attri_value_ * 10000;
                            vi_0 = (int)v_0;
                            v_0 = vi_0 / 100.0f;
                            m_AttributeList_Label_Num_1[index].text = string.Format("{0}%", v_0);

                            // The gain is taken between values already scaled and truncated:
                            // before 0.03125 and after 0.0625 give 625 − 312 = 313, then 3.13,
                            // shown "+3.13%".
                            v_1 = (int)(m_Equip_1.attrs_[j].attri_value_ * 10000) - (int)(m_Equip_0.attrs_[i].attri_value_ * 10000);
                            vi_1 = (int)v_1;
                            v_1 = vi_1 / 100.0f;
                            m_AttributeList_Label_Num_2[index].text = string.Format("+{0}%", v_1);
                        }
                        else
                        {
                            // Whole-number case: the after value and the difference of the
                            // truncated values, e.g. 120 before and 150 after show 150 and "+30".
                            v_0 = (int)m_Equip_1.attrs_[j].attri_value_;
                            m_AttributeList_Label_Num_1[index].text = v_0.ToString();
                            v_1 = (int)m_Equip_1.attrs_[j].attri_value_ - (int)m_Equip_0.attrs_[i].attri_value_;
                            m_AttributeList_Label_Num_2[index].text = string.Format("+{0}", v_1);
                        }
                        break;
                    }
                }
                index++;
            }
        }

        // Started on EldaRaCore because this class is not a MonoBehaviour.
        EldaRaCore.GetIntance().StartCoroutine(rePos());
        gameObject.SetActive(true);
    }

    /// <summary>
    /// After one frame, flags both star grids so NGUI lays them out again on its next update, now
    /// that SetData has switched their stars on or off.
    /// </summary>
    IEnumerator rePos()
    {
        yield return 0;
        m_starGrid_0.repositionNow = true;
        m_starGrid_1.repositionNow = true;
    }

    /// <summary>
    /// Drops every reference and destroys the panel root; the lists become null, so SetData must
    /// not be called afterwards.
    /// </summary>
    public void Destroy()
    {
        m_Equip_0 = null;
        m_SEquipConf_0 = null;
        m_SEquipAwaken_0 = null;
        m_SEquipStrengthen_0 = null;

        m_Equip_1 = null;
        m_SEquipConf_1 = null;
        m_SEquipAwaken_1 = null;
        m_SEquipStrengthen_1 = null;

        back = null;
        m_Sprite_Title = null;
        m_Label_ItemName_0 = null;
        m_Equipment_0 = null;
        Sprite_QualityBox_0 = null;
        Sprite_ItemIcon_0 = null;
        Label_Lv_0 = null;
        m_starGrid_0 = null;

        m_Label_ItemName_1 = null;
        m_Equipment_1 = null;
        Sprite_QualityBox_1 = null;
        Sprite_ItemIcon_1 = null;
        Label_Lv_1 = null;
        m_starGrid_1 = null;

        m_starSprites_0.Clear();
        m_starSprites_0 = null;
        m_Obj_AttributeList.Clear();
        m_Obj_AttributeList = null;
        m_AttributeList_Label_Name.Clear();
        m_AttributeList_Label_Name = null;
        m_AttributeList_Label_Num_0.Clear();
        m_AttributeList_Label_Num_0 = null;
        m_AttributeList_Label_Num_1.Clear();
        m_AttributeList_Label_Num_1 = null;
        m_AttributeList_Label_Num_2.Clear();
        m_AttributeList_Label_Num_2 = null;
        m_starSprites_1.Clear();
        m_starSprites_1 = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    public GameObject gameObject;
    GameObject back;
    UISprite m_Sprite_Title;
    UILabel m_Label_ItemName_0;
    GameObject m_Equipment_0;
    UISprite Sprite_QualityBox_0;
    UISprite Sprite_ItemIcon_0;
    UILabel Label_Lv_0;
    UIGrid m_starGrid_0;
    List<UISprite> m_starSprites_0;
    List<GameObject> m_Obj_AttributeList;
    List<UILabel> m_AttributeList_Label_Name;
    List<UILabel> m_AttributeList_Label_Num_0;
    List<UILabel> m_AttributeList_Label_Num_1;
    List<UILabel> m_AttributeList_Label_Num_2;
    
    UILabel m_Label_ItemName_1;
    GameObject m_Equipment_1;
    UISprite Sprite_QualityBox_1;
    UISprite Sprite_ItemIcon_1;
    UILabel Label_Lv_1;
    UIGrid m_starGrid_1;
    List<UISprite> m_starSprites_1;
}

/// <summary>
/// Tab button for one CardEquipType. It shows selected or unselected styling and a red-dot hint,
/// and reports clicks to the owner, which decides which tab becomes selected.
/// </summary>
public class CardEquipTabBtnUI
{
    public GameObject gameObject;
    UISprite Sprite_BG;
    UILabel Label_0;           //未选择标签
    UILabel Label_1;           //选择标签
    GameObject Checkmark;     //勾选体
    GameObject Sprite_Point;   //提示小红点
    /// <summary>
    /// Mirrors the last Select call; false until the owner selects this tab.
    /// </summary>
    bool bSelect;
    public CardEquipType m_type;
    public CardEquipTabBtnUI(GameObject go, CardEquipType type, ICardEquipInfoSystem callBack )
    {
        gameObject = go;
        m_type = type;
        bSelect = false;
        Sprite_BG = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite");
        Label_0 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_0");
        Label_1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_1");
        Checkmark = TGCommonFunc.GetGameObjectByName(gameObject, "Checkmark");
        Sprite_Point = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Point");
        // The red dot starts hidden; the owner turns it on with SetPoint.
        Sprite_Point.SetActive(false);

        TGCommonFunc.AddBtnMsg(Sprite_BG.gameObject,
            (g)=>{
                // The click passes the tab type and whether it is already selected; the tab's look
                // does not change here but waits for the owner to call Select.
                callBack.ChangeTab(m_type, bSelect);
            }, 
            UIButtonMsg.Trigger.OnClick, AudioType.ETT_OTHER_OPEN);
    }

    /// <summary>
    /// Switches the background between tab1_1 and tab1_2, shows one of the two labels and the
    /// checkmark, and records the state sent with the next click.
    /// </summary>
    public void Select(bool select)
    {
        Sprite_BG.spriteName = select ? "tab1_1" : "tab1_2";
        if (select)
        {
            Label_0.gameObject.SetActive(false);
            Label_1.gameObject.SetActive(true);
            Checkmark.SetActive(true);
            bSelect = true;
        }
        else
        {
            Label_0.gameObject.SetActive(true);
            Label_1.gameObject.SetActive(false);
            Checkmark.SetActive(false);
            bSelect = false;
        }
    }

    public void SetPoint(bool active)
    {
        Sprite_Point.SetActive(active);
    }

    /// <summary>
    /// Destroys the tab's root; Select and SetPoint would then hit null fields, so neither may be
    /// called afterwards.
    /// </summary>
    public void Destroy()
    {
        Sprite_BG = null;
        Label_0 = null;
        Label_1 = null;
        Checkmark = null;
        Sprite_Point = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
