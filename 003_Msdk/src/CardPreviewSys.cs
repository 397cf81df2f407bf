/*
 * Previews a list of cards one at a time, with a rendered 3D model and UI panels for skills,
 * destinies and properties. EnterSys takes the list and index from CardPreviewPara, reuses or
 * builds and caches the UI, creates a render camera, then builds the model and refreshes the UI.
 * The UI calls back through ICardPreviewSysCallback to change the skill, open the property dialog,
 * show fragment sources, step cards or go back. UpdateSys animates the model each frame. ExitSys
 * releases the model and camera and disables the UI.
 */
using UnityEngine;
using System.Collections.Generic;


public class CardPreviewPara : ChangeSysPara
{
    public List<GameCard> CardList;
    public int CardIndex;

    public CardPreviewPara(ESubSys subSys, List<GameCard> cards, int index) : base(subSys)
    {
        CardIndex = index;
        // The list is copied, so later changes to the caller's list do not alter the preview. The
        // GameCard objects themselves are shared.
        CardList = new List<GameCard>(cards);
    }

}

public class CardPreviewSys : SubSysBase,ICardPreviewSysCallback
{
    private CardPreviewSysUI m_previewSysUi;
    private GameObject m_previewGo;
    private int m_skillIndex;

    private List<GameCard> m_cardList;
    private int m_cardIndex;


    private CharacterAnimPlayer m_player;
    private GameObject m_camera;

    /// <summary>
    /// Property keys for the main panel. Each is resolved through getPropIndex, and keys that
    /// resolve below zero are skipped.
    /// </summary>
    private readonly List<string> m_propertyList = new List<string>() { "attack_[1]", "attack_[2]", "hp_max_", "speed_" };

    public CardPreviewSys()
        : base(ESubSys.CardPreviewSys)
    {

    }

    void ICardPreviewSysCallback.OnBack()
    {
        PubMethod.NormalBackToLastSysCall();
    }

    void ICardPreviewSysCallback.OnSelectSkill(int index)
    {
        // Clicking the skill that is already selected does nothing.
        if (m_skillIndex != index)
        {
            m_skillIndex = index;

            var card = GetCard();
            if (card != null)
            {
                var skills = GetCardSkills(card);
                // An index past the card's skills still updates m_skillIndex but leaves the detail
                // area unchanged.
                if (skills != null && skills.Count > m_skillIndex)
                {
                    m_previewSysUi.SelectSkill(skills[m_skillIndex], card.card_data_.card_sid_);
                }
            }
        }
    }

    void ICardPreviewSysCallback.OnCheckSource()
    {
        // Same bounds check as GetCard, written out inline.
        if (m_cardIndex >= 0 && m_cardList != null && m_cardIndex < m_cardList.Count)
        {
            GameCard card = m_cardList[m_cardIndex];
            PublicDialogSys.GetInstance().ShowGetPathDialog(card.card_data_.fragment_id_, null, ESubSys.ChangeCharacterSys);
        }
    }

    void ICardPreviewSysCallback.OnCheckProperty()
    {
        GameCard card = GetCard();
        if (card != null)
        {
            float intelligence = 0, commander = 0, force = 0;
            // Fills intelligence, commander and force by ref from the card's sid and current star
            // level.
            GameClient.game_client_.getCardPropsStarGrowth(card.card_data_.card_sid_, card.game_card_.card_star_level_,
                ref intelligence, ref commander, ref force);
            // Passing true selects the full property list, CardInfoSystem.m_propsInfoList, instead
            // of the four keys in m_propertyList.
            m_previewSysUi.RefreshPropertyDialog(GetCardProps(card, true), intelligence, force, commander);
        }
    }

    /// <summary>
    /// Steps and wraps the index. With 3 cards, 0 + (-1) = -1, plus 3 gives 2, and 2 % 3 = 2. Going
    /// 2 + 1 = 3 gives 3 % 3 = 0. One addition of Count covers steps down to -Count.
    /// </summary>
    void ICardPreviewSysCallback.OnShowNextCard(int next)
    {
        m_cardIndex += next;
        if (m_cardIndex < 0)
        {
            m_cardIndex += m_cardList.Count;
        }
        if (m_cardList.Count != 0)
        {
            m_cardIndex %= m_cardList.Count;
        }
        // Every card change resets the selection to the first skill.
        m_skillIndex = 0;
        RefreshPlayer();
        RefreshUI();
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        var para = changeSysPara as CardPreviewPara;
        if (para != null)
        {
            var temp = para;
            m_cardIndex = temp.CardIndex;
            // The list is replaced only on forward entry. On a return entry the earlier list is
            // kept and only the index comes from the parameter.
            if (para.m_bForward)
            {
                m_cardList = temp.CardList;
            }

            // The UI is built from its prefab under the UI camera the first time, then cached and
            // reused on later entries.
            m_previewSysUi = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.CardPreviewSys, ESubSys.CardPreviewSys.ToString()) as CardPreviewSysUI;
            if (m_previewSysUi == null)
            {
                GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
                m_previewGo = PubMethod.GetInstanceGObyPath("CardPreviewSys/CardPreviewSys", uiCameraGo);
                m_previewSysUi = new CardPreviewSysUI(m_previewGo, this);
                InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.CardPreviewSys, m_previewSysUi, ESubSys.CardPreviewSys.ToString());
            }
            ((IInteractedSysUiCallback)m_previewSysUi).Enable(true);

