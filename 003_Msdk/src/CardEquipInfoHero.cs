/*
 * Fills one equipment slot widget in a hero's equipment view. The constructor finds the child
 * widgets by name once, hides the corner badge, selection frame and both effect objects, and wires
 * a click that sends the equipment id back through the callback. SetCardData looks up the config,
 * strengthen and awaken rows for the equipment, then sets the quality frame, icon, level text,
 * stars and badge. If any lookup fails, it hides the whole widget instead. SetSelected and the
 * click handler read the equipment that the last successful SetCardData stored.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
public class CardEquipInfoHero
{
    //装备信息
    GameCard m_GameCard;
    public GameClient.Equip m_Equip;
    public GameClient.SEquipConf m_SEquipConf;
    GameClient.SEquipStrengthen m_SEquipStrengthen;
    GameClient.SEquipAwaken m_SEquipAwaken;

    GameObject gameObject;
    UISprite m_Sprite_QualityBox;//品质底框
    GameObject m_Sprite_Up;//上阵图片
    UISprite m_Sprite_ItemIcon;//道具图片
    UILabel m_Label_Lv;//等级

    //  星，最多5颗星  ====================================
    UIGrid m_starGrid;
    List<UISprite> m_starSprites;

    //新装备显示
    GameObject m_Sprite_R;//角标
    GameObject m_selected;
    public GameObject FXU_Effect_WeaponCase_QH;
    public GameObject FXU_Effect_WeaponCase_TP;
    UILabel Label_guan;
    public CardEquipInfoHero(GameObject go, ICardEquipInfoSystem callBack)
    {
        gameObject = go;

        m_Sprite_QualityBox = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_QualityBox");
        m_Sprite_Up = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Up");
        m_Sprite_ItemIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_ItemIcon");
        m_Label_Lv = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Lv");
        Label_guan = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_guan");
        m_starGrid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "StarInfo");
        m_starSprites = new List<UISprite>();
        // Exactly five star sprites, Sprite_Star0 to Sprite_Star4 under StarInfo, are collected,
        // so at most five stars can ever show.
        for (var i = 0; i < 5; ++i)
        {
            m_starSprites.Add(TGCommonFunc.GetComponentByName<UISprite>(m_starGrid.gameObject, "Sprite_Star" + i));
        }


        m_Sprite_R = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_R");
        m_selected = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Selected");
        FXU_Effect_WeaponCase_QH = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_AllEquipmentQH");
        FXU_Effect_WeaponCase_TP = TGCommonFunc.GetGameObjectByName(gameObject, "FXU_AllEquipmentTP");
        m_Sprite_Up.SetActive(false);
        m_Sprite_R.SetActive(false);
        m_selected.SetActive(false);
        FXU_Effect_WeaponCase_QH.SetActive(false);
        FXU_Effect_WeaponCase_TP.SetActive(false);

        //=========  事件  ================
        TGCommonFunc.AddBtnMsg(gameObject
            , depObj =>
            {
                // m_Equip is read when the click happens, so the id reported is that of the latest
                // equipment SetCardData accepted.
                callBack.SelectedEquip(m_Equip.id_);
            });
    }

    public void SetCardData(GameClient.Equip equip, GameCard gameCard)
    {
        // Every early return hides the widget before m_Equip and m_GameCard are assigned, so those
        // fields keep their previous values.
        if (equip == null || gameCard == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_SEquipConf = GameClient.getEquipConf(equip.id_);
        if (m_SEquipConf == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Strengthen and awaken rows are keyed by the equipment id plus its current level or star
        // count.
        m_SEquipStrengthen = GameClient.getEquipStrengthenByID(equip.id_, (int)equip.level_);
        if (m_SEquipStrengthen == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_SEquipAwaken = GameClient.getEquipAwakenByID(equip.id_, (int)equip.star_);
        if (m_SEquipAwaken == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        m_Equip = equip;
        m_GameCard = gameCard;

        FXU_Effect_WeaponCase_QH.SetActive(false);
        FXU_Effect_WeaponCase_TP.SetActive(false);

        // The label shows only when strengthen_flag_ is 1 and the player is below level 23; level
        // 22 shows it, level 23 hides it.
        if (m_SEquipConf.strengthen_flag_ == 1 && GameClient.game_client_.player_.player_level_ < 23)
        {
            Label_guan.gameObject.SetActive(true);
        }
        else
        {
            Label_guan.gameObject.SetActive(false);
        }
        m_Sprite_QualityBox.spriteName = PubMethod.GetQualityBGName((byte)m_SEquipStrengthen.display_qual_);

        //icon
        if (m_Equip.star_ > m_SEquipConf.star_)
        {
            // The awakened icon is used only when the equipment's stars exceed the config's base
            // star_; stars 3 against base 2 picks iconAwaken_, equal values keep icon_.
            m_Sprite_ItemIcon.spriteName = m_SEquipConf.iconAwaken_;
        }
        else
        {
            m_Sprite_ItemIcon.spriteName = m_SEquipConf.icon_;
        }

        m_Label_Lv.text = string.Format("+{0}", m_SEquipStrengthen.display_level_);
        // Star i is lit when i is below display_star_: a value of 3 lights stars 0 to 2, and any
        // value of 5 or more lights all five.
        for (var i = 0; i < m_starSprites.Count; ++i)
        {
            if (i < m_SEquipAwaken.display_star_)
            {
                m_starSprites[i].gameObject.SetActive(true);
            }
            else
            {
                m_starSprites[i].gameObject.SetActive(false);
            }
        }

        //强化装备显示判定
        {

            // The badge shows when the returned point reports either an awaken or an intensify
            // option; a null point hides it like a point with neither.
            CardEquipPoint tCardEquipPoint = CardEquipPanelUI.GetCardEquipPoint(m_Equip, m_GameCard);

            if(tCardEquipPoint != null)
            {
                if (tCardEquipPoint.bAwake || tCardEquipPoint.bIntensify)
                {
                    m_Sprite_R.SetActive(true);
                }
                else
                {
                    m_Sprite_R.SetActive(false);
                }
            }
            else
            {
                m_Sprite_R.SetActive(false);
            }
        }

        // Re-lays the star grid after the visibility changes above.
        m_starGrid.Reposition();
    }
    public void SetSelected(int selectEquipID)
    {
        // The frame shows only when the given id matches the stored equipment's id.
        m_selected.SetActive(selectEquipID == m_Equip.id_);
    }
    public void Destroy()
    {
        // Only references are cleared; the GameObject itself is neither hidden nor destroyed here.
        m_Equip = null;
        m_SEquipConf = null;
        m_SEquipStrengthen = null;
        m_SEquipAwaken = null;

        gameObject = null;
        m_Sprite_QualityBox = null;
        m_Sprite_Up = null;
        m_Sprite_ItemIcon = null;
        m_Label_Lv = null;
        m_starGrid = null;
        m_starSprites = null;
        m_Sprite_R = null;
        m_selected = null;
        Label_guan = null;
    }
}
