/*
 * A singleton that shows a hero card popup. InitDialog creates the dialog prefab once and builds a
 * render camera. It also rebuilds a CharacterAnimPlayer that plays the card's idle clip into a
 * render texture. Show fills CardShowDialogUI's data, plays the card audio and voice, and reveals
 * the render texture after 1 s and the description after 1.5 s using timers. Clicking the close
 * background runs HideDialog, which stops the voice and destroys the dialog, camera and player. It
 * then calls the stored hide callback once.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class CardShowDialog
{
    private const string m_dialogPrefabName = "PublicDialog/ShowHeroDialog";
    private static CardShowDialog m_instance;
    private UnityEngine.GameObject m_dialogGO;
    private UnityEngine.GameObject m_parent;
    private UnityEngine.GameObject m_cameraGO;

    private CardShowDialogUI m_showDialogUI;
    private CharacterAnimPlayer m_animationPlayer;

    private Action m_hideCall;

    /// <summary>
    /// -1 means no timer has been started yet.
    /// </summary>
    private int m_timerId1;
    private int m_timerId2;

    public CardShowDialog()
    {
        m_parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_timerId1 = -1;
        m_timerId2 = -1;
    }

    public static CardShowDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new CardShowDialog();
        }
        return m_instance;
    }

    private void InitDialog(string cardRes)
    {
        // If the prefab fails to instantiate, InitDialog returns before building the camera and
        // player, and m_showDialogUI stays null.
        if (m_dialogGO == null)
        {
            m_dialogGO = PubMethod.GetInstanceGObyPath(m_dialogPrefabName, m_parent);
            if (m_dialogGO == null)
            { 
                return;
            }
            m_showDialogUI = new CardShowDialogUI(m_dialogGO, HideDialog);
            m_showDialogUI.Hide();
        }

        if (m_cameraGO == null)
        {
            m_cameraGO = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
            // The camera sits at x = 3000, is kept across scene loads, and is passed to
            // SetAvatarPos for the model.
            m_cameraGO.transform.position = new Vector3(3000f, 0, 0);
            GameObject.DontDestroyOnLoad(m_cameraGO);
        }

        var animName = new List<AnimationClip>();
        var clip = PubMethod.GetSystemCommonAnimClip(cardRes, "_Panel_Idle");
        animName.Add(clip);
        // The previous model is uninstantiated first, so repeated Show calls do not leave old
        // players behind.
        if (m_animationPlayer != null)
        {
            m_animationPlayer.UnInstantiate();
            m_animationPlayer = null;
        }
        m_animationPlayer = new CharacterAnimPlayer(PubMethod.GetRealModelRes(cardRes), animName, null, 0, 0, 0, "RenderTexture_Hero", true, "TemplateController");
        m_animationPlayer.SetAvatarPos(Vector3.zero, Vector3.zero, m_cameraGO);
    }

    public void Show(GameCard cardData, Action hideCall = null, int debrisCount = 0, bool showInitStar = true)
    {
        if (cardData == null)
        {
            return;
        }
        InitDialog(cardData.card_data_.cardRes_);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(AudioType.CardShow));
		HeroSoundMgr.GetInstance().Yo(cardData.card_data_.cardRes_);
        if (m_showDialogUI != null)
        {
            var languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            m_hideCall = hideCall;
            var dialogData = new CardShowDialogUI.CardShowDialogData();
            dialogData.BottomContent = string.Empty;
            // For example, a debrisCount of 3 replaces "{0}" in the translated text with
            // "[e0edf3]3[-]".
            if (debrisCount > 0)
                dialogData.BottomContent = "[85d8ff]" + languageMap.Translate("CardToFragment_Show", true).Replace("{0}", "[e0edf3]" + debrisCount.ToString() + "[-]");

            dialogData.CardName = cardData.card_data_.cardName_;
            dialogData.Atitudes = cardData.card_data_.talent_;
            dialogData.ShiliBg = PubMethod.GetForceTypeIcon(cardData.card_data_.force_type_);
            // Shows the card's initial star level by default, or its current star level when
            // showInitStar is false.
            int cardStar = showInitStar ? cardData.card_data_.init_star_ : cardData.game_card_.card_star_level_;
            PubMethod.GetShowStarInfo(cardStar, out dialogData.StarCount, out dialogData.StarIcon);
            dialogData.HeroType = cardData.card_data_.cardShortDesc_;
            var skillList = new List<CardShowDialogUI.SkillBaseData>();
            foreach (var item in cardData.official_rank_skill_)
            {
                // Only skills whose isActive_ is 1 are listed.
                if (item.Value.skill_data_.isActive_ != 1)
                {
                    continue;
                }
                var skillData = new CardShowDialogUI.SkillBaseData();
                skillData.icon = item.Value.skill_data_.skillIcon_;
                skillData.name = item.Value.skill_data_.skillName_;
                skillData.desc = item.Value.skill_data_.skill_short_desc_;
                skillList.Add(skillData);
            }
            dialogData.SkillBaseDatas = skillList;
			// Read after the Yo call above; the fixed line is used when no voice entry is current.
			var wordData = HeroSoundMgr.GetInstance().m_curPlay;
			dialogData.HeroWord = wordData == null ? "主公，我来了" : wordData.text;
            m_showDialogUI.Show(dialogData);
            // Both parts start hidden, and the two timers below reveal them one after the other.
            m_showDialogUI.SetRenderTexture(false);
            m_showDialogUI.ShowHeroDescription(false);
            m_timerId1 = TimerHelper.SetTimer(()=>
            {
                m_showDialogUI.SetRenderTexture(true);
            }, 1.0f);
            m_timerId2 = TimerHelper.SetTimer(()=>
            {
                m_showDialogUI.ShowHeroDescription(true);
            }, 1.5f);
        }
    }

    private void HideDialog()
    {
		HeroSoundMgr.GetInstance().ShutUp();
        m_showDialogUI.Hide();
        DestroyDialog();
        if (m_hideCall != null)
        {
            // The callback is cleared before it runs, so a callback that calls Show again with a
            // new hideCall keeps that new value.
            var hideCall = m_hideCall;
            m_hideCall = null;
            hideCall();
        }
    }

    private void DestroyDialog()
    {
        // The timers are killed before m_showDialogUI is nulled, because their lambdas use it.
        TimerHelper.KillTimer(m_timerId1);
        TimerHelper.KillTimer(m_timerId2);
        m_showDialogUI = null;
        GameObject.DestroyImmediate(m_dialogGO);
        m_dialogGO = null;
        if (m_animationPlayer != null)
        {
            m_animationPlayer.UnInstantiate();
            m_animationPlayer = null;
        }
        
        // The camera is destroyed on every close, so the next InitDialog creates a new one.
        GameObject.DestroyImmediate(m_cameraGO);
        m_cameraGO = null;
    }
}
