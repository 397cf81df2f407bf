/*
 * Provides the extra content for a pet entry in the bag list. It loads its prefab through UIBase
 * and fills a star row and a protection view from the pet data. It shows the sleeping marker when
 * the pet is not protecting. Destroy releases both child views before the base cleanup.
 */
using UnityEngine;
using static GameClient;

public class PetBagItemForListUI : UIBase 
{
    private PetStarUI Star;

    private GameObject Sleeping;

    private PetProtectionItemUI Protection;

    public PetBagItemForListUI(GameObject parentGo) : base("PetSys/PetBagItem_List", parentGo)
    {
        this.Star = new PetStarUI(TGCommonFunc.GetGameObjectByName(m_root, "Star"));
        Protection = new PetProtectionItemUI(TGCommonFunc.GetGameObjectByName(m_root, "Protection"));
        Sleeping = TGCommonFunc.GetGameObjectByName(m_root, "Sleeping");
    }

    public void SetData(PetItemData data)
    {
        this.Star.SetStarNum(data.starLevel);
        Protection.SetData(data);
        Sleeping.SetActive(!data.protecting);
    }

    override public void Destroy()
    {
        if(this.Star != null)
        {
            this.Star.Destroy();
            this.Star = null;
        }
        Sleeping = null;
        if(Protection != null)
        {
            Protection.Destroy();
            Protection = null;
        }

        base.Destroy();
    }
}
