/*
 * Holds one lazily created formation-warning popup. Show builds the prefab on first use, or again
 * after a close, and sets the message. Both the fight and close buttons destroy the instance, so
 * the next Show builds a fresh one.
 */
using UnityEngine;

public class FormationWarningDialog {
	
	private static FormationWarningDialog m_instance;
	
	private GameObject m_dialogGO;
	private UILabel m_content;
	
	public FormationWarningDialog()
	{
	}
	
	public static FormationWarningDialog GetInstance()
	{
		if(m_instance == null)
		{
			m_instance = new FormationWarningDialog();
		}
		return m_instance;
	}
	
	private void Init()
	{
		// m_dialogGO being null is the only sign that the popup must be built again after a close.
		if(m_dialogGO == null)
		{
			m_dialogGO = PubMethod.GetInstanceGObyPath("FormationWarningDialog/FormationWarningDialog", EldaRaCore.GetIntance().GetUICameraGO());
			m_content = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Letter");
			
			GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Button_Fight");
			TGCommonFunc.AddBtnMsg(btnGO, OnClose);
			
			btnGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Button_Close");
			TGCommonFunc.AddBtnMsg(btnGO, OnClose);
		}
	}
	
	public void Show(string warning)
	{
		Init();
		m_dialogGO.SetActive(true);
		m_content.text = warning;
	}
	
	/// <summary>
	/// Clearing both references lets Init recreate the popup and its label on the next Show.
	/// </summary>
	private void Destroy()
	{
		if(m_dialogGO != null)
		{
			GameObject.Destroy(m_dialogGO);
			m_dialogGO = null;
	 		m_content = null;
		}
	}
	
	private void OnClose(GameObject go)
	{
		this.Destroy();
	}
}
