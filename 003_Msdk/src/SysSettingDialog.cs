/*
 * Builds a system settings dialog from a root object: switches for audio, chat channels and
 * graphics, plus information buttons, a logout button and version/login labels. The constructor
 * caches each marker sprite with its label, registers click handlers for the event table and the
 * link table, hides names listed in m_hideBtnList, and wires logout to a confirmation dialog.
 * ShowDialog only draws a SysSettingDialogData snapshot by moving markers and setting texts.
 * Clicks from the event table go to the caller's callback with a null argument, so the caller must
 * apply the change itself and call ShowDialog again to redraw.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static GameClient;

public class SysSettingDialog
{
	GameObject m_root;

	Action<SettingDialogEventType, object> m_uiCallBack;

	/// <summary>
	/// Keys are names of child objects, and a click is routed by the clicked object's name. Names
	/// not found at construction are logged and skipped.
	/// </summary>
	Dictionary<string, SettingDialogEventType> m_btnNameToTypeDic = new Dictionary<string, SettingDialogEventType>(){

		{"Btn_CloseBgInDialog",    SettingDialogEventType.CloseDialog},
		{"Btn_Close",    SettingDialogEventType.CloseDialog},
		{"Toggle_Music",           SettingDialogEventType.SetMusic},
		{"Toggle_Sound",           SettingDialogEventType.SetSound},
		{"Toggle_World",           SettingDialogEventType.World},
		{"Toggle_ArmyGroup",       SettingDialogEventType.ArmyGroup},
		{"Toggle_Friend",          SettingDialogEventType.FriendShip},
		{"Toggle_Queue",           SettingDialogEventType.Queue},
		{"Btn7",        SettingDialogEventType.Notice},
		{"Btn10",        SettingDialogEventType.Assistant},
		{"Btn8",        SettingDialogEventType.Survey},
		{"Toggle_Pixel",       SettingDialogEventType.RoleEffect},
		{"Toggle_Effect",      SettingDialogEventType.ParticleQulity},
		{"Toggle_Border",      SettingDialogEventType.SetOutLine},
		{"Toggle_Lens",        SettingDialogEventType.CameraEffect},
		{"Btn_Push",           SettingDialogEventType.BtnPush},
		{"Btn_Study",          SettingDialogEventType.BtnDuel},
        {"Btn_DuiHuan", SettingDialogEventType.GiftExchange},

	};

    /// <summary>
    /// These buttons are wired to btnClick. Of these names, only "Btn9" does anything on click.
    /// </summary>
    Dictionary<string, string> m_BtnToHttpDic = new Dictionary<string, string>(){
        {"Btn1", "http://www.baidu.com"},
        {"Btn2", "http://www.baidu.com"},
        {"Btn3", "http://www.baidu.com"},
        {"Btn4", "http://www.tencent.com/en-us/zc/privacypolicy.shtml"},
        {"Btn5", "http://www.tencent.com/en-us/zc/termsofservice.shtml"},
        {"Btn6", "http://game.qq.com/contract.shtml"},
        {"Btn9", "https://kf.qq.com/touch/scene_product.html?scene_id=kf2216"},
    };

    /// <summary>
    /// Checked in both registration loops. "Btn8" appears in both this list and the event table, so
    /// it gets a handler but is hidden.
    /// </summary>
    List<string> m_hideBtnList = new List<string>() { "Btn5", "Btn4", "Btn8", "Btn6" };

    /// <summary>
    /// Snapshot drawn by ShowDialog. roleEffectOn is a level from 0 to 2 rather than a bool like
    /// the other fields.
    /// </summary>
    public class SysSettingDialogData{

        public bool musicOn = false;

		public bool soundOn = false;

		public bool worldChatOn = false;

		public bool armyGroupChatOn = false;

		public bool friendChatOn = false;

		public bool queuechatOn = false;

		public bool particleOn = false;

		public bool cameraEffectOn = false;

        public int roleEffectOn = 0;

        public bool outlineOn = false;
    }

	GameObject m_musicOffGo;

    UILabel lb_music;
    
	GameObject m_soundOffGo;

    UILabel lb_sound;
    
	GameObject m_worldChatGo;

	UILabel lb_worldChat;

	GameObject m_armyGoupChatGo;

	UILabel lb_armyGoupChat;

	GameObject m_friendChatGo;

	UILabel lb_friendChat;

	GameObject m_queueChatGo;

	UILabel lb_queueChat;

	GameObject m_PixelGo;

	UILabel lb_Pixel;

	GameObject m_EffectGo;

	UILabel lb_Effect;

	GameObject m_BorderGo;

	UILabel lb_Border;
    
	GameObject m_LenstGo;

	UILabel lb_Lenst;


	GameObject m_studyOffGo;

	GameObject m_DuiHuan;

	UILabel versionLabel;

	UILabel loginFrom;

    /// <summary>
    /// Searched by IsTXWaifa.
    /// </summary>
    int[] m_chanelIds = new int[] { 2002, 10000145, 2017, 10000144 };

	public SysSettingDialog (GameObject go, Action<SettingDialogEventType, object> uiCallBack)
	{
		m_root = go;
		m_uiCallBack = uiCallBack;

		m_musicOffGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_MusicMark");
        lb_music  = TGCommonFunc.GetComponentByName<UILabel> (m_root, "lb_music");

		m_soundOffGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_SoundMark");
        lb_sound  = TGCommonFunc.GetComponentByName<UILabel> (m_root, "lb_sound");

		m_worldChatGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_WorldMark");
        lb_worldChat = TGCommonFunc.GetComponentByName<UILabel> (m_root, "Label_World");

		m_armyGoupChatGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_ArmyGroupMark");
        lb_armyGoupChat = TGCommonFunc.GetComponentByName<UILabel> (m_root, "Label_ArmyGroup");

		m_friendChatGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_FriendMark");
        lb_friendChat = TGCommonFunc.GetComponentByName<UILabel> (m_root, "Label_FriendMark");

		m_queueChatGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_QueueMark");
        lb_queueChat = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_QueueMar");

		m_PixelGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_PixelMark");
        lb_Pixel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_PixelMark");

		m_EffectGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_EffectMark");
        lb_Effect = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_EffectMark");

		m_BorderGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_BorderMark");
        lb_Border = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_BorderMark");

		m_LenstGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_LensMark");
        lb_Lenst = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_LensMark");

		m_studyOffGo = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Study");

		versionLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Version");

		loginFrom = TGCommonFunc.GetComponentByName<UILabel>(m_root, "LoginFrom");

        m_DuiHuan = TGCommonFunc.GetGameObjectByName(m_root, "Btn_DuiHuan");
        // The null check allows the scene to lack "Btn_DuiHuan". Its final active state is the
        // opposite of IsIosReview.
        if (m_DuiHuan != null)
        {
            m_DuiHuan.SetActive(false);
            m_DuiHuan.SetActive(!EldaRaCore.GetIntance().IsIosReview);
        }
        GameObject btn_Notice = TGCommonFunc.GetGameObjectByName(m_root, "Btn8");
        GameObject btn_Guider = TGCommonFunc.GetGameObjectByName(m_root, "Btn9");
        btn_Guider.SetActive(true);

        foreach (var item in m_btnNameToTypeDic)
        {
			GameObject go1 = TGCommonFunc.GetGameObjectByName(m_root, item.Key);
            // A missing child is logged and skipped, so one absent name does not stop the
            // remaining buttons from being wired.
            if(go1 == null)
            {
                UnityEngine.Debug.LogError(item.Key + " is null");
                continue;
            }
			TGCommonFunc.AddBtnMsg(go1, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
            if (m_hideBtnList.Contains(item.Key))
            {
                go1.SetActive(false);
            }
        }

        foreach (var item in m_BtnToHttpDic)
        {
            GameObject go2 = TGCommonFunc.GetGameObjectByName(m_root, item.Key);
            TGCommonFunc.AddBtnMsg(go2, btnClick, UIButtonMsg.Trigger.OnClick, AudioType.Button);
            if (m_hideBtnList.Contains(item.Key))
            {
                go2.SetActive(false);
            }
        }
        // Logout asks for confirmation first. The right button switches account, shows loading at
        // full progress and starts a re-login. Any other button only hides the confirmation
        // dialog.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_root, "Btn_Logout"),(GameObject btn) => {
            string str = "你确定要退出登入吗？";
            PublicDialogSys.GetInstance().ShowTextDialog(str,(DialogEventType type, object o)=>{
                if(type == DialogEventType.RightBtn){
                    Msdk.WGPlatform.Instance.SwitchAccount();
                    LoadingUIMgr.GetInstance().ShowLoading(true,true);
                    LoadingUIMgr.GetInstance().SetLoadingProgress(1);
                    PubMethod.ToLoginCall(LoginType.ReLogin);
                }
                else
                    PublicDialogSys.GetInstance().HideTextDialog();
            },TextDialogType.TwoBtn,100 , false , false, false, false, "确定");
        }, UIButtonMsg.Trigger.OnClick, AudioType.Button);
	}

    void BtnServiceClick(GameObject go)
    {
        // Falls back to an empty account name when there is no player.
        string account = string.Empty;
        if (GameClient.game_client_.player_ != null)
        { 
            account = GameClient.game_client_.player_.playerName_;
        }
        Msdk.WGPlatform.Instance.CSCenter(account);
    }
    void btnClick(GameObject btn) {
        // Only "Btn9" acts, and only when EldaRaCore has a player; it then passes that player's
        // name to CSCenter. The other link names do nothing on click.
        if (m_BtnToHttpDic.ContainsKey(btn.name)) {
            if (btn.name == "Btn9")
            {
                SUserPlayer player = EldaRaCore.GetIntance().player_;
                if (player != null)
                {
                    Msdk.WGPlatform.Instance.CSCenter(player.playerName_);
                }

            }
        }
    }

    /// <summary>
    /// Linear scan of m_chanelIds. For example, 2017 returns true and 2018 returns false.
    /// </summary>
    bool IsTXWaifa(int chanelID)
    {
        for(int i = 0;i<m_chanelIds.Length;i++)
        {
            if(chanelID == m_chanelIds[i])
            {
                return true;
            }
        }
        return false;
    }

	public void ShowDialog(SysSettingDialogData data)
	{
		// Each two-state switch places its marker at x 315 when on and x 255 when off, and shows
		// the matching on/off text.
		m_musicOffGo.transform.localPosition = data.musicOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
        lb_music.text = data.musicOn ? "开" : "关";

		m_soundOffGo.transform.localPosition = data.soundOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
        lb_sound.text = data.soundOn ? "开" : "关";

		m_worldChatGo.transform.localPosition = data.worldChatOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
		lb_worldChat.text = data.worldChatOn ?  "开" : "关";

		m_armyGoupChatGo.transform.localPosition = data.armyGroupChatOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
		lb_armyGoupChat.text = data.armyGroupChatOn ? "开" : "关";

		m_friendChatGo.transform.localPosition = data.friendChatOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
		lb_friendChat.text = data.friendChatOn ? "开" : "关";

		m_queueChatGo.transform.localPosition = data.queuechatOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
		lb_queueChat.text = data.queuechatOn ? "开" : "关";

        // The level selects one of three marker positions (x 105.2, 206.5 or 307.2, all at y
        // -38.94) with a matching quality text. Any other value leaves both the marker and the
        // label as they were.
        if (data.roleEffectOn == 0)
        {
            m_PixelGo.transform.localPosition = new Vector3(105.2f, -38.94f, 0f);
            lb_Pixel.text = "流畅";
        }
        else if (data.roleEffectOn == 1)
        {
            m_PixelGo.transform.localPosition = new Vector3(206.5f, -38.94f, 0f);
            lb_Pixel.text = "精细";
        }
        else if (data.roleEffectOn == 2)
        {
            m_PixelGo.transform.localPosition = new Vector3(307.2f, -38.94f, 0f);
            lb_Pixel.text = "完美";
        }

        // The particle switch uses high/low text instead of on/off.
        m_EffectGo.transform.localPosition = data.particleOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
        lb_Effect.text = data.particleOn ? "高" : "低";

		m_BorderGo.transform.localPosition = data.outlineOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
		lb_Border.text = data.outlineOn ? "开" : "关";

		m_LenstGo.transform.localPosition = data.cameraEffectOn ? new Vector3(315f, 0f, 0f) : new Vector3(255f, 0f, 0f);
		lb_Lenst.text = data.cameraEffectOn ? "开" : "关";

		// Both labels are rewritten on every showing, and the login text is fixed.
		versionLabel.text = "版本号：" + GameClient.getClientVersion();
		loginFrom.text = "已登录" ;
	}

	void OnBtnClick(GameObject btnGO)
	{
		if(m_btnNameToTypeDic.ContainsKey(btnGO.name))
		{
            // The callback argument is always null for this dialog.
            m_uiCallBack(m_btnNameToTypeDic[btnGO.name], null);
		}
	}

	/// <summary>
	/// After this, ShowDialog would throw on the cleared marker references.
	/// </summary>
	public void OnDestroy ()
	{
		m_musicOffGo = null;
		m_soundOffGo = null;
		m_studyOffGo = null;
		m_worldChatGo = null;
		m_armyGoupChatGo = null;
		m_friendChatGo = null;
		m_queueChatGo = null;
		versionLabel = null;
		loginFrom = null;
	}
}
