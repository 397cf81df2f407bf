/*
 * A lazily created singleton for a paged bulletin dialog. Show marks the red tip as seen and
 * creates the dialog if needed. It starts on the welcome view with page 0's texture. Content
 * buttons jump to pages 1–4, the arrows cycle through them, and each page change loads a texture
 * named after the page number. Close destroys the dialog and undoes the scene change Show made.
 */
using System;
using static GameClient;
using UnityEngine;

public class BackFlowBulletinDialogMgr : IBackFlowBulletinDialogCallback
{
	private const string RESBASENAME = "WanJiaHuiLiu_PaiLianSetting_";

	private const int BULLETINNUM = 4;

	private static BackFlowBulletinDialogMgr instance;

	private BackFlowBulletinDialogUI m_ui;

	private int m_curBulletinIndex;

	private BackFlowBulletinDialogMgr()
	{
	}

	void IBackFlowBulletinDialogCallback.OnGoContent(int index)
	{
		this.m_ui.ShowWelcome(false);
		// Content button i opens page i + 1, because page 0 is the texture loaded for the welcome
		// view.
		this.m_curBulletinIndex = index + 1;
		this.RefreshTexture();
	}

	void IBackFlowBulletinDialogCallback.OnArrow(bool left)
	{
		// Pages wrap within 1–4. Left from 1 goes to 4, and right from 4 goes to 1. Left from the
		// welcome page 0 also lands on 4.
		if (left)
		{
			this.m_curBulletinIndex--;
			if (this.m_curBulletinIndex <= 0)
			{
				this.m_curBulletinIndex = 4;
			}
		}
		else
		{
			this.m_curBulletinIndex++;
			if (this.m_curBulletinIndex == 5)
			{
				this.m_curBulletinIndex = 1;
			}
		}
		this.RefreshTexture();
	}

	void IBackFlowBulletinDialogCallback.OnClose()
	{
		this.DesRes();
	}

	public static BackFlowBulletinDialogMgr GetInstance()
	{
		if (BackFlowBulletinDialogMgr.instance == null)
		{
			BackFlowBulletinDialogMgr.instance = new BackFlowBulletinDialogMgr();
		}
		return BackFlowBulletinDialogMgr.instance;
	}

	/// <summary>
	/// The tip shows until Show writes the key. Because the key includes the backflow end_time,
	/// each new backflow period starts with the tip showing again. With no backflow info the key is
	/// empty and no tip shows.
	/// </summary>
	public bool ShowRedTips()
	{
		string redTipsSaveStr = this.GetRedTipsSaveStr();
		return !string.IsNullOrEmpty(redTipsSaveStr) && !PlayerPrefs.HasKey(redTipsSaveStr);
	}

	private string GetRedTipsSaveStr()
	{
		string text = string.Empty;
		SBackflowInfo backflow_info = GameClient.game_client_.backflow_info;
		if (backflow_info != null)
		{
			text = FightFieldMapSys.getOnlyStr() + "BackFlowBulletinDialogMgrRedTips" + backflow_info.end_time;
		}
		return text;
	}

	public bool ShowBtn()
	{
		SBackflowInfo backflow_info = GameClient.game_client_.backflow_info;
		// The button appears only when backflow is open and the player has been logged out for at
		// least level3Days.
		return backflow_info != null && backflow_info.is_open > 0 && backflow_info.logout_days_ >= backflow_info.level3Days;
	}

	public void Show()
	{
		string redTipsSaveStr = this.GetRedTipsSaveStr();
		if (!string.IsNullOrEmpty(redTipsSaveStr))
		{
			PlayerPrefs.SetInt(redTipsSaveStr, 1);
			GameEvent e = new GameEvent
			{
				EvtType = EventMainType.LobbyRefreshRedTip
			};
			// The lobby is told to redraw its red tips, since the key written above makes
			// ShowRedTips return false from now on.
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(e);
		}
		if (this.m_ui == null)
		{
			GameObject o = PubMethod.GetInstanceGObyPath("BackFlowBulletinDialog/BackFlowBulletinDialog", EldaRaCore.GetIntance().GetUICameraGO());
			this.m_ui = new BackFlowBulletinDialogUI(o, this);
		}
		this.m_ui.ShowWelcome(true);
		string name = (EldaRaCore.GetIntance().player_ != null) ? EldaRaCore.GetIntance().player_.playerName_ : string.Empty;
		this.m_ui.SetName(name);
		this.m_curBulletinIndex = 0;
		this.RefreshTexture();
		// Paired with ShowSceneFake(false) in DesRes, which runs only if a dialog existed.
		LobbySceneMgr.GetInstance().ShowSceneFake(true);
	}

	public void DesRes()
	{
		if (this.m_ui != null)
		{
			this.m_ui.Destroy();
			this.m_ui = null;
			LobbySceneMgr.GetInstance().ShowSceneFake(false);
		}
	}

	private void RefreshTexture()
	{
		string res = "WanJiaHuiLiu_PaiLianSetting_" + this.m_curBulletinIndex;
		EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate(res, "BackFlowBulletinDialog/" + res, AssetType.AT_Texture, delegate(UnityEngine.Object texture)
		{
			// The texture loads asynchronously, so the dialog may already be closed when it
			// arrives; in that case it is dropped.
			if (this.m_ui != null)
			{
				this.m_ui.SetTexture(texture as Texture2D);
			}
		}, true);
	}
}
