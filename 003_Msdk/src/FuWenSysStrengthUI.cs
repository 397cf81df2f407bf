/*
 * Builds and runs a rune strengthening panel. The constructor creates the UI under the UI camera,
 * finds its widgets, and wires buttons and toggles to an IFuWenHandler, which receives the user's
 * actions. The handler sends state back through SetStrengthData, SetGuardOrSuccessItemData,
 * ShowSynthResult, SetTentimesStrength and SetTimes. ShowSynthResult starts the effects and a
 * 1.7-second timer, and OnAnimEnd then redraws through FreshData and notifies the handler. While
 * m_tenTimesStrength is set, most inputs are ignored so a repeated run is not disturbed, and
 * Destroy kills the timer and releases the item widgets and the root object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoTable;
public class FuWenSysStrengthUI
{
	#region 成员
	public GameObject m_ui;
	GameObject m_strengthResult;///强化结果根对象
	GameObject m_strengthLowLev;///强化失败低
	GameObject m_strenghtCrazing;///强化失败破炸
	UISprite m_spriteNum;
	FuWenPropsListUI m_propList;///强化前面属性列表
	FuWenSysItemUI m_item;///强化符文UI
	FuWenSysItemUI m_guardItem;///防爆符UI
	FuWenSysItemUI m_successItem;///提升符UI
	UILabel m_costValue;///需要值
	UILabel m_haveValue;///已有值
	UISprite m_strengthBtnBg;///强化按钮
	UISprite m_tenTimesBtnBg;///量步强化按钮
	UISprite m_resultLabel;///结果标签
	UISprite m_resultHalo;///结果光圈
	GameObject m_boom;///炸裂
	GameObject m_strength;///强化
	List<ScreenPannerHelper> m_helpers;///特效
	int m_timerID;///计时器
	IFuWenHandler m_callBack;///回调
    string m_fuwenName;///符文名字
    List<FuWenPropData> m_runeProps;///符文属性
    List<FuWenPropData> m_suitProps;///套装属性
	FuWenSysItemData m_itemData;///符文数据
	int m_cost;///需要值
	int m_have;///已有值
	/// <summary>
	/// 0 means no result is pending. ShowSynthResult sets it to 1 or 2, and SetStrengthData clears
	/// it. FreshData shows the result panel only for 1 or 2.
	/// </summary>
	int m_success;///1代表成功，2代表失败
	/// <summary>
	/// A negative value shows the crazing panel and a positive value shows the low-level panel. -1
	/// also makes FreshData clear the selected rune and disable both buttons.
	/// </summary>
	int m_faileType;///失败类型
	/// <summary>
	/// This is true from ShowSynthResult until FreshData shows the result. StrengthCall does
	/// nothing while it is set, so no new request can start during the effects.
	/// </summary>
	bool m_playParticle;///是否播放特效
	string m_quality;///品质
	string m_equipState;///装备状态
	/// <summary>
	/// StrengthCall reports 10 - m_times strengths done. For example, 7 reports 3, and 10 is
	/// treated as no step done yet.
	/// </summary>
	int m_times;///量步强化次数
	UIToggle m_protectToggle;
	UIToggle m_luckyToggle;
	Animation m_animation;
	UILabel m_costLab;
	GameObject m_mulityResult;
	/// <summary>
	/// Set through SetTentimesStrength. While true, the guard and success clicks, both toggles, the
	/// back button, the ten-times button and the normal strength click are all ignored.
	/// </summary>
	bool m_tenTimesStrength;
	#endregion
	#region 方法
	public FuWenSysStrengthUI(IFuWenHandler callBack)
	{
		// With a null handler the constructor returns before building anything, so m_ui and every
		// widget field stay null.
		if (callBack == null)
		{
			EldaRaCore.LogError("callBack is null");
			return;
		}
		m_callBack = callBack;
		m_success = 0;
		m_playParticle = false;
		GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		m_ui = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenStrengthUIPath, uiCameraGO);
		GameObject fuWenInfo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthFuWenInfoStr);
		m_propList = new FuWenPropsListUI(fuWenInfo, false);
        m_strengthResult = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthFuWenResultStr);
        m_animation = m_strengthResult.GetComponent<Animation>();
        m_strengthLowLev = TGCommonFunc.GetGameObjectByName(m_strengthResult, FuWenSysPredefine.m_strengthLowLevStr);
        m_strenghtCrazing = TGCommonFunc.GetGameObjectByName(m_strengthResult, FuWenSysPredefine.m_strenghtCrazingStr);
        m_spriteNum = TGCommonFunc.GetComponentByName<UISprite>(m_strengthLowLev, FuWenSysPredefine.m_spriteNumStr);
        m_costValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_strengthCostValueStr);
        m_haveValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_strengthHaveValueStr);
		GameObject fuWenItem = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthFuWenItemStr);
		m_item = new FuWenSysItemUI(fuWenItem);
		GameObject guardItem = TGCommonFunc.GetGameObjectByName(m_ui, "GuardItem");
		GameObject guardFuwenItem = TGCommonFunc.GetGameObjectByName(guardItem, "FuWenItem");
		m_guardItem = new FuWenSysItemUI(guardFuwenItem);
		// The click is forwarded only outside a multi run, so the handler cannot change the guard
		// rune mid-run.
		m_guardItem.SetItemClickHandler(ItemClickType.OnClickGuardItemCall, (List<object> list) =>
			{
				if (m_callBack != null && !m_tenTimesStrength)
				{
					m_callBack.OnClickGuardItemCall();
				}
			});
		GameObject successItem = TGCommonFunc.GetGameObjectByName(m_ui, "SuccessItem");
		GameObject successFuwenItem = TGCommonFunc.GetGameObjectByName(successItem, "FuWenItem");
		m_successItem = new FuWenSysItemUI(successFuwenItem);
		m_successItem.SetItemClickHandler(ItemClickType.OnClickSuccessItemCall, (List<object> list) =>
			{
				if (m_callBack != null && !m_tenTimesStrength)
				{
					m_callBack.OnClickSuccessItemCall();
				}
			});
		GameObject strFuWenBack = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_backBtnStr);
		// The handler is notified before Destroy removes the UI. The button does nothing during a
		// multi run.
		TGCommonFunc.AddBtnMsg(strFuWenBack, (GameObject obj) =>
			{
				if (!m_tenTimesStrength)
				{
					if (m_callBack != null)
					{
						m_callBack.OnCloseStrengthUI();
					}
					Destroy();
				}
			});
		m_protectToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, "Toggle0");
		// The value is set before the listener is added, so this initial reset does not reach the
		// handler.
		m_protectToggle.value = false;
		EventDelegate.Add(m_protectToggle.onChange, delegate
			{
				if (m_callBack != null && !m_tenTimesStrength)
				{
					// Type 1 here and 2 for the lucky toggle match SetGuardOrSuccessItemData,
					// where 1 selects the guard item.
					m_callBack.OnAutoAddProtectItem(1, m_protectToggle.value);
				}
			});
		m_luckyToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, "Toggle1");
		m_luckyToggle.value = false;
		EventDelegate.Add(m_luckyToggle.onChange, delegate
			{
				if (m_callBack != null && !m_tenTimesStrength)
				{
					m_callBack.OnAutoAddSuccessItem(2, m_luckyToggle.value);
				}
			});
		GameObject strengthTenTimesBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_StrengthTenTimes");
		TGCommonFunc.AddBtnMsg(strengthTenTimesBtn, (GameObject obj) =>
			{
				if (!m_tenTimesStrength && m_callBack != null && m_itemData != null)
				{
					// The guard and success RuneIDs are 0 when those slots were reset, so the
					// handler receives 0 for an empty slot.
					m_callBack.OnTenTimesStrength(m_itemData.m_fuWenID, m_guardItem.RuneID, m_successItem.RuneID);
				}
			});
        // The variable is reused for the rune item inside StrengthFuWen. Clicking it also closes
        // the panel, but it does not check m_tenTimesStrength and closes only when a handler
        // exists.
        strFuWenBack = TGCommonFunc.GetGameObjectByName(m_ui, "StrengthFuWen");
        strFuWenBack = TGCommonFunc.GetGameObjectByName(strFuWenBack, "FuWenItem");
        TGCommonFunc.AddBtnMsg(strFuWenBack, (GameObject obj) =>
        {
            if (m_callBack != null)
            {
                m_callBack.OnCloseStrengthUI();
                Destroy();
            }
        });
        GameObject strFuWenBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthBtnStr);
        TGCommonFunc.AddBtnMsg(strFuWenBtn, (GameObject obj) =>
            {
                if (!m_tenTimesStrength)
                {
                    StrengthCall();
                }
                // The guide advances on every click, even when the strength request is blocked.
                GuideSys.GetInstance().ExcuteNextGuide();
            });
        // The background sprite names double as the buttons' enabled state. FreshData writes them
        // and StrengthCall compares against them.
        m_strengthBtnBg = TGCommonFunc.GetComponentByName<UISprite>(strFuWenBtn, FuWenSysPredefine.m_backgroundStr);
        m_tenTimesBtnBg = TGCommonFunc.GetComponentByName<UISprite>(strengthTenTimesBtn, FuWenSysPredefine.m_backgroundStr);
        m_resultLabel = TGCommonFunc.GetComponentByName<UISprite>(m_strengthResult, FuWenSysPredefine.m_resultLabelSprStr);
        m_resultHalo = TGCommonFunc.GetComponentByName<UISprite>(m_strengthResult, FuWenSysPredefine.m_resultHaloSprStr);
		m_boom = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_FuWenQiangHua_Boom");
		m_strength = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_FuWenQiangHua");
		m_mulityResult = TGCommonFunc.GetGameObjectByName(m_ui, "MuiltyStrengthGo");
		m_costLab = TGCommonFunc.GetComponentByName<UILabel>(m_mulityResult, "Label_Cost");
		// All effect and result objects start hidden. ShowSynthResult and FreshData reveal them.
		m_boom.SetActive(false);
		m_strength.SetActive(false);
		m_strengthLowLev.SetActive(false);
		m_strenghtCrazing.SetActive(false);
        m_strengthResult.gameObject.SetActive(false);
		m_helpers = new List<ScreenPannerHelper>();
		// Only direct children of the effect root are searched. ShowSynthResult later resets and
		// restarts each helper found.
		for (int i = 0; i < m_strength.transform.childCount; ++i)
		{
			ScreenPannerHelper helper = m_strength.transform.GetChild(i).GetComponent<ScreenPannerHelper>();
			if (helper != null)
			{
				m_helpers.Add(helper);
			}
		}
		// This must run after m_guardItem and m_successItem are created, because it dereferences
		// both.
		ResetItem();
		m_mulityResult.SetActive(false);
	}
	public void Destroy()
	{
		TimerHelper.KillTimer(m_timerID);
		if (m_item != null)
		{
			m_item.Destroy();
			m_item = null;
		}
		if (m_guardItem != null)
		{
			m_guardItem.Destroy();
			m_guardItem = null;
		}
		if (m_successItem != null)
		{
			m_successItem.Destroy();
			m_successItem = null;
		}
		if (m_ui != null)
		{
			UnityEngine.Object.Destroy(m_ui);
			m_ui = null;
		}
	}
	/// <summary>
	/// 设置防爆或者提升符Item数据
	/// </summary>
	public void SetGuardOrSuccessItemData(int type, FuWenSysItemData itemData)
	{
		if (itemData == null)
		{
			return;
		}
		// Type 1 selects the guard item, and any other value selects the success item.
		FuWenSysItemUI itemUI = (type == 1) ? m_guardItem : m_successItem;
		itemUI.SetData(itemData, false, false, false);
	}
	//重置符文
	public void ResetItem()
	{
		ResetProtectItem();
		ResetSuccessItem();
	}
	//重置防爆符文
	public void ResetProtectItem()
	{
		m_guardItem.SetActive(false, true, true);
		// RuneID 0 marks the slot as empty. This value is what the strength calls pass to the
		// handler.
		m_guardItem.RuneID = 0;
	}
	//重置提升符文
	public void ResetSuccessItem()
	{
		m_successItem.SetActive(false, true, true);
		m_successItem.RuneID = 0;
	}
	public void ResetToggleValue()
	{
		ResetProtectToggle();
		ResetLuckyToggle();
	}
	public bool GetProectToggleValue()
	{
		return m_protectToggle.value;
	}
	public bool GetSuccessToggleValue()
	{
		return m_luckyToggle.value;
	}
	public void ResetProtectToggle()
	{
		m_protectToggle.value = false;
	}
	public void ResetLuckyToggle()
	{
		m_luckyToggle.value = false;
	}
	/// <summary>
	/// 设置符文界面强化相关的数据
	/// </summary>
    public void SetStrengthData(string fuWenName, string quality, string equipState, List<FuWenPropData> runeProps, List<FuWenPropData> suitProps, FuWenSysItemData itemdata, int costValue, int haveValue, bool set = true)
	{
		// Clearing the result state means the next FreshData shows no result panel. Killing the
		// timer stops a pending OnAnimEnd from redrawing over the new data. Pass set = false to
		// store the data without a redraw.
		m_success = 0;
		m_faileType = 0;
		TimerHelper.KillTimer(m_timerID);
		m_playParticle = false;
        m_fuwenName = fuWenName;
		m_quality = quality;
		m_equipState = equipState;
		m_runeProps = runeProps;
        m_suitProps = suitProps;
		m_itemData = itemdata;
		m_cost = costValue;
		m_have = haveValue;
		if (set)
		{
			FreshData();
		}
	}
	public void ShowSynthResult(bool success, int faileType)
	{
        // Deactivating first makes the activation restart the effect even if it is still showing
        // from a previous result.
        m_strength.SetActive(false);
        m_strength.SetActive(true);
		for (int i = 0; i < m_helpers.Count; ++i)
		{
			m_helpers[i].Reset();
			m_helpers[i].gameObject.SetActive(false);
			m_helpers[i].gameObject.SetActive(true);
		}
        if (success)
        {
            // The boom effect plays only on success.
            m_boom.SetActive(false);
            m_boom.SetActive(true);
        }
        m_playParticle = true;
		TimerHelper.KillTimer(m_timerID);
		// Any earlier timer is killed first, so only one OnAnimEnd is pending at a time.
		m_timerID = TimerHelper.SetTimer(OnAnimEnd, 1.7f);
		m_faileType = faileType;
		if (success)
		{
			m_success = 1;
		}
		else
		{
			m_success = 2;
		}
	}
	/// <summary>
	/// Runs when the 1.7-second timer fires. It shows the stored result and then tells the handler
	/// the animation has ended.
	/// </summary>
	void OnAnimEnd()
	{
		TimerHelper.KillTimer(m_timerID);
		FreshData();
        m_callBack.OnStrengthAnimEndCall();
	}
	public void FreshData()
	{
		if (m_success == 1 || m_success == 2)
		{
            m_strengthResult.SetActive(true);
            string strAnimName = (m_success == 1) ? "FXU_HeChengChengGongAnim" : "FXU_QiangHuaShiBaiAnim";
            // The clip is rewound to time 0 so a repeated result replays from the start.
            m_animation[strAnimName].time = 0.0f;
            m_animation.Play(strAnimName);			
            string strLabelName = (m_success == 1) ? FuWenSysPredefine.m_successLabelSprStr : FuWenSysPredefine.m_faileLabelSprStr;
            string strHaloName = (m_success == 1) ? FuWenSysPredefine.m_successtHaloSprStr : FuWenSysPredefine.m_failetHaloSprStr;
            m_resultLabel.spriteName = strLabelName;
			m_resultHalo.spriteName = strHaloName;
            m_playParticle = false;
            m_strenghtCrazing.SetActive(false);
            m_strengthLowLev.SetActive(false);
			// A failure with m_faileType 0 shows neither failure panel but still plays the fail
			// sound. For example, m_faileType 3 sets the number sprite to one named "3".
			if (m_success == 2)
			{
				if (m_faileType < 0)
				{
					m_strenghtCrazing.SetActive(true);
				}
				else if (m_faileType > 0)
				{
					m_strengthLowLev.SetActive(true);
                    m_spriteNum.spriteName = m_faileType.ToString();
				}
				PubMethod.PlaySound(AudioType.AT_StrengthUIFail);
			}
			else
			{
				PubMethod.PlaySound(AudioType.AT_StrengthUI);
			}
		}

		// -1 empties the panel: properties are hidden, cost reads 0, both buttons look disabled,
		// and m_itemData is dropped. The ten-times button and StrengthCall then refuse to act.
		if (m_faileType == -1)
		{
            m_propList.SetActive(false);
            m_item.SetActive(false, true, false);
            m_costValue.text = "0";
            // With the "##,###" format, 12345 renders as "12,345", and zero renders as empty text.
            m_haveValue.text = m_have.ToString("##,###");
            m_strengthBtnBg.spriteName = FuWenSysPredefine.m_synthBtnUNClick;
			m_tenTimesBtnBg.spriteName = FuWenSysPredefine.m_synthBtnUNClick;
            m_itemData = null;
        }
		else
		{
            m_propList.SetData(m_fuwenName, m_quality, m_equipState, m_runeProps, m_suitProps);
			m_item.SetData(m_itemData, false, false, m_success == 1);
			m_costValue.text = m_cost.ToString("##,###");
			m_haveValue.text = m_have.ToString("##,###");
			// Coins are cast to int. A button is enabled only when coins are strictly greater than
			// the cost, or when the cost is 0. For example, 500 coins against a cost of 500 leaves
			// it disabled.
			int haveCoin = (int)GameClient.game_client_.player_.coin_;
            m_strengthBtnBg.spriteName = (haveCoin > m_cost || m_cost == 0) ? FuWenSysPredefine.m_synthBtnCanClick : FuWenSysPredefine.m_synthBtnUNClick;
			m_tenTimesBtnBg.spriteName = (haveCoin > m_cost || m_cost == 0) ? FuWenSysPredefine.m_synthBtnCanClick : FuWenSysPredefine.m_synthBtnUNClick;
        }
	}
	/// <summary>
	/// 强化按钮回调
	/// </summary>
	public void StrengthCall()
	{
		if (!m_playParticle)
		{
			// The affordability result that FreshData stored in the sprite name decides which
			// branch runs.
			if (m_strengthBtnBg.spriteName == FuWenSysPredefine.m_synthBtnCanClick)
			{
				if (m_itemData != null)
				{
					// Data is fetched for the next level. The max-level check runs before the null
					// check, so a rune at max level gets the max-level message.
					GameClient.SFuwenStrengthenData strengthenData = GameClient.game_client_.getRuneStrengthenData(m_itemData.m_level + 1);
					int maxLev = GameClient.game_client_.getRuneStrengthenMaxLevel();
					if (m_itemData.m_level >= maxLev)
					{
						//等级不满足
						PublicDialogSys.GetInstance().ShowFlashDialog("已强化到最大等级！");
						return;
					}
					if (null == strengthenData)
					{
						return;
					}
					// The player's level must reach the need_level_ of the next strength level.
					if (GameClient.game_client_.player_.player_level_ >= strengthenData.need_level_)
					{
						m_callBack.OnStrengthFuWen(m_itemData.m_fuWenID, m_guardItem.RuneID, m_successItem.RuneID);
					}
					else
					{
						//等级不满足
						string tip = string.Format("当前强化上限为{0}级，每提升一定主公等级则额外开放一定等级的强化上限\n。请努力升级哦。", m_itemData.m_level.ToString());
						PublicDialogSys.GetInstance().ShowFlashDialog(tip);
						// A multi run is stopped here only once at least one step has been taken,
						// that is, when m_times differs from 10.
						if (m_tenTimesStrength && m_times != 10)
						{
							m_callBack.OnAutoStrengthErrorStop();
						}
						
					}
				}
				else
				{
					PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
				}
			}
			else
			{
				// A disabled button means either no rune is selected (-1) or there are not enough
				// coins.
				if (m_faileType == -1)
				{
					if (m_tenTimesStrength)
					{
						m_callBack.OnAutoStrengthErrorStop();
						return;
					}
					//没有符文
					PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
				}
				else
				{
					// The coin shortage happened partway through a multi run, so the message
					// reports how many strengths were done before it stopped.
					if (m_times != 10)
					{
						string tip = string.Format("金钱不足，进行了{0}次强化", (10 - m_times).ToString());
						PublicDialogSys.GetInstance().ShowFlashDialog(tip);
						m_callBack.OnAutoStrengthErrorStop();
					}
					else
					{
						//余额不足
						PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ECostType.ECT_COIN, null, false);
						m_callBack.OnAutoStrengthErrorStop();
					}
				}
			}
		}
	}

	public void SetTentimesStrength(bool tenTimesStrength)
	{
		// The toggle colliders are disabled as well as gated in the listeners, so the toggles
		// cannot be clicked at all during a multi run.
		m_protectToggle.GetComponent<BoxCollider2D>().enabled = !tenTimesStrength;
		m_luckyToggle.GetComponent<BoxCollider2D>().enabled = !tenTimesStrength;
		m_tenTimesStrength = tenTimesStrength;
	}
	//设置多次强化的次数
	public void SetTimes(int times)
	{
		m_times = times;
	}
	//显示Label
	public void ShowLab(string label)
	{
		// Deactivating before activating re-enables the result panel freshly even when it is
		// already visible.
		m_mulityResult.SetActive(false);
		m_mulityResult.SetActive(true);
		m_costLab.text = label;
	}
	//隐藏多次强化的结果界面
	public void HideMulityResult()
	{
		m_mulityResult.SetActive(false);
	}
	#endregion
}
