/*
 * Turns rune instances and bag items into flat display records and draws them onto slot widgets. A
 * FuWenSysItemData is filled from a RuneInst, whose rune path looks up suit and prefix config, or
 * from a GameItem, whose path fills only the icon, atlas and count. A FuWenSysItemUI finds its
 * child widgets by name once, in its constructor. SetData then pushes one record onto them, and
 * SetLock shows or hides the lock overlay by comparing the player's level with a slot limit.
 * RuneID, SetIndex and SetSlot must run before SetItemClickHandler, because the click parameters
 * are copied when the handler is set. FuWenSysPredefine holds child names, prefab paths and
 * quality tables, and its GetEquips and SetEquipInfo build and fill a row of six slot UIs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// Display record for one slot cell. Which fields are filled depends on the path that built it. The
/// rune path sets level, quality, suit and property fields. The item path and the null-instance
/// path set only the icon, atlas and count. FuWenSysItemUI treats a non-null m_atlas as the signal
/// to show the item icon and count.
/// </summary>
public class FuWenSysItemData
{
    /// <summary>
    /// Sprite name made by prefixing the prefix config's server ID with "txt_gem_". It keeps its
    /// current value when no prefix config is found.
    /// </summary>
    public string m_fuWenFg;
    /// <summary>
    /// Comes from GetFuWenBgStr and depends only on quality. For example, color_ 2 gives "gem_3".
    /// </summary>
    public string m_fuWenBg;
    public string m_fuWenLevel;
    /// <summary>
    /// Either "+N" or empty at level 0. FuWenSysItemUI displays this string and parses it back with
    /// Convert.ToInt32, which accepts the leading plus sign, so "+3" reads as 3.
    /// </summary>
    public string m_fuWenLevel1;
    public string m_suitIcon;
    public string m_equipCardName;
    public bool m_fuWenSelection;
    public bool m_fuWenEquip;
    /// <summary>
    /// On the rune path this holds the rune instance ID, and on the item path the item's sid.
    /// FuWenSysItemUI.SetData copies it into RuneID.
    /// </summary>
    public int m_fuWenID;
    public int m_cardID;
    public GameClient.ERuneSlot m_slot;
    public int m_suitID;
    public int m_mergeFlag;
    public GameClient.ERuneQuality m_quality;
    public int m_level;
    public int m_prefixID;
    public RuneProp main_prop_;
    public RuneProp prefix_prop_;
    public List<RuneProp> append_prop_ = new List<RuneProp>();
    public bool m_checkMark;
    public string m_name;
    public bool m_showName;
    public bool m_isNew;
    public string m_spriteItem;
    /// <summary>
    /// When this is non-null, FuWenSysItemUI.SetData shows the item sprite and count label. When it
    /// is null, it hides both.
    /// </summary>
    public UIAtlas m_atlas;
    public int m_color;

    public string m_itemCount;

    public int m_getTimeSpan;

    /// <summary>
    /// Delegates to the rune SetData. The atlas, item name and count arguments are read only when
    /// inst is null.
    /// </summary>
    public FuWenSysItemData(RuneInst inst, bool equiped, string cardName = "", string atlasName = "", string itemName = "", string itemCount = "")
    {
        SetData(inst, equiped, cardName, atlasName,itemName,itemCount);
    }

    public FuWenSysItemData(GameItem item)
    {
        SetData(item);
    }

    /// <summary>
    /// Fills the item fields directly and takes the count from this item's own count_.
    /// SetData(GameItem) instead asks the bag for the total held under the same sid.
    /// </summary>
    public FuWenSysItemData(GameItem item,int count)
    {
        m_fuWenID = item.item_data_.sitem_data_.item_sid_;
        m_spriteItem = item.item_data_.itemIcon_;
        m_atlas = PubMethod.GetAtlasByAtlasName(item.item_data_.itemAtlas_);
        m_itemCount = item.count_.ToString();
    }

    /// <summary>
    /// A null inst produces an item-style record: only the sprite, atlas and count are set, and
    /// every other field keeps its current value. With a rune, the ID, suit and background are set
    /// first. If the config map is missing, the method returns before level, quality, properties
    /// and flags are assigned.
    /// </summary>
    public void SetData(RuneInst inst, bool equiped, string cardName = "", string atlasName = "", string itemName = "", string itemCount = "")
    {
        if (inst == null)
        {
            m_spriteItem = itemName;
            m_atlas = PubMethod.GetAtlasByAtlasName(atlasName);
            m_itemCount = itemCount;
            return ;
        }

        m_fuWenID = inst.inst_id_;
        m_suitID = inst.suit_;
        // The slot is derived as number_ minus 1, but GetFuWenBgStr ignores it and uses only the
        // quality.
        m_fuWenBg = FuWenSysPredefine.GetFuWenBgStr((GameClient.ERuneSlot)(inst.number_ - 1),
            (GameClient.ERuneQuality)inst.color_);
        var dataMap = TGLocalDataManager.GetLocalDataMap<FuWenSysConfigDataMap>();
        // If the config map is unavailable, the fields assigned below keep their previous or
        // default values.
        if (dataMap == null)
        {
            return;
        }

        // The suit icon is assigned only when the suit config exists. Otherwise m_suitIcon keeps
        // whatever it held.
        var suitData = dataMap.GetFuWenSysConfigData(FuWenPropType.Suit, m_suitID);
        if (suitData != null)
        {
            m_suitIcon = suitData.m_icon1;
        }
        m_fuWenLevel = inst.level_.ToString();
        // Level 0 gives an empty string and level 5 gives "+5". The UI reads an empty value as
        // level 0.
        string tmpstr = (inst.level_ == 0) ? string.Empty : ("+" + inst.level_.ToString());
        m_fuWenLevel1 = tmpstr;
        m_fuWenSelection = false;
        m_fuWenEquip = equiped;
        m_equipCardName = cardName;
        // The record is always reset to RUNE_NULL here. Callers that need a real slot call SetSlot
        // afterwards, and FuWenSysItemUI.SetData copies that slot into the click parameters.
        SetSlot(GameClient.ERuneSlot.RUNE_NULL);
        m_mergeFlag = inst.merge_flag_;
        m_quality = (GameClient.ERuneQuality)inst.color_;
        m_level = inst.level_;
        m_prefixID = inst.prefix_id_;         
        var prefixData = dataMap.GetFuWenSysConfigData(FuWenPropType.Prefix, m_prefixID);
        if (prefixData != null)
        {
            m_fuWenFg = "txt_gem_" + prefixData.m_serverID.ToString();
        }
        main_prop_ = inst.main_prop_;
        prefix_prop_ = inst.prefix_prop_;
        append_prop_ = inst.append_prop_;
        m_showName = false;
        m_isNew = false;
        m_color = inst.color_;
        m_getTimeSpan = inst.gen_timer_;
    }

    /// <summary>
    /// The count is the bag-wide total for this sid, looked up through the global client, rather
    /// than the count of this one GameItem.
    /// </summary>
    public void SetData(GameItem item)
    {
        m_fuWenID = item.item_data_.sitem_data_.item_sid_;
        m_spriteItem = item.item_data_.itemIcon_;
        m_atlas = PubMethod.GetAtlasByAtlasName(item.item_data_.itemAtlas_);
        m_itemCount = GameClient.game_client_.item_bag_.getItemCount(item.item_data_.sitem_data_.item_sid_).ToString();
    }


    public void SetSlot(GameClient.ERuneSlot slot)
    {
        m_slot = slot;
    }
}

/// <summary>
/// Wraps one prefab instance. Every widget except the foreground and background sprites is optional
/// and null-checked. SetData uses m_fuWenFg and m_fuWenBg directly, so the prefab must contain both
/// children.
/// </summary>
public class FuWenSysItemUI
{
    private GameObject m_itemGo;
    private GameObject m_checkGo;
    private GameObject m_new;
    private BoxCollider2D m_itemCollider;
    private UISprite m_fuWenFg;
    private UISprite m_fuWenBg;
    private UISprite m_suitIcon;
    private UISprite m_quality;
    private UILabel m_fuWenLevel;
    private Animation m_levelAnim;
    private GameObject m_fuWenSelection;
    private UILabel m_fuWenEquip;
    private UILabel m_name;
    private UISprite m_spriteItem;
    private UILabel m_itemCount;
    /// <summary>
    /// Copied from the data's m_fuWenID in SetData. It is one of the values SetItemClickHandler can
    /// put into the click parameters.
    /// </summary>
    private int m_runeID;
    private GameClient.ERuneSlot m_slot;
    /// <summary>
    /// Position in the owning list. It is set through SetIndex and read only by
    /// SetItemClickHandler.
    /// </summary>
    private int m_index;
    private GameObject m_fuWenLock;
    /// <summary>
    /// The integer level shown at the end of the last SetData call, or 0 when the label was empty.
    /// It is compared against the next call's level.
    /// </summary>
    private int m_preLevel;

    /// <summary>
    /// The rune ID from the previous SetData call. SetData uses it to tell whether the same rune is
    /// being redrawn.
    /// </summary>
    public int m_preFuWenID;

    private OnFuwenSysnItemClickHandler OnClickHandler;
    /// <summary>
    /// Built when SetItemClickHandler runs and passed to the handler on every click. The ints and
    /// enum are boxed copies, so later changes to RuneID, index or slot do not reach it until the
    /// handler is set again.
    /// </summary>
    private List<object> m_params;

    private Dictionary<int, List<object>> m_paramDic;

    public FuWenSysItemUI(GameObject go)
    {
        m_itemGo = go;
        m_checkGo = TGCommonFunc.GetGameObjectByName(m_itemGo, FuWenSysPredefine.m_checkGoStr);
        m_new = TGCommonFunc.GetGameObjectByName(m_itemGo, FuWenSysPredefine.m_newStr);
        m_itemCollider = m_itemGo.GetComponent<BoxCollider2D>();
        // The lambda reads OnClickHandler and m_params when the click happens, so a handler set
        // after construction still takes effect.
        TGCommonFunc.AddBtnMsg(m_itemGo, (go1) =>
        {
            if (OnClickHandler != null)
            {
                OnClickHandler(m_params);
            }
        });
        m_fuWenFg = TGCommonFunc.GetComponentByName<UISprite>(m_itemGo, FuWenSysPredefine.m_fuWenFgStr);
        m_fuWenBg = TGCommonFunc.GetComponentByName<UISprite>(m_itemGo, FuWenSysPredefine.m_fuWenBgStr);
        m_suitIcon = TGCommonFunc.GetComponentByName<UISprite>(m_itemGo, FuWenSysPredefine.m_fuWenSuitStr);
        m_fuWenLevel = TGCommonFunc.GetComponentByName<UILabel>(m_itemGo, FuWenSysPredefine.m_fuWenLevelStr);
        if (m_fuWenLevel != null)
        {
            // The level animation is looked up only when the level label exists. SetData's
            // red-level check also requires this animation to be present.
            m_levelAnim = m_fuWenLevel.gameObject.GetComponent<Animation>();
        }
        
        m_fuWenSelection = TGCommonFunc.GetGameObjectByName(m_itemGo, FuWenSysPredefine.m_fuWenSelectionStr);
        m_fuWenEquip = TGCommonFunc.GetComponentByName<UILabel>(m_itemGo, FuWenSysPredefine.m_fuWenEquipStr);
        m_quality = TGCommonFunc.GetComponentByName<UISprite>(m_itemGo, FuWenSysPredefine.m_qualityStr);
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_itemGo, "Label_Name1");
        m_spriteItem = TGCommonFunc.GetComponentByName<UISprite>(m_itemGo, "Sprite_Item");
        m_itemCount = TGCommonFunc.GetComponentByName<UILabel>(m_itemGo, "Label_ItemCount");
        m_fuWenLock =TGCommonFunc.GetGameObjectByName(m_itemGo, FuWenSysPredefine.m_fuWenLockStr);
        if (m_checkGo != null)
        {
            m_checkGo.SetActive(false);
        }
        // Starts hidden, with the collider disabled, until SetData or SetActive shows it.
        SetActive(false);
    }

    public int RuneID
    {
        set { m_runeID = value; }
        get { return m_runeID; }
    }

    /// <summary>
    /// A null handler leaves the previous handler and parameters unchanged. Otherwise the list is
    /// rebuilt in a fixed order: rune ID, then index, then slot. For example, OnRuneIDIndexCall
    /// with rune 1001 at index 3 gives [1001, 3]. OnRuneLeftRightCall gives [3], and OnRuneSlotCall
    /// gives [slot]. Any other type gives an empty list.
    /// </summary>
    public void SetItemClickHandler(ItemClickType type, OnFuwenSysnItemClickHandler handler)
    {
        if (handler != null)
        {
            
            OnClickHandler = handler;            
            m_params = new List<object>();
            if(type == ItemClickType.OnClickCall || type ==ItemClickType.OnRuneIDIndexCall || type ==ItemClickType.OnItemIDIndexCall || type == ItemClickType.OnRuneMultiSynthCall)
            {
                m_params.Add(m_runeID);
            }

            if(type ==ItemClickType.OnRuneIDIndexCall || type ==ItemClickType.OnRuneLeftRightCall || type ==ItemClickType.OnItemIDIndexCall || type == ItemClickType.OnRuneMultiSynthCall)
            {
                m_params.Add(m_index);
            }
            
            if(type ==ItemClickType.OnRuneSlotCall)
            {   
                m_params.Add(m_slot);
            }
        }
    }

    public void SetData(FuWenSysItemData data, bool showBg = false, bool enabelCollider = false, bool playAnim = false)
    {
        // A null record hides the cell, unless showBg keeps the root visible with its children
        // turned off. The collider then follows enabelCollider.
        SetActive((data != null), showBg, enabelCollider);
        if(m_name != null)
        {
            m_name.gameObject.SetActive(false);
        }
        // These two run before the null check, so the prefab needs both sprites even when only
        // clearing the cell.
        m_fuWenFg.gameObject.SetActive((data != null));
        m_fuWenBg.gameObject.SetActive((data != null));
        if (m_fuWenLevel != null)
        {
            m_fuWenLevel.gameObject.SetActive((data != null));
            // Resets the label to green on each call, before the comparison below can turn it red.
            m_fuWenLevel.color = Color.green;
        } 
        if (data == null)
        {
            return;
        }
        m_runeID = data.m_fuWenID;
        SetSlot(data.m_slot);
        m_fuWenFg.spriteName = data.m_fuWenFg;
        m_fuWenBg.spriteName = data.m_fuWenBg;
        if (m_suitIcon != null)
        {
            m_suitIcon.spriteName = data.m_suitIcon;
        }
        if (m_fuWenLevel != null)
        {
            m_fuWenLevel.text = data.m_fuWenLevel1;
        }
        if (m_new != null)
        {
            m_new.SetActive(data.m_isNew);
        }

        // Turns the level red when the same rune is redrawn at a level no higher than before. For
        // example, if rune 1001 was last shown at "+3" and is drawn again at "+3", then 3 <= 3 and
        // the label turns red; at "+4" it stays green. A different rune ID always stays green.
        if(m_levelAnim != null && m_runeID == m_preFuWenID && m_fuWenLevel != null && m_fuWenLevel.text != string.Empty && Convert.ToInt32(m_fuWenLevel.text) <= m_preLevel)
        {
            m_fuWenLevel.color = Color.red;
        }

        // Stores the displayed level for the next call's comparison. This must run after the
        // comparison above, or the rune would always be compared with itself.
        if(m_fuWenLevel != null)
        {
            if(m_fuWenLevel.text == string.Empty)
            {
                m_preLevel = 0;
            }
            else
            {
                m_preLevel = Convert.ToInt32(m_fuWenLevel.text);    
            }
        }

        m_preFuWenID = m_runeID;
        if (m_levelAnim != null && playAnim)
        {
            m_levelAnim.Play("FXU_Label_FuWenLevel");
        }

        if(m_fuWenSelection != null)
        {   
            m_fuWenSelection.SetActive(data.m_fuWenSelection);
        }
        
        if(m_quality != null)
        {
            // m_qualityDic only has keys 0 to 4. Any other quality value makes the indexer throw
            // KeyNotFoundException.
            m_quality.spriteName = FuWenSysPredefine.m_qualityDic[(int)data.m_quality].m_quailyIcon;        
        }

        if (m_name != null)
        {
            m_name.gameObject.SetActive(data.m_showName);
            string prefix = string.Empty;
            string suffix = string.Empty;
            // Only the full name is used. The prefix and suffix strings filled through the ref
            // parameters are discarded.
            m_name.text = FuWenSysDataMgr.GetRuneName(data, ref prefix, ref suffix);
        }

        if (m_spriteItem != null)
        {
            // Hidden first, then shown only for item-style records that carry an atlas. This stops
            // a previous item's icon from staying on a rune cell.
            m_spriteItem.gameObject.SetActive(false);
            if (data.m_atlas != null)
            {
                m_spriteItem.atlas = data.m_atlas;
                m_spriteItem.spriteName = data.m_spriteItem;
                m_spriteItem.gameObject.SetActive(true);
            }
        }

        if (m_itemCount != null)
        {
            m_itemCount.gameObject.SetActive(false);
            // Like the icon, the count appears only when an atlas is present.
            if (data.m_atlas != null)
            {
                m_itemCount.text = data.m_itemCount;
                m_itemCount.gameObject.SetActive(true);
            }
        }

        if(m_fuWenEquip != null)
        {            
            m_fuWenEquip.gameObject.SetActive(data.m_fuWenEquip);
            if (m_fuWenEquip.gameObject.activeSelf)
            {
                string name = data.m_equipCardName;
                // Long card names are cut to three characters plus an ellipsis, so "ABCDE" becomes
                // "ABC...". Names of three characters or fewer are shown unchanged.
                if (name.Length > 3)
                {
                    name = name.Substring(0, 3) + "...";
                }
                m_fuWenEquip.text =name;
            }
        }
    }

    /// <summary>
    /// The unlock level comes from ClientImport for this client, card and slot index. The second
    /// child of the lock object receives that number followed by fixed text. The lock is shown
    /// while the player's last level is below the limit: a limit of 20 with player level 15 shows
    /// it, and level 20 hides it.
    /// </summary>
    public void SetLock(GameClient.ERuneSlot slot, int card_id, string level)
    {
        if (m_fuWenLock == null)
        {
            return;
        }
        int slotIndex = (int)slot;
        int limitLevel = ClientImport.getFuwenCurSlotsLimit(GameClient.game_client_.local_client_id_, card_id, slotIndex);

        m_fuWenLock.transform.GetChild(1).GetComponent<UILabel>().text = limitLevel + "级开启";
        if (GameClient.player_point_last_level_ < limitLevel)
        {
            m_fuWenLock.SetActive(true);
        }
        else
        {
            m_fuWenLock.SetActive(false);
        }
    }

    public void SetIndex(int index)
    {
        m_index = index;
    }

    public void SetSlot(GameClient.ERuneSlot slot)
    {
        m_slot = slot;
    }

    /// <summary>
    /// Reports the lock overlay's current visibility as set by SetLock. It needs the lock child to
    /// exist, because it has no null check.
    /// </summary>
    public bool CheckSlotLock()
    {
        return m_fuWenLock.activeSelf;
    }

    /// <summary>
    /// The collider is enabled when active is true. Otherwise enabelCollider decides, so an empty
    /// cell can still take clicks. With showBg, the root stays active and each child is toggled
    /// instead, which keeps the cell's background visible. Without it, the whole root is toggled.
    /// </summary>
    public void SetActive(bool active,bool showBg=false,bool enabelCollider =false)
    {
        if (m_itemCollider != null)
        {
            m_itemCollider.enabled = active;            
            if (!m_itemCollider.enabled)
            {
                m_itemCollider.enabled = enabelCollider;
            }
        }

        if (showBg)
        {
            if (m_itemGo != null)
            {
                m_itemGo.SetActive(true);
            }

            if (m_fuWenFg != null)
            {
                m_fuWenFg.gameObject.SetActive(active);
            }
            if (m_fuWenBg != null)
            {
                m_fuWenBg.gameObject.SetActive(active);
            }
            if (m_suitIcon != null)
            {
                m_suitIcon.gameObject.SetActive(active);
            }
            if (m_fuWenLevel != null)
            {
                m_fuWenLevel.gameObject.SetActive(active);
            }
            if (m_fuWenSelection != null)
            {
                m_fuWenSelection.SetActive(active);
            }
            if (m_fuWenEquip != null)
            {
                m_fuWenEquip.gameObject.SetActive(active);
            }
            if (m_quality != null)
            {
                m_quality.gameObject.SetActive(active);
            }
            if (m_new != null)
            {
                m_new.SetActive(active);
            }
            if (m_spriteItem != null)
            {
                m_spriteItem.gameObject.SetActive(active);
            }
            if (m_itemCount != null)
            {
                m_itemCount.gameObject.SetActive(active);
            }
            if (m_name != null)
            {
                m_name.gameObject.SetActive(active);
            }
        }
        else if (m_itemGo != null)
        {
            m_itemGo.SetActive(active);
        
        }
    }

    /// <summary>
    /// Selecting or deselecting also clears the new marker if it is showing. Once cleared, the
    /// marker returns only when SetData or SetActive turns it on again.
    /// </summary>
    public void SetSelection(bool select)
    {
        if(m_fuWenSelection == null)
        {
            return ;
        }

        m_fuWenSelection.SetActive(select);
        if(m_new != null && m_new.activeSelf)
        {
            m_new.SetActive(false);
        }
    }
    public void SetCheckMark(bool show)
    {
        if (m_checkGo != null)
        {   
            m_checkGo.SetActive(show);
        }
    }

    /// <summary>
    /// Equip state is read back from the label's visibility, which SetData set from m_fuWenEquip.
    /// It is false when the label child is missing.
    /// </summary>
    public bool GetEquipState()
    {
        if(m_fuWenEquip != null)
        {
            return m_fuWenEquip.gameObject.activeSelf;
        }

        return false;
    }

    /// <summary>
    /// Drops every widget reference and destroys the root GameObject. The instance must not be used
    /// afterwards, because the other methods would reach the nulled fields.
    /// </summary>
    public void Destroy()
    {
        m_checkGo = null;
        m_new = null;
        m_itemCollider = null;
        m_fuWenFg = null;
        m_fuWenBg = null;
        m_suitIcon = null;
        m_quality = null;
        m_fuWenLevel = null;
        m_levelAnim = null;
        m_fuWenSelection = null;
        m_fuWenEquip = null;
        m_name = null;
        m_spriteItem = null;
        m_itemCount = null;
        if (m_itemGo != null)
        {
            GameObject.Destroy(m_itemGo);
            m_itemGo = null;
        }
        
    }
}

/// <summary>
/// Static catalog of prefab paths, child object names, sprite names and quality tables for the rune
/// screens. The item UI and the helper methods below look children up by these exact strings.
/// </summary>
public class FuWenSysPredefine
{
    public static readonly string m_fuWenSysUIPath = "FuWenSys/FuWenSys";

    public const string m_checkDialogGoPath = "FuWenSys/FuWenSysCheckUI";
    public const string m_submitBtnStr = "Button_Submit";
    public const string m_cancelBtnStr = "Button_Cancel";
    public const string m_closeSprStr = "Sprite_Close";

    public const string m_saleGoStr  = "SaleGo";
    public const string m_resolveGoStr = "ResolveGo";
    public const string m_equipGoStr = "EquipGo";
    public const string m_replaceGoStr = "ReplaceGo";
    public const string m_unEquipGoStr = "UnEquipGo";

    public static readonly string m_bagBtnStr = "Button_Bag";
    public static readonly string m_synthBtnStr = "Button_Synth";
    public static readonly string m_smeltBtnStr = "Button_Smelt";
    public static readonly string m_reSelectBtnStr = "Button_ReSelect";
    public static readonly string m_backBtnStr = "Button_Back";

    public static readonly string m_equipFuWensStr = "EquipedFuWens";    //装备的6个装备字符串.
    public static readonly string m_containerStr = "Container";          //标题和6个装备的父物体
    public static readonly string m_headUIStr = "HeadUI";         //标题
    public static readonly string m_runePropsStr = "RuneProps";      //符文属性对象.
    public static readonly string m_suitPropsStr = "SuitProps";

    public static readonly string m_equipmentStr = "Equipment";     //0-5个装备
    public static readonly string m_equipsStr = "Equips";         //6个装备的字符串
    public static readonly string m_equipStr = "Equip";          //单个装备
    public static readonly string m_fuWenCardStr = "FuWenCard";     //中间显示的随从卡牌.
    
    public static readonly string m_equipedParticleStr = "FXU_FuWenXangQian";    //装备特效
    public static readonly string m_noTotalPropStr = "NoTotalProp";           //符文属性对应的总属性为空.

    /// <summary>
    /// Number of equip slots per card. GetEquips creates exactly this many item UIs.
    /// </summary>
    public static readonly int m_equipCount = 6;     
    public static readonly int m_starCount = 5; 

    public static readonly string m_fuWenFgStr = "Sprite_FuwenFg";
    public static readonly string m_fuWenBgStr = "Sprite_FuwenBg";
    public static readonly string m_fuWenSuitStr = "Sprite_SuitIcon";

    public static readonly string m_fuWenSelectionStr = "Sprite_Selection";
    public static readonly string m_checkGoStr = "Sprite_Check";
    public static readonly string m_newStr = "Sprite_New";

    public static readonly string m_fuWenLevelStr = "Label_FuwenLevel";
    public static readonly string m_fuWenEquipStr = "Label_Equiped";

    public static readonly string m_fuWenLockStr = "Lock";

    /// <summary>
    /// Keyed by the integer value of ERuneQuality, from 0 to 4. FuWenSysItemUI.SetData reads the
    /// icon from here.
    /// </summary>
    public static readonly Dictionary<int, FuWenSysQualityData> m_qualityDic = new Dictionary<int, FuWenSysQualityData>() { 
        { 0, new FuWenSysQualityData(){m_quailyIcon = "settinggoods1",m_qualityDes = "普通"}},
        { 1, new FuWenSysQualityData(){m_quailyIcon = "settinggoods2",m_qualityDes = "优秀"}},
        { 2, new FuWenSysQualityData(){m_quailyIcon = "settinggoods3",m_qualityDes = "精良"}},
        { 3, new FuWenSysQualityData(){m_quailyIcon = "settinggoods4",m_qualityDes = "史诗"}},
        { 4, new FuWenSysQualityData(){m_quailyIcon = "settinggoods5",m_qualityDes = "传说"}},
    };

    /// <summary>
    /// The keys are not contiguous, so a lookup must use one of these exact values.
    /// </summary>
    public static readonly Dictionary<int, string> m_itemQualityDic = new Dictionary<int, string>() {

        { 1, "普通"},
        { 2, "优秀"},
        { 4, "精良"},
        { 7, "史诗"},
        { 12, "传说"},
    };

    public static readonly string m_fuWenCardPath = "FuWenSys/FuWenCard";
    public static readonly string m_qualityStr = "Sprite_Quality";
    public static readonly string m_headStr = "Sprite_Head";
    public static readonly string m_levelStr = "Label_CardLevel";
    public static readonly string m_starsStr = "CardStars";
    public static readonly string m_cardName = "Label_CardName";

    public static readonly string m_fuWenSysPropPath = "FuWenSys/FuWenPropInfo";
    public static readonly string m_propIconStr = "Sprite_PropIcon";
    public static readonly string m_propNameStr = "Label_PropName";
    public static readonly string m_propValueStr = "Label_PropValue";
    public static readonly string m_upDownStr = "Sprite_UpDown";
    public static readonly string m_upDownValueStr = "Label_UpDownValue";
    public static readonly string m_normalGoStr = "Noraml";
    public static readonly string m_sliderGoStr = "Slider";
    public static readonly string m_progressStr = "Progress";
    public static readonly string m_progressValStr = "Label_ProgressValue";
    
    public static readonly string m_fuWenCarsUIPath = "FuWenSys/FuWenCardsUI";    
    public static readonly string m_fuWenCardUIPath = "FuWenSys/FuWenCard";
    public static readonly string m_btnClostBgStr = "Btn_CloseBg";
    public static readonly string m_scrollViewStr = "ScrollView";

    public static readonly string m_fuWenSynthUIPath = "FuWenSys/FuWenSynthUI";

    public static readonly string m_closeBtnStr = "Button_Close";
    public static readonly string m_closeBgStr = "Button_Background";
    public static readonly string m_synthInfoStr = "SynthInfo";
    public static readonly string m_synthFuWenInfoStr = "SynthFuwenInfo";
    public static readonly string m_synthFuWenStr = "SynthFuWen";
    public static readonly string m_synthFuWenLeftStr = "SynthLeft";
    public static readonly string m_synthFuWenLeftStr1 = "SynthLeft1";
    public static readonly string m_synthFuWenRightStr = "SynthRight";
    public static readonly string m_synthFuWenRightStr1 = "SynthRight1";
    public static readonly string m_synthFuWenResultStr = "SynthResult";
    public static readonly string m_synthQuestionStr = "Sprite_Question";
    public static readonly string m_fuwenItemStr = "FuWenItem";
    public static readonly string m_backgroundStr = "Sprite_Background";
    public static readonly string m_synthBtnCanClick = "button1";
    public static readonly string m_synthBtnUNClick = "button1_1";

    public static readonly string m_critcleStr = "Critcle";

    public static readonly string m_fuWenItemPath = "FuWenSys/FuWenItem";

    public static readonly string m_fuWenBagUIPath = "FuWenSys/FunWenBagUI";
    
    public static readonly string m_equipedRuneCompareStr = "EquipedRuneCompare";
    public static readonly string m_bagUIStr = "BagUI";
    public static readonly string m_selectFuWenInfoStr = "SelectFuwenInfo";
    public static readonly string m_noRuneInfoStr = "NoRuneInfo";
    public static readonly string m_unEquipBtnStr = "Button_UnEquip";
    public static readonly string m_equipBtnStr = "Button_Equip";
    public static readonly string m_selectBtnStr = "Button_Select";

    public static readonly int m_minCount = 25;

    public static readonly string m_fuWenStrengthUIPath = "FuWenSys/FuWenStrengthUI";

    public static readonly string m_strengthFuWenInfoStr = "StrengthFuwenInfo";
    public static readonly string m_strengthBtnStr = "Button_Strength";
    
    public static readonly string m_strengthFuWenItemStr = "StrengthFuWen";
    public static readonly string m_strengthFuWenResultStr = "StrengthResult";
    public static readonly string m_strengthCostValueStr = "Label_CostValue";
    public static readonly string m_strengthHaveValueStr = "Label_HaveValue";
    public static readonly string m_resultLabelSprStr = "Sprite";
    public static readonly string m_resultHaloSprStr = "Sprite_Light";
    public static readonly string m_successLabelSprStr = "txt_qianghuachenggong2";
    public static readonly string m_faileLabelSprStr = "txt_qianghuashibai2";
    public static readonly string m_successtHaloSprStr = "victory_light";
    public static readonly string m_failetHaloSprStr = "failed_light";
    public static readonly string m_strengthLowLevStr = "StrengthLowLev";
    public static readonly string m_strenghtCrazingStr = "StrengthCrazing";

    public static readonly string m_spriteNumStr = "Sprite_Num";
    public static readonly string m_fuWenNameStr = "Label_Name";
    public static readonly string m_qualityLabelStr = "Label_Quality";
    public static readonly string m_equipStateStr = "Label_EquipState";
    
    

    public static readonly string m_suitPropLabelStr = "Sprite_Suit";
    public static readonly string m_runePropLabelStr = "Sprite_Rune";


    /// <summary>
    /// Only the quality is used. The name is "gem_" followed by quality plus one, so quality 0
    /// gives "gem_1" and quality 4 gives "gem_5".
    /// </summary>
    public static string GetFuWenBgStr(GameClient.ERuneSlot slot, GameClient.ERuneQuality quality)
    {
        string result = string.Format("gem_{0}",(((int)quality)+1).ToString());
        return result;
    }

    public static string GetFuWenFgStr()
    {
        return string.Empty;
    }

    /// <summary>
    /// Looks for children named equipName followed by 0 to 5; "Equip" gives "Equip0" through
    /// "Equip5". The list index matches the slot number, and each found object is wrapped in a new,
    /// initially hidden FuWenSysItemUI.
    /// </summary>
    public static List<FuWenSysItemUI> GetEquips(GameObject parent, string equipName)
    {
        List<FuWenSysItemUI> result = new List<FuWenSysItemUI>();
        string tmpStr = string.Empty;
        for (int i = 0; i < FuWenSysPredefine.m_equipCount; i++)
        {
            tmpStr = equipName + i.ToString();
            GameObject tmpGo = TGCommonFunc.GetGameObjectByName(parent, tmpStr);
            FuWenSysItemUI tmpItemUI = new FuWenSysItemUI(tmpGo);
            result.Add(tmpItemUI);
        }

        return result;
    }

    /// <summary>
    /// List index i is treated as the slot number and looked up in the card's m_equips. A missing
    /// slot is logged and its UI is left as it was. For each slot found, SetLock runs after
    /// SetData, so the lock overlay is drawn over the filled cell.
    /// </summary>
    public static void SetEquipInfo(List<FuWenSysItemUI> equips,FuWenCardData cardData, bool showBg = false, bool enabelCollider = false)
    {
        Dictionary<int, FuWenSysItemData> dataDic = cardData.m_equips;
        for (int i = 0; i < equips.Count; i++)
        {
            var slot = (GameClient.ERuneSlot)i;
            if (dataDic.ContainsKey((int)slot))
            {
                equips[i].SetData(dataDic[(int)slot], showBg, enabelCollider);
                equips[i].SetLock(slot, cardData.m_cardID, cardData.m_cardData.Level);
            }
            else
            {
                EldaRaCore.LogError("dataDic not contains key  : " + i.ToString());
            }
        }
    }
}

public class FuWenSysQualityData
{
    public string m_quailyIcon;
    public string m_qualityDes;

    public FuWenSysQualityData()
    { }
}
