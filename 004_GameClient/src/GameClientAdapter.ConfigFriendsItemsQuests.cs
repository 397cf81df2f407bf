/*
 * Takes callbacks from native client code, each tagged with a client id, and applies them to the
 * matching GameClient. Each handler resolves the client with getGameClient, returns quietly if
 * there is none, and wraps its work in a try/catch that logs the exception text through outputLog.
 * Most handlers either forward their arguments straight to the GameClient method of the same
 * purpose, or first unmarshal a native struct from a pointer and update cached state (friend
 * lists, generals, player fields, chat history, dialogs, quests) before notifying that method.
 * Friend search depends on call order: a result command sets a flag that makes the next item
 * command discard the previous results. Dialog commands can be queued in wait_dialogs_ instead of
 * being shown at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class GameClientAdapter
{

    #region Config
    /// <summary>
    /// The attribute marks this static method as a callback native code may invoke through the
    /// TReceieveConfigFileFormServer delegate type; a server push is always forwarded as
    /// EActConfigUpdateType.Req_Update.
    /// </summary>
    [MonoPInvokeCallback(typeof(ClientImport.TReceieveConfigFileFormServer))]
    static void ReceieveConfigFileFormServer(int client_id, [MarshalAs(UnmanagedType.LPStr)]String file_name, int file_version, [MarshalAs(UnmanagedType.LPStr)]String file_content)
    {
        try
        {
            // The local is named like its type; in the catch blocks, where this local is out of
            // scope, GameClient.EGameLogLevel resolves to the type.
            GameClient GameClient = getGameClient(client_id);
            // A null client means the id is unknown to getGameClient; the callback is dropped
            // without logging.
            if (GameClient == null)
            {
                return;
            }
            GameClient.ReceieveConfigFileFormServer(EActConfigUpdateType.Req_Update, file_name, file_version, file_content);
        }
        catch (Exception e)
        {
            // This region's handlers log failures at EGameLogLevel_Normal; the handlers after it
            // use EGameLogLevel_0.
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }

    static void HandleBuyDailyDiscountItemCmd(int client_id, int item_index, int i_ret)
    {
        try
        {
            GameClient GameClient = getGameClient(client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.HandleBuyDailyDiscountItemCmd(item_index, i_ret);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, e.ToString());
        }
    }
    #endregion

    #region Friend

    /// <summary>
    /// First step of a friend search. Any result other than ESearchFriendResult_Not_Exist sets
    /// search_flag_ so the next HandleSearchFriendItemCmd replaces the old result set. Not_Exist
    /// leaves the flag alone, so the previous search results stay in searched_players_.
    /// </summary>
    static void HandleSearchFriendResultCmd(int local_client_id, int result)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            if (result != (int)GameClient.ESearchFriendResult.ESearchFriendResult_Not_Exist)
            {
                GameClient.friend_sys_.search_flag_ = true;
            }
            GameClient.HandleSearchFriendResultCmd(result);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Receives one search hit at a time; hits accumulate in searched_players_ until a later result
    /// command sets search_flag_ again.
    /// </summary>
    static void HandleSearchFriendItemCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            // Only the first item after an armed result clears the previous results. Clearing the
            // flag here lets later items of the same search add to the set instead of wiping it
            // each time.
            if (GameClient.friend_sys_.search_flag_)
            {
                GameClient.friend_sys_.searched_players_.Clear();
                GameClient.friend_sys_.search_flag_ = false;
            }           
            // Copies the native struct at info into a managed SPlayerFriendInfo; the null check
            // below returns without storing anything.
            GameClient.SPlayerFriendInfo searchInfo = (GameClient.SPlayerFriendInfo)Marshal.PtrToStructure(info, typeof(GameClient.SPlayerFriendInfo));
            if(searchInfo == null)
            	return;
            // Keyed by name_, so a second hit with the same name overwrites the first. No UI
            // handler is called per item here.
            GameClient.friend_sys_.searched_players_[searchInfo.name_] = searchInfo;
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }    

    /// <summary>
    /// Appends an incoming friend request. Nothing checks for duplicates, so the same player sent
    /// twice appears twice in friend_requests_.
    /// </summary>
    static void HandleAddApplyInfoCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            // This handler adds the unmarshalled value without the null check the other friend
            // handlers perform.
            GameClient.SPlayerFriendInfo searchInfo = (GameClient.SPlayerFriendInfo)Marshal.PtrToStructure(info, typeof(GameClient.SPlayerFriendInfo));            
            GameClient.friend_sys_.friend_requests_.Add(searchInfo);
            GameClient.HandleAddApplyInfoCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Removes the request whose friend_db_id_ equals p_id, then notifies the UI whether or not a
    /// match was found.
    /// </summary>
    static void HandleDelApplyInfoCmd(int local_client_id, Int64 p_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            foreach (GameClient.SPlayerFriendInfo info in GameClient.friend_sys_.friend_requests_)
            {
                if (info.friend_db_id_ == p_id)
                {
                    // Removing from the collection being enumerated invalidates the foreach
                    // enumerator. The break right after the removal stops the loop before it
                    // advances again, and it also means only the first matching entry is removed.
                    GameClient.friend_sys_.friend_requests_.Remove(info);
                    break;
                }
            }
            GameClient.HandleDelApplyInfoCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Empties the whole request list before the UI is told, so the handler sees an empty list.
    /// </summary>
    static void HandleDelAllApplyInfoCmd(int local_client_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            
            GameClient.friend_sys_.friend_requests_.Clear();
            GameClient.HandleDelAllApplyInfoCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Adds a new friend, keeps friends_ sorted by the elements' own comparison, and drops the
    /// first entry in friend_recommends_ with the same name so the new friend is no longer
    /// suggested.
    /// </summary>
    static void HandleAddFriendInfoCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.SPlayerFriendInfo searchInfo = (GameClient.SPlayerFriendInfo)Marshal.PtrToStructure(info, typeof(GameClient.SPlayerFriendInfo));
            if(searchInfo == null)
            	return;
            GameClient.friend_sys_.friends_.Add(searchInfo);
            // Re-sorting after each single add keeps friends_ in order for every reader between
            // callbacks.
            GameClient.friend_sys_.friends_.Sort();
            for (int i = 0; i < GameClient.friend_sys_.friend_recommends_.Count; ++i)
            {
                // Matching is by name_, not by database id. The cast to String makes this a string
                // value comparison rather than a reference comparison.
                if (searchInfo.name_ == (String)GameClient.friend_sys_.friend_recommends_[i].name_)
                {
                    GameClient.friend_sys_.friend_recommends_.RemoveAt(i);
                    break;
                }
            }
            GameClient.HandleAddFriendInfoCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Removes the first friend whose friend_db_id_ matches, re-sorts, and passes the id to the UI.
    /// An unknown id leaves the list unchanged but the UI is still called.
    /// </summary>
    static void HandleDelFriendInfoCmd(int local_client_id, Int64 friend_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }

            foreach (GameClient.SPlayerFriendInfo info in GameClient.friend_sys_.friends_)
            {
                if (info.friend_db_id_ == friend_id)
                {
                    // As in HandleDelApplyInfoCmd, the break that follows is what keeps this
                    // removal inside foreach from touching an invalidated enumerator.
                    GameClient.friend_sys_.friends_.Remove(info);
                    break;
                }
            }
            GameClient.friend_sys_.friends_.Sort();
            GameClient.HandleDelFriendInfoCmd(friend_id);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Replaces an existing friend entry matched by name_. If no entry has that name, nothing is
    /// added, yet the UI is still notified with the name.
    /// </summary>
    static void HandleUpdateFriendInfoCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.SPlayerFriendInfo searchInfo = (GameClient.SPlayerFriendInfo)Marshal.PtrToStructure(info, typeof(GameClient.SPlayerFriendInfo));
            if (searchInfo == null)
                return;
            for (int i = 0; i < GameClient.friend_sys_.friends_.Count; ++i)
            {
                GameClient.SPlayerFriendInfo OldInfo = (GameClient.SPlayerFriendInfo)GameClient.friend_sys_.friends_[i];
                if (OldInfo.name_ == searchInfo.name_)
                {
                    // Replaced in place without re-sorting, so the list order is kept only as long
                    // as the fields the sort uses don't change.
                    GameClient.friend_sys_.friends_[i] = searchInfo;
                    break;
                }
            }
            GameClient.HandleUpdateFriendInfoCmd(searchInfo.name_);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Upserts a recent contact by name_. A match is replaced in place; otherwise the contact is
    /// appended and the list re-sorted. Either way the UI gets the name.
    /// </summary>
    static void HandleUpdateRecentContactsCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.SPlayerFriendInfo searchInfo = (GameClient.SPlayerFriendInfo)Marshal.PtrToStructure(info, typeof(GameClient.SPlayerFriendInfo));
            if (searchInfo == null)
                return;
            // Set when an existing entry was replaced, so the add-and-sort branch below runs only
            // for new names.
            Boolean foud_flag = false;
            for (int i = 0; i < GameClient.friend_sys_.recent_contacts_.Count; ++i)
            {
                GameClient.SPlayerFriendInfo OldInfo = (GameClient.SPlayerFriendInfo)GameClient.friend_sys_.recent_contacts_[i];
                if (OldInfo.name_ == searchInfo.name_)
                {
                    GameClient.friend_sys_.recent_contacts_[i] = searchInfo;
                    foud_flag = true;
                    break;
                }
            }
            if (!foud_flag)
            {
                GameClient.friend_sys_.recent_contacts_.Add(searchInfo);
                GameClient.friend_sys_.recent_contacts_.Sort();
            }
            GameClient.HandleUpdateRecentContactsCmd(searchInfo.name_);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Same upsert-by-name pattern as recent contacts, applied to qq_friends_. The UI callback is
    /// skipped unless the incoming record asks for a refresh.
    /// </summary>
    static void HandleUpdateQQFriendsCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.SPlayerFriendInfo searchInfo = (GameClient.SPlayerFriendInfo)Marshal.PtrToStructure(info, typeof(GameClient.SPlayerFriendInfo));
            if (searchInfo == null)
                return;
            Boolean search_flag = false;
            for (int i = 0; i < GameClient.friend_sys_.qq_friends_.Count; ++i)
            {
                GameClient.SPlayerFriendInfo OldInfo = (GameClient.SPlayerFriendInfo)GameClient.friend_sys_.qq_friends_[i];
                if (OldInfo.name_ == searchInfo.name_)
                {
                    GameClient.friend_sys_.qq_friends_[i] = searchInfo;
                    search_flag = true;
                    break;
                }
            }
            if (!search_flag)
            {
                GameClient.friend_sys_.qq_friends_.Add(searchInfo);
                GameClient.friend_sys_.qq_friends_.Sort();
            }

            // With need_refresh other than 1, the list is still updated silently. This lets a
            // batch of records be stored and only the flagged one trigger the UI.
            if (searchInfo.need_refresh == 1)
            {
                GameClient.HandleUpdateQQFriendsCmd(searchInfo.name_);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }    
    #endregion

    #region General

    /// <summary>
    /// Upserts one general record matched by m_usGeneral. A new general is appended without
    /// sorting, and the UI is always called with that key.
    /// </summary>
    static void HandleGeneralUpdateInfoCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            // This handler has no null check on the unmarshalled value before it is compared and
            // stored.
            GameClient.General generalInfo = (GameClient.General)Marshal.PtrToStructure(info, typeof(GameClient.General));
            Boolean search_flag = false;
            for (int i = 0; i < GameClient.general_sys_.m_sGenerals.Count; ++i)
            {
                GameClient.General OldInfo = (GameClient.General)GameClient.general_sys_.m_sGenerals[i];
                if (OldInfo.m_usGeneral == generalInfo.m_usGeneral)
                {
                    GameClient.general_sys_.m_sGenerals[i] = generalInfo;
                    search_flag = true;
                    break;
                }
            }
            if (!search_flag)
            {
                GameClient.general_sys_.m_sGenerals.Add(generalInfo);
            }

            GameClient.HandleGeneralUpdateInfoCmd(generalInfo.m_usGeneral);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }    


    /// <summary>
    /// Forwards the general result codes unchanged; no cached state changes here.
    /// </summary>
    static void HandleGeneralRstCmd(int local_client_id, int nGeneral, int nRst)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.HandleGeneralRstCmd(nGeneral, nRst);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Forwards the automatic-result notification (general, old stage, current state) unchanged.
    /// </summary>
    static void HandleGeneralAutoRstCmd(int local_client_id, int nGeneral, int nOldStage, int nCurState)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.HandleGeneralAutoRstCmd(nGeneral, nOldStage, nCurState);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    #endregion

    #region BaoMiHe

    /// <summary>
    /// Replaces the whole general list with nSize records read from an array of native pointers.
    /// The array is marshalled with SizeConst 200.
    /// </summary>
    static void HandleRefreshGeneralCmd(int local_client_id, int nSize, [MarshalAs(UnmanagedType.LPArray, SizeConst = 200)]IntPtr[] info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }

            // Clearing first makes this a full refresh rather than a merge, so generals absent
            // from the new batch disappear. With nSize 0 the list ends up empty and the UI is told
            // 0.
            GameClient.general_sys_.m_sGenerals.Clear();
            // If nSize is larger than the array, info[i] throws. The catch logs it, the list keeps
            // the records read so far, and HandleRefreshGeneralCmd is not called.
            for (int i = 0; i < nSize; i++)
            {
                GameClient.General generalInfo = (GameClient.General)Marshal.PtrToStructure(info[i], typeof(GameClient.General));
                GameClient.general_sys_.m_sGenerals.Add(generalInfo);
            }

            GameClient.HandleRefreshGeneralCmd(nSize);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Passes nType through unchanged; no cached state changes here.
    /// </summary>
    static void HandleRefreshSouthCmd(int local_client_id, int nType)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }

            GameClient.HandleRefreshSouthCmd(nType);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    #endregion


    #region Farm

    /// <summary>
    /// Forwards the player database id of the farm to refresh; nothing is cached here.
    /// </summary>
    static void HandleRefreshFarmCmd(int local_client_id, int palyer_db_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.HandleRefreshFarmCmd(palyer_db_id);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Caches both seed counts on player_ before the UI callback, so the handler can read either
    /// the arguments or the player fields.
    /// </summary>
    static void HandleRefreshSeedInfoCmd(int local_client_id, int normal_seed, int advance_seed)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.player_.noraml_farm_seed_ = normal_seed;
            GameClient.player_.advance_farm_seed_ = advance_seed;
            GameClient.HandleRefreshSeedInfoCmd(normal_seed, advance_seed);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    #endregion

    #region AntiAddication
    /// <summary>
    /// Stores the prevention flag and total seconds on the client first, so anything reading
    /// m_ucSended or m_nTotalSec during the callback sees the new values.
    /// </summary>
    static void HandleUpdatePreventionInfoCmd(int local_client_id, byte ucSended, int nTotalSec)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }

            GameClient.m_ucSended = ucSended;
            GameClient.m_nTotalSec = nTotalSec;

            GameClient.HandleUpdatePreventionInfoCmd(ucSended, nTotalSec);

        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    #endregion

    #region Chat

    /// <summary>
    /// Turns a native SChatInfo into a ChatMessage, records it in chat_system_, and then raises
    /// HandleAddChatMessage. The record is added before the UI hears about it, so the history
    /// already contains the message.
    /// </summary>
    static void HandleChatMessageCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.SChatInfo chat_info = (GameClient.SChatInfo)Marshal.PtrToStructure(info, typeof(GameClient.SChatInfo));

            ChatMessage one_message = new ChatMessage();
            // Chat type and subtype arrive as plain integers and are cast straight to the enums; a
            // value with no named member still passes through.
            one_message.chat_type_ = (EChatType)chat_info.chat_type_;
            one_message.sub_type_ = (EChatSubType)chat_info.sub_type_;
            one_message.src_id_ = chat_info.src_id_;
            one_message.src_name_ = chat_info.src_name_;
            one_message.src_level_ = chat_info.src_level_;
            one_message.src_head_icon_ = chat_info.src_head_icon_;
            one_message.src_vip_level_ = chat_info.src_vip_level_;
            one_message.time_ = chat_info.time_;
            one_message.file_id_ = chat_info.file_id_;
            one_message.file_time_ = chat_info.file_time_;
            // A chat line from the server always becomes exactly one TextBlock holding the raw
            // content. Links and other block kinds are built only by the world-show handlers
            // below.
            one_message.message_block_ = new List<BaseBlock>();

            TextBlock text_block = new TextBlock(GameClient);
            text_block.str_content_ = chat_info.content_;

            one_message.message_block_.Add(text_block);

            GameClient.chat_system_.addChatRecord(one_message);

            GameClient.HandleAddChatMessage(one_message);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }

    }

    /// <summary>
    /// Unmarshals an SChatPlayer and passes it to the client; nothing is cached here.
    /// </summary>
    static void HandlePlayerBaseInfoCmd(int local_client_id, IntPtr info)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.SChatPlayer info_0 = (GameClient.SChatPlayer)Marshal.PtrToStructure(info, typeof(GameClient.SChatPlayer));
            GameClient.HandlePlayerBaseInfoCmd(info_0);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    #endregion

    #region VIP

    /// <summary>
    /// Logs the new VIP level, stores it on player_, then notifies.
    /// </summary>
    static void HandleVipChangeCmd(int local_client_id, int vip_level)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleVipChangeCmd {0}", vip_level));
            GameClient.player_.player_vip_level_ = vip_level;
            GameClient.HandleVipChangeCmd(vip_level);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    #endregion

    #region sign
    /// <summary>
    /// Stores the three sign-in values on player_ before the UI callback, in the same order as the
    /// arguments.
    /// </summary>
    static void HandleSignInCmd(int local_client_id, int sign_today, int vip_reward, int sign_num)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleSignInCmd {0},{1},{2}", sign_today, vip_reward, sign_num));
            GameClient.player_.sign_today_ = sign_today;
            GameClient.player_.sign_vip_reward_ = vip_reward;
            GameClient.player_.sign_num_ = sign_num;
            GameClient.HandleSignInCmd(sign_today, vip_reward, sign_num);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    #endregion

    #region recharge
    /// <summary>
    /// Plain notification with no payload; any follow-up state arrives through other commands.
    /// </summary>
    static void HandleBuyRechargeItemOkCmd(int local_client_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.HandleBuyRechargeItemOkCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Builds a system chat line announcing an item shown by a player. player_name arrives as a
    /// wide string (LPWStr) and is run through transToUTF8 before it is stored.
    /// </summary>
    static void HandleWorldShowItemCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)] String player_name, int item_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            ChatMessage one_message = new ChatMessage();
            one_message.chat_type_ = EChatType.EChatType_System;
            one_message.sub_type_ = EChatSubType.EChatSubType_System;
            one_message.src_name_ = GameClient.transToUTF8(player_name);
            one_message.message_block_ = new List<BaseBlock>();

            // The item becomes a single LinkBlock of type ELinkType_Item whose content is the id
            // in decimal, e.g. item_id 1203 gives "1203". src_id_, time_ and the other sender
            // fields are left at their defaults.
            LinkBlock link_block = new LinkBlock(GameClient);
            link_block.linkType_ = (int)ELinkType.ELinkType_Item;
            link_block.str_content_ = item_id.ToString();
            one_message.message_block_.Add(link_block);

            GameClient.chat_system_.addChatRecord(one_message);

            GameClient.HandleAddChatMessage(one_message);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Same as HandleWorldShowItemCmd except the link type is ELinkType_Card and the content is the
    /// card id.
    /// </summary>
    static void HandleWorldShowCardCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)] String player_name, int card_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            ChatMessage one_message = new ChatMessage();
            one_message.chat_type_ = EChatType.EChatType_System;
            one_message.sub_type_ = EChatSubType.EChatSubType_System;
            one_message.src_name_ = GameClient.transToUTF8(player_name);
            one_message.message_block_ = new List<BaseBlock>();

            LinkBlock link_block = new LinkBlock(GameClient);
            link_block.linkType_ = (int)ELinkType.ELinkType_Card;
            link_block.str_content_ = card_id.ToString();
            one_message.message_block_.Add(link_block);

            GameClient.chat_system_.addChatRecord(one_message);

            GameClient.HandleAddChatMessage(one_message);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Logs and forwards the daily reset; this adapter clears no counters itself.
    /// </summary>
    static void HandleResetDailyCounterCmd(int local_client_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleResetDailyCounterCmd"));
            GameClient.HandleResetDailyCounterCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    #region dialog

    /// <summary>
    /// Either shows a dialog now or queues it as a WaitDialog. It is queued when anything is
    /// already waiting, or when a referenced unit (unit_id or context_id, each only if above 0) is
    /// missing or in state GUS_Removed. Otherwise HandleDialog runs at once.
    /// </summary>
    static void HandleDialogCmd(int local_client_id, GameClient.SDialogData dialog_data, int unit_id, int context_id, Byte type)
    {
        try
        {            
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleDialog: {0},[{1}],{2},{3}", 
                dialog_data.dialog_sid_, dialog_data.contextStr_, unit_id, context_id));
            Boolean show = true;
            // Queuing behind any pending dialog keeps dialogs in arrival order: a new one never
            // overtakes one already waiting, even if it could be shown now.
            if (GameClient.wait_dialogs_.Count > 0)
            {
                show = false;
            }   

            // Ids of 0 or below skip the lookup. For example, with an empty queue, unit_id 5
            // active and context_id 0, the dialog is shown.
            if (show && unit_id > 0)
            {
                GameClientUnit one_unit = GameClient.getGameUnit(unit_id);
                if (one_unit == null ||one_unit.client_state_ == (int)GameClient.GameUnitState.GUS_Removed)
                {
                    show = false;
                }
            }

            if (show && context_id > 0)
            {                
                GameClientUnit one_unit = GameClient.getGameUnit(context_id);
                if (one_unit == null || one_unit.client_state_ == (int)GameClient.GameUnitState.GUS_Removed)
                {
                    show = false;
                }
            }

            if (show)
            {
                GameClient.HandleDialog(dialog_data, unit_id, context_id, type);
            }
            else
            {
                // The queued entry keeps every argument so it can later be shown exactly as
                // received.
                WaitDialog wait_dialog = new WaitDialog();
                wait_dialog.unit_id_ = unit_id;
                wait_dialog.context_id_ = context_id;
                wait_dialog.type_ = type;
                wait_dialog.dialog_data_ = dialog_data;

                GameClient.wait_dialogs_.Add(wait_dialog);
            }
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    #endregion

    /// <summary>
    /// Forwards the card id and fragment change; no cached state changes here.
    /// </summary>
    static void HandleChangeCardFragmentCmd(int local_client_id, int card_sid, int change_num)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.HandleChangeCardFragment(card_sid, change_num);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Logs and forwards the used item and count.
    /// </summary>
    static void HandleUseItemCmd(int local_client_id, int item_sid, int item_count)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleUseItemCmd: {0}, {1}", item_sid, item_count));
            GameClient.HandleUseItem(item_sid, item_count);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Logs and forwards the sold item id.
    /// </summary>
    static void HandleSellItemCmd(int local_client_id, int item_sid)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleSellItemCmd: {0}", item_sid));
            GameClient.HandleSellItem(item_sid);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Logs the item id and forwards it with the result code.
    /// </summary>
    static void HandleBuyItemCmd(int local_client_id, int item_sid, int code)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleBuyItemCmd: {0}", item_sid));
            GameClient.HandleBuyItem(item_sid, code);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Logs and forwards; no item data comes with this command.
    /// </summary>
    static void HandleSellArtwareItemCmd(int local_client_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleSellArtwareItemCmd"));
            GameClient.HandleSellArtwareItem();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// The log line records only item_sid, while all three values are forwarded.
    /// </summary>
    static void HandleSynthEquipCmd(int local_client_id, int num, int item_sid, int synth_type)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleSynthEquipCmd: {0}", item_sid));
            GameClient.HandleSynthEquip(num,item_sid, synth_type);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Logs and forwards the item id.
    /// </summary>
    static void HandleMultilevelSynthEquipCmd(int local_client_id, int item_sid)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleMultilevelSynthEquipCmd: {0}", item_sid));
            GameClient.HandleMultilevelSynthEquip(item_sid);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Stores the normal and hard progress positions on player_. It makes no UI callback, so
    /// readers see the change only on their next read.
    /// </summary>
    public static void HandleFieldProgressCmd(int local_client_id, 
        int normal_scene_id, int normal_node_id, int hard_scene_id, int hard_node_id)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleFieldProgressCmd: {0} {1} {2} {3}", normal_scene_id, normal_node_id, hard_scene_id, hard_node_id));

            GameClient.player_.trank_scene_id_ = normal_scene_id;
            GameClient.player_.trunk_node_id_ = normal_node_id;
            GameClient.player_.hard_scene_id_ = hard_scene_id;
            GameClient.player_.hard_node_id_ = hard_node_id;
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// The wide-string name is passed through transToUTF8 once, and the converted value is used for
    /// both the log and the client.
    /// </summary>
    public static void HandleRandomNameCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)] String random_name)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            random_name = GameClient.transToUTF8(random_name);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleRandomNameCmd: {0} ", random_name));
            GameClient.HandleRandomName(random_name);
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Registers a quest as in progress under quest_sid_, replacing any entry with that key. When
    /// the quest has an achievement it also seeds a counter from the current achievement value,
    /// then notifies and logs.
    /// </summary>
    public static void HandleAddQuestCmd(int local_client_id, IntPtr ptr_quest)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            GameClient.SQuestData one_quest = (GameClient.SQuestData)Marshal.PtrToStructure(ptr_quest, typeof(GameClient.SQuestData));
            GameClient.PlayerQuest player_quest = new GameClient.PlayerQuest();
            player_quest.quest_data_ = one_quest;
            player_quest.quest_state_ = (int)GameClient.EQuestState.EQuestState_Processing;
            GameClient.quests_[one_quest.quest_sid_] = player_quest;
            // Only quests with achievement_id_ above 0 get a seeded counter here; other quests
            // wait for HandleQuestCountCmd.
            if (one_quest.achievement_id_ > 0)
            {
                GameClient.QuestCounter counter = new GameClient.QuestCounter();              
                // Achievement counters share the counters_ key space by offsetting the achievement
                // id with EQuestCounter_Achievement.
                int counter_id = one_quest.achievement_id_ + (int)GameClient.EQuestCounter.EQuestCounter_Achievement;
                int current_value = GameClient.getAchievement(one_quest.achievement_id_);
                // For these three achievements the counter is done or not done. E.g. a target of
                // 30 with a current value of 25 gives 0 of 1, and a current value of 30 gives 1 of
                // 1.
                if(one_quest.achievement_id_ == (int)GameClient.EAchievement.EAchievement_Prestige_Rank
                    || one_quest.achievement_id_ == (int)GameClient.EAchievement.EAchievement_Artifact_Rank
                    || one_quest.achievement_id_ == (int)GameClient.EAchievement.EAchievement_Level)
                {
                    counter.count_max_ = 1;
                    counter.count_ = current_value < player_quest.quest_data_.achievement_ ? 0 : 1;
                }
                else
                {
                    // Otherwise progress is the raw current value against the target, e.g. 4 of
                    // 10. The count is not capped at count_max_.
                    counter.count_max_ = one_quest.achievement_;
                    counter.count_ = current_value;
                }
                 
                player_quest.counters_[counter_id] = counter;
            }

            GameClient.HandleAddQuestCmd(one_quest);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleAddQuest: {0}", one_quest.quest_sid_));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());            
        }
    }

    /// <summary>
    /// Updates one counter and the state of a known quest. Ids not in quests_ are ignored without a
    /// log, which makes a count that arrives before its quest a no-op.
    /// </summary>
    public static void HandleQuestCountCmd(int local_client_id, int quest_sid, int count_id, int count, int count_max, int quest_state)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            if (!GameClient.quests_.ContainsKey(quest_sid))
            {
                return;
            }
            GameClient.PlayerQuest player_quest = (GameClient.PlayerQuest)GameClient.quests_[quest_sid];
            
            
            // A fresh counter replaces any earlier one under count_id instead of updating it in
            // place.
            GameClient.QuestCounter counter = new GameClient.QuestCounter();
            player_quest.counters_[count_id] = counter;

            player_quest.quest_state_ = quest_state;
            counter.count_ = count;
            counter.count_max_ = count_max;


            GameClient.HandleQuestCountCmd(player_quest.quest_data_, count_id, count, count_max, quest_state);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, String.Format("HandleQuestCount: {0} {1} {2} {3}", quest_sid, count_id, count, quest_state));
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());            
        }
    }

    /// <summary>
    /// Sets the state of a quest and notifies the client, logging before and after.
    /// </summary>
    public static void HandleQuestStateCmd(int local_client_id, int quest_sid, int quest_state)
    {
        try
        {
            GameClient GameClient = getGameClient(local_client_id);
            if (GameClient == null)
            {
                return;
            }
            // The timestamp is taken once, so the start and end log lines show the same time. The
            // hh pattern gives a 12-hour clock.
            String timeStr = DateTime.Now.ToString("yyyy年MM月dd日hh时mm分ss秒");
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "start HandleQuestState: " + quest_sid + " " + quest_state + " ," + timeStr);

            // The entry is read without a ContainsKey check, unlike HandleQuestCountCmd.
            GameClient.PlayerQuest player_quest = (GameClient.PlayerQuest)GameClient.quests_[quest_sid];
            player_quest.quest_state_ = quest_state;
            GameClient.HandleQuestStateCmd(player_quest, quest_state);
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, "end HandleQuestState: " + quest_sid + " " + quest_state + " ," + timeStr);
            
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
    /// <summary>
    /// Forwards the purchase success; no data accompanies it.
    /// </summary>
    public static void HandleBuyWarSoulSuccessCmd(int local_client_id)
    {
        try
        {
            GameClient gameClient = getGameClient(local_client_id);
            if (gameClient == null)
            {
                return;
            }
            gameClient.HandleBuyWarSoulSuccessCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }

    /// <summary>
    /// Forwards the purchase success; no data accompanies it.
    /// </summary>
    public static void HandleBuyCustomColorSuccessCmd(int local_client_id)
    {
        try
        {
            GameClient gameClient = getGameClient(local_client_id);
            if (gameClient == null)
            {
                return;
            }
            gameClient.HandleBuyCustomColorSuccessCmd();
        }
        catch (Exception e)
        {
            outputLog(GameClient.EGameLogLevel.EGameLogLevel_0, e.ToString());
        }
    }
}
