/*
 * Shows one pet destiny entry as a name label and a description label, and builds pet-fragment
 * data from a game item. PetDestinyItemData passes its stored level to CardDestinyData for both
 * strings, and PetDestinyItemUI.SetData puts those strings on the labels. PetFragmentData copies
 * item fields and reads the owned count from the item bag, so canSynthesis compares that count
 * with the amount needed.
 */
using UnityEngine;

public class PetDestinyItemUI : UIBase
{
    UILabel Label_Name;
    UILabel Label_Description;

    /// <summary>
    /// Both labels are looked up by child name under the prefab root, and SetData assumes both were
    /// found.
    /// </summary>
    public PetDestinyItemUI(string prefabPath, GameObject parentGo)
        :base(prefabPath, parentGo)
    {
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Description");
    }
    public override void Destroy()
    {
        Label_Name = null;
        Label_Description = null;
        base.Destroy();
    }

    public void SetData(PetDestinyItemData data)
    {
        // The item is enabled before the null check, so null data shows the item with the text
        // from the previous call.
        Enable(true);

        if (data != null)
        {
            Label_Name.text = data.GetNameWithColor();
            Label_Description.text = data.GetRealDesc();
        }
    }
}

public class PetDestinyItemData
{
    /// <summary>
    /// Level passed to every CardDestinyData lookup below.
    /// </summary>
    public int realLeve;
    public CardDestinyData destinyData;

    public PetDestinyItemData()
    {
        // A fresh CardDestinyData is allocated so the getters have an object to call even before
        // the caller assigns its own.
        destinyData = new CardDestinyData();
    }

    public string GetNameWithColor()
    {
        return destinyData.GetNameWithColor(realLeve);
    }

    public string GetRealDesc()
    {
        return destinyData.GetRealDesc(realLeve);
    }
}

public class PetFragmentData
{
    public PetFragmentData(GameClient.ItemData itemData)
    {
        // When the item or its static data is null, every property keeps its default: needCount
        // and count are 0, so canSynthesis returns true.
        if(itemData != null && itemData.sitem_data_ != null)
        {
            sId = itemData.sitem_data_.item_sid_;
            petSid = itemData.sitem_data_.item_effect_param1_;
            atlas = itemData.sitem_data_.itemAtlas_;
            icon = itemData.sitem_data_.itemIcon_;
            name = itemData.sitem_data_.itemName_;
            quality = itemData.sitem_data_.quality_level_;
            needCount = itemData.sitem_data_.item_effect_param2_;

            RefreshCount();
        }
    }

    public ushort sId { get; set; }
    public int petSid { get; set; }
    public string atlas { get; set; }
    public string icon { get; set; }
    public string name { get; set; }
    public string nameWithQuality
    {
        get
        {
            return string.Format("[{0}]{1}", PubMethod.GetQualityStringColor(quality), name);
        }
    }
    public int count { get; set; }
    public byte quality { get; set; }
    public int needCount { get; set; }
    public bool canSynthesis
    {
        get
        {
            // Example: 3 owned and 5 needed gives false; 5 owned gives true.
            return count >= needCount;
        }
    }

    /// <summary>
    /// count is a snapshot taken here; call this again after the bag changes or canSynthesis goes
    /// stale.
    /// </summary>
    public void RefreshCount()
    {
        count = EldaRaCore.GetIntance().item_bag_.getItemCount(sId);
    }
}
