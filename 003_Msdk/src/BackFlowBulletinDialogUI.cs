/*
 * Binds the bulletin dialog prefab's children by name. Each child of GoContentBtnParent becomes a
 * content button that reports its child index. The close and arrow buttons report to the callback.
 * ShowWelcome switches between the welcome and content views.
 */
using UnityEngine;

public class BackFlowBulletinDialogUI : UIBase
{
	private UITexture Texture_Bulletin;

	private GameObject Btn_Close;

	private GameObject Welcome;

	private UILabel Label_Name;

	private GameObject GoContentBtnParent;

	private GameObject Content;

	private GameObject Btn_Left;

	private GameObject Btn_Right;

	public BackFlowBulletinDialogUI(GameObject go, IBackFlowBulletinDialogCallback callback) : base(go)
	{
		this.Texture_Bulletin = TGCommonFunc.GetComponentByName<UITexture>(this.m_root, "Texture_Bulletin");
		this.Btn_Close = TGCommonFunc.GetGameObjectByName(this.m_root, "Btn_Close");
		this.Welcome = TGCommonFunc.GetGameObjectByName(this.m_root, "Welcome");
		this.Label_Name = TGCommonFunc.GetComponentByName<UILabel>(this.m_root, "Label_Name");
		this.GoContentBtnParent = TGCommonFunc.GetGameObjectByName(this.m_root, "GoContentBtnParent");
		this.Content = TGCommonFunc.GetGameObjectByName(this.m_root, "Content");
		this.Btn_Left = TGCommonFunc.GetGameObjectByName(this.m_root, "Btn_Left");
		this.Btn_Right = TGCommonFunc.GetGameObjectByName(this.m_root, "Btn_Right");
		for (int i = 0; i < this.GoContentBtnParent.transform.childCount; i++)
		{
			GameObject contentBtn = this.GoContentBtnParent.transform.GetChild(i).gameObject;
			// Copy the index per iteration. A C# for-loop variable is shared across iterations, so
			// without the copy every button would report the final count.
			int tempIndex = i;
			TGCommonFunc.AddBtnMsg(contentBtn, delegate(GameObject gg)
			{
				callback.OnGoContent(tempIndex);
			}, UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		}
		TGCommonFunc.AddBtnMsg(this.Btn_Close, delegate(GameObject gg)
		{
			callback.OnClose();
		}, UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		TGCommonFunc.AddBtnScaleAndColor(this.Btn_Close);
		TGCommonFunc.AddBtnMsg(this.Btn_Left, delegate(GameObject gg)
		{
			callback.OnArrow(true);
		}, UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		TGCommonFunc.AddBtnScaleAndColor(this.Btn_Left);
		TGCommonFunc.AddBtnMsg(this.Btn_Right, delegate(GameObject gg)
		{
			callback.OnArrow(false);
		}, UIButtonMsg.Trigger.OnClick, AudioType.ASE_LOBBY_MENU_BUTTON_START);
		TGCommonFunc.AddBtnScaleAndColor(this.Btn_Right);
	}

	public void SetTexture(Texture2D texture)
	{
		this.Texture_Bulletin.mainTexture = texture;
	}

	public void SetName(string name)
	{
		this.Label_Name.text = name;
	}

	public void ShowWelcome(bool show)
	{
		// Welcome and Content are always set to opposite states.
		this.Welcome.SetActive(show);
		this.Content.SetActive(!show);
	}
}
