/*
 * Runs a timed card-matching board. Enter picks a random data row, which sets the countdown and
 * supplies the items that GetRandomNum deals onto the ItemBox_N cards in random order.
 * OnSelectItemClick holds the first card of a pair in the lastClick fields; the second card either
 * hides both and adds 2 to DestoryItemCount, or both are turned back through Revert. OnUpdate
 * counts the timer down each frame and sends the final EquipItem event when the game ends.
 * HandleFromServer then loads the reward panel, which opens two seconds after the load completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Proto;
using UnityEngine;

/// <summary>
/// Card-matching game. Pairs are flipped and removed, and the game ends when time runs out, when 18
/// cards are cleared or when the player quits. OnUpdate reports the outcome once when the game
/// has ended.
/// </summary>
public class EquipMasterSysUI : MiniGamesSysUIBase
{
	private int m_gameType;
	/// <summary>
	/// Result from the server's third value; forced to 0 when the second value is 1, then passed to
	/// the reward panel.
	/// </summary>
	private int m_result = -1;
	private int isCloseBtnClick = 0;

	/// <summary>
	/// Index of the first card of the current pair, or -1 while no card is waiting for its partner.
	/// </summary>
	private int lastClickEquipItemIndex = -1;
	private bool isQuitGame = false;
	private bool isQuitGameByBackButton = false;
	/// <summary>
	/// Set by every ending branch of OnUpdate; once true, OnUpdate does nothing.
	/// </summary>
	private bool isResultReported = false;
	private int refreshID;

	/// <summary>
	/// Seconds left, loaded from the chosen row's subTime and counted down in OnUpdate.
	/// </summary>
	private float timer = 0.0f;
	/// <summary>
	/// Icon sprite name of the first card of the pair; null means the next click starts a new pair.
	/// Pairs match on this name.
	/// </summary>
	private string lastClickEquipItemName = null;
	private float animShowTime = 0.2f;
	private float tweenerDuration = 0.25f;  //翻转动画播放时间
	/// <summary>
	/// Cards removed so far; goes up by 2 per matched pair, and 18 ends the game.
	/// </summary>
	private int DestoryItemCount = 0;

	private GameObject m_sysGO;
	private GameObject Btn_Back;
	private GameObject itemList;
	private UILabel timerLabel;
	private MiniGameRewardUI rewardUI;

	private List<ItemNormalUI> rewardList;
	private List<EquipItemBox> EquipItemList;
	private TweenRotation curItemRotation;
	private TweenRotation lastItemRotation;
	private ParticleSystem curDisapperEffect;
	private ParticleSystem lastDisapperEffect;

	private Action<MiniGameEventType, object> m_uiEventCall;
	/// <summary>
	/// Builds the board from the preloaded EquipMasterGame prefab. Cards are looked up by the names
	/// ItemBox_0, ItemBox_1 and so on, up to the child count, so a card's list index equals its
	/// number only while no number is missing; SetColliderEnable uses child order instead.
	/// </summary>
	public EquipMasterSysUI(Action<MiniGameEventType, object> uiEventCall)
	{
		m_uiEventCall = uiEventCall;
		GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
		m_sysGO = PubMethod.GetInstanceGobyPrefab(MiniGamesSys.GetInstance().assetBundleDic["MiniGamesSys/EquipMasterGame"] as GameObject, uiCameraGo);

		Btn_Back = TGCommonFunc.GetGameObjectByName(m_sysGO, "Button_Back");
		itemList = TGCommonFunc.GetGameObjectByName(m_sysGO, "ItemList");
		timerLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "LeftTimeLabel").GetComponent<UILabel>();

		EquipItemList = new List<EquipItemBox>();
		for (int i = 0; i < itemList.transform.childCount; i++)
		{
			GameObject equipItem = TGCommonFunc.GetGameObjectByName(itemList, "ItemBox_" + i.ToString());
			if (equipItem)
			{
				// Each card's flip takes tweenerDuration; the mask hide and the collider unlock in
				// OnSelectItemClick are timed from it.
				equipItem.GetComponent<TweenRotation>().duration = tweenerDuration;
				EquipItemBox equipItemBox = new EquipItemBox(equipItem);
				EquipItemList.Add(equipItemBox);
			}
		}

		for (int i = 0; i < itemList.transform.childCount; i++)
		{
			GameObject itemBoxGo = TGCommonFunc.GetGameObjectByName(itemList, "ItemBox_" + i.ToString());
			TGCommonFunc.AddBtnMsg(itemBoxGo, OnNormalClick, UIButtonMsg.Trigger.OnClick, AudioType.Max);
		}

        // Confirming with the dialog's right button only sets the quit flags; OnUpdate sends the 0
        // result on its next frame.
        TGCommonFunc.AddBtnMsg(Btn_Back, onBtnClick =>
        {
			PublicDialogSys.GetInstance().ShowTextDialog("是否确定退出游戏?", (DialogEventType type, object o) =>
			{
				if (type == DialogEventType.RightBtn)
				{
					isQuitGame = true;
					isQuitGameByBackButton = true;
				}
			}, TextDialogType.TwoBtn, 10000, false, false, false, false, "确定");

		}, UIButtonMsg.Trigger.OnClick, AudioType.Max);
	}

	/// <summary>
	/// Same setup, from a prefab passed in. A null prefab returns at once and leaves every field
	/// unset. Cards here keep the prefab's own tween duration, and each ItemBox_N lookup is wrapped
	/// without a null check.
	/// </summary>
	public EquipMasterSysUI(UnityEngine.Object obj, Action<MiniGameEventType, object> uiEventCall)
	{
		if (obj == null)
		{
			return;
		}

		m_uiEventCall = uiEventCall;
		GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
		m_sysGO = PubMethod.GetInstanceGobyPrefab(obj as GameObject, uiCameraGo);

		Btn_Back = TGCommonFunc.GetGameObjectByName(m_sysGO, "Button_Back");
		itemList = TGCommonFunc.GetGameObjectByName(m_sysGO, "ItemList");
		timerLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "LeftTimeLabel").GetComponent<UILabel>();

		EquipItemList = new List<EquipItemBox>();
		for (int i = 0; i < itemList.transform.childCount; i++)
		{
			GameObject equipItem = TGCommonFunc.GetGameObjectByName(itemList, "ItemBox_" + i.ToString());
			EquipItemBox equipItemBox = new EquipItemBox(equipItem);
			EquipItemList.Add(equipItemBox);
		}

		for (int i = 0; i < itemList.transform.childCount; i++)
		{
			GameObject itemBoxGo = TGCommonFunc.GetGameObjectByName(itemList, "ItemBox_" + i.ToString());
			TGCommonFunc.AddBtnMsg(itemBoxGo, OnNormalClick, UIButtonMsg.Trigger.OnClick, AudioType.Max);
		}

		TGCommonFunc.AddBtnMsg(Btn_Back, onBtnClick =>
		{
			PublicDialogSys.GetInstance().ShowTextDialog("是否确定退出游戏?", (DialogEventType type, object o) =>
			{
				if (type == DialogEventType.RightBtn)
				{
					isQuitGame = true;
					isQuitGameByBackButton = true;
				}
			}, TextDialogType.TwoBtn, 10000, false, false, false, false, "确定");

		}, UIButtonMsg.Trigger.OnClick, AudioType.Max);
	}

	/// <summary>
	/// gameType and gameData are not read; the board and timer come from a random local data row.
	/// </summary>
	public override void Enter(int gameType, MiniGameData gameData)
	{
		RefreshUI(GetItemNormalData());
	}

	/// <summary>
	/// Drops references, destroys the board root at once, then releases the reward items, the card
	/// wrappers and the reward panel. EquipItemBox.Destroy only clears references; the card objects
	/// go with the root.
	/// </summary>
	public override void OnDestroy()
	{
        Btn_Back = null;
        itemList = null;
        timerLabel = null;

        curItemRotation = null;
        lastItemRotation = null;
        curDisapperEffect = null;
        lastDisapperEffect = null;

		UnityEngine.Object.DestroyImmediate(m_sysGO);
		m_sysGO = null;

		if (rewardList != null)
		{
			for (int i = 0; i < rewardList.Count; i++)
			{
				rewardList[i].Destory();
			}
			rewardList.Clear();
			rewardList = null;
		}

		if (EquipItemList != null)
		{
			for (int i = 0; i < EquipItemList.Count; i++)
			{
				EquipItemList[i].Destroy();
			}
			EquipItemList.Clear();
			EquipItemList = null;
		}

		if (rewardUI != null)
		{
			rewardUI.OnDestroy();
		}
	}

	public override void OnUpdate()
	{
        // Stops after destruction or once the result has been sent.
        if (m_sysGO == null || isResultReported)
        {
            return;
        }
		// Each end sets isResultReported, so the chosen EquipItem event is sent once.
		if (isQuitGame && isQuitGameByBackButton)
		{
			m_uiEventCall(MiniGameEventType.EquipItem, 0);
			isResultReported = true;
			UIFightFieldChapterPanelScript.isStartRandomEvent = false;
		}
		else
		{
			// An odd removed count ends the game with 18 reported in place of the count.
			if (DestoryItemCount % 2 != 0)
			{
				m_uiEventCall(MiniGameEventType.EquipItem, 18);
				isQuitGame = true;
				isResultReported = true;
				UIFightFieldChapterPanelScript.isStartRandomEvent = false;
			}
			else
			{
				// Running out of time or clearing all 18 cards reports the cleared count, for
				// example 10 when five pairs were found before the timer passed zero.
				if (timer < 0 || DestoryItemCount == 18)
				{
					m_uiEventCall(MiniGameEventType.EquipItem, DestoryItemCount);
					isQuitGame = true;
					isResultReported = true;
					UIFightFieldChapterPanelScript.isStartRandomEvent = false;
				}
				else if (timer > 0)
				{
					// Example: a timer of 75.4 gives 75 whole seconds, 75 % 60 = 15 and 75 / 60 =
					// 1, shown as 01:15; 65 seconds shows 01:05. The leading 0 is fixed, so 10
					// minutes or more shows three digits.
					timer -= Time.deltaTime;
					int seconds = (int)timer % 60;
					string residueTime = "0" + ((int)timer / 60).ToString() + ":" + (seconds > 9 ? seconds.ToString() : "0" + seconds.ToString());
					timerLabel.text = residueTime;
				}
			}
		}
	}

	/// <summary>
	/// serverData holds the game type, a close flag and the result as boxed ints, in that order;
	/// any other order or type throws on the cast.
	/// </summary>
	public override void HandleFromServer(List<object> serverData)
	{
		m_gameType = (int)serverData[0];
		isCloseBtnClick = (int)serverData[1];
		m_result = (int)serverData[2];

		if (m_result >= 0)
		{
            // A close flag of 1 turns any result into 0.
            if (isCloseBtnClick == 1)
            {
                m_result = 0;
            }
			// The values are stored either way, but the reward panel loads only after OnUpdate has
			// ended the game.
			if (!isQuitGame)
			{
			    return;
			}
			EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/MiniGameRewardUI", AssetType.AT_Ui, new AssetBundleManager.BundleLoadedCallback(InitRewardCallBack), null);
		}
	}

	/// <summary>
	/// Ignores a failed load; otherwise builds and shows the reward panel two seconds later with
	/// the stored game type and result.
	/// </summary>
	void InitRewardCallBack(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}
		TimerHelper.SetTimer(delegate
								{
									rewardUI = new MiniGameRewardUI(obj, m_uiEventCall);
									rewardUI.Show(m_gameType, m_result, (int)PlatType.Renren);
								}
							, 2f);
	}

	/// <summary>
	/// The board is dealt only when the data count equals the card count; on a mismatch the error
	/// is logged and the cards keep their earlier state.
	/// </summary>
	public void RefreshUI(List<ItemNormalData> dataList)
	{
		if (dataList.Count != EquipItemList.Count)
		{
			EldaRaCore.LogError("服务器传入的item数目与需求不一致!");
			return;
		}
		GetRandomNum(dataList);
	}

	/// <summary>
	/// Each card takes a random entry from what is left, and that entry is then removed. With 4
	/// entries the picks come from 4, 3, 2 and 1 items, so the caller's list ends up empty.
	/// </summary>
	private void GetRandomNum(List<ItemNormalData> dataList)
	{
		for (int i = 0; i < EquipItemList.Count; i++)
		{
			int randomIndex = UnityEngine.Random.Range(0, dataList.Count);
			EquipItemList[i].SetData(dataList[randomIndex]);
			dataList.Remove(dataList[randomIndex]);
		}
	}

	/// <summary>
	/// Finds the clicked card by GameObject name and, after handling the flip, sends an EquipItem
	/// event with null.
	/// </summary>
	public void OnNormalClick(GameObject boxGO)
	{
		for (int i = 0; i < EquipItemList.Count; i++)
		{
			if (EquipItemList[i].BoxGO.name == boxGO.name)
			{
				OnSelectItemClick(EquipItemList[i].ItemSpriteName, i);
				m_uiEventCall(MiniGameEventType.EquipItem, null);
			}
		}
	}

	/// <summary>
	/// A second click on the waiting card is ignored. Otherwise the card turns from 0 to 180
	/// degrees and its mask hides halfway through, when the card is edge-on.
	/// </summary>
	public void OnSelectItemClick(string curClickItemSprite, int curClickItemindex)
	{
		curItemRotation = EquipItemList[curClickItemindex].BoxGO.GetComponent<TweenRotation>();
		if (curClickItemindex == lastClickEquipItemIndex)
		{
			return;
		}

		curItemRotation.ResetToBeginning();
		curItemRotation.from = Vector3.zero;
		curItemRotation.to = new Vector3(0, 180, 0);
		curItemRotation.Play(true);
		TimerHelper.SetTimer(delegate
																{
																	EquipItemList[curClickItemindex].ShowMaskSprite(false);
																}
															, curItemRotation.duration / 2);

		// First card of a pair: remember its sprite, index and tween, then wait for the second
		// card.
		if (lastClickEquipItemName == null)
		{
			lastClickEquipItemName = curClickItemSprite;
			lastClickEquipItemIndex = curClickItemindex;
			lastItemRotation = EquipItemList[lastClickEquipItemIndex].BoxGO.GetComponent<TweenRotation>();
		}
		else
		{
			// Second card: every other card's collider is off for one flip duration, so no third
			// card can be picked while this pair resolves.
			SetColliderEnable(curClickItemindex, lastClickEquipItemIndex, false);
			TimerHelper.SetTimer(delegate
			{
				SetColliderEnable(curClickItemindex, lastClickEquipItemIndex, true);
			}, curItemRotation.duration);
			// Matching sprite names: both cards turn off after the flip and their Change particle
			// effects play.
			if (curClickItemSprite == lastClickEquipItemName)
			{
				EquipItemList[curClickItemindex].HideUI();
				EquipItemList[lastClickEquipItemIndex].HideUI();

				curDisapperEffect = TGCommonFunc.GetGameObjectByName(EquipItemList[curClickItemindex].BoxGO, "Change").GetComponent<ParticleSystem>();
				lastDisapperEffect = TGCommonFunc.GetGameObjectByName(EquipItemList[lastClickEquipItemIndex].BoxGO, "Change").GetComponent<ParticleSystem>();
				TGCommonFunc.GetGameObjectByName(EquipItemList[curClickItemindex].BoxGO, "Change").gameObject.SetActive(true);
				TGCommonFunc.GetGameObjectByName(EquipItemList[lastClickEquipItemIndex].BoxGO, "Change").gameObject.SetActive(true);
				lastDisapperEffect.enableEmission = true;
				curDisapperEffect.Play();
				lastDisapperEffect.Play();
				DestoryItemCount += 2;
			}
			else
			{
				// No match: Revert runs as a coroutine started through EldaRaCore and turns both
				// cards back after the flip.
				EldaRaCore.GetIntance().StartCoroutine(Revert(curClickItemindex, lastClickEquipItemIndex));
			}
			// Both the name and the index are cleared, so any card can start the next pair.
			lastClickEquipItemName = null;
			lastClickEquipItemIndex = -1;
		}
	}

	/// <summary>
	/// Walks itemList children in child order and sets every collider except the two given indexes.
	/// </summary>
	private void SetColliderEnable(int _curClickItemIndex, int _lastClickItemIndex, bool isEnable)
	{
		for (int i = 0; i < itemList.transform.childCount; i++)
		{
			if (i != _curClickItemIndex && i != _lastClickItemIndex)
			{
				itemList.transform.GetChild(i).collider2D.enabled = isEnable;
			}
		}
	}

	/// <summary>
	/// Waits one flip duration, turns both cards from 180 back to 0 degrees, and shows both masks
	/// again halfway through. It reads the tween fields as they stand when it resumes.
	/// </summary>
	IEnumerator Revert(int curIndex, int lastIndex)
	{
		yield return new WaitForSeconds(curItemRotation.duration);
		curItemRotation.ResetToBeginning();
		curItemRotation.from = new Vector3(0, 180, 0);
		curItemRotation.to = Vector3.zero;
		curItemRotation.Play(true);

		lastItemRotation.ResetToBeginning();
		lastItemRotation.from = new Vector3(0, 180, 0);
		lastItemRotation.to = Vector3.zero;
		lastItemRotation.Play(true);
		TimerHelper.SetTimer(delegate
															{
																EquipItemList[curIndex].ShowMaskSprite(true);
																EquipItemList[lastIndex].ShowMaskSprite(true);
															}
														, curItemRotation.duration / 2);
	}

	/// <summary>
	/// Builds the card data from one random EquipMasterGame row and sets timer from its subTime;
	/// when no row is found, the list is empty and timer keeps its value.
	/// </summary>
	public List<ItemNormalData> GetItemNormalData()
	{
		List<ItemNormalData> list = new List<ItemNormalData>();

        int firstId = TGLocalDataManager.getInstance().GetDataMap<EquipMasterGameDataMap>().FirstId;
        int lastId = TGLocalDataManager.getInstance().GetDataMap<EquipMasterGameDataMap>().LastId;
		// Random.Range with int bounds excludes the maximum, so lastId + 1 makes LastId reachable:
		// FirstId 1 and LastId 5 give 1 to 5.
		refreshID = UnityEngine.Random.Range(firstId, lastId + 1);
		EquipMasterGameData gameData = TGLocalDataManager.getInstance().GetDataMap<EquipMasterGameDataMap>().getDataById(refreshID);
		if (gameData != null)
		{
			for (int i = 0; i < gameData.itemList.Count; i++)
			{
				list.Add(PubMethod.GetItemNormalData(gameData.itemList[i], false, string.Empty));
			}
			timer = gameData.subTime;
		}
		return list;
	}

    /// <summary>
    /// After a reconnect with no time left, sends a scene-event command and clears the random event
    /// flag; with time left it does nothing.
    /// </summary>
    public override void ReconnectOK()
    {
        if (timer <= 0)
        {
            EldaRaCore.HandleGMCmd("sceneEventGame " + 5 + " 1 " + 0);
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;
        }        
    }
}

/// <summary>
/// Wraps one card object: its mask, its item display and the icon sprite whose name decides
/// matches.
/// </summary>
public class EquipItemBox
{
	private ItemNormalUI m_itemNormalBox;
	private GameObject m_boxGO;
	private GameObject m_maskSprite;
	private UISprite m_itemSprite;
	private int m_itemId = -1;

	public EquipItemBox(GameObject boxGO)
	{
		m_boxGO = boxGO;
		m_maskSprite = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_Mask");

		GameObject territory1 = TGCommonFunc.GetGameObjectByName(m_boxGO, "ItemBox");
		m_itemNormalBox = new ItemNormalUI(territory1);

		GameObject m_panel_corner = TGCommonFunc.GetGameObjectByName(m_boxGO, "Panel_Corner");
		m_itemSprite = TGCommonFunc.GetComponentByName<UISprite>(territory1, "Sprite_ItemIcon");

		// The corner panel is hidden on every card.
		m_panel_corner.SetActive(false);
	}

	/// <summary>
	/// Stores the item id, fills the display and activates the card, which undoes HideUI.
	/// </summary>
	public void SetData(ItemNormalData boxData)
	{
        m_itemId = boxData.ItemId;
        m_itemNormalBox.Show(boxData, string.Empty);
		m_boxGO.SetActive(true);
	}

	public void ShowMaskSprite(bool isShow)
	{
		m_maskSprite.SetActive(isShow);
	}

	public string ItemSpriteName
	{
		get
		{
			return m_itemSprite.spriteName;
		}
	}

	public GameObject BoxGO
	{
		get
		{
			return m_boxGO;
		}
	}

	/// <summary>
	/// Deactivates the card once its flip tween's duration has passed, so the flip finishes before
	/// the card disappears; a card without a tween stays visible.
	/// </summary>
	public void HideUI()
	{
		if (m_boxGO != null)
		{
			TweenRotation _tween = m_boxGO.GetComponent<TweenRotation>();
			if (_tween != null)
			{
				TimerHelper.SetTimer(delegate
			{
				m_boxGO.SetActive(false);
			}, _tween.duration);
			}
		}
	}

	public void Destroy()
	{
		m_boxGO = null;
		if (m_itemNormalBox != null)
		{
			m_itemNormalBox = null;
		}
	}
}
