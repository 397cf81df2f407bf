/*
 * Fills one team card slot. With data, it looks up the full card record by its sid, builds head
 * display data from the slot's star, rank and level, and shows the card head, a status icon and
 * the fight value. With null, it shows the empty "Normal" widget instead. Destroy drops references
 * and destroys the slot object.
 */
using System;
using UnityEngine;

/// <summary>
/// 我的队伍小卡片
/// </summary>
public class KnockouHeroCardInfo
{

    IConquerSys m_callBack;
    public GameObject gameObject;
    public int indexID;                 //卡片位置编号
    public SConquerCardInfo ConquerCardData;
    GameClient.SCardData cardData;
    NormalCardHeadData m_data;
    private NormalCardHeadUI m_cardHead;

    GameObject NormalCardHead;
    GameObject normal;
    UISprite Sprite_Type;
    UILabel Label_ZhanLi;

    public KnockouHeroCardInfo(GameObject panel, int index, IConquerSys callBack)
    {
        gameObject = panel;
        m_callBack = callBack;
        indexID = index;
        NormalCardHead = TGCommonFunc.GetGameObjectByName(gameObject, "NormalCardHead");
        Sprite_Type = TGCommonFunc.GetComponentByName<UISprite>(panel, "Sprite_Type");
        Label_ZhanLi = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_ZhanLi");
        normal = TGCommonFunc.GetGameObjectByName(gameObject, "Normal");
        m_cardHead = new NormalCardHeadUI(NormalCardHead);
    }

    public void SetCardInfo(SConquerCardInfo data)
    {

        if (data != null)
        {
            ConquerCardData = data;
            // The card record comes from the sid, but star, rank and level passed below come from
            // the conquer summary, not from that record.
            cardData = GameClient.game_client_.getCardData(ConquerCardData.card_sid_);
            m_data = PubMethod.GetNormalCardHeadData(cardData, (int)data.star_, data.rank_, (int)data.level_, false);
            NormalCardHead.SetActive(true);
            normal.SetActive(false);
            m_cardHead.SetData(m_data, true);

            // Status 0 hides the icon, 1 shows "momentum_16", and any other value, e.g. 2, shows
            // "momentum_17".
            if (data.status_ == 0)
            {
                Sprite_Type.gameObject.SetActive(false);
            }
            else
            {
                Sprite_Type.gameObject.SetActive(true);
                if (data.status_ == 1)
                {
                    Sprite_Type.spriteName = "momentum_16";
                }
                else
                {
                    Sprite_Type.spriteName = "momentum_17";
                }
            }

            Label_ZhanLi.text = data.fight_ability_.ToString();
        }
        else
        {
            // Only ConquerCardData is cleared; cardData and m_data keep the values from the last
            // non-null call.
            ConquerCardData = null;
            NormalCardHead.SetActive(false);
            normal.SetActive(true);
            Sprite_Type.gameObject.SetActive(false);
            Label_ZhanLi.text = string.Empty;
        }
    }

    public void Destroy()
    {
        m_callBack = null;
        ConquerCardData = null;
        cardData = null;
        m_data = null;
        m_cardHead = null;

        NormalCardHead = null;
        normal = null;
        Sprite_Type = null;
        Label_ZhanLi = null;

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            // Nulling the public field makes a second Destroy skip Object.Destroy.
            gameObject = null;
        }
    }

}
