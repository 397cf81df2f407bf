/*
 * Builds a dialog that presents one LazyUpConfigData entry, from the prefab at a fixed path or
 * from a prefab object passed in. Both constructors wire the same buttons: Btn_Open calls
 * DoLazyUpEvent and both close buttons call CloseLazyUpEvent with the current entry's eventType,
 * while the left and right arrows call ShowLeft and ShowRight with a click sound. The open and
 * close handlers do nothing until Show has supplied an entry; the arrows work regardless. Show
 * replaces the icon, title and description only when the entry's eventType differs from the one
 * shown, loading materials synchronously.
 */
using UnityEngine;

public class LazyUpEventUI 
{
	public GameObject gameObject;
	
	UITexture Texture_Icon;		//图标
	UILabel Label_Desc;			//描述
	UITexture Texture_Name;		//标题
	/// <summary>
	/// Entry last passed to Show; the button handlers read its eventType when clicked, not when
	/// wired.
	/// </summary>
	LazyUpConfigData data;
    GameObject Button_Left;
    GameObject Button_Right;
	

	public LazyUpEventUI(ILazyUpDialogCallBack callBack)
	{
		GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
		gameObject = PubMethod.GetInstanceGObyPath("LobbySys/LazyUpEventDialog",uiRoot);
		
		Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject,"Texture_Icon");
		Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"Label_Desc");
		Texture_Name = TGCommonFunc.GetComponentByName<UITexture>(gameObject,"Texture_Name");
		
		GameObject openBtn =  TGCommonFunc.GetGameObjectByName(gameObject,"Btn_Open");
		TGCommonFunc.AddBtnMsg(openBtn, delegate(GameObject sender) 
        { 
            if (data != null)
            {
                callBack.DoLazyUpEvent(data.eventType);
            }
        });

        // openBtn is reused to hold each close button in turn.
        openBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        TGCommonFunc.AddBtnMsg(openBtn, delegate(GameObject sender)
        {
            if (data != null)
            {
                callBack.CloseLazyUpEvent(data.eventType);
            }
        });

        openBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_CloseBg");
        TGCommonFunc.AddBtnMsg(openBtn, delegate(GameObject sender)
        {
            if (data != null)
            {
                callBack.CloseLazyUpEvent(data.eventType);
            }
        });

        Button_Left = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Left");
        // Arrow clicks go to the callback without an entry, so paging works even before Show.
        TGCommonFunc.AddBtnMsg(Button_Left, delegate(GameObject sender)
        {
            callBack.ShowLeft();
        }, UIButtonMsg.Trigger.OnClick, AudioType.CLICKBUTTONDOWN);

        Button_Right = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Right");
        TGCommonFunc.AddBtnMsg(Button_Right, delegate(GameObject sender)
        {
            callBack.ShowRight();
        }, UIButtonMsg.Trigger.OnClick, AudioType.CLICKBUTTONDOWN);
	}

    public LazyUpEventUI(Object obj, ILazyUpDialogCallBack callBack)
    {
        // With a null prefab nothing is built and gameObject stays null; Hide and Destory check
        // for that.
        if (obj == null)
        {
            return;
        }
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        // Unlike the first constructor, this one copies a prefab object supplied by the caller
        // instead of loading one by path.
        gameObject = Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(gameObject, uiRoot);

        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Icon");
        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc");
        Texture_Name = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Name");

        GameObject openBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Open");
        TGCommonFunc.AddBtnMsg(openBtn, delegate(GameObject sender)
        {
            if (data != null)
            {
                callBack.DoLazyUpEvent(data.eventType);
            }
        });

        openBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Close");
        TGCommonFunc.AddBtnMsg(openBtn, delegate(GameObject sender)
        {
            if (data != null)
            {
                callBack.CloseLazyUpEvent(data.eventType);
            }
        });

        openBtn = TGCommonFunc.GetGameObjectByName(gameObject, "Button_CloseBg");
        TGCommonFunc.AddBtnMsg(openBtn, delegate(GameObject sender)
        {
            if (data != null)
            {
                callBack.CloseLazyUpEvent(data.eventType);
            }
        });

        Button_Left = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Left");
        TGCommonFunc.AddBtnMsg(Button_Left, delegate(GameObject sender)
        {
            callBack.ShowLeft();
        }, UIButtonMsg.Trigger.OnClick, AudioType.CLICKBUTTONDOWN);

        Button_Right = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Right");
        TGCommonFunc.AddBtnMsg(Button_Right, delegate(GameObject sender)
        {
            callBack.ShowRight();
        }, UIButtonMsg.Trigger.OnClick, AudioType.CLICKBUTTONDOWN);
    }

    /// <summary>
    /// Both arrows are always toggled together.
    /// </summary>
    public void EnableArrows(bool enable)
    {
        Button_Left.SetActive(enable);
        Button_Right.SetActive(enable);
    }
	
	public void Show(LazyUpConfigData data)
	{
		// Content is replaced only for a new eventType: showing two entries with eventType 5 in a
		// row keeps the first entry's icon, title and text even if the second differs in them.
		if (this.data == null || this.data.eventType != data.eventType)//换条数据了才修改;
		{
			this.data = data;
			
			Texture_Icon.mainTexture = null;
			// Materials come from a synchronous GetResourceByPath, so they are in place before the
			// dialog is activated.
			Texture_Icon.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(this.data.iconName);//图片
			
			Texture_Name.mainTexture = null;
			Texture_Name.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(this.data.eventName);	//标题
			
			Label_Desc.text = this.data.description;
		}
		// Activation happens on every call, including when the content was left unchanged.
		gameObject.SetActive(true);

	}
	
	public void Hide()
    {
		if (gameObject != null)
        {
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Widget references are cleared before the root object is destroyed.
	/// </summary>
	public void Destory()
    {
		Texture_Icon = null;
		Label_Desc = null;
		Texture_Name = null;
        Button_Left = null;
        Button_Right = null;
		if (gameObject != null)
        {
			GameObject.Destroy(gameObject);
			gameObject = null;
		}
	}
}
