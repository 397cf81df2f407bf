/*
 * Builds and drives a family donation panel. The constructor instantiates the main panel under the
 * UI camera, places a donation-log popup inside it, and creates a separate rewards popup, then
 * wires their buttons to an IFamilyWareHouseSys callback. Three donation rows sit in a dictionary
 * keyed 0 to 2 and are filled through SetData. SetChestData restyles each chest node and rebinds
 * its click, and a click either previews rewards, sends a claim command or flashes a message.
 * Destroy removes the panel and drops references, and each nested class clears its own.
 */
#region Using Directives

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion

public class FamilyDonateUI
{
	/// <summary>
	/// Popup that lists log strings. Both constructors find "Grid", make the close and background
	/// buttons hide the popup, and start it hidden. SetData clones rows from m_uItem, which only
	/// the two-argument constructor sets; the owner uses that one.
	/// </summary>
	class DonateLog
	{
		GameObject m_ui;
		UIGrid m_grid;
		GameObject m_item;
		/// <summary>
		/// Prefab cloned once for every log line in SetData.
		/// </summary>
		Object m_uItem;

		public DonateLog(GameObject ui, GameObject item, GameObject parent)
		{
			m_ui = ui;
			m_item = item;
			m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, "Grid");
			GameObject btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Close");
			TGCommonFunc.AddBtnMsg(btn, (GameObject obj) =>
			{
				SetActive(false);
			});
			btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Background");
			TGCommonFunc.AddBtnMsg(btn, (GameObject obj) =>
			{
				SetActive(false);
			});
			SetActive(false);
		}

