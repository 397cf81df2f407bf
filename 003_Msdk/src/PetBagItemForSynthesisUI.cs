/*
 * Provides the extra content for a pet-fragment entry. It shows the count against the needed count
 * and exactly one of two buttons: synthesis when the fragment can be synthesised, get otherwise.
 * Both buttons share one click handler, which reports the stored entry index to the bag callback.
 */
using UnityEngine;
using static GameClient;

public class PetBagItemForSynthesisUI : UIBase 
{
    UILabel Label_Num;

    GameObject Btn_Synthesis;
    GameObject Btn_Get;

    int m_index;

    IPetBagCallback m_callback;

    public PetBagItemForSynthesisUI(GameObject parentGo, IPetBagCallback callback) : base("PetSys/PetBagItem_Synthesis", parentGo)
    {
        m_callback = callback;

        Label_Num = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Num");
        Btn_Synthesis = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Synthesis");
        Btn_Get = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Get");
        TGCommonFunc.AddBtnMsg(Btn_Synthesis, OnClickGo);
        TGCommonFunc.AddBtnMsg(Btn_Get, OnClickGo);
    }

    override public void Destroy()
    {
        Label_Num = null;

        Btn_Synthesis = null;
        Btn_Get = null;
        
        base.Destroy();
    }

    public void SetData(PetFragmentData data, int index)
    {
        m_index = index;

        // The arguments to the PetPredefine.fragmentCount format are the green colour string or an
        // empty string, then the count, then the needed count.
        Label_Num.text = string.Format(PetPredefine.fragmentCount, data.canSynthesis ? PetPredefine.colorGreen : string.Empty, data.count, data.needCount);

        Btn_Synthesis.SetActive(data.canSynthesis);
        Btn_Get.SetActive(!data.canSynthesis);
    }

    /// <summary>
    /// Tells the two buttons apart by comparing the sender. Nothing is reported when there is no
    /// callback.
    /// </summary>
    void OnClickGo(GameObject go)
    {
        if(m_callback != null)
        {
            if(go == Btn_Synthesis)
            {
                m_callback.OnSynthesis(m_index);
            }
            else if(go == Btn_Get)
            {
                m_callback.OnGet(m_index);
            }
        }
    }
}
