/*
 * Runs a formation screen in either a PVE or a PVP layout. Entering builds the matching view,
 * records which formation slots are unlocked, creates a FormationLogic for the current army form
 * and entry type, then draws the screen. Each user action becomes a call on FormationLogic,
 * followed by SelectBtn, which redraws the slot panel and then the filtered, sorted hero list, and
 * usually by RefreshUpDownState. Public entry points forward to virtual Impl methods so a subclass
 * can replace behaviour, and RegisterInfo lets a subclass set the ui type, army form and entry
 * type before they are read. Slot unlock state is kept across entries so an unlock animation plays
 * once for each newly opened slot.
 */
using Att;
using DataTable;
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FormationSysBase : SubSysBase, IFormationBaseInterface
{
	/// <summary>
	/// Maps filter button names to the attack type each one shows. SetHeroPanel looks its name up
	/// here, so any name passed to SelectBtn must be one of these keys or the lookup throws.
	/// Button_ALL maps to None, which SetHeroPanel treats as no filter.
	/// </summary>
	private static readonly Dictionary<string, ECardAttackType> m_funcTypeDic = new Dictionary<string, ECardAttackType>
	{
		{
			"Button_ALL",
			ECardAttackType.ECardAttackType_None
		},
		{
			"Button_MT",
			ECardAttackType.ECardAttackType_Tank
		},
		{
			"Button_HMT",
			ECardAttackType.ECardAttackType_HighTank
		},
		{
			"Button_AD",
			ECardAttackType.ECardAttackType_AD
		},
		{
			"Button_AP",
			ECardAttackType.ECardAttackType_AP
		},
		{
			"Button_SPT",
			ECardAttackType.ECardAttackType_Help
		}
	};
	/// <summary>
	/// m_uiType picks which of the two views is built and updated; m_armyForm and m_enterType feed
	/// FormationLogic and the mode-specific rules below.
	/// </summary>
	protected EFormationUiType m_uiType;
	protected EArmyForm m_armyForm;
	protected FieldEnterType m_enterType;
	/// <summary>
	/// Public lookup from a numeric slot number to a FormationIndex, keyed by 1 to 3 and 11 to 13.
	/// </summary>
	public static readonly Dictionary<int, FormationIndex> m_formationSlotDict = new Dictionary<int, FormationIndex>
	{
		{
			1,
			FormationIndex.MT1
		},
		{
			2,
			FormationIndex.MT2
		},
		{
			3,
			FormationIndex.MT3
		},
		{
			11,
			FormationIndex.Hero1
		},
		{
			12,
			FormationIndex.Hero2
		},
		{
			13,
			FormationIndex.Hero3
		}
	};
	protected FormationSysUI m_formationSysUI;
	protected PVPHeroChooseSysUI m_pvpHeroChooseSysUI;
	protected FormationLogic m_formationLogic;
	protected string m_curBtnName;
	/// <summary>
	/// Card ids in display order. SetHeroPanel builds it once per open and ExitSys drops it, so the
	/// order stays fixed while filters change.
	/// </summary>
	private List<int> heroSortList;
	/// <summary>
	/// Stays true only until the first ExitSys, so only the first entry records the baseline in
	/// m_slotOpenInit.
	/// </summary>
	private bool m_isFirstOpen = true;
	/// <summary>
	/// Per slot id, these three maps hold: open state at first entry, open state at the latest
	/// entry, and whether its unlock animation has already been flagged. SetSlotOpenInfo combines
	/// the three.
	/// </summary>
	private Dictionary<byte, bool> m_slotOpenInit = new Dictionary<byte, bool>();
	private Dictionary<byte, bool> m_slotOpenCur = new Dictionary<byte, bool>();
	private Dictionary<byte, bool> m_slotOpenHasShow = new Dictionary<byte, bool>();
	/// <summary>
	/// Pending auto-equip card ids. The list is filled once from global vars and kept across
	/// entries, because ExitSys does not clear it.
	/// </summary>
	private List<int> m_cardAutoFormation;
	/// <summary>
	/// Plot card ids taken from FormationSysPara in BarbarianbreakoutTeam mode. They are passed to
	/// FormationLogic and used to mark matching heroes as plot.
	/// </summary>
	private List<int> PlotCardIdList;
	public FormationSysBase(ESubSys subSysType) : base(subSysType)
	{
	}
	/// <summary>
	/// Runs EquipCardToCardFormation, switches to the army form computed from teamId, then redraws
	/// with the current filter and refreshes the fill/empty button.
	/// </summary>
	void IFormationBaseInterface.OnBarbarianTeamClick(int teamId)
	{
		this.m_formationLogic.EquipCardToCardFormation(true);
		this.m_formationLogic.SetFormationId((EArmyForm)(107 + teamId));
		this.SelectBtn(this.m_curBtnName, true, -1, null);
		this.RefreshUpDownState();
	}
	protected virtual void RegisterInfo(ChangeSysPara changeSysPara)
	{
	}
	/// <summary>
	/// Asset-load callback. A null asset leaves the screen unbuilt. Otherwise the prefab is
	/// instantiated under the UI camera and wrapped in the PVP view, with fill/empty enabled except
	/// in PK and PVP_Player, and setup continues in CallBackNext.
	/// </summary>
	private void CallBack0(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}
		GameObject uICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		GameObject gameObject = UnityEngine.Object.Instantiate(obj as GameObject) as GameObject;
		PubMethod.DefineChildPosition(gameObject, uICameraGO);
		this.m_pvpHeroChooseSysUI = new PVPHeroChooseSysUI(gameObject, this);
		this.m_pvpHeroChooseSysUI.EnableUpDownBtn(this.m_enterType != FieldEnterType.PK && this.m_enterType != FieldEnterType.PVP_Player);
		this.CallBackNext();
	}
	/// <summary>
	/// Same as CallBack0 but builds the PVE FormationSysUI.
	/// </summary>
	private void CallBack1(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}
		GameObject uICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		GameObject gameObject = UnityEngine.Object.Instantiate(obj as GameObject) as GameObject;
		PubMethod.DefineChildPosition(gameObject, uICameraGO);
		this.m_formationSysUI = new FormationSysUI(gameObject, this);
		this.CallBackNext();
	}
	/// <summary>
	/// Finishes setup once a view exists. It does the same slot bookkeeping and MysteryValley limit
	/// as EnterSys, but FormationLogic gets no plot list and no extra formation ids.
	/// </summary>
	private void CallBackNext()
	{
		FormationSlotOpenMap dataMap = TGLocalDataManager.getInstance().GetDataMap<FormationSlotOpenMap>();
		if (dataMap != null)
		{
			List<FormationSlotOpenData> dataList = dataMap.GetDataList();
			if (dataList != null)
			{
				for (int i = 0; i < dataList.Count; i++)
				{
					// A slot counts as open once its configured field node has been passed.
					bool slotOpen = EldaRaCore.GetIntance().isPassTheFieldNode(dataList[i].fieldSid);
					byte key = (byte)dataList[i].slotId;
					// Only the first entry writes the baseline and resets the shown flags;
					// m_slotOpenCur is rewritten on every entry.
					if (this.m_isFirstOpen)
					{
						if (!this.m_slotOpenInit.ContainsKey(key))
						{
							this.m_slotOpenInit.Add(key, slotOpen);
						}
						else
						{
							this.m_slotOpenInit[key] = slotOpen;
						}
						if (!this.m_slotOpenHasShow.ContainsKey(key))
						{
							this.m_slotOpenHasShow.Add(key, false);
						}
						else
						{
							this.m_slotOpenHasShow[key] = false;
						}
					}
					if (!this.m_slotOpenCur.ContainsKey(key))
					{
						this.m_slotOpenCur.Add(key, slotOpen);
					}
					else
					{
						this.m_slotOpenCur[key] = slotOpen;
					}
				}
			}
		}
		FormationSpecialLimit formationSpecialLimit = null;
		// act_type_ picks the limit: 3 and 2 restrict by Sex with para 2 and 1, 0 restricts to AP
		// attackers, and 1 to AD. Any other value leaves type at its default and para null.
		if (this.m_enterType == FieldEnterType.MysteryValley)
		{
			SActivtyData activtyData = game_client_.getActivtyData(MysteryValleySys.RequestSceneID);
			if (activtyData != null)
			{
				formationSpecialLimit = new FormationSpecialLimit();
				if (activtyData.act_type_ == 3)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.Sex;
					formationSpecialLimit.para = 2;
				}
				else if (activtyData.act_type_ == 2)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.Sex;
					formationSpecialLimit.para = 1;
				}
				else if (activtyData.act_type_ == 0)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.AttackType;
					formationSpecialLimit.para = ECardAttackType.ECardAttackType_AP;
				}
				else if (activtyData.act_type_ == 1)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.AttackType;
					formationSpecialLimit.para = ECardAttackType.ECardAttackType_AD;
				}
				else
				{
					formationSpecialLimit.para = null;
				}
			}
		}
		// Must be created before CardAutoFormation and SelectBtn, which both read it.
		this.m_formationLogic = new FormationLogic(this.m_armyForm, this.m_enterType, formationSpecialLimit, null);
		if (this.m_enterType == FieldEnterType.CampBattle)
		{
			this.CardAutoFormation();
		}
		// Every setup starts on the unfiltered list.
		this.m_curBtnName = "Button_ALL";
		this.SelectBtn(this.m_curBtnName, true, -1, null);
		EldaRaCore.GetIntance().GetDataMgr().ReadSkipHero(this.m_enterType);
		this.RefreshUpDownState();
	}
	/// <summary>
	/// Order matters here. RegisterInfo runs first so an override can set m_uiType, m_armyForm and
	/// m_enterType before they choose the view and build FormationLogic.
	/// </summary>
	public override void EnterSys(double time, ChangeSysPara changeSysPara)
	{
		base.EnterSys(time, changeSysPara);
		this.RegisterInfo(changeSysPara);
		GameObject uICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
		if (this.m_uiType == EFormationUiType.PVP)
		{
			GameObject pvpHeroChooseGo = PubMethod.GetInstanceGObyPath("PVPHeroChooseSys/PVPHeroChooseSys_New", uICameraGO);
			this.m_pvpHeroChooseSysUI = new PVPHeroChooseSysUI(pvpHeroChooseGo, this);
			this.m_pvpHeroChooseSysUI.EnableUpDownBtn(this.m_enterType != FieldEnterType.PK && this.m_enterType != FieldEnterType.PVP_Player);
		}
		else
		{
			GameObject formationGo = PubMethod.GetInstanceGObyPath("FormationSys/FormationSys_New", uICameraGO);
			this.m_formationSysUI = new FormationSysUI(formationGo, this);
		}
		// Same slot-open bookkeeping as CallBackNext; see m_slotOpenInit.
		FormationSlotOpenMap dataMap = TGLocalDataManager.getInstance().GetDataMap<FormationSlotOpenMap>();
		if (dataMap != null)
		{
			List<FormationSlotOpenData> dataList = dataMap.GetDataList();
			if (dataList != null)
			{
				for (int i = 0; i < dataList.Count; i++)
				{
					bool slotOpen = EldaRaCore.GetIntance().isPassTheFieldNode(dataList[i].fieldSid);
					byte key = (byte)dataList[i].slotId;
					if (this.m_isFirstOpen)
					{
						if (!this.m_slotOpenInit.ContainsKey(key))
						{
							this.m_slotOpenInit.Add(key, slotOpen);
						}
						else
						{
							this.m_slotOpenInit[key] = slotOpen;
						}
						if (!this.m_slotOpenHasShow.ContainsKey(key))
						{
							this.m_slotOpenHasShow.Add(key, false);
						}
						else
						{
							this.m_slotOpenHasShow[key] = false;
						}
					}
					if (!this.m_slotOpenCur.ContainsKey(key))
					{
						this.m_slotOpenCur.Add(key, slotOpen);
					}
					else
					{
						this.m_slotOpenCur[key] = slotOpen;
					}
				}
			}
		}
		FormationSpecialLimit formationSpecialLimit = null;
		// Same act_type_ mapping as in CallBackNext.
		if (this.m_enterType == FieldEnterType.MysteryValley)
		{
			SActivtyData activtyData = game_client_.getActivtyData(MysteryValleySys.RequestSceneID);
			if (activtyData != null)
			{
				formationSpecialLimit = new FormationSpecialLimit();
				if (activtyData.act_type_ == 3)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.Sex;
					formationSpecialLimit.para = 2;
				}
				else if (activtyData.act_type_ == 2)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.Sex;
					formationSpecialLimit.para = 1;
				}
				else if (activtyData.act_type_ == 0)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.AttackType;
					formationSpecialLimit.para = ECardAttackType.ECardAttackType_AP;
				}
				else if (activtyData.act_type_ == 1)
				{
					formationSpecialLimit.type = EFormationSpecialLimitType.AttackType;
					formationSpecialLimit.para = ECardAttackType.ECardAttackType_AD;
				}
				else
				{
					formationSpecialLimit.para = null;
				}
			}
		}
		// Plot ids are only taken in BarbarianbreakoutTeam mode. Otherwise PlotCardIdList keeps
		// its value, which is null after construction or ExitSys.
		if (changeSysPara != null && changeSysPara is FormationSysPara)
		{
			FormationSysPara formationSysPara = (FormationSysPara)changeSysPara;
			if (formationSysPara.m_enterType == FieldEnterType.BarbarianbreakoutTeam)
			{
				this.PlotCardIdList = formationSysPara.plotIDs;
			}
		}
		this.m_formationLogic = new FormationLogic(this.m_armyForm, this.m_enterType, formationSpecialLimit, this.PlotCardIdList);
		if (changeSysPara != null && changeSysPara is FormationSysPara)
		{
			FormationSysPara formationSysPara = (FormationSysPara)changeSysPara;
			// Both extra teams must be set; if either is EArmyForm_None, neither is added.
			if (formationSysPara.m_enterType == FieldEnterType.BarbarianbreakoutTeam && formationSysPara.southTeam2 != EArmyForm.EArmyForm_None && formationSysPara.southTeam3 != EArmyForm.EArmyForm_None)
			{
				this.m_formationLogic.AddExtraFormationId(formationSysPara.southTeam2);
				this.m_formationLogic.AddExtraFormationId(formationSysPara.southTeam3);
			}
		}
		// Auto-equip runs after the logic and any extra ids exist, and before the first redraw, so
		// equipped cards show at once.
		if (this.m_enterType == FieldEnterType.CampBattle)
		{
			this.CardAutoFormation();
		}
		this.m_curBtnName = "Button_ALL";
		this.SelectBtn(this.m_curBtnName, true, -1, null);
		EldaRaCore.GetIntance().GetDataMgr().ReadSkipHero(this.m_enterType);
		this.RefreshUpDownState();
	}
	private void CardAutoFormation()
	{
		if (this.m_cardAutoFormation == null)
		{
			this.m_cardAutoFormation = new List<int>();
			// With GV_CardAutoFormationNum = 2, ids are read from GV_CardAutoFormation0 and
			// GV_CardAutoFormation1. An id is skipped if PlayerPrefs already has the key
			// getOnlyStr() + "CardAutoFormation" + id.
			int autoFormationCount = (int)EldaRaCore.GetIntance().getGlobalVar("GV_CardAutoFormationNum");
			for (int i = 0; i < autoFormationCount; i++)
			{
				int item = (int)EldaRaCore.GetIntance().getGlobalVar("GV_CardAutoFormation" + i);
				if (!PlayerPrefs.HasKey(FightFieldMapSys.getOnlyStr() + "CardAutoFormation" + item))
				{
					this.m_cardAutoFormation.Add(item);
				}
			}
		}
		// Walks backward so removing an entry does not shift the ones still to visit. A card is
		// tried only while unmarked and activated. On a successful EquipCard it is marked in
		// PlayerPrefs and dropped, so it is not auto-equipped again. A failed or inactive card
		// stays for the next entry.
		for (int j = this.m_cardAutoFormation.Count - 1; j >= 0; j--)
		{
			if (!PlayerPrefs.HasKey(FightFieldMapSys.getOnlyStr() + "CardAutoFormation" + this.m_cardAutoFormation[j]) && PubMethod.CheckCardActived(this.m_cardAutoFormation[j]))
			{
				bool equipped = this.m_formationLogic.EquipCard(this.m_cardAutoFormation[j], true);
				if (equipped)
				{
					PlayerPrefs.SetInt(FightFieldMapSys.getOnlyStr() + "CardAutoFormation" + this.m_cardAutoFormation[j], 1);
					this.m_cardAutoFormation.Remove(this.m_cardAutoFormation[j]);
				}
			}
		}
	}
	/// <summary>
	/// Tears down whichever view exists and ends the first-open phase. It drops the sort order and
	/// plot list so the next entry rebuilds them, and releases both prefab asset bundles.
	/// </summary>
	public override void ExitSys()
	{
		base.ExitSys();
		if (this.m_formationSysUI != null)
		{
			this.m_formationSysUI.Uninitiate();
			this.m_formationSysUI = null;
		}
		this.m_isFirstOpen = false;
		if (this.heroSortList != null)
		{
			this.heroSortList.Clear();
			this.heroSortList = null;
		}
		if (this.m_pvpHeroChooseSysUI != null)
		{
			this.m_pvpHeroChooseSysUI.Destory();
			this.m_pvpHeroChooseSysUI = null;
		}
		this.DeleABPool();
		if (this.PlotCardIdList != null)
		{
			this.PlotCardIdList.Clear();
			this.PlotCardIdList = null;
		}
	}
	private void DeleABPool()
	{
		EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(FormationSysPredefine.m_formationSys);
		EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("PVPHeroChooseSys/PVPHeroChooseSys_New");
	}
	/// <summary>
	/// Redraws the slot panel first, then the hero list. Passing resetPosition false keeps the
	/// list's scroll position, as the click handlers do.
	/// </summary>
	protected void SelectBtn(string name, bool resetPosition = true, int moveToSpecialId = -1, Action<int> reposFinishCall = null)
	{
		this.SetBattleCard();
		this.SetHeroPanel(name, resetPosition, moveToSpecialId, reposFinishCall);
	}
	protected void SetBattleCard()
	{
		int fightNum;
		// fightNum comes back alongside the slot data and is shown with it.
		List<FormationHeroInfoData> heroInSlotDataList = FormationUiDataHelper.GetHeroInSlotDataList(this.m_formationLogic, out fightNum);
		if (this.m_uiType == EFormationUiType.PVE && this.m_formationSysUI != null)
		{
			// Animation flags must be set before the data reaches the view.
			this.SetSlotOpenInfo(heroInSlotDataList);
			this.m_formationSysUI.SetFormationPanelInfo(heroInSlotDataList, fightNum);
		}
		else if (this.m_uiType == EFormationUiType.PVP && this.m_pvpHeroChooseSysUI != null)
		{
			this.m_pvpHeroChooseSysUI.SetMineHeroInfo(heroInSlotDataList, fightNum);
		}
	}
	/// <summary>
	/// Flags showOpenAnim for a slot that was closed at first entry, is open now, and has not been
	/// flagged before, then marks it shown. Example: slot 3 is closed on first open, its node is
	/// passed, and the screen is re-entered. Init is false, Cur true and HasShow false, so it
	/// animates once; later redraws see HasShow true. Every element must be a
	/// FormationHeroInSlotData or the cast throws.
	/// </summary>
	private void SetSlotOpenInfo(List<FormationHeroInfoData> data)
	{
		if (data != null)
		{
			for (int i = 0; i < data.Count; i++)
			{
				FormationHeroInSlotData formationHeroInSlotData = (FormationHeroInSlotData)data[i];
				byte slotId = formationHeroInSlotData.slot.slotId;
				formationHeroInSlotData.showOpenAnim = (this.m_slotOpenInit.ContainsKey(slotId) && !this.m_slotOpenInit[slotId] && this.m_slotOpenCur.ContainsKey(slotId) && this.m_slotOpenCur[slotId] && this.m_slotOpenHasShow.ContainsKey(slotId) && !this.m_slotOpenHasShow[slotId]);
				if (formationHeroInSlotData.showOpenAnim)
				{
					this.m_slotOpenHasShow[slotId] = true;
				}
			}
		}
	}
	protected void SetHeroPanel(string name, bool resetPosition, int moveToSpecialId = -1, Action<int> reposFinishCall = null)
	{
		// Throws for a name that is not in m_funcTypeDic.
		ECardAttackType type = FormationSysBase.m_funcTypeDic[name];
		Dictionary<int, FormationHero> heroDict = this.m_formationLogic.GetHeroDict();
		if (this.heroSortList == null)
		{
			this.heroSortList = new List<int>();
			foreach (int cardId in heroDict.Keys)
			{
				this.heroSortList.Add(cardId);
			}
			LazyUpChecker.SortCard(this.heroSortList, false);
		}
		List<FormationHeroInfoData> list = new List<FormationHeroInfoData>();
		List<FormationHeroInfoData> deadHeroList = new List<FormationHeroInfoData>();
		// Sorted ids no longer in heroDict are skipped. Cards missing from the card bag or not
		// matching the filter are left out.
		for (int j = 0; j < this.heroSortList.Count; j++)
		{
			if (!heroDict.ContainsKey(this.heroSortList[j]))
			{
				continue;
			}
			GameCard gameCard = game_client_.card_bag_.getGameCard(this.heroSortList[j]);
			if (gameCard != null)
			{
				if (type == ECardAttackType.ECardAttackType_None || gameCard.card_data_.attack_type_ == (byte)type)
				{
					FormationHeroInListData formationHeroInListData = new FormationHeroInListData();
					FormationUiDataHelper.GetFormationHeroInfoData(gameCard, formationHeroInListData);
					formationHeroInListData.selectModel = this.m_formationLogic.GetStartOpr().type;
					formationHeroInListData.leaderCanOut = this.m_formationLogic.GetLeaderCanOutValue(0);
					formationHeroInListData.hero = heroDict[this.heroSortList[j]];
					formationHeroInListData.enough = this.m_formationLogic.SelectedEnough();
					formationHeroInListData.attriStr = ((ECardArrtibuteType)gameCard.card_data_.attribute_id_).ToString();
					bool isDead = false;
					float healthPercent = 0f;
					// In Expedition and CampBattle the health comes from getPlayerCardDeadFlag
					// with 1, and zero or less counts as dead.
					if (this.m_enterType == FieldEnterType.Expedition || this.m_enterType == FieldEnterType.CampBattle)
					{
						healthPercent = game_client_.getPlayerCardDeadFlag(this.heroSortList[j], 1);
						isDead = (healthPercent <= 0f);
					}
					// In other modes healthPercent stays 0 but isDead stays false, so heroes are
					// never moved down the list there.
					if (this.m_enterType == FieldEnterType.BarbarianbreakoutTeam)
					{
						healthPercent = game_client_.getSouthCardHPRate(this.heroSortList[j], 0);
						isDead = (healthPercent <= 0f);
					}
					formationHeroInListData.healthPercent = healthPercent;
					// Dead heroes are held back and appended after all living ones, keeping the
					// sort order within each group.
					if (isDead)
					{
						deadHeroList.Add(formationHeroInListData);
					}
					else
					{
						list.Add(formationHeroInListData);
					}
					// When the pending start operation is a slot, the row is locked if that slot
					// is locked. para is read as the slot id and must be a key of GetSlotDict.
					formationHeroInListData.selectLock = (this.m_formationLogic.GetStartOpr().type == EFormationOprType.Slot && this.m_formationLogic.GetSlotDict()[(byte)this.m_formationLogic.GetStartOpr().para].isLocked);
					if (this.PlotCardIdList != null && this.PlotCardIdList.Count > 0)
					{
						for (int k = 0; k < this.PlotCardIdList.Count; k++)
						{
							if (formationHeroInListData.hero.cardId == this.PlotCardIdList[k])
							{
								formationHeroInListData.hero.isPlot = true;
								break;
							}
						}
					}
				}
			}
		}
		list.AddRange(deadHeroList);
		// index is the row of moveToSpecialId in the final list, dead heroes included. It is -1
		// when not requested or not found. Only the PVE view receives it and reposFinishCall.
		int index = -1;
		if (moveToSpecialId >= 0)
		{
			for (int l = 0; l < list.Count; l++)
			{
				FormationHeroInListData shownHeroData = (FormationHeroInListData)list[l];
				if (shownHeroData.hero.cardId == moveToSpecialId)
				{
					index = l;
					break;
				}
			}
		}
		if (this.m_uiType == EFormationUiType.PVE)
		{
			this.m_formationSysUI.SetHeroPanelInfo(list, resetPosition, index, reposFinishCall);
			this.m_formationSysUI.SetSelectBtns(name);
		}
		else if (this.m_uiType == EFormationUiType.PVP)
		{
			this.m_pvpHeroChooseSysUI.SetHeroPanelInfo(list, resetPosition);
			this.m_pvpHeroChooseSysUI.SetSelectBtns(name);
		}
	}
	/// <summary>
	/// Queues a Lock operation without redrawing.
	/// </summary>
	protected void LockHero()
	{
		FormationOpr opr = new FormationOpr
		{
			type = EFormationOprType.Lock
		};
		this.m_formationLogic.AddOpr(opr);
	}
	/// <summary>
	/// SetUpDownState gets true while SelectedEnough is false.
	/// </summary>
	private void RefreshUpDownState()
	{
		if (this.m_uiType == EFormationUiType.PVE)
		{
			this.m_formationSysUI.SetUpDownState(!this.m_formationLogic.SelectedEnough());
		}
		else if (this.m_uiType == EFormationUiType.PVP)
		{
			this.m_pvpHeroChooseSysUI.SetUpDownState(!this.m_formationLogic.SelectedEnough());
		}
	}
	public virtual void StartBattleImpl()
	{
	}
	public virtual void BackToLastSysImpl()
	{
	}
	/// <summary>
	/// Remembers the filter so later redraws after clicks keep it, and resets the scroll position
	/// because the list content changes.
	/// </summary>
	public virtual void SelectCardTypeImpl(string name)
	{
		this.m_curBtnName = name;
		this.SelectBtn(this.m_curBtnName, true, -1, null);
	}
	/// <summary>
	/// Each click handler queues one operation, redraws without resetting scroll, and refreshes the
	/// fill/empty button.
	/// </summary>
	public virtual void ClickHeroImpl(int cardId)
	{
		FormationOpr opr = new FormationOpr
		{
			type = EFormationOprType.Hero,
			para = cardId
		};
		this.m_formationLogic.AddOpr(opr);
		this.SelectBtn(this.m_curBtnName, false, -1, null);
		this.RefreshUpDownState();
	}
	public virtual void ClickSlotImpl(byte slotId)
	{
		FormationOpr opr = new FormationOpr
		{
			type = EFormationOprType.Slot,
			para = slotId
		};
		this.m_formationLogic.AddOpr(opr);
		this.SelectBtn(this.m_curBtnName, false, -1, null);
		this.RefreshUpDownState();
	}
	public virtual void ClickOutImpl(byte slotId)
	{
		FormationOpr opr = new FormationOpr
		{
			type = EFormationOprType.Out
		};
		this.m_formationLogic.AddOpr(opr);
		this.SelectBtn(this.m_curBtnName, false, -1, null);
		this.RefreshUpDownState();
	}
	/// <summary>
	/// Cancel redraws but leaves the fill/empty button as it is.
	/// </summary>
	public virtual void ClickCancelImpl()
	{
		FormationOpr opr = new FormationOpr
		{
			type = EFormationOprType.Cancel
		};
		this.m_formationLogic.AddOpr(opr);
		this.SelectBtn(this.m_curBtnName, false, -1, null);
	}
	/// <summary>
	/// In PVE, flips the stored skip-hero setting for this entry type and shows the new state.
	/// </summary>
	public virtual void OnSkipOpClickImpl()
	{
		if (this.m_uiType == EFormationUiType.PVE)
		{
			bool skipHeroOp = !EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp();
			EldaRaCore.GetIntance().GetDataMgr().SetSkipHeroOp(skipHeroOp, this.m_enterType);
			this.m_formationSysUI.SetHeroSkipCheckState(skipHeroOp);
		}
		else if (this.m_uiType == EFormationUiType.PVP)
		{
		}
	}
	/// <summary>
	/// up fills all slots via EquipAllSlot; down empties them via unEquipAllSlot(true). Both then
	/// redraw.
	/// </summary>
	public virtual void OnUpDownClickImpl(bool up)
	{
		if (up)
		{
			this.m_formationLogic.EquipAllSlot();
		}
		else
		{
			this.m_formationLogic.unEquipAllSlot(true);
		}
		this.SelectBtn(this.m_curBtnName, false, -1, null);
		this.RefreshUpDownState();
	}
	/// <summary>
	/// Public entry points reached through the interface. Each forwards to its virtual Impl, so
	/// subclasses override behaviour there.
	/// </summary>
	public void StartBattle()
	{
		this.StartBattleImpl();
	}
	public void BackToLastSys()
	{
		this.BackToLastSysImpl();
	}
	public void SelectCardType(string name)
	{
		this.SelectCardTypeImpl(name);
	}
	public void ClickHero(int cardId)
	{
		this.ClickHeroImpl(cardId);
	}
	public void ClickSlot(byte slotId)
	{
		this.ClickSlotImpl(slotId);
	}
	public void ClickOut(byte slotId)
	{
		this.ClickOutImpl(slotId);
	}
	public void ClickCancel()
	{
		this.ClickCancelImpl();
	}
	public void OnSkipOpClick()
	{
		this.OnSkipOpClickImpl();
	}
	public void OnUpDownClick(bool up)
	{
		this.OnUpDownClickImpl(up);
	}
}
