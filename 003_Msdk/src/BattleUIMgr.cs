/*
 * Forwards battle events and display requests to one battle main panel and one settings panel,
 * adding a little coordination of its own. The constructor fetches both panels from the UI cache
 * under the FIELD subsystem, creating and caching them on first use, so later battles reuse the
 * same instances. It also spawns the start-battle object under the UI camera. Most other methods
 * pass straight through to the main panel, but the hide paths also hide the combo and kill-count
 * boxes, and damage display drives the combo box. Uninitiate disables both panels and drops the
 * references, after which only the null-checked methods may still be called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoBuf;

public class BattleUIMgr
{
    BattleMainPanel m_battlePanel;
    DialogUIMgr m_dialogPanel;
    BattleSettingUIMgr m_settingPanel;
    FirstBattleUI m_firstBattle;
    UICamera m_uiCamera;
    /// <summary>
    /// Start-of-battle object created by the constructor; it stays inactive until
    /// PlayStartAnimation and is destroyed in Uninitiate.
    /// </summary>
    GameObject m_startBattle;
    public IBattleUICallBack m_callBack;
    public Camera m_camera;

    /// <summary>
    /// Everything is set up only when the core returns a UI camera parent; if it returns none,
    /// every panel field stays null and the forwarding methods that skip a null check cannot be
    /// used.
    /// </summary>
    public BattleUIMgr(IBattleUICallBack callBack, Camera camera)
    {
        var uiCameraParent = EldaRaCore.GetIntance().GetUiCameraParent();
        if (uiCameraParent != null)
        {
            // Puts the UI camera rig at the fixed position (0, 500, 0) with unit scale before the
            // camera and panels are looked up under it.
            uiCameraParent.transform.position = new Vector3(0, 500, 0);
            uiCameraParent.transform.localScale = Vector3.one;
            m_uiCamera = TGCommonFunc.GetComponentByName<UICamera>(uiCameraParent, "Camera");
            // Cache lookup first: a panel stored by an earlier battle is reused, and a new one is
            // built and stored only when the cache has none.
            m_battlePanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "BattleMainPanel") as BattleMainPanel;
            if (m_battlePanel == null)
            {
                m_battlePanel = new BattleMainPanel(camera, m_uiCamera, callBack);
                InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, m_battlePanel, "BattleMainPanel");
            }
            m_battlePanel.Enable(true);
            // A cached panel still refers to the cameras it was built with, so the cameras are
            // rebound on every construction, not only when the panel is new.
            m_battlePanel.ResetCamera(camera, m_uiCamera);

            m_settingPanel = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "BattleSettingUIMgr") as BattleSettingUIMgr;
            if (m_settingPanel == null)
            {
                m_settingPanel = new BattleSettingUIMgr(m_uiCamera, callBack);
                InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, m_settingPanel, "BattleSettingUIMgr");
            }

            // Instantiated per manager rather than cached, which is why Uninitiate destroys it; it
            // is hidden until PlayStartAnimation.
            m_startBattle = PubMethod.GetInstanceGObyPath("FieldSys/BattleStart", m_uiCamera.gameObject);
            m_startBattle.SetActive(false);

            // Each battle starts with a remaining attack time of 0, whatever a reused panel showed
            // before.
            m_battlePanel.SetRemainAttackTime(0);
        }
    }

    /// <summary>
    /// Disabling also calls RecyclingGameObject and hides the combo and kill boxes; enabling only
    /// re-enables the panel.
    /// </summary>
    public void EnableBattlePanel(bool enable)
    {
        m_battlePanel.SetEnable(enable);
        if (enable == false)
        {
            m_battlePanel.RecyclingGameObject();
            HideBothComboAndKillBox();
        }
    }

    // Guide During Battle
    public void Guide(string guideContext)
    {
        m_battlePanel.Guide(guideContext);
    }

    public UICamera GetUICamera()
    {
        return m_uiCamera;
    }

    /// <summary>
    /// Turns off both the Unity Camera and the UICamera component on the same object, so hiding
    /// stops rendering and the UICamera component together; hiding also recycles panel objects and
    /// hides the combo and kill boxes.
    /// </summary>
    public void ShowAllUI(bool show)
    {
        var camera = m_uiCamera.GetComponent<Camera>();
        camera.enabled = show;
        m_uiCamera.enabled = show;
        if(show == false)
        {
            m_battlePanel.RecyclingGameObject();
            HideBothComboAndKillBox();
        }
    }

    /// <summary>
    /// The dialog UI is kept but disabled as soon as it is handed over.
    /// </summary>
    public void SetDialogUI(DialogUIMgr dialog)
    {
        m_dialogPanel = dialog;
        m_dialogPanel.SetEnable(false);
    }

    public void EnableSetting(bool enable)
    {
        m_settingPanel.EnableSetting(enable);
    }

    public void ShowAttack(int attackHeroID, SSkillData skillData)
    {
        m_battlePanel.ShowAttack(attackHeroID, skillData);
    }

    public void AddHero(int heroID, BattleHero entity)
    {
        m_battlePanel.AddHero(heroID, entity);
    }

    // recever unit dead cmd
    public void HandleUnitDeadCmd(int heroId)
    {
        m_battlePanel.HandleUnitDeadCmd(heroId);
    }

    // receiver unit revive cmd
    public void HandleUnitReviveCmd(int heroId)
    {
        m_battlePanel.HandleUnitReviveCmd(heroId);
    }

    public void ShowAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
        m_battlePanel.ShowAttackEndCmd(srcID, targetID, skillData);
    }

    public void HandleUnitAttackEndCmd(int srcID)
    {
        m_battlePanel.HandleUnitAttackEndCmd(srcID);
    }

    public void RemoveClientUnitCmd(int heroID)
    {
        m_battlePanel.RemoveClientUnitCmd(heroID);
    }

    /// <summary>
    /// Null-checked, so it can still be called every frame after Uninitiate.
    /// </summary>
    public void Update(double time)
    {
        if (m_battlePanel != null)
        {
            m_battlePanel.Update(time);
        }
    }

    public void ShowAutoLock(bool show)
    {
        m_battlePanel.ShowAutoLock(show);
    }

    public void ShowLeftBottomBtns(bool show)
    {
        m_battlePanel.ShowLeftBottomBtns(show);
    }

    public void ShowComboBox(int count)
    {
        m_battlePanel.ShowComboBox(count);
    }

    public void ClearComBoBox()
    {
        m_battlePanel.ClearComBoBox();
    }

    public void ShowKillCountBox(int count)
    {
        m_battlePanel.ShowKillCountBox(count);
    }

    /// <summary>
    /// Disables both panels and drops this manager's references, but the panels stay in the UI
    /// cache for the next constructor to reuse; after this, the forwarding methods without a null
    /// check must not be called.
    /// </summary>
    public void Uninitiate()
    {
        m_battlePanel.Enable(false);
        m_settingPanel.Enable(false);
        m_battlePanel = null;
        m_settingPanel = null;
		UnityEngine.Object.Destroy(m_startBattle);
		m_startBattle = null;
    }

    /// <summary>
    /// Hiding hero UI takes the same clean-up path as disabling the panel: RecyclingGameObject plus
    /// hiding the combo and kill boxes.
    /// </summary>
    public void ShowHeroUI(bool show)
    {
        m_battlePanel.ShowHeroUI(show);
        if (show == false)
        {
            m_battlePanel.RecyclingGameObject();
            HideBothComboAndKillBox();
        }
    }

    public void SetHeroSliderPoolActive(bool show)
    {
        m_battlePanel.SetHeroSliderPoolActive(show);
    }

    public void HandleAutoFightCmd(bool autoFightFlag)
    {
        m_battlePanel.HandleAutoFightCmd(autoFightFlag);
    }

    public void ShowSkillIcons(bool show)
    {
        m_battlePanel.ShowSkillIcons(show);
    }

    public void SetRemainAttackTime(int time)
    {
        m_battlePanel.SetRemainAttackTime(time);
    }

    public void ShowWaitForOpposite(bool show)
    {
        m_battlePanel.ShowWaitForOpposite(show);
    }

    public void ShowSkipBattleBtn(bool show)
    {
        m_battlePanel.ShowSkipBattleBtn(show);
    }

    /// <summary>
    /// A new round sets the round text and the angry maximum and always clears the combo count.
    /// </summary>
    public void HandleRoundBeginCmd(string roundCount, int angryMax)
    {
        m_battlePanel.SetCurrentRound(roundCount);
        m_battlePanel.RefreshAngryMax(angryMax);
        m_battlePanel.ClearComBoBox();
    }

    public void HandleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round)
    {
        m_battlePanel.HandleStateRoundChangeCmd(target_id, state_sid, state_id, left_round);
    }

    public void HandleCoolDownCmd(Dictionary<int, Dictionary<int, int>> heroCoolDown)
    {
        m_battlePanel.HandleCoolDownCmd(heroCoolDown);
    }

    public void SetCurSkillHeroID(int heroID)
    {
        m_battlePanel.SetCurSkillHeroID(heroID);
    }

    public void HandleUnitPropChangeCmd(int heroID, string propName, double proVal)
    {
        m_battlePanel.HandleUnitPropChangeCmd(heroID, propName, proVal);
    }

    public void ShowStateDamageCmd(int unitID, int damage, string damage_str)
    {
        m_battlePanel.ShowStateDamageCmd(unitID, damage, damage_str);
    }

    /// <summary>
    /// Damage is always shown first; then the combo box follows the attacker's side. A local-team
    /// attack shows the combo count from damage.damage_info_ (skipped if either is null), and any
    /// other attack clears the combo.
    /// </summary>
    public void ShowDamage(bool isMyteamAttacker, int attackerID, int targetID, int relation,
           DamageShowData damage, SSkillData raiseSkill, List<string> attackedStateList)
    {
        m_battlePanel.ShowDamage(attackerID, targetID, relation, damage, raiseSkill, attackedStateList);
        if (isMyteamAttacker)
        {
            if (damage != null && damage.damage_info_ != null)
            {
                ShowComboBox(damage.damage_info_.combo_count_);
            }
        }
        else
        {
            ClearComBoBox();
        }
    }

    public void SetBeatBackSkill(int attackerID)
    {
        m_battlePanel.SetBeatBackSkill(attackerID);
    }

    public void SkillSelected(SSkillData skill)
    {
        m_battlePanel.SkillSelected(skill);
    }

    public void SkillAvailable(SSkillData skill, int available)
    {
        m_battlePanel.SkillAvailable(skill, available);
    }

    public void SetSkils(SSkillData[] skills, SSkillData defaultSkill)
    {
        m_battlePanel.SetSkils(skills, defaultSkill);
    }

    public void SetSkillTarget(int skillHeroID, int skillID, List<SSkillTarget> targets)
    {
        m_battlePanel.SetSkillTarget(skillHeroID, skillID, targets);
    }

    /// <summary>
    /// Applies the same flag to each id in turn through the single-id overload; an empty list
    /// changes nothing.
    /// </summary>
    public void ShowWaiting(List<int> idList, bool show)
    {
        for (int i = 0; i < idList.Count; ++i)
        {
            ShowWaiting(idList[i], show);
        }
    }

    public void ShowWaiting(int id, bool show)
    {
        m_battlePanel.ShowWaiting(id, show);
    }


    public void SetGuideTarget(BattleHero targetHero)
    {
        m_battlePanel.SetGuideTarget(targetHero);
    }

    public void ClearTarget()
    {
        m_battlePanel.ClearTarget();
    }

    public void SetFightSpeed(int speed)
    {
        m_battlePanel.BattleSpeedInfo(speed);
    }

    public void ShowBattleSpeed(bool show)
    {
        m_battlePanel.ShowBattleSpeed(show);
    }

    public void HandleFightPointCmd(bool localTeam, int fightPoint, int add_point, int unit_id)
    {
        m_battlePanel.HandleFightPointCmd(localTeam, fightPoint, add_point, unit_id);
    }

    /// <summary>
    /// Only disables the main panel and sets animationTime to 0.
    /// </summary>
    public void HandleFieldResultsCmd(byte fieldScore, 
        FieldReward rewards, Dictionary<int, GameClientDamageInfo> damageShow,
        double time, bool showStar, bool showNormal, string leaderName,
        ESceneType sceneType, out float animationTime)
    {
        animationTime = 0;
        m_battlePanel.SetEnable(false);
    }

    public void EnableSound(bool on)
    {
        m_settingPanel.EnableSound(on);
    }

    public void EnableMusic(bool on)
    {
        m_settingPanel.EnableMusic(on);
    }

    public void HandleAddStateCmd(int targetID, SkillState state)
    {
        m_battlePanel.HandleAddStateCmd(targetID, state);        
    }

    public void HandleRemoveStateCmd(int targetID, int stateID)
    {
        m_battlePanel.HandleRemoveStateCmd(targetID, stateID);        
    }

    /// <summary>
    /// Unlike ShowDamage, this updates the combo box for every extra hit regardless of side; damage
    /// must not be null.
    /// </summary>
    public void ShowExtraDamageCmd(int attacker, SDamageInfo damage)
    {
        m_battlePanel.ShowExtraDamageCmd(attacker, damage);
        ShowComboBox(damage.combo_count_);
    }

    public void setUnitPropCmd(int unit_id, string prop_name, double prop_val)
    {
        m_battlePanel.setUnitPropCmd(unit_id, prop_name, prop_val);
    }

    /// <summary>
    /// Tolerates a null first-battle UI; the reference is cleared either way, so repeated calls do
    /// nothing further.
    /// </summary>
    public void DestroyFirstBattle()
    {
        if (m_firstBattle != null)
        {
            m_firstBattle.Destroy();
        }
        m_firstBattle = null;
    }

    /// <summary>
    /// Null-checked like Update and HideAllSkillTips, so it may run after Uninitiate.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)
    {
        if(m_battlePanel != null)
        {
            m_battlePanel.OnApplicationPause(pauseStatus);
        }
    }

    public void HideAllSkillTips()
    {
        if(m_battlePanel != null)
        {
            m_battlePanel.HideAllSkillTips();
        }
    }

    /// <summary>
    /// Unlike the other hide paths, deactivating only hides the combo and kill boxes and does not
    /// call RecyclingGameObject.
    /// </summary>
    public void SetMainPanelActive(bool show)
    {
        m_battlePanel.SetMainPanelActive(show);
        if(show == false)
        {
            HideBothComboAndKillBox();
        }
    }

    /// <summary>
    /// Shared by every hide path so that no combo or kill-count box stays on screen after the panel
    /// or hero UI is hidden.
    /// </summary>
    private void HideBothComboAndKillBox()
    {
        m_battlePanel.HideComboBox(true);
        m_battlePanel.HideKillCountBox(true);
    }


    // skip battle
    public void ShowSkipOp(bool show, string text)
    {
        m_battlePanel.ShowSkipOp(show, text);
    }

    /// <summary>
    /// Only activates the object; nothing in this class deactivates it again.
    /// </summary>
    public void PlayStartAnimation()
    {
        m_startBattle.SetActive(true);
    }
    
    public void ShowAddAngry()
    {
        m_battlePanel.ShowAddAngry();
    }

    public void SetHeroSpeak(int id, string str, float time, System.Action action)
    {
        m_battlePanel.SetHeroSpeak(id, str, time, action);
    }

    public void ShowHeroSpeak(int id)
    {
        m_battlePanel.ShowHeroSpeak(id);
    }

    public void SetHeroSpeed(List<KeyValuePair<int, double>> heroSpeedDic)
    {
        m_battlePanel.SetHeroSpeed(heroSpeedDic);
    }

    public void HideHeroSpeed()
    {
        m_battlePanel.HideHeroSpeed();
    }

    public void ShowPressArrow(Vector3 pos)
    {
        m_battlePanel.ShowPressArrow(pos);
    }

    //buffdebuffui
    public void ShowBuffPanel(bool show)
    {
        m_battlePanel.ShowBuffPanel(show);
    }

    public void RefreshBuffPanel(SkillBuffData skillBuff, BuffStateData[] datas, bool showHp, string name, string element)
    {
        m_battlePanel.RefreshBuffPanel(skillBuff, datas, showHp, name, element);
    }

    public void ShowLeftPanel(bool show)
    {
        m_battlePanel.ShowLeftPanel(show);
    }

    public void OpenLeft(bool open, bool setScrollView)
    {
        m_battlePanel.OpenLeft(open, setScrollView);
    }

    public void SetLeftBoxData(List<LeftBoxUIData> waitBoxUIDataList, LeftBoxUIData curBoxData, bool showOpen, bool setwidth)
    {
        m_battlePanel.SetLeftBoxData(waitBoxUIDataList, curBoxData, showOpen, setwidth);
    }

    public int GetNowUnitIndex(int unitId)
    {
        return m_battlePanel.GetNowUnitIndex(unitId);
    }

    public int GetCurUnitId()
    {
        return m_battlePanel.GetCurUnitId();
    }

    public void MoveSpeedBox(int fromIndex, int toIndex, LeftBoxUIData data, Action finishCall)
    {
        m_battlePanel.MoveSpeedBox(fromIndex, toIndex, data, finishCall);
    }

    public void EnableSpeedScrollView(bool enable)
    {
        m_battlePanel.EnableSpeedScrollView(enable);
    }

    public void ShowSelectBox(int index, bool curShow)
    {
        m_battlePanel.ShowSelectBox(index, curShow);
    }

    public void HideAllSelectBox()
    {
        m_battlePanel.HideAllSelectBox();
    }
}
