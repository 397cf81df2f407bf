/*
 * Builds and fills a dialog that shows the recommended cards for a scene.
 * RecommendFormationDialogMgr is a lazily created singleton. Its Show looks up the scene's entry
 * in the local data map, creates the dialog UI if it does not exist or its GameObject is gone, and
 * passes the entry on. RecommendFormationDialogUI keeps a growing pool of RecommendFormationCardUI
 * entries, one per card id, hides the unused ones, and widens its background by one grid cell for
 * each visible card. Each card entry shows quality, icon, name and an owned marker, and opens a
 * get-path dialog for the card's fragment when clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using Family.FamilyWelfare;
using static GameClient;
using ProtoTable;
using System;
using Network;

/// <summary>
/// 推荐卡牌UI
/// </summary>
public class RecommendFormationCardUI
{
    private GameObject m_gameObject;

    private UISprite Sprite_Quality;
    private UISprite Sprite_Icon;
    private UILabel Label_Name;
    private GameObject Sprite_Have;

    /// <summary>
    /// Set only when SetData finds the card, and read by the click handler, so a click before any
    /// successful SetData does nothing.
    /// </summary>
    private SCardData m_data;

    public RecommendFormationCardUI(GameObject parent)
    {
        m_gameObject = PubMethod.GetInstanceGObyPath("RecommendFormationDialog/RecommendFormationCard", parent);

        Sprite_Quality = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Quality");
        Sprite_Icon = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Icon");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Name");
        Sprite_Have = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_Have");

        // Registered once; the closure reads m_data at click time, so later SetData calls change
        // which fragment's path is shown.
        TGCommonFunc.AddBtnMsg(m_gameObject, g =>
        {
            if (m_data != null)
            {
                PublicDialogSys.GetInstance().ShowGetPathDialog(m_data.fragment_id_, (DialogEventType eventType, object param) => { });
            }
        });
    }

    public GameObject gameObject
    {
        get { return m_gameObject; }
    }

    /// <summary>
    /// An id missing from the core card data hides the entry and leaves the previous m_data
    /// untouched. Quality comes from the dialog data, so every card in one dialog shares it.
    /// </summary>
    public void SetData(int cardId, EQualityLevel quality)
    {
        SCardData card = EldaRaCore.GetIntance().getCardData(cardId);
        Enable(card != null);

        if (card != null)
        {
            m_data = card;
            Sprite_Quality.spriteName = PubMethod.GetQualityBGName((byte) quality, 1, false);
            Sprite_Icon.atlas = PubMethod.GetAtlasByAtlasName(card.atlasName_, false, false);
            Sprite_Icon.spriteName = card.cardIcon_;
            Label_Name.text = card.cardName_;
            // Shows the owned marker only when the card is already activated for the player.
            Sprite_Have.SetActive(PubMethod.CheckCardActived(cardId));
        }
    }

    public void Enable(bool enable)
    {
        // SetActive is skipped when the state already matches.
        if (m_gameObject != null && m_gameObject.activeSelf != enable)
        {
            m_gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        if (m_gameObject != null)
        {
            GameObject.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}

/// <summary>
/// 推荐布阵管理器
/// </summary>
public class RecommendFormationDialogMgr
{
    private static RecommendFormationDialogMgr instance;
    private RecommendFormationDialogUI m_recommendFormationDialogUI;

    private RecommendFormationDialogMgr()
    {
    }

    public static RecommendFormationDialogMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new RecommendFormationDialogMgr();
        }

        return instance;
    }


    public void Show(string sceneName)
    {
        RecommendFormationDataMap recommendFormationDataMap = TGLocalDataManager.GetLocalDataMap<RecommendFormationDataMap>();
        if (recommendFormationDataMap != null)
        {
            RecommendFormationData recommendFormationData = recommendFormationDataMap.GetDataBySceneName(sceneName);

            // Rebuilds the dialog when it was never created or was destroyed. Destroy nulls the
            // manager's reference, and Unity's null check also catches a destroyed GameObject.
            if (m_recommendFormationDialogUI == null || m_recommendFormationDialogUI.gameObject == null)
            {
                m_recommendFormationDialogUI = new RecommendFormationDialogUI();
            }
            // The entry may be null for an unknown scene, and SetData then hides the dialog.
            m_recommendFormationDialogUI.SetData(recommendFormationData);
        }
    }

    public void Enable(bool enable)
    {
        if (m_recommendFormationDialogUI != null)
        {
            m_recommendFormationDialogUI.Enable(enable);
        }
    }

    public void Destroy()
    {
        if (m_recommendFormationDialogUI != null)
        {
            m_recommendFormationDialogUI.Destroy();
            m_recommendFormationDialogUI = null;
        }
    }
}

/// <summary>
/// 推荐布阵对话框
/// </summary>
public class RecommendFormationDialogUI
{
    private GameObject m_gameObject;
    private GameObject Cards;
    private UIGrid Grid_Cards;
    private UISprite Sprite_Bg;
    /// <summary>
    /// Background width measured from the prefab before any card is added, used as the base for
    /// resizing.
    /// </summary>
    private int noneCardBgWidth;
    private List<RecommendFormationCardUI> m_cardUiList;

    public RecommendFormationDialogUI()
    {
        GameObject uicamera = EldaRaCore.GetIntance().GetUICameraGO();
        m_gameObject = PubMethod.GetInstanceGObyPath("RecommendFormationDialog/RecommendFormationDialog", uicamera);

        Cards = TGCommonFunc.GetGameObjectByName(m_gameObject, "Cards");
        Grid_Cards = Cards.GetComponent<UIGrid>();
        m_cardUiList = new List<RecommendFormationCardUI>();
        Sprite_Bg = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Bg");
        noneCardBgWidth = Sprite_Bg.width;
    }

    public GameObject gameObject
    {
        get { return m_gameObject; }
    }

    public void SetData(RecommendFormationData data)
    {
        Enable(data != null);

        if (data != null)
        {
            // Declared outside the loops so the hiding loop resumes at the first index the card
            // loop did not fill.
            int i = 0;
            if (data.cards != null && data.cards.Count > 0)
            {
                for (; i < data.cards.Count; i++)
                {
                    // The pool only grows; surplus entries are hidden, never removed.
                    if (m_cardUiList.Count <= i)
                    {
                        //实例化卡牌
                        RecommendFormationCardUI card = new RecommendFormationCardUI(Cards);
                        m_cardUiList.Add(card);
                    }

                    m_cardUiList[i].SetData(data.cards[i], data.quality);
                }
            }

            // With 5 pooled entries and 3 cards, entries 3 and 4 are hidden.
            for (; i < m_cardUiList.Count; i++)
            {
                m_cardUiList[i].Enable(false);
            }

            // Counts active entries rather than using data.cards.Count, because entries whose card
            // id was not found have hidden themselves.
            int cardsCount = 0;
            for (int i1 = 0; i1 < m_cardUiList.Count; i1++)
            {
                if (m_cardUiList[i1].gameObject.activeSelf)
                {
                    cardsCount++;
                }
            }

            // With a base of 200, cellWidth 100 and 3 visible cards, the width becomes 200 + 100 ×
            // 3 = 500.
            Sprite_Bg.width = (int)(noneCardBgWidth + Grid_Cards.cellWidth * cardsCount);
            Grid_Cards.repositionNow = true;
        }
    }

    public void Enable(bool enable)
    {
        if (m_gameObject != null && m_gameObject.activeSelf != enable)
        {
            m_gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        if (m_gameObject != null)
        {
            GameObject.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}
