/*
 * Builds and drives a reward list panel in one of two modes chosen at construction: a box mode
 * with a one-key claim button, fed by ShowBoxRewardUI, and a titled mode used by ShowWanteUI and
 * ShowMemberPlanUI. Each reward row is a WantedRewardItemUI that fills item slots from its grid's
 * existing children, shows a progress count and, for claimable entries, forwards clicks to the
 * IBarbarianbreakout callback. The panel keeps the last data list in itemDatas, which
 * resetOnekeyType and OneKey read to decide and collect what can be claimed at once. The close
 * button destroys the panel root and drops row references.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games;
using static GameClient;
using ProtoBuf;

/// <summary>
/// 物品悬赏界面UI
/// </summary>
public class WantedRewardPanelUI
{
	/// <summary>
	/// 成员进度UI
	/// </summary>
	public class MemberPlanItemUI
	{
		private UnityEngine.GameObject itemGo;
		private UILabel nameLabel;
		private UILabel levelLabel;
		private UISprite vip1;
		private UISprite vip2;
		private UILabel fightLabel;
		private UILabel countLabel;
		private UITexture icon;

		/// <summary>
		/// Set by Show and read by the click handler when it fires, so the lineup dialog always
		/// opens for the player shown last; it stays 0 until Show runs.
		/// </summary>
		public long player_dbid;

		public MemberPlanItemUI(UnityEngine.GameObject go)
		{
			itemGo = go;
			nameLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "NameLabel"); 
			levelLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "Label_LeadLevel"); 
			vip1 = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "Sprite_Vip1"); 
			vip2 = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "Sprite_Vip2"); 
			fightLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "FightLabel"); 
			countLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "CountLabel"); 
			icon = TGCommonFunc.GetComponentByName<UITexture>(itemGo, "Texture_LeadIcon");

			TGCommonFunc.AddBtnMsg(itemGo, delegate(UnityEngine.GameObject btn) {
				PublicDialogSys.GetInstance().ShowLineupDialog(this.player_dbid);
			}, UIButtonMsg.Trigger.OnClick, (AudioType)30);
		}

		/// <summary>
		/// Completion callback for the asynchronous load started in Show; the loaded object is
		/// applied as the icon's material, and anything that is not a Material becomes null through
		/// the as cast.
		/// </summary>
		private void budleCall(UnityEngine.Object bundle, params object[] _params)
		{
			icon.material = bundle as UnityEngine.Material;

		}


		public void Show(MemberPlanItemData data)
		{
			player_dbid = data.player_dbid;
			nameLabel.text = data.userName; 
			levelLabel.text = data.Level.ToString(); 
			fightLabel.text = data.fight.ToString(); 
			countLabel.text = data.cityCount + "/7"; 
			// Cleared before the asynchronous load below, whose result reaches the icon later
			// through budleCall.
			icon.mainTexture = null;
			string path = PubMethod.GetPlayerTextureIconById(data.iconId);
			EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(path, AssetType.AT_Material, budleCall, null);

			// Levels of two digits use both sprites, one per digit: vipLv 12 gives "vip_1" and
			// "vip_2", while vipLv 7 gives "vip_7" and an empty second sprite.
			if (data.vipLv >= 10)
			{
				vip1.spriteName = "vip_" + (data.vipLv / 10).ToString();
				vip2.spriteName = "vip_" + (data.vipLv % 10).ToString();
			}
			else
			{
				vip1.spriteName = "vip_" + (data.vipLv).ToString();
				vip2.spriteName = "";
			}
		}
	}
	/// <summary>
	/// 物品悬赏预览界面
	/// </summary>
	public class WantedRewardItemUI
	{
		private UnityEngine.GameObject itemGo;
		private UIGrid grid;
		private UILabel titleLabel1;
		private UILabel titleLabel2;
		private UILabel titleLabel3;
		private UISprite typeSprite;
		private UnityEngine.GameObject okGo;

		/// <summary>
		/// Kept from the last Show so the claim click handler, registered once in the constructor,
		/// reads the current entry.
		/// </summary>
		private RewardPreviewItemData data;
		private List<ItemNormalUI> itemGoList;
		private IBarbarianbreakout m_CallBack;

		private bool isBox;
		private int cityID;

		public WantedRewardItemUI(UnityEngine.GameObject go, IBarbarianbreakout callBack)
		{
			itemGo = go;
			grid = TGCommonFunc.GetComponentByName<UIGrid>(itemGo, "Grid"); 
			titleLabel1 = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "TitleLabel1"); 
			titleLabel2 = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "TitleLabel2"); 
			titleLabel3 = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "TitleLabel3"); 
			typeSprite = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "Btn"); 
			okGo = TGCommonFunc.GetGameObjectByName(itemGo, "go"); 
			// Press and release handlers are attached once to every grid child, including children
			// that Show later hides.
			for (int i=0;i<grid.transform.childCount;i++)
			{
				UnityEngine.GameObject obj = grid.transform.GetChild(i).gameObject;
				TGCommonFunc.AddBtnMsg(obj, BtnDown, UIButtonMsg.Trigger.OnPress, (AudioType)30);
				TGCommonFunc.AddBtnMsg(obj, BtnUp, UIButtonMsg.Trigger.OnRelease, (AudioType)30);
			}

			// Only type 1 entries are claimable; the third argument is 1 for box rows and 2 for
			// other rows, and the city id comes from the last Show.
			TGCommonFunc.AddBtnMsg(typeSprite.gameObject, delegate(UnityEngine.GameObject btn) {
				if(data.type == 1)
				{
					if(isBox)
					{
						callBack.GetBoxReward(data.id, data.rewards, 1,cityID);
					}
					else
					{
						callBack.GetBoxReward(data.id, data.rewards, 2,cityID);
					}
				}
			}, UIButtonMsg.Trigger.OnClick, (AudioType)30);
		}
		
		/// <summary>
		/// Finds the reward slot whose BoxGO is the pressed object and shows its tip at the slot's
		/// position; BtnUp hides it on release.
		/// </summary>
		private void BtnDown(UnityEngine.GameObject btn)
		{
			for(int i=0;i<itemGoList.Count;i++)
			{
				if(itemGoList[i].BoxGO==btn)
				{
					CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), itemGoList[i].DialogData, btn.transform.position, UnityEngine.Vector3.zero, true, string.Empty, 0);
				}
			}
		}
		
		private void BtnUp(UnityEngine.GameObject btn)
		{
			CommonTipsManager.getInstance().hideTips();
		}
		
		public void Show(RewardPreviewItemData data,bool isBox,int cityID)
		{
			this.isBox = isBox;
			this.data = data;
			this.cityID = cityID;
			if(isBox)
			{
				titleLabel1.text = "第" + data.index.ToString() + "波奖励";
				titleLabel2.text = string.Empty;
			}
			else
			{
				titleLabel1.text = string.Empty;
				titleLabel2.text = data.desc;
			}
			// The shown count is capped at the maximum: now 5 with max 3 displays "3/3".
			int now = Math.Min(data.now,data.max);
			titleLabel3.text = now.ToString() +"/" + data.max.ToString();
			for (int i=0;i<grid.transform.childCount;i++)
			{
				UnityEngine.GameObject obj = grid.transform.GetChild(i).gameObject;
				obj.SetActive(false);
			}
			// Rebuilt on every Show so BtnDown only matches slots filled by the current data.
			itemGoList = new List<ItemNormalUI>();
			if(data.rewards!=null)
			{
				// Reward i uses grid child i, so the prefab must have at least as many grid
				// children as there are rewards.
				for(int i=0;i<data.rewards.Count;i++)
				{
					UnityEngine.GameObject obj = grid.transform.GetChild(i).gameObject;
					obj.SetActive(true);
					// Renamed to its index, so slot names follow reward order.
					obj.name = i.ToString();
					ItemNormalUI boxui = new ItemNormalUI(obj);
					ItemNormalData boxdata = PubMethod.GetItemNormalData(data.rewards[i],false,"Plan1");
					boxui.Show(boxdata, string.Empty);
					boxui.nameShow = false;
					itemGoList.Add(boxui);
				}
			}

			// The confirm marker is visible only while the entry is claimable.
			okGo.SetActive(data.type == 1);

			// Type 0 and any unknown type share the same sprite; 1 and 2 each have their own.
			switch(data.type)
			{
			case 0:
				typeSprite.spriteName = "weidacheng";
				break;
			case 1:
				typeSprite.spriteName = "kelingqu_neihuan";
				break;
			case 2:
				typeSprite.spriteName = "yilingqu";
				break;
			default:
				typeSprite.spriteName = "weidacheng";
				break;
			}
		}

		/// <summary>
		/// Only drops references; the GameObjects are destroyed with the panel root in the outer
		/// OnDestroy.
		/// </summary>
		public void OnDestroy()
		{
			itemGo = null;
			grid = null;
			titleLabel1 = null;
			titleLabel2 = null;
			titleLabel3 = null;
			typeSprite = null;
			okGo = null;
			m_CallBack = null;
		}
	}

	public UnityEngine.GameObject gameObject;
	private UIGrid grid;
	private UILabel TitleLabel;//标题label（悬赏、成员进度）
	private UISprite OneKeySprite;

	private IBarbarianbreakout m_CallBack;

	private bool isBox;
	private int cityID;

	private List<WantedRewardItemUI> wantedRewardList;

	/// <summary>
	/// isbox decides which control is looked up: OneKeySprite in box mode, TitleLabel otherwise, so
	/// ShowBoxRewardUI needs box mode and ShowWanteUI or ShowMemberPlanUI need the other mode.
	/// </summary>
	public WantedRewardPanelUI(UnityEngine.GameObject go,bool isbox, IBarbarianbreakout callBack)
	{
		gameObject = go;
		m_CallBack = callBack;
		isBox = isbox;

		if(isbox)
		{
			OneKeySprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Btn_OneKey"); 
			TGCommonFunc.AddBtnMsg(OneKeySprite.gameObject, delegate(UnityEngine.GameObject btn) {
				OneKey();
			}, UIButtonMsg.Trigger.OnClick, (AudioType)30);
		}
		else
		{
			TitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "TitleLabel"); 
		}

		grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "ListGrid"); 

		// Closing runs OnDestroy directly, destroying the root and releasing every row.
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close"), delegate(UnityEngine.GameObject btn) {
			OnDestroy();
		}, UIButtonMsg.Trigger.OnClick, (AudioType)30);
	}

	/// <summary>
	/// 悬赏ui
	/// </summary>
	/// <param name="items">Items.</param>
	public void ShowWanteUI(List<RewardPreviewItemData> items)
	{
		TitleLabel.text = "悬 赏";
		// Stored so OneKey and resetOnekeyType work on the latest list.
		itemDatas = items;
		if(wantedRewardList == null)
		{
			wantedRewardList = new List<WantedRewardItemUI>();
		}

		// When enough rows exist, the first items.Count rows are refilled in place and no new rows
		// are created.
		if(wantedRewardList.Count >= items.Count)
		{
			for(int i = 0;i < items.Count;i ++)
			{
				wantedRewardList[i].Show(items[i],false,cityID);
			}
		}
		else
		{
			for(int i = 0;i < itemDatas.Count;i ++)
			{
				if(i < wantedRewardList.Count)
				{
					wantedRewardList[i].Show(items[i],false,cityID);
					continue;
				}
				// A row is created from the prefab under the grid only when the list has no row at
				// that index yet.
				UnityEngine.GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/BoxRewardItem",grid.gameObject);
				WantedRewardItemUI rewardUI = new WantedRewardItemUI(go, m_CallBack);
				rewardUI.Show(items[i],false,cityID);
				wantedRewardList.Add(rewardUI);
			}
		}
	}
	/// <summary>
	/// 成员进度ui
	/// </summary>
	/// <param name="items">Items.</param>
	public void ShowMemberPlanUI(List<MemberPlanItemData> items)
	{
		TitleLabel.text = "成员进度";

		// Each call creates a fresh row per member without storing it; rows live only as children
		// of the grid.
		for(int i=0;i<items.Count;i++)
		{
			UnityEngine.GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/MemberPlanItem",grid.gameObject);
			MemberPlanItemUI planUI = new MemberPlanItemUI(go);
			planUI.Show(items[i]);
		}
	}
	
	private List<RewardPreviewItemData> itemDatas;
	private List<WantedRewardItemUI> itemUIList;
	/// <summary>
	/// Holds only the rows created by ShowBoxRewardUI, in the same order as itemUIList, so index i
	/// here matches item i.
	/// </summary>
	private List<UnityEngine.GameObject> itemUIGoList = new List<UnityEngine.GameObject>();
	public void ShowBoxRewardUI(List<RewardPreviewItemData> items,int cityId)
	{
		cityID = cityId;
		itemDatas = items;
		if(itemUIList == null)
		{
			itemUIList = new List<WantedRewardItemUI>();
		}

		// Existing rows are reused, missing rows are appended, and rows past items.Count are hidden.
		if(itemUIList.Count == items.Count)
		{
			for(int i=0;i<items.Count;i++)
			{
				itemUIList[i].Show(items[i],true,cityID);
			}
		}
		else
		{
			for(int i=0;i<items.Count;i++)
			{
				if(i < itemUIList.Count)
				{
					itemUIList[i].Show(items[i],true,cityID);
					continue;
				}
				UnityEngine.GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/BoxRewardItem", grid.gameObject);
				WantedRewardItemUI rewardUI =  new WantedRewardItemUI(go, m_CallBack);
				rewardUI.Show(items[i],true,cityID);
				itemUIList.Add(rewardUI);
				itemUIGoList.Add(go);
			}
		}
		// Rows past items.Count are deactivated rather than destroyed, so a later, longer list can
		// reuse them.
		for(int i=0;i<itemUIGoList.Count;i++)
		{
			if(itemUIGoList[i] != null)
				itemUIGoList[i].SetActive(i < items.Count);
		}

		// Must run after itemDatas is set above, since it counts claimable entries in it.
		resetOnekeyType();
	}

	/// <summary>
	/// Counts entries with type 1 and enables the one-key button if any exist: types [1, 0, 1] give
	/// count 2, sprite "button1" and isOneKey true.
	/// </summary>
	public void resetOnekeyType()
	{
		int count = 0;
		for(int i=0;i<itemDatas.Count;i++)
		{
			if(itemDatas[i].type == 1)
				count ++;
		}
		if(count > 0)
		{
			OneKeySprite.spriteName = "button1";
			isOneKey = true;
		}
		else
		{
			OneKeySprite.spriteName = "button1_0";
			isOneKey = false;
		}

	}

	/// <summary>
	/// Set only by resetOnekeyType, so it stays false until ShowBoxRewardUI has run.
	/// </summary>
	private bool isOneKey;
	private void OneKey()
	{
		if(isOneKey)
		{
			List<PlayerReward> itemsrewards = new List<PlayerReward>();
			for(int i=0;i<itemDatas.Count;i++)
			{
				if(itemDatas[i].type == 1)
				{
					// Rewards of every type 1 entry are flattened into one list; such entries must
					// have a non-null rewards list here.
					for(int j=0;j<itemDatas[i].rewards.Count;j++)
					{
						itemsrewards.Add(itemDatas[i].rewards[j]);
					}
				}
			}
			// One request covers all claimable entries for the city stored by the last
			// ShowBoxRewardUI call.
			m_CallBack.GetBoxRewardOneKey(cityID,itemsrewards);
		}
		else
		{
			PublicDialogSys.GetInstance().ShowFlashDialog("没有可领取奖励哦！");
		}
	}

	/// <summary>
	/// Destroying the root also destroys the rows instantiated under its grid; the loops below then
	/// only clear the row objects' references.
	/// </summary>
	public void OnDestroy()
	{
		if(gameObject != null)
		{
			UnityEngine.GameObject.Destroy(gameObject);
			gameObject=null;
		}
		grid = null;
		TitleLabel = null;

		// Both row lists are released the same way, each row first nulling its own fields.
		if(itemUIList != null)
		{
			for(int i=0;i<itemUIList.Count;i++)
			{
				itemUIList[i].OnDestroy();
				itemUIList[i] = null;
			}
			itemUIList.Clear();
			itemUIList = null;
		}

		if(wantedRewardList != null)
		{
			for(int i=0;i<wantedRewardList.Count;i++)
			{
				wantedRewardList[i].OnDestroy();
				wantedRewardList[i] = null;
			}
			wantedRewardList.Clear();
			wantedRewardList = null;
		}
	}
}
