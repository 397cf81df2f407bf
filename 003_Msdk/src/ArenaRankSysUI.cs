/*
 * Drives an arena ranking screen whose prefab root is passed in. The constructor looks up its
 * labels, buttons and the scene slider by child name and routes every click and slider change to
 * the IArenaRankEventCall callback. It also builds the record, check, rank-reward and daily-reward
 * sub-panels and forwards setter calls to them. The bottom area has three states (attack countdown
 * box, refresh button, buy box): showing one through ShowAttackRemain, ShowRefresh(true) or
 * ShowBuy hides the other two. Countdowns run as coroutines on the root UIPanel. Opponent boxes
 * are pooled and reused across SetPlayerUIList calls until Destroy tears everything down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaRankSysUI
{
	private GameObject m_gameObject;

	private UIPanel m_panel;

	private ArenaRankChallegeRecordUI m_challegeRecordUI;

	private ArenaRankCheckUI m_checkUI;

	private ArenaRankRewardPanel m_rewardPanel;

	private ArenaRankDailyRewardPanel m_dailyRewardPanel;

	private ArenaPlayerBoxUI m_localPlayerUI;

	private IArenaRankEventCall m_callBack;

	/// <summary>
	/// Pool of opponent boxes, indexed by position in the last player list. It only grows; entries
	/// at or beyond m_playerActiveCount stay hidden.
	/// </summary>
	private List<ArenaPlayerBoxUI> m_playerUILsit = new List<ArenaPlayerBoxUI>();

	/// <summary>
	/// Set by SetPlayerUIList; ShowUIBox uses it to decide which pooled boxes may be shown.
	/// </summary>
	private int m_playerActiveCount;

	private UILabel m_countLabel;

	private GameObject m_attackTimeBox;

	private UILabel m_remainTime;

	private UILabel m_resetCost;

	private GameObject m_noCountBox;

	private UILabel m_addCostLabel;

	private GameObject m_refreshBtn;

	private UILabel m_refreshLabel;

	private GameObject m_dailyRewardRed;

	private GameObject m_rankRewardRed;

	private UISlider m_sceneSlider;

	public ArenaRankSysUI(GameObject gameObject, IArenaRankEventCall callBack)
	{
		this.m_gameObject = gameObject;
		// The panel component hosts both countdown coroutines, so StopAllCoroutines on it cancels
		// whichever countdown is running before another starts.
		this.m_panel = this.m_gameObject.GetComponent<UIPanel>();
		this.m_callBack = callBack;
		this.m_challegeRecordUI = new ArenaRankChallegeRecordUI(this.m_callBack);
		this.m_checkUI = new ArenaRankCheckUI();
		this.m_rewardPanel = new ArenaRankRewardPanel(this.m_callBack);
		this.m_dailyRewardPanel = new ArenaRankDailyRewardPanel(this.m_callBack);
		this.m_countLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_gameObject, "Label_CountValue");
		this.m_attackTimeBox = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "AttackTimeBox");
		this.m_remainTime = TGCommonFunc.GetComponentByName<UILabel>(this.m_attackTimeBox, "Label_TimeValue");
		this.m_resetCost = TGCommonFunc.GetComponentByName<UILabel>(this.m_attackTimeBox, "Label_ResetCost");
		this.m_noCountBox = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "NoCountBox");
		this.m_addCostLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_noCountBox, "Label_AddCost");
		this.m_sceneSlider = TGCommonFunc.GetComponentByName<UISlider>(this.m_gameObject, "Slider_SceneMove");
		this.m_sceneSlider.onChange.Add(new EventDelegate(new EventDelegate.Callback(this.OnSliderValueChange)));
		GameObject dailyBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_Daily");
		this.m_dailyRewardRed = TGCommonFunc.GetGameObjectByName(dailyBtn, "Sprite_Tip");
		TGCommonFunc.AddBtnMsg(dailyBtn, new UIMsgDelegate(this.OnDailyReward), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject rewardBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_Reward");
		this.m_rankRewardRed = TGCommonFunc.GetGameObjectByName(rewardBtn, "Sprite_Tip");
		TGCommonFunc.AddBtnMsg(rewardBtn, new UIMsgDelegate(this.OnRankReward), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject rankListBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_RankList");
		TGCommonFunc.AddBtnMsg(rankListBtn, new UIMsgDelegate(this.OnRankList), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject recordBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_ChallegeRecord");
		TGCommonFunc.AddBtnMsg(recordBtn, new UIMsgDelegate(this.OnBattleRecord), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject worshipBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_WorShip");
		TGCommonFunc.AddBtnMsg(worshipBtn, new UIMsgDelegate(this.OnOneKeyWarship), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject resetBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_Reset");
		TGCommonFunc.AddBtnMsg(resetBtn, new UIMsgDelegate(this.OnReset), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		this.m_refreshBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_Refresh");
		this.m_refreshLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_refreshBtn, "Label");
		TGCommonFunc.AddBtnMsg(this.m_refreshBtn, new UIMsgDelegate(this.OnRefresh), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject addCountBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_AddChallegeCount");
		TGCommonFunc.AddBtnMsg(addCountBtn, new UIMsgDelegate(this.OnBuyCount), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		GameObject backBtn = TGCommonFunc.GetGameObjectByName(this.m_gameObject, "Button_Back");
		TGCommonFunc.AddBtnMsg(backBtn, new UIMsgDelegate(this.OnBackBtn), UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		// The local player's box comes from the same prefab as the opponents but is kept out of
		// the pool, so index-based calls on the pool never reach it.
		GameObject localPlayerGo = PubMethod.GetInstanceGObyPath("ArenaRankSys/ArenaPlayerUIBox", EldaRaCore.GetIntance().GetUICameraGO());
		this.m_localPlayerUI = new ArenaPlayerBoxUI(localPlayerGo, this.m_callBack);
	}

	public void SetRemainCount(string countStr)
	{
		this.m_countLabel.text = countStr;
	}

	/// <summary>
	/// Writes minutes and seconds once per second, counting down from remainTime; for example 125
	/// shows "02:05", then "02:04", and so on. Minutes above 99 just print more digits. With
	/// remainTime of zero or less the label is never written.
	/// </summary>
	private IEnumerator StartAttackTimeDown(int remainTime)
	{
		WaitForSeconds wait = new WaitForSeconds(1f);
		for (int i = remainTime; i > 0; i--)
		{
			int min = i / 60;
			int sec = i % 60;
			this.m_remainTime.text = min.ToString("00") + ":" + sec.ToString("00");
			yield return wait;
		}
		// Waits one more frame after the last second, then swaps the countdown box for the refresh
		// button.
		yield return 1;
		this.ShowRefresh(true);
		this.HideAttackRemain();
		yield break;
	}

	/// <summary>
	/// Any running countdown is stopped first, so calling this again restarts the timer from
	/// remainSec instead of running two timers on the same label.
	/// </summary>
	public void ShowAttackRemain(int remainSec, int cost)
	{
		this.m_attackTimeBox.SetActive(true);
		this.m_panel.StopAllCoroutines();
		this.ShowRefresh(false);
		this.HideBuy();
		this.m_panel.StartCoroutine(this.StartAttackTimeDown(remainSec));
		this.m_resetCost.text = cost.ToString();
	}

	public void HideAttackRemain()
	{
		this.m_attackTimeBox.SetActive(false);
	}

	/// <summary>
	/// Showing the refresh button also hides the attack and buy boxes. Hiding it leaves those boxes
	/// as they are.
	/// </summary>
	public void ShowRefresh(bool show)
	{
		if (show)
		{
			this.HideAttackRemain();
			this.HideBuy();
		}
		this.m_refreshBtn.SetActive(show);
		// The caption is rewritten on every call, so a finished or cancelled refresh countdown
		// never leaves its seconds text behind.
		this.m_refreshLabel.text = "换一批";
	}

	/// <summary>
	/// Only restarts the countdown on the refresh button's label; it does not change whether the
	/// button is visible. It also cancels a running attack countdown.
	/// </summary>
	public void SetRefreshRemain(int remain)
	{
		this.m_panel.StopAllCoroutines();
		this.m_panel.StartCoroutine(this.StartRefreshTimeDown(remain));
	}

	/// <summary>
	/// Shows the remaining seconds on the refresh label each second. When the count ends,
	/// ShowRefresh(true) puts the normal caption back.
	/// </summary>
	private IEnumerator StartRefreshTimeDown(int remainTime)
	{
		WaitForSeconds wait = new WaitForSeconds(1f);
		for (int i = remainTime; i > 0; i--)
		{
			this.m_refreshLabel.text = i + "秒";
			yield return wait;
		}
		yield return 1;
		this.ShowRefresh(true);
		yield break;
	}

	/// <summary>
	/// Cancels any countdown so a timer cannot later re-show the refresh button over the buy box.
	/// </summary>
	public void ShowBuy(int buyCost)
	{
		this.m_panel.StopAllCoroutines();
		this.m_noCountBox.SetActive(true);
		this.m_addCostLabel.text = buyCost.ToString();
		this.HideAttackRemain();
		this.ShowRefresh(false);
	}

	public void HideBuy()
	{
		this.m_noCountBox.SetActive(false);
	}

	public void ShowDailyRedTips(bool show)
	{
		this.m_dailyRewardRed.SetActive(show);
	}

	public void ShowRankRedTips(bool show)
	{
		this.m_rankRewardRed.SetActive(show);
	}

	/// <summary>
	/// A box is shown only when show is true and its index is below the active count. For example,
	/// with 5 pooled and 3 active, boxes 0–2 follow show and boxes 3–4 stay hidden.
	/// </summary>
	public void ShowUIBox(bool show)
	{
		for (int i = 0; i < this.m_playerUILsit.Count; i++)
		{
			this.m_playerUILsit[i].SetActive(show && i < this.m_playerActiveCount);
		}
		this.m_localPlayerUI.SetActive(show);
	}

	public void ShowChallegeRecord(List<ArenaRecordData> dataList)
	{
		this.m_challegeRecordUI.SetRecordDialog(dataList);
	}

	public void SetRankRewardState(int index, ArenaRewardReceiveState state)
	{
		this.m_rewardPanel.SetRewardState(index, state);
	}

	public void SetRankRewardData(List<ArenaRankRewardItemData> datas, int rank, bool repos)
	{
		this.m_rewardPanel.SetRankReward(datas, rank, repos);
	}

	public void SetReceiveReward(List<ItemNormalData> rewards)
	{
		this.m_rewardPanel.SetReceiveReward(rewards);
	}

	public void ShowRankReward(bool show)
	{
		this.m_rewardPanel.Show(show);
	}

	public void SetDailyRewardState(int index, ArenaRewardReceiveState state)
	{
		this.m_dailyRewardPanel.SetRewardState(index, state);
	}

	public void SetDailyRewardData(int score, List<ArenaRankRewardItemData> rewards, bool repos)
	{
		this.m_dailyRewardPanel.SetDailyRewardData(score, rewards, repos);
	}

	public void ShowDailyReward(bool show)
	{
		this.m_dailyRewardPanel.Show(show);
	}

	public void ShowCheckUI(Action callBack, ArenaRankCheckUI.CheckDialogType type, string count = "")
	{
		this.m_checkUI.ShowDialog(callBack, type, count);
	}

	public void HideCheckUI()
	{
		this.m_checkUI.HideDialog();
	}

	/// <summary>
	/// Fills the pool in order from playerDataList, making new boxes only when the list is longer
	/// than the pool. New boxes are named by their index. An empty list leaves every pooled box
	/// hidden.
	/// </summary>
	public void SetPlayerUIList(List<ArenaPlayerBoxData> playerDataList)
	{
		int i;
		for (i = 0; i < playerDataList.Count; i++)
		{
			if (i >= this.m_playerUILsit.Count)
			{
				GameObject gameObject = PubMethod.GetInstanceGObyPath("ArenaRankSys/ArenaPlayerUIBox", EldaRaCore.GetIntance().GetUICameraGO());
				gameObject.name = i.ToString();
				ArenaPlayerBoxUI item = new ArenaPlayerBoxUI(gameObject, this.m_callBack);
				this.m_playerUILsit.Add(item);
			}
			this.m_playerUILsit[i].Show(playerDataList[i]);
		}
		this.m_playerActiveCount = playerDataList.Count;
		// i carries on from the fill loop, so only the leftover pooled boxes are hidden. For
		// example, a pool of 5 and 3 players hides boxes 3 and 4.
		for (; i < this.m_playerUILsit.Count; i++)
		{
			this.m_playerUILsit[i].SetActive(false);
		}
	}

	/// <summary>
	/// Clears every talk bubble first so at most one is visible. Any index outside the pool, such
	/// as -1, puts the bubble on the local player instead.
	/// </summary>
	public void ShowTalk(bool show, int index)
	{
		for (int i = 0; i < this.m_playerUILsit.Count; i++)
		{
			this.m_playerUILsit[i].ShowTalk(false);
		}
		this.m_localPlayerUI.ShowTalk(false);
		if (index >= 0 && index < this.m_playerUILsit.Count)
		{
			this.m_playerUILsit[index].ShowTalk(show);
		}
		else
		{
			this.m_localPlayerUI.ShowTalk(show);
		}
	}

	public void SetLocalPlayerUIData(ArenaPlayerBoxData localPlayer)
	{
		this.m_localPlayerUI.Show(localPlayer);
	}

	/// <summary>
	/// Out-of-range indexes are ignored.
	/// </summary>
	public void SetPlayerUIPos(int index, Vector3 pos)
	{
		if (index >= 0 && index < this.m_playerUILsit.Count)
		{
			this.m_playerUILsit[index].SetPos(pos);
		}
	}

	public void SetLocalPlayerUIPos(Vector3 pos)
	{
		this.m_localPlayerUI.SetPos(pos);
	}

	public void SetSliderValue(float value)
	{
		this.m_sceneSlider.value = value;
	}

	public float SliderValue
	{
		get
		{
			return this.m_sceneSlider.value;
		}
	}

	public void Hide()
	{
		this.m_gameObject.SetActive(false);
	}

	/// <summary>
	/// Destroys the sub-panels and all boxes, then the root object. References are nulled, so the
	/// instance cannot be used afterwards.
	/// </summary>
	public void Destroy()
	{
		this.m_challegeRecordUI.Destroy();
		this.m_checkUI.Destroy();
		this.m_rewardPanel.Destroy();
		this.m_dailyRewardPanel.Destroy();
		for (int i = 0; i < this.m_playerUILsit.Count; i++)
		{
			this.m_playerUILsit[i].Destroy();
		}
		this.m_playerUILsit.Clear();
		this.m_localPlayerUI.Destroy();
		this.m_localPlayerUI = null;
		UnityEngine.Object.Destroy(this.m_gameObject);
		this.m_gameObject = null;
	}

	private void OnOneKeyWarship(GameObject go)
	{
		this.m_callBack.OnOneKeyWarship();
	}

	private void OnBattleRecord(GameObject go)
	{
		this.m_callBack.OnShowBattleRecord();
	}

	private void OnRankReward(GameObject go)
	{
		this.m_callBack.OnShowRankReward();
	}

	private void OnDailyReward(GameObject go)
	{
		this.m_callBack.OnShowDailyReward();
	}

	private void OnRefresh(GameObject go)
	{
		this.m_callBack.OnRefreshRankList();
	}

	private void OnRankList(GameObject go)
	{
		this.m_callBack.OnToRankList();
	}

	private void OnReset(GameObject go)
	{
		this.m_callBack.OnResetAttack();
	}

	private void OnBuyCount(GameObject go)
	{
		this.m_callBack.OnBuyAttackCount();
	}

	private void OnBackBtn(GameObject go)
	{
		this.m_callBack.OnBackBtn();
	}

	private void OnSliderValueChange()
	{
		this.m_callBack.OnSliderValueChange(this.m_sceneSlider.value);
	}
}
