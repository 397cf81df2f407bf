/*
 * Builds the card lottery screen from a prefab placed under a given parent and keeps handles to
 * its left, right and soul panels, cost labels, free-count labels, animations and three limit
 * boxes. Clicks on the three panel buttons become LotteryNewUIEvent values passed to the caller's
 * callback, and then the next guide step runs. After construction the owner pushes state in
 * through the setters (costs, free counts, limit strings, atlas). PlayAnimation plays the opening
 * clip and, through a coroutine on the root widget, turns the panels off and back on 0.6 seconds
 * later. If the prefab can't be instantiated, Init stops early and every other field stays null,
 * so the setters must not be called in that case.
 */
using static GameClient;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LotteryCardNewUI
{
	private const string m_GOPath = "LotteryCardSys/LotteryCardNewUIPanel";

	private const string m_LeftObjName = "LeftPanel";

	private const string m_RightObjName = "RightPanel";

	private const string m_HunxXiaObjName = "HunXiaPanel";

	private const string m_Btn_LeftName = "Btn_Left";

	private const string m_Btn_RightName = "Btn_Right";

	private const string m_Btn_HXName = "Btn_HunXia";

	private const string m_Lab_CoinCostName = "Label_CoinCost";

	private const string m_Lab_CoinFreeName = "Label_FreeTimes";

	private const string m_Lab_DiamondCostName = "Label_DiamondCost";

	private const string m_Lab_HxCostName = "Label_DiamondCostHunXia";

	private const string m_Grid_CardName = "Grid_Card";

	private const string m_freeLabelName = "Label_FreeFree";

	public GameObject gameObject;

	public GameObject leftObj;

	public GameObject rightObj;

	public GameObject hunXiaObj;

	public List<ShowRewardCardPanel.LotteryRewardShowItem> lotteryItems = new List<ShowRewardCardPanel.LotteryRewardShowItem>();

	private UISprite leftCostType;

	private UILabel coinCost;

	private UISprite rightCostType;

	private UILabel diamondCost;

	private UILabel freeTimes;

	private UILabel hxCost;

	private UILabel lab_FreeCoinTimes;

	private UILabel lab_FreeMoneyTimes;

	private Animation ani;

	private Animation ani1;

	private Animation ani2;

	private Animation ani3;

	public UIGrid Grid_Card;

	private UIButtonScale m_Btn_Left;

	private GameObject m_coinFreeGO;

	private GameObject m_moneyFreeGO;

	private UIWidget m_widget;

	private UISprite m_hunXiaSprite;

	private LotteryLimitCountBox m_coinBox;

	private LotteryLimitCountBox m_moneyBox;

	private LotteryLimitCountBox m_soulBox;

	private List<PlayerReward> ShowItems;

	/// <summary>
	/// Receives the event mapped from the clicked button's name; set once in Init and called on
	/// every click of a registered button.
	/// </summary>
	private Action<LotteryNewUIEvent> m_uiEventCall;

	/// <summary>
	/// Maps button names to events. Init also walks its keys to attach click handlers, so an entry
	/// here both registers a button and decides which event it sends.
	/// </summary>
	private static Dictionary<string, LotteryNewUIEvent> m_btnNameToEventDic;

	static LotteryCardNewUI()
	{
		Dictionary<string, LotteryNewUIEvent> dictionary = new Dictionary<string, LotteryNewUIEvent>();
		dictionary.Add("Btn_Left", LotteryNewUIEvent.leftRevert);
		dictionary.Add("Btn_Right", LotteryNewUIEvent.rightRevert);
		dictionary.Add("Btn_HunXia", LotteryNewUIEvent.hunXiaRevert);
		LotteryCardNewUI.m_btnNameToEventDic = dictionary;
	}

	public LotteryCardNewUI(GameObject parentGo, Action<LotteryNewUIEvent> uiEventCall)
	{
		this.Init(parentGo, uiEventCall);
	}

	private void Init(GameObject parentGo, Action<LotteryNewUIEvent> uiEventCall)
	{
		this.m_uiEventCall = uiEventCall;
		// Everything below is looked up inside this instance, so a failed load leaves no usable
		// UI.
		this.gameObject = PubMethod.GetInstanceGObyPath("LotteryCardSys/LotteryCardNewUIPanel", parentGo);
		if (this.gameObject == null)
		{
			return;
		}
		this.m_widget = this.gameObject.GetComponent<UIWidget>();
		this.leftObj = TGCommonFunc.GetGameObjectByName(this.gameObject, "LeftPanel");
		this.rightObj = TGCommonFunc.GetGameObjectByName(this.gameObject, "RightPanel");
		this.hunXiaObj = TGCommonFunc.GetGameObjectByName(this.gameObject, "HunXiaPanel");
		// Each limit box starts hidden, because Show with an empty string deactivates it;
		// SetLimitInfo reveals the boxes later.
		this.m_coinBox = new LotteryLimitCountBox(this.gameObject, "LimitBox_Coin");
		this.m_coinBox.Show(string.Empty);
		this.m_moneyBox = new LotteryLimitCountBox(this.gameObject, "LimitBox_Money");
		this.m_moneyBox.Show(string.Empty);
		this.m_soulBox = new LotteryLimitCountBox(this.gameObject, "LimitBox_Soul");
		this.m_soulBox.Show(string.Empty);
		this.m_Btn_Left = TGCommonFunc.GetComponentByName<UIButtonScale>(this.gameObject, "Btn_Left");
		this.leftCostType = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Coin");
		this.coinCost = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_CoinCost");
		this.rightCostType = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Diamond2");
		this.diamondCost = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_DiamondCost");
		this.freeTimes = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_FreeTimes");
		this.Grid_Card = TGCommonFunc.GetComponentByName<UIGrid>(this.gameObject, "Grid_Card");
		this.hxCost = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_DiamondCostHunXia");
		this.ani = this.gameObject.GetComponent<Animation>();
		// Each panel's first Animation in its hierarchy. This needs leftObj, rightObj and
		// hunXiaObj to exist in the prefab.
		this.ani1 = this.leftObj.GetComponentInChildren<Animation>();
		this.ani2 = this.rightObj.GetComponentInChildren<Animation>();
		this.ani3 = this.hunXiaObj.GetComponentInChildren<Animation>();
		// The left and right panels each hold a child with the same name, so the search is scoped
		// to the panel rather than the root.
		this.lab_FreeCoinTimes = TGCommonFunc.GetComponentByName<UILabel>(this.leftObj, "Label_FreeFree");
		this.lab_FreeMoneyTimes = TGCommonFunc.GetComponentByName<UILabel>(this.rightObj, "Label_FreeFree");
		// Every button in the static map gets the same OnBtnClick handler, which tells them apart
		// by GameObject name.
		foreach (string btnName in LotteryCardNewUI.m_btnNameToEventDic.Keys)
		{
			GameObject btnGO = TGCommonFunc.GetGameObjectByName(this.gameObject, btnName);
			TGCommonFunc.AddBtnMsg(btnGO, new UIMsgDelegate(this.OnBtnClick), UIButtonMsg.Trigger.OnClick, AudioType.ConfirmClick);
		}
		this.m_coinFreeGO = TGCommonFunc.GetGameObjectByName(this.leftObj, "Label_FreeCost");
		this.m_moneyFreeGO = TGCommonFunc.GetGameObjectByName(this.rightObj, "Label_FreeCost");
		GameObject hunXiaBtn = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_HunXia");
		// The sprite on the HunXia button; SetHunXiaAtlas only swaps its atlas.
		this.m_hunXiaSprite = TGCommonFunc.GetComponentByName<UISprite>(hunXiaBtn, "Sprite");
	}

	/// <summary>
	/// A null or empty string hides that box. For example, SetLimitInfo("3", "", null) shows only
	/// the coin box, with the text "3".
	/// </summary>
	public void SetLimitInfo(string coinStr, string moneyStr, string soulStr)
	{
		this.m_coinBox.Show(coinStr);
		this.m_moneyBox.Show(moneyStr);
		this.m_soulBox.Show(soulStr);
	}

	public void SetHunXiaAtlas(UIAtlas atlas)
	{
		this.m_hunXiaSprite.atlas = atlas;
	}

	public void ShowHunXiaObj(bool show)
	{
		if (this.hunXiaObj != null)
		{
			this.hunXiaObj.SetActive(show);
		}
	}

	/// <summary>
	/// The free marker and the coin cost label are set to opposite states: with showFree true the
	/// free marker shows and the cost hides, and with false the reverse.
	/// </summary>
	public void RefreshCoinFreeTimes(string freeTimes, bool showFree)
	{
		this.lab_FreeCoinTimes.text = freeTimes;
		this.m_coinFreeGO.SetActive(showFree);
		this.coinCost.gameObject.SetActive(!showFree);
	}

	public void RefreshMoneyTimes(string freeTimes, bool showFree)
	{
		this.lab_FreeMoneyTimes.text = freeTimes;
		this.m_moneyFreeGO.SetActive(showFree);
		this.diamondCost.gameObject.SetActive(!showFree);
	}

	/// <summary>
	/// StopAllCoroutines cancels a DelayOpr still pending from an earlier call, so only the latest
	/// restore runs. It also stops any other coroutine running on this widget.
	/// </summary>
	public void PlayAnimation(bool isActivityOpen)
	{
		this.m_widget.StopAllCoroutines();
		if (isActivityOpen)
		{
			this.ani.Play("FXU_LotteryCardNewUIPanelOpen3");
		}
		else
		{
			this.ani.Play("FXU_LotteryCardNewUIPanelOpen");
		}
		this.m_widget.StartCoroutine(this.DelayOpr());
	}

	/// <summary>
	/// Waits 0.6 seconds, records which panels are active, and hides the soul panel for one frame.
	/// Then it turns the left and right panels off and back on in the same frame, so Unity runs
	/// their disable and enable handling again. Only panels that were active before are turned back
	/// on, which keeps the hidden ones hidden.
	/// </summary>
	private IEnumerator DelayOpr()
	{
		yield return new WaitForSeconds(0.6f);
		bool activeLeft = this.leftObj.activeSelf;
		bool activeRight = this.rightObj.activeSelf;
		bool activeSoul = this.hunXiaObj.activeSelf;
		this.hunXiaObj.SetActive(false);
		// Yielding a plain value makes the coroutine wait a single frame before going on.
		yield return 1;
		if (activeSoul)
		{
			this.hunXiaObj.SetActive(true);
		}
		this.leftObj.SetActive(false);
		this.rightObj.SetActive(false);
		if (activeLeft)
		{
			this.leftObj.SetActive(true);
		}
		if (activeRight)
		{
			this.rightObj.SetActive(true);
		}
	}

	/// <summary>
	/// Does nothing when go is null or has no Animation in its hierarchy; otherwise it plays the
	/// rotation clip on the first Animation it finds.
	/// </summary>
	public void PlayRevertAnimation(GameObject go)
	{
		if (go != null)
		{
			Animation componentInChildren = go.GetComponentInChildren<Animation>();
			if (componentInChildren != null)
			{
				componentInChildren.Play("FXU_LotteryCardPanelRotation_1");
			}
		}
	}

	/// <summary>
	/// The callback runs first and the guide advances afterwards on every click, including names
	/// missing from the map.
	/// </summary>
	private void OnBtnClick(GameObject btnGO)
	{
		if (LotteryCardNewUI.m_btnNameToEventDic.ContainsKey(btnGO.name))
		{
			this.m_uiEventCall(LotteryCardNewUI.m_btnNameToEventDic[btnGO.name]);
		}
		GuideSys.GetInstance().ExcuteNextGuide();
	}

	private void ResetUiPos(GameObject leftobj, GameObject rightObj, GameObject hunxiaObj)
	{
		leftobj.transform.localPosition = new Vector3(-398f, 0f, 0f);
		rightObj.transform.localPosition = new Vector3(10f, 0f, 0f);
		hunxiaObj.transform.localPosition = new Vector3(417f, 0f, 0f);
	}

	public void SetHunXiaPanelData(List<SLotteryResultItem> items)
	{
		for (int i = 0; i < items.Count; i++)
		{
		}
	}

	/// <summary>
	/// A null data leaves the previous sprites and texts in place. Only the ten-draw coin and money
	/// values are written here.
	/// </summary>
	public void SetCostData(LotteryCardSysUI.MainPanelData data)
	{
		if (data != null)
		{
			this.leftCostType.spriteName = data.CoinTenSprite;
			this.coinCost.text = data.CoinTenCost;
			this.rightCostType.spriteName = data.MoneyTenSprite;
			this.diamondCost.text = data.MoneyTenCost;
		}
	}

	public void SetHxCostData(int num)
	{
		this.hxCost.text = num.ToString();
	}
}
