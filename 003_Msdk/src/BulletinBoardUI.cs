/*
 * Wraps a bulletin board prefab. CreateBulletinBoardUIGo loads the prefab asynchronously and
 * passes an instance under the UI camera to a callback. The constructor binds the title and
 * content labels and routes the OK button to CloseBulletinBoard, and SetContent shows the board
 * before filling it.
 */
using System;
using UnityEngine;

public class BulletinBoardUI : UIBase
{
	private UILabel m_bulletinBoardContent;
    private UILabel m_title ;

	public BulletinBoardUI(GameObject go, IBulletinBoardUICallback callback) : base(go)
	{
		m_bulletinBoardContent = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Content");
        m_title= TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Title");

		GameObject okBtn = TGCommonFunc.GetGameObjectByName(m_root, "Btn_OK");
		TGCommonFunc.AddBtnMsg(okBtn,(GameObject gg)=>{
			callback.CloseBulletinBoard();
		});
	}
    public void SetTitle(string title)
    {
        m_title.text = title;
    }
	public void SetContent(string content)
	{
		Enable(true);
		m_bulletinBoardContent.text = content;
	}

	public static void CreateBulletinBoardUIGo(Action<GameObject> complete)
	{
		EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("LobbySys/BulletinBoard", 
		                                                             AssetType.AT_Ui,
		                                                             (uiGo, _params) => {
			// If the load returns null, complete is not invoked at all, so the caller gets neither
			// an instance nor a notice.
			if (uiGo != null)
			{
				complete(PubMethod.GetInstanceGobyPrefab(uiGo as GameObject, EldaRaCore.GetIntance().GetUICameraGO()));
			}
		});
	}
}
