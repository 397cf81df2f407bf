/*
 * Shows the first-battle panel under the UI camera. A click on its child named Sprite only tells
 * the battle UI callback; the panel stays until Destroy is called.
 */
using System;
using UnityEngine;
public class FirstBattleUI
{
	private GameObject m_panel;
	private IBattleUICallBack m_callBack;
	public FirstBattleUI(IBattleUICallBack callBack, UICamera uiCamera)
	{
		this.m_callBack = callBack;
		GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
		GameObject resourceByPath = resourceMgr.GetResourceByPath<GameObject>("FieldSys/FirstBattle");
		this.m_panel = (UnityEngine.Object.Instantiate(resourceByPath, Vector3.zero, Quaternion.identity) as GameObject);
		this.m_panel.name = "FirstBattleUISystem";
		this.m_panel.transform.parent = uiCamera.transform;
		this.m_panel.transform.localScale = Vector3.one;
		this.m_panel.transform.localPosition = Vector3.zero;
		// The click target is found by the name Sprite, so the prefab must have a child of that
		// name.
		GameObject closeGo = TGCommonFunc.GetGameObjectByName(this.m_panel, "Sprite");
		TGCommonFunc.AddBtnMsg(closeGo, new UIMsgDelegate(this.OnClose), UIButtonMsg.Trigger.OnClick, AudioType.BTN_CLICK);
	}
	private void OnClose(GameObject go)
	{
		this.m_callBack.OnDestoryFirstBattle();
	}
	public void Destroy()
	{
		// Unity's bool conversion also skips a panel that Unity has already destroyed.
		if (this.m_panel)
		{
			UnityEngine.Object.Destroy(this.m_panel);
		}
	}
}
