/*
 * Builds and drives the plot-dialog panel. The constructor instantiates the PlotDialog prefab
 * under the UI camera, finds the left and right portrait groups and their labels, and routes
 * clicks on the Collider object to the supplied handler. SetDialogContent fills in one line and
 * shows the side chosen by that line's team flag. The panel starts hidden until SetEnable(true) is
 * called.
 */
using System;
using UnityEngine;

public class DialogUIMgr
{
	public delegate void m_dialogUIHandler();

	private GameObject m_dialogPanel;

	private GameObject m_collider;

	private bool m_enable;

	private m_dialogUIHandler m_callBack;

	private GameObject m_hero;

	private GameObject m_enemy;

	private UILabel m_heroName;

	private UILabel m_enemyName;

	private UILabel m_dialogContent;

	private AnimatedAlpha m_background;

	public DialogUIMgr(UICamera uicamera, m_dialogUIHandler callBack)
	{
		m_callBack = callBack;
		GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
		GameObject resourceByPath = resourceMgr.GetResourceByPath<GameObject>("PublicDialog/PlotDialog");
		m_dialogPanel = (UnityEngine.Object.Instantiate(resourceByPath, Vector3.zero, Quaternion.identity) as GameObject);
		m_dialogPanel.name = "PlotDialog";
		m_dialogPanel.transform.parent = uicamera.transform;
		m_dialogPanel.transform.localScale = Vector3.one;
		m_dialogPanel.transform.localPosition = Vector3.zero;
		m_collider = TGCommonFunc.GetGameObjectByName(m_dialogPanel, "Collider");
		// Each click on the Collider object invokes the handler passed to the constructor.
		TGCommonFunc.AddBtnMsg(m_collider, OnDialogPanelClick, UIButtonMsg.Trigger.OnClick, AudioType.COMMON);
		m_hero = TGCommonFunc.GetGameObjectByName(m_dialogPanel, "LeftHeroIcon");
		m_enemy = TGCommonFunc.GetGameObjectByName(m_dialogPanel, "RightHeroIcon");
		m_heroName = TGCommonFunc.GetComponentByName<UILabel>(m_hero, "Label_Name");
		m_enemyName = TGCommonFunc.GetComponentByName<UILabel>(m_enemy, "Label_Name");
		m_dialogContent = TGCommonFunc.GetComponentByName<UILabel>(m_dialogPanel, "Label_Dialog");
		m_background = TGCommonFunc.GetComponentByName<AnimatedAlpha>(m_dialogPanel, "BlackSprite");
		m_enable = false;
		m_dialogPanel.SetActive(false);
	}

	/// <summary>
	/// After this call the panel and labels are gone, so SetEnable and SetDialogContent have
	/// nothing left to act on.
	/// </summary>
	public void Uninitiate()
	{
		m_collider = null;
		m_callBack = null;
		m_hero = null;
		m_enemy = null;
		m_heroName = null;
		m_enemyName = null;
		m_dialogContent = null;
		m_background = null;
		if (m_dialogPanel != null)
		{
			UnityEngine.Object.Destroy(m_dialogPanel);
		}
		m_dialogPanel = null;
	}

	public void SetEnable(bool enable)
	{
		m_enable = enable;
		m_dialogPanel.SetActive(enable);
	}

	public bool GetEnable()
	{
		return m_enable;
	}

	public void SetDialogContent(DialogContent content)
	{
		// m_team true shows the left hero portrait and hides the right one; false does the
		// reverse.
		GameObject active = (!content.m_team) ? m_enemy : m_hero;
		GameObject inactive = (!content.m_team) ? m_hero : m_enemy;
		// Alpha is clamped to the range 0.02 to 1, so 0 becomes 0.02 and 1.5 becomes 1.
		m_background.alpha = Mathf.Clamp(content.m_alpha, 0.02f, 1f);
		// Both name labels get the same text because only one side is visible at a time.
		if (DialogMgr.m_mainRolePrefabs.Contains(content.m_actor))
		{
			m_heroName.text = GameClient.game_client_.player_.playerName_;
			m_enemyName.text = GameClient.game_client_.player_.playerName_;
		}
		else
		{
			m_heroName.text = content.m_name;
			m_enemyName.text = content.m_name;
		}
		m_dialogContent.text = content.m_dialog;
		active.SetActive(true);
		inactive.SetActive(false);
	}

	private void OnDialogPanelClick(GameObject go)
	{
		m_callBack();
	}
}
