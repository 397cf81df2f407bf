/*
 * Shows one bag entry that can hold either a pet or a pet fragment. The public SetData records the
 * index, shows the entry and picks a private overload by the data's runtime type. Each overload
 * creates its sub-view under OtherContent when first needed, hides the other sub-view and fills
 * the shared common item view. An entry reused for a different kind of data therefore switches
 * views without being rebuilt.
 */
using UnityEngine;
using static GameClient;

public class PetBagItemUI : UIBase 
{
    private GameObject PetItem;
    PetCommonItemUI m_petCommonItemUi;

    GameObject OtherContent;
    PetBagItemForListUI m_petBagItemForListUi;
    PetBagItemForSynthesisUI m_petBagItemForSynthesisUi;

    GameObject Sprite_RedTips;

    int m_index;

    IPetBagCallback m_callback;

    public PetBagItemUI(GameObject parentGo, IPetBagCallback callback) : base("PetSys/PetBagItem", parentGo)
    {
        m_callback = callback;

        PetItem = TGCommonFunc.GetGameObjectByName(m_root, "PetItem");
        m_petCommonItemUi = new PetCommonItemUI(PubMethod.GetInstanceGObyPath("PetSys/PetCommonItem", PetItem));
        OtherContent = TGCommonFunc.GetGameObjectByName(m_root, "OtherContent");
        Sprite_RedTips = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_RedTips");
    }

    /// <summary>
    /// The child views are destroyed before base.Destroy runs.
    /// </summary>
    override public void Destroy()
    {
        if (m_petCommonItemUi != null)
        {
            m_petCommonItemUi.Destroy();
            m_petCommonItemUi = null;
        }
        if (m_petBagItemForListUi != null)
        {
            m_petBagItemForListUi.Destroy();
            m_petBagItemForListUi = null;
        }
        if (m_petBagItemForSynthesisUi != null)
        {
            m_petBagItemForSynthesisUi.Destroy();
            m_petBagItemForSynthesisUi = null;
        }

        PetItem = null;

        OtherContent = null;

        base.Destroy();
    }

    void SetData(PetItemData data)
    {
        if (m_petBagItemForSynthesisUi != null)
        {
            m_petBagItemForSynthesisUi.Enable(false);
        }

        if (m_petBagItemForListUi == null)
        {
            m_petBagItemForListUi = new PetBagItemForListUI(OtherContent);
        }
        m_petBagItemForListUi.Enable(true);

        m_petBagItemForListUi.SetData(data);
        m_petCommonItemUi.SetData(data);

        // The red tip shows when any of the awakening, star-up or strengthen checks is true.
        Sprite_RedTips.SetActive(data.AwakeningRedTips() || data.StarUpRedTips() || data.StrengthenRedTips());
    }

    /// <summary>
    /// m_index must be set first, because this overload hands that index to the synthesis view for
    /// its callbacks. Fragments never show the red tip.
    /// </summary>
    void SetData(PetFragmentData data)
    {
        if (m_petBagItemForListUi != null)
        {
            m_petBagItemForListUi.Enable(false);
        }

        if (m_petBagItemForSynthesisUi == null)
        {
            m_petBagItemForSynthesisUi = new PetBagItemForSynthesisUI(OtherContent, m_callback);
        }
        m_petBagItemForSynthesisUi.Enable(true);

        m_petBagItemForSynthesisUi.SetData(data, m_index);
        m_petCommonItemUi.SetData(data);


        Sprite_RedTips.SetActive(false);
    }

    public void SetData(object data, int index)
    {
        // Set before dispatching, because the fragment overload reads it.
        m_index = index;

        Enable(true);

        // PetFragmentData is tested before PetItemData. Data of any other type is logged, and the
        // sub-views are left as they were.
        if (data is PetFragmentData)
        {
            SetData(data as PetFragmentData);
        }
        else if(data is PetItemData)
        {
            SetData(data as PetItemData);
        }
        else
        {
            EldaRaCore.LogError("when PetBagItemUI.SetData 未知类型: " + data.GetType());
        }
    }
}
