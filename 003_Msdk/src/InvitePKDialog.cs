/*
 * Holds one PK-invitation popup. Show builds the UI if needed and stores the click callback. Every
 * result, whether OK, cancel or timeout, comes through OnBtnClick, which destroys the UI before
 * passing on the bool, so the next Show builds a new one.
 */
using UnityEngine;
using System;

public class InvitePKDialog {
	
	private static InvitePKDialog m_instance;
	
	private InvitePKDialogUI m_dialogUI;
	private System.Action<bool> m_btnClickCall;

	public InvitePKDialog()
	{
		
	}
	
	public static InvitePKDialog GetInstance()
	{
		if(m_instance == null)
		{
			m_instance = new InvitePKDialog();
		}
		return m_instance;
	}
	
	public void Show(NormalPlayerHeadData headData, int remainTime, System.Action<bool> clickCall)
	{
		this.Init();
		m_btnClickCall = clickCall;
		m_dialogUI.Show(headData, remainTime);
	}
	
	private void Init()
	{
		if(m_dialogUI == null)
		{
			GameObject go = PubMethod.GetInstanceGObyPath("InvitePKDialog/InvitePKDialog", EldaRaCore.GetIntance().GetUICameraGO());
			m_dialogUI = new InvitePKDialogUI(go, OnBtnClick);
		}
	}
	
	private void OnBtnClick(bool isOk)
	{
		this.Destroy();
		m_btnClickCall(isOk);
	}
	
	private void Destroy()
	{
		if(m_dialogUI != null)
		{
			m_dialogUI.Destroy();
			m_dialogUI = null;
		}
	}
}
