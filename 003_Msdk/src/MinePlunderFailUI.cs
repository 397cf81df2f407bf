/*
 * Failure dialog for a plunder. The close button, the background and the cancel button only hide
 * it, while the submit button asks the IMineSystem callback to rob again.
 */
using UnityEngine;
using static GameClient;

public class MinePlunderFailUI
{
	private GameObject gameObject;
	private IMineSystem m_callBack;
	public MinePlunderFailUI(GameObject parent, IMineSystem callBack)
	{
		m_callBack = callBack;

		gameObject = TGCommonFunc.GetGameObjectByName (parent,"MinePlunderFailUI");

		GameObject closeBg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_CloseBg");
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        TGCommonFunc.AddBtnMsg(closeBtn, OnCloseBtn);
		TGCommonFunc.AddBtnMsg(closeBg, OnCloseBtn);

        GameObject Button_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Submit");

        GameObject Button_Cancel = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Cancle");
        TGCommonFunc.AddBtnMsg(Button_Cancel, OnCloseBtn);
        TGCommonFunc.AddBtnMsg(Button_Close, OnContinueChallege);
	}

	public bool show
    {
        set { gameObject.SetActive(value); }
    }

	private void OnCloseBtn(GameObject go)
	{
		show = false;
	}
    private void OnContinueChallege(GameObject go)
    {
        // Calls OnRobPlayer with 0 and false and leaves this dialog visible.
        m_callBack.OnRobPlayer(0,false);
    }

}
