/*
 * Builds and drives the shared top bar shown over other screens: coin, diamond and player-point
 * counters, their add buttons, a press-and-hold point bar with an info popup, and an optional
 * blurred lobby backdrop. The constructor instantiates the prefab under the UI camera, looks up
 * its widgets by name and wires the buttons so that each interaction reaches the owner through the
 * single callback as a CommonUIEventType. The owner fills in values with SetBasicData and toggles
 * pieces with the Show methods. CreateLobbbyBGTexure adds a plane textured by a camera's render
 * target, and Uninitiate destroys the prefab, the plane and the texture and points the camera back
 * at the screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonUI
{
    public enum CommonUIEventType
    {
        AddCoin = 0,                //增加铜板
        AddMoney = 1,               //增加钻石
        AddPlayerPoint = 2,         //增加玩家点数
        PowerBarPress = 3,         //按下玩家点数条
        PowerBarRelease = 4,       //放开玩家点数条
        HeadIcon1 = 5,             // the guide's stamina step: opens the stamina dialog
    }

    private const string m_godLabelName = "Label_GoldCount";
    private const string m_diamondLabelName = "Label_DiamondCount";
    private const string m_powerLabelName = "Label_PowerCount";
    public const string m_commonSystem = "CommonTopInfo/CommonTopInfo";     // 通用系统的预制体名字
    public const string m_commonWindowDialog = "CommonTopInfo/TipWindowDialog";             //提示对话框类型
    public const string m_MultiplayerDialog = "MultiplayerSys/RoleListPanel";       //多人副本角色列表
    public const string m_RoleClickDialog = "MultiplayerSys/RoleClickPanel";         //多人副本角色列表上面事件
    private GameObject m_uiCamera;
    private GameObject m_uiObj;
    private UILabel m_godLabel;
    private UILabel m_diamondLabel;
    private UILabel m_powerLabel;
    private GameObject m_powerInfoGo;
    private UILabel m_powerInfoLabel;
    private UISprite m_powerInfoSprite;
    private UISprite m_powerIcon;
    private GameObject m_powerParticle;


    private GameObject m_background;
    private RenderTexture m_backgroundTexture;
    private Camera m_backgroundCamera;

    private Action<CommonUIEventType> m_uiCallBack;

    private GameObject m_toolBar0;
    private GameObject m_toolBar1;
    private GameObject m_toolBar2;

    private bool isCallBack = false;
    private bool isShow1 = true;
    private bool isShow2 = true;
    private bool isUIActive = false;

    private bool isTopDataShow=false;

    /// <summary>
    /// Keys are child object names inside the prefab and values are the events sent for a click.
    /// OnBtnClick resolves the event by the clicked object's name, so renaming a button in the
    /// prefab stops its event without any error.
    /// </summary>
    private Dictionary<string, CommonUIEventType> m_btnDic = new Dictionary<string, CommonUIEventType>()
    {
        {"Btn_AddGod",CommonUIEventType.AddCoin},
        {"Btn_AddDiamond",CommonUIEventType.AddMoney},
        {"Btn_AddPower",CommonUIEventType.AddPlayerPoint}
    };

    /// <summary>
    /// 构造函数 创建界面
    /// </summary>
    /// <param name="uiCallBack"></param>
    public CommonUI(Action<CommonUIEventType> uiCallBack)
    {
        this.m_background = null;

        this.m_uiCallBack = uiCallBack;
        this.m_uiCamera = EldaRaCore.GetIntance().GetUICameraGO();
        this.m_uiObj = PubMethod.GetInstanceGObyPath(m_commonSystem, this.m_uiCamera);

        this.m_godLabel = TGCommonFunc.GetComponentByName<UILabel>(m_uiObj, m_godLabelName);
        this.m_diamondLabel = TGCommonFunc.GetComponentByName<UILabel>(m_uiObj, m_diamondLabelName);
        this.m_powerLabel = TGCommonFunc.GetComponentByName<UILabel>(m_uiObj, m_powerLabelName);

        foreach (var btn in m_btnDic)
        {
            GameObject btnObj = TGCommonFunc.GetGameObjectByName(m_uiObj, btn.Key);
            TGCommonFunc.AddBtnMsg(btnObj, OnBtnClick,UIButtonMsg.Trigger.OnClick,AudioType.Click);
        }

        m_toolBar0 = TGCommonFunc.GetGameObjectByName(m_uiObj, "ToolBar0");
        m_toolBar1 = TGCommonFunc.GetGameObjectByName(m_uiObj, "ToolBar1");
        m_toolBar2 = TGCommonFunc.GetGameObjectByName(m_uiObj, "ToolBar2");
        // ToolBar2 itself acts as the button: pressing sends PowerBarPress, and releasing sends
        // PowerBarRelease and hides the info popup.
        TGCommonFunc.AddBtnMsg(m_toolBar2, PowerBarPress, UIButtonMsg.Trigger.OnPress,AudioType.Click);
        TGCommonFunc.AddBtnMsg(m_toolBar2, PowerBarRelease, UIButtonMsg.Trigger.OnRelease, AudioType.Click);

        this.m_powerIcon = TGCommonFunc.GetComponentByName<UISprite>(m_toolBar2, "Sprite_PowerIcon");
        this.m_powerParticle = TGCommonFunc.GetGameObjectByName(m_toolBar2, "FXU_PowerLight");

        m_powerInfoGo = TGCommonFunc.GetGameObjectByName(m_uiObj, "PowerInfo");
        // The popup starts hidden and appears only after SetPowerInfo.
        m_powerInfoGo.SetActive(false);
        this.m_powerInfoLabel = TGCommonFunc.GetComponentByName<UILabel>(m_powerInfoGo, "Label");
        this.m_powerInfoSprite = TGCommonFunc.GetComponentByName<UISprite>(m_powerInfoGo, "Sprite");
    }

    /// <summary>
    /// Runs once per background: while a plane exists, later calls do nothing, even with a
    /// different camera. After Uninitiate a new one can be made.
    /// </summary>
    public void CreateLobbbyBGTexure(Camera renderCamera)
    {
        if (m_background == null)
        {
            Resolution res = Screen.currentResolution;
            // The render texture matches the current screen resolution and has a 24-bit depth
            // buffer.
            m_backgroundTexture = new RenderTexture(res.width, res.height, 24);
            m_background = GameObject.CreatePrimitive(PrimitiveType.Plane);
            m_background.name = "LobbyBackground";
            // A Unity plane primitive is 10 units square, so dividing by 1000 gives res/100 units.
            // At 1920x1080 the scale is 1.92 x 1.08 and the plane spans 19.2 x 10.8 units.
            m_background.transform.localScale = new Vector3(res.width / 1000.0f, 1.0f, res.height / 1000.0f);
            Vector3 campos = m_uiCamera.transform.position;
            // The plane sits one unit further along z than the UI camera, and the 90-degree x
            // rotation turns its flat face toward that axis.
            m_background.transform.position = new Vector3(campos.x, campos.y, campos.z + 1f);
            m_background.transform.rotation = Quaternion.Euler(90f, 180, 0f);
            m_background.renderer.material.shader = Shader.Find("TF/GaussianBlur");
            // Layer 5 is Unity's built-in UI layer.
            m_background.layer = 5;
            // Only a shader that declares _MainTex receives the render texture.
            if (m_background.renderer.material.HasProperty("_MainTex"))
            {
                m_background.renderer.material.SetTexture("_MainTex", m_backgroundTexture);
            }
            // From here on the given camera renders into the texture instead of the screen; it
            // is pointed back at the screen when Uninitiate destroys the plane.
            renderCamera.targetTexture = m_backgroundTexture;
            m_backgroundCamera = renderCamera;
            m_background.renderer.material.SetFloat("_blurSizeXY", 3.0f);
        }
    }

	public void ShowCommonBG(bool bShow)
	{
		if ( m_background != null )
		{
			m_background.SetActive(bShow);
		}
	}

    /// <summary>
    /// All four strings are shown as given, with no formatting; powerIcon is a sprite name. This
    /// also turns the point-bar particle on, so a caller that wants it off must call
    /// ShowPowerParticle(false) afterwards.
    /// </summary>
    public void SetBasicData(string godCount, string diamondCount, string powerCount, string powerIcon)
    {
        this.m_godLabel.text = godCount;
        this.m_diamondLabel.text = diamondCount;
        this.m_powerLabel.text = powerCount;
        this.m_powerIcon.spriteName = powerIcon;
        ShowPowerParticle(true);
    }

    public void ShowPowerParticle(bool show)
    {
        this.m_powerParticle.SetActive(show);
    }

    public void SetPos(Vector3 pos)
    {
        if (this.m_uiObj != null)
        {
            this.m_uiObj.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// 显示铜板钻石条
    /// </summary>
    /// <param name="active"></param>
    public void ShowCoinAndDiamondBar(bool active)
    {
        this.m_toolBar0.SetActive(active);
        this.m_toolBar1.SetActive(active);
    }

    public void ShowPlayPonitBar(bool active)
    {
        this.m_toolBar2.SetActive(active);
    }

    public void ShowAllBar()
    {
        ShowCoinAndDiamondBar(true);
        ShowPlayPonitBar(true);
    }

    /// <summary>
    /// 按钮的点击事件
    /// </summary>
    /// <param name="btnGO"></param>
    private void OnBtnClick(GameObject btnGO)
    {
        // A clicked object whose name is not in m_btnDic is ignored.
        if (this.m_btnDic.ContainsKey(btnGO.name))
        {
            this.m_uiCallBack(this.m_btnDic[btnGO.name]);
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Uninitiate()
    {
        if (m_uiObj != null)
        {
            GameObject.Destroy(this.m_uiObj);
            m_uiObj = null;
        }

        if (m_background != null)
        {
            GameObject.Destroy(this.m_background);
            this.m_background = null;
        }

        if (m_backgroundTexture != null)
        {
            // The camera is pointed back at the screen only if it still targets this texture; if
            // another target has since been assigned, it is left alone. Detaching comes before
            // Release so the camera never renders into a released texture.
            if (m_backgroundCamera != null && m_backgroundCamera.targetTexture == m_backgroundTexture)
            {
                m_backgroundCamera.targetTexture = null;
            }
            m_backgroundCamera = null;
            m_backgroundTexture.Release();
            GameObject.Destroy(m_backgroundTexture);
            m_backgroundTexture = null;
        }
    }

    public void ShowCommon(bool active)
    {
        this.m_uiObj.SetActive(active);
    }

    public void SetPowerInfo(string txt)
    {
        m_powerInfoGo.SetActive(true);
        m_powerInfoLabel.text = txt;
        // The backing sprite grows with the text and stays 12 pixels taller than the label: a
        // 40-pixel label gives a 52-pixel sprite.
        m_powerInfoSprite.height = m_powerInfoLabel.height + 12;
    }

    public void HidePowerInfo()
    {
        if (m_powerInfoGo != null)
        {
            m_powerInfoGo.SetActive(false); 
        }
    }

    /// <summary>
    /// 按下玩家兵力信息
    /// </summary>
    /// <param name="go"></param>
    void PowerBarPress(GameObject go)
    {
        m_uiCallBack(CommonUIEventType.PowerBarPress);
    }

    /// <summary>
    /// 放开玩家兵力信息
    /// </summary>
    /// <param name="go"></param>
    public void PowerBarRelease(GameObject go)
    {
        // After notifying the owner, the release also hides the info popup itself, so the owner
        // need not call HidePowerInfo.
        if (m_uiCallBack != null)
        {
            m_uiCallBack(CommonUIEventType.PowerBarRelease);
        }
        if (m_powerInfoGo != null)
        {
            m_powerInfoGo.SetActive(false); 
        }
    }
}
