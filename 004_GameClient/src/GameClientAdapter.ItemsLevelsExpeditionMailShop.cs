/*
 * Static callbacks that bring per-client game events into client state: wings, fashion, items,
 * levels and points, cards, expedition, rewards, mail and shop. Most of them resolve the
 * GameClient with getGameClient, return quietly when there is none, write the new values into that
 * client's bags or player_ record, and then call the GameClient instance method of the same or a
 * similar name, which then reads the state already updated. Callbacks that receive an IntPtr array
 * with a count marshal each pointer into a managed struct with Marshal.PtrToStructure before
 * passing a List on. Every handler catches any exception and logs it at EGameLogLevel_0, so no
 * exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

partial class GameClientAdapter
{

	/// <summary>
	/// 装备外观（装备）
	/// </summary>
	static void HandleEquipWingsCmd(int client_id, byte index, int old_id, int new_id)
	{
		try 
		{
			GameClient game_client = getGameClient(client_id);
			if (game_client == null)
				return;

			// An old_id of zero or less means the slot held no wing, so the take-off step is
			// skipped.
			if (old_id > 0)
			{
				// The old wing is reset before the new one is marked. If old_id equals new_id, the
				// later assignments win and the wing ends up equipped in the slot.
				PlayerWings old_wing = game_client.wings_bag_.getPlayerWings(old_id);
				if (old_wing != null)
				{
					old_wing.state_ = (byte)WingState.wing_take_off.GetHashCode();
					old_wing.equip_index_ = 0;
				}
			}

			PlayerWings wing = game_client.wings_bag_.getPlayerWings(new_id);
			if(wing != null)
			{
				wing.state_ = (byte)WingState.wing_on.GetHashCode();
				wing.equip_index_ = index;

				// The bag records new_id under the slot index, separately from the wing's own
				// equip_index_ field.
				game_client.wings_bag_.equipWing(index, new_id);

				// Only slot 1 is mirrored into player_wings_id_. Equipping into any other slot
				// changes only the bag.
				if(index==1)
				{
					game_client.player_.player_wings_id_ = new_id;
				}

				// Forwarded only when the new wing exists. If it is missing, the old wing stays
				// taken off and only the log line runs.
				game_client.HandleEquipWingsCmd(index, old_id, new_id);
			}

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleEquipWingsCmd index={0},old_id={1},new_id={2}", index, old_id, new_id ));
		}
		catch (Exception e) 
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	/// 时间超时
	/// </summary>
	static void HandleRemoveEquipWingsCmd(int client_id, int old_id, int time_out,int old_guid)
	{
		try
		{
			GameClient game_client = getGameClient(client_id);
			if (game_client == null)
				return;

			PlayerWings wing = game_client.wings_bag_.getPlayerWings(old_id);
			// The slot is captured before either branch resets equip_index_ to 0, so the forwarded
			// index is the slot the wing occupied.
			byte old_index = wing != null ? wing.equip_index_ : (byte)0;
			int isused = 0;
			if(wing != null)
			{
				// A positive time_out drops the wing from the bag entirely. isused becomes 1 only
				// if it was the wing held in player_wings_id_. Otherwise the wing is just
				// unequipped and stays in the bag.
				if(time_out>0)
				{
					if(old_id == game_client.player_.player_wings_id_)
					{
						isused = 1;
						game_client.player_.player_wings_id_ = 0;
					}
					game_client.wings_bag_.removePlayerWings(old_id);
				}
				else
				{
					// The slot is cleared using the wing's current index, so this has to run
					// before equip_index_ is set to 0 below.
					game_client.wings_bag_.delEquipwing(wing.equip_index_);
					if(wing.equip_index_ == 1)
					{
						game_client.player_.player_wings_id_ = 0;
					}
					wing.state_ = (byte)WingState.wing_take_off.GetHashCode();
					wing.equip_index_ = 0;
				}

				// In the non-timeout branch isused is always 0, even when the wing was in slot 1.
				game_client.HandleRemoveEquipWingsCmd(old_index,old_id, time_out, old_guid, isused);
			}

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleRemoveEquipWingsCmd {0},{1}", old_id, time_out));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// type 0:fashion 1:wings
	/// result 0:fail 1:sucess
	/// </summary>
	static void HandleDragEquipApperanceCmd(int client_id, int type, int result, byte src_index, byte tar_index)
	{
		try
		{
			GameClient game_client = getGameClient(client_id);
			if (game_client == null)
				return;

			// Any result other than 1 leaves both bags and the player ids untouched and skips
			// forwarding. Only the log runs.
			if(result==1)
			{
				// Type 0 is fashion. Every other value takes the wings branch.
				if(type == 0)
				{
					// An empty source slot returns at once, which skips forwarding and the log.
					PlayerFashion fashion = game_client.Fashion_bag_.getEquipFashionByIndex(src_index);
					if(fashion == null)
						return;

					PlayerFashion tar_fashion = game_client.Fashion_bag_.getEquipFashionByIndex(tar_index);
					
					// Slot 1 is the displayed one. Dragging out of it shows whatever was in the
					// target slot, or the default fashion when the target is empty. For example,
					// src 1 and tar 3 with slot 3 empty sets player_fashion_id_ to
					// player_defualt_fashion_id_.
					if(src_index == 1)
					{
						if(tar_fashion!=null)
						{
							game_client.player_.player_fashion_id_ = tar_fashion.id_;
						}
						else
						{
							game_client.player_.player_fashion_id_ = game_client.player_.player_defualt_fashion_id_;
						}
					}
					// Dragging into slot 1 shows the source item. With src 2 and tar 1,
					// player_fashion_id_ becomes the id of the fashion that was in slot 2.
					if(tar_index == 1)
						game_client.player_.player_fashion_id_ = fashion.id_;

					// The swap in the bag happens after both lookups, because
					// getEquipFashionByIndex must read the positions as they were before the drag.
					game_client.Fashion_bag_.dragEquipFashion(src_index,tar_index);
				}
				else
				{
					PlayerWings fashion = game_client.wings_bag_.getEquipWingByIndex(src_index);
					if(fashion == null)
						return;

					PlayerWings tar_fashion = game_client.wings_bag_.getEquipWingByIndex(tar_index);
					// Wings use inst_id_ rather than id_, and fall back to 0 instead of a default
					// when the target slot is empty.
					if(src_index == 1)
					{
						if(tar_fashion!=null)
							game_client.player_.player_wings_id_ = tar_fashion.inst_id_;
						else
							game_client.player_.player_wings_id_ = 0;
					}

					if(tar_index == 1)
						game_client.player_.player_wings_id_ = fashion.inst_id_;

					game_client.wings_bag_.dragEquipWing(src_index,tar_index);
				}
				// Reached only on success, after the bag swap, for either appearance type.
				game_client.HandleDragEquipApperanceCmd(type,result, src_index,tar_index);
			}


			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleDragEquipApperanceCmd type={0}, result={1},src_index={2},tar_index={3}", type, result, src_index, tar_index));
		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// 增加物品
	/// </summary>
	static void HandleAddItemCmd(int local_client_id, int item_id, int item_sid, int count)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			// Convert.ToUInt16 throws OverflowException for an item_sid outside 0 to 65535. That
			// exception is caught below, so nothing is added and nothing is forwarded.
			game_client.item_bag_.addGameItem(item_id, game_client.getItemData(Convert.ToUInt16(item_sid)), count);

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAddItemCmd:{0} {1} {2}", item_id, item_sid, count));

			// Forwarded after the bag insert, so the instance handler can already find item_id in
			// item_bag_.
			game_client.HandleAddItemCmd(item_id, item_sid, count);

		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	/// 增减物品（如果减到0，则把物品删除）
	/// </summary>
	static void HandleChangeItemCmd(int local_client_id, int item_id, int count)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			// changeItemCount applies count to the stored amount and returns the resulting total.
			int real_count = game_client.item_bag_.changeItemCount(item_id, count);

            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleChangeItemCmd " + item_id + count));

            // Forwarded before any removal, so the instance handler can still look up an item
            // whose count has just reached zero.
            game_client.HandleChangeItemCmd(item_id, count);

            // Only an exact total of zero deletes the item. Any other value keeps it.
            if (real_count == 0)
			{
				game_client.item_bag_.removeGameItem(item_id);
			}
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

    /// <summary>
    /// Holds no adapter-side state. It only logs the field id and forwards it.
    /// </summary>
    static void HandleUpdatePFieldID(int local_client_id, int field_id)
    {

        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;


            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleUpdatePFieldID " + field_id));

            game_client.HandleUpdatePFieldID(field_id);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

	/// <summary>
	/// 删除物品
	/// </summary>
	static void HandleDelItemCmd(int local_client_id, int item_id)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleDelItemCmd " + item_id) );

			// Removed from the bag before forwarding, so the instance handler sees the item
			// already gone.
			game_client.item_bag_.removeGameItem(item_id);

			game_client.HandleDelItemCmd(item_id);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	
	/// <summary>
	/// 装备物品  在用卡片装备装备项的时候需要指定卡片的id，在 卡片装备装备的时候指定的卡片id为0
	/// </summary>
	static void HandleEquipItemCmd(int local_client_id, int item_sid, int card_id, byte equip_slot)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleEquipItemCmd "+item_sid+card_id+equip_slot));
			// No bag or card state changes here. The equip itself is left to the GameClient
			// handler.
			game_client.HandleEquipItemCmd(item_sid, card_id, equip_slot);
		
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	/// 取消装备物品
	/// </summary>
	static void HandleUnequipItemCmd(int local_client_id, int card_id, byte equip_slot)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleUnequipItemCmd " + card_id + equip_slot) );

			game_client.HandleUnequipItemCmd(card_id, equip_slot);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	/// 一键装备
	/// </summary>
	static void HandleEquipAllItemsCmd(int local_client_id)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleEquipAllItemsCmd") );
			game_client.HandleEquipAllItemsCmd();
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	// 玩家战队经验改变
	/// </summary>
	static void HandlePlayerExpChangeCmd(int local_client_id, float exp)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandlePlayerExpChangeCmd " + exp));
			
			// The value replaces player_exp_ outright rather than being added to it.
			game_client.player_.player_exp_ = exp;

			game_client.HandlePlayerExpChangeCmd(exp);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	/// 战队升级
	/// </summary>
	static void HandlePlayerLevelUpCmd(int local_client_id, int old_level, int cur_level, int added_play_point)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandlePlayerLevelUpCmd: [old_level={0},cur_level={1},play_pint={2}] ", old_level, cur_level, added_play_point));
			
			// Only cur_level is stored. old_level and added_play_point are passed on without
			// touching play_point_, which HandlePlayPointCmd sets.
			game_client.player_.player_level_ = cur_level ;

			game_client.HandlePlayerLevelUpCmd( old_level,  cur_level,  added_play_point);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

    /// <summary>
    /// 主角升星
    /// </summary>
    static void HandlePlayerStarUp(int local_client_id, int star_level, int image_index)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;


            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandlePlayerStarUpCmd: [level={0},index={1}] ", star_level, image_index));

            // The star level and image index are both stored before forwarding, so the handler
            // sees the pair together.
            game_client.player_.player_star_level_ = star_level;
            game_client.player_.player_image_index_ = image_index;

            game_client.HandlePlayerStarUpCmd(star_level, image_index);

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// 玩家领域得分改变
    /// </summary>
    static void HandlePlayerFieldScoreChange(int local_client_id, int field_score)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;

            // Stored and forwarded without a normal-level log entry.
            game_client.player_.player_field_score_ = field_score;

            game_client.HandlePlayerFieldScoreChangeCmd(field_score);

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    #region 奖励延时发送
    /// <summary>
    /// Unlike the other handlers this one is public.
    /// </summary>
    public static void HandleMopUpNodeEndCmd(int local_client_id, int cost_money)
    {
        try
        {
            GameClient game_client = getGameClient(local_client_id);
            if (game_client == null)
                return;


            // With cost_money of zero or less, the per-node rewards buffered on the client are
            // folded into one MopUpReward. A positive cost goes to HandleMopGenerlStoryNotify and
            // leaves the buffer as it is.
            if (cost_money <= 0)//扫荡时不扣钱
            {
                List<GameClient.FieldReward> rewards = game_client.delay_mopUpRewardHandlers;
                // An empty buffer forwards nothing, but the buffer and the last reward below are
                // still reset.
                if (rewards.Count > 0)
                {
                    GameClient.MopUpReward all_reward = new GameClient.MopUpReward();
                    // Levels come from the first card_exp_ entry of the first and last rewards.
                    // For three rewards whose first cards went 5→6, 6→6 and 6→7, old_level_ is 5
                    // and new_level_ is 7. If the last reward has no card entries, new_level_
                    // keeps the value MopUpReward starts with.
                    if (rewards[0].card_exp_.Count > 0)
                    {
                        all_reward.old_level_ = rewards[0].card_exp_[0].old_level_;
                        if (rewards[rewards.Count - 1].card_exp_.Count > 0)
                            all_reward.new_level_ = rewards[rewards.Count - 1].card_exp_[0].new_level_;
                    }
                    // The play-point span runs from the first reward's old value to the last
                    // reward's new value.
                    all_reward.old_play_point_ = rewards[0].old_play_point_;
                    all_reward.new_play_point_ = rewards[rewards.Count - 1].new_play_point_;
                    all_reward.other_reward_ = rewards;
                    if (game_client.delay_mopUpLastReward_ != null)
                    {
                        all_reward.last_exp_reward_ = game_client.delay_mopUpLastReward_;
                    }
                    game_client.HandleMopUpNodeEndCmd(all_reward);
                }
                game_client.delay_mopUpRewardHandlers = new List<GameClient.FieldReward>();
                // Reset so the next mop-up run does not pick up this run's final reward.
                game_client.delay_mopUpLastReward_ = null;
            }
            else
            {
                game_client.HandleMopGenerlStoryNotify(cost_money);
            }

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    #endregion
	/// <summary>
	/// 玩家Play_Point改变
	/// </summary>
	static void HandlePlayPointCmd(int local_client_id, float play_point)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandlePlayPoint: {0}", play_point));
			
			game_client.player_.play_point_ = play_point;
			game_client.HandlePlayPointCmd(play_point);
			
			// After forwarding, the shared static player_point_cd_ is reloaded from the
			// "GV_PlayerPointGrowUpHz" global variable through the static GameClient.game_client_,
			// not through the client looked up above.
			GameClient.player_point_cd_ = GameClient.game_client_.getGlobalVar("GV_PlayerPointGrowUpHz");
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	/// 体力购买次数更改
	/// </summary>
	/// <param name="local_client_id">玩家本地ID</param>
	/// <param name="point_buy_time">新购买次数</param>
	static void HandleUpdateBuyPlayPointTimeCmd(int local_client_id, int point_buy_time)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			
			// Nothing is stored or logged here. The new count goes straight to the instance
			// handler.
			game_client.HandleUpdateBuyPlayPointTimeCmd(point_buy_time);
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	
	/// <summary>
	/// 技能点购买次数更改
	/// </summary>
	/// <param name="local_client_id">玩家本地ID</param>
	/// <param name="point_buy_time">新购买次数</param>
	static void HandleUpdateBuySkillPointTimeCmd(int local_client_id, int point_buy_time)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUpdateBuySkillPointTimeCmd: {0}", point_buy_time));

			// As with the play-point purchases, the adapter holds no copy of this count.
			game_client.HandleUpdateBuySkillPointTimeCmd(point_buy_time);
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	
	/// <summary>
	/// 卡牌经验池改变
	/// </summary>
	static void HandleCardExpPoolCmd(int local_client_id, double card_exp_pool)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleCardExpPoolCmd: {0} ", card_exp_pool));
			
			// The pool value replaces the stored one before forwarding.
			game_client.player_.card_exp_pool_ = card_exp_pool;
			game_client.HandleCardExpPoolCmd(card_exp_pool);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	
	/// <summary>
	/// 卡牌升级
	/// </summary>
	static void HandleCardLevelUpCmd(int local_client_id, int card_id, byte level)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			// The card's level is written before forwarding, so the instance handler reads the new
			// level from card_bag_.
			GameCard card = game_client.card_bag_.getGameCard((int)card_id);
			card.game_card_.card_level_ = level;
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleCardLevelUpCmd: [card_id = {0}, level={1}] ", card_id, level));
			
			game_client.HandleCardLevelUpCmd(card_id, level);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}

	/// <summary>
	/// 卡牌经验改变
	/// </summary>
	static void HandleCardExpChangeCmd(int local_client_id, int card_sid, float exp)
	{
		try
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;


			GameCard card = game_client.card_bag_.getGameCard((int)card_sid);
			// The exp value replaces card_exp_ rather than adding to it.
			card.game_card_.card_exp_ = exp;
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleCardExpChangeCmd: [card_id = {0}, exp={1}] ", card_sid, exp));

			game_client.HandleCardExpChangeCmd(card_sid, exp);

		}
		catch (Exception e)
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// 卡牌升星
	/// </summary>
	static void HandleCardStarCmd(int local_client_id, int card_id, byte star_level)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;


			GameCard card = game_client.card_bag_.getGameCard((int)card_id);
			// The star level is stored on the card before the log and the forward.
			card.game_card_.card_star_level_ = star_level;
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleCardStarCmd: [card_id = {0}, star_level={1}] ", card_id, star_level));
			
			game_client.HandleCardStarCmd(card_id, star_level);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	
	/// <summary>
	/// 招募卡牌或洗练卡牌成功
	/// </summary>
	static void HandleCardActiveOkCmd(int local_client_id, int card_sid)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			

			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleCardActiveOk: [card_id = {0}] ", card_sid));
			
			// No card state changes here. Only the log and the forward run.
			game_client.HandleCardActiveOkCmd(card_sid);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	
	static void HandleCardOfficialRankUpCmd(int local_client_id, int card_id, int old_rank, int new_rank)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			
			
			GameCard card = game_client.card_bag_.getGameCard((int)card_id);
			// Only new_rank is stored, cast to byte. old_rank is used only for forwarding.
			card.game_card_.card_official_rank_ = (byte)new_rank;
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleCardOfficialRankUpCmd: [card_id = {0}, official_rank={1}]", card_id, new_rank));
			
			game_client.HandleCardOfficialRankUpCmd(card_id, old_rank, new_rank);
			
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	#region expedition
	/// <summary>
	/// Only stores the current node and the pass count. There is no forward and no normal-level
	/// log.
	/// </summary>
	static void HandleExpeditionNodeCmd(int local_client_id, int expedition_node_id, int expedition_pass_times)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			game_client.player_.expedition_node_id_ = expedition_node_id;
			game_client.player_.expedition_pass_times_ = expedition_pass_times;
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	static void HandleResetExpeditionCmd(int local_client_id)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"HandleResetExpeditionCmd"));
			// The reset is left entirely to the instance handler, and no adapter state is cleared
			// here.
			game_client.HandleResetExpeditionCmd();
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	static void handleExpeditionSelectInfoCmd(int local_client_id)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format(@"handleExpeditionSelectInfoCmd"));
			game_client.HandleExpeditionSelectInfoCmd();
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	static void HandleFinishCreateExpeditionCmd(int local_client_id)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			// Forward only. No state is changed and nothing is logged on success.
			game_client.HandleFinishCreateExpedition();
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	static void handleExpeditionAddHpEndCmd(int local_client_id, int card_sid)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			// The add-HP counter goes up by one for each end notification, before the instance
			// handler runs.
			game_client.player_.expedition_add_hp_time_++;
			game_client.handleExpeditionAddHpEnd(card_sid);
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	static void handleExpeditionReviveCardCmd(int local_client_id, int card_sid)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			// Forward only. The revived card's state is handled by the instance method.
			game_client.handleExpeditionReviveCard(card_sid);
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	static void handleExpeditionRoundRewardCmd(int local_client_id, int pass_time)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			// The pass count is updated first so that handleExpeditionRoundReward reads the new
			// value.
			game_client.player_.expedition_pass_times_ = pass_time;
			game_client.handleExpeditionRoundReward();
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	/// <summary>
	/// The stars array is marshalled with a fixed size of 10. Only its first count entries are
	/// meaningful.
	/// </summary>
	static void handleExpeditionStarRewardCmd(int local_client_id, byte is_notice ,int count,[MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] 
	                                          int[] stars)
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			List<int> star_reward_group = new List<int>();
			// Copies stars[0] through stars[count-1]. A count of 0 gives an empty list, and a
			// count beyond the array length throws, which ends in the catch without forwarding.
			for(int i = 0; i < count; i++)
			{
				star_reward_group.Add(stars[i]);
			}
			game_client.handleExpeditionStarReward(is_notice, star_reward_group);
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	#endregion
	#region handle other rewards
	static void HandleGetSceneChestReard(int local_client_id, int count, 
	                                     [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] 	                                     
	                                     IntPtr[] rewards)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			List<GameClient.PlayerReward> received_rewards = new List<GameClient.PlayerReward>();
			// Each pointer is marshalled into a managed PlayerReward copy. There is no IntPtr.Zero
			// check here.
			for(int i = 0; i < count; i++)
			{
				GameClient.PlayerReward pr = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i],typeof(GameClient.PlayerReward));
				received_rewards.Add(pr);
			}
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleGetSceneChestReard"));
			game_client.HandleGetSceneChestReward(received_rewards);
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	
	static void HandleAutoGetFightReward(int local_client_id, int count, 
	                                     [MarshalAs(UnmanagedType.LPArray, SizeConst = 255)] 
	                                     IntPtr[] rewards)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			
			List<GameClient.PlayerReward> received_rewards = new List<GameClient.PlayerReward>();
			for(int i = 0; i < count; i++)
			{
				// Zero pointers are skipped, so the list can be shorter than count. With count 4
				// and a zero second pointer, three rewards are passed on.
				if(System.IntPtr.Zero == rewards[i])
					continue;
				GameClient.PlayerReward pr = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i],typeof(GameClient.PlayerReward));
				received_rewards.Add(pr);
			}
			
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAutoGetFightReward"));
			game_client.HandleAutoGetFightRewardCmd(received_rewards);
		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	#endregion
	#region 邮件游戏组件相关
	/// <summary>
	/// 新邮件通知
	/// </summary>
	static void HandleNewMail(int local_client_id, 
	                          GameClient.SPlayerMail new_mail, 
	                          int count,
	                          [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] 
	                          IntPtr[] paccessorys) 
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			// The marshalled SPlayerMail is copied field by field into a GameMail. sender_id_ and
			// type_ are not copied and appear only in the log.
			GameMail mail = new GameMail();
			mail.mail_sid_ = new_mail.mail_sid_;
			mail.sender_ = new_mail.sender_;
			mail.theme_ = new_mail.theme_;
			mail.content_head_ = new_mail.content_head_;
			mail.content_ = new_mail.content_;
			mail.content_end_ = new_mail.content_end_;
			mail.state_ = new_mail.state_;

			// 时间转为DateTime类型，并且转为东八区的北京时间
			double unixTime = Convert.ToDouble(new_mail.time_);
			// time_ is read as seconds since the Unix epoch and then shifted by eight hours. For
			// example, a time_ of 3600 gives one o'clock on the epoch day, which becomes nine
			// o'clock.
			mail.time_ = new DateTime(1970, 1, 1).AddSeconds(unixTime);
			mail.time_ = mail.time_.AddHours(8d);

			// Attachments keep the pointer order. HandleGetMailAccessoryOK later matches them to
			// new counts by that same index.
			mail.accessory_ = new List<GameClient.PlayerReward>();
			for(int i = 0; i < count; i++)
			{
				GameClient.PlayerReward item = (GameClient.PlayerReward)Marshal.PtrToStructure(paccessorys[i],typeof(GameClient.PlayerReward));
				mail.accessory_.Add(item);
			}

			// The mail is stored before forwarding. HandleNewMailCmd takes no arguments, so the
			// instance handler has to read the new mail from mail_bag_.
			game_client.mail_bag_.addNewMail(mail);

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, 
			                  string.Format("HandleNewMail: {0} {1} {2} {3} {4} {5} {6} {7}", mail.mail_sid_, 
			              		new_mail.sender_id_,
			              		mail.sender_, 
			              		mail.theme_, 
			              		mail.content_head_, 
			              		mail.content_, 
			              		new_mail.type_,
			              		mail.state_));

			game_client.HandleNewMailCmd();
		} 
		catch (Exception e) 
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}
	/// <summary>
	/// 更改邮件标记
	/// </summary>
	static void HandleModMailState(int local_client_id, long mail_sid, byte state) 
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleModMailState: {0}", mail_sid));

			// The state is changed in the bag before forwarding. The argument-less instance
			// handler then reads the updated bag.
			game_client.mail_bag_.modMailState(mail_sid, state);
			game_client.HandleModMailStateCmd();
		} 
		catch (Exception e) 
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	/// <summary>
	/// 删除邮件
	/// </summary>
	static void HandleDelMail(int local_client_id, long mail_sid) 
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			// The mail is removed before the log and the forward, so the instance handler sees it
			// gone.
			game_client.mail_bag_.delMail(mail_sid);
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleDelMail: {0}", mail_sid));

			game_client.HandleDelMailCmd();
		} 
		catch (Exception e) 
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}

	/// <summary>
	/// 领取附件成功通知
	/// </summary>
	static void HandleGetMailAccessoryOK(int local_client_id, long mail_sid, int count, 
	                                     [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] 
	                                     IntPtr[] accessorys) 
	{
		try 
		{
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleGetMailAccessoryOK: {0}", mail_sid));

			// If the mail is not in the bag, the loop does not run and nothing is forwarded.
			GameMail mail = game_client.mail_bag_.getGameMail(mail_sid);
			for(int i = 0; mail != null && i < count; i++)
			{
				GameClient.PlayerReward item = (GameClient.PlayerReward)Marshal.PtrToStructure(accessorys[i],typeof(GameClient.PlayerReward));
				// Attachments are matched by position: the i-th marshalled item updates the i-th
				// attachment stored by HandleNewMail, and only its reward_count_ is replaced. A
				// count larger than accessory_ throws and lands in the catch, after the earlier
				// items have already been updated.
				mail.accessory_[i].reward_count_ = item.reward_count_;
			}
			if(mail!=null)
			{
				// The whole attachment list is forwarded, including entries this call did not
				// touch.
				game_client.HandleMailAccessoryCmd(mail.accessory_);
			}
		}
		catch (Exception e) 
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
		}
	}
	#endregion
	#region 商店游戏组件相关
	/// <summary>
	/// 进入商店
	/// </summary>
	static void HandleEnterShopCmd(int local_client_id, int is_refresh)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;

			// is_refresh is passed through unchanged. The adapter keeps no shop state for this
			// call.
			game_client.HandleEnterShopCmd(is_refresh);

		} catch (Exception e) {
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	/// <summary>
	/// 商店物品刷新
	/// </summary>
	static void HandleShopItemsRefreshedCmd(int local_client_id, byte shop_type, int count, 
	                                        [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)]
	                                        IntPtr[] items_group, int is_player)
	{
		try {
			GameClient game_client = getGameClient(local_client_id);
			if (game_client == null)
				return;
			
			List<GameClient.SShopRefreshedItem> shop_items = new List<GameClient.SShopRefreshedItem>();
			for(int i = 0; i < count; i++)
			{
				// Each pointer becomes a managed SShopRefreshedItem, kept in the order received.
				GameClient.SShopRefreshedItem item = (GameClient.SShopRefreshedItem)Marshal.PtrToStructure(items_group[i],typeof(GameClient.SShopRefreshedItem));
				shop_items.Add(item);
			}
			// The new list replaces whatever was stored for this shop type instead of merging with
			// it.
			game_client.shop_items_[shop_type] = shop_items;
			

			// Only the random and arena shops can queue a notification, and only when is_player is
			// anything but 1. All other shop types never touch shop_notify_.
			if(shop_type == (int)GameClient.EGameShopType.EGST_RANDOM || shop_type == (int)GameClient.EGameShopType.EGST_ARENA)
			{
				if (is_player != 1)
				{
					game_client.shop_notify_.Add(shop_type);
				}
			}

			// Forwarded for every shop type, after shop_items_ has been replaced.
			game_client.HandleShopItemsRefreshedCmd(shop_type);
		} 
		catch (Exception e) 
		{
			outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString() );
		}
	}
	#endregion
}
