/*
 * Builds the lobby entry button for the next level preview under the UI camera root. Clicking it
 * sends a SystemMessageEvent with "ShowForeshowDialog", which ForeshowMgr handles by opening the
 * preview dialog. Show fills the icon and title materials through asynchronous loads and sets the
 * description at once. Destory clears the widget fields, so a load that finishes afterwards finds
 * them null and changes nothing.
 */
using UnityEngine;

public class ForeshowBtnUI
{
    public GameObject gameObject;
    UITexture Texture_Icon;     //图标
    UITexture Texture_Name;     //标题
    UILabel Label_Desc;         //描述1

    public ForeshowBtnUI()
    {
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("LobbySys/ForeshowBtn", uiRoot);
        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Icon");
        Texture_Name = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Name");
        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc");
        // The click only raises an event; opening the dialog is left to whoever handles
        // "ShowForeshowDialog".
        TGCommonFunc.AddBtnMsg(gameObject, delegate(GameObject sender)
            {
                ShowForeshowDialog();
            });
    }


    private void ShowForeshowDialog()
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.SystemMessageEvent;
        evt.Para = "ShowForeshowDialog";
		EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    public void Show(LeadLevelUpConfigData data)
    {
        // The icon load is skipped entirely when the icon widget is missing; the title below is
        // requested even without its widget.
        if (!string.IsNullOrEmpty(data.Icon) && Texture_Icon != null)
        {
            // mainTexture is cleared before the new material is requested.
            Texture_Icon.mainTexture = null;
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(data.Icon, AssetType.AT_Material, delegate(Object _asset, object[] list)
            {
                // Checking the field inside the callback covers the case where Destory ran before
                // the load finished.
                if (null != Texture_Icon)
                {
                    Material texture = _asset as Material;
                    Texture_Icon.material = texture;
                }
            });
        }

        // The button uses TitleIcon2, while the dialog's title comes from TitleIcon1.
        if (!string.IsNullOrEmpty(data.TitleIcon2))
        {
            if (Texture_Name != null)
            {
                Texture_Name.mainTexture = null;
            }
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(data.TitleIcon2, AssetType.AT_Material, delegate(Object _asset, object[] list)
            {
                if (null != Texture_Name)
                {
                    Material texture = _asset as Material;
                    Texture_Name.material = texture;
                }
            });
        }
        
        Label_Desc.text = data.Content1;
        // The button is activated right away, before the asynchronous icon and title have arrived.
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }

    public void Destory()
    {
        Texture_Icon = null;
        Texture_Name = null;
        Label_Desc = null;
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

}
