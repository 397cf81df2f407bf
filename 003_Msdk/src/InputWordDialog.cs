/*
 * Holds one text-input popup. Init builds it on demand, and Show sets the callback, title, tip and
 * default text. The background and close button destroy the popup without calling back. OK reads
 * the text, destroys the popup, then passes the text to the callback.
 */
using UnityEngine;
using System;

public class InputWordDialog {
	
	private static InputWordDialog m_instance;
	
	private GameObject m_dialogGO;
	private UILabel m_title;
	private UILabel m_tips;
	private UIInput m_input;
	private System.Action<string> m_callBack;
	
	public InputWordDialog()
	{
		
	}
	
	public static InputWordDialog GetInstance()
	{
		if(m_instance == null)
		{
			m_instance = new InputWordDialog();
		}
		return m_instance;
	}
	
	private void Init()
	{
		if(m_dialogGO == null)
		{
			m_dialogGO = PubMethod.GetInstanceGObyPath("PublicDialog/InputWordDialog", EldaRaCore.GetIntance().GetUICameraGO());
			m_title = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Title");
			m_tips = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Tips");
			m_input = TGCommonFunc.GetComponentByName<UIInput>(m_dialogGO, "Input_Content");
			
			GameObject backgroundGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_BlackBg");
			TGCommonFunc.AddBtnMsg(backgroundGO, OnClose);
			
			backgroundGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Btn_Close");
			TGCommonFunc.AddBtnMsg(backgroundGO, OnClose);
			
			GameObject btn = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Button_Center");
			TGCommonFunc.AddBtnMsg(btn, OnOk);
		}
	}
	
	public void Show(Action<string> callBack, string title, string tips, string defaultStr = "")
	{
		this.Init();
		// Each Show replaces the callback, so only the latest caller receives the text.
		m_callBack = callBack;
		m_title.text = title;
		m_tips.text = tips;
		m_input.value = defaultStr;
	}
	
	public void Destroy()
	{
		GameObject.Destroy(m_dialogGO);
		this.m_dialogGO = null;
		this.m_title = null;
		this.m_tips = null;
		this.m_input = null;
	}
	
	private void OnClose(GameObject go)
	{
		this.Destroy();
	}
	
	private void OnOk(GameObject go)
	{
		// The value is read before Destroy, because Destroy sets m_input to null.
		string content = this.m_input.value;
		this.Destroy();
		if(m_callBack != null)
		{
			m_callBack(content);
		}
	}
}
