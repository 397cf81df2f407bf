/*
 * Wraps one entry button in the welfare panel's list. It can be built from a prefab path or from a
 * loaded prefab object, and both paths cache the same child widgets. Assigning data refreshes the
 * name, icon and corner mark. redPointshow and btnIsEnabled toggle the red point and the selected
 * look. UIWelfarePanelScript creates these buttons, feeds them activity index entries, and sets
 * the enabled state when one is clicked.
 */
using UnityEngine;

public class UIWelfareButtonItemScript {

    public const string m_WelfareButton = "WelfareSys/WelfareButton";
    public GameObject gameObject;
    UIButton button;
    UILabel Label_Name;
    UISprite Texture_Icon;
    UISprite Sprite_RedPoint;
    UISprite Sprite_Bg;
    UISprite Texture_CornerMark;
    GameClient.SActivityIndexItem _data;

	public UIWelfareButtonItemScript(GameObject parent) {
        init(parent);
	}

    /// <summary>
    /// With a null object or parent the constructor returns early. All fields then stay null, and
    /// any later use of data or the flags would fail.
    /// </summary>
    public UIWelfareButtonItemScript(UnityEngine.Object Object, GameObject parent)
    {
        if (Object == null || parent == null)
        {
            return;
        }
        gameObject = UnityEngine.Object.Instantiate(Object as GameObject) as GameObject;
        PubMethod.DefineChildPosition(gameObject, parent);
        button = gameObject.GetComponent<UIButton>();
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Texture_Icon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Texture_Icon");
        Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedPoint");
        Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Bg");
        Texture_CornerMark = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Texture_CornerMark");
    }

    void init(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath(m_WelfareButton, parent);
        button = gameObject.GetComponent<UIButton>();
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Texture_Icon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Texture_Icon");
        Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedPoint");
        Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Bg");
        Texture_CornerMark = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Texture_CornerMark");
    }

	/// <summary>
	/// Every assignment calls refresh, so setting data is what fills the label, icon and corner
	/// mark.
	/// </summary>
	public GameClient.SActivityIndexItem data
    {
        get 
        {
            return _data;
        }
        set 
        {
            _data = value;
            refresh();
        }
    }

    public bool redPointshow
    {
        get 
        {
            return Sprite_RedPoint.gameObject.activeSelf;
        }
        set 
        {
            Sprite_RedPoint.gameObject.SetActive(value);
        }
    }

    void refresh()
    {
        // The name is set without a null check, so a Label_Name child must exist. The icon and
        // corner mark are optional.
        Label_Name.text = _data.title_;
        if (Texture_Icon!= null)
        {
            Texture_Icon.spriteName = data.icon_;
        }

        if (Texture_CornerMark != null)
        {
            string mark = WelfareSysManager.getInstance().GetCornerMark(data.activity_id_);
            // The corner mark is shown only when the manager returns a non-empty sprite name.
            Texture_CornerMark.gameObject.SetActive(!string.IsNullOrEmpty(mark));
            Texture_CornerMark.spriteName = mark;
        }
    }

    public void showEnabled(GameClient.ActivityType sysType)
    {
        // Only the button whose activity type matches sysType is disabled, which marks it as the
        // current selection.
        btnIsEnabled = !(_data.activity_type_ == (int)sysType);
    }

    /// <summary>
    /// This property can only be set. Sprite_Bg is shown exactly when the button is disabled, so it
    /// is the visual for the selected tab.
    /// </summary>
    public bool btnIsEnabled
    {
        set 
        {
            button.isEnabled = value;
            Sprite_Bg.gameObject.SetActive(!value);
        }
    }
}
