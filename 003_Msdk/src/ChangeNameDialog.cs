/*
 * Runs a rename dialog under a root object, shows what a rename costs, and passes its button
 * clicks to a callback supplied by the caller. The constructor caches the name input, the cost
 * label and the cost icon, registers one click handler for every entry in the button table, and
 * then hides the dialog. ShowDialog fills in the name and picks either an item-count cost or a
 * currency cost, turning the label red when the player falls short. Each click sends the mapped
 * event type and the rename-card flag from the latest ShowDialog, and the caller reads the typed
 * name back with GetNowShowName.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;
using ProtoTable;
using Msdk;

public class ChangeNameDialog
{
	GameObject m_root;

	Action<SettingDialogEventType, object> m_uiCallBack;

	/// <summary>
	/// Keys are names of child objects. The constructor looks up each key to register the handler,
	/// and OnBtnClick uses the clicked object's name to find the event again, so a renamed scene
	/// object stops sending its event. Three names lead to CloseDialog.
	/// </summary>
	Dictionary<string, SettingDialogEventType> m_btnNameToTypeDic = new Dictionary<string, SettingDialogEventType>(){

		{"Btn_CloseBgInDialog",    SettingDialogEventType.CloseDialog},
		{"Btn_Close",              SettingDialogEventType.CloseDialog},
        {"Btn_Close2", SettingDialogEventType.CloseDialog},
		{"Btn_RandomName",         SettingDialogEventType.RandomName},
		{"Btn_Confirm",            SettingDialogEventType.ChangeName},


	};

    public class ChangeNameDialogData
    {
        public string name;
        public double money;
        public bool useRenameCard;
    }

	UIInput m_name;
	UILabel CoinLabel;
	UISprite costTypeSprite;
	/// <summary>
	/// Set by ShowDialog and passed as the callback argument on every click, so a click before the
	/// first ShowDialog reports false.
	/// </summary>
	bool ishaveRenameCard = false;

	public ChangeNameDialog (GameObject go, Action<SettingDialogEventType, object> uiCallBack)
	{
		m_root = go;
		m_uiCallBack = uiCallBack;
		m_name = TGCommonFunc.GetComponentByName<UIInput> (m_root, "Input_Name");

		CoinLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "CoinLabel");
		costTypeSprite = TGCommonFunc.GetComponentByName<UISprite>(m_root, "CostType");

		foreach (var item in m_btnNameToTypeDic)
		{
			GameObject go1 = TGCommonFunc.GetGameObjectByName(m_root, item.Key);
			TGCommonFunc.AddBtnMsg(go1, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
		}

		// The dialog starts hidden; only ShowDialog activates the root.
		HideDialog();
	}

	public void ShowDialog(ChangeNameDialogData data)
	{
		m_name.value = data.name;
		ishaveRenameCard = data.useRenameCard;

		int itemCount = GameClient.game_client_.item_bag_.getItemCount((ushort)ClientImport.getGlobalVar("GV_PlayerReName_ItemID"));
		// Reset to yellow first because both branches below only ever set red. Without this, a red
		// label from an earlier showing would stay red.
		CoinLabel.color = Color.yellow;

		// The item cost is used only when the caller asks for a card and at least one is owned.
		// With zero cards the currency cost is shown even if useRenameCard is true. For example,
		// owning 1 card with a cost of 2 shows both counts through ASlashB, and the label turns
		// red because 1 < 2.
		if(data.useRenameCard && itemCount > 0)
		{
			costTypeSprite.atlas = PubMethod.GetAtlasByAtlasName("ShareResources/Props_Atlas1",false,false);
			costTypeSprite.spriteName = "32312";
			int needItemCount = (int)ClientImport.getGlobalVar("GV_PlayerReName_ItemCost");

			CoinLabel.text = PubMethod.ASlashB(itemCount,needItemCount);

			if (itemCount < needItemCount)
			{
				CoinLabel.color = Color.red;
			}
		}
		else
		{
			costTypeSprite.atlas = PubMethod.GetAtlasByAtlasName("Share_Atlas",false,false);
			costTypeSprite.spriteName = "diamond";

			// The label turns red when money is below the cost global. The text is the cost
			// itself, not the player's balance.
			if (data.money < ClientImport.getGlobalVar("GV_PlayerReName_Cost"))
			{
				CoinLabel.color = Color.red;
			}
			CoinLabel.text = ClientImport.getGlobalVar("GV_PlayerReName_Cost").ToString();
		}

		m_root.SetActive(true);
	}

	public void RandonNameShow(string name)
	{
		m_name.value = name;
	}

	public void HideDialog()
	{
		// The null check makes HideDialog do nothing after OnDestroy has cleared m_root, instead
		// of throwing.
		if (m_root != null)
			m_root.SetActive(false);
	}

	public string GetNowShowName()
	{
		return m_name.value;
	}

	void OnBtnClick (GameObject btnGO)
	{
		// Clicks from objects whose name is not a key in the table are ignored.
		if(m_btnNameToTypeDic.ContainsKey(btnGO.name))
		{
			m_uiCallBack(m_btnNameToTypeDic[btnGO.name], ishaveRenameCard);
		}
	}

	public void OnDestroy ()
	{
		m_root = null;
		m_name = null;
		CoinLabel = null;
	}
}
