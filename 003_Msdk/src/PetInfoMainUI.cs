/*
 * Drives the main pet info screen: a header with name, stars, type and fight number, a row of tab
 * toggles with red-dot markers, navigation and rename buttons, a follow toggle, a draggable pet
 * texture, and a content area hosting a sub-panel per child system. Back, left, right, rename and
 * tab clicks all go to OnClickGo, which forwards them to the IPetInfoCallback given at
 * construction; drags on the texture go to its RotateRole. SetData picks the sub-panel type for
 * the requested PetChildSysType and hides the others. The chosen panel is created lazily through
 * GetUiByType, which caches panels in ContentUiList. ShowFXU plays the particle effects for
 * strengthen, star-up and awakening, schedules the sub-panel's own effect through TimerHelper and
 * returns how long the sequence lasts.
 */
using UnityEngine;
using Proto;
using System.Collections.Generic;

/// <summary>
/// 战宠界面主界面
/// </summary>
public class PetInfoMainUI : UIBase
{
    #region 特效时间标注
    /// <summary>
    /// These are delays in seconds before a sub-panel effect: FXUTIME1 for strengthen and for
    /// regular awakening, FXUTIME2 handed to the star-up panel, and FXUTIME3 for max awakening.
    /// </summary>
    const float FXUTIME1 = 1.5f;
    const float FXUTIME2 = 2.0f;
    const float FXUTIME3 = 2.3f;
    const float FXUTIME4 = 1f;
    #endregion

    private GameObject Button_Back;
    private GameObject Button_Right;
    private GameObject Button_Left;
    private UILabel Label_Name;
    private GameObject Button_ChangeName;
    private PetStarUI Star;
    private UILabel Label_Type;
    private UISpriteLabel SpriteLabel_FightNum;
    /// <summary>
    /// ToggleArray and RedTipsGoArray are parallel: index i of both belongs to the i-th child of
    /// ToggleList, and that index is the one used by OnToggle, SetToggle and SetRedTipsActive.
    /// </summary>
    private UIToggle[] ToggleArray;
    private GameObject[] RedTipsGoArray;
    private GameObject Content;


    /// <summary>
    /// Holds the sub-panels created so far, at most one per runtime type, since GetUiByType adds a
    /// panel only when its lookup finds none; all of them are parented under Content.
    /// </summary>
    private List<PetInfoUIBase> ContentUiList;

    private IPetInfoCallback m_callback;

    #region 创建界面类型自动映射
    /// <summary>
    /// Maps a child system to the sub-panel type that SetData shows; for a value missing here,
    /// SetData skips both the content panels and the header labels.
    /// </summary>
    private Dictionary<byte, System.Type> m_contentUi2TypeDict = new Dictionary<byte, System.Type>()
	{
		{(byte)PetChildSysType.InfoBase,typeof(PetInfoForBaseUI)},
		{(byte)PetChildSysType.InfoStrengthen,typeof(PetInfoForStrengthenUI)},
		{(byte)PetChildSysType.InfoStarUp,typeof(PetInfoForStarUpUI)},
		{(byte)PetChildSysType.InfoAwakening,typeof(PetInfoForAwakeningUI)},
	};
    #endregion

    #region 特效控制
    private UITexture Texture_Pet;
    /// <summary>
    /// Each effect is instantiated under Texture_Pet on first use in ShowFXU and kept for later
    /// calls.
    /// </summary>
    private GameObject FXU_Effect_QiangHua;
    private GameObject FXU_Effect_JueXing;
    private GameObject FXU_Effect_Max;
    #endregion

    private UIToggle Toggle_SetFollow;

    public PetInfoMainUI(IPetInfoCallback callback)
        : base("PetSys/PetInfoMain")
    {
        m_callback = callback;

        Button_Back = TGCommonFunc.GetGameObjectByName(m_root, "Button_Back");
        Button_Right = TGCommonFunc.GetGameObjectByName(m_root, "Button_Right");
        Button_Left = TGCommonFunc.GetGameObjectByName(m_root, "Button_Left");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
        Button_ChangeName = TGCommonFunc.GetGameObjectByName(m_root, "Button_ChangeName");
        Star = new PetStarUI(TGCommonFunc.GetGameObjectByName(m_root, "Star"));
        Label_Type = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Type");
        SpriteLabel_FightNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_root, "SpriteLabel_FightNum");

