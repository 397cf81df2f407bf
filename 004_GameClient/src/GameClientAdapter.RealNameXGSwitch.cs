/*
 * Three static callbacks each fetch the GameClient for a local client id, turn their native
 * arguments (an array of pointers to reward structs, an int array, or a single int) into managed
 * values, and pass them to that client's matching handler, logging any exception at level 0.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using UnityEngine;

partial class GameClientAdapter
{
    private static void handleRealNameRewardsCmd(int local_client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] IntPtr[] rewards)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            // An unknown client id drops the callback without logging.
            if (client == null) return;
            List<GameClient.PlayerReward> tRewards = new List<GameClient.PlayerReward>();
            // Example: size 3 with the second pointer zero yields one reward, because the loop
            // stops at the first null pointer.
            for (int i = 0; i < size; i++)
            {
                if (rewards[i] == IntPtr.Zero)
                    break;
                // PtrToStructure copies each native struct into a managed PlayerReward.
                GameClient.PlayerReward tReward = (GameClient.PlayerReward)Marshal.PtrToStructure(rewards[i], typeof(GameClient.PlayerReward));
                tRewards.Add(tReward);
            }
            client.handleRealNameRewards(tRewards);
        }
        catch (Exception e)
        {
            // An exception, such as size exceeding the array length, is logged rather than
            // propagated to the caller.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    private static void handleXGRequestSwitchRsp(int local_client_id, int size, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] int[] tSwitchStatus)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null) return;
            List<int> tParam = new List<int>();
            // Unlike the rewards loop, there is no early stop here, so all size entries are
            // copied.
            for(int i = 0; i < size; ++i)
            {
                int itemStatus = tSwitchStatus[i];
                tParam.Add(itemStatus);
            }
            client.handleXGRequestSwitchRsp(tParam);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    private static void handleXGModifySwitchRsp(int local_client_id, int ret)
    {
        try
        {
            GameClient client = getGameClient(local_client_id);
            if (client == null) return;
            client.handleXGModifySwitchRsp(ret);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
};
