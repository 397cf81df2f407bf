/*
 * Wraps a dialog object created under a parent. The object starts hidden until ShowDialog
 * activates it and sets its text. Each of the two buttons only reports an event through the
 * callback given at construction. Hiding is left to Hide, and DestroyGo destroys the object.
 */
using UnityEngine;
public class BuyCoinNoTimeDialogUI
{

    GameObject m_go;
    UILabel Label;
    System.Action<EBuyCoinEventType> m_callback;
	
    public BuyCoinNoTimeDialogUI(GameObject parent, System.Action<EBuyCoinEventType> callback)
    {
        m_callback = callback;

        m_go = PubMethod.GetInstanceGObyPath("BuyCoinDialog/BuyCoinNoTimes", parent);
        Label = TGCommonFunc.GetComponentByName<UILabel>(m_go, "Label");
        
        m_go.SetActive(false);

        GameObject Btn_Left = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Left");
        TGCommonFunc.AddBtnMsg(Btn_Left, CloseDialog, UIButtonMsg.Trigger.OnClick, AudioType.CostDefault);

        GameObject Btn_Right = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Right");
        TGCommonFunc.AddBtnMsg(Btn_Right, ViewVipInfo, UIButtonMsg.Trigger.OnClick, AudioType.CostDefault);
    }

    public void ShowDialog(string tips)
    {
        m_go.SetActive(true);
        Label.text = tips;
    }

    void CloseDialog(GameObject go)
    {
        // Closing does not deactivate the object here, so it stays visible until someone calls
        // Hide.
        m_callback(EBuyCoinEventType.Close);
    }

	public void Hide()
	{
		m_go.SetActive (false);
	}

	void ViewVipInfo(GameObject go)
	{
		m_callback (EBuyCoinEventType.ViewBuyCoinVipInfo);
	}
    public void DestroyGo()
    {
        Object.Destroy(m_go);
    }

}
