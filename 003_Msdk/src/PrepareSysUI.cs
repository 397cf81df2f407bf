/*
 * Builds and drives a pre-battle screen from an already-loaded object tree. The PrepareSysUI
 * constructor looks up child objects by name and wraps the enemy slots, reward slots and two
 * tooltip boxes in the small helper classes below. It also registers button handlers that forward
 * every user action to an IPrepareSysInterface callback. State comes back in through PrepareInfo
 * (fed by a PrepareSysUIData), ShowPowerDialog, ShowChallegeCountDialog and ShowFieldInfo.
 * Pressing an enemy or reward slot shows a tooltip placed relative to that slot, and releasing it
 * hides the tooltip. Uninitiate tears everything down and destroys the root object, leaving the
 * fields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class PrepareSysUI
{
	/// <summary>
	/// Root of the screen; every constructor lookup searches under it, and Uninitiate destroys it
	/// with its whole hierarchy.
	/// </summary>
	private GameObject m_preWarSysGO;
	/// <summary>
	/// Exactly three star sprites, Sprite_Star0 to Sprite_Star2, in slot order; PrepareInfo
	/// activates the first StarCount of them.
	/// </summary>
	private List<GameObject> m_starGOList;
	/// <summary>
	/// Receives every button action; set once in the constructor and nulled by Uninitiate, after
	/// which the handlers have no target.
	/// </summary>
	private IPrepareSysInterface m_callBack;
	/// <summary>
	/// Five regular enemy slots, ItemBoxInfo1 to ItemBoxInfo5, filled by index from
	/// FormationInfoList.
	/// </summary>
	private List<EnemyInfoBox> m_enemyInfo;
	/// <summary>
	/// The boss slot and the first-card slot both display FirstInfo; SetEnemyInfo shows at most one
	/// of them, chosen by FirstInfo.m_boss.
	/// </summary>
	private EnemyInfoBox m_bossInfo;
	private EnemyInfoBox m_firstInfo;
	/// <summary>
	/// One tooltip shared by every enemy slot, the boss slot included.
	/// </summary>
	private EnemyTipsBox m_cardTips;
	/// <summary>
	/// Seven reward slots, where slot i displays and looks up m_dropDataList[i].
	/// </summary>
	private List<ItemNormalUI> m_rewardInfo;
	private FieldDropInfoBox m_dropBox;
	private UILabel m_cleanTimesLabel;
	private UILabel m_cleanOutItemCount;
	private UILabel m_fieldName;
	private UILabel m_costNum;
	private UILabel m_challengCount;
	private UILabel m_description;
	private GameObject m_cleanInfoPanel;
	private GameObject m_challengeCostPanel;
	private GameObject m_buyCountBtn;
	private GameObject m_powerInstructionsObj;
	private GameObject m_powerRestrainObj;
	/// <summary>
	/// Read back by casting CleanObjPos values to int, so the Add order in the constructor decides
	/// which object each value reaches.
	/// </summary>
	private List<GameObject> m_cleanObjs;
	private GameObject m_challegeCountDialog;
	private UILabel m_goldNumber;
	private UILabel m_countNumber;
	private GameObject m_cleanOutTimesBtn;
	private GameObject m_cleanOutBtn;
	/// <summary>
	/// The list last passed to SetRewardInfo, kept by reference; it stays null until PrepareInfo
	/// first runs.
	/// </summary>
	private List<DropTipsInfoData> m_dropDataList;
	private GameObject m_fieldInfoBox;
	private GameObject m_strengthCost;
	private GameObject m_starFgParent;
	private GameObject m_starBgParent;
	/// <summary>
	/// Double-revenue markers created by the last SetRewardInfo call; they are destroyed at the
	/// start of the next call.
	/// </summary>
	private List<GameObject> m_doubleGOList = new List<GameObject>();
	
	public PrepareSysUI(GameObject sysGO, IPrepareSysInterface callBack)
	{
		m_preWarSysGO = sysGO;
		GameObject closeBtnGO = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_closeBtn);
		TGCommonFunc.AddBtnMsg(closeBtnGO, new UIMsgDelegate(OnBackBtnHandler), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		m_buyCountBtn = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, "Button_BuyCount");
		TGCommonFunc.AddBtnMsg(m_buyCountBtn, new UIMsgDelegate(OnBuyCount), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		m_callBack = callBack;
		GameObject enemyInfoGO = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_enemyInfo);
		GameObject enemyTipsGO = TGCommonFunc.GetGameObjectByName(enemyInfoGO, "CardTips");
		m_cardTips = new EnemyTipsBox(enemyTipsGO);
		m_cardTips.Hide();
		m_enemyInfo = new List<EnemyInfoBox>();
		// Starts at 1 because ItemBoxInfo0 under the same parent is the first-card slot wired
		// separately below. Both press and release are hooked, so a tooltip stays up only while
		// the slot is held.
		for (int i = 1; i < 6; i++)
		{
			GameObject enemyGo = TGCommonFunc.GetGameObjectByName(enemyInfoGO, "ItemBoxInfo" + i);
			EnemyInfoBox box = new EnemyInfoBox(enemyGo);
			TGCommonFunc.AddBtnMsg(enemyGo, (GameObject go)=>{ OnEnemyPressOrReleace(go, true); }, UIButtonMsg.Trigger.OnPress, AudioType.Type_BUTTON);
			TGCommonFunc.AddBtnMsg(enemyGo, (GameObject go)=>{ OnEnemyPressOrReleace(go, false); }, UIButtonMsg.Trigger.OnRelease, AudioType.Type_BUTTON);
			m_enemyInfo.Add(box);
		}
		GameObject bossInfoGo = TGCommonFunc.GetGameObjectByName(enemyInfoGO, "ItemBoxInfo_Boss");
		m_bossInfo = new EnemyInfoBox(bossInfoGo);
		GameObject firstCardGo = TGCommonFunc.GetGameObjectByName(enemyInfoGO, "ItemBoxInfo0");
		m_firstInfo = new EnemyInfoBox(firstCardGo);
		
		// The boss slot needs its own handler because OnEnemyPressOrReleace only matches
		// m_firstInfo and the m_enemyInfo slots.
		TGCommonFunc.AddBtnMsg(bossInfoGo, (GameObject go)=>{ OnEnemyBossPressOrReleace(go, true); },UIButtonMsg.Trigger.OnPress, AudioType.Type_BUTTON);
		TGCommonFunc.AddBtnMsg(bossInfoGo, (GameObject go)=>{ OnEnemyBossPressOrReleace(go, false); },UIButtonMsg.Trigger.OnRelease, AudioType.Type_BUTTON);
		TGCommonFunc.AddBtnMsg(firstCardGo, (GameObject go)=>{ OnEnemyPressOrReleace(go, true); },UIButtonMsg.Trigger.OnPress, AudioType.Type_BUTTON);
		TGCommonFunc.AddBtnMsg(firstCardGo, (GameObject go)=>{ OnEnemyPressOrReleace(go, false); },UIButtonMsg.Trigger.OnRelease, AudioType.Type_BUTTON);
		
		GameObject rewardInfoGO = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_rewardInfo);
		GameObject dropTipsGO = TGCommonFunc.GetGameObjectByName(rewardInfoGO, "DropTips");
		m_dropBox = new FieldDropInfoBox(dropTipsGO);
		m_dropBox.Hide();
		m_rewardInfo = new List<ItemNormalUI>();
		// Reward slots start at ItemBoxInfo0, unlike the enemy slots, giving seven entries indexed
		// 0 to 6.
		for (int i = 0; i < 7; i++)
		{
			GameObject rewardGo = TGCommonFunc.GetGameObjectByName(rewardInfoGO, "ItemBoxInfo" + i);
			ItemNormalUI box = new ItemNormalUI(rewardGo);
			TGCommonFunc.AddBtnMsg(rewardGo,  (GameObject go) => { OnPressOrReleace(go, true); }, UIButtonMsg.Trigger.OnPress, AudioType.Type_BUTTON);
			TGCommonFunc.AddBtnMsg(rewardGo,  (GameObject go) => { OnPressOrReleace(go, false); }, UIButtonMsg.Trigger.OnRelease, AudioType.Type_BUTTON);
			m_rewardInfo.Add(box);
		}
		GameObject fightBtnGo = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_fightBtn);
		TGCommonFunc.AddBtnMsg(fightBtnGo, new UIMsgDelegate(OnStartBattleHandler), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		GameObject cleanOutBtn = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_cleanOutBtn);
		TGCommonFunc.AddBtnMsg(cleanOutBtn, new UIMsgDelegate(CleanOneClick), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		GameObject cleanTimesBtn = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_cleanOutTimesBtn);
		TGCommonFunc.AddBtnMsg(cleanTimesBtn, new UIMsgDelegate(CleanTimesClick), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		m_cleanTimesLabel = TGCommonFunc.GetComponentByName<UILabel>(cleanTimesBtn, PrepareSysPredefine.m_label);
		m_cleanOutItemCount = TGCommonFunc.GetComponentByName<UILabel>(m_preWarSysGO, PrepareSysPredefine.m_freeCleanOutLabel);
		m_fieldName =  TGCommonFunc.GetComponentByName<UILabel>(m_preWarSysGO, PrepareSysPredefine.m_levelName);
		m_strengthCost =  TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_strengthCost);
		m_costNum = TGCommonFunc.GetComponentByName<UILabel>(m_strengthCost, PrepareSysPredefine.m_costNumSprite);
		m_challengeCostPanel = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, PrepareSysPredefine.m_challengeCost);
		m_challengCount = TGCommonFunc.GetComponentByName<UILabel>(m_challengeCostPanel, PrepareSysPredefine.m_challengeCount);
		m_description = TGCommonFunc.GetComponentByName<UILabel>(m_preWarSysGO, PrepareSysPredefine.m_description);
		m_cleanInfoPanel = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, "CleanUpInfo");
		m_cleanOutTimesBtn = TGCommonFunc.GetGameObjectByName(m_cleanInfoPanel, "Button_CleanOutTimes");
		m_cleanOutBtn = TGCommonFunc.GetGameObjectByName(m_cleanInfoPanel, "Button_CleanOut");
		GameObject cleanLabel = TGCommonFunc.GetGameObjectByName(m_cleanInfoPanel, "isCanClean_Label");
		m_cleanObjs = new List<GameObject>();
		m_cleanObjs.Add(m_cleanOutTimesBtn);
		m_cleanObjs.Add(m_cleanOutBtn);
		m_cleanObjs.Add(cleanLabel);
		// Starts active; PrepareInfo later sets it from CanCleanOut on every refresh.
		m_cleanInfoPanel.SetActive(true);
		m_powerRestrainObj = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, "PowerRestraintInfo");
		GameObject powerRestrain = TGCommonFunc.GetGameObjectByName(m_powerRestrainObj, "Button_shilikezhi");
		TGCommonFunc.AddBtnMsg(powerRestrain, new UIMsgDelegate(OnShowPowerDialog), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		m_powerRestrainObj.SetActive(false);
		m_powerInstructionsObj = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, "PowerIntrDialog");
		GameObject closePowerGO = TGCommonFunc.GetGameObjectByName(m_powerInstructionsObj, "closeButton");
		TGCommonFunc.AddBtnMsg(closePowerGO, new UIMsgDelegate(OnClosePowerDialog), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		// Clicking the dialog's background sprite closes it the same way as its close button.
		GameObject bgGO = TGCommonFunc.GetGameObjectByName(m_powerInstructionsObj, "bg_Sprite");
		TGCommonFunc.AddBtnMsg(bgGO, new UIMsgDelegate(OnClosePowerDialog), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		m_powerInstructionsObj.SetActive(false);
		m_challegeCountDialog = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, "ChallegeCountDialog");
		GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_challegeCountDialog, "closeButton");
		TGCommonFunc.AddBtnMsg(closeBtn, new UIMsgDelegate(OnCloseCountDialog), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		GameObject bgSpGO = TGCommonFunc.GetGameObjectByName(m_challegeCountDialog, "bg_Sprite");
		TGCommonFunc.AddBtnMsg(bgSpGO, new UIMsgDelegate(OnCloseCountDialog), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		GameObject okBtn = TGCommonFunc.GetGameObjectByName(m_challegeCountDialog, "OKButton");
		TGCommonFunc.AddBtnMsg(okBtn, new UIMsgDelegate(OnOkCountDialog), UIButtonMsg.Trigger.OnClick, AudioType.Type_BUTTON);
		m_goldNumber = TGCommonFunc.GetComponentByName<UILabel>(m_challegeCountDialog, "gold_number_Label");
		m_countNumber = TGCommonFunc.GetComponentByName<UILabel>(m_challegeCountDialog, "today_count_Label");
		m_challegeCountDialog.SetActive(false);
		m_fieldInfoBox = TGCommonFunc.GetGameObjectByName(m_preWarSysGO, "FieldInfo");
		m_starFgParent = TGCommonFunc.GetGameObjectByName(m_fieldInfoBox, "StarInfo");
		m_starBgParent = TGCommonFunc.GetGameObjectByName(m_fieldInfoBox, "EmptyBoxes");
		m_starGOList = new List<GameObject>();
		// The star list always holds three entries, and PrepareInfo loops over exactly these.
		for(int i = 0; i < 3; ++i)
		{
			GameObject starGO = TGCommonFunc.GetGameObjectByName(m_starFgParent, "Sprite_Star" + i);
			m_starGOList.Add(starGO);
		}
	}
	
	/// <summary>
	/// Hides nothing itself: it reports false to the callback, and the dialog's visibility changes
	/// only through ShowPowerDialog.
	/// </summary>
	void OnClosePowerDialog(GameObject go)
	{
		m_callBack.ClosePowerDialog(false);
	}
	
	public void ShowPowerDialog(bool value)
	{
		m_powerInstructionsObj.SetActive(value);
	}
	
	/// <summary>
	/// Uses the same callback method as closing, passing true.
	/// </summary>
	void OnShowPowerDialog(GameObject go)
	{
		m_callBack.ClosePowerDialog(true);
	}
	
	void OnCloseCountDialog(GameObject go)
	{
		m_callBack.ShowBuyCountDialog(false);
	}
	
	/// <summary>
	/// Confirming the reset only notifies the callback; the dialog stays open until
	/// ShowChallegeCountDialog is called with m_isShow false.
	/// </summary>
	void OnOkCountDialog(GameObject go)
	{
		m_callBack.ResetChallegeSuccess();
	}
	
	/// <summary>
	/// Labels are written only when the dialog is shown; with m_isShow false the old texts remain
	/// but are hidden.
	/// </summary>
	public void ShowChallegeCountDialog(ChallegeCountInfoData data)
	{
		m_challegeCountDialog.SetActive(data.m_isShow);
		if(data.m_isShow)
		{
			m_countNumber.text = "（今日已重置" + data.m_countNumber +"）";
			m_goldNumber.text = data.m_goldNumber + "";
		}
	}
	
	/// <summary>
	/// Rewrites the whole screen from one data object: labels, enemy and reward slots, and star
	/// sprites. Repeated calls therefore replace the previous state. With isDouble set,
	/// SetRewardInfo also puts a marker on each filled reward slot.
	/// </summary>
	public void PrepareInfo(PrepareSysUIData uiData, bool isDouble)
	{
		m_starFgParent.SetActive(uiData.ShowStar);
		m_starBgParent.SetActive(uiData.ShowStar);
		m_cleanInfoPanel.SetActive(uiData.CanCleanOut);
		// With three or more stars both clean-out buttons show and the label hides. For example,
		// StarCount 2 hides both buttons and shows only the label. When CanCleanOut is false the
		// panel is hidden and its children keep their last state.
		if(uiData.CanCleanOut)
		{
			m_cleanObjs[(int)CleanObjPos.CleanOutTimes].SetActive(uiData.StarCount >= 3 ? true : false);
			m_cleanObjs[(int)CleanObjPos.CleanOut].SetActive(uiData.StarCount >= 3 ? true : false);
			m_cleanObjs[(int)CleanObjPos.CanNotClean].SetActive(uiData.StarCount >= 3 ? false : true);
		}
		
		// The power-restraint panel is forced hidden on every refresh; only this line and the
		// constructor ever set it.
		m_powerRestrainObj.SetActive(false);
		m_challengeCostPanel.SetActive(uiData.ShowCostPanel);
		m_challengCount.text = uiData.ChallengeCount;
		m_fieldName.text = uiData.FieldName;
		m_description.text = uiData.FieldDesc;
		// A PlayerPoint of 0 hides the cost display; any other value, negative included, shows it
		// with that number.
		if(uiData.PlayerPoint == 0)
		{
			m_strengthCost.SetActive(false);
		}
		else
		{
			m_strengthCost.SetActive(true);
			m_costNum.text = "" + uiData.PlayerPoint;
		}
		
		SetEnemyInfo(uiData.FormationInfoList, uiData.FirstInfo);
		SetRewardInfo(uiData.DropDataList, isDouble);
		m_cleanOutItemCount.text = uiData.CleanItemCount;
		m_cleanTimesLabel.text = uiData.CleanTimesContent;
		m_buyCountBtn.SetActive(uiData.ShowBuyBtn);
		// Each star is reset, then the first StarCount are lit. StarCount 2 lights stars 0 and 1
		// and leaves star 2 off; values of 3 or more light all three, and 0 or less light none.
		for(int i = 0; i < m_starGOList.Count; i++)
		{
			m_starGOList[i].SetActive(false);
			if(i<uiData.StarCount)
			{
				m_starGOList[i].SetActive(true);
			}
		}
		SetBtnState(uiData.CleanOut, m_cleanOutBtn);
		SetBtnState(uiData.CleanOutTimes, m_cleanOutTimesBtn);
	}
	
	private void SetBtnState(bool cleanUp, GameObject go)
	{		
	}
	/// <summary>
	/// Hides both special slots first so a previous FirstInfo cannot linger. The list must not be
	/// null because its Count is read. For example, a list of 3 fills slots 0 to 2 and hides slots
	/// 3 and 4; null entries also hide their slot, and entries past the fifth are ignored.
	/// </summary>
	private void SetEnemyInfo(List<FormationInfo> fomationIconDic, FormationInfo firstInfo)
	{
		m_bossInfo.Hide();
		m_firstInfo.Hide();
		if(firstInfo!=null)
		{
			if (firstInfo.m_boss)
			{
				m_bossInfo.Show(firstInfo);
			}
			else
			{
				m_firstInfo.Show(firstInfo);
			}
		}
		for(int i = 0; i < m_enemyInfo.Count; i++)
		{
			FormationInfo info = null;
			if(i < fomationIconDic.Count)
			{
				info = fomationIconDic[i];
			}
			if(info == null)
			{
				m_enemyInfo[i].Hide();
			}
			else
			{				
				m_enemyInfo[i].Show(info);
			}
		}
	}

	/// <summary>
	/// Stores the list for the press handler, then fills slots in order. Data past the seventh
	/// entry is skipped because index stops at the slot count. For example, 4 entries fill slots 0
	/// to 3 and hide slots 4 to 6.
	/// </summary>
	void SetRewardInfo(List<DropTipsInfoData> dropDataList, bool isDouble)
	{		
		m_dropDataList = dropDataList;
		// Destroying the previous markers first stops repeated refreshes from stacking them; the
		// null test also skips markers Unity has already destroyed.
		for(int i = 0; i < m_doubleGOList.Count; i++)
		{
			if(m_doubleGOList[i] != null)
			{
				UnityEngine.Object.Destroy(m_doubleGOList[i]);
			}
		}
		m_doubleGOList.Clear();
		int index = 0;
		foreach(DropTipsInfoData data in m_dropDataList)
		{			
			if(index < m_rewardInfo.Count)
			{
				m_rewardInfo[index].Show(data.NormalData, string.Empty);
				if(isDouble)
				{
					// Each press of a reward slot is handled by index, so the double-revenue
					// marker is instantiated under the slot's BoxGO every time PrepareInfo runs
					// with isDouble set, once the last run's markers are destroyed. If the prefab
					// cannot be loaded, the method returns here, so the remaining data entries are
					// not shown and the trailing slots are not hidden.
					GameObject doubleGO = PubMethod.GetInstanceGObyPath("DoubleRevenueSysPrefab/DoubleTips", m_rewardInfo[index].BoxGO);
					if(doubleGO == null)
					{
						return;
					}
					// The offset is in the reward slot's local space, and the scale is reset to
					// one.
					doubleGO.transform.localPosition = new Vector3(78, 36, 0);
					doubleGO.transform.localScale = Vector3.one;
					m_doubleGOList.Add(doubleGO);
				}
				index++;
			}
		}
		for(; index < m_rewardInfo.Count; index++)
		{
			m_rewardInfo[index].Hide();
		}
	}
	
	public void ShowFieldInfo(bool show)
	{
		m_fieldInfoBox.SetActive(show);
	}
	
	/// <summary>
	/// Helper Destory calls run first, while their objects still exist; DestroyImmediate on the
	/// root then removes the whole hierarchy at once. The m_dropDataList.Clear call empties the
	/// caller's DropDataList itself, since only the reference was stored. A second call finds the
	/// lists empty and the references null, so it does nothing more.
	/// </summary>
	public void Uninitiate()
	{
		if(m_starGOList != null)
		{
			m_starGOList.Clear();
		}
		m_callBack = null;
		if(m_enemyInfo != null)
		{
			for(int i = 0; i < m_enemyInfo.Count; i++)
			{
				m_enemyInfo[i].Destory();
			}
			m_enemyInfo.Clear();
		}
		if(m_bossInfo != null)
		{
			m_bossInfo.Destory();
			m_bossInfo = null;
		}
		if(m_firstInfo != null)
		{
			m_firstInfo.Destory();
			m_firstInfo = null;
		}
		if(m_cardTips != null)
		{
			m_cardTips.Destory();
			m_cardTips = null;
		}
		if(m_rewardInfo != null)
		{
			for(int i = 0; i < m_rewardInfo.Count; i++)
			{
				m_rewardInfo[i].Destory();
			}
			m_rewardInfo.Clear();
		}
		if(m_dropBox != null)
		{
			m_dropBox.Destory();
			m_dropBox = null;
		}
		m_cleanTimesLabel = null;
		m_cleanOutItemCount = null;
		m_fieldName = null;
		m_costNum = null;
		m_challengCount = null;
		m_description = null;
		m_cleanInfoPanel = null;
		m_challengeCostPanel = null;
		m_buyCountBtn = null;
		m_powerInstructionsObj = null;
		m_powerRestrainObj = null;
		if(m_cleanObjs != null)
		{
			m_cleanObjs.Clear();
		}
		m_challegeCountDialog = null;
		m_goldNumber = null;
		m_countNumber = null;
		m_cleanOutTimesBtn = null;
		m_cleanOutBtn = null;
		if(m_dropDataList != null)
		{
			m_dropDataList.Clear();
		}
		m_fieldInfoBox = null;
		m_strengthCost = null;
		m_starFgParent = null;
		m_starBgParent = null;
		if( null != m_preWarSysGO)
		{
			UnityEngine.Object.DestroyImmediate(m_preWarSysGO);
			m_preWarSysGO = null;
		}
	}
	
	/// <summary>
	/// Notifies the callback first, then releases the asset bundle at the m_preWarSystem1 path
	/// through the pool manager.
	/// </summary>
	private void OnBackBtnHandler(GameObject go)
	{
		m_callBack.BackToLastSys();
		DeleABPool();
	}
		
	private void DeleABPool()
	{
		EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(PrepareSysPredefine.m_preWarSystem1);
	}
	
	void OnBuyCount(GameObject go)
	{
		m_callBack.ShowBuyCountDialog(true);
	}
	
	/// <summary>
	/// The multi-times button passes false and the single clean-out button passes true.
	/// </summary>
	private void CleanTimesClick(GameObject go)
	{
		m_callBack.CleanOut(false);
	}
	
	private void CleanOneClick(GameObject go)
	{
		m_callBack.CleanOut(true);
	}
	
	private void OnStartBattleHandler(GameObject go)
	{		
		m_callBack.ChangeToFormationSys();
	}

	/// <summary>
	/// Finds the pressed slot by object identity and shows its drop data 150 units right of the
	/// slot's local x. For example, a slot at x -200 puts the tip at -50. A slot whose index is
	/// beyond the data list shows nothing, and any release hides the tip.
	/// </summary>
	private void OnPressOrReleace(GameObject go, bool isPress)
	{
		if(isPress)
		{
			for(int i =0; i< m_rewardInfo.Count; i++)
			{
				if(m_rewardInfo[i].BoxGO == go && i < m_dropDataList.Count)
				{
					m_dropBox.Show(m_dropDataList[i],  m_rewardInfo[i].BoxGO.transform.localPosition.x + 150);
					break;
				}
			}
		}
		else
		{
			m_dropBox.Hide();
		}
	}

	/// <summary>
	/// Checks the first-card slot before the regular slots and places the tip 180 units left of the
	/// pressed slot; a slot at x 300 puts it at 120.
	/// </summary>
	private void OnEnemyPressOrReleace(GameObject go, bool isPress)
	{
		if(isPress)
		{
			if(m_firstInfo.BoxGO == go)
			{
				m_cardTips.Show(m_firstInfo.FormationInfo, m_firstInfo.BoxGO.transform.localPosition.x - 180);
			}
			else
			{
				foreach(EnemyInfoBox box in m_enemyInfo)
				{
					if(box.BoxGO == go)
					{
						m_cardTips.Show(box.FormationInfo, box.BoxGO.transform.localPosition.x - 180);
						break;
					}
				}
			}
		}
		else
		{
			m_cardTips.Hide();
		}
	}

	/// <summary>
	/// The boss tooltip uses the same shared box and the same 180-unit left offset as the other
	/// enemy slots.
	/// </summary>
	private void OnEnemyBossPressOrReleace(GameObject go, bool isPress)
	{
		if(isPress)
		{
			if(m_bossInfo.BoxGO == go)
			{
				m_cardTips.Show(m_bossInfo.FormationInfo,  m_bossInfo.BoxGO.transform.localPosition.x - 180);
			}
		}
		else
		{
			m_cardTips.Hide();
		}
	}
}

public class PrepareSysUIData
{
	public int FieldId;
	public List<FormationInfo> FormationInfoList;
	public FormationInfo FirstInfo;
	public List<DropTipsInfoData> DropDataList;
	public int StarCount;
	public string FieldName;
	public string FieldDesc;
	public int PlayerPoint;
	public int CountMax;
	public bool ShowCostPanel;
	public bool CanCleanOut;
	public bool CleanOut;
	public bool CleanOutTimes;
	public bool ShowStar = true;
	public bool ShowBuyBtn;
	public string CleanTimesContent;
	public string CleanItemCount;
	public string ChallengeCount;
}

/// <summary>
/// Wraps one enemy slot. FormationInfo keeps the last data shown so the press handlers can read it,
/// and Hide does not clear it.
/// </summary>
public class EnemyInfoBox
{
	private NormalCardHeadUI m_cardHead;
	private GameObject m_panelGO;
	public FormationInfo FormationInfo;
	
	public EnemyInfoBox(GameObject panelGO)
	{
		m_panelGO = panelGO;
		m_cardHead = new NormalCardHeadUI(panelGO);
	}
	
	public void Show(FormationInfo formationInfo)
	{
		FormationInfo = formationInfo;
		m_panelGO.SetActive(true);
		m_cardHead.SetData(formationInfo.m_cardData, true);
	}

	/// <summary>
	/// Moves only the x coordinate and keeps the current y and z.
	/// </summary>
	public void SetPositionX(int x)
	{
		m_panelGO.transform.localPosition = new Vector3(x, m_panelGO.transform.localPosition.y, m_panelGO.transform.localPosition.z);
	}
	
	public GameObject BoxGO
	{
		get{return m_panelGO;}
	}
	
	public void Hide()
	{
		m_panelGO.SetActive(false);
	}
	
	public void Destory()
	{
		if(m_cardHead != null)
		{
			m_cardHead.Destory();
		}
		m_cardHead = null;
		m_panelGO = null;
		this.FormationInfo = null;
	}
}

/// <summary>
/// The tooltip background grows to fit the message text; its base height is captured once in the
/// constructor.
/// </summary>
public class EnemyTipsBox
{
	private NormalCardHeadUI m_cardHead;
	private GameObject m_tipsObj;
	private UISprite m_tipsForcesSprite;
	private UILabel m_tipsEnemyInfo;
	private UISprite m_tipsBg;
	private int m_tipsBgH = 0;

	public EnemyTipsBox(GameObject panelGO)
	{
		m_tipsObj = panelGO;
		m_cardHead = new NormalCardHeadUI(TGCommonFunc.GetGameObjectByName(m_tipsObj, "TopInfo"));
		m_tipsForcesSprite = TGCommonFunc.GetComponentByName<UISprite>(m_tipsObj, "Sprite_SaleIcon");
		m_tipsEnemyInfo = TGCommonFunc.GetComponentByName<UILabel>(m_tipsObj, "Label_Content");
		m_tipsBg = TGCommonFunc.GetComponentByName<UISprite>(m_tipsObj, "Sprite_Bg");	
		m_tipsBgH = m_tipsBg.height;

	}

	/// <summary>
	/// Expects formationInfo to be non-null, since its members are read directly.
	/// </summary>
	public void Show(FormationInfo formationInfo, float posX)
	{		
		m_cardHead.SetData(formationInfo.m_cardData, true);		
		m_tipsForcesSprite.spriteName = formationInfo.m_elementSpriteName;
		m_tipsEnemyInfo.text = formationInfo.m_enemyMessage;
		// An empty message keeps the base height; otherwise the label height is added after the
		// new text is set. For example, base 120 plus a 60-high label gives 180.
		m_tipsBg.height = string.IsNullOrEmpty(formationInfo.m_enemyMessage)?m_tipsBgH:m_tipsBgH+m_tipsEnemyInfo.height;
		m_tipsObj.transform.localPosition = new Vector3(posX, m_tipsObj.transform.localPosition.y, m_tipsObj.transform.localPosition.z);
		m_tipsObj.SetActive(true);
	}
	
	public void Hide()
	{
		m_tipsObj.SetActive(false);
	}
	
	public void Destory()
	{
		if(m_cardHead != null)
		{
			m_cardHead.Destory();
			m_cardHead = null;
		}
		m_tipsObj = null;
		m_tipsForcesSprite = null;
		m_tipsEnemyInfo = null;
		m_tipsBg = null;
	}
}

/// <summary>
/// The reward tooltip background is sized from the description label, and its default height is
/// captured at construction.
/// </summary>
public class FieldDropInfoBox
{
	private ItemNormalUI m_normalUI;
	private GameObject m_tipGO;
	private UISprite m_tipsBg;
	private int m_tipsBgDefautH = 0;
	private UILabel m_tipsItemCount;
	private UILabel m_tipsNeedLv;
	private UILabel m_tipsSalePrice;
	private UILabel m_tipsDes;
	private GameObject m_saleBox;
	private DropTipsInfoData m_dropData;

	public FieldDropInfoBox(GameObject tipGO)
	{
		m_tipGO = tipGO;
		m_normalUI = new ItemNormalUI(m_tipGO);
		m_tipsBg = TGCommonFunc.GetComponentByName<UISprite>(m_tipGO, "Sprite_Bg1");
		m_tipsBgDefautH = m_tipsBg.height;
		m_tipsItemCount = TGCommonFunc.GetComponentByName<UILabel>(m_tipGO, "Label_HaveCount");
		m_tipsNeedLv = TGCommonFunc.GetComponentByName<UILabel>(m_tipGO, "Label_Level");
		m_tipsSalePrice = TGCommonFunc.GetComponentByName<UILabel>(m_tipGO, "Label_SalePrice");		
		m_tipsDes = TGCommonFunc.GetComponentByName<UILabel>(m_tipGO, "Label_Content");		
		m_saleBox = TGCommonFunc.GetGameObjectByName(m_tipGO, "SaleBox");
	}
	
	public void Show(DropTipsInfoData dropData, float posX)
	{
		// The tip is hidden while its labels and size are rewritten, then activated only after it
		// has been moved to posX.
		m_tipGO.SetActive(false);
		m_tipsItemCount.text = dropData.HaveCount;
		m_tipsNeedLv.text = dropData.NeedLevel;
		// The sale box appears only when SalePrice is neither null nor empty.
		m_saleBox.SetActive(!string.IsNullOrEmpty(dropData.SalePrice));
		m_tipsSalePrice.text = dropData.SalePrice ;
		m_tipsDes.text = dropData.BottomDes;
		// A description adds its label height plus 10. For example, a default of 200 and a 40-high
		// label gives 250; an empty description keeps 200.
		m_tipsBg.height = string.IsNullOrEmpty(dropData.BottomDes) ? m_tipsBgDefautH : m_tipsBgDefautH + m_tipsDes.height +10;
		m_normalUI.Show(dropData.NormalData, string.Empty);
		m_tipGO.transform.localPosition = new Vector3(posX, m_tipGO.transform.localPosition.y, m_tipGO.transform.localPosition.z);
		m_tipGO.SetActive(true);
	}
	
	public GameObject BoxGO
	{
		get{return m_tipGO;}
	}
	
	public void Hide()
	{
		m_tipGO.SetActive(false);
	}
	
	public void Destory()
	{
		if(m_normalUI != null)
		{
			m_normalUI.Destory();
			m_normalUI = null;
		}
		m_tipGO = null;
		m_tipsBg = null;
		m_tipsItemCount = null;
		m_tipsNeedLv = null;
		m_tipsSalePrice = null;
		m_tipsDes = null;
		m_saleBox = null;
		m_dropData = null;
	}
}

/// <summary>
/// NormalData is created with each instance, so it is never null unless replaced; the strings are
/// shown exactly as given.
/// </summary>
public class DropTipsInfoData
{
	public ItemNormalData NormalData = new ItemNormalData() ;
	public string NeedLevel;
	public string HaveCount;
	public string SalePrice;
	public string BottomDes ;
}

/// <summary>
/// Filled by the callback side for ShowChallegeCountDialog; the two numbers are displayed only
/// while m_isShow is true.
/// </summary>
public class  ChallegeCountInfoData
{
	public int m_goldNumber;
	public int m_countNumber;
	public bool m_isShow;
}
