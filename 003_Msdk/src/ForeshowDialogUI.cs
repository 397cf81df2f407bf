/*
 * Builds the level preview popup under the UI camera root with an icon, a title texture and two
 * description lines. Both the background shelter and the close button call Hide, which plays a
 * close animation, deactivates the popup once the clip's length has passed, and at once sends
 * "ShowNextForeshow" so ForeshowMgr moves to the next entry. Show reactivates the popup and
 * shelter and fills its content. Destory cancels any pending close timer before destroying the
 * instance.
 */
using UnityEngine;

public class ForeshowDialogUI
{
    public GameObject gameObject;
    UITexture Texture_Icon;     //图标
    UITexture Texture_Name;     //标题
    UILabel Label_Desc1;         //描述1
    UILabel Label_Desc2;         //描述2
    GameObject Shelter;         //遮挡
    Animation m_animation;      //动画
    const string CLOSEANIM = "FXU_ForeshowDialogClose";    //关闭动画
    /// <summary>
    /// Holds the pending close timer id so Destory can cancel it; -1 means none was set.
    /// </summary>
    int m_timerId4Close;        //关闭Timer

    public ForeshowDialogUI()
    {
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("LobbySys/ForeshowDialog", uiRoot);
        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Icon");
        Texture_Name = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Name");
        Label_Desc1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc1");
        Label_Desc2 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc2");
        Shelter = TGCommonFunc.GetGameObjectByName(gameObject, "Shelter");
        TGCommonFunc.AddBtnMsg(Shelter, delegate(GameObject sender)
        {
            Hide();
        });

        GameObject btn_close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        TGCommonFunc.AddBtnMsg(btn_close, delegate(GameObject sender)
        {
            Hide();
        });

        m_animation = gameObject.GetComponent<Animation>();
        m_timerId4Close = -1;
    }

    public void Show(LeadLevelUpConfigData data)
    {
        gameObject.SetActive(true);
        Shelter.SetActive(true);
        // Without an icon widget, Show stops after activation and neither loads textures nor sets
        // the labels.
        if (Texture_Icon == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(data.Icon))
        {
            if (null != Texture_Icon)
            {
                Texture_Icon.mainTexture = null;
            }
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(data.Icon, AssetType.AT_Material, delegate(Object _asset, object[] list)
            {
                if (null != Texture_Icon)
                {
                    Material texture = _asset as Material;
                    Texture_Icon.material = texture;
                }
            });
        }

        if (!string.IsNullOrEmpty(data.TitleIcon1))
        {
            if (Texture_Name != null)
            {
                // The title is applied below as mainTexture, so the material is cleared first.
                Texture_Name.material = null;
            }
            // Unlike the icon, the title is loaded as a Texture and MakePixelPerfect then sizes
            // the widget to that texture.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(data.TitleIcon1, AssetType.AT_Texture, delegate(Object _asset, object[] list)
            {
                if (null != Texture_Name)
                {
                    Texture texture = _asset as Texture;
                    Texture_Name.mainTexture = texture;
                    Texture_Name.MakePixelPerfect();
                }
            });
        }
        
        Label_Desc1.text = data.Content;
        Label_Desc2.text = data.Content2;
        
        

    }

    public void Hide()
    {
        // While any clip on this Animation is playing, Hide is ignored, so extra clicks during the
        // close animation neither restart it nor send a second "ShowNextForeshow".
        if (!m_animation.isPlaying)
        {
			// The shelter is turned off first so it cannot catch further clicks while the popup
			// closes.
			Shelter.SetActive(false);
            m_animation.Play(CLOSEANIM);
            // The popup stays active until the timer fires after the close clip's length, letting
            // the animation finish on screen.
            m_timerId4Close = TimerHelper.SetTimer(delegate
            {
                if (gameObject != null)
                {
                    gameObject.SetActive(false);
                }
            }, m_animation.GetClip(CLOSEANIM).length);

            // This event is sent immediately, not when the close timer fires.
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = "ShowNextForeshow";
			EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
    }

    public void Destory()
    {
        Texture_Icon = null;
        Texture_Name = null;
        Label_Desc1 = null;
        Label_Desc2 = null;
        Shelter = null;
        m_animation = null;
        TimerHelper.KillTimer(m_timerId4Close);
        m_timerId4Close = -1;
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
