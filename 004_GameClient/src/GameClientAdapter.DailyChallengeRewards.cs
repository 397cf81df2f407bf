/*
 * Handles callbacks for a client id by turning pointer arrays into managed records and passing
 * them to that id's GameClient. If no GameClient is found for the id, the callback does nothing.
 * Both daily-challenge handlers write guid-to-state entries into the client's shared table. The
 * status handler then passes the whole table, while the reward handler passes only the current
 * batch. The rewards and daily discount handlers keep no state. Every handler catches any
 * exception and logs it, so nothing escapes the callback.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class GameClientAdapter {
    private static void HandleChallegeEverydayStatusCmd(
        int client_id,
        int reputation,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] states,
        int count) {
        try{
            GameClient pGameClient = getGameClient(client_id);
            if (null == pGameClient) {
                return;
            }

            // Lazily created on the client's first status or reward callback; both handlers must
            // share the client's one table.
            if(null == pGameClient.challege_everyday_states_){
                pGameClient.challege_everyday_states_ = new Dictionary<byte, byte>();
            }
            // Only states[0] to states[count - 1] are read, so a count of zero or less skips the
            // loop. A count larger than the array throws, and the catch logs it; entries already
            // written stay in the table.
            for (int i = 0; i < count; ++i) {
                GameClient.SChallegeEverydayState pState =
                    (GameClient.SChallegeEverydayState)Marshal.PtrToStructure(states[i], typeof(GameClient.SChallegeEverydayState));
                if (null == pState) {
                    continue;
                }
                // When one batch repeats a guid, the later record wins. For example, guid 3 with
                // state 0 and then guid 3 with state 2 leaves 2 in the table.
                if(!pGameClient.challege_everyday_states_.ContainsKey(pState.guid_)){
                    pGameClient.challege_everyday_states_.Add(pState.guid_, pState.state_);
                }
                else {
                    pGameClient.challege_everyday_states_[pState.guid_] = pState.state_;
                }
            }

            // The client's table is passed, not a copy, so it holds every guid seen across its calls
            // and later callbacks keep changing it.
            pGameClient.HandleChallegeEverydayStatusCmd(reputation, pGameClient.challege_everyday_states_);
        }
        catch (Exception e) {
            // The full exception text is logged and the callback returns normally, so the client
            // is never notified for a failed batch.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void handleChallegeEverydayRewardCmd(
        int client_id,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] states,
        int count) {
        try {
            GameClient pGameClient = getGameClient(client_id);
            if (null == pGameClient) {
                return;
            }

            if(null == pGameClient.challege_everyday_states_){
                pGameClient.challege_everyday_states_ = new Dictionary<byte, byte>();
            }

            // Collects only this batch's records, while the client's table also gets their states.
            List<GameClient.SChallegeEverydayState> pStateList = new List<GameClient.SChallegeEverydayState>();
            for (int i = 0; i < count; ++i) {
                GameClient.SChallegeEverydayState pState =
                    (GameClient.SChallegeEverydayState)Marshal.PtrToStructure(states[i], typeof(GameClient.SChallegeEverydayState));
                if (null == pState) {
                    continue;
                }
                if(!pGameClient.challege_everyday_states_.ContainsKey(pState.guid_)){
                    pGameClient.challege_everyday_states_.Add(pState.guid_, pState.state_);
                }
                else {
                    pGameClient.challege_everyday_states_[pState.guid_] = pState.state_;
                }

                // Repeats stay in this list even though the table keeps only the last state, so a
                // batch with guid 3 twice yields two list entries.
                pStateList.Add(pState);
            }

            // An empty batch skips the client call, but table writes from this callback are not
            // undone.
            if (pStateList.Count <= 0) {
                return;
            }

            pGameClient.HandleChallegeEverydayRewardCmd(pStateList);
        }
        catch (Exception e) {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }

    }

    private static void handleRewardsCmd(
        int client_id,
        int type,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] rewards,
        int count)
    {
        try{
            GameClient pGameClient = getGameClient(client_id);
            if (null == pGameClient) {
                return;
            }

            // Rewards never touch the challenge table; only the non-null records from this batch
            // are forwarded, with type passed unchanged.
            List<GameClient.PlayerReward> pRewardList = new List<GameClient.PlayerReward>();
            for(int i = 0; i < count; ++i) {
                GameClient.PlayerReward pReward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                if(null == pReward) {
                    continue;
                }

                pRewardList.Add(pReward);
            }

            // With zero usable rewards, for example when count is 0, the client is not called at
            // all.
            if (pRewardList.Count <= 0) {
                return;
            }

            pGameClient.HandleRewardsCmd(type, pRewardList);
        }
        catch (Exception e) {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    private static void HandleDailyDiscountTotalStatusCmd(
        int client_id,
        int sys_on,
        long end_second,
        int day_index,
        int normal_buy_limit,
        int normal_buy_count,
        int vip_buy_limit,
        int vip_buy_count){
        try{
            GameClient pGameClient = getGameClient(client_id);
            if (null == pGameClient) {
                return;
            }

            // The values are forwarded as received, in the same order, with no checks here; for
            // example, a buy count above its limit is passed along as is.
            pGameClient.HandleDailyDiscountTotalStatusCmd(
                sys_on, end_second, day_index, 
                normal_buy_limit, normal_buy_count, vip_buy_limit, vip_buy_count);
        }
        catch (Exception e) {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
} //GameClientAdapter
