/*
 * Holds plain data for the enemy squad dialog and its member slots. EnemySquadMemberData derives a
 * card's health and dead state from game client lookups. It then builds the card head data from
 * the displayed star, rank and level.
 */
using UnityEngine;
using TG;

public class EnemySquadDialogData
{
    public string       m_playerIcon;

    public int          m_playerLevel;

    public string       m_playerName;

    public int          m_playerVipLevel;

	public bool         m_canFight;

	public string       m_cannotReason;

    public int          m_fightNum;

    /// <summary>
    /// Starts empty; the dialog shows at most the first six entries.
    /// </summary>
    public System.Collections.Generic.List<EnemySquadMemberData> enemySquadMemberDatas;
    /// <summary>
    /// Passed to the card tips when a member is tapped; it stays 0 unless set.
    /// </summary>
    public long         m_playerID = 0;

    public EnemySquadDialogData()
    {
        this.enemySquadMemberDatas = new System.Collections.Generic.List<EnemySquadMemberData>();
    }
}

public class EnemySquadMemberData
{
    public NormalCardHeadData   m_cardData = new NormalCardHeadData();

    public bool                 m_isDead;

    public float                m_healthPercent;

    public EnemySquadMemberData(GameClient.SCardDisplayInfo hero, bool showHealthPercent, bool isSouth = false)
    {
        GameClient.SCardData card = GameClient.game_client_.getCardData(hero.card_sid_);
        if (card != null)
        {
            if (showHealthPercent)
            {
                // South mode reads an HP rate, otherwise the player's dead flag is read. Any value
                // at or below 0 marks the card dead; for example, 0 gives a dead card with no
                // health bar.
                m_healthPercent = isSouth ?
                    GameClient.game_client_.getSouthCardHPRate(card.card_sid_, 0) : GameClient.game_client_.getPlayerCardDeadFlag(card.card_sid_, 0);
                m_isDead = m_healthPercent <= 0;
            }
            else
            {
                m_healthPercent = 0;
                m_isDead = false;
            }

            m_cardData = PubMethod.GetNormalCardHeadData(card, (int)hero.star_, hero.rank_, (int)hero.level_, m_isDead);
        }
        else
        {
            // If the card is missing, only an error is logged, leaving a default card head, zero
            // health and not dead.
            EldaRaCore.LogError("Debug : 找不到卡牌 " + hero.card_sid_);
        }
    }

    public EnemySquadMemberData(EnemySquadMemberData data)
    {
        this.m_cardData = data.m_cardData;
        this.m_isDead = data.m_isDead;
        this.m_healthPercent = data.m_healthPercent;
    }
}
