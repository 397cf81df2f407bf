/*
 * Works out what one-key equipping a card needs and whether to show the cost notice. SetData
 * snapshots the bag's item counts, then walks each equipment slot that has an item not yet worn.
 * For each, CanEquip reserves a held copy from the snapshot; failing that, CheckFuse walks the
 * item's recipe, reserving materials and adding coin costs. Slots that pass go into a list, and
 * their coins add up to CostValue. If any listed slot needs synthesis, the UI shows the list and
 * cost; otherwise the UI's CallHandle runs directly.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

/// <summary>
/// 一键装备消耗描述公示
/// </summary>
public class OneKeyEquipSys 
{
    private OneKeyEquipSysUI m_ui;
    private int m_costValue;        //消耗灵币
    /// <summary>
    /// Result of the latest CanEquip/CheckFuse run for one slot; GetDataList reads it right after
    /// each CanEquip call.
    /// </summary>
    private bool m_canFuse;
    /// <summary>
    /// Working copy of item counts by item ID. It is decremented as slots reserve items, so two
    /// slots cannot use the same held copy.
    /// </summary>
    private Dictionary<int, int> m_itemIDToCountDic;

    public OneKeyEquipSys(System.Action callBack)
    {
        m_ui = new OneKeyEquipSysUI(callBack);
        m_ui.SetActive(false);
        m_itemIDToCountDic = new Dictionary<int, int>();
    }


    public int CostValue
    {
        get
        {
            return m_costValue;
        }
    }


    public void Destroy()
    {
        if (m_ui != null)
        {
            m_ui.Destroy();
            m_ui = null;
        }
    }

    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
    }


    public void SetData(int cardID)
    {
        // The snapshot must be rebuilt before GetDataList consumes from it. Clearing first also
        // keeps the Adds in GetItemDataToCountDic from hitting keys left by an earlier call.
        m_itemIDToCountDic.Clear();
        GetItemDataToCountDic();

        // Reset before GetDataList adds each slot's coins.
        m_costValue = 0;
        List<OnKeyEquipInfoData> list = this.GetDataList(cardID);
        bool canFuse = false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].m_synth)
            {
                canFuse = true;
                break;
            }
        }

        if (canFuse)
        {
            m_ui.SetData(cardID, list, m_costValue);
        }
        else     //不需要合成装备
        {
            // This branch is also taken when the list is empty.
            m_ui.CallHandle();
        }
    }

    private void GetItemDataToCountDic()
    {
        if (GameClient.game_client_.item_bag_.sid_items != null)
        {
            foreach(var key in GameClient.game_client_.item_bag_.sid_items)
            {
                int count = GameClient.game_client_.item_bag_.getItemCount(key.Key);
                m_itemIDToCountDic.Add(key.Key, count);
            }
        }
    }

    private List<OnKeyEquipInfoData> GetDataList(int cardID)
    {
        List<OnKeyEquipInfoData> list = new List<OnKeyEquipInfoData>();
        var card = GameClient.game_client_.card_bag_.getGameCard(cardID);
        GameClient.ItemData itemdata = null;
        GameClient.EquipmentState state = GameClient.EquipmentState.AddItem;
        // Slots run from index 0 up to, but not including, MAX_PET_EQUIP_INDEX.
        for (GameClient.EEquipIndex index = 0; index < GameClient.EEquipIndex.MAX_PET_EQUIP_INDEX; ++index)
        {
            state = GameClient.game_client_.checkEquipItem(cardID, (byte)index, ref itemdata);
            // Skips slots with no item data, a missing card, or an item already worn.
            if (itemdata != null && card != null && state != GameClient.EquipmentState.Wear)
            {
                //是否需要合成
                bool needSynth = false;
                int costCoin = 0;
                this.CanEquip(card, itemdata, ref needSynth, ref costCoin);

                // A slot's coins count only if it passed. Coins that CheckFuse added for a slot
                // that then failed are dropped with the local costCoin.
                if (m_canFuse && state != GameClient.EquipmentState.Wear)
                {
                    m_costValue += costCoin;
                    var value = new OnKeyEquipInfoData(needSynth, itemdata);
                    list.Add(value);
                }
            }
        }


        return list;
    }

    /// <summary>
    /// 判断是是否可以装备 （等级）
    /// </summary>
    private void CanEquip(GameCard card, GameClient.ItemData data, ref bool needSynth, ref int costCoin)
    {
        GameItemBag bag = GameClient.game_client_.item_bag_;

        m_canFuse = true;

        // The card's level must be at least the item's required level; e.g. a level 30 item on a
        // level 28 card fails without any synthesis check.
        if (data.sitem_data_.need_level_ <= card.game_card_.card_level_)
        {
            //bag 读取
            if (m_itemIDToCountDic.ContainsKey(data.sitem_data_.item_sid_) && m_itemIDToCountDic[data.sitem_data_.item_sid_] > 0)
            {
                // A held copy exists, so one is reserved by decrementing the snapshot.
                needSynth = false;
                m_canFuse = true;
                m_itemIDToCountDic[data.sitem_data_.item_sid_]--;
            }
            else
            {
                // No copy is left, so synthesis is needed. m_canFuse stays true unless CheckFuse
                // finds too few fragments.
                needSynth = true;
                m_canFuse = true;
                CheckFuse(data, ref costCoin);
            }
        }
        else
        {
            needSynth = false;
            m_canFuse = false;
        }
    }

    /// <summary>
    /// 判断是否可以合成
    /// </summary>
    private void CheckFuse(GameClient.ItemData itemData, ref int costCoin)
    {
        if (itemData != null)
        {
            //1.计算材料是否足够
            List<GameClient.SItemMaterialData> materials = itemData.materials_;
            if (materials != null && materials.Count > 0)
            {
                // The item's own synthesis coin cost is added before its materials are checked.
                costCoin += itemData.sitem_data_.cost_coin_;

                GameClient.SItemMaterialData sdata = null;
                GameClient.ItemData itemdata = null;
                for (int i = 0; i < materials.Count; ++i)
                {
                    sdata = materials[i];
                    itemdata = EldaRaCore.GetIntance().getItemData(sdata.item_sid_);
                    if (itemdata != null)
                    {
                        int count = 0;
                        // A material missing from the snapshot is added with count 0, so later
                        // subtractions have a key.
                        if (m_itemIDToCountDic.ContainsKey(sdata.item_sid_))
                        {
                            count = m_itemIDToCountDic[sdata.item_sid_];
                        }
                        else
                            m_itemIDToCountDic.Add(sdata.item_sid_, count);

                        // Too few held: all held copies are used up, and the material's own recipe
                        // is checked through one recursive call. E.g. need 3 while holding 1: the
                        // entry drops to 0 and CheckFuse runs for the material. With enough held,
                        // the needed count is reserved instead.
                        if (count < sdata.count_)
                        {
                            //物品数量  材料
                            m_itemIDToCountDic[sdata.item_sid_] -= count;
                            CheckFuse(itemdata, ref costCoin);
                        }
                        else
                        {
                            m_itemIDToCountDic[sdata.item_sid_] -= sdata.count_;
                        }
                    }
                }



            }
            else
            {
                //碎片
                GameClient.ItemData itemdata = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
                // An item without materials is built from fragments, and the fragment item's
                // item_effect_param2_ acts as the count required. E.g. requiring 10 while holding
                // 12 reserves 10, leaves 2, and adds the fragment item's coin cost. Fewer
                // fragments than that mark the slot as not fusible.
                if (itemdata != null)
                {
                    int count = 0;
                    if (m_itemIDToCountDic.ContainsKey(itemData.sitem_data_.fragment_id_))
                    {
                        count = m_itemIDToCountDic[itemData.sitem_data_.fragment_id_];
                    }
                    else
                        m_itemIDToCountDic.Add(itemData.sitem_data_.fragment_id_, count);

                    if (count >= itemdata.sitem_data_.item_effect_param2_)
                    {
                        costCoin += itemdata.sitem_data_.cost_coin_;
                        m_itemIDToCountDic[itemdata.sitem_data_.item_sid_] -= itemdata.sitem_data_.item_effect_param2_;
                    }
                    else
                    {
                        m_canFuse = false;
                    }
                }
            }
        }
    }
}
