/*
 * Shows the pet slots on the left of the card info panel. The constructor builds one
 * CardInfoEquipmentUI for each entry in m_petVectorDic and keys it by the slot enum found for the
 * name "Pet{i}". SetData pushes equipment data into each slot and toggles the red tip. Clicking a
 * slot maps its object name back to a slot enum and reports it through the callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 武将卡牌信息界面战宠信息
/// </summary>
public class CardPetInfoOnLeftUI : UIBase
{
    private Dictionary<string, GameClient.EPetSlot> m_petIndexDic;
    private Dictionary<int, Vector3> m_petVectorDic;
    private Dictionary<int, CardInfoEquipmentUI> m_equipmentPetDic;
    private ICardInfoSystem m_callBack;

    private GameObject Sprite_RedTips;      //提示可装备战宠红点

    /// <summary>
    /// 构造函数
    /// </summary>
    public CardPetInfoOnLeftUI(GameObject parent, ICardInfoSystem callBack)
        : base("CardInfoSys/PetInfoOnLeft", parent)
    {
        m_petIndexDic = new Dictionary<string, GameClient.EPetSlot>
        {
            { "Pet0", GameClient.EPetSlot.EPetSlot_0 },
            { "Pet1", GameClient.EPetSlot.EPetSlot_1 },
            { "Pet2", GameClient.EPetSlot.EPetSlot_2 },
        };

        // Only key 0 is present, so the loop builds just the Pet0 slot even though three names are
        // mapped. The loop expects keys 0 to Count-1.
        m_petVectorDic = new Dictionary<int, Vector3>
        {
            { 0, new Vector3(516, -20 - 182, 0.0f) }
        };

        m_callBack = callBack;
        GameObject slotsParentGo = TGCommonFunc.GetGameObjectByName(m_root, "PetSlots");
        m_equipmentPetDic = new Dictionary<int, CardInfoEquipmentUI>();
        string name = string.Empty;
        CardInfoEquipmentUI slot = null;
        for (int i = 0; i < m_petVectorDic.Count; i++)
        {
            name = string.Format("Pet{0}", i);
            slot = new CardInfoEquipmentUI(name, m_petVectorDic[i], slotsParentGo, OnClickPet);
            // Slots are keyed by the int value of the slot enum, and SetData looks up the incoming
            // dictionary with the same key.
            m_equipmentPetDic.Add((int)m_petIndexDic[name], slot);
        }

        Sprite_RedTips = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_RedTips");
    }

    #region 接口

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(Dictionary<int, CardEquipmentData> equipmentPetDic, int cardId)
    {
        foreach (var itemSlot in m_equipmentPetDic)
        {
            // The incoming dictionary is read with its indexer, so it must contain every key that
            // has a built slot. A missing key throws KeyNotFoundException.
            itemSlot.Value.SetEquipmentData(equipmentPetDic[itemSlot.Key]);
        }
        // The red tip depends only on whether this card can equip a pet in slot 0.
        Sprite_RedTips.SetActive(PetDataHelper.CheckCardCanEquipPet(cardId, 0));
    }

    #endregion 接口

    /// <summary>
    /// 选中装备战宠
    /// </summary>
    private void OnClickPet(GameObject go)
    {
        // A clicked object whose name is not in the map is ignored.
        if (m_petIndexDic.ContainsKey(go.name))
        {
            GameClient.EPetSlot type = m_petIndexDic[go.name];
            m_callBack.OnClickEquipmentPet(type);
        }
    }
}
