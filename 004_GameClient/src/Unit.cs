/*
 * Records for delayed state, death and property changes, pending dialogs, battle units and
 * per-unit damage totals. DamageShowInfos is the only class with logic. createGameClientDamageInfo
 * must register a unit before statisticsDamage counts anything for it. Registration reads the
 * leader flag and card level from the shared GameClient once.
 */
using System.Collections.Generic;

public class DelayStateHandler
{
    public int src_id_;
    public int target_id_;
    public int state_sid_;
    public int state_id_;
    public GameClient.SkillState state_;
}

public class DelayDeadUnit
{
    public int unit_id_;
}

public class DelayUnitPropChange
{
    public int unit_id_;
    public string prop_name_;
    public double prop_val_;
}

public class WaitDialog
{
    public int unit_id_;
    public int context_id_;
    public byte type_;
    public GameClient.SDialogData dialog_data_;
}

public class GameClientUnit
{
    public int unit_id_;
    public int client_state_;
    public byte dead_flag_;
    public GameClient.SCardData card_data_;
    public byte corps_id_;
    public byte slot_id_;
    public byte force_;
    public byte attribute_;
    public byte star_;
    public byte attack_go_state_;
    public int parent_unit_id_;
    public GameClient.SSkillData[] skills_;
    public List<int> child_units_ = new List<int>();
    public Dictionary<int, GameClient.SkillState> unit_states_ = new Dictionary<int, GameClient.SkillState>();

    /// <summary>
    /// Sets each numeric field to zero, the same value the defaults already give. card_data_ and
    /// skills_ are left unset, while the two collections start empty rather than null.
    /// </summary>
    public GameClientUnit()
    {
        this.unit_id_ = 0;
        this.corps_id_ = 0;
        this.slot_id_ = 0;
        this.force_ = 0;
        this.attribute_ = 0;
        this.star_ = 0;
        this.attack_go_state_ = 0;
        this.parent_unit_id_ = 0;
        this.client_state_ = 0;
        this.dead_flag_ = 0;
    }
}

public class GameClientDamageInfo
{
    public int unit_id_;
    public bool is_leader_;
    public byte card_level_;
    public byte star_level_;
    public byte official_rank_;
    public byte corps_id_;
    public int damage_;
    public GameClient.SCardData card_data_;
}

public class DamageShowInfos
{
    public GameClient game_client_;

    /// <summary>
    /// Keyed by unit id, with at most one entry per unit.
    /// </summary>
    public Dictionary<int, GameClientDamageInfo> client_units_damages_ = new Dictionary<int, GameClientDamageInfo>();

    public DamageShowInfos(GameClient game_client)
    {
        this.game_client_ = game_client;
    }

    public void statisticsDamage(int src_id, int damage)
    {
        // Unregistered ids and zero or negative damage are dropped, so totals only grow. For
        // example, statisticsDamage(5, 120) adds 120 only if unit 5 was created first.
        if (!this.client_units_damages_.ContainsKey(src_id) || damage <= 0)
        {
            return;
        }

        this.client_units_damages_[src_id].damage_ += damage;
    }

    public GameClientDamageInfo createGameClientDamageInfo(int unit_id, byte corps_id, byte star, byte rank, GameClient.SCardData card_data)
    {
        // An existing entry is returned unchanged, so corps, star, rank and card data passed on a
        // later call are ignored.
        if (this.client_units_damages_.ContainsKey(unit_id))
        {
            return this.client_units_damages_[unit_id];
        }

        this.client_units_damages_[unit_id] = new GameClientDamageInfo();
        this.client_units_damages_[unit_id].unit_id_ = unit_id;
        this.client_units_damages_[unit_id].card_data_ = card_data;
        this.client_units_damages_[unit_id].corps_id_ = corps_id;
        this.client_units_damages_[unit_id].is_leader_ = this.game_client_.isLeaderCard(card_data.card_sid_);
        this.client_units_damages_[unit_id].star_level_ = star;
        this.client_units_damages_[unit_id].official_rank_ = rank;

        // The level comes from card_bag_ when the card is found there, otherwise from getAIExData.
        // If both lookups miss, card_level_ stays 0.
        GameCard target_card = this.game_client_.card_bag_.getGameCard(card_data.card_sid_);
        if (target_card != null)
        {
            this.client_units_damages_[unit_id].card_level_ = target_card.game_card_.card_level_;
        }
        else
        {
            GameClient.AIExData a_index = this.game_client_.getAIExData(card_data.card_sid_);
            if (a_index != null)
            {
                this.client_units_damages_[unit_id].card_level_ = a_index.level_;
            }
        }

        return this.client_units_damages_[unit_id];
    }
}
