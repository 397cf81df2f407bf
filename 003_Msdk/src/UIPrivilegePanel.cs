/*
 * Wires a privilege panel whose root is hidden at construction. One button enters the VIP gift
 * system through QQVipGiftSys, two center buttons open a sub-panel showing one of its two child
 * groups, and two close controls hide that sub-panel again. All five buttons share one handler
 * that tells them apart by reference equality with the cached objects.
 */
using UnityEngine;

public class UIPrivilegePanel {

	GameObject gameObject;
	GameObject QQVipPrivilege;
	GameObject wxCenter;
	GameObject PrivilegePanel;
	GameObject QQprivilege;
	GameObject WXprivilege;
	GameObject Btn_ClosePanel;
	GameObject Btn_ClosePanel2;
	GameObject QQCenter;
	public UIPrivilegePanel(GameObject go) {
		gameObject = go;
		QQVipPrivilege = TGCommonFunc.GetGameObjectByName(gameObject,"QQVipPrivilege");
		wxCenter = TGCommonFunc.GetGameObjectByName(gameObject,"WXCenter");
		PrivilegePanel = TGCommonFunc.GetGameObjectByName(gameObject,"PrivilegePanel");
		QQprivilege = TGCommonFunc.GetGameObjectByName(PrivilegePanel,"QQ");
		WXprivilege = TGCommonFunc.GetGameObjectByName(PrivilegePanel,"WX");
		Btn_ClosePanel = TGCommonFunc.GetGameObjectByName(PrivilegePanel,"Sprite_Bg");
		Btn_ClosePanel2 = TGCommonFunc.GetGameObjectByName(PrivilegePanel,"Btn_CloseWX");
		QQCenter = TGCommonFunc.GetGameObjectByName(gameObject,"QQCenter");

		TGCommonFunc.AddBtnMsg(QQVipPrivilege,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		TGCommonFunc.AddBtnMsg(wxCenter,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		TGCommonFunc.AddBtnMsg(QQCenter,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		TGCommonFunc.AddBtnMsg(Btn_ClosePanel,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		TGCommonFunc.AddBtnMsg(Btn_ClosePanel2,buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.Button);
		gameObject.SetActive(false);
	}

	public void Show(int loginfrom,int appfrom){
		gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	void buttonClick(GameObject btn){
		if(btn == QQVipPrivilege){
			QQVipGiftSys.GetInstance().EnterSys();
		}
		else if(btn == QQCenter){
			ShowPanel(true);
		}
		else if(btn == wxCenter){
			ShowPanel(false);
		}
		else if(btn == Btn_ClosePanel || btn == Btn_ClosePanel2){
			PrivilegePanel.SetActive(false);
		}
	}

	/// <summary>
	/// Exactly one of the "QQ" and "WX" children is shown: isqq true shows "QQ", false shows "WX".
	/// </summary>
	void ShowPanel(bool isqq){
		PrivilegePanel.SetActive(true);
		QQprivilege.SetActive(isqq);
		WXprivilege.SetActive(!isqq);
	}
}
