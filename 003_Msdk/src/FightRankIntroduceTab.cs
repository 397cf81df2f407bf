/*
 * Fills the introduction page. The config description is read as a card id, and the page shows
 * that card's description plus the name, short text and icon of up to two of its active skills.
 * The main and background images are also loaded as materials. The icon and image loads are
 * asynchronous, so their callbacks check for fields that Destroy may have nulled.
 */
using UnityEngine;

public class FightRankIntroduceTab
{
    public GameObject gameObject;

    private UILabel Label_SimpleInfo;
    private UILabel[] m_skillName;
    private UILabel[] m_skillDesc;
    private UITexture[] m_skillIcon;
    private UITexture Texture_Main;
    private UITexture Texture_Bg;

    public FightRankIntroduceTab(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/Tab_Introduce", parent);
        Label_SimpleInfo = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_SimpleInfo");

        // Exactly two skill slots exist. The children are found by index, as Label_Skill0Name,
        // Label_Skill0Desc, Sprite_Skill0 and the same with 1.
        m_skillName = new UILabel[2];
        m_skillDesc = new UILabel[2];
        m_skillIcon = new UITexture[2];
        for (int i = 0; i < 2; ++i)
        {
            m_skillName[i] = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Skill" + i + "Name");
            m_skillDesc[i] = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Skill" + i + "Desc");
            m_skillIcon[i] = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Sprite_Skill"+i);
        }

        Texture_Main = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Main");
        Texture_Bg = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Bg");
    }

    public void Destroy()
    {
        Label_SimpleInfo = null;
        m_skillName = null;
        m_skillDesc = null;
        m_skillIcon = null;
        Texture_Main = null;
        Texture_Bg = null;
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// A null configData changes nothing. When the card is not found, only its text and skill slots
    /// are left untouched; the images are still loaded.
    /// </summary>
    public void SetData(FightRankConfigData configData)
    {
        if (configData != null)
        {
            int cardId = 0;
            // If desc is not a number, TryParse leaves cardId at 0 and card 0 is looked up.
            int.TryParse(configData.desc,out cardId);
            GameCard gameCard = GameClient.game_client_.card_bag_.getGameCard(cardId);
            if (gameCard != null)
            {
                Label_SimpleInfo.text = gameCard.card_data_.cardDesc_;
                int index = 0;
                // Skills are taken in the dictionary's enumeration order. Those with isActive_
                // other than 1 are skipped and do not use up a slot.
                foreach(GameClient.UnitSkill skill in gameCard.official_rank_skill_.Values)
                {
                    if (skill.skill_data_.isActive_ != 1)
                    {
                        continue;
                    }
                    // Each callback needs its own copy of the slot number. The lambda would
                    // otherwise capture index, which has already advanced when the icon arrives.
                    int tempIndex = index;
                    PubMethod.GetSkillIcon(skill.skill_data_.skillIcon_,false,
                    delegate(UnityEngine.Object material)
                        {
                            // The icon may arrive after Destroy has nulled the array.
                            if (m_skillIcon == null || m_skillIcon[tempIndex] == null) { return; }
                            m_skillIcon[tempIndex].material = (Material)material;
                        }
                    );
                    m_skillName[index].text = skill.skill_data_.skillName_;
                    m_skillDesc[index].text = skill.skill_data_.skill_short_desc_;
                    // Stops after slot 1 is filled. With fewer than two active skills, the
                    // remaining slot keeps whatever it showed before.
                    if (index>= 1) { break; }
                    ++index;
                }
            }
            else
            {
                EldaRaCore.LogError("can't find card, cardId = " + cardId);
            }
            // The main and background images load the same way as the dialog title: mainTexture is
            // cleared, then the loaded material is set.
            if (Texture_Main != null)
            {
                EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("icon.mat", "FightRankDialog/icon", AssetType.AT_Material,
                    delegate(UnityEngine.Object texture)
                    {
                        if (Texture_Main != null && texture != null)
                        {
                            Texture_Main.mainTexture = null;
                            Texture_Main.material = texture as Material;
                        }
                    });
            }
            if (Texture_Bg != null)
            {
                EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("bottom_icon.mat", "FightRankDialog/bottom_icon", AssetType.AT_Material,
                    delegate(UnityEngine.Object texture)
                    {
                        if (Texture_Bg != null && texture != null)
                        {
                            Texture_Bg.mainTexture = null;
                            Texture_Bg.material = texture as Material;
                        }
                    });
            }
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }
}
