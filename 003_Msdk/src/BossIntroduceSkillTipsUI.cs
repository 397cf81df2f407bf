/*
 * One floating tips panel reused for every boss skill. SetData shows it and writes the name,
 * active or passive type and description. It then resizes the background by the change in
 * description height and reparents the panel under the pressed entry at a fixed offset.
 */
using UnityEngine;
using static GameClient;

public class BossIntroduceSkillTipsUI
{
    public GameObject gameObject;

    private UILabel Label_Name;
    private UILabel Label_Type;
    private UILabel Label_Desc;
    private UISprite Sprite_TipsBg;

    /// <summary>
    /// Description height at the last layout. The background is adjusted by the difference, so it
    /// grows or shrinks with the text. For example, a height change from 60 to 100 adds 40 to the
    /// background.
    /// </summary>
    private int m_oldHeight;

    public BossIntroduceSkillTipsUI()
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(BossIntroduceDialogMgr.GetInstance().prefabGoDict["BossIntroduceDialog/BossIntroduceSkillTips"] as GameObject, null);

        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Type = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Type");
        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc");
        Sprite_TipsBg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_TipsBg");
        m_oldHeight = Label_Desc.height;
    }

    public void SetData(SSkillData data, GameObject parent)
    {
        // Runs before the null check, so the panel is shown even when the data or parent is null.
        Enable(true);

        if (data != null && parent != null)
        {
            Label_Name.text = data.skillName_;
            Label_Type.text = data.isActive_ == 1 ? "主动" : "被动";
            Label_Desc.text = data.skill_Desc_;

            Sprite_TipsBg.height += Label_Desc.height - m_oldHeight;
            m_oldHeight = Label_Desc.height;

            // Reparenting keeps local values, then the panel is placed at a fixed offset of (-400,
            // 50) from the pressed entry.
            gameObject.transform.SetParent(parent.transform, false);
            gameObject.transform.localPosition = new Vector3(-400, 50, 0);
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        Label_Name = null;
        Label_Type = null;
        Label_Desc = null;
        Sprite_TipsBg = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
