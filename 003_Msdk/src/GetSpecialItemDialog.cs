/*
 * Shows a popup with an item's collected count against the count needed. GetDialogData builds the
 * data from the item tables and bags. Show instantiates the prefab on first use and passes
 * OnDestroy to the UI object as its close callback. OnDestroy destroys the popup and then calls
 * the closeCall stored by the most recent Show, so only the latest caller is notified.
 */
using UnityEngine;
using static GameClient;

public class GetSpecialItemDialog {
	
	private const string m_dialogName = "PublicDialog/GetSpecialItemDialog";
	
	private static GetSpecialItemDialog m_instance;
	
	private GetSpecialItemDialogUI m_dialogUI;
	private GameObject m_dialogGO;
	private System.Action m_closeCall;
	
	public static GetSpecialItemDialog GetInstance()
	{
		if(m_instance == null)
		{
			m_instance = new GetSpecialItemDialog();
		}
		return m_instance;
	}
	
	public void Show(GetSpecialItemDialogData data, System.Action closeCall)
	{
		if(m_dialogUI == null)
		{
			m_dialogGO = PubMethod.GetInstanceGObyPath(m_dialogName, EldaRaCore.GetIntance().GetUICameraGO());
			m_dialogUI = new GetSpecialItemDialogUI(m_dialogGO, OnDestroy);
		}
		// The callback is replaced on every Show, even while the popup is already built.
		m_closeCall = closeCall;
		m_dialogUI.Show(data);
	}
	
	/// <summary>
	/// DestroyImmediate removes the popup at once, and clearing both fields makes the next Show
	/// build it again.
	/// </summary>
	private void OnDestroy()
	{
		m_dialogUI.Hide();
		GameObject.DestroyImmediate(m_dialogGO);
		this.m_dialogGO = null;
		this.m_dialogUI = null;
		if(m_closeCall != null)
		{
			m_closeCall();
		}
	}
	
	/// <summary>
	/// Returns null for an item id with no item data, so callers must check the result before
	/// calling Show.
	/// </summary>
	public static GetSpecialItemDialogData GetDialogData(int itemId, int needCount)
	{
		GetSpecialItemDialogData data = new GetSpecialItemDialogData();
		
		ItemData item_data = game_client_.getItemData((ushort)itemId);
		if(item_data == null)
		{
			return null;
		}
		int itemCount = game_client_.item_bag_.getItemCount((ushort)itemId);
		//itemData
		data.ItemNormalData.ItemId = itemId;
		data.ItemNormalData.ItemName = item_data.itemName_;
		
		// A negative needCount is logged and treated as 0.
		data.NeedCount = 0;
		if(needCount >= 0)
		{
			data.NeedCount = needCount;
		}
		else
		{
			EldaRaCore.LogError("收集物品提供需要数量小于0");
		}
		
		data.ItemNormalData.IsDebris = PubMethod.IsDebris(item_data.sitem_data_.item_type_);
		// For fragments the needCount argument is replaced. card_fraction uses
		// item_effect_param2_, and fraction uses next_fragment_num_ for the star level of the
		// owned card named in item_effect_param1_. If that card is not owned, or it has no star
		// data, the earlier value stays.
		if(data.ItemNormalData.IsDebris)
		{
			if(item_data.sitem_data_.item_type_ == (byte)EItemType.card_fraction)
			{
				data.NeedCount = (int)item_data.sitem_data_.item_effect_param2_;
			}
			else if(item_data.sitem_data_.item_type_ == (byte)EItemType.fraction)
			{
				int cardId = item_data.sitem_data_.item_effect_param1_;
				GameCard gameCard = game_client_.card_bag_.getGameCard(cardId);
				if(gameCard != null)
				{
					SCardStarData cardStarData = EldaRaCore.GetCardStarData(gameCard.game_card_.card_star_level_);
					if(cardStarData != null)
					{
						data.NeedCount = (int)cardStarData.next_fragment_num_;
					}
				}
			}
		}
		//设置状态
		data.Finish = false;
		// Finish is true when the owned count reaches the need. Example: 12 owned against a need
		// of 30 is unfinished, and a need of 0 always counts as finished.
		if(itemCount >= data.NeedCount)
		{
			data.Finish = true;
		}
		data.ItemNormalData.ItemCount = itemCount;
		SItemData sItemData = item_data.sitem_data_;
		byte quality = sItemData.quality_level_;
		data.ItemNormalData.QualityColor = PubMethod.GetQualityColor(quality);
		data.ItemNormalData.QualityBgName = PubMethod.GetQualityBGName(quality,
			0,
			PubMethod.IsCardDebris(item_data.sitem_data_.item_type_));
		UIAtlas useAtlas = PubMethod.GetAtlasByAtlasName(item_data.itemAtlas_,
			PubMethod.IsCardDebris(item_data.sitem_data_.item_type_),
			false);
		data.ItemNormalData.UseAtlas = useAtlas;
		data.ItemNormalData.ItemIcon = item_data.itemIcon_;
		data.ItemNormalData.DebrisIcon = PubMethod.DebrisIcon(item_data.sitem_data_.item_type_);
		data.ItemNormalData.BgSprite = PubMethod.GetDebrisBg(item_data.sitem_data_.item_type_);
		
		return data;
	}
}
