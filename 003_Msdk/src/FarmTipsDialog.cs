/*
 * Controls a simple tips popup: the constructor finds the content label and wires both the close
 * button and the dark backdrop to hide it, Refresh only sets the text, and Show toggles
 * visibility.
 */
using UnityEngine;

public class FarmTipsDialog
{
	private GameObject m_dialog;
	
	private UILabel m_tipsLabel;
	
	public FarmTipsDialog(GameObject dialog)
	{
		m_dialog = dialog;
		m_tipsLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Content");
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"), delegate
		{
			Show(false);
		});
		TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Sprite_Black"), delegate
		{
			Show(false);
		});
	}
	
	public void Show(bool show)
	{
		m_dialog.SetActive(show);
	}
	
	public void Refresh(string tips)
	{
		m_tipsLabel.text = tips;
	}
}
