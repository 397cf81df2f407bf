/*
 * Wraps a farm scene's UI hierarchy. The constructor looks up child objects by name under the
 * given root and builds the FarmPanel. It wires buttons either to the IFarmSysCallback or to local
 * friend-list toggling. Dialogs are instantiated from prefabs only on first use. Callers push
 * state in through setter and Refresh methods that mostly forward to FarmPanel or a dialog, and
 * button presses flow back out through the callback. OnUpdate must run each frame to keep the
 * fishing and wishing hints over their scene points, and friend entries are pooled in
 * m_friendItems and reused across refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FarmSysUI
{
	private GameObject m_parent;

	private IFarmSysCallback m_callback;

	private FarmPanel m_farmPanel;

	private FarmSelectSeedDialog m_selectSeedDialog;

	private FarmSeedInfoDialog m_seedInfoDialog;

	private FarmBuySeedDialog m_buySeedDialog;

	private FarmRecordDialog m_recordDialog;

	private FarmTipsDialog m_tipsDialog;

	private FarmBuffInfoDialog m_buffDialog;

	private FarmSpeedupDialog m_speedupDialog;

	private FarmPlantDialog m_plantDialog;

	private UILabel m_playerNameLabel;

	private TweenPosition m_tween;

	private UIScrollView m_friendScrollView;

	private UIGrid m_friendGrid;

	private List<FarmFriendItem> m_friendItems;

	private GameObject m_backBtn;

	private GameObject m_goHomeBtn;

	/// <summary>
	/// True while the friend list is slid out; flipped by Btn_ShowFriend and forced false by the
	/// dark overlay, so the next toggle plays the matching tween direction.
	/// </summary>
	private bool m_showFriendList;

	private GameObject m_tipsBtn;

	private GameObject playerNameGo;

	private GameObject FishingPoint;

	private GameObject FishingHintGo;

	private GameObject WishingPoint;

	private GameObject WishingHintGo;

	private UISprite m_wishingHintSprite;

	/// <summary>
	/// Maps the integer value of a FarmSceneType to the hint object that EnterTypeCloseHint shows
	/// or hides; the constructor fills it with keys 3 and 2 only.
	/// </summary>
	private Dictionary<int, GameObject> TypeToHintDic;

	public FarmSysUI(GameObject gameObject, IFarmSysCallback callback)
	{
		m_parent = gameObject;
		m_callback = callback;
		playerNameGo = TGCommonFunc.GetGameObjectByName(m_parent, "PlayerName");
		m_playerNameLabel = TGCommonFunc.GetComponentByName<UILabel>(m_parent, "Label_PlayerName");
		GameObject friendPanel = TGCommonFunc.GetGameObjectByName(m_parent, "FriendPanel");
		m_tween = TGCommonFunc.GetComponentByName<TweenPosition>(friendPanel, "Animation");
		// Captured by both click handlers below: it is shown while the friend list is out and
		// hidden when the list closes, and clicking it closes the list.
		GameObject sprite_Black = TGCommonFunc.GetGameObjectByName(friendPanel, "Sprite_Black");
		m_showFriendList = false;
		// The tween stays disabled until the first toggle so it does not run at load; each handler
		// re-enables it before playing.
		m_tween.enabled = false;
		m_friendScrollView = TGCommonFunc.GetComponentByName<UIScrollView>(friendPanel, "FriendList");
		m_friendGrid = TGCommonFunc.GetComponentByName<UIGrid>(friendPanel, "FriendList");
		m_friendItems = new List<FarmFriendItem>();
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(friendPanel, "Btn_Fertilize"), delegate
		{
			m_callback.OnFertilizeAllFriend();
		});
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(friendPanel, "Btn_Wish"), delegate
		{
			m_callback.OnWishAllFriend();
		});
		// FarmPanel is built from a prefab instance under the root and receives the same callback,
		// so its buttons report to the same handler as the buttons wired here.
		GameObject farmPanelGo = PubMethod.GetInstanceGObyPath("FarmSys/FarmPanel", m_parent);
		m_farmPanel = new FarmPanel(farmPanelGo, callback);
		m_backBtn = TGCommonFunc.GetGameObjectByName(m_parent, "Button_Back");
		m_goHomeBtn = TGCommonFunc.GetGameObjectByName(m_parent, "Button_GoHome");
		TGCommonFunc.AddBtnMsg(m_backBtn, delegate
		{
			callback.OnBack();
		});
		TGCommonFunc.AddBtnMsg(m_goHomeBtn, delegate
		{
			callback.OnGoHome();
		});
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_parent, "Btn_Chat"), delegate
		{
			m_callback.ShowChat();
		});
		m_tipsBtn = TGCommonFunc.GetGameObjectByName(m_parent, "Btn_Tips");
		TGCommonFunc.AddBtnMsg(m_tipsBtn, delegate
		{
			m_callback.ShowTips();
		});
		// If the list is out, plays the tween backwards to hide it, otherwise forwards to show it;
		// then flips the flag and matches the overlay to the new state.
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_parent, "Btn_ShowFriend"), delegate
		{
			m_tween.enabled = true;
			if (m_showFriendList)
			{
				m_tween.PlayReverse();
			}
			else
			{
				m_tween.PlayForward();
			}
			m_showFriendList = !m_showFriendList;
			sprite_Black.SetActive(m_showFriendList);
		});
		TGCommonFunc.AddBtnMsg(sprite_Black, delegate
		{
			m_tween.enabled = true;
			m_tween.PlayReverse();
			m_showFriendList = false;
			sprite_Black.SetActive(m_showFriendList);
		});
		// Looked up scene-wide with GameObject.Find rather than under m_parent; if no such object
		// exists the value stays null and UpdateHintPos skips the fishing hint.
		FishingPoint = GameObject.Find("FishingPoint");
		FishingHintGo = TGCommonFunc.GetGameObjectByName(m_parent, "FishingHint");
		TypeToHintDic = new Dictionary<int, GameObject>();
		TypeToHintDic.Add(3, FishingHintGo);
		WishingPoint = GameObject.Find("TreePoint");
		WishingHintGo = TGCommonFunc.GetGameObjectByName(m_parent, "WishingHint");
		m_wishingHintSprite = TGCommonFunc.GetComponentByName<UISprite>(WishingHintGo, "Sprite");
		TypeToHintDic.Add(2, WishingHintGo);
	}

	public void OnUpdate()
	{
		// OnDestroy nulls m_parent, so this check ends hint tracking once the UI is torn down.
		if (m_parent != null)
		{
			UpdateHintPos(FishingPoint, FishingHintGo);
			UpdateHintPos(WishingPoint, WishingHintGo);
		}
	}

	private void UpdateHintPos(GameObject obj, GameObject hint)
	{
		// Moves only active hints and needs both the main camera and NGUI's current UI camera;
		// otherwise the hint keeps its last position.
		if (hint != null && obj != null && Camera.main != null && UICamera.currentCamera != null && hint.activeSelf)
		{
			Vector3 position = obj.transform.position;
			// Projects the scene point to screen pixels with the game camera, then back into the
			// UI camera's world space so the hint overlays the 3D object; z is flattened onto the
			// UI plane and y is lifted 0.1 world units so the hint sits just above the point.
			position = Camera.main.WorldToScreenPoint(position);
			position = UICamera.currentCamera.ScreenToWorldPoint(position);
			position.z = 0f;
			position.y += 0.1f;
			hint.transform.position = position;
		}
	}

	public void EnterTypeCloseHint(FarmSceneType type, bool isShow)
	{
		// Scene types without an entry in TypeToHintDic are ignored.
		if (TypeToHintDic.ContainsKey((int)type))
		{
			TypeToHintDic[(int)type].gameObject.SetActive(isShow);
		}
	}

	public void playerNameShow(bool show)
	{
		playerNameGo.SetActive(show);
	}

	public void ShowTipsBtn(bool show)
	{
		m_tipsBtn.SetActive(show);
	}

	public void SetPlayerName(string name)
	{
		m_playerNameLabel.text = name;
	}

	/// <summary>
	/// Grows the pooled item list when there is more data than items, or hides the surplus items
	/// otherwise, then shows and fills the first datas.Count items in order. For example, with 3
	/// items and 5 entries, items 3 and 4 are instantiated; a later call with 2 entries hides items
	/// 2 to 4 but keeps them for reuse. reset also scrolls the list back to its start.
	/// </summary>
	public void RefreshFriendList(List<FarmPlayerData> datas, bool reset = false)
	{
		if (datas.Count > m_friendItems.Count)
		{
			for (int i = m_friendItems.Count; i < datas.Count; i++)
			{
				GameObject fobj = PubMethod.GetInstanceGObyPath("FarmSys/FriendItem", m_friendGrid.gameObject);
				m_friendItems.Add(new FarmFriendItem(fobj, i, m_callback));
				// Copies the loop counter so each click closure reports its own item's index; a
				// for-loop variable captured directly is one variable shared by all closures.
				int index = i;
				TGCommonFunc.AddBtnMsg(fobj, delegate
				{
					m_callback.OnClickFriend(index);
				});
			}
		}
		else
		{
			for (int j = datas.Count; j < m_friendItems.Count; j++)
			{
				m_friendItems[j].Show(false);
			}
		}
		for (int k = 0; k < datas.Count; k++)
		{
			m_friendItems[k].Show(true);
			m_friendItems[k].Refresh(datas[k]);
		}
		// Re-lays out the grid so its layout reflects the items just shown or hidden.
		m_friendGrid.Reposition();
		if (reset)
		{
			m_friendScrollView.ResetPosition();
		}
	}

	public void RefreshFriendInfo(FarmPlayerData data, int index)
	{
		// Indices outside the pooled items are ignored instead of throwing.
		if (m_friendItems != null && index >= 0 && m_friendItems.Count > index)
		{
			m_friendItems[index].Refresh(data);
		}
	}

	/// <summary>
	/// Marks only the item at position index as selected; an index of -1 or past the end deselects
	/// every item.
	/// </summary>
	public void SetSelectFriend(int index)
	{
		for (int i = 0; i < m_friendItems.Count; i++)
		{
			m_friendItems[i].SetSelect(i == index);
		}
	}

	/// <summary>
	/// Grows the pool the same way as RefreshFriendList, but does not hide surplus items, call Show
	/// or reposition the grid; it only updates the give state of the first datas.Count items.
	/// </summary>
	public void RefreshFriendGive(List<FarmPlayerData> datas)
	{
		if (datas.Count > m_friendItems.Count)
		{
			for (int i = m_friendItems.Count; i < datas.Count; i++)
			{
				GameObject fobj = PubMethod.GetInstanceGObyPath("FarmSys/FriendItem", m_friendGrid.gameObject);
				m_friendItems.Add(new FarmFriendItem(fobj, i, m_callback));
				int index = i;
				TGCommonFunc.AddBtnMsg(fobj, delegate
				{
					m_callback.OnClickFriend(index);
				});
			}
		}
		for (int j = 0; j < datas.Count; j++)
		{
			m_friendItems[j].RefreshGive(datas[j].isGive);
		}
	}

	public void SetCropState(List<FarmLandData> datas)
	{
		m_farmPanel.SetCropState(datas);
	}

	public void SetCropState(int index, FarmLandData data)
	{
		m_farmPanel.SetCropState(index, data);
	}

	public void ShowRemainTime(bool show)
	{
		m_farmPanel.ShowRemainTime(show);
	}

	public void ShowCropRemainTime(int index, bool show)
	{
		m_farmPanel.ShowRemainTime(index, show);
	}

	public void RefreshCropRemainTime(int index, string time)
	{
		m_farmPanel.RefreshRemainTime(index, time);
	}

	public void SetSeedCount(int low, int high)
	{
		m_farmPanel.SetLowLevelSeed(low);
		m_farmPanel.SetHighLevelSeed(high);
	}

	public void ShowSeedResumeTime(bool show)
	{
		m_farmPanel.ShowResumeTime(show);
	}

	public void RefreshResumeTime(string time)
	{
		m_farmPanel.RefreshResumeTime(time);
	}

	public List<Transform> GetLandItems()
	{
		return m_farmPanel.GetLandItems();
	}

	public void ShowFarmPanel(bool show)
	{
		m_farmPanel.Show(show);
	}

	public void ShowFarmPanelMyBtn(bool show)
	{
		m_farmPanel.ShowMyBtn(show);
	}

	public void ShowFarmPanelFriendBtn(bool show)
	{
		m_farmPanel.ShowFriendBtn(show);
	}

	public void SetStealEnable(bool enable)
	{
		m_farmPanel.SetStealEnable(enable);
	}

	public void SetFertilizeEnable(bool enable)
	{
		m_farmPanel.SetFertilizeEnable(enable);
	}

	public void ShowFarmPanelSeedCount(bool show)
	{
		m_farmPanel.ShowSeedCount(show);
	}

	public void ShowFarmPanelLandItems(bool show)
	{
		m_farmPanel.ShowLandItems(show);
	}

	public void ShowGoHomeBtn(bool show)
	{
		m_goHomeBtn.SetActive(show);
	}

	/// <summary>
	/// Creates the seed selection dialog from its prefab on first use, then shows and fills it.
	/// SetTimeToggle, SetSeedToggle, SetTimeToggleText and ShowSelectSeedDialog use the dialog
	/// without a null check, so this must run before them.
	/// </summary>
	public void RefreshSelectSeedDialog(List<FarmSeedData> datas)
	{
		if (m_selectSeedDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/SelectSeedDialog", m_parent);
			m_selectSeedDialog = new FarmSelectSeedDialog(go, m_callback);
		}
		m_selectSeedDialog.Show(true);
		m_selectSeedDialog.Refresh(datas);
	}

	public void SetTimeToggle(int index)
	{
		m_selectSeedDialog.SetTimeToggle(index);
	}

	public void SetSeedToggle(int index)
	{
		m_selectSeedDialog.SetSeedToggle(index);
	}

	public void SetTimeToggleText(List<int> time)
	{
		m_selectSeedDialog.SetTimeToggleText(time);
	}

	public void ShowSelectSeedDialog(bool show)
	{
		m_selectSeedDialog.Show(show);
	}

	/// <summary>
	/// Lazily created like the other dialogs; ShowSeedInfoDialog does not check for null, so it
	/// needs this to have run first.
	/// </summary>
	public void RefreshSeedInfoDialog(FarmSeedData data, int product, int addProduct, FarmLandData.LandActionType type)
	{
		if (m_seedInfoDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/SeedInfoDialog", m_parent);
			m_seedInfoDialog = new FarmSeedInfoDialog(go, m_callback);
		}
		m_seedInfoDialog.Show(true);
		m_seedInfoDialog.Refresh(data, product, addProduct, type);
	}

	public void ShowSeedInfoDialog(bool show)
	{
		m_seedInfoDialog.Show(show);
	}

	/// <summary>
	/// ShowBuySeedDialog relies on this having created the dialog.
	/// </summary>
	public void RefreshBuySeedDialog(int count, int cost)
	{
		if (m_buySeedDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/BuySeedDialog", m_parent);
			m_buySeedDialog = new FarmBuySeedDialog(go, m_callback);
		}
		m_buySeedDialog.Show(true);
		m_buySeedDialog.Refresh(count, cost);
	}

	public void ShowBuySeedDialog(bool show)
	{
		m_buySeedDialog.Show(show);
	}

	/// <summary>
	/// ShowRecordDialog relies on this having created the dialog.
	/// </summary>
	public void RefreshRecordDialog(List<string> records, string title)
	{
		if (m_recordDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/RecordDialog", m_parent);
			m_recordDialog = new FarmRecordDialog(go);
		}
		m_recordDialog.Show(true);
		m_recordDialog.Refresh(records, title);
	}

	public void ShowRecordDialog(bool show)
	{
		m_recordDialog.Show(show);
	}

	/// <summary>
	/// The tips dialog has only this entry point; it hides itself through its own close button and
	/// backdrop.
	/// </summary>
	public void RefreshTipsDialog(string tips)
	{
		if (m_tipsDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/TipsDialog", m_parent);
			m_tipsDialog = new FarmTipsDialog(go);
		}
		m_tipsDialog.Show(true);
		m_tipsDialog.Refresh(tips);
	}

	public void RefreshWishingHintSprite(int type)
	{
		if (m_wishingHintSprite != null)
		{
			// Type 1 selects the home_bubble_1 sprite; any other value selects home_bubble_2.
			m_wishingHintSprite.spriteName = ((type != 1) ? "home_bubble_2" : "home_bubble_1");
		}
	}

	/// <summary>
	/// Only clears m_parent, which stops OnUpdate from moving the hints; the panel, dialogs and
	/// friend items stay referenced.
	/// </summary>
	public void OnDestroy()
	{
		m_parent = null;
	}

	public void SetBuffRemainTime(string time)
	{
		m_farmPanel.SetBuffRemainTime(time);
	}

	public void ShowBuffRemainTime(bool show)
	{
		m_farmPanel.ShowBuffRemainTime(show);
	}

	public void RefreshBuffInfoDialog(int own, int cost, List<ItemNormalData> datas, string descript)
	{
		if (m_buffDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/FarmBuffInfoDialog", m_parent);
			m_buffDialog = new FarmBuffInfoDialog(go, m_callback);
		}
		m_buffDialog.Show(true);
		m_buffDialog.RefreshPersonalBuff(own, cost, datas, descript);
	}

	/// <summary>
	/// Unlike the seed and record dialog methods, the buff, speedup and plant dialog methods check
	/// for null and do nothing until their Refresh method has created the dialog.
	/// </summary>
	public void SetBuffDialogTime(string time)
	{
		if (m_buffDialog != null)
		{
			m_buffDialog.SetBuffTime(time);
		}
	}

	public void ShowGrowSpeedup(bool show)
	{
		m_farmPanel.ShowSpeedup(show);
	}

	public void ShowBuffBtn(bool show)
	{
		m_farmPanel.ShowBuffBtn(show);
	}

	public void RefreshSpeedupDialog(int cost)
	{
		if (m_speedupDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/FarmSpeedupCostDialog", m_parent);
			m_speedupDialog = new FarmSpeedupDialog(go, m_callback);
		}
		m_speedupDialog.Show(true);
		m_speedupDialog.Refresh(cost);
	}

	public void ShowSpeedupDialog(bool show)
	{
		if (m_speedupDialog != null)
		{
			m_speedupDialog.Show(show);
		}
	}

	public void RefreshBuffRemainTimes(int times)
	{
		if (m_buffDialog != null)
		{
			m_buffDialog.RefreshRemainTimes(times);
		}
	}

	public void RefreshPlantDialog(FarmLandData data)
	{
		if (m_plantDialog == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("FarmSys/FarmPlantDialog", m_parent);
			m_plantDialog = new FarmPlantDialog(go, m_callback);
		}
		m_plantDialog.Show(true);
		m_plantDialog.Refresh(data);
	}

	public void ShowPlantDialog(bool show)
	{
		if (m_plantDialog != null)
		{
			m_plantDialog.Show(show);
		}
	}

	public void SetPlantDialogRemainTime(string time)
	{
		if (m_plantDialog != null)
		{
			m_plantDialog.SetTime(time);
		}
	}
}
