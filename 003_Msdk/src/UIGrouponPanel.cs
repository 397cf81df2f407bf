/*
 * Builds and drives the group-buy window: a list of entry buttons on the left, and for the
 * selected entry its prices, purchases left, discount tiers with a progress bar, rewards and a
 * day-and-clock countdown. Show clears old entries, pairs each config entry of the group with a
 * server record by position, sorts by labelID and loads the button prefab. Its callback creates
 * GrouponItemScript items and selects the first one a frame later. Selecting an entry sets
 * m_localData, loads its rewards and calls Flash, which redraws prices and the bar from
 * m_saveData. SetData replaces one record, and update receives the countdown each second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class UIGrouponPanel
{
	public GameObject gameObject;
	public UIButton Button_Back;
	public UIButton Button_ShuoMing;
	public UIButton Button_Buy;
	public UIButton Button_CloseBg;
	private UIScrollView Scroll_Buttons;
	private UIScrollView m_rewardScroll;

	private List<GrouponItemScript> buttons = new List<GrouponItemScript>();
	private DayPanel m_dayTime = new DayPanel();
	private UILabel haveDiamonds;
	private UISprite haveDiamondUiSprite;
	private UISprite consumeDiamondUiSprite;
	private UISprite primerDiamondUiSprite;
	private UILabel consumeNum;
	private UILabel primerNum;
	private List<DisCountScript> m_disCountList = new List<DisCountScript>();
	private UILabel m_alreadyBuyNum;
	private UISprite m_progressBar;
	private List<ItemNormalData> m_items = new List<ItemNormalData>();
	private int ActivityConfigID;

	private GroupLocalData m_localData;
	/// <summary>
	/// Server records keyed by labelID. Flash and ButtonBuy read the entry for m_localData.labelID,
	/// so it has to be filled before an entry is drawn.
	/// </summary>
	private Dictionary<int, GroupPurchaseRecord> m_saveData = new Dictionary<int, GroupPurchaseRecord>();
	/// <summary>
	/// Starts at 1 so buying is allowed before the first countdown tick arrives; update overwrites
	/// it.
	/// </summary>
	private int m_leftTime = 1;
	private float m_percent = 0;
	private int m_curTotalBuyCount;
	private UILabel curTotalBuyCount;
	private UILabel saleNumLabel;
	
	public UIGrouponPanel(UnityEngine.Object obj, params object[] _params)
	{
		gameObject = GameObject.Instantiate(obj) as GameObject;
		PubMethod.DefineChildPosition(gameObject, EldaRaCore.GetIntance().GetUICameraGO());
		Scroll_Buttons = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Scroll_Buttons");
		m_rewardScroll = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "RewardScroll");
		
		//关闭,购买
		Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
		Button_Buy = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "BuyButton");


		GameObject timeObj = TGCommonFunc.GetGameObjectByName(gameObject, "Time");
		m_dayTime.day = TGCommonFunc.GetComponentByName<UISprite>(timeObj, "DaySprite");
		m_dayTime.countDownLable = TGCommonFunc.GetComponentByName<UILabel>(timeObj, "CountDownLabel");

		GameObject topObj = TGCommonFunc.GetGameObjectByName(gameObject, "TopDesprite");
		haveDiamonds = TGCommonFunc.GetComponentByName<UILabel>(topObj, "numLabel");
		haveDiamondUiSprite = TGCommonFunc.GetComponentByName<UISprite>(topObj, "Sprite");

		GameObject desObj = TGCommonFunc.GetGameObjectByName(gameObject, "DownDesprite");
		consumeNum = TGCommonFunc.GetComponentByName<UILabel>(desObj, "num");
		consumeDiamondUiSprite = TGCommonFunc.GetComponentByName<UISprite>(desObj, "Icon");

		GameObject primerObj = TGCommonFunc.GetGameObjectByName(gameObject, "PrimePrice");
		primerNum = TGCommonFunc.GetComponentByName<UILabel>(primerObj, "num");
		primerDiamondUiSprite = TGCommonFunc.GetComponentByName<UISprite>(primerObj, "Icon");

		saleNumLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "SaleNumLabel");

		Button_ShuoMing = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Btn_ShuoMing");

		GameObject disCount = TGCommonFunc.GetGameObjectByName(gameObject, "DisCount");
		for (int i = 0; i < m_disCountList.Count; i++)
		{
			m_disCountList[i].Destory();
		}
		m_disCountList.Clear();
		// One DisCountScript per DisCount child, looked up as discount1, discount2 and so on. The
		// tier lists that Flash draws may not be longer than this list.
		for (int i = 0; i < disCount.transform.childCount; i++)
		{
			GameObject disCountChild = TGCommonFunc.GetGameObjectByName(disCount, "discount" + (i + 1));
			DisCountScript disCount1 = new DisCountScript();
			disCount1.discountNum = TGCommonFunc.GetComponentByName<UILabel>(disCountChild, "numLabel");
			disCount1.discount = TGCommonFunc.GetComponentByName<UISprite>(disCountChild, "discountSprite");
			disCount1.personNum = TGCommonFunc.GetComponentByName<UILabel>(disCountChild, "Label");
			m_disCountList.Add(disCount1);
		}

		GameObject buyDesprite = TGCommonFunc.GetGameObjectByName(gameObject, "BuyDesprite");
		m_alreadyBuyNum = TGCommonFunc.GetComponentByName<UILabel>(buyDesprite, "buyLabel");
		curTotalBuyCount = TGCommonFunc.GetComponentByName<UILabel>(buyDesprite, "CurTotalBuyCount");

		GameObject discountBgSprite = TGCommonFunc.GetGameObjectByName(gameObject, "DisCountBG");
		m_progressBar = TGCommonFunc.GetComponentByName<UISprite>(discountBgSprite, "ProgressBarSprite");

		TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick);
		TGCommonFunc.AddBtnMsg(Button_Buy.gameObject, ButtonBuy);
		TGCommonFunc.AddBtnMsg(Button_ShuoMing.gameObject, OnClickShuoMingBtn);
	}

	private void OnClickShuoMingBtn(GameObject go)
	{
		NPCWordInstructionDialog.GetInstance().ShowExplain("GrouponNotice");
	}

	//显示团购ui
	public void Show(int _id, List<GroupPurchaseRecord> _data)
	{
		// Null, empty or missing data leaves the window unchanged; with no records it is not even
		// activated.
		if (gameObject == null || _data == null || _data.Count == 0)
		{
			return;
		}
		gameObject.SetActive(true);

		#region 组装左边的label
		if (Scroll_Buttons == null || Scroll_Buttons.gameObject == null)
		{
			return;
		}
		for (int i = 0; i < Scroll_Buttons.transform.childCount; i++)
		{
			GameObject.Destroy(Scroll_Buttons.transform.GetChild(i).gameObject);
		}
		if (buttons == null)
		{
			buttons = new List<GrouponItemScript>();
		}
		for (int i = 0; i < buttons.Count; i++)
		{
			buttons[i].Destory();
		}
		buttons.Clear();
		m_saveData.Clear();

		//得到配置表数据
		List<GroupLocalData> dataList = GrouponSysMrg.getInstance().GetGroupPurchaseDataByGroupId(_id);

		if (dataList == null)
		{
			return;
		}
		// Records are paired with config entries by position, before sorting: _data[i] is stored
		// under dataList[i].labelID, so _data needs at least as many entries, in config order. A
		// repeated labelID makes Dictionary.Add throw.
		for (int i = 0; i < dataList.Count; i++)
		{
			m_saveData.Add(dataList[i].labelID, _data[i]);
		}

		//按照labelID从小到大排列
		dataList.Sort(SortCompare);

		EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("GrouponSys/GrouponButton", AssetType.AT_Ui, ShowCallBack, dataList);
		#endregion

	}

	private void ShowCallBack(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}

		List<GroupLocalData> dataList = _params[0] as List<GroupLocalData>;

		//设置Button
		for (int i = 0; i < dataList.Count; i++)
		{
			// Each item is parented to the scroll view, and all items share buttonClick, which
			// tells them apart by their GameObject.
			GrouponItemScript item = new GrouponItemScript(obj, Scroll_Buttons.gameObject);
			item.data = dataList[i];
			TGCommonFunc.AddBtnMsg(item.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Failure);
			buttons.Add(item);
			
		}

		//初始化
		if (dataList.Count > 0)
		{
			// This lookup also requires the entry to belong to GrouponSysMrg.groupID. Otherwise
			// m_localData stays null and Flash draws nothing until rePos selects the first entry a
			// frame later.
			m_localData = GrouponSysMrg.getInstance().GetGroupPurchaseDataById(dataList[0].labelID);
		}
		else
		{
			m_localData = null;
		}
		EldaRaCore.GetIntance().StartCoroutine(rePos());
		Flash();
	}

	//每个购买button单个更新
	public void SetData(int _id, GroupPurchaseRecord _data)
	{
		// The indexer adds a new labelID or replaces an existing one.
		m_localData = GrouponSysMrg.getInstance().GetGroupPurchaseDataById(_id);
		m_saveData[_id] = _data;
		Flash();
	}


	/// <summary>
	/// 按钮刷新
	/// </summary>
	public void Flash()
	{
		if (m_localData == null)
		{
			return;
		}

		// Only money and coin are handled; any other cost type keeps the balance and icons from
		// the previous entry.
		if (m_localData.costType == ECostType.CONSUME_MONEY)
		{
			haveDiamonds.text = GameClient.game_client_.player_.money_.ToString();
			consumeDiamondUiSprite.spriteName = "diamond";
			primerDiamondUiSprite.spriteName = "diamond";
			haveDiamondUiSprite.spriteName = "diamond";
		}
		else if (m_localData.costType == ECostType.CONSUME_COIN)
		{
			haveDiamonds.text = GameClient.game_client_.player_.coin_.ToString();
			consumeDiamondUiSprite.spriteName = "coin";
			primerDiamondUiSprite.spriteName = "coin";
			haveDiamondUiSprite.spriteName = "coin";
		}

		consumeNum.text = m_saveData[m_localData.labelID].purchase_price.ToString();
		primerNum.text = m_saveData[m_localData.labelID].original_price.ToString();

		// purchase_times is the number still available, so a total of 5 with 2 left shows 3/5.
		int have = m_saveData[m_localData.labelID].total_purchase_times - m_saveData[m_localData.labelID].purchase_times;
		int total = m_saveData[m_localData.labelID].total_purchase_times;
		m_alreadyBuyNum.text = have.ToString() + "/" + total.ToString();

		//折扣条显示逻辑
		m_percent = (float)m_saveData[m_localData.labelID].purchase_num / (float)m_localData.personNum[m_localData.personNum.Count - 1];
		curTotalBuyCount.text = m_saveData[m_localData.labelID].purchase_num.ToString();
		Color sColor = new Color(0, 1f, 234f / 255f, 1);
		Color endColor = new Color(0, 1f, 234f / 255f, 1);
		float singleUnit = 1 / (float)(m_localData.discount.Count - 1);
		int haveDiscountIndex = 0;
		m_progressBar.fillAmount = 0;
		// Walking from the top tier down, haveDiscountIndex ends at the lowest tier not yet
		// reached. Every reached tier except tier 0 adds one full segment, and tier 0's count
		// label is hidden. In the example, tiers 4, 3 and 2 are unreached, tier 1 adds 0.25, and
		// haveDiscountIndex is 2.
		for (int i = m_localData.discount.Count - 1; i >= 0; i--)
		{
			m_disCountList[i].personNum.text = m_localData.personNum[i].ToString();
			m_disCountList[i].discountNum.text = m_localData.discount[i].ToString();

			if ((float)m_localData.personNum[i] / m_localData.personNum[m_localData.personNum.Count - 1] > m_percent)
			{
				haveDiscountIndex = i;
				m_disCountList[i].discount.color = sColor;
			}
			else
			{
				if (i != 0)
				{
					m_progressBar.fillAmount += singleUnit;
				}
				m_disCountList[i].discount.color = endColor;
			}

			if (i == 0)
			{
				m_disCountList[i].personNum.gameObject.SetActive(false);
			}
		}


		// The partial segment uses the thresholds just written to the labels, parsed back. With
		// left 10 and right 20, 0.25 * (15 - 10) / 10 adds 0.125, so the bar ends at 0.375. A
		// failed parse leaves 0, and a right of 0 skips the step.
		if (haveDiscountIndex > 0)
		{
			int left = 0;
			int right = 0;
			int.TryParse(m_disCountList[haveDiscountIndex].personNum.text, out right);
			int.TryParse(m_disCountList[haveDiscountIndex - 1].personNum.text, out left);
			if (right != 0)
			{
				m_progressBar.fillAmount += singleUnit * (m_saveData[m_localData.labelID].purchase_num - left) / (right - left);
			}
			
		}
		else
		{
			int left = 0;
			int right = 0;
			int.TryParse(m_disCountList[haveDiscountIndex + 1].personNum.text, out right);
			int.TryParse(m_disCountList[haveDiscountIndex].personNum.text, out left);
			if (right != 0)
			{
				m_progressBar.fillAmount += singleUnit * (m_saveData[m_localData.labelID].purchase_num - left) / (right - left);
			}
			
		}


		//设置折扣率label
		ShowDiscountInfo();
	}

	private void ShowDiscountInfo()
	{
		
		// The fill is mapped to a rate by fixed quarters, so the 0.375 bar shows discount[1]. A
		// full bar reads discount[4], so the rate list needs five entries to reach that case.
		if(m_progressBar.fillAmount < 0.25)
			saleNumLabel.text = m_localData.discount[0].ToString();
		else if(m_progressBar.fillAmount < 0.5)
			saleNumLabel.text = m_localData.discount[1].ToString();
		else if(m_progressBar.fillAmount < 0.75)
			saleNumLabel.text = m_localData.discount[2].ToString();
		else if(m_progressBar.fillAmount < 1.0f)
			saleNumLabel.text = m_localData.discount[3].ToString();
		else
			saleNumLabel.text = m_localData.discount[4].ToString();

	}

	//显示奖励物品
	public void showItems()
	{
		if (m_rewardScroll != null)
		{
			// Clearing before the load keeps m_items in step with the items the callback creates
			// next.
			for (int i = 0; i < m_rewardScroll.transform.childCount; i++)
			{
				Transform child = m_rewardScroll.transform.GetChild(i);
				if (child != null)
				{
					GameObject.Destroy(child.gameObject);
				}
			}

			for (int i = 0; i < m_items.Count; i++)
			{
				m_items[i].Destory();
			}
			m_items.Clear();

			if (m_localData != null && m_localData.rewards != null)
			{
				EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("SharePrefab/RewardItemPrefab", AssetType.AT_Ui, ShowItemsCallBack);
			}
		}
	}

	private void ShowItemsCallBack(UnityEngine.Object obj, params object[] _params)
	{
		if (obj == null)
		{
			return;
		}

		// Null rewards are skipped, but i still advances, so the x positions leave a gap; the grid
		// reposition at the end lays the children out again. m_items is filled in creation order.
		for (int i = 0; i < m_localData.rewards.Count; i++)
		{
			if (m_localData.rewards[i] != null)
			{
				GameObject item = GameObject.Instantiate(obj) as GameObject;
				PubMethod.DefineChildPosition(item, m_rewardScroll.gameObject);
				if (item != null)
				{
					ItemNormalUI itemUi = new ItemNormalUI(item);
					ItemNormalData data = PubMethod.GetItemNormalData(m_localData.rewards[i]);
					m_items.Add(data);
					itemUi.Show(data);
					itemUi.nameShow = false;
					item.transform.localPosition = new UnityEngine.Vector3(100 * i, 0, 0);
					item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
					TGCommonFunc.AddBtnMsg(item, showTips, UIButtonMsg.Trigger.OnPress);
					TGCommonFunc.AddBtnMsg(item, hideTips, UIButtonMsg.Trigger.OnRelease);
				}
			}
		}
		m_rewardScroll.gameObject.GetComponent<UIGrid>().repositionNow = true;
	}

	private void showTips(GameObject btn)
	{
		for (int i = 0; i < m_rewardScroll.transform.childCount; i++)
		{
			// The pressed object's child index picks the matching m_items entry, so child order
			// must match the order in which items were added.
			if (m_rewardScroll.transform.GetChild(i).gameObject == btn)
			{
				CommonTipsManager.getInstance().showTips(gameObject, m_items[i], btn.transform.position);
				break;
			}
		}
		
	}

	private void hideTips(GameObject btn)
	{
		CommonTipsManager.getInstance().hideTips();
	}

	private IEnumerator rePos()
	{
		// Waiting one frame lets the new entries settle, and lets children destroyed in Show leave
		// the hierarchy, before the grid repositions. Then the first entry is selected as if it
		// had been clicked.
		yield return 0;
		if (Scroll_Buttons != null)
		{
			Scroll_Buttons.gameObject.GetComponent<UIGrid>().Reposition();
			Scroll_Buttons.ResetPosition();
		}
		if (buttons != null && buttons.Count > 0)
		{
			buttonClick(buttons[0].gameObject);
		}
	}

	private int SortCompare(GroupLocalData dt1, GroupLocalData dt2)
	{
		int sortValue = 0;
		if (dt1.labelID < dt2.labelID)
		{
			sortValue = -1;
		}
		else if (dt1.labelID > dt2.labelID)
		{
			sortValue = 1;
		}
		return sortValue;
	}

	private int lastTotalBuyCount = 0;
	private void buttonClick(GameObject btn)
	{
		if (btn == Button_Back.gameObject)
		{
			// Back tears down the whole activity through the manager, which calls Destory on this
			// panel.
			GrouponSysMrg.getInstance().Destory();
		}
		else
		{
			// Every entry is visited: the clicked one becomes m_localData, reloads its rewards and
			// is redrawn, and the rest return to the normal look.
			for (int i = 0; i < buttons.Count; i++)
			{
				if (buttons[i].gameObject == btn)
				{
					m_localData = buttons[i].data;
					showItems();
					Flash();
					buttons[i].setVisable(true);
				}
				else
				{
					buttons[i].setVisable(false);
				}
			}
            // The red-tip refresh event is sent on every entry click, including the automatic
            // first selection from rePos.
            GameEvent evt = new GameEvent { EvtType = EventMainType.LobbyRefreshRedTip };
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
			lastTotalBuyCount = 0;
		}

    }
    private void ButtonBuy(GameObject _go)
    {
        // m_leftTime reaches 0 once the countdown runs out; buying is then refused and the
        // manager's isShow flag is cleared.
        if (m_leftTime <= 0)
        {
            GrouponSysMrg.getInstance().isShow = false;
            PublicDialogSys.GetInstance().ShowFlashDialog("该活动已关闭！");
            return;
        }
        if (m_localData == null || !m_saveData.ContainsKey(m_localData.labelID))
        {
            return;
        }
        // purchase_times counts the purchases still available, so 0 means this entry is sold out
        // for the player.
        if (m_saveData[m_localData.labelID].purchase_times == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("您已买光！");
            return;
        }
        // The purchase is only requested here; the panel changes when SetData is later called with
        // the new record.
        EldaRaCore.HandleGMCmd("buyGroupPurchaseItem "+m_localData.labelID);
    }

    #region 倒计时
    public void update(int _leftTime)
    {
        // The remaining time is stored before the visibility check, so ButtonBuy sees it even
        // while the window is hidden.
        m_leftTime = _leftTime;
		if (gameObject == null || !gameObject.gameObject.activeSelf)
		{
			return;
		}

        TimeSpan ts = TimeSpan.FromSeconds(_leftTime);
        // The day digit is a single sprite named shuzi_ plus 0 to 9, so larger day counts show 9.
        // For example, 200000 seconds gives shuzi_2 and 07:33:20. The bracketed hex prefix is an
        // NGUI color tag.
        int Days = ts.Days > 9 ? 9 : ts.Days;
        m_dayTime.day.spriteName = "shuzi_" + Days;

        m_dayTime.countDownLable.text = string.Format("[CAEFFF]{0}:{1}:{2}", ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
    }
    #endregion

    public void Destory()
	{
		// Entry items and discount holders are released first, then the widget references are
		// nulled, and the window object is destroyed last. m_dayTime is nulled after its own
		// Destory, so a second call skips it.
		if (buttons != null)
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				buttons[i].Destory();
			}
			buttons.Clear();
		}

		if (m_disCountList != null)
		{
			for (int i = 0; i < m_disCountList.Count; i++)
			{
				m_disCountList[i].Destory();
			}
			m_disCountList.Clear();
		}
		
		Button_Back = null;
		Button_Buy = null;
		Button_CloseBg = null;
		Scroll_Buttons = null;
		m_rewardScroll = null;

		if (m_dayTime != null)
		{
			m_dayTime.Destory();
			m_dayTime = null;
		}
		
		haveDiamonds = null;
		haveDiamondUiSprite = null;
		consumeDiamondUiSprite = null;
		primerDiamondUiSprite = null;
		consumeNum = null;
		primerNum = null;
		m_alreadyBuyNum = null;
		m_progressBar = null;

		m_localData = null;

		if (m_items != null)
		{
			for(int i = 0; i < m_items.Count; i++)
			{
				m_items[i].Destory();
			}
			m_items.Clear();
		}

		if (m_saveData != null)
		{
			m_saveData.Clear();
		}

		m_percent = 0;

		if (null != gameObject)
		{
			GameObject.Destroy(gameObject);
		}
		gameObject = null;
	}
}
