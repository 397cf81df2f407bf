/*
 * Controls the unlocked-skill section of the rank-up popup. The constructor finds the NewSkillInfo
 * child and the icon and three labels under it. ShowDialog shows or hides that child only, and
 * SetSetDialogInfo fills the icon and labels.
 */
using static GameClient;
using UnityEngine;

/// <summary>
/// 新技能的显示界面
/// </summary>
public class RankUpUnLockSkillDialog
{
    private const string m_newSkillInfoStr = "NewSkillInfo";
    private const string m_skillIconStr = "Sprite_SkillIcon";
    private const string m_skillNameStr = "Label_SkillName";
    private const string m_skillDesStr = "Label_SkillDes";
    private const string m_skillTypeStr = "Label_SkillType";
    
    private GameObject m_newSkillGo;
    private UITexture m_skillIcon;
    private UILabel m_skillName;
    private UILabel m_skillDes;
    private UILabel m_skillType;

    public RankUpUnLockSkillDialog(GameObject gameoObject)
    {
        // The lookups below search inside NewSkillInfo, not the whole dialog, so the widgets must
        // sit under that child.
        m_newSkillGo = TGCommonFunc.GetGameObjectByName(gameoObject, m_newSkillInfoStr);

        m_skillIcon = TGCommonFunc.GetComponentByName<UITexture>(m_newSkillGo, m_skillIconStr);

        m_skillName = TGCommonFunc.GetComponentByName<UILabel>(m_newSkillGo, m_skillNameStr);

        m_skillDes = TGCommonFunc.GetComponentByName<UILabel>(m_newSkillGo, m_skillDesStr);

        m_skillType = TGCommonFunc.GetComponentByName<UILabel>(m_newSkillGo, m_skillTypeStr);
    }

    /// <summary>
    /// 显示或隐藏技能信息
    /// </summary>
    public void ShowDialog(bool active = true)
    {
        // Only the NewSkillInfo child is shown or hidden here; the rest of the dialog keeps its
        // own state.
        m_newSkillGo.SetActive(active);
    }

    /// <summary>
    /// 设置对话框信息
    /// </summary>
    /// <param name="skillIcon"></param>
    /// <param name="skillName"></param>
    /// <param name="skillDes"></param>
    /// <param name="skillType"></param>
    public void SetSetDialogInfo(Material skillIcon, string skillName, string skillDes, string skillType)
    {
        // The icon is a UITexture, so the skill icon arrives as a Material and replaces the
        // texture's material rather than its texture.
        m_skillIcon.material = skillIcon;
        m_skillName.text = skillName;
        m_skillDes.text = skillDes;
        m_skillType.text = skillType;
    }
}
