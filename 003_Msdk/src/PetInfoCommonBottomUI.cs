/*
 * Renders the bottom panel of the pet info view for star-up or awakening: either a max-state
 * group, or the required items with a coin cost and an upgrade button. The constructor makes one
 * PetCommonUpItemUI for each child of "Items" and sends button and slot clicks to
 * IPetInfoCallback, with the slot index for slots. SetData looks up the tip and button text by
 * type in PetPredefine dictionaries, fills the slots from the pet's need list for that type and
 * hides unused slots. PetCommonUpItemData takes icon, quality and owned count from item data; the
 * caller supplies needCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetInfoCommonBottomUI : UIBase
{
    GameObject Max;
    GameObject Normal;
    UILabel Label_Tips;
    GameObject Btn_Up;
    UILabel Label_Btn_Up;
    List<PetCommonUpItemUI> m_petCommonUpItemUiList;
    GameObject Coin;
    UILabel Coin_Label_Count;
    
    IPetInfoCallback m_callback;

    public PetInfoCommonBottomUI(IPetInfoCallback callback, GameObject parentGo)
        :base("PetSys/PetInfo_Common_Bottom", parentGo)
    {
        m_callback = callback;

        Max = TGCommonFunc.GetGameObjectByName(m_root, "Max");
        Normal = TGCommonFunc.GetGameObjectByName(m_root, "Normal");
        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Tips");
        Btn_Up = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Up");
        Label_Btn_Up = TGCommonFunc.GetComponentByName<UILabel>(Btn_Up, "Label");
        TGCommonFunc.AddBtnMsg(Btn_Up, (go) => { m_callback.OnCommonUpBtn(); });

        m_petCommonUpItemUiList = new List<PetCommonUpItemUI>();
        var Items = TGCommonFunc.GetGameObjectByName(m_root, "Items");
        for (int i = 0; i < Items.transform.childCount; i++)
        {
            var ui = new PetCommonUpItemUI(Items.transform.GetChild(i).gameObject);
            m_petCommonUpItemUiList.Add(ui);
            // The index is copied into a per-iteration local so each lambda reports its own slot.
            // Capturing the loop variable i would share one variable, and every slot would report
            // childCount.
            int index = i;
            TGCommonFunc.AddBtnMsg(ui.gameObject, (go) => { m_callback.OnStrengthenItem(index); });
        }

        Coin = TGCommonFunc.GetGameObjectByName(m_root, "Coin");
        Coin_Label_Count = TGCommonFunc.GetComponentByName<UILabel>(Coin, "Label_Count");
    }
    
    public void SetData(PetItemData data, PetChildSysType type)
    {
        // In the max state the block guarded by !isMax is skipped, so the slots and coin keep
        // whatever the previous call wrote.
        bool isMax = data.MaxByType(type);
        Max.SetActive(isMax);
        Normal.SetActive(!isMax);

        string name;
        if (!PetPredefine.commonUpTips.TryGetValue((int)type, out name))
        {
            // When no tip template exists, the fallback "{0}" makes Format print just the value;
            // for example, a star-up limit of 30 shows "30".
            name = "{0}";
        }

        string str;
        switch (type)
        {
            case PetChildSysType.InfoStarUp: str = data.starUpPlayerLevelLimit.ToString(); break;
            case PetChildSysType.InfoAwakening: str = data.beHumanAwakenRank_.ToString(); break;
            default: str = string.Empty; break;
        }
        Label_Tips.text = string.Format(name, str);

        // The tip text is filled for every type, but it is visible only during awakening when the
        // pet can become human.
        Label_Tips.gameObject.SetActive(type == PetChildSysType.InfoAwakening && data.canBeHuman);
        
        if (!PetPredefine.commonUpBtnName.TryGetValue((int)type, out name))
        {
            name = string.Empty;
        }
        Label_Btn_Up.text = name;

        if (!isMax)
        {
            int i = 0;
            // Types other than star-up and awakening get an empty list, so the second loop
            // disables every slot.
            var itemList = type == PetChildSysType.InfoStarUp ? data.GetStarUpNeedList() :
                           type == PetChildSysType.InfoAwakening ? data.GetAwakeningNeedList() :
                           new List<PetCommonUpItemData>();
            for (; i < itemList.Count; i++)
            {
                // Need entries beyond the number of existing slots are dropped, because no slots
                // are created here.
                if (m_petCommonUpItemUiList.Count > i)
                {
                    m_petCommonUpItemUiList[i].SetData(itemList[i]);
                }
            }
            // i continues from where the first loop ended, so only the remaining slots are hidden;
            // for example, 2 needs and 4 slots disables slots 2 and 3.
            for (; i < m_petCommonUpItemUiList.Count; i++)
            {
                m_petCommonUpItemUiList[i].Enable(false);
            }

            int count = (type == PetChildSysType.InfoStarUp ? data.starUpNeedCoin : type == PetChildSysType.InfoAwakening ? data.awakeningNeedCoin : 0);
            // A zero cost hides the coin group, but its label is still written.
            Coin.SetActive(count > 0);
            // When the player's CardGold is below the cost, the label starts with the red color
            // prefix before the number. For example, owning 500 against a cost of 800 gives the
            // red prefix followed by "800"; owning 900 gives plain "800".
            Coin_Label_Count.text = PubMethod.GetHadMoneyByType(GameClient.ECostType.ECostType_CardGold) >= count ? string.Empty : PetPredefine.colorRed;
            Coin_Label_Count.text += count.ToString();
        }
    }
}

public class PetCommonUpItemUI : PetCommonItemUIBase
{
    UILabel Label_Count;
    UISprite Sprite_Add;
    UISprite Sprite_Corner;

    public PetCommonUpItemUI(GameObject go)
        : base(go)
    {
        Label_Count = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Count");
        Sprite_Add = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Add");
        Sprite_Corner = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Corner");
    }
    public override void Destroy()
    {
        Label_Count = null;
        Sprite_Add = null;
        Sprite_Corner = null;
        base.Destroy();
    }

    public void SetData(PetCommonUpItemData data)
    {
        // The base call fills the shared icon, quality and gray state before the count-specific
        // parts.
        base.SetData(data);
        // upItemCount is given the color, the owned count and the needed count, with green when
        // enough and red otherwise.
        Label_Count.text = string.Format(PetPredefine.upItemCount,
                                         data.enough ? PetPredefine.colorGreen : PetPredefine.colorRed,
                                         data.count,
                                         data.needCount);
        Sprite_Add.gameObject.SetActive(!data.enough);
        Sprite_Corner.gameObject.SetActive(data.showCorner);
    }
}

public class PetCommonUpItemData : PetCommonItemUIBaseData
{
    public int count;
    public int needCount;
    public bool showCorner;

    public PetCommonUpItemData(ushort itemSid)
    {
        // If no item data is found, every field stays at its default, including count 0.
        GameClient.ItemData itemData = EldaRaCore.GetIntance().getItemData(itemSid);
        if (itemData != null)
        {
            sId = itemData.sitem_data_.item_sid_;
            isCardDebris = false;
            atlasName = itemData.sitem_data_.itemAtlas_;
            iconName = itemData.sitem_data_.itemIcon_;
            quality = itemData.sitem_data_.quality_level_;
            qualityType = 0;
            // Owned count is read once, at construction.
            count = EldaRaCore.GetIntance().item_bag_.getItemCount((ushort)sId);
            // The icon is grayed whenever none are owned, regardless of needCount.
            isGray = count <= 0;
            // The corner sprite marks items whose type counts as debris.
            showCorner = PubMethod.IsDebris(itemData.sitem_data_.item_type_);
        }
    }

    public bool enough
    {
        get
        {
            // The constructor never sets needCount, so it stays 0 and enough is true until the
            // caller assigns it.
            return count >= needCount;
        }
    }
}
