/*
 * Shows one property row of the level-up dialog. The constructor loads the row under a given
 * parent and finds its four labels. SetData fills them with the name, the current value, the next
 * value and the gain between them.
 */
using UnityEngine;

public class PetLevelUpDialogItemUI : UIBase 
{

    private UILabel Label_Name;
    private UILabel Label_Cur;
    private UILabel Label_Next;
    private UILabel Label_Add;

    public PetLevelUpDialogItemUI(GameObject parentGo)
        : base("PetSys/PetLevelUpDialogItem", parentGo)
    {
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
        Label_Cur = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Cur");
        Label_Next = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Next");
        Label_Add = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Add");
    }

    public void SetData(PetPropertyItemData data)
    {
        // The row is enabled before the null check, so null data shows it with whatever text it
        // held before.
        Enable(true);
        if (data != null)
        {
            Label_Name.text = data.name;
            Label_Cur.text = data.GetValueStr(data.value);
            Label_Next.text = data.GetValueStr(data.nextVaule);
            // The gain is nextVaule minus value, formatted by GetValueStr; value 120 and nextVaule
            // 150 put the GetValueStr text for 30 inside "(+" and ")".
            Label_Add.text = string.Format("(+{0})", data.GetValueStr(data.nextVaule - data.value));
        }
    }
}