            // A new camera is instantiated on every entry and destroyed in ExitSys. It must exist
            // before RefreshPlayer places the model with it.
            m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);

            RefreshPlayer();
            RefreshUI();
        }
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        if (m_player != null)
        {
            m_player.Update();
        }
    }

    public override void ExitSys()
    {
        base.ExitSys();


        // The model and camera are released on every exit and rebuilt on the next entry. The
        // cached UI is only disabled.
        if (m_player != null)
        {
            m_player.UnInstantiate();
            m_player = null;
        }

        if (m_camera != null)
        {
            GameObject.Destroy(m_camera);
            m_camera = null;
        }

        ((IInteractedSysUiCallback)m_previewSysUi).Enable(false);
    }

    private void RefreshPlayer()
    {
        GameCard card = GetCard();
        if (card != null)
        {
            string modelRes = PubMethod.GetRealModelRes(card.card_data_.cardRes_);
            // If the resolved model resource is empty, nothing is rebuilt and m_player stays as it
            // was.
            if (!string.IsNullOrEmpty(modelRes))
            {
                List<AnimationClip> loadClipList = new List<AnimationClip>();
                // The idle clip is optional and is played only when it was found.
                AnimationClip clip = PubMethod.GetSystemCommonAnimClip(card.card_data_.cardRes_, "_Panel_Idle");
                if (clip != null)
                {
                    loadClipList.Add(clip);
                }

                // The previous card's model is unloaded before the next one is created, so only
                // one model exists at a time.
                if (m_player != null)
                {
                    m_player.UnInstantiate();
                    m_player = null;
                }
                string renderTextureName = "RenderTexture";

                // The leader card is dressed with the local player's fashion, wing, appearance and
                // profession. Other cards get a plain model plus a particle effect for their star
                // level.
                if (GameClient.game_client_.isLeaderCard(card.game_card_.card_sid_))
                {
                    var player = EldaRaCore.GetIntance().player_;
                    m_player = new CharacterAnimPlayer(modelRes, loadClipList,
                        PubMethod.GetLocalPlayerFashionData(), PubMethod.GetLocalPlayerWingId(),
                        player.show_appearace_,(int)player.player_pro_id_,
                        renderTextureName);
                }
                else
                {
                    m_player = new CharacterAnimPlayer(modelRes, loadClipList, null, 0, 0, 0, renderTextureName);
                    PubMethod.SetCardStarParticle(m_player.GetAvatar(), card.game_card_.card_star_level_);
                }
                // The model is placed at the origin with zero rotation and framed by m_camera.
                m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
                if (loadClipList.Count > 0)
                {
                    m_player.Play(loadClipList[0]);
                }
            }
        }
    }

    private void RefreshUI()
    {
        GameCard card = GetCard();
        if (card != null)
        {
            m_previewSysUi.Refresh(card, GetCardDestinyDatas(card), GetCardSkills(card), m_skillIndex, GetCardProps(card, false));
        }
    }

    private GameCard GetCard()
    {
        if (m_cardList != null && m_cardIndex < m_cardList.Count && m_cardIndex >= 0)
        {
            return m_cardList[m_cardIndex];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Skills follow the enumeration order of official_rank_skill_. A null collection gives an
    /// empty list, never null.
    /// </summary>
    private List<GameClient.SSkillData> GetCardSkills(GameCard card)
    {
        List<GameClient.SSkillData> skills = new List<GameClient.SSkillData>();
        {
            if (card.official_rank_skill_ != null)
            {
                var enumerator = card.official_rank_skill_.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    skills.Add(enumerator.Current.Value.skill_data_);
                }
            }
        }
        return skills;
    }

    private List<CardDestinyData> GetCardDestinyDatas(GameCard card)
    {
        return CardDestinyDataMap.GetDataListByCardId(card.card_data_.card_sid_);
    }

    private List<CardPreviewPropertyData> GetCardProps(GameCard card, bool allProperty)
    {
        List<CardPreviewPropertyData> list = new List<CardPreviewPropertyData>();
        if (card != null)
        {
            // getUnitProps fills both arrays, but only second is read. Each index from
            // getPropIndex is used directly, so it must be below 100.
            double[] first = new double[100];
            double[] second = new double[100];
            GameClient.game_client_.getUnitProps(card.card_data_.card_sid_, first, second);

            LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            TGPropIconDataMap iconMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();

            // If either data map is missing, the result is an empty list.
            if (languageMap != null && iconMap != null)
            {
                List<string> propList = allProperty ? CardInfoSystem.m_propsInfoList : m_propertyList;
                if (propList != null)
                {
                    for (int i = 0; i < propList.Count; i++)
                    {
                        string propLang = propList[i];
                        int index = GameClient.game_client_.getPropIndex(propLang);
                        if (index >= 0)
                        {
                            CardPreviewPropertyData propData = new CardPreviewPropertyData();
                            propData.Value = second[index];
                            propData.Name = languageMap.Translate(propLang);
                            TGPropIconData icon = iconMap.GetPropIconData(propLang);
                            // A property without icon data gets an empty icon name instead of
                            // null.
                            propData.Icon = icon != null ? icon.m_icon : string.Empty;
                            list.Add(propData);
                        }
                    }
                }
            }
        }
        return list;
    }

}