        GameObject toggleList = TGCommonFunc.GetGameObjectByName(m_root, "ToggleList");
        // Creates one tab per child of ToggleList; each child must carry a UIToggle and an object
        // named Sprite_RedTips.
        int count = toggleList.transform.childCount;
        ToggleArray = new UIToggle[count];
        RedTipsGoArray = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            ToggleArray[i] = toggleList.transform.GetChild(i).GetComponent<UIToggle>();
            // Tabs share OnClickGo with the buttons, which finds the tab index by comparing
            // GameObjects.
            TGCommonFunc.AddBtnMsg(ToggleArray[i].gameObject, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.Huge);
            RedTipsGoArray[i] = TGCommonFunc.GetGameObjectByName(ToggleArray[i].gameObject, "Sprite_RedTips");
        }

        Content = TGCommonFunc.GetGameObjectByName(m_root, "Content");

        ContentUiList = new List<PetInfoUIBase>();

        TGCommonFunc.AddBtnMsg(Button_Back, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        TGCommonFunc.AddBtnMsg(Button_Right, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        TGCommonFunc.AddBtnMsg(Button_Left, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        TGCommonFunc.AddBtnMsg(Button_ChangeName, OnClickGo, UIButtonMsg.Trigger.OnClick, AudioType.Click);

        #region UI特效控制
        Texture_Pet = TGCommonFunc.GetComponentByName<UITexture>(m_root, "Texture_Pet");

        // RotateTexture passes drags on the pet texture straight to the callback's RotateRole.
        var rotateCom = TGCommonFunc.AddSingleComponent<RotateTexture>(Texture_Pet.gameObject);
        rotateCom.OnDragAction = m_callback.RotateRole;
        #endregion

        Toggle_SetFollow = TGCommonFunc.GetComponentByName<UIToggle>(m_root, "Toggle_SetFollow");
        TGCommonFunc.AddBtnMsg(Toggle_SetFollow.gameObject, delegate(GameObject go)
        {
            m_callback.OnSetFollow();
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click);

    }

    /// <summary>
    /// Destroys the cached sub-panels and the star widget, then clears the references before
    /// calling the base Destroy.
    /// </summary>
    public override void Destroy()
    {
        if (ContentUiList != null)
        {
            for (int i = 0; i < ContentUiList.Count; i++)
            {
                ContentUiList[i].Destroy();
            }
            ContentUiList.Clear();
            ContentUiList = null;
        }
        if (Star != null)
        {
            Star.Destroy();
            Star = null;
        }

        Button_Back = null;
        Button_Right = null;
        Button_Left = null;
        Label_Name = null;
        Button_ChangeName = null;
        Label_Type = null;
        SpriteLabel_FightNum = null;
        ToggleArray = null;
        Content = null;

        Texture_Pet = null;

        base.Destroy();
    }


    /// <summary>
    /// For example, InfoStrengthen maps to PetInfoForStrengthenUI, so every other cached panel is
    /// disabled and the strengthen panel is fetched (created on first use) and filled. The header
    /// is refreshed only for mapped types. The awakening and max effects are hidden whenever they
    /// exist, and the follow toggle is always synced.
    /// </summary>
    public void SetData(PetItemData data, PetChildSysType type)
    {
        Enable(true);

        if (m_contentUi2TypeDict.ContainsKey((byte)type))
        {
            System.Type uiType = m_contentUi2TypeDict[(byte)type];
            for (int i = 0; i < ContentUiList.Count; i++)
            {
                // Disabling by exact runtime type leaves the target panel as it is, so after
                // SetData at most the target panel remains enabled.
                if (ContentUiList[i].GetType() != uiType)
                {
                    ContentUiList[i].Enable(false);
                }
            }
            var innerUi = GetUiByType(uiType);
            if (innerUi != null)
            {
                innerUi.SetData(data);
            }

            Label_Name.text = data.nameWithQualityAndRank;
            Star.SetStarNum(data.starLevel);
            SpriteLabel_FightNum.text = data.fightNum.ToString();
            Label_Type.text = PetDataHelper.GetPetTypeStr(data.type);
        }

        // Both awakening effects are switched off on every refresh, so an effect started by an
        // earlier ShowFXU does not stay on screen.
        if (FXU_Effect_JueXing != null)
        {
            FXU_Effect_JueXing.SetActive(false);
        }
        if (FXU_Effect_Max != null)
        {
            FXU_Effect_Max.SetActive(false);
        }

        SetFollowToggle(data.isFollow);
    }

    public void SetFollowToggle(bool value)
    {
        Toggle_SetFollow.value = value;
    }
    /// <summary>
    /// Out-of-range indexes are ignored; setting the value to true selects that tab.
    /// </summary>
    public void SetToggle(int index)
    {
        if (ToggleArray.Length > index && index >= 0)
        {
            ToggleArray[index].value = true;
        }
    }

    public void SetRedTipsActive(int index, bool active)
    {
        if (RedTipsGoArray.Length > index && index >= 0)
        {
            RedTipsGoArray[index].SetActive(active);
        }
    }

    /// <summary>
    /// 慎用 返回值
    /// </summary>
    public float ShowFXU(PetChildSysType type, object para = null)
    {
        // waittime builds up the sequence length returned to the caller: 2.5 for strengthen, 3 for
        // star-up, 3.3 for max awakening, 2.5 for regular awakening, and 0 for any other type.
        float waittime = 0;

        switch (type)
        {
            case PetChildSysType.InfoStrengthen:

                #region  播放三段特效
                if (FXU_Effect_QiangHua == null)
                {
                    // The effect is loaded under Texture_Pet, and its ParticleRenderQSetter is
                    // given that texture as m_useTexture.
                    FXU_Effect_QiangHua = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Effect_QiangHua", Texture_Pet.gameObject);
                    var ParticleRendCom = FXU_Effect_QiangHua.GetComponent<ParticleRenderQSetter>();
                    ParticleRendCom.m_useTexture = Texture_Pet;
                }
                // Turning the object off and then on re-triggers its activation even when it is
                // already active from an earlier call.
                FXU_Effect_QiangHua.SetActive(false);
                FXU_Effect_QiangHua.SetActive(true);

                // After FXUTIME1 (1.5 s) the strengthen panel plays its own effect; the lookup
                // runs inside the timer and creates the panel if none exists yet.
                TimerHelper.SetTimer(delegate
                {
                    PetInfoForStrengthenUI strengthenUI = GetUiByType(typeof(PetInfoForStrengthenUI)) as PetInfoForStrengthenUI;
                    if (strengthenUI != null)
                    {
                        strengthenUI.ShowFXU();
                    }
                }, FXUTIME1);

                waittime += 2.5f;

                // The strengthen effect is switched off after waittime, the same 2.5 s that is
                // returned to the caller.
                TimerHelper.SetTimer(delegate
                {
                    if (FXU_Effect_QiangHua != null)
                    {
                        FXU_Effect_QiangHua.SetActive(false);
                    }
                }, waittime); 
                #endregion

                break;
            case PetChildSysType.InfoStarUp:
                #region UI特效
                // The star-up panel receives FXUTIME2 and times its own effect, and no particle is
                // played on the pet texture in this case.
                PetInfoForStarUpUI starUpUI = GetUiByType(typeof(PetInfoForStarUpUI)) as PetInfoForStarUpUI;
                if (starUpUI != null)
                {
                    starUpUI.ShowFXU(FXUTIME2);
                }

                waittime += 3f;
                #endregion
                break;
            case PetChildSysType.InfoAwakening:

                // para must be a boxed bool here: true plays the max-awakening effect and false
                // plays the regular awakening effect.
                if ((bool)para)
                {
                    #region 觉醒播放特效
                    if (FXU_Effect_Max == null)
                    {
                        // The max effect also has children named Fount and Back, whose setters
                        // need the same texture.
                        FXU_Effect_Max = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Effect_Max", Texture_Pet.gameObject);
                        var ParticleRendCom = FXU_Effect_Max.GetComponent<ParticleRenderQSetter>();
                        ParticleRendCom.m_useTexture = Texture_Pet;

                        ParticleRendCom = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(FXU_Effect_Max, "Fount");
                        ParticleRendCom.m_useTexture = Texture_Pet;

                        ParticleRendCom = TGCommonFunc.GetComponentByName<ParticleRenderQSetter>(FXU_Effect_Max, "Back");
                        ParticleRendCom.m_useTexture = Texture_Pet;
                    }
                    FXU_Effect_Max.SetActive(false);
                    FXU_Effect_Max.SetActive(true);

                    // The awakening panel's effect follows after FXUTIME3 (2.3 s); neither
                    // awakening branch schedules hiding its effect, and SetData switches it off
                    // instead.
                    TimerHelper.SetTimer(delegate
                    {
                        PetInfoForAwakeningUI awakeningUI = GetUiByType(typeof(PetInfoForAwakeningUI)) as PetInfoForAwakeningUI;
                        if (awakeningUI != null)
                        {
                            awakeningUI.ShowFXU();
                        }
                    }, FXUTIME3);

                    waittime += 3.3f;
                    #endregion
                }
                else
                {

                    #region UI特效
                    if (FXU_Effect_JueXing == null)
                    {
                        FXU_Effect_JueXing = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Effect_JueXing", Texture_Pet.gameObject);
                        var ParticleRendCom = FXU_Effect_JueXing.GetComponent<ParticleRenderQSetter>();
                        ParticleRendCom.m_useTexture = Texture_Pet;
                    }
                    FXU_Effect_JueXing.SetActive(false);
                    FXU_Effect_JueXing.SetActive(true);
                    TimerHelper.SetTimer(delegate
                    {
                        PetInfoForAwakeningUI awakeningUI = GetUiByType(typeof(PetInfoForAwakeningUI)) as PetInfoForAwakeningUI;
                        if (awakeningUI != null)
                        {
                            awakeningUI.ShowFXU();
                        }
                    }, FXUTIME1);

                    waittime += 2.5f;
                    #endregion
                }
                break;
        }
        return waittime;
    }




    /// <summary>
    /// Forwards the bar animation to the strengthen panel and creates that panel if it does not
    /// exist yet.
    /// </summary>
    public void ShowExpChange(float lastExp, float curExp, int levelChange)
    {
        PetInfoForStrengthenUI strengthenUI = GetUiByType(typeof(PetInfoForStrengthenUI)) as PetInfoForStrengthenUI;
        if (strengthenUI != null)
        {
            strengthenUI.ShowExpChange(lastExp, curExp, levelChange);
        }
    }




    /// <summary>
    /// Returns the cached panel of exactly this runtime type, or builds one under Content and
    /// caches it. Any type other than the four known panels returns null and caches nothing, and
    /// null is also returned once Destroy has cleared ContentUiList.
    /// </summary>
    private PetInfoUIBase GetUiByType(System.Type type)
    {
        PetInfoUIBase returnValue = null;
        if (ContentUiList != null)
        {
            returnValue = ContentUiList.Find(delegate(PetInfoUIBase ui) { return type == ui.GetType(); });
            if (returnValue == null)
            {
                if (type == typeof(PetInfoForBaseUI))
                {
                    returnValue = new PetInfoForBaseUI(m_callback, Content);
                }
                else if (type == typeof(PetInfoForStrengthenUI))
                {
                    returnValue = new PetInfoForStrengthenUI(m_callback, Content);
                }
                else if (type == typeof(PetInfoForStarUpUI))
                {
                    returnValue = new PetInfoForStarUpUI(m_callback, Content);
                }
                else if (type == typeof(PetInfoForAwakeningUI))
                {
                    returnValue = new PetInfoForAwakeningUI(m_callback, Content);
                }
                if (returnValue != null)
                {
                    ContentUiList.Add(returnValue);
                }
            }
        }
        return returnValue;
    }
    /// <summary>
    /// The four buttons are matched first; any other object is looked up in ToggleArray and
    /// reported as OnToggle with its index. Clicks are dropped when no callback was given.
    /// </summary>
    private void OnClickGo(GameObject go)
    {
        if (m_callback != null)
        {
            if (go == Button_Back)
            {
                m_callback.OnBack();
            }
            else if (go == Button_Left)
            {
                m_callback.OnLeft();
            }
            else if (go == Button_Right)
            {
                m_callback.OnRight();
            }
            else if (go == Button_ChangeName)
            {
                m_callback.OnChangeName();
            }
            else
            {
                // For example, clicking the third child of ToggleList reports OnToggle(2).
                for (int i = 0; i < ToggleArray.Length; i++)
                {
                    if (go == ToggleArray[i].gameObject)
                    {
                        m_callback.OnToggle(i);
                        break;
                    }
                }
            }
        }
    }
}
