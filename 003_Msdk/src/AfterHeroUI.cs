/*
 * Fills the small hero panels shown after a battle. Each panel wraps a box GameObject passed to
 * AfterHeroUIBase, which holds m_boxGO and the shared SetData(baseData, levelPre) and
 * ProcessLevelUp logic. Each subclass looks up its child widgets by name once, in its constructor.
 * Its SetData then fills those widgets and hands the common fields to the base overload.
 */
using UnityEngine;

//牌头UI
public class AfterHeroUIMgr  : AfterHeroUIBase {
	GameObject  m_levelUpTextAnim;
	NormalCardHeadUI m_cardHead;
	
	/// <summary>
	/// The level-up text starts hidden, and only ProcessLevelUp turns it on.
	/// </summary>
	public AfterHeroUIMgr(GameObject boxGO):base(boxGO){
		m_levelUpTextAnim = TGCommonFunc.GetGameObjectByName(m_boxGO, "LevelUpText");
		m_levelUpTextAnim.SetActive(false);
		m_cardHead = new NormalCardHeadUI(TGCommonFunc.GetGameObjectByName(m_boxGO,"HeroHead"));
	}
	public void SetData(AfterHaveHeadData  headData, string levelPre = "") 
	{
		// It is hidden again on every SetData, so a reused box does not keep showing a previous
		// level-up.
		if(m_levelUpTextAnim != null)
		{
			m_levelUpTextAnim.SetActive(false);
		}
		
		m_cardHead.SetData(headData.CardData, true);
        SetData(headData.BaseData, levelPre);
	}

	public override void ProcessLevelUp()
	{
		base.ProcessLevelUp();
		
		if( m_levelUpTextAnim != null)
		{
			m_levelUpTextAnim.SetActive(true);
		}
	}
}

/// <summary>
/// 主英雄UI
/// </summary>
public class AfterMainHeroUIMgr : AfterHeroUIBase
{
	UILabel		m_playerName;
	UITexture		m_playerHead;

	public AfterMainHeroUIMgr(GameObject boxGO):base(boxGO){
		m_playerName	= TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_PlayerName");
		m_playerHead	= TGCommonFunc.GetComponentByName<UITexture>( m_boxGO, "Sprite_HeadIcon");
	}

    public void SetData(AfterHeroBaseData baseData, string playerName, Material headIcon)
    {
		// Passes an empty level prefix, unlike the player-head variant, which passes "级".
		SetData(baseData, string.Empty);
		m_playerName.text	= playerName;
		m_playerHead.material = headIcon;
		// Clearing mainTexture leaves the headIcon material to supply the image.
		m_playerHead.mainTexture = null;
	}
}

/// <summary>
/// 玩家头像UI
/// </summary>
public class AfterPlayerTextureHeadUIMgr : AfterHeroUIBase
{
    UILabel m_playerName;
    UITexture m_headTexture;

	public AfterPlayerTextureHeadUIMgr(GameObject boxGO):base(boxGO){
		m_playerName	= TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_PlayerName");
		m_headTexture	= TGCommonFunc.GetComponentByName<UITexture>( m_boxGO, "Sprite_HeadIcon");
	}

    public void SetData(AfterHeroBaseData baseData, string playerName, Material headTexture)
    {
		SetData(baseData, "级");
		m_playerName.text	= playerName;
		m_headTexture.mainTexture = null;
		m_headTexture.material = headTexture;
	}
}
