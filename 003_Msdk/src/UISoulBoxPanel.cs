/*
 * Builds the soul box lottery panel, either from a resource path or by cloning a prefab object
 * passed in. It then caches the cost labels and sprites and turns clicks on four named buttons
 * into SoulBoxUIEvent calls to the owner's callback. Both constructors set the callback and the
 * root object before the shared Init, because Init searches that root. After construction the
 * owner sets the atlas, the icon and the costs; the five-draw cost is derived from the single-draw
 * cost.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISoulBoxPanel
{
	private const string m_Btn_RevertName = "Btn_RevertToHxPanel";

	private const string m_Btn_LotteryOneName = "Btn_MoneyOne";

	private const string m_Btn_LotteryFiveName = "Btn_MoneyFive";

	private const string m_showRewardBtnName = "Btn_CardReward";

	private const string m_GoHotCardName = "HotCard";

	private const string m_Grid_HotCardsName = "Grid_HotCards";

	private const string m_Lab_SbCostName = "Label_MoneyOneCost";

	private const string m_Spr_IconName = "Sprite_SoulBoxIcon";

	public GameObject gameObject;

	private UILabel soulBoxCost;

	private UISprite activityIcon;

	private List<SoulBoxShowItem> hotItems = new List<SoulBoxShowItem>();

	private UILabel m_fiveCost;

	private UISprite m_fiveCostIcon;

	private UISprite m_showRewardSprite;

	private UISprite m_btnOneSprite;

	private UISprite m_btnFiveSprite;

	private UISprite m_btnBgSprite;

	private Action<SoulBoxUIEvent> m_uiEventCall;

	/// <summary>
	/// Button names mapped to events. Init attaches a handler to each key, so this table sets which
	/// buttons respond.
	/// </summary>
	private static Dictionary<string, SoulBoxUIEvent> m_btnNameToEventDic;

	static UISoulBoxPanel()
	{
		Dictionary<string, SoulBoxUIEvent> dictionary = new Dictionary<string, SoulBoxUIEvent>();
		dictionary.Add("Btn_RevertToHxPanel", SoulBoxUIEvent.Revert);
		dictionary.Add("Btn_MoneyOne", SoulBoxUIEvent.LotteryOne);
		dictionary.Add("Btn_MoneyFive", SoulBoxUIEvent.LotteryFive);
		dictionary.Add("Btn_CardReward", SoulBoxUIEvent.ShowReward);
		UISoulBoxPanel.m_btnNameToEventDic = dictionary;
	}

	public UISoulBoxPanel(GameObject parent, Action<SoulBoxUIEvent> uiEventCall)
	{
		this.m_uiEventCall = uiEventCall;
		this.gameObject = PubMethod.GetInstanceGObyPath("LotteryCardSys/SoulBoxPanel", parent);
		this.Init();
	}

	/// <summary>
	/// Instantiate clones obj. The "as" cast gives null if the clone is not a GameObject, and Init
	/// would then fail on its lookups.
	/// </summary>
	public UISoulBoxPanel(UnityEngine.Object obj, GameObject parent, Action<SoulBoxUIEvent> uiEventCall)
	{
		this.m_uiEventCall = uiEventCall;
		this.gameObject = (UnityEngine.Object.Instantiate(obj) as GameObject);
		PubMethod.DefineChildPosition(this.gameObject, parent);
		this.Init();
	}

	private void Init()
	{
		this.soulBoxCost = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_MoneyOneCost");
		this.activityIcon = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_SoulBoxIcon");
		this.m_fiveCost = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_MoneyFiveCost");
		this.m_fiveCostIcon = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_CostFiveType");
		foreach (string btnName in UISoulBoxPanel.m_btnNameToEventDic.Keys)
		{
			GameObject btnGO = TGCommonFunc.GetGameObjectByName(this.gameObject, btnName);
			TGCommonFunc.AddBtnMsg(btnGO, new UIMsgDelegate(this.OnBtnClick), UIButtonMsg.Trigger.OnClick, AudioType.ConfirmClick);
		}
		// Here the sprite sits on the button object itself, while the one-draw and five-draw
		// buttons use a child named Sprite.
		this.m_showRewardSprite = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Btn_CardReward");
		GameObject moneyOneBtn = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_MoneyOne");
		this.m_btnOneSprite = TGCommonFunc.GetComponentByName<UISprite>(moneyOneBtn, "Sprite");
		GameObject moneyFiveBtn = TGCommonFunc.GetGameObjectByName(this.gameObject, "Btn_MoneyFive");
		this.m_btnFiveSprite = TGCommonFunc.GetComponentByName<UISprite>(moneyFiveBtn, "Sprite");
		this.m_btnBgSprite = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_SoulBox");
	}

	/// <summary>
	/// Needs Init to have found all four sprites, since each atlas is assigned without a null
	/// check.
	/// </summary>
	public void SetAtlas(UIAtlas atlas)
	{
		this.m_showRewardSprite.atlas = atlas;
		this.m_btnOneSprite.atlas = atlas;
		this.m_btnFiveSprite.atlas = atlas;
		this.m_btnBgSprite.atlas = atlas;
	}

	/// <summary>
	/// Looks up the clicked object's name; a name missing from the map sends no event.
	/// </summary>
	private void OnBtnClick(GameObject btnGO)
	{
		if (UISoulBoxPanel.m_btnNameToEventDic.ContainsKey(btnGO.name))
		{
			this.m_uiEventCall(UISoulBoxPanel.m_btnNameToEventDic[btnGO.name]);
		}
	}

	/// <summary>
	/// The activity icon and the five-draw cost icon share one sprite name, so both costs show the
	/// same currency icon.
	/// </summary>
	public void SetActivityIcon(string icon)
	{
		this.activityIcon.spriteName = icon;
		this.m_fiveCostIcon.spriteName = icon;
	}

	/// <summary>
	/// The five-draw cost is five times the single cost: costNum 20 shows "20" and "100".
	/// </summary>
	public void SetSoulBoxData(List<ItemNormalData> data, int costNum)
	{
		this.soulBoxCost.text = costNum.ToString();
		this.m_fiveCost.text = (costNum * 5).ToString();
	}
}
