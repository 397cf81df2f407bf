/*
 * Binds one card panel to a GameObject. The panel has a card head and a list of equip slot
 * widgets, which SetData fills from a FuWenCardData. Its re-select button reports the current card
 * ID through the callback.
 */
using UnityEngine;
using static GameClient;
using System.Collections.Generic;
using System;
using Module.Log;
public class FuWenCardUI 
{
	private GameObject m_ui;
	private List<FuWenSysItemUI> m_equips;
	private Action<int> m_callBack;
	private int m_cardID;
	private NormalCardHeadUI m_cardHead;
	public FuWenCardUI(GameObject go, Action<int> callBack)
	{
		// On a null argument the constructor logs and returns, so every field stays unset.
		if (go == null || callBack == null)
		{
			EldaRaCore.LogError("go or callBack is null  :  " + (go == null).ToString() + "    " + (callBack == null).ToString());
			return;
		}
		m_ui = go;
		m_callBack = callBack;
		GameObject button_ReSelect = TGCommonFunc.GetGameObjectByName(m_ui, "Button_ReSelect");
		TGCommonFunc.AddBtnMsg(button_ReSelect, delegate (GameObject obj)
		{
			if (m_callBack != null)
			{
				// m_cardID is whatever the last SetData stored, and 0 before any call.
				m_callBack(m_cardID);
			}
		}, UIButtonMsg.Trigger.OnClick, AudioType.common_click);
		var headUIGo = TGCommonFunc.GetGameObjectByName(m_ui, "HeadUI");
		m_cardHead = new NormalCardHeadUI(headUIGo);
		GameObject equips_root = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_equipsStr);
		m_equips = FuWenSysPredefine.GetEquips(equips_root, FuWenSysPredefine.m_equipStr);

	}
	public void SetData(FuWenCardData data)
	{
		// Passing null hides the panel and leaves the previous card ID and widgets as they are.
		m_ui.SetActive(data != null);
		if (data == null)
		{
			return;
		}
		m_cardID = data.m_cardID;
		m_cardHead.SetData(data.m_cardData, true);
		FuWenSysPredefine.SetEquipInfo(m_equips, data, true, false);
	}
}
