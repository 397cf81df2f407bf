/*
 * Holds the prefab paths and child object names the formation screens use to find their UI nodes,
 * plus two counts. Entries are public static and not readonly, so any code can reassign them for
 * every reader.
 */
using UnityEngine;

public class FormationSysPredefine
{
	/// <summary>
	/// The same path EnterSys loads for the PVE view and DeleABPool releases from the asset bundle
	/// pool.
	/// </summary>
	public static string m_formationSys = "FormationSys/FormationSys_New";
	public static string m_anchorCenter = "Anchor_Center";
	public static string m_formationPanel = "Panel_Formation";
	public static string m_heroFormation = "Panel_HeroFormation";
	public static string m_roleSkillInfo = "Panel_RoleSkillInfo";
	public static string m_label = "Label_RoleSkill";
	public static string m_cardLabel = "Label";
	public static string m_roleHead = "RoleHead";
	public static string m_head = "Sprite_Head";
	public static string m_heroHead = "MineList";
	public static string m_bossHead = "BossHead";
	public static string m_heroPanel = "Panel_Hero";
	public static string m_panel = "Panel";
	public static string m_heroInfo = "FormationSys/FormationSys_HeroInfo";
	public static string m_skillPanel = "Panel_RoleSkill";
	public static string m_roleSkill = "FormationSystemPrefab/RoleSkill";
	public static string m_rolePanel = "Panel_Skill";
	public static string m_roleSkillBtn = "Button_RoleSkill";
	public static string m_anchorLeftTop = "Anchor_LeftTop";
	public static string m_backBtn = "Button_Back";
	public static string m_anchorTopRight = "Anchor_TopRight";
	public static string m_infoBtn = "Button_Info";
	public static string m_anchorRightBottom = "Anchor_RightBottom";
	public static string m_fightBtn = "Button";
	public static string m_numSprite = "Label";
	public static string m_fightNum = "FightNumLabel";
	public static string m_check = "Sprite_Check";
	public static string m_gray = "Sprite_Gray";
	public static string m_stars = "Stars";
	public static string m_sprite = "Sprite";
	public static string m_headIcon = "Sprite_HeadIcon";
	/// <summary>
	/// Plain counts rather than lookup names.
	/// </summary>
	public static int m_starCount = 5;
	public static int m_heroIconGroupsCount = 14;
	public static string m_backGround = "Background";
	public static string m_skillIcon = "Sprite_SkillIcon";
	/// <summary>
	/// The value begins with a space, so any lookup by it must include that space.
	/// </summary>
	public static string m_tipsInfo = " TipsInfo";
	public static string m_roleIcon = "Sprite_RoleIcon";
}
