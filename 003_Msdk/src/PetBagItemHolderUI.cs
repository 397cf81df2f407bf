/*
 * Loads the bag holder prefab under the parent and adds no behaviour to UIBase.
 */
using UnityEngine;
using static GameClient;

public class PetBagItemHolderUI : UIBase 
{
    public PetBagItemHolderUI(GameObject parentGo) : base("PetSys/PetBagItem_Holder", parentGo)
    {}
}