		public DonateLog(GameObject ui, Object item)
		{
			m_ui = ui;
			m_uItem = item;
			m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_ui, "Grid");
			GameObject btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Close");
			TGCommonFunc.AddBtnMsg(btn, (GameObject obj) =>
			{
				SetActive(false);
			});
			btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Background");
			TGCommonFunc.AddBtnMsg(btn, (GameObject obj) =>
			{
				SetActive(false);
			});
			SetActive(false);
		}

		/// <summary>
		/// Shows the popup, clears the old rows, adds one row per string with its text in the child
		/// "Label", then flags the grid to lay out again. An empty list leaves the popup open with
		/// no rows.
		/// </summary>
		public void SetData(List<string> logs)
		{
			SetActive(true);
			if (m_grid.transform.childCount > 0)
			{
				for (int i = 0; i < m_grid.transform.childCount; i++)
				{
					// Unity's Object.Destroy takes effect after the current update, so childCount
					// does not shrink inside this loop and indexing by i still reaches every old
					// row.
					Object.Destroy(m_grid.transform.GetChild(i).gameObject);
				}
			}

			for (int i = 0; i < logs.Count; i++)
			{
				// Overwritten on every pass, so after the loop m_item refers only to the last row
				// built.
				m_item = PubMethod.GetInstanceGobyPrefab(m_uItem as GameObject, m_grid.gameObject);
				m_item.transform.localPosition = Vector3.zero;
				UILabel contr = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label");
				contr.text = logs[i];
			}
			m_grid.repositionNow = true;
		}

		/// <summary>
		/// 设置面板激活
		/// </summary>
		public void SetActive(bool active)
		{
			if (m_ui != null)
			{
				m_ui.SetActive(active);
			}
		}

		/// <summary>
		/// Only drops references. The popup object itself is a child of the main panel, so
		/// destroying that panel also destroys it.
		/// </summary>
		public void DestoryQuote()
		{
			m_ui = null;
			m_grid = null;
		}
	}

	//-------------------------------------------------
	public class RewardsPanel
	{
		/// <summary>
		/// Caps both the slots taken from the prefab and the rewards shown. With 7
		/// "RewardItemPrefab" objects only 5 are wrapped, and with 3 rewards slots 3 and 4 are
		/// hidden.
		/// </summary>
		private const int m_rewardMaxNum = 5;

		private GameObject m_root;
		private UIGrid m_grid;
		private UILabel m_actPoint;
		private List<ItemNormalUI> m_rewards;

		/// <summary>
		/// Wraps up to five reward objects and makes each one show its tip on press and hide it on
		/// release. Close and mask clicks hide the popup, which starts hidden.
		/// </summary>
		public RewardsPanel(GameObject ui)
		{
			m_root = ui;
			m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_root, "RewardsList");
			m_actPoint = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_ActPoint");
			m_rewards = new List<ItemNormalUI>();
			List<GameObject> reward_objs = TGCommonFunc.GetGameObjectsByName(m_root, "RewardItemPrefab");
			for (int i = 0; i < System.Math.Min(m_rewardMaxNum, reward_objs.Count); i++)
			{
				m_rewards.Add(new ItemNormalUI(reward_objs[i]));
				TGCommonFunc.AddBtnMsg(reward_objs[i], ShowTips, UIButtonMsg.Trigger.OnPress);
				TGCommonFunc.AddBtnMsg(reward_objs[i], HideTips, UIButtonMsg.Trigger.OnRelease);
			}
			//-------------------------------------------------
			GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close");
			TGCommonFunc.AddBtnMsg(closeBtn, g =>
			{
				Hide();
			});
			//-------------------------------------------------
			GameObject bg_panel = TGCommonFunc.GetGameObjectByName(m_root, "BlackMask");
			TGCommonFunc.AddBtnMsg(bg_panel, g =>
			{
				Hide();
			});
			//-------------------------------------------------
			Hide();
		}

		/// <summary>
		/// 显示奖励界面
		/// </summary>
		/// <param name="data">奖励数据</param>
		public void ShowTaskRewardsPanel(ScheduleDialogUI.TaskRewardsPanelData data)
		{
			m_root.SetActive(true);
			m_actPoint.text = data.actPoint.ToString() + "积分";
			int i = 0;
			// i is declared outside the loop so the hiding loop below starts at the first unused
			// slot. With 2 rewards and 5 slots, slots 0 and 1 are filled and slots 2 to 4 are
			// hidden.
			for (i = 0; i < System.Math.Min(m_rewardMaxNum, data.rewards.Count); i++)
			{
				m_rewards[i].Show(data.rewards[i], string.Empty);
				// Renames the slot object to "RewardType|ItemId", so the object name carries the
				// reward it shows.
				m_rewards[i].BoxGO.name = data.rewards[i].RewardType + "|" + data.rewards[i].ItemId;
			}
			//-------------------------------------------------
			for (; i < m_rewards.Count; i++)
			{
				m_rewards[i].Hide();
			}
			//-------------------------------------------------
			m_grid.Reposition();
			m_grid.repositionNow = true;
		}

		public void Hide()
		{
			if (m_root != null) m_root.SetActive(false);
		}

		/// <summary>
		/// Compares the pressed object with each slot's BoxGO and shows that slot's tip data at the
		/// first match. A press that matches no slot shows nothing.
		/// </summary>
		private void ShowTips(GameObject btn)
		{
			for (int i = 0; i < m_rewards.Count; i++)
			{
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
		//-------------------------------------------------

		public void DestoryQuote()
		{
			if (m_root != null) Object.Destroy(m_root);
			m_root = null;
			m_grid = null;
			m_actPoint = null;
			if (m_rewards != null)
			{
				m_rewards.Clear();
				m_rewards = null;
			}
			EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("TimeGodSysPrefab/TimeGodRewardsPanel");
		}
	}

	//-------------------------------------------------
	private const string m_toolBarCoinStr = "ToolBar_Coin";
	private const string m_toolBarDiamondStr = "ToolBar_Diamond";
	private const string m_toolBarCoinLabelStr = "Label_GoldCount";
	private const string m_toolBarDiamondLabelStr = "Label_DiamondCount";
	private const string m_toolBarCoinBtnStr = "Btn_AddGod";
	private const string m_toolBarDiamondBtnStr = "Btn_AddDiamond";
	/// <summary>
	/// Local x span that SetBoxPos maps chest positions onto. A position of 300 with a max of 1200
	/// gives x = 300 / 1200 * 900 = 225.
	/// </summary>
	private const float m_sliderMax = 900f;

	private GameObject m_logGo;
	private GameObject m_logGoItem;
	private Object m_logItem;
	private Object m_rewardPanel;
	private GameObject m_ui;
	/// <summary>
	/// SetData looks rows up by casting the data's type to byte, so these keys must equal those
	/// casts.
	/// </summary>
	private Dictionary<byte, FamilyDonateItem> m_dic;
	private IFamilyWareHouseSys m_callBack;
	/// <summary>
	/// Sent to ClickLog when the log button is pressed; it stays -1 until SetLogVar is called.
	/// </summary>
	private int m_logVer = -1;

	/// <summary>
	/// Set through the rows' RefreshCurClick callback and read by ShowRewardDialog. It defaults to
	/// 0, the coin row.
	/// </summary>
	private byte m_curClickID;//当前操作的id

	private UILabel m_contr;//帮贡
	private UILabel m_feteCoin;
	private UISlider m_allCoin;
	private UISlider m_allHufu;
	private UILabel m_allCoinLabel;
	private UILabel m_allHufuLabel;
	private UISlider m_boxSlider;//进度条
	private UILabel m_boxSliderLabel;//进度条的值
	private List<GameObject> m_rewardNodes;

	private UILabel m_coinCount;//游戏币
	private UILabel m_diamondCount;//钻石
	private UILabel m_donateCountLabel;//捐赠人数

	private DonateLog m_logUI;
	private List<ChestItemData> m_chestDatas;//宝箱数据
	private RewardsPanel m_rewardTipsUI;

	/// <summary>
	/// ShowRewardTips subtracts this from a chest's requirement to get the amount still missing.
	/// </summary>
	private float m_curAccumulate; //当前捐献数

	/// <param name="ui">捐赠面板</param>
	public FamilyDonateUI(Object ui, Object logGo, Object logGoItem, Object rewardPanel, IFamilyWareHouseSys callBack)
	{
		// Order matters here. m_callBack and m_ui must be set before Init, because Init binds
		// buttons that use the callback and reads widgets under m_ui. The log popup is cloned as a
		// child of m_ui.
		GameObject ui_camera = EldaRaCore.GetIntance().GetUICameraGO();
		m_callBack = callBack;
		m_ui = PubMethod.GetInstanceGobyPrefab(ui as GameObject, ui_camera);
		m_logGo = PubMethod.GetInstanceGobyPrefab(logGo as GameObject, m_ui);
		m_logItem = logGoItem;
		m_rewardPanel = rewardPanel;
		GameObject logBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_ShowDonateLog");
		TGCommonFunc.AddBtnMsg(logBtn, (GameObject btn) =>
		{
			callBack.ClickLog(m_logVer);
		});
		Init();

		//捐赠面板上方的铜币和钻石
		//---------铜币---------------
		GameObject toolBar = TGCommonFunc.GetGameObjectByName(m_ui, m_toolBarCoinStr);
		//加元宝
		GameObject addBtn = TGCommonFunc.GetGameObjectByName(toolBar, m_toolBarCoinBtnStr);
		TGCommonFunc.AddBtnMsg(addBtn,
		go =>
		{
			callBack.AddCoin();
		});
		//数量变化
		m_coinCount = TGCommonFunc.GetComponentByName<UILabel>(toolBar, m_toolBarCoinLabelStr);
		//---------钻石---------------
		toolBar = TGCommonFunc.GetGameObjectByName(m_ui, m_toolBarDiamondStr);
		//加钻石
		addBtn = TGCommonFunc.GetGameObjectByName(toolBar, m_toolBarDiamondBtnStr);
		TGCommonFunc.AddBtnMsg(addBtn,
		go =>
		{
			callBack.AddDiamond();
		});
		//数量变化
		m_diamondCount = TGCommonFunc.GetComponentByName<UILabel>(toolBar, m_toolBarDiamondLabelStr);
		//---------------------------------------//
		//---------------------------------------//
		//---------------------------------------//
		//领奖面板
		if (m_rewardTipsUI == null)
		{
			// Cloned under the UI camera rather than under the panel, so it lives apart from m_ui
			// and RewardsPanel.DestoryQuote has to destroy it itself.
			GameObject go1 = PubMethod.GetInstanceGobyPrefab(rewardPanel as GameObject, ui_camera);
			m_rewardTipsUI = new RewardsPanel(go1);
		}
		if (m_logUI == null)
		{
			m_logUI = new DonateLog(m_logGo, m_logItem);
		}
	}

	//初始化
	private void Init()
	{
		//关闭
		GameObject btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Close");
		// The close and background buttons hand teardown to the callback instead of only hiding
		// the panel.
		TGCommonFunc.AddBtnMsg(btn, (GameObject obj) =>
		{
			if (m_callBack != null)
			{
				m_callBack.Destroy();
			}
		});

		btn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Background");
		TGCommonFunc.AddBtnMsg(btn, (GameObject obj) =>
		{
			if (m_callBack != null)
			{
				m_callBack.Destroy();
			}
		});
		// Keys 0, 1 and 2 map to the coin, money and super donation rows.
		m_dic = new Dictionary<byte, FamilyDonateItem>();
		GameObject coinDonateGo = TGCommonFunc.GetGameObjectByName(m_ui, "CoinDonate_Coin");
		m_dic.Add(0, new FamilyDonateItem(coinDonateGo, m_callBack, FamilyDonateItemType.CoinCost, RefreshCurClick));

		GameObject moneyDonateGo = TGCommonFunc.GetGameObjectByName(m_ui, "CoinDonate_Money");
		m_dic.Add(1, new FamilyDonateItem(moneyDonateGo, m_callBack, FamilyDonateItemType.MoneyCost, RefreshCurClick));

		GameObject superDonateGo = TGCommonFunc.GetGameObjectByName(m_ui, "CoinDonate_Super");
		m_dic.Add(2, new FamilyDonateItem(superDonateGo, m_callBack, FamilyDonateItemType.SuperCost, RefreshCurClick));
		//----------------------------------//
		//帮贡
		m_contr = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_HaveMoney");
		//供奉点
		m_feteCoin = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_FeteCoin");
		//游戏币供奉进度条
		m_allCoin = TGCommonFunc.GetComponentByName<UISlider>(m_ui, "Slider_Coin");
		m_allCoinLabel = TGCommonFunc.GetComponentByName<UILabel>(m_allCoin.gameObject, "Label");
		//护符供奉进度条
		m_allHufu = TGCommonFunc.GetComponentByName<UISlider>(m_ui, "Slider_HuFu");
		m_allHufuLabel = TGCommonFunc.GetComponentByName<UILabel>(m_allHufu.gameObject, "Label");

		m_boxSlider = TGCommonFunc.GetComponentByName<UISlider>(m_ui, "Slider_Box");
		m_boxSliderLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "BoxValue");
		m_donateCountLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label_DonateCount");
		m_rewardNodes = new List<GameObject>();
		//宝箱节点
		GameObject nodes = TGCommonFunc.GetGameObjectByName(m_ui, "Nodes");
		// Nodes are kept in child order, and SetChestData pairs chest i with node i.
		for (int i = 0; i < nodes.transform.childCount; i++)
		{
			m_rewardNodes.Add(nodes.transform.GetChild(i).gameObject);
		}
		//宝箱点击事件因为宝箱节点位置会发生改变所以在启用时绑定
		//跳转至升级-----------------
		var btnGoLv = TGCommonFunc.GetGameObjectByName(m_ui, "Button_GoUpLev");
		TGCommonFunc.AddBtnMsg(btnGoLv, tmp =>
		{
			if (m_callBack != null)
			{
				m_callBack.Destroy();
			}
			// The callback's Destroy runs before the jump to the upgrade feature.
			GoToUpLev(tmp);
		});
		//说明---------------
		var btn_Explain = TGCommonFunc.GetGameObjectByName(m_ui, "IntroduceBtn");
		TGCommonFunc.AddBtnMsg(btn_Explain, btnGoName =>
		{
			ShowIntroduce();
		});
		// Must come last, because it writes to the sliders and labels fetched above. It also
		// activates the panel.
		SetAllData();
	}

	//刷新当前操作的描述id
	private void RefreshCurClick(byte id)
	{
		m_curClickID = id;
	}

	public void ShowRewardDialog()
	{
		if (m_dic.ContainsKey(m_curClickID))
		{
			m_dic[m_curClickID].ShowReward();
		}
	}

	/// <summary>
	/// 设置捐款类型信息
	/// </summary>
	private void SetData(FamilyDonateItemData data)
	{
		if (m_dic.ContainsKey((byte)data.m_type) && m_dic[(byte)data.m_type] != null)
		{
			m_dic[(byte)data.m_type].SetData(data);
		}
	}
	//跳转至家族升级功能
	private void GoToUpLev(GameObject btn)
	{
		Family.FamilySysChamber.FamilySysChamber.Getinstance().EnterSys(0, Family.FamilySysChamber.FalimyChamberFuncType.UpLevel);
	}

	//点击到宝箱
	private void OnClickChest(ChestItemData item, int state)
	{
		// state is the chest's m_getReward, read when the box is clicked. 0 previews the rewards,
		// 1 sends a claim command such as "familyDonateChest 3", and 2 says the chest was already
		// claimed. Any other value does nothing.
		if (state == 0)
		{
			// item.id is used as an index into m_chestDatas, so ids must be valid list positions.
			ShowRewardTips(item.id, item.m_curChestSliderPos);
		}
		else if (state == 1)
		{
			string cmd = string.Format("{0} {1}", "familyDonateChest", item.id);
			EldaRaCore.HandleGMCmd(cmd);
		}
		else if (state == 2)
		{
			PublicDialogSys.GetInstance().ShowFlashDialog("宝箱已领取");
		}
	}

	//激活消失
	public void SetActive(bool active)
	{
		if (m_ui != null)
		{
			m_ui.SetActive(active);
		}
	}

	//刷新金钱显示
	private void RefreshMoney()
	{
		// All the counts stay 0 when there is no player, so the labels then show 0.
		double coin = 0;
		double money = 0;
		double appearanc = 0;
		GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
		if (player != null)
		{
			coin = player.coin_;
			money = player.money_;
			appearanc = player.appearace_ticket_num_;
		}

		// A Unity object converts to false when it is null or destroyed, so missing labels are
		// skipped.
		if (m_coinCount)
		{
			m_coinCount.text = coin.ToString();
		}
		if (m_diamondCount)
		{
			m_diamondCount.text = money.ToString();
		}
	}

	/// <summary>
	/// 刷新界面数据
	/// </summary>
	public void RefreshChestAndAll()
	{
		// Refreshes the sliders and builds new data objects for all three donation types, then
		// pushes them through SetData. Their contents come from the FamilyDonateItemData
		// constructors.
		SetAllData();
		FamilyDonateItemData coin = new FamilyDonateItemData(FamilyDonateItemType.CoinCost);

		FamilyDonateItemData money = new FamilyDonateItemData(FamilyDonateItemType.MoneyCost);

		FamilyDonateItemData superData = new FamilyDonateItemData(FamilyDonateItemType.SuperCost);
		SetData(coin, money, superData);
	}

	//设置进度条数据
	private void SetAllData()
	{
		SetActive(true);
		// Slider and label values come from a new FamilyDonateData. Contribution and pray-coin
		// figures are read straight from the client's player.
		FamilyDonateData data = new FamilyDonateData();
		if (data != null)
		{
			m_allCoin.value = data.m_haveCoin;
			m_allHufu.value = data.m_haveHufu;
			m_allCoinLabel.text = data.m_haveCoinLabel;
			m_allHufuLabel.text = data.m_haveHufuLabel;
			m_donateCountLabel.text = data.m_donateCount;
			m_contr.text = GameClient.game_client_.player_.family_contrib_.ToString();
			m_feteCoin.text = GameClient.game_client_.player_.family_pray_coin_.ToString();
			RefreshMoney();
		}

	}

	//显示说明面板
	private void ShowIntroduce()
	{
		string str = "Sys_Donate";

		NPCWordInstructionDialog.GetInstance().ShowExplain(str, null);
	}

	/// <summary>
	/// 刷新宝箱
	/// </summary>
	/// <param name="sliderValue">进度条值</param>
	/// <param name="sliderStr">进度条字符串值做进度条下方值</param>
	/// <param name="chestItem">宝箱数抯</param>
	public void SetChestData(float sliderValue, string sliderStr, float cur, List<ChestItemData> chestItem, float maxValue)
	{
		// The total is stored before the empty check. An empty list still updates the
		// missing-amount math but keeps the old chest data and visuals.
		m_curAccumulate = cur;
		if (chestItem.Count <= 0)
		{
			return;
		}
		m_chestDatas = chestItem;
		m_boxSlider.value = sliderValue;
		m_boxSliderLabel.text = sliderStr;
		for (int i = 0; i < chestItem.Count; i++)
		{
			// There must be at least as many nodes under "Nodes" as there are chests.
			GameObject go = m_rewardNodes[i];
			var item = chestItem[i];
			UISprite box = TGCommonFunc.GetComponentByName<UISprite>(go, "Box");
			GameObject efx = TGCommonFunc.GetGameObjectByName(go, "FXU");
			TweenScale boxScale = box.gameObject.GetComponent<TweenScale>();

			// Each state picks a sprite by index: unfinished uses "box2", finished uses "box2_2"
			// with the effect and scale tween on, and got uses "box2_1" (shown for i = 2).
			// Unfinished and got also reset the size to 100 by 100. Any other value leaves the
			// sprite as it was.
			if (item.m_getReward == (int)FamilyBoxAcquire.UnFinish)
			{
				box.spriteName = "box" + i;
				efx.SetActive(false);
				boxScale.enabled = false;
				box.width = 100;
				box.height = 100;
			}
			else if (item.m_getReward == (int)FamilyBoxAcquire.Finish)
			{
				box.spriteName = "box" + i + "_2";
				efx.SetActive(true);
				boxScale.enabled = true;
			}
			else if (item.m_getReward == (int)FamilyBoxAcquire.Got)
			{
				box.spriteName = "box" + i + "_1";
				efx.SetActive(false);
				boxScale.enabled = false;
				box.width = 100;
				box.height = 100;
			}
			//加点击事件--因为傻逼策划把boxSlider的value归一化了然后又改了原版的显示宝箱的计算方式
			//导致获得宝箱节点的index不等于宝箱素材结构所以在此重新生成点击事件每次刷新
			TGCommonFunc.ChangeBtnMsg(box.gameObject,
				btn =>
				{
					// item is declared inside the loop, so each handler captures its own chest,
					// and m_getReward is read from it at click time.
					OnClickChest(item, item.m_getReward);
				});
			//-------------设置宝箱所需数量
			UILabel label = TGCommonFunc.GetComponentByName<UILabel>(go, "Label");
			// Shows the amount this chest requires.
			label.text = item.m_curChestSliderPos.ToString();
		}
	}

	//设置宝箱
	private void SetBoxPos(float max)
	{
		// x carries over between passes. Nodes beyond the chest count reuse the last chest's x, or
		// 0 when there are no chests. This needs m_chestDatas to be set, and a max of 0 makes the
		// float division give an infinite or NaN position.
		float x = 0;
		for (int i = 0; i < m_rewardNodes.Count; i++)
		{
			if (i < m_chestDatas.Count)
			{
				//console标识值不准确所以根据当前捐赠值/宝箱配置最大值*进度条的最大值
				x = (m_chestDatas[i].m_curChestSliderPos / max) * m_sliderMax;
			}
			// Only x changes; y and z keep their layout values. For example, a position of 450
			// with a max of 900 puts the node at x = 450.
			m_rewardNodes[i].transform.localPosition = new Vector3(x, m_rewardNodes[i].transform.localPosition.y,
				m_rewardNodes[i].transform.localPosition.z);
		}
	}

	/// <summary>
	/// 设置捐赠类表数据
	/// </summary>
	/// <param name="coinData">铜钱捐赠数据</param>
	/// <param name="moneyData">钻石捐赠数据</param>
	/// <param name="superData">至尊捐赠数据</param>
	public void SetData(FamilyDonateItemData coinData, FamilyDonateItemData moneyData, FamilyDonateItemData superData)
	{
		// Pushes coin, then money, then super. Each one is skipped if its type has no row.
		SetData(coinData);
		SetData(moneyData);
		SetData(superData);
	}

	/// <summary>
	/// 销毁
	/// </summary>
	public void Destroy()
	{
		// Destroying m_ui also takes the log popup with it, since that popup is its child. The
		// references are dropped afterwards.
		if (m_ui != null)
		{
			Object.Destroy(m_ui);
		}
		DestoryQuote();
	}

	public void SetLogVar(int ver)
	{
		m_logVer = ver;
	}

	/// <summary>
	/// 设置捐赠日志
	/// </summary>
	public void SetDonateLog(List<string> logs)
	{
		// Fills the log popup, which also shows it.
		if (m_logUI != null)
		{
			m_logUI.SetData(logs);
		}
	}
	/// <summary>
	/// 设置捐赠日志
	/// </summary>
	/// <param name="active">是否激活</param>
	public void SetDonateLog(bool active)
	{
		// Only shows or hides the log popup and leaves its rows as they are.
		if (m_logUI != null)
		{
			m_logUI.SetActive(active);
		}
	}

	/// <summary>
	/// 显示领取宝箱tips
	/// </summary>
	/// <param name="index">宝箱序列</param>
	private void ShowRewardTips(int index, float curNeed)
	{
		ScheduleDialogUI.TaskRewardsPanelData data = new ScheduleDialogUI.TaskRewardsPanelData();
		// Truncated toward zero. A need of 500 with 320.5 donated gives 179, and a total already
		// past the need gives a negative value.
		data.actPoint = (int)(curNeed - m_curAccumulate);
		List<ItemNormalData> items = new List<ItemNormalData>();//奖励图标
		ChestItemData chestData = new ChestItemData();//宝箱数据
		// Without chest data the popup opens with no rewards. An index outside the list throws.
		if (m_chestDatas != null)
		{
			chestData = m_chestDatas[index];
			for (int i = 0; i < chestData.rewards.Count; i++)
			{
				ItemNormalData normalData = PubMethod.GetItemNormalData(chestData.rewards[i], false);
				items.Add(normalData);
			}
		}
		data.rewards = items;
		m_rewardTipsUI.ShowTaskRewardsPanel(data);
	}

	//销毁引用
	private void DestoryQuote()
	{
		// Each row clears its own references before the dictionary is emptied. The log popup only
		// drops references, while the rewards popup destroys its separate root.
		m_ui = null;
		if (m_dic != null)
		{
			foreach (KeyValuePair<byte, FamilyDonateItem> item in m_dic)
			{
				item.Value.DestoryQuote();
			}
			m_dic.Clear();
			m_dic = null;
		}
		m_allCoin = null;
		m_allHufu = null;
		m_allCoinLabel = null;
		m_allHufuLabel = null;
		m_boxSlider = null;
		m_boxSliderLabel = null;
		if (m_rewardNodes != null)
		{
			m_rewardNodes.Clear();
			m_rewardNodes = null;
		}
		m_donateCountLabel = null;

		if (m_logUI != null)
		{
			m_logUI.DestoryQuote();
			m_logUI = null;
		}

		if (m_rewardTipsUI != null)
		{
			m_rewardTipsUI.DestoryQuote();
			m_rewardTipsUI = null;
		}
	}
}
