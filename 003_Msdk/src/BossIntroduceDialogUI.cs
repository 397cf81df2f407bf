/*
 * Builds the boss introduction dialog under the UI camera. The constructor instantiates the dialog
 * prefab and wires both close buttons to the callback given by the manager. SetData fills the boss
 * name material and description, adds one card head per recommended card and one skill entry per
 * skill, and sets up an animated boss model with its own render camera. Pressing a skill entry
 * shows a single shared tips panel for that skill; releasing hides it. Destroy tears down the
 * skill entries, tips, dialog object, render camera and model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class BossIntroduceDialogUI
{
    public GameObject gameObject;

    private UITexture Texture_Name;
    private UILabel Label_Desc;
    private GameObject HeroRecommend;
    private UIGrid Grid_HeroRecommend;
    private GameObject SkillIntroduce;
    private UIGrid Grid_SkillIntroduce;
    private UITexture Texture_Boss;
    private GameObject Btn_Close;
    private GameObject Btn_CloseBg;
    private List<BossIntroduceSkillUI> skillUis;

    private BossIntroduceSkillTipsUI bossIntroduceSkillTipsUi;

    private GameObject m_cameraGO;
    private CharacterAnimPlayer m_animationPlayer;

    /// <summary>
    /// DestroyCall is the manager's DestroyRes, which calls this Destroy and also releases the
    /// bundles, so closing must go through it.
    /// </summary>
    public BossIntroduceDialogUI(System.Action DestroyCall)
    {
        GameObject uiRootGo = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(BossIntroduceDialogMgr.GetInstance().prefabGoDict["BossIntroduceDialog/BossIntroduceDialog"] as GameObject, uiRootGo);

        Texture_Name = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Name");
        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc");
        HeroRecommend = TGCommonFunc.GetGameObjectByName(gameObject, "HeroRecommend");
        Grid_HeroRecommend = HeroRecommend.GetComponent<UIGrid>();
        SkillIntroduce = TGCommonFunc.GetGameObjectByName(gameObject, "SkillIntroduce");
        Grid_SkillIntroduce = SkillIntroduce.GetComponent<UIGrid>();
        Texture_Boss = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Boss");
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Btn_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");

        skillUis = new List<BossIntroduceSkillUI>();
        TGCommonFunc.AddBtnMsg(Btn_Close, (GameObject go) => {
            DestroyCall();
        });
        TGCommonFunc.AddBtnMsg(Btn_CloseBg, (GameObject go) => {
            DestroyCall();
        });
    }

    public void SetData(BossIntroduceDialogData data)
    {
        if (data != null && data.introduceData != null)
        {
            // The name image is a material loaded from "BossIntroduceDialog/" plus the config's
            // bossName.
            Texture_Name.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("BossIntroduceDialog/" + data.introduceData.bossName);
            Label_Desc.text = data.introduceData.desc;

            if (data.introduceData.cards != null)
            {
                for (int i = 0; i < data.introduceData.cards.Count; i++)
                {
                    // Card heads are not kept in a list. They are children of HeroRecommend and go
                    // away with the dialog object. A head is still created when the card lookup
                    // fails, and then shows its prefab defaults.
                    BossIntroduceCardHeadUI bossIntroduceCardHeadUi = new BossIntroduceCardHeadUI(HeroRecommend);

                    SCardData sCardData = EldaRaCore.GetIntance().getCardData(data.introduceData.cards[i]);
                    if (sCardData != null)
                    {
                        // The frame comes from the intro config's quality, so every recommended
                        // card gets the same frame.
                        string qualitySprite = PubMethod.GetQualityBGName((byte)data.introduceData.quality, 1, false);
                        bossIntroduceCardHeadUi.SetData(sCardData, qualitySprite);
                    }
                }
                // Asks the grid to lay out the new children on its next update.
                Grid_HeroRecommend.repositionNow = true;
            }

            if (data.skills != null)
            {
                for (int i = 0; i < data.skills.Count; i++)
                {
                    BossIntroduceSkillUI skillUi = new BossIntroduceSkillUI(SkillIntroduce);
                    skillUi.SetData(data.skills[i]);
                    skillUis.Add(skillUi);

                    // Press shows the skill tips and release hides them.
                    TGCommonFunc.AddBtnMsg(skillUi.gameObject, ShowSkillTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(skillUi.gameObject, HideSkillTips, UIButtonMsg.Trigger.OnRelease);
                }
                Grid_SkillIntroduce.repositionNow = true;
            }
            // 展示boss
            m_cameraGO = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null); ;

            // The model plays a single clip, loaded from "BossAnimtion/" plus the config's
            // idleName.
            List<AnimationClip> animationClips = new List<AnimationClip>();
            AnimationClip animationClip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>("BossAnimtion/" + data.introduceData.idleName);
            animationClips.Add(animationClip);
            m_animationPlayer = new CharacterAnimPlayer(data.introduceData.resName, animationClips, null, 0, 0, 0, "Texture_Boss");


            // The model's position comes from bossPos and its scale from bossScale in the config.
            m_animationPlayer.SetAvatarPos(data.introduceData.bossPos, Vector3.zero, m_cameraGO);
            m_animationPlayer.GetAvatar().transform.localScale = data.introduceData.bossScale;
        }
    }

    private void ShowSkillTips(GameObject go)
    {
        // The tips panel is created on the first press and reused after that.
        if (this.bossIntroduceSkillTipsUi == null)
        {
            bossIntroduceSkillTipsUi = new BossIntroduceSkillTipsUI();
        }

        // The pressed object is matched to a skill entry by identity, and that entry's skill data
        // fills the tips.
        for (int i = 0; i < this.skillUis.Count; i++)
        {
            if (go == skillUis[i].gameObject)
            {
                bossIntroduceSkillTipsUi.SetData(skillUis[i].data, go);
            }
        }
    }

    /// <summary>
    /// Only hides the panel; it is kept for the next press.
    /// </summary>
    private void HideSkillTips(GameObject go)
    {
        if (this.bossIntroduceSkillTipsUi != null)
        {
            bossIntroduceSkillTipsUi.Enable(false);
        }
    }

    public void Destroy()
    {
        Texture_Name = null;
        Label_Desc = null;
        HeroRecommend = null;
        Grid_HeroRecommend = null;
        SkillIntroduce = null;
        Grid_SkillIntroduce = null;
        Texture_Boss = null;
        Btn_Close = null;
        Btn_CloseBg = null;

        if (skillUis != null)
        {
            for (int i = 0; i < skillUis.Count; i++)
            {
                skillUis[i].Destroy();
            }
            skillUis.Clear();
            skillUis = null;
        }

        if (bossIntroduceSkillTipsUi != null)
        {
            bossIntroduceSkillTipsUi.Destroy();
            bossIntroduceSkillTipsUi = null;
        }

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }

        if (m_cameraGO != null)
        {
            GameObject.Destroy(m_cameraGO);
            m_cameraGO = null;
        }

        if (m_animationPlayer != null)
        {
            m_animationPlayer.UnInstantiate();
            m_animationPlayer = null;
        }
    }
}
