/*
 * Adapts pet and fragment records to a shared item cell. PetCommonItemData fills the base icon and
 * quality fields plus corner, protection, level and name flags. PetCommonItemUI shows them: both
 * record overloads build a PetCommonItemData and go through one SetData. That SetData first lets
 * the base class set the icon and quality frame, then shows or hides the extra parts found in the
 * prefab.
 */
using UnityEngine;

public class PetCommonItemData : PetCommonItemUIBaseData
{
    public bool cornerShow;
    public bool protectionShow;
    public bool levelShow;
    public string name;
    public string level;

    /// <summary>
    /// For a pet, the level is shown and the corner hidden, and protection follows the pet's flag.
    /// The name carries quality color and awaken rank.
    /// </summary>
    public PetCommonItemData (PetItemData data)
    {
        cornerShow = false;
        protectionShow = data.protecting;
        levelShow = true;
        quality = data.quality;
        qualityType = 0;
        atlasName = data.atlas;
        isCardDebris = false;
        isGray = false;
        iconName = data.icon;
        name = data.nameWithQualityAndRank;
        level = data.level.ToString();
    }

    /// <summary>
    /// For a fragment, the corner is shown and the level and protection marks are hidden. level
    /// stays null, so the hidden level label gets null text.
    /// </summary>
    public PetCommonItemData(PetFragmentData data)
    {
        cornerShow = true;
        protectionShow = false;
        levelShow = false;
        quality = data.quality;
        qualityType = 0;
        atlasName = data.atlas;
        isCardDebris = false;
        isGray = false;
        iconName = data.icon;
        name = data.nameWithQuality;
    }
}

public class PetCommonItemUI : PetCommonItemUIBase
{
    private GameObject Sprite_Corner;
    private GameObject Sprite_Protection;
    private UILabel Label_Level;
    private UILabel Label_Name;

    /// <summary>
    /// Any of the four extra parts may be absent from the prefab; SetData checks each for null.
    /// </summary>
    public PetCommonItemUI(GameObject go) : base (go)
    {
        Sprite_Corner = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Corner");
        Sprite_Protection = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Protection");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Level");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
    }

    public override void Destroy()
    {
        Sprite_Corner = null;
        Sprite_Protection = null;
        Label_Level = null;
        Label_Name = null;

        base.Destroy();
    }

    public void SetData(PetItemData data)
    {
        SetData(new PetCommonItemData(data));
    }

    public void SetData(PetFragmentData data)
    {
        SetData(new PetCommonItemData(data));
    }

    /// <summary>
    /// data must not be null here, since its fields are read directly, although the base SetData
    /// accepts null.
    /// </summary>
    public void SetData(PetCommonItemData data)
    {
        base.SetData(data);
        
        if (Sprite_Corner != null)
        {
            Sprite_Corner.SetActive(data.cornerShow);
        }
        if (Sprite_Protection != null)
        {
            Sprite_Protection.SetActive(data.protectionShow);
        }
        if (Label_Level != null)
        {
            Label_Level.gameObject.SetActive(data.levelShow);
            Label_Level.text = data.level;
        }
        if (Label_Name != null)
        {
            Label_Name.text = data.name;
        }
    }
}
