/*
 * Shows one hero card in the selection list, with its head, on-battle check and gray overlay, dead
 * label and health bar. Clicking the card asks to remove it from battle if it holds a slot, and
 * otherwise asks to place its card id into battle.
 */
using UnityEngine;
using ProtoTable;
using System;
using static GameClient;
public class HeroCardInfo
{
    private CardSlot m_cardSlot;
    private GameObject m_check;
    private GameObject m_gray;
    public GameObject gameObject;
    private int m_cardID;
    private GameObject m_isDead;
    private UISlider m_healthPercent;
    private NormalCardHeadUI m_cardHead;
    private Action<CardSlot> m_cardOffBattleReq;
    private Action<int> m_cardOnBattleReq;
    public HeroCardInfo(GameObject panel, int index, Action<CardSlot> cardOffBattleReq, Action<int> cardOnBattleReq)
    {
        m_cardOffBattleReq = cardOffBattleReq;
        m_cardOnBattleReq = cardOnBattleReq;
        gameObject = PubMethod.GetInstanceGObyPath(FormationSysPredefine.m_heroInfo, panel);
        // The 136×136 collider makes the whole card clickable and is also returned through BoxGO.
        var boxCollider = TGCommonFunc.AddSingleComponent<BoxCollider2D>(gameObject);
        if (boxCollider != null)
        {
            boxCollider.size = new Vector2(136f, 136f);
        }
        // The object is named after its list index.
        gameObject.name = index.ToString();
        m_check = TGCommonFunc.GetGameObjectByName(gameObject, FormationSysPredefine.m_check);
        m_gray = TGCommonFunc.GetGameObjectByName(gameObject, FormationSysPredefine.m_gray);
        m_cardHead = new NormalCardHeadUI(gameObject);
        //Label_IsDead
        m_isDead = TGCommonFunc.GetGameObjectByName(gameObject, "Label_IsDead");
        //HealthPercent
        m_healthPercent = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "HealthPercent");
        TGCommonFunc.AddBtnMsg(gameObject, OnClickHero, UIButtonMsg.Trigger.OnClick);
    }
    public void SetCardInfo(HeroCardData data)
    {
        // A null data hides the card and leaves its earlier state untouched.
        gameObject.SetActive(!(data == null));
        if (data == null)
        {
            return;
        }            
        m_cardSlot = data.m_cardSlot;
        m_cardHead.SetData(data.m_data, true);
        m_cardID = data.m_data.Id;
        m_check.SetActive(data.m_onBattle);
        m_gray.SetActive(data.m_onBattle);
        m_isDead.gameObject.SetActive(data.m_isDead);
        // The health bar shows only for a living hero whose fraction is above zero.
        m_healthPercent.gameObject.SetActive(!data.m_isDead && data.m_healthPercent > 0);
        m_healthPercent.value = data.m_healthPercent;
        if (data.m_isDead)
        {
            m_cardHead.HideStar();
        }
    }
    public GameObject BoxGO
    {
        get
        {
            return gameObject;
        }
    }
    void OnClickHero(GameObject go)
    {
        // Without an off-battle handler, clicks do nothing, even when an on-battle handler exists.
        if (m_cardOffBattleReq == null)
        {
            return;
        }            
        // A non-null slot means the hero is already placed, so the click removes it.
        if (m_cardSlot != null)
        {
            m_cardOffBattleReq(m_cardSlot);
        }
        else
        {
            m_cardOnBattleReq(m_cardID);
        }
    }
}
