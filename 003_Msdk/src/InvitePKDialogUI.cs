/*
 * Shows the inviting player's head and a countdown. The countdown runs as a coroutine on the panel
 * component, updates the label every second and, at zero, hides the popup and reports false. OK
 * reports true, and close and cancel report false. The buttons do not hide the popup; the owner
 * decides. Destroy stops the countdown through Hide and then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class InvitePKDialogUI {
	
	private GameObject m_gameObject;
	private System.Action<bool> m_callBack;
	
	private UIPanel m_panel;
	private NormalPlayerHeadUI m_playerHead;
	private UILabel m_remainTimeLabel;
	
	public InvitePKDialogUI(GameObject gameObject, System.Action<bool> callBack)
	{
		m_gameObject = gameObject;
		m_callBack = callBack;
		
		m_panel = m_gameObject.GetComponent<UIPanel>();
		m_playerHead = new NormalPlayerHeadUI(TGCommonFunc.GetGameObjectByName(m_gameObject, "Panel_HeroHeadInfo"));
		
		m_remainTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_RemainTime");
		
		GameObject go = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_OK");
		TGCommonFunc.AddBtnMsg(go, OnOkClick);
		
		GameObject go1 = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Close");
		TGCommonFunc.AddBtnMsg(go1, OnCloseClick);
		
		GameObject go2 = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Cancel");
		TGCommonFunc.AddBtnMsg(go2, OnCloseClick);
	}
	
	public void Show(NormalPlayerHeadData headData, int remainTime)
	{
		m_gameObject.SetActive(true);
		m_playerHead.Show(headData);
		// Every Show starts a new countdown; any earlier one still running is stopped first.
		m_panel.StopAllCoroutines();
		m_panel.StartCoroutine(this.StartTimeDown(remainTime));
	}
	
	public void Hide()
	{
		// Stopping the panel's coroutines keeps a hidden popup from timing out later.
		m_panel.StopAllCoroutines();
		m_gameObject.SetActive(false);
	}
	
	private IEnumerator StartTimeDown(int remainTime)
	{
		WaitForSeconds wait = new WaitForSeconds(1);
		// Example: remainTime 3 shows "3秒", "2秒" and "1秒", one second each. A remainTime of 0 or
		// less skips straight to the end.
		for(int i = remainTime; i > 0; i--)
		{
			m_remainTimeLabel.text = i + "秒";
			yield return wait;
		}
		// Yielding a plain value waits one frame before the popup hides.
		yield return 1;
		this.Hide();
		if(m_callBack != null)
		{
			m_callBack(false);
		}
	}
	
	private void OnOkClick(GameObject go)
	{
		if(m_callBack != null)
		{
			m_callBack(true);
		}
	}
	
	private void OnCloseClick(GameObject go)
	{
		if(m_callBack != null)
		{
			m_callBack(false);
		}
	}
	
	public void Destroy()
	{
		this.Hide();
		GameObject.Destroy(m_gameObject);
		m_gameObject = null;
	}
}
