/*
 * Builds the head-icon picker panel under the given parent. The constructor instantiates the
 * panel, wires its close buttons through a name-to-event table, and creates one HeadIconUI cell
 * per data entry; clicking a cell reports ChangeHeadIcon with that entry's id. HeadIconUI
 * instantiates an icon prefab and loads its material asynchronously, applying it when the load
 * callback fires. Every event leaves through the one callback given to the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TsiU3DLib;

public class ChangeHeadIconUI
{
	//主界面
	public GameObject gameObject;
	
	private UIScrollView ScrollView_HeadIcons;
	private UIGrid Grid_HeadIcons;
	
	private List<HeadIconUI> headIconUis;
	
	//本体点击回调函数
    private Action<SettingDialogEventType, object> m_uiCallBack;
	
	//本体点击按钮路由
	private Dictionary<string, SettingDialogEventType> m_btnNameToTypeDic;
	
	public ChangeHeadIconUI(GameObject parent, Action<SettingDialogEventType, object> uiCallBack, List<HeadIconData> datas)
	{
		//路由
		m_btnNameToTypeDic = new Dictionary<string, SettingDialogEventType>()
		{
			{"Btn_CloseBg", SettingDialogEventType.CloseDialog},
			{"Btn_Close", SettingDialogEventType.CloseDialog},
		};
		
		m_uiCallBack = uiCallBack;

		// The panel must be instantiated first, because every later lookup searches under this
		// object.
		gameObject = PubMethod.GetInstanceGObyPath ("SettingDialog/ChangeHeadIcon", parent);
		
		GameObject obj = TGCommonFunc.GetGameObjectByName (this.gameObject, "HeadIcons");
		this.ScrollView_HeadIcons = obj.GetComponent<UIScrollView> ();
		this.Grid_HeadIcons = obj.GetComponent<UIGrid>();
		
		foreach (var pair in m_btnNameToTypeDic)
		{
			GameObject btnGo = TGCommonFunc.GetGameObjectByName (this.gameObject, pair.Key);
			TGCommonFunc.AddBtnMsg(btnGo, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
		}
		
		headIconUis = new List<HeadIconUI>();
		if (datas != null && datas.Count > 0)
		{
			for (int i=0; i<datas.Count; i++)
			{
				HeadIconUI ui = new HeadIconUI(ScrollView_HeadIcons.gameObject, datas[i]);
				// The id is copied into a per-iteration local, so each click lambda reports its
				// own entry's id rather than a shared loop value.
				int id = datas[i].id;
				TGCommonFunc.AddBtnMsg(ui.gameObject, (GameObject go) => 
				{
					m_uiCallBack(SettingDialogEventType.ChangeHeadIcon, id);
				} , UIButtonMsg.Trigger.OnClick, AudioType.Click);
				headIconUis.Add(ui);
			}
			
			// Layout runs once, after all cells exist. ResetPosition then scrolls back to the
			// start. With null or empty data both steps are skipped.
			Grid_HeadIcons.Reposition();
			ScrollView_HeadIcons.ResetPosition();
		}
	}
	
	public void Enable(bool enable)
	{
		if (this.gameObject != null)
		{
			this.gameObject.SetActive (enable);
		}
	}
	
	private void OnBtnClick(GameObject btnGO)
	{
		// Routing uses the clicked object's name; names missing from the table are ignored.
		if (m_btnNameToTypeDic.ContainsKey(btnGO.name))
		{
			m_uiCallBack(m_btnNameToTypeDic[btnGO.name], null);
		}
	}
}

public class HeadIconUI
{
	public GameObject gameObject;
	public UITexture Texture_Icon;
	
	public HeadIconUI(GameObject parent, HeadIconData data)
	{
		gameObject = PubMethod.GetInstanceGObyPath ("SettingDialog/HeadIcon", parent);
		Texture_Icon = TGCommonFunc.GetComponentByName<UITexture> (gameObject, "Texture_Icon");
		
		EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(data.icon, AssetType.AT_Material, budleCall);
	}
	
	private void budleCall(UnityEngine.Object bundle, params object[] _params)
	{
	    // mainTexture is cleared before the loaded object is applied as the material.
	    Texture_Icon.mainTexture = null;
	    Texture_Icon.material = (Material)bundle;
	}
}
