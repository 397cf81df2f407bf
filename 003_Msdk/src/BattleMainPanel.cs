/*
 * Drives the battle HUD: it instantiates the battle UI prefab under the UI camera and exposes
 * show, hide and refresh calls for the battle code. Skill buttons, rage pips, the remaining-attack
 * countdown, the speed-order strip on the left and guide prompts are handled here; most per-hero
 * work is forwarded to a BattleHerosUIMgr. Button presses flow back out through IBattleUICallBack,
 * so the panel never changes battle state itself. The constructor must run first, Update must be
 * called each frame for the countdown and the press arrow, and Uninitiate ends the panel's use.
 */
using static GameClient;using ProtoBuf;using System;using System.Collections;using System.Collections.Generic;using System.Linq;
using UnityEngine;
using BehaviorLibrary;

public class BattleMainPanel
    : IInteractedSysUiCallback
{
    #region constant variables
    /// <summary>
    /// Size of every per-slot skill array. Slot 0 always holds the default skill and the remaining
    /// slots hold other skills, so at most two extra skills appear.
    /// </summary>
    private const int MAX_SKILL_COUNT = 3;
    /// <summary>
    /// Resource path passed to the resource manager in the constructor to load the battle UI
    /// prefab.
    /// </summary>
    public const string BattleSystemPath = "FieldSys/BattleSystem";
    /// <summary>
    /// Seconds the press arrow takes to fill in Update before it hides and the buff panel is shown.
    /// </summary>
    private const float m_pressArrowShowLength = 0.3f;
    private const int m_maxWidth = 400;
    private const int m_minWidth = 135;
    private const int m_cellWidth = 50;
    #endregion

    #region member variables

    /// <summary>
    /// Root of the instantiated prefab. Every child lookup in the constructor searches below it,
    /// and Uninitiate destroys it.
    /// </summary>
    private GameObject m_battlePanel;

    private UICamera m_uiCamera;

    /// <summary>
    /// Receives every user action from this panel, such as skill clicks, auto fight, speed, pause,
    /// skip and guide completion.
    /// </summary>
    private IBattleUICallBack m_callBack;

    private GameObject m_mainPanel;

    private GameObject m_skipOpGO;

    private UILabel m_skipContent;

    /// <summary>
    /// One-shot action that the skip button runs before the regular skip callback. It is cleared
    /// after it runs, so it fires at most once.
    /// </summary>
    private Action m_heroPrepareCall;

    /// <summary>
    /// Whether the left speed strip is expanded. It starts as true, but the constructor's final
    /// OpenLeft(false, false) leaves it false.
    /// </summary>
    private bool m_openState = true;

    private UISprite m_autoFightBtnSprite;

    private GameObject m_autoLockGO;

    private GameObject m_battleSpeedGO;

    private UISprite m_battleSpeedSprite;
    private UISprite m_battleSpeedLabel;

    /// <summary>
    /// Per-slot UI parts, all indexed by skill slot 0..MAX_SKILL_COUNT-1 and filled by the
    /// constructor loop.
    /// </summary>
    private GameObject[] m_skillBtn;
    private UISprite[] m_skillTypeSprite;
    private UITexture[] m_skillColorIconSprite;
    private UISprite[] m_skillSelectedSprite;
    private UILabel[] m_skillAngryLabels;
    private GameObject[] m_skillAngryGOs;
    private UILabel[] m_coolDownLabel;
    private UISlider[] m_coolDownSlider;
    /// <summary>
    /// Availability per slot index (not per skill ID). HandleCoolDownCmd reads it as 0, 1 or
    /// anything else, and SetSkils clears it.
    /// </summary>
    private Dictionary<int, int> m_skillAvailable;
    private List<GameObject> m_angryGoList;

    private UILabel m_angryLabel;
    /// <summary>
    /// Current rage of the local team, written by HandleFightPointCmd. SetSliderValue and the cost
    /// coloring in SetSkils read it.
    /// </summary>
    private int m_angryPoint;
    /// <summary>
    /// Rage cap. At zero or below, SetSliderValue hides every pip regardless of m_angryPoint.
    /// </summary>
    private int m_angryMax;

    /// <summary>
    /// Maps skill ID to button slot. It is rebuilt by SetSkils and used to route cooldown,
    /// availability and selection updates to the right button.
    /// </summary>
    private Dictionary<int, int> m_skillIDToSkillIdxMap;
    /// <summary>
    /// Reverse of the previous map, slot to skill ID, used when a button is released or a guide
    /// points at a slot.
    /// </summary>
    private Dictionary<int, int> m_skillIdxToSkillIDMap;
    /// <summary>
    /// Skill data keyed by slot index, which press tips and cooldown totals read.
    /// </summary>
    private Dictionary<int, SSkillData> m_skillData;


    private GameObject m_skillTipsGO;
    private UILabel m_skillTipName;
    private UILabel m_skillTips;
    private UILabel m_skillCDLabel;
    private UISprite m_skillTipsBackground;

    private UILabel m_curRound;

    /// <summary>
    /// Handles per-hero HUD elements; most Handle* and Show* methods here only forward to it.
    /// </summary>
    private BattleHerosUIMgr m_heros;

    private GameObject m_leftBottomBtns;

    private GameObject m_targetGuide;
    private GameObject m_targetGuide1;

    private Camera m_gameCamera;

    /// <summary>
    /// Hero whose screen position places the target guide button in Guide, and which ProcessGuide
    /// passes back when that button is clicked.
    /// </summary>
    private BattleHero m_targetHero;

    /// <summary>
    /// Hero whose cooldowns drive the skill buttons in HandleCoolDownCmd and whose card feeds the
    /// skill description in ResizeTips.
    /// </summary>
    private int m_curSkillHeroID;

    /// <summary>
    /// Last auto-fight state confirmed through HandleAutoFightCmd. The skill panel is visible only
    /// while this is false and m_skillShowFlag is true.
    /// </summary>
    private bool m_autoFightFlag;

    /// <summary>
    /// Whether the caller wants skill icons shown, stored separately so that turning auto fight off
    /// can restore the panel.
    /// </summary>
    private bool m_skillShowFlag;

    /// <summary>
    /// Set only by SetEnable and the constructor. Enable toggles the root object without touching
    /// it.
    /// </summary>
    private bool m_enable;

    /// <summary>
    /// Object the current guide step points at. ProcessGuide reacts only to clicks on this exact
    /// object.
    /// </summary>
    private GameObject m_guideGO;

    private GameObject m_skillPanel;

    private UISpriteLabel m_remainAttackTimeLabel;
    /// <summary>
    /// Seconds left for the attack countdown, set by SetRemainAttackTime and zeroed by Update when
    /// the countdown expires.
    /// </summary>
    private int m_remainAttackTime;
    /// <summary>
    /// Battle time when the countdown began. Zero means not started, and the next Update fills it
    /// with the current time.
    /// </summary>
    private double m_attackStartTime;

    private GameObject m_waitForOppositeLabel;

    private BattleBuffPanel m_buffPanel;

    /// <summary>
    /// Press-tip arrow shown by ShowPressArrow. Update fills it over m_pressArrowShowLength
    /// seconds.
    /// </summary>
    private GameObject m_pressTips;
    private UISprite m_tipsArrow;
    /// <summary>
    /// Latest time passed to Update. ShowPressArrow uses it as the arrow's start time.
    /// </summary>
    private double m_time;
    /// <summary>
    /// Start time of the press arrow. -1 means no arrow is filling, and Update checks &gt; 0 before
    /// animating.
    /// </summary>
    private double m_pressStartTime;
    private TweenAlpha m_tipsAlpha;

    /// <summary>
    /// True between a skill button press and its release. OnTipsAlphaFinish uses it to keep the
    /// tips visible while the finger is down.
    /// </summary>
    private bool m_isPress;

    private FieldHitEffectUIBox m_killCountBox;
    private FieldHitEffectUIBox m_comboCountBox;

    /// <summary>
    /// Twelve slot parents of the speed strip, one per wait box, in the order found by the
    /// constructor.
    /// </summary>
    private List<Transform> m_speedParentList;
    /// <summary>
    /// Wait-box views parallel to m_speedParentList. Index i is strip position i, which
    /// MoveSpeedBox and GetNowUnitIndex rely on.
    /// </summary>
    private List<LeftBoxUI> m_waitAttackBoxs;
    /// <summary>
    /// Large box for the unit acting now. It is shifted with the wait boxes by MoveAllPos.
    /// </summary>
    private LeftBoxUI m_curAttackBox;
    private GameObject m_leftBoxGO;
    private UIWidget m_leftWidget;
    private UISprite m_boxBg;
    private GameObject m_leftBtnArrow1;
    private GameObject m_leftBtnArrow2;
    private UIScrollView m_scrollView;

    private bool isShowLeftBottomBtns = false;

    private bool isCallback = false;

    private bool m_isReal;
    private int m_count;
    private bool bHideComboBox;
    private bool bShowLeftPanel;
    private bool bOpenLeft;
    private bool bsetScrollView;

    public GameObject m_btnSkipBattle;
    #endregion

    #region constructors and destructor

    /// <summary>
    /// Builds the whole HUD from the prefab and resolves every child by name. Later steps depend on
    /// earlier lookups: ShowSkillIcons(false) needs the skill panel, buttons and tips already
    /// found, and SetCurrentRound needs the round label. OpenLeft runs last because it uses the
    /// strip background, arrows and scroll view.
    /// </summary>
    public BattleMainPanel(Camera gameCamera, UICamera uiCamera, IBattleUICallBack callBack)
    {
        m_heroPrepareCall = null;

        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;
        m_callBack = callBack;

        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();

        GameObject resource = resMgr.GetResourceByPath<GameObject>(BattleSystemPath);

        // The instance is parented to the UI camera with zero position and unit scale, so the
        // prefab's own layout is kept in camera space.
        m_battlePanel = GameObject.Instantiate(resource, Vector3.zero, Quaternion.identity) as GameObject;
        m_battlePanel.name = "BattleSystem";
        m_battlePanel.transform.parent = m_uiCamera.transform;
        m_battlePanel.transform.localPosition = Vector3.zero;
        m_battlePanel.transform.localScale = Vector3.one;

        m_mainPanel = TGCommonFunc.GetGameObjectByName(m_battlePanel, "BattleMainPanel");

        // The kill and combo boxes start hidden and show only when ShowKillCountBox or
        // ShowComboBox passes a count.
        m_killCountBox = new FieldHitEffectUIBox(TGCommonFunc.GetGameObjectByName(m_mainPanel, "KillCountPanel"), false, 2);
        m_killCountBox.Hide(true);
        m_comboCountBox = new FieldHitEffectUIBox(TGCommonFunc.GetGameObjectByName(m_mainPanel, "ComboCountPanel"), false, 2);
        m_comboCountBox.Hide(true);

        m_skipOpGO = TGCommonFunc.GetGameObjectByName(m_battlePanel, "Btn_SkipOp");
        m_skipContent = m_skipOpGO.GetComponent<UILabel>();
        // The skip label itself is the button, and its click goes to OnSkipOpClick.
        TGCommonFunc.AddBtnMsg(m_skipOpGO, OnSkipOpClick);

        m_leftBottomBtns = TGCommonFunc.GetGameObjectByName(m_battlePanel, "LeftBottomBtns");

        ///////////////////////////////////////// Auto Fight Button /////////////////////////////////////////

        GameObject autoFightBtnGO = TGCommonFunc.GetGameObjectByName(m_leftBottomBtns, "Button_AutoAttack");
        m_autoFightBtnSprite = TGCommonFunc.GetComponentByName<UISprite>(autoFightBtnGO, "Sprite_AutoIcon");
        TGCommonFunc.AddBtnMsg(autoFightBtnGO, OnAutoFightBtnHandler);

        m_battleSpeedGO = TGCommonFunc.GetGameObjectByName(m_leftBottomBtns, "Button_BattleSpeed");
        m_battleSpeedSprite = TGCommonFunc.GetComponentByName<UISprite>(m_battleSpeedGO, "Sprite_BattleSpeed");
        m_battleSpeedLabel = TGCommonFunc.GetComponentByName<UISprite>(m_battleSpeedGO, "Label_BattleSpeed");
        TGCommonFunc.AddBtnMsg(m_battleSpeedGO, OnBattleSpeedBtn);

        GameObject pauseBtnGO = TGCommonFunc.GetGameObjectByName(m_leftBottomBtns, "Button_Pause");
        TGCommonFunc.AddBtnMsg(pauseBtnGO, OnPauseBtnHandler);

        m_autoLockGO = TGCommonFunc.GetGameObjectByName(m_leftBottomBtns, "Sprite_Lock");

        m_btnSkipBattle = TGCommonFunc.GetGameObjectByName(m_leftBottomBtns, "Button_Skip");
        TGCommonFunc.AddBtnMsg(m_btnSkipBattle, OnSkipBattle);

        ///////////////////////////////////////// Skill Buttons /////////////////////////////////////////

        m_skillIDToSkillIdxMap = new Dictionary<int, int>();
        m_skillIdxToSkillIDMap = new Dictionary<int, int>();

        // All eight per-slot arrays share MAX_SKILL_COUNT, so one index addresses the same slot in
        // each.
        m_skillBtn = new GameObject[MAX_SKILL_COUNT];
        m_skillTypeSprite = new UISprite[MAX_SKILL_COUNT];
        m_skillColorIconSprite = new UITexture[MAX_SKILL_COUNT];
        m_skillSelectedSprite = new UISprite[MAX_SKILL_COUNT];
        m_coolDownLabel = new UILabel[MAX_SKILL_COUNT];
        m_coolDownSlider = new UISlider[MAX_SKILL_COUNT];
        m_skillAngryLabels = new UILabel[MAX_SKILL_COUNT];
        m_skillAngryGOs = new GameObject[MAX_SKILL_COUNT];
        for (int i = 0; i < MAX_SKILL_COUNT; i++)
        {
            // Buttons are found as Button_Skill0, Button_Skill1 and so on. The icon, type, rage,
            // selection and cooldown parts are then found under each one.
            m_skillBtn[i] = TGCommonFunc.GetGameObjectByName(m_battlePanel, "Button_Skill" + i);
            m_skillTypeSprite[i] = TGCommonFunc.GetComponentByName<UISprite>(m_skillBtn[i], "Sprite_SkillType");
            m_skillColorIconSprite[i] = TGCommonFunc.GetComponentByName<UITexture>(m_skillBtn[i], "Sprite_SkillIcon");
            m_skillAngryGOs[i] = TGCommonFunc.GetGameObjectByName(m_skillBtn[i], "Angry_Box");
            m_skillAngryLabels[i] = TGCommonFunc.GetComponentByName<UILabel>(m_skillBtn[i], "Label_AngryCount");
            if (m_skillColorIconSprite[i] == null)
            {
                EldaRaCore.LogError("Debug  :m_skillColorIconSprite[i] == null");
            }
            m_skillSelectedSprite[i] = TGCommonFunc.GetComponentByName<UISprite>(m_skillBtn[i], "Background2");
            m_coolDownLabel[i] = TGCommonFunc.GetComponentByName<UILabel>(m_skillBtn[i], "CDNum");
            m_coolDownSlider[i] = TGCommonFunc.GetComponentByName<UISlider>(m_skillBtn[i], "CDUISlider");
        }


        m_skillPanel = TGCommonFunc.GetGameObjectByName(m_battlePanel, "Panel_SkillBtns");

        m_angryGoList = new List<GameObject>();
        // Rage pips are the children Sprite0 through Sprite29 of this parent. The parent is
        // deactivated both before and after the lookups.
        GameObject angryParentGo = TGCommonFunc.GetGameObjectByName(m_battlePanel, "Angry");
        angryParentGo.SetActive(false);
        // Thirty pips are collected, so SetSliderValue can show at most thirty even when
        // m_angryPoint is higher.
        for (int i = 0; i < 30; ++i)
        {
            m_angryGoList.Add(TGCommonFunc.GetGameObjectByName(angryParentGo, "Sprite" + i));
        }

        m_angryLabel = TGCommonFunc.GetComponentByName<UILabel>(m_battlePanel, "Label_AngryNum");
        angryParentGo.SetActive(false);

        // Each slot's press and release go to separate handlers: the press opens the tip and the
        // release fires the skill.
        GameObject skill0 = (m_skillBtn[0].transform.FindChild("Button_Skill")).gameObject;
        TGCommonFunc.AddBtnMsg(skill0, OnSkill0Pressed, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(skill0, OnSkill0Released, UIButtonMsg.Trigger.OnRelease);

        GameObject skill1 = (m_skillBtn[1].transform.FindChild("Button_Skill")).gameObject;
        TGCommonFunc.AddBtnMsg(skill1, OnSkill1Pressed, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(skill1, OnSkill1Released, UIButtonMsg.Trigger.OnRelease);

        GameObject skill2 = (m_skillBtn[2].transform.FindChild("Button_Skill")).gameObject;
        TGCommonFunc.AddBtnMsg(skill2, OnSkill2Pressed, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(skill2, OnSkill2Released, UIButtonMsg.Trigger.OnRelease);

        // The tips tween's finish callback hides the tips only after a release. See
        // OnTipsAlphaFinish.
        m_skillTipsGO = TGCommonFunc.GetGameObjectByName(m_battlePanel, "SkillTips");
        m_tipsAlpha = m_skillTipsGO.GetComponent<TweenAlpha>();
        m_tipsAlpha.AddOnFinished(OnTipsAlphaFinish);

        m_skillTipName = TGCommonFunc.GetComponentByName<UILabel>(m_battlePanel, "SkillNameLabel");
        m_skillTips = TGCommonFunc.GetComponentByName<UILabel>(m_battlePanel, "SkillTipsLabel");

        m_skillCDLabel = TGCommonFunc.GetComponentByName<UILabel>(m_battlePanel, "Label_CD");

        m_skillTipsBackground = TGCommonFunc.GetComponentByName<UISprite>(m_battlePanel, "SkillTipsBackground");

        m_skillTipsGO.SetActive(false);

        m_enable = true;

        m_autoFightFlag = false;

        // Skills stay hidden until a caller asks for them through ShowSkillIcons(true).
        ShowSkillIcons(false);

        m_skillData = new Dictionary<int, SSkillData>();

        m_curRound = TGCommonFunc.GetComponentByName<UILabel>(m_battlePanel, "Label_CurRound");

        // ProcessGuide is handed to the hero manager, so guide objects it owns also finish guide
        // steps here.
        m_heros = new BattleHerosUIMgr(m_battlePanel, gameCamera, uiCamera, ProcessGuide);

        m_remainAttackTimeLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_battlePanel, "Label_RemainAttackTime");
        m_remainAttackTimeLabel.gameObject.SetActive(false);

        m_targetGuide = TGCommonFunc.GetGameObjectByName(m_battlePanel, "TargetGuideBtn");
        m_targetGuide1 = TGCommonFunc.GetGameObjectByName(m_battlePanel, "TargetGuideBtn1");
        TGCommonFunc.AddBtnMsg(m_targetGuide, OnTargetClick);
        TGCommonFunc.AddBtnMsg(m_targetGuide1, OnTargetClick);
        // Both target guide buttons stay hidden until Guide activates them.
        m_targetGuide1.SetActive(false);
        m_targetGuide.SetActive(false);
        m_skillAvailable = new Dictionary<int, int>();

        SetCurrentRound("0");

        m_curSkillHeroID = 0;

        m_targetHero = null;

        m_angryPoint = 0;

        ShowSkipOp(false, string.Empty);

        m_buffPanel = new BattleBuffPanel(TGCommonFunc.GetGameObjectByName(m_battlePanel, "BuffPanel"));

        m_pressTips = TGCommonFunc.GetGameObjectByName(m_mainPanel, "PressTips");
        m_tipsArrow = TGCommonFunc.GetComponentByName<UISprite>(m_pressTips, "Tips_Arrow");
        m_pressTips.SetActive(false);
        // -1 marks no press arrow in progress.
        m_pressStartTime = -1;

        m_waitForOppositeLabel = TGCommonFunc.GetGameObjectByName(m_battlePanel, "Label_WaitForOpposite");
        ShowWaitForOpposite(false);

        m_leftBoxGO = TGCommonFunc.GetGameObjectByName(m_battlePanel, "AttackSpeedBox");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_leftBoxGO, "Scroll_View");
        m_leftWidget = m_leftBoxGO.GetComponent<UIWidget>();
        m_waitAttackBoxs = new List<LeftBoxUI>();
        m_speedParentList = new List<Transform>();
        // Twelve slots, SpeedHeadBox0 to SpeedHeadBox11. Each wraps an inner SpeedHeadBox in a
        // LeftBoxUI that also keeps its parent transform.
        for (int i = 0; i < 12; ++i)
        {
            GameObject parentGo = TGCommonFunc.GetGameObjectByName(m_leftBoxGO, "SpeedHeadBox" + i);
            m_speedParentList.Add(parentGo.transform);
            GameObject waitBoxGO = TGCommonFunc.GetGameObjectByName(parentGo, "SpeedHeadBox");
            LeftBoxUI waitBox = new LeftBoxUI(waitBoxGO, parentGo.transform);
            m_waitAttackBoxs.Add(waitBox);
        }
        GameObject curBoxGO = TGCommonFunc.GetGameObjectByName(m_leftBoxGO, "SpeedHeadBoxBig");
        // The current-unit box is built without a parent transform, unlike the wait boxes.
        m_curAttackBox = new LeftBoxUI(curBoxGO);
        m_boxBg = TGCommonFunc.GetComponentByName<UISprite>(m_leftBoxGO, "Sprite_SpeedBg");
        GameObject btn = TGCommonFunc.GetGameObjectByName(m_leftBoxGO, "Btn_SetSpeedState");
        TGCommonFunc.AddBtnMsg(btn, LeftBtnClick);
        m_leftBtnArrow1 = TGCommonFunc.GetGameObjectByName(m_leftBoxGO, "Sprite_Arrow1");
        m_leftBtnArrow2 = TGCommonFunc.GetGameObjectByName(m_leftBoxGO, "Sprite_Arrow2");
        // The strip starts collapsed at width 135 with its scroll view disabled.
        OpenLeft(false, false);
    }
    #endregion
    /// <summary>
    /// Toggles the root object without updating m_enable. On disable, the hero manager also gets
    /// ExitHide.
    /// </summary>
    public void Enable(bool enable)
    {
        m_battlePanel.SetActive(enable);
        if (!enable && m_heros != null)
        {
            m_heros.ExitHide();
        }
    }
    /// <summary>
    /// Destruction through the interface runs the same teardown as Uninitiate.
    /// </summary>
    void IInteractedSysUiCallback.Destroy()
    {
        Uninitiate();
    }

    public void ShowSkipBattleBtn(bool show)
    {
        m_btnSkipBattle.SetActive(show);
    }

    /// <summary>
    /// Toggles the label only when its state differs from the requested one, and ignores the call
    /// after Uninitiate has cleared the label.
    /// </summary>
    public void ShowWaitForOpposite(bool show)
    {
        if (m_waitForOppositeLabel != null && m_waitForOppositeLabel.gameObject.activeSelf != show)
        {
            m_waitForOppositeLabel.gameObject.SetActive(show);
        }
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        if (m_heros != null)
        {
            m_heros.OnApplicationPause(pauseStatus);
        }
    }

    public void HideAllSkillTips()
    {
        if (m_heros != null)
        {
            m_heros.HideAllSkillTips();
        }
    }

    /// <summary>
    /// Stores the countdown start value. The label shows only for values of 1 or more, and Update
    /// then counts down from this value.
    /// </summary>
    public void SetRemainAttackTime(int time)
    {
        m_remainAttackTime = time;
        m_remainAttackTimeLabel.gameObject.SetActive(time >= 1);
        m_remainAttackTimeLabel.text = m_remainAttackTime.ToString();
    }

    public void ShowAutoLock(bool show)
    {
        m_autoLockGO.SetActive(show);
    }

    public void ShowLeftBottomBtns(bool show)
    {
        m_leftBottomBtns.SetActive(show);
    }

    /// <summary>
    /// A count here both sets and shows the combo box. HideComboBox passes its flag through to the
    /// box's Hide.
    /// </summary>
    public void ShowComboBox(int count)
    {
        m_comboCountBox.SetCount(count, true);
    }

    public void HideComboBox(bool isReal)
    {
        m_comboCountBox.Hide(isReal);
    }

    public void ClearComBoBox()
    {
        m_comboCountBox.ClearCount();
    }

    public void ShowKillCountBox(int count)
    {
        m_killCountBox.SetCount(count, true);
    }

    public void HideKillCountBox(bool isReal)
    {
        m_killCountBox.Hide(isReal);
    }

    /// <summary>
    /// Activates a guide step by key. It looks up the step's object path, shows the dialog on that
    /// object's BoxCollider2D and hides the skip option. An unknown key or a path that finds
    /// nothing hides the dialog and logs the key or button ID instead.
    /// </summary>
    public void Guide(string guideContext)
    {
        m_targetGuide.SetActive(true);
        m_targetGuide1.SetActive(true);
        GuideBtnDataMap guideBtnMap = TGLocalDataManager.GetLocalDataMap<GuideBtnDataMap>();
        if (guideBtnMap.m_guideBtnInfos.ContainsKey(guideContext))
        {
            // GameObject.Find resolves the path against active scene objects, so an inactive
            // target yields null and takes the else branch.
            m_guideGO = GameObject.Find(guideBtnMap.m_guideBtnInfos[guideContext].GuideObjPath);
            if (m_guideGO != null)
            {
                if (m_targetHero != null)
                {
                    // The main target guide stays active only if it is the guide object, and it is
                    // moved over the target hero half a unit below the FX_Position attach point.
                    m_targetGuide.SetActive(m_targetGuide == m_guideGO);
                    m_targetGuide.transform.position = BattleBossUIMgr.WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_targetHero.GetHeroEntity().GetEffectAttachPos(EffectAttachPoint.FX_Position) - 0.5f * Vector3.up);
                }
                // The second target guide likewise stays visible only when it is the step's
                // object.
                m_targetGuide1.SetActive(m_targetGuide1 == m_guideGO);

                GuideSys.GetInstance().ShowGuideCenterCollider(true);
                GuideSys.GetInstance().ShowGuideDialog(m_guideGO.GetComponent<BoxCollider2D>(), guideBtnMap.m_guideBtnInfos[guideContext]);
                GuideSys.GetInstance().ShowGuideSkip(false);
                // If the guide points at a slot's child button, meaning its parent is that slot's
                // root, the slot's skill is preselected through OnHeroClickSkill so the guided
                // click uses it.
                for (int i = 0; i < m_skillBtn.Length;i++ )
                {
                    if (m_skillBtn[i] != null && m_skillBtn[i] == m_guideGO.transform.parent.gameObject && m_skillIdxToSkillIDMap.ContainsKey(i))
                    {
                        m_callBack.OnHeroClickSkill(m_skillIdxToSkillIDMap[i]);
                        break;
                    }
                }
            }
            else
            {
                GuideSys.GetInstance().HideGuideDialog();
                EldaRaCore.LogError("Debug  :guideContext:  " + guideBtnMap.m_guideBtnInfos[guideContext].GuideBtnId);
            }
        }
        else
        {
            GuideSys.GetInstance().HideGuideDialog();
            EldaRaCore.LogError("Debug  :guideContext:  " + guideContext);
        }
    }

    public void SetGuideTarget(BattleHero targetHero)
    {
        m_targetHero = targetHero;
    }

    /// <summary>
    /// Tears the panel down: it drops references, destroys the buff panel and both count boxes,
    /// destroys the prefab instance and uninitiates the hero manager. Afterward most public methods
    /// would dereference cleared fields, so the panel must not be used again.
    /// </summary>
    public void Uninitiate()
    {
        m_uiCamera = null;
        m_callBack = null;

        m_mainPanel = null;

        m_skipOpGO = null;
        m_skipContent = null;

        m_heroPrepareCall = null;

        m_autoFightBtnSprite = null;
        m_autoLockGO = null;

        m_battleSpeedGO = null;
        m_battleSpeedSprite = null;
        m_battleSpeedLabel = null;

        if (m_skillBtn != null)
        {
            m_skillBtn = null;
        }
        if (m_skillTypeSprite != null)
        {
            m_skillTypeSprite = null;
        }

        if (m_skillColorIconSprite != null)
        {
            m_skillColorIconSprite = null;
        }
        if (m_skillSelectedSprite != null)
        {
            m_skillSelectedSprite = null;
        }
        if (m_skillAngryLabels != null)
        {
            m_skillAngryLabels = null;
        }
        if (m_skillAngryGOs != null)
        {
            m_skillAngryGOs = null;
        }
        if (m_coolDownLabel != null)
        {
            m_coolDownLabel = null;
        }
        if (m_coolDownSlider != null)
        {
            m_coolDownSlider = null;
        }
        // The pip list is emptied rather than nulled, so SetSliderValue loops over nothing if
        // called later.
        if (m_angryGoList != null) { m_angryGoList.Clear(); }
        m_angryLabel = null;

        m_skillTipsGO = null;
        m_skillTipName = null;
        m_skillTips = null;
        m_skillCDLabel = null;
        m_skillTipsBackground = null;

        m_curRound = null;

        m_leftBottomBtns = null;

        m_targetGuide = null;
        m_targetGuide1 = null;

        m_gameCamera = null;

        m_guideGO = null;

        m_skillPanel = null;

        m_remainAttackTimeLabel = null;

        m_waitForOppositeLabel = null;

        if (m_buffPanel != null)
        {
            m_buffPanel.Destory();
            m_buffPanel = null;
        }

        m_pressTips = null;
        m_tipsArrow = null;

        m_tipsAlpha = null;

        if (m_killCountBox != null)
        {
            m_killCountBox.Destory();
            m_killCountBox = null;
        }
        if (m_comboCountBox != null)
        {
            m_comboCountBox.Destory();
            m_comboCountBox = null;
        }
        // Unity destroys the object at the end of the frame, so the hero manager's Uninitiate on
        // the next line still runs while its objects exist.
        GameObject.Destroy(m_battlePanel);

        m_heros.Uninitiate();

        m_battlePanel = null;

        m_heros = null;

        GuideSys.GetInstance().HideGuideDialog();
    }

    /// <summary>
    /// Unlike Enable, this records the state that GetEnable returns and does not notify the hero
    /// manager.
    /// </summary>
    public void SetEnable(bool enable)
    {
        m_enable = enable;
        m_battlePanel.SetActive(m_enable);
    }

    public bool GetEnable()
    {
        return m_enable;
    }

    public void SetCurrentRound(string round)
    {
        m_curRound.text = round;
    }

    /// <summary>
    /// Stores the cap and redraws pips with the current m_angryPoint.
    /// </summary>
    public void RefreshAngryMax(int angryMax)
    {
        m_angryMax = angryMax;
        SetSliderValue();
    }

    /// <summary>
    /// Shows one pip per rage point up to the thirty pips. Example: m_angryPoint 5 with a positive
    /// cap turns on Sprite0 to Sprite4 and sets the label to "5".
    /// </summary>
    private void SetSliderValue()
    {
        if(m_angryMax > 0)
        {
            for (int i = 0; i < m_angryGoList.Count; ++i)
            {
                m_angryGoList[i].SetActive(m_angryPoint > i);
            }
            m_angryLabel.text = m_angryPoint.ToString();
        }
        else
        {
            // With no positive cap, every pip is hidden and the label reads 0 whatever
            // m_angryPoint holds.
            for (int i = 0; i < m_angryGoList.Count; ++i)
            {
                m_angryGoList[i].SetActive(false);
            }
            m_angryLabel.text = "0";
        }
    }
    
    public void HandleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round)
    {
        m_heros.HandleStateRoundChangeCmd(target_id, state_sid, state_id, left_round);
    }

    /// <summary>
    /// Per-frame tick. It advances the countdown, updates the hero manager and fills the press
    /// arrow. time is battle time and is also stored in m_time for ShowPressArrow.
    /// </summary>
    public void Update(double time)
    {
        m_time = time;
        // The first tick after a reset anchors the countdown to the current time.
        if (m_attackStartTime <= 0)
        {
            m_attackStartTime = time;
        }
        // The countdown runs on the battle's time, which timeScale already scales, so at 2x speed it
        // drains twice as fast in real seconds, as the core's clock does. Example: remain 10, 3 s
        // elapsed, timeScale 1 gives 7. At timeScale 0 the countdown holds.
        int remainSeconds = (int)(m_remainAttackTime + (m_attackStartTime - time));
        // The label is rewritten only while time is left and keeps its last value after expiry.
        if (remainSeconds > 0)
        {
            m_remainAttackTimeLabel.text = remainSeconds.ToString();
        }
        else
        {
            // Expiry clears both values, so later ticks re-anchor to the current time with nothing
            // left to count.
            m_remainAttackTime = 0;
            m_attackStartTime = 0f;
        }
        m_heros.Update(time);

        // Arrow fill is elapsed time over 0.3 s. Example: start 10.00, now 10.15 gives fill 0.5.
        // At 10.30 or later the arrow hides and the buff panel shows.
        if(m_pressStartTime > 0)
        {
            m_tipsArrow.fillAmount = (float)(m_time - m_pressStartTime) / m_pressArrowShowLength;
            if(m_time >= m_pressStartTime + m_pressArrowShowLength)
            {
                m_pressStartTime = -1;
                m_pressTips.SetActive(false);
                m_buffPanel.Show(true);
            }
        }
    }

    /// <summary>
    /// The left strip is shown only when the HUD is shown and the callback also wants it.
    /// </summary>
    public void ShowHeroUI(bool show)
    {
        ShowLeftPanel(show && m_callBack.GetShowLeftPanel());
        m_heros.ShowHeroUI(show);
    }

    public void SetHeroSliderPoolActive(bool show)
    {
        m_heros.SetHeroSliderPoolActive(show);
    }

    /// <summary>
    /// Applies the confirmed auto-fight state. It swaps the button sprite, clears hero targets when
    /// auto turns on and hides skills during auto.
    /// </summary>
    public void HandleAutoFightCmd(bool autoFightFlag)
    {
        m_autoFightFlag = autoFightFlag;
        m_autoFightBtnSprite.spriteName = autoFightFlag ? "button1_1" : "button1_0";
        if (autoFightFlag)
        {
            ClearTarget();
        }
        ShowSkill(!m_autoFightFlag && m_skillShowFlag);
    }

    /// <summary>
    /// Besides deactivating the panel, it moves the slot root 10000 units right when hiding and
    /// back to zero when showing. Hiding also closes the tips.
    /// </summary>
    private void ShowSkill(bool show)
    {
        m_skillPanel.SetActive(show);
        m_skillBtn[0].transform.parent.localPosition = show ? Vector3.zero : (Vector3.right * 10000);
        if (!show)
        {
            m_skillTipsGO.SetActive(false);
        }
    }

    /// <summary>
    /// Remembers the request, so a later change in auto fight can reapply it.
    /// </summary>
    public void ShowSkillIcons(bool show)
    {
        m_skillShowFlag = show;
        ShowSkill(!m_autoFightFlag && m_skillShowFlag);
    }

    /// <summary>
    /// Rebuilds the slot layout. The default skill goes to slot 0, shown as selected, with an "X"
    /// rage label when it costs rage. Other slots are hidden and then filled in order from skills,
    /// skipping the default. Example: skills [A, D, B, C] with default D puts A in slot 1 and B in
    /// slot 2, and C is dropped. Map Add throws if skills repeats a skill ID.
    /// </summary>
    public void SetSkils(SSkillData[] skills, SSkillData defaultSkill)
    {
        // Next free slot. Slot 0 is already taken by the default skill.
        int skillIdx = 1;
        m_skillIDToSkillIdxMap.Clear();
        m_skillIdxToSkillIDMap.Clear();
        m_skillData.Clear();
        m_skillColorIconSprite[0].material = PubMethod.GetSkillIcon(defaultSkill.skillIcon_, false);
        m_skillSelectedSprite[0].gameObject.SetActive(true);
        // The rage box appears on slot 0 only for a nonzero cost. Other slots always hide it.
        m_skillAngryGOs[0].SetActive(defaultSkill.cost_angry_ == 0 ? false : true);
        m_skillAngryLabels[0].text = "X" + defaultSkill.cost_angry_;

        m_skillIDToSkillIdxMap.Add(defaultSkill.skill_id_, 0);
        m_skillIdxToSkillIDMap.Add(0, defaultSkill.skill_id_);
        m_skillData.Add(0, defaultSkill);
        // Extra slots are cleared before filling, so slots that skills does not fill stay hidden.
        for (int i = 1; i < MAX_SKILL_COUNT; i++)
        {
            m_skillBtn[i].SetActive(false);
            m_skillSelectedSprite[i].gameObject.SetActive(false);
            m_skillColorIconSprite[i].transform.parent.parent.localScale = Vector3.one;
        }
        for (int i = 0; i < skills.Length; i ++ )
        {
            SSkillData skill = skills[i];
            // The check counts filled slots, so skills beyond the last slot are not shown.
            if (skillIdx < MAX_SKILL_COUNT && skill.skill_id_ != defaultSkill.skill_id_)
            {
                m_skillBtn[skillIdx].SetActive(true);
                m_skillColorIconSprite[skillIdx].material = PubMethod.GetSkillIcon(skill.skillIcon_, false);
                m_skillAngryGOs[skillIdx].SetActive(false);
                // The cost label takes one color markup when current rage covers the cost and
                // another otherwise, closed by [-]. It reflects m_angryPoint at the time of this
                // call only.
                string color = "[f40c0c]";
                if (m_angryPoint >= skill.cost_angry_)
                    color = "[0cda11]";
                m_skillTypeSprite[skillIdx].spriteName = skill.skillIcon1_;
                m_skillAngryLabels[skillIdx].text = color + skill.cost_angry_ + "[-]";
                m_skillSelectedSprite[skillIdx].gameObject.SetActive(false);
                m_skillColorIconSprite[skillIdx].transform.parent.localScale = Vector3.one;
                m_skillIDToSkillIdxMap.Add(skill.skill_id_, skillIdx);
                m_skillIdxToSkillIDMap.Add(skillIdx, skill.skill_id_);
                m_skillData.Add(skillIdx, skill);

                skillIdx++;
            }
        }
        
        // Availability from the previous layout is discarded. SkillAvailable must report again
        // before HandleCoolDownCmd updates any slot.
        m_skillAvailable.Clear();
        m_skillTipsGO.SetActive(false);
    }

    public void SkillAvailable(SSkillData skill, int available)
    {
        // Add throws if availability is reported twice for the same slot before the next SetSkils.
        // A skill beyond the last slot is not mapped and has no availability to show.
        if (m_skillIDToSkillIdxMap.ContainsKey(skill.skill_id_))
            m_skillAvailable.Add(m_skillIDToSkillIdxMap[skill.skill_id_], available);
    }

    /// <summary>
    /// Clears highlight and icon scale on every slot, then highlights the selected skill's slot.
    /// Unmapped skills change nothing.
    /// </summary>
    public void SkillSelected(SSkillData skill)
    {
        if (m_skillIDToSkillIdxMap.ContainsKey(skill.skill_id_) &&
            m_skillIDToSkillIdxMap[skill.skill_id_] < m_skillSelectedSprite.Length)
        {
            for (int i = 0; i < MAX_SKILL_COUNT; i++)
            {
                m_skillSelectedSprite[i].gameObject.SetActive(false);
                m_skillColorIconSprite[i].transform.parent.localScale = Vector3.one;
            }
            m_skillSelectedSprite[m_skillIDToSkillIdxMap[skill.skill_id_]].gameObject.SetActive(true);
        }
    }

    public void SetCurSkillHeroID(int heroID)
    {
        m_curSkillHeroID = heroID;
    }

    /// <summary>
    /// Forwards cooldowns to the hero manager, then redraws the slots of m_curSkillHeroID. Only
    /// skills that have both a slot and an availability entry are touched.
    /// </summary>
    public void HandleCoolDownCmd(Dictionary<int, Dictionary<int, int>> heroCoolDown)
    {
        m_heros.HandleCoolDownCmd(heroCoolDown);

        if (heroCoolDown.ContainsKey(m_curSkillHeroID))
        {
            Dictionary<int, int> cards = heroCoolDown[m_curSkillHeroID];
            foreach (KeyValuePair<int, int> sid_cd in cards)
            {
                if (m_skillIDToSkillIdxMap.ContainsKey(sid_cd.Key))
                {
                    if (m_skillIDToSkillIdxMap[sid_cd.Key] < m_coolDownLabel.Length)
                    {
                        int index = m_skillIDToSkillIdxMap[sid_cd.Key];
                        string iconPath = string.Empty;
                        // The icon path comes from the slot's skill data and falls back to the
                        // current material's name when the data gives none.
                        if (m_skillData.ContainsKey(index))
                        {
                            iconPath = m_skillData[index].skillIcon_;
                        }
                        if (string.IsNullOrEmpty(iconPath) && m_skillColorIconSprite[index].material != null)
                        {
                            iconPath = m_skillColorIconSprite[index].material.name;
                        }
                        // Availability 0 clears the cooldown display with the plain icon.
                        // Availability 1 shows a countdown while time remains. Any other value
                        // clears the countdown but requests the icon with the true flag.
                        if (m_skillAvailable.ContainsKey(index))
                        {
                            int avai = m_skillAvailable[index];
                            if (avai == 0)
                            {
                                m_coolDownLabel[index].gameObject.SetActive(false);
                                m_coolDownSlider[index].value = 0.0f;
                                m_skillColorIconSprite[index].material = PubMethod.GetSkillIcon(iconPath, false);
                            }
                            else if (avai == 1)
                            {
                                // Slider is remaining over total rounds. Example: cooldown_round_
                                // 4 with 1 round left shows label "1" and slider 0.25. A zero
                                // total or zero remaining falls back to the cleared display.
                                int total = m_skillData[index].cooldown_round_;
                                int current = sid_cd.Value;
                                if (total > 0 && current > 0)
                                {
                                    m_coolDownLabel[index].text = sid_cd.Value.ToString();
                                    m_coolDownLabel[index].gameObject.SetActive(true);
                                    m_coolDownSlider[index].value = (float)current / total;
                                    m_skillColorIconSprite[index].material = PubMethod.GetSkillIcon(iconPath, true);
                                }
                                else
                                {
                                    m_coolDownLabel[index].gameObject.SetActive(false);
                                    m_coolDownSlider[index].value = 0.0f;
                                    m_skillColorIconSprite[index].material = PubMethod.GetSkillIcon(iconPath, false);
                                }
                            }
                            else
                            {
                                // Any availability value other than 0 or 1 ends up here.
                                m_coolDownLabel[index].gameObject.SetActive(false);
                                m_coolDownSlider[index].value = 0.0f;
                                m_skillColorIconSprite[index].material = PubMethod.GetSkillIcon(iconPath, true);
                            }
                        }
                    }
                }
            }
        }
    }

    public void HandleUnitPropChangeCmd(int heroID, string propName, double proVal)
    {
        m_heros.HandleUnitPropChangeCmd(heroID, propName, proVal);
    }

    /// <summary>
    /// Only the local team's value is stored. It does not redraw pips; that happens on the next
    /// RefreshAngryMax, and the cost colors update on the next SetSkils.
    /// </summary>
    public void HandleFightPointCmd(bool localTeam, int fightPoint, int add_point,int unit_id)
    {
        if (localTeam)
        {
            m_angryPoint = fightPoint;
        }
    }

    public void AddHero(int heroID, BattleHero entity)
    {
        m_heros.AddHero(heroID, entity);
    }

    public void ShowAttack(int attackHeroID, SSkillData skillData)
    {
        m_heros.ShowAttack(attackHeroID, skillData);
    }

    public void HandleUnitDeadCmd(int heroId)
    {
        m_heros.HandleUnitDeadCmd(heroId);
    }

    public void HandleUnitReviveCmd(int heroId)
    {
        m_heros.HandleUnitReviveCmd(heroId);
    }

    public void ShowAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
        m_heros.ShowAttackEndCmd(srcID, targetID, skillData);
    }

    public void HandleUnitAttackEndCmd(int srcID)
    {
        m_heros.HandleUnitAttackEndCmd(srcID);
    }

    public void RecyclingGameObject()
    {
        m_heros.RecyclingGameObject();
    }

    public void RemoveClientUnitCmd(int heroID)
    {
        m_heros.RemoveClientUnitCmd(heroID);
    }

    public void ShowStateDamageCmd(int unitID, int damage, string damage_str)
    {
        m_heros.ShowStateDamageCmd(unitID, damage, damage_str);
    }

    public void ShowDamage(int attackerID, int targetID, int relation, DamageShowData damage, SSkillData raiseSkill, List<string> attackedStateList)
    {
        m_heros.ShowDamage(attackerID, targetID, relation, damage, raiseSkill, attackedStateList);
    }

    public void SetBeatBackSkill(int attackerID)
    {
        m_heros.SetBeatBackSkill(attackerID);
    }

    public void SetSkillTarget(int skillHeroID, int skillID, List<SSkillTarget> targets)
    {
        m_heros.SetSkillTarget(targets);
    }

    public void ShowWaiting(int id, bool show)
    {
        m_heros.ShowWaiting(id, show);
    }

    public void ClearTarget()
    {
        m_heros.ClearTarget();
    }

    public void HandleAddStateCmd(int targetID, SkillState state)
    {
        m_heros.HandleAddStateCmd(targetID, state);
    }

    public void HandleRemoveStateCmd(int targetID, int stateID)
    {
        m_heros.HandleRemoveStateCmd(targetID, stateID);
    }

    public void ShowExtraDamageCmd(int attacker, SDamageInfo damage)
    {
        m_heros.ShowExtraDamageCmd(attacker, damage);
    }

    public void setUnitPropCmd(int unit_id, string prop_name, double prop_val)
    {
        m_heros.setUnitPropCmd(unit_id, prop_name, prop_val);
    }

    public void ShowBattleSpeed(bool show)
    {
        m_battleSpeedGO.SetActive(show);
    }

    /// <summary>
    /// Speeds above 1 use the active button sprite. The label sprite is named after the speed, such
    /// as "x2" for speed 2.
    /// </summary>
    public void BattleSpeedInfo(int speed)
    {
        m_battleSpeedSprite.spriteName = speed > 1 ? "button1_1" : "button1_0";
        m_battleSpeedLabel.spriteName = "x" + speed;
    }

    /// <summary>
    /// Only requests the change. m_autoFightFlag changes when HandleAutoFightCmd is called, so
    /// repeated taps before that send the same request.
    /// </summary>
    void OnAutoFightBtnHandler(GameObject go)
    {
        // 这块要取反
        m_callBack.OnAutoFight(!m_autoFightFlag);
        ProcessGuide(go);
    }

    void OnBattleSpeedBtn(GameObject go)
    {
        m_callBack.OnSetSpeed();
        ProcessGuide(go);
    }

    void OnPauseBtnHandler(GameObject go)
    {
        // to prepare pause UI
            m_callBack.OnPause(true);
    }

    void OnSkipBattle(GameObject go)
    {
        m_callBack.OnSkipBattle();
    }

    /// <summary>
    /// Press opens the skill's tips and fades them from 0.1 to full opacity over 0.5 s.
    /// m_skillData[index] throws if SetSkils left this slot unfilled.
    /// </summary>
    void SkillPress(int index)
    {
        // The text and size are filled before the tips are shown, so the first visible frame
        // already has the new skill.
        ResizeTips(m_skillData[index], index);
        m_isPress = true;
        m_skillTipsGO.SetActive(false);
        // The tips are deactivated and reactivated around the tween reset so it restarts from the
        // beginning on each press.
        m_tipsAlpha.enabled = true;
        m_tipsAlpha.from = 0.1f;
        m_tipsAlpha.to = 1f;
        m_tipsAlpha.delay = 0f;
        m_tipsAlpha.duration = 0.5f;
        m_tipsAlpha.ResetToBeginning();
        m_tipsAlpha.PlayForward();
        m_skillTipsGO.SetActive(true);
        
    }

    /// <summary>
    /// Release fires the slot's skill through the callback, then starts a 0.5 s fade back to 0.1
    /// after a 2 s delay. The tips hide when that fade ends.
    /// </summary>
    void SkillRelease(int index,GameObject go)
    {
        if (m_skillIdxToSkillIDMap.ContainsKey(index))
        {
            m_callBack.OnHeroClickSkill(m_skillIdxToSkillIDMap[index]);
        }
        m_isPress = false;
        m_tipsAlpha.enabled = true;
        m_tipsAlpha.from = 1;
        m_tipsAlpha.to = 0.1f;
        m_tipsAlpha.ResetToBeginning();
        // The delay is set after ResetToBeginning and takes effect with the PlayForward below.
        m_tipsAlpha.delay = 2;
        m_tipsAlpha.duration = 0.5f;
        m_tipsAlpha.PlayForward();
        ProcessGuide(go);
    }

    /// <summary>
    /// The press fade-in also ends here. m_isPress keeps the tips open until a release has started
    /// the fade-out.
    /// </summary>
    void OnTipsAlphaFinish()
    {
        if (!m_isPress)
        {
            m_skillTipsGO.SetActive(false);
        }
    }

    void OnSkill0Pressed(GameObject go)
    {
        SkillPress(0);
    }

    void OnSkill0Released(GameObject go)
    {
        SkillRelease(0,go);
    }

    /// <summary>
    /// Finishes the guide step only when the clicked object is the step's object. The dialog is
    /// hidden, the callback is told, and both target guides are hidden.
    /// </summary>
    void ProcessGuide(GameObject go)
    {
        if(m_guideGO == go)
        {
            UnityEngine.Debug.Log("ProcessGuide：  " + go.name);
            GuideSys.GetInstance().HideGuideDialog();
            BattleHero bh = null;
            // A target hero is reported only when the main target guide itself was clicked. Other
            // guided buttons report null.
            if(m_targetGuide == go)
            {
                bh = m_targetHero;
            }
            m_callBack.OnDialogFinished(bh);
            m_targetGuide.SetActive(false);
            m_targetGuide1.SetActive(false);
        }
    }

    void OnSkill1Pressed(GameObject go)
    {
        SkillPress(1);
    }

    void OnSkill1Released(GameObject go)
    {
        SkillRelease(1,go);
    }

    void OnSkill2Pressed(GameObject go)
    {
        SkillPress(2);
    }

    void OnSkill2Released(GameObject go)
    {
        SkillRelease(2,go);
    }
    
    /// <summary>
    /// A pending prepare action takes precedence over the regular skip and is cleared after it
    /// runs.
    /// </summary>
    void OnSkipOpClick(GameObject go)
    {
        if (m_heroPrepareCall != null)
        {
            m_heroPrepareCall();
            m_heroPrepareCall = null;
        }
        else
        {
            m_callBack.SkipOpClick();
        }
    }
    void OnTargetClick(GameObject go)
    {
        UnityEngine.Debug.Log("OnTargetClick：  " + go.name);
        ProcessGuide(go);
    }

    /// <summary>
    /// Fills the tips for a slot. It builds the description from the current skill hero's card and
    /// the local client ID, sets the cooldown text, then sizes the background. If that hero is not
    /// found, the description and cooldown text keep their previous values.
    /// </summary>
    private void ResizeTips(SSkillData skill,int index)
    {
        LanguageMap localMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        GameClientUnit gu = GameClient.game_client_.getGameUnit(m_curSkillHeroID);
        if (gu != null)
        {
            int cardSid = gu.card_data_.card_sid_;
            m_skillTips.text = localMap.Translate(skill.getSkillDesc(EldaRaCore.GetIntance().local_client_id_, cardSid),true);
            // The shown cooldown is one less than cooldown_round_. Example: 3 gives the label
            // "2回合", while 1 or less gives "无".
            int cdRound = skill.cooldown_round_ - 1;
            if (cdRound > 0)
            {
                m_skillCDLabel.text = cdRound + "回合";
            }
            else
            {
                m_skillCDLabel.text ="无";
            }
        }
        
        m_skillTipName.text = localMap.Translate(skill.skillName_, true);
        // Background height is the description height plus name height plus 65. Example: 80 and 30
        // give 175.
        m_skillTipsBackground.height = m_skillTips.height + 65 + m_skillTipName.height;
    }

    public void SetMainPanelActive(bool active)
    {
        m_mainPanel.SetActive(active);
    }

    /// <summary>
    /// The text is replaced only when showing. Hiding keeps the old text.
    /// </summary>
    public void ShowSkipOp(bool show, string text)
    {
        if (show)
        {
            m_skipContent.text = text;
        }

        m_skipOpGO.SetActive(show);
    }

    public void ShowAddAngry()
    {
        m_heros.ShowAddAngry();
    }

    public void SetHeroSpeak(int id, string str, float time, Action action)
    {
        m_heros.SetHeroSpeak(id, str, time, action);
    }

    public void ShowHeroSpeak(int id)
    {
        m_heros.ShowHeroSpeak(id);
    }

    public void SetHeroSpeed(List<KeyValuePair<int, double>> heroSpeedDic)
    {
        m_heros.SetHeroSpeed(heroSpeedDic);
    }

    public void HideHeroSpeed()
    {
        m_heros.HideHeroSpeed();
    }

    /// <summary>
    /// Starts the press arrow at the last Update time. Update then fills and hides it.
    /// </summary>
    public void ShowPressArrow(Vector3 pos)
    {
        m_pressStartTime = m_time;
        m_tipsArrow.fillAmount = 0;
        // pos is a screen position converted through the UI camera. The arrow is then raised 50
        // local units above that point.
        m_pressTips.transform.position = m_uiCamera.GetComponent<Camera>().ScreenToWorldPoint(pos);
        m_pressTips.transform.localPosition += new Vector3(0, 50);
        m_pressTips.SetActive(true);
    }

    public void ShowBuffPanel(bool show)
    {
        m_buffPanel.Show(show);
    }

    public void RefreshBuffPanel(SkillBuffData skillBuff, BuffStateData[] datas, bool showHp, string name, string element)
    {
        m_buffPanel.Refresh(skillBuff, datas, showHp, name, element);
    }

    void LeftBtnClick(GameObject go)
    {
        m_callBack.SetLeftPanel();
    }

    /// <summary>
    /// Sets the strip to full width 400 when open or 135 when closed, and moves every box by width
    /// minus 400. Closed, that is -265, so the boxes slide left behind the narrow background.
    /// </summary>
    public void OpenLeft(bool open, bool setScrollView)
    {
        m_openState = open;
        m_leftBtnArrow1.SetActive(!open);
        m_leftBtnArrow2.SetActive(open);
        if (open)
        {
            m_boxBg.width = 400;
            MoveAllPos(0);
        }
        else
        {
            m_boxBg.width = 135;
            MoveAllPos(m_boxBg.width - 400);
        }
        // Scrolling is allowed only when open and the caller asks for it. ResetScrollView then
        // fits the clip area to the new width.
        EnableSpeedScrollView(open && setScrollView);
        ResetScrollView();
    }

    public void ShowLeftPanel(bool show)
    {
        m_leftBoxGO.SetActive(show);
    }

    /// <summary>
    /// Fills the strip and picks its width from the number of waiting units. A null current unit
    /// hides the strip instead. showOpen restarts the opening animation, setwidth forces the width,
    /// and otherwise the strip only ever shrinks.
    /// </summary>
    public void SetLeftBoxData(List<LeftBoxUIData> waitBoxUIDataList, LeftBoxUIData curBoxData, bool showOpen, bool setwidth)
    {
        // Stops a running OpenLeftAnim so it does not keep widening after a forced width.
        if(setwidth)
        {
            m_leftWidget.StopAllCoroutines();
        }
        if (curBoxData == null)
        {
            ShowLeftPanel(false);
            return;
        }
        m_curAttackBox.SetData(curBoxData);
        int wSpeedBoxCount = 0;
        // Wait boxes past the data count are hidden. Data beyond twelve entries has no box.
        for (int i = 0; i < m_waitAttackBoxs.Count; ++i)
        {
            if (i < waitBoxUIDataList.Count)
            {
                ++wSpeedBoxCount;
                m_waitAttackBoxs[i].SetData(waitBoxUIDataList[i]);
            }
            else
            {
                m_waitAttackBoxs[i].Hide();
            }
        }
        int width = 0;
        // Each waiting unit adds 50 to a base of 135. Example: 3 units give 285 and 5 give 385,
        // while 6 or more cap at 400.
        if (wSpeedBoxCount < 6)
        {
            width = 135 + 50 * wSpeedBoxCount;
        }
        else
        {
            width = 400;
        }
        if (!showOpen)
        {
            if (setwidth)
            {
                // A collapsed strip stays at 135 whatever the unit count.
                if (m_openState)
                {
                    m_boxBg.width = width;
                }
                else
                {
                    m_boxBg.width = 135;
                }
                MoveAllPos(m_boxBg.width - 400);
            }
            else
            {
                // Without setwidth, a larger target leaves the width as is. Example: width 235
                // with a target of 335 stays 235, while width 400 with a target of 235 shrinks to
                // 235.
                if (m_boxBg.width <= width)
                {
                }
                else
                {
                    m_boxBg.width = m_openState ? width : 135;
                    MoveAllPos(m_boxBg.width - 400);
                }
            }
        }
        else
        {
            // The strip is first snapped to collapsed, so the animation always grows from 135.
            m_boxBg.width = 135;
            MoveAllPos(m_boxBg.width - 400);
            if (m_openState)
            {
                // The coroutine can only start on an active object. When inactive, or when
                // starting throws, the strip jumps straight to the final width.
                try
                {
                    if (m_leftBoxGO.activeInHierarchy)
                    {
                        m_leftWidget.StartCoroutine(OpenLeftAnim(width));
                    }
                    else
                    {
                        m_boxBg.width = width;
                        MoveAllPos(m_boxBg.width - 400);
                    }
                }
                catch (Exception e)
                {
                    EldaRaCore.LogError(e.ToString());
                    m_boxBg.width = width;
                    MoveAllPos(m_boxBg.width - 400);
                }
            }
        }
    }

    /// <summary>
    /// Widens the strip from 135 to width in 20 steps about 0.015 s apart. The first 12 steps cover
    /// 70% of the distance and the last 8 cover 30%, then scrolling is enabled and the clip is
    /// refit.
    /// </summary>
    IEnumerator OpenLeftAnim(int width)
    {
        // Waits one frame before the first step.
        yield return 0;
        // Example: width 385 gives a total of 250. Twelve fast steps reach 310, and eight steps of
        // (int)9.375 = 9 end at 382.
        float totalMove = width - 135f;
        float fastMove = totalMove*0.7f;
        float slowMove = totalMove * 0.3f;
        float fastPerMove = fastMove / 12f;
        float slowPerMove = slowMove / 8f;
        WaitForSeconds wait = new WaitForSeconds(0.015f);
        for (int i = 0; i < 20; )
        {
            if (i < 12)
            {
                m_boxBg.width = 135 + (int)((i + 1) * fastPerMove);
            }
            else
            {
                m_boxBg.width += (int)slowPerMove;
            }
            MoveAllPos(m_boxBg.width - 400);
            yield return wait;

            ++i;
        }
        EnableSpeedScrollView(true);
        ResetScrollView();
    }

    private void ResetScrollView()
    {
        // Fits the scroll clip to the visible part. Example: width 135 gives move 265, clip offset
        // -132.5 and a rect 85 wide. Width 400 gives offset 0 and a rect 350 wide, with the height
        // fixed at 300.
        int move = 400 - m_boxBg.width;
        m_scrollView.panel.clipOffset = new Vector2(-move / 2f, 0);
        m_scrollView.panel.SetRect(0, 0, 350 - move, 300);
        m_scrollView.transform.localPosition = new Vector3(58, 0);

    }

    /// <summary>
    /// Shifts every box from its default x by the same offset, keeping the boxes aligned with the
    /// background's right edge. move is 0 when fully open.
    /// </summary>
    private void MoveAllPos(float move)
    {
        m_curAttackBox.SerLocalParentPosX(m_curAttackBox.DefaultX + move);
        for (int i = 0; i < m_waitAttackBoxs.Count; i++)
        {
            m_waitAttackBoxs[i].SerLocalParentPosX(m_waitAttackBoxs[i].DefaultX + move);
        }
    }

    /// <summary>
    /// Returns the last active wait slot holding unitId, or -1 when no active slot has it.
    /// </summary>
    public int GetNowUnitIndex(int unitId)
    {
        int index = -1;
        for (int i = 0; i < m_waitAttackBoxs.Count; i++)
        {
            if(m_waitAttackBoxs[i].Id == unitId && m_waitAttackBoxs[i].Active)
            {
                index = i;
            }
        }
        return index;
    }

    public int GetCurUnitId()
    {
        return m_curAttackBox.Id;
    }

    /// <summary>
    /// Animates the strip when a unit changes position. A negative toIndex fades the box at
    /// fromIndex and slides later boxes one slot toward it. Otherwise the box travels from
    /// fromIndex to toIndex and the boxes in between shift to make room. When the strip is
    /// inactive, finishCall runs at once so the caller is not left waiting.
    /// </summary>
    public void MoveSpeedBox(int fromIndex, int toIndex, LeftBoxUIData data, Action finishCall)
    {
        if (!m_leftBoxGO.activeInHierarchy)
        {
            finishCall();
            return;
        }
        if (toIndex >= 0)
        {
            Vector3 fromPos = Vector3.zero;
            // A negative fromIndex means a unit entering the strip. It uses the last box, starting
            // 50 units left of that box's current position.
            if (fromIndex < 0)
            {
                fromIndex = m_waitAttackBoxs.Count - 1;
                fromPos = m_waitAttackBoxs[fromIndex].GetLocalPos() - new Vector3(50, 0);
            }
            else
            {
                fromPos = m_waitAttackBoxs[fromIndex].GetLocalPos();
            }
            Vector3 toPos = Vector3.zero;
            // A target past the last slot aims 50 units left of the last slot's parent.
            if (toIndex >= m_waitAttackBoxs.Count)
            {
                toPos = m_waitAttackBoxs[m_waitAttackBoxs.Count - 1].GetParentLocalPos() - new Vector3(50, 0);
            }
            else
            {
                toPos = m_waitAttackBoxs[toIndex].GetParentLocalPos();
            }
            // The target is made relative to the moving box's own parent, because the tween runs
            // in that parent's local space.
            toPos -= m_waitAttackBoxs[fromIndex].GetParentLocalPos();
            m_waitAttackBoxs[fromIndex].SetData(data);
            m_waitAttackBoxs[fromIndex].PlayTween(fromPos, toPos, false, finishCall);
            // Moving toward the front shifts each box from toIndex up to fromIndex-1 one slot
            // back. Moving the other way shifts the boxes after fromIndex one slot forward. Slot 0
            // is never tweened by these loops.
            if (fromIndex > toIndex)
            {
                for (int i = toIndex; i < fromIndex; i++)
                {
                    if (i > 0)
                    {
                        Vector3 targetPos = m_waitAttackBoxs[i + 1].GetParentLocalPos() - m_waitAttackBoxs[i].GetParentLocalPos();
                        m_waitAttackBoxs[i].PlayTween(m_waitAttackBoxs[i].GetLocalPos(), targetPos, true, null);
                    }

                }
            }
            else
            {
                for (int i = fromIndex + 1; i < m_waitAttackBoxs.Count; i++)
                {
                    if (i > 0)
                    {
                        Vector3 targetPos = m_waitAttackBoxs[i - 1].GetParentLocalPos() - m_waitAttackBoxs[i].GetParentLocalPos();
                        m_waitAttackBoxs[i].PlayTween(m_waitAttackBoxs[i].GetLocalPos(), targetPos, true, null);
                    }
                }
            }
        }
        else
        {
            // Out-of-range indexes do nothing, and finishCall is not run in that case.
            if (fromIndex >= 0 && fromIndex < m_waitAttackBoxs.Count)
            {
                // Only the fading box carries finishCall. The slide tweens of the boxes behind it
                // get none.
                m_waitAttackBoxs[fromIndex].PlayTweenAlpha(finishCall);
                if (fromIndex < m_waitAttackBoxs.Count - 1)
                {
                    for (int i = fromIndex + 1; i < m_waitAttackBoxs.Count; i++)
                    {
                        Vector3 targetPos = m_waitAttackBoxs[i - 1].GetParentLocalPos() - m_waitAttackBoxs[i].GetParentLocalPos();
                        m_waitAttackBoxs[i].PlayTween(m_waitAttackBoxs[i].GetLocalPos(), targetPos, true, null);
                    }
                }
            }
        }
    }

    public void EnableSpeedScrollView(bool enable)
    {
        // The scroll position is reset before scrolling is disabled, so a strip that was scrolled
        // does not stay offset.
        if(!enable)
        {
            m_scrollView.ResetPosition();
        }
        m_scrollView.enabled = enable;
    }

    /// <summary>
    /// Clears every highlight first, then highlights the current box if curShow is true and the
    /// wait box at index if it is in range.
    /// </summary>
    public void ShowSelectBox(int index,bool curShow)
    {
        HideAllSelectBox();
        m_curAttackBox.ShowSelectBox(curShow);
        if(index >= 0 && index < m_waitAttackBoxs.Count)
        {
            m_waitAttackBoxs[index].ShowSelectBox(true);
        }
    }

    public void HideAllSelectBox()
    {
        m_curAttackBox.ShowSelectBox(false);
        for (int i = 0; i < m_waitAttackBoxs.Count; i++)
        {
            m_waitAttackBoxs[i].ShowSelectBox(false);
        }
    }

    /// <summary>
    /// Replaces both cameras here and in the hero manager, which is needed when the scene's cameras
    /// are rebuilt. The panel's parent transform is not changed.
    /// </summary>
    public void ResetCamera(Camera gameCamera, UICamera uiCamera)
    {
        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;
        if (m_heros != null)
        {
            m_heros.ResetCamera(gameCamera, uiCamera);
        }

    }
}
