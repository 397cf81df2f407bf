/*
 * Builds a reward popup from the RewardsCommonPanel prefab under a given parent. The constructor
 * wraps up to five reward slots, attaches press tips, and makes the close button and black mask
 * hide the panel and call an optional callback. ShowUIRewardsPanel sets the title and text, fills
 * slots from UIRewardsPanelData, hides unused ones and repositions the grid. Destory tears down
 * the slots before the root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRewardCommon
{ 
	private GameObject m_root;
	private UIGrid m_grid;
	private UILabel m_actPoint;
	private UILabel m_title;
	private List<ItemNormalUI> m_rewards; 

	private const int m_rewardMaxNum=5;

	public UIRewardCommon(GameObject parent, CB _cb)
	{
		CB _deCb = _cb;
		m_root = PubMethod.GetInstanceGObyPath("IndianaSys/RewardsCommonPanel", parent);
		m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_root, "RewardsList");
		m_actPoint = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_ActPoint");
		m_title = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Title");
		if(m_rewards!=null)
		{
			for(int i=0;i<m_rewards.Count;i++)
				m_rewards[i].Destory() ;
			m_rewards.Clear();
		}
		else
		{
			m_rewards = new List<ItemNormalUI>();
		}

		List<GameObject> rewardBoxGos = TGCommonFunc.GetGameObjectsByName(m_root, "RewardItemPrefab");
		// At most five slots are wrapped; any further prefab children get no wrapper or tip
		// handlers.
		for (int i = 0; i < Math.Min(m_rewardMaxNum,rewardBoxGos.Count); ++i)
		{
			m_rewards.Add(new ItemNormalUI(rewardBoxGos[i]));
			// Pressing a slot shows its tip, and releasing hides it.
			TGCommonFunc.AddBtnMsg(rewardBoxGos[i], ShowTips, UIButtonMsg.Trigger.OnPress, AudioType.BtnSelect_0);
			TGCommonFunc.AddBtnMsg(rewardBoxGos[i], HideTips, UIButtonMsg.Trigger.OnRelease, AudioType.BtnSelect_0);
		}

		GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close");
		// The close button and the black mask behave the same: hide, then call the callback when
		// one was given.
		TGCommonFunc.AddBtnMsg(closeBtn,(g)=>{
			Hide();
			if (_deCb != null)
			{
				_deCb();
			}
		}, UIButtonMsg.Trigger.OnClick, AudioType.BtnSelect_0);

		GameObject blackMask = TGCommonFunc.GetGameObjectByName(m_root, "BlackMask");
		TGCommonFunc.AddBtnMsg(blackMask,(g)=>{
			Hide();
			if (_deCb != null)
			{
				_deCb();
			}
		}, UIButtonMsg.Trigger.OnClick, AudioType.BtnSelect_0);
		Hide();
	}
	public void ShowUIRewardsPanel(UIRewardsPanelData data, String _title, String _text)
	{
		m_root.SetActive(true);
		m_title.text = _title;
		m_actPoint.text = _text;
		int i = 0;
		// Example: three rewards fill slots 0–2, the second loop hides slots 3–4, and rewards past
		// the fifth are not shown.
		for ( i= 0; i < Math.Min(m_rewardMaxNum,data.rewards.Count); ++i)
		{
			m_rewards[i].Show(data.rewards[i],String.Empty );
			// Each box is renamed to its reward type and item id joined by '|'.
			m_rewards[i].BoxGO.name=data.rewards[i].RewardType+"|"+data.rewards[i].ItemId;
		}
		for (; i < m_rewards.Count; ++i)
		{
			m_rewards[i].Hide();
		}
		m_grid.Reposition();
		m_grid.repositionNow = true;
	}

	public void Hide()
	{
		if (m_root != null)
		{
			m_root.SetActive(false);
		}
	}

	private void ShowTips(GameObject btn)
	{
		for (int i = 0; i < m_rewards.Count; i++)
		{
			// Finds the slot whose BoxGO is the pressed object and uses that slot's DialogData for
			// the tip.
			if (m_rewards[i].BoxGO == btn)
			{
				CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_rewards[i].DialogData, btn, 0);
				break;
			}
		}
	}

	private void HideTips(GameObject btn)
	{
		CommonTipsManager.getInstance().hideTips();
	}

	public void Destory()
	{
		m_grid=null ;
		m_actPoint=null ;
		m_title=null ;
		if(m_rewards!=null)
		{
			for(int i=0;i<m_rewards.Count;i++)
				m_rewards[i].Destory() ;
			m_rewards.Clear();
			m_rewards=null ;
		}
		if (null != m_root)
			GameObject.Destroy(m_root);
		m_root=null ;
	}
	
}
	
public class UIRewardsPanelData
{
	public int actPoint;
	public List<ItemNormalData> rewards;

	public UIRewardsPanelData()
	{
		rewards = new List<ItemNormalData>();
	}

	public void Destory()
	{
		actPoint = 0;
		if(rewards!=null)
		{
			for(int i=0;i<rewards.Count;i++)
				rewards[i].Destory() ;
			rewards.Clear();
			rewards=null ;
		}
	}
}
