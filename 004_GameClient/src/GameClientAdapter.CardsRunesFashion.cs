/*
 * Takes card, rune, fashion, wings and system-state events from native code, each through a static
 * handler keyed by a local client id, and applies them to the matching GameClient. Every handler
 * looks up the client, returns quietly if there is none, updates a client-side store where it owns
 * one (card bag, rune bag, fashion bag, wings bag, show_runes_, close_system_), then calls the
 * client's handler of the same name. Some events come in several calls: a begin call stages data
 * in static fields such as accept_player_fashion or the god-card score collections, and later
 * calls use it or pass it on. A shown rune is built the same way, with one instance call and then
 * property calls until the last one posts a system chat message. Every handler catches all
 * exceptions and logs them at FATAL level, so a failure never reaches the native caller but can
 * leave an update half done.
 */
using System;
using System.Net.Sockets;


using System.Collections.Generic;
using UnityEngine;

using System.Runtime.InteropServices;
using static GameClient;



using System.Security.Cryptography;






using System.Reflection.Emit;

    internal partial class GameClientAdapter
    {
        /// <summary>
        /// Copies a native SGameCard into a managed GameCard. It resolves the card data and default
        /// skill, reads up to four rank skills and six equips through the struct's pointer arrays,
        /// puts the card in the bag, names it and gives it an empty fate table. The client handler
        /// is told only about non-player cards.
        /// </summary>
        private static void HandleAddCardCmd(int local_client_id, IntPtr card_ptr)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }


                // A zero pointer cannot be marshaled, so the call ends here without a log line
                // instead of throwing into the FATAL handler.
                if (card_ptr == IntPtr.Zero)
                {
                    return;
                }


                // Only the top-level struct is copied here; the pskills_ and pequips_ entries are
                // still native pointers and are marshaled one by one below.
                GameClient.SGameCard pcard = (GameClient.SGameCard)Marshal.PtrToStructure(card_ptr, typeof(GameClient.SGameCard));

                GameCard g_card = new GameCard();
                g_card.game_card_ = pcard;
                g_card.card_data_ = client.getCardData(pcard.card_sid_);

                g_card.defualt_skill_ = new GameClient.UnitSkill();
                g_card.defualt_skill_.flag_ = 0;
                g_card.defualt_skill_.skill_data_ = client.getSkillData(pcard.default_skill_id_, 255);

                g_card.official_rank_skill_ = new Dictionary<int, GameClient.UnitSkill>();

                // The loop runs from ESkillSlot_1 while the slot's integer value is below 4, and
                // that integer value becomes the dictionary key. For example, a skill read in the
                // slot with value 2 is stored under key 2.
                for (GameClient.ESkillSlot i = GameClient.ESkillSlot.ESkillSlot_1; (int)i < 4; i++)
                {
                    // An empty slot adds no entry, so official_rank_skill_ holds only filled slots
                    // and readers must allow a missing key.
                    if (g_card.game_card_.pskills_[(int)i] == IntPtr.Zero)
                    {
                        continue;
                    }


                    GameClient.SUnitSkill skill = (GameClient.SUnitSkill)Marshal.PtrToStructure(g_card.game_card_.pskills_[(int)i], typeof(GameClient.SUnitSkill));


                    // A skill whose data pointer is zero is dropped as well, because getSSkillData
                    // is handed that raw pointer.
                    if (skill.pskill_data_ == IntPtr.Zero)
                        continue;

                    GameClient.UnitSkill userskill = new GameClient.UnitSkill();

                    userskill.flag_ = skill.flag_;
                    userskill.skill_data_ = client.getSSkillData(skill.pskill_data_);

                    // Each slot value is visited once, so Add never meets a key twice here.
                    g_card.official_rank_skill_.Add((int)i, userskill);
                }

                g_card.equips_ = new List<GameClient.Equip>();

                // The equip list keeps only non-empty slots, in class order from
                // EEquipClass_Weapon up to value 5, so a list index is not the equip class. For
                // example, if only the weapon slot and the slot with value 3 are filled, the list
                // has two items and the second one came from value 3.
                for (EEquipClass j = EEquipClass.EEquipClass_Weapon; (int)j < 6; j++)
                {
                    if (g_card.game_card_.pequips_[(int)j] == IntPtr.Zero)
                    {
                        continue;
                    }

                    GameClient.SEquip seq = (GameClient.SEquip)Marshal.PtrToStructure(g_card.game_card_.pequips_[(int)j], typeof(GameClient.SEquip));


                    GameClient.Equip equip = new GameClient.Equip();

                    equip.id_ = seq.id_;
                    equip.level_ = seq.level_;
                    equip.star_ = seq.star_;
                    equip.level_full_ = seq.level_full_;
                    equip.star_full_ = seq.star_full_;
                    equip.exp_ = seq.exp_;

                    // Attributes come from the native struct's own getAttrs helper and are not
                    // copied field by field.
                    equip.attrs_ = seq.getAttrs();

                    g_card.equips_.Add(equip);
                }

                // The card enters the bag before its display name and fate table are set below.
                client.card_bag_.addGameCard(g_card);

                // A player card shows the player's name; any other card uses the name stored in
                // its card data.
                if (client.isPlayerCard(g_card.card_data_))
                {
                    g_card.cardName_ = client.player_.playerName_;
                }
                else
                {
                    g_card.cardName_ = g_card.card_data_.cardName_;
                }

                // The fate table starts empty here and is filled later by handleFateActiveCmd.
                g_card.fate_data = new Dictionary<int, int>();

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAddCard: {0} {1} {2} {3}", new object[] { pcard.card_sid_, pcard.card_level_, pcard.card_star_level_, pcard.card_official_rank_ }));

                // The same isPlayerCard test as above decides this too, so a player card is added
                // to the bag without the client handler being called.
                if (!client.isPlayerCard(g_card.card_data_))
                {
                    client.HandleAddCardCmd(pcard);
                }
            }
            catch (System.Exception ex)
            {
                // If an exception happens after addGameCard, the card stays in the bag even though
                // the client handler was never called.
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }


        /// <summary>
        /// Records a fate level for one index on a card already in the bag, then notifies the
        /// client. A card id not found in the bag is ignored, and then the client is not notified.
        /// </summary>
        public static void handleFateActiveCmd(int local_client_id, int card_id, int index, int level)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }


                GameCard g_card = client.card_bag_.getGameCard(card_id);
                if (g_card == null)
                {
                    return;
                }

                // This covers a card whose fate_data is still null, so the table can be written
                // without a null check elsewhere.
                if (g_card.fate_data == null)
                {
                    g_card.fate_data = new Dictionary<int, int>();
                }

                // A repeated index overwrites the old level instead of making Add throw. For
                // example, index 2 set to level 3 and later to level 5 leaves {2: 5}.
                if (g_card.fate_data.ContainsKey(index))
                {
                    g_card.fate_data[index] = level;
                }
                else
                {
                    g_card.fate_data.Add(index, level);
                }

                client.HandleFateActiveCmd(card_id, index, level);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Pure forward: the adapter keeps no general state, and field_id and state pass through
        /// unchanged.
        /// </summary>
        public static void HandleChangeGeneralState(int local_client_id, int field_id, int state)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.HandleChangeGeneralState(field_id, state);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Pure forward with no arguments besides the client lookup.
        /// </summary>
        public static void HandleResetGeneralState(int local_client_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.HandleResetGeneralState();
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Removes the card from the bag, logs the id, then notifies the client.
        /// </summary>
        private static void HandleDelCardCmd(int local_client_id, int card_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                GameCard g_card = client.card_bag_.getGameCard(card_id);


                // The bag is updated before the client handler runs, so that handler already sees
                // the card gone.
                client.card_bag_.removeGameCard(card_id);


                // The id is joined into the format string itself, and the argument array is empty.
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleDelCardCmd " + card_id, new object[] { }));

                client.HandleDelCardCmd(card_id);

            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The adapter changes no local state for equipping a card; the formation and slot go
        /// straight to the client handler.
        /// </summary>
        private static void HandleEquipCardCmd(int local_client_id, byte army_formation_id, int card_id, byte slot_id)
        {
            try
            {

                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }


                // The id and slot are joined with no separator. For example, card 12 in slot 3
                // logs as "HandleEquipCardCmd 123".
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleEquipCardCmd " + card_id + slot_id, new object[] { }));


                client.HandleEquipCardCmd(army_formation_id, card_id, slot_id);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Like equipping, unequipping leaves local state to the client handler; only the formation
        /// and slot are passed on.
        /// </summary>
        private static void HandleUnequipCardCmd(int local_client_id, byte army_formation_id, byte slot_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }


                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUnequipCardCmd " + slot_id, new object[] { }));

                client.HandleUnequipCardCmd(army_formation_id, slot_id);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The rune instance is stored in the rune bag first, then the same fields are forwarded,
        /// so the client handler can read it back from the bag.
        /// </summary>
        private static void HandleAddRuneInstCmd(int local_client_id, int rune_id, byte color, byte level, byte prefix_id, byte number, byte suit, int gen_timer)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.rune_bag_.AddRuneInst(rune_id, color, level, prefix_id, number, suit, gen_timer);


                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleAddRuneInstCmd " + rune_id, new object[] { }));


                client.HandleAddRuneInstCmd(rune_id, color, level, prefix_id, number, suit, gen_timer);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Stages a rune that another player has shown, keyed by that player's converted name, with
        /// inst_id_ 0. Assigning through the indexer replaces any earlier entry for the same name,
        /// so a new show starts without old properties. The properties arrive later through
        /// ThandleAddShowRunePropCmd.
        /// </summary>
        private static void ThandleAddShowRuneInstCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)] String player_name, byte color, byte level, byte prefix_id, byte number, byte suit)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                RuneInst rune = new RuneInst();
                rune.inst_id_ = 0;
                rune.color_ = color;
                rune.level_ = level;
                rune.prefix_id_ = prefix_id;
                rune.number_ = number;
                rune.suit_ = suit;

                // The wide-string name goes through transToUTF8 before it is used as a key; the
                // property handler converts the same way, so the two calls find the same entry.
                string uft8name = client.transToUTF8(player_name);
                client.show_runes_[uft8name] = rune;
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Adds one property to a shown rune. Type 0 sets the main property, type 1 the prefix
        /// property, and type 2 appends one more property; any other type changes nothing. When
        /// lastone is 1, a system chat message linking to the rune is posted.
        /// </summary>
        private static void ThandleAddShowRunePropCmd(int local_client_id, [MarshalAs(UnmanagedType.LPWStr)] String player_name, byte type, byte prop_index, float value, int lastone)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                string uft8name = client.transToUTF8(player_name);
                // Only the first part of the name before an underscore is used, as the chat
                // sender. For example, a key "abc_7" gives the sender "abc", while the link keeps
                // the full key.
                string[] arr_1 = uft8name.Split('_');

                // A property for a name with no staged rune is logged and dropped, and no chat
                // message is sent even if lastone is 1.
                if (!client.show_runes_.ContainsKey(uft8name))
                {
                    outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("show rune error! no this named player show rune!", new object[] { }));
                    return;
                }

                RuneInst rune = client.show_runes_[uft8name];

                if (rune == null)
                {
                    return;
                }

                // Main and prefix properties are single slots that a repeat call overwrites, but
                // type 2 adds an entry every time. For example, three type-2 calls leave three
                // appended properties.
                if (type == 0)
                {
                    if (rune.main_prop_ == null)
                    {
                        rune.main_prop_ = new RuneProp();
                    }

                    rune.main_prop_.type_ = type;
                    rune.main_prop_.prop_index_ = prop_index;
                    rune.main_prop_.value_ = value;
                }
                else if (type == 1)
                {
                    if (rune.prefix_prop_ == null)
                    {
                        rune.prefix_prop_ = new RuneProp();
                    }
                    rune.prefix_prop_.type_ = type;
                    rune.prefix_prop_.prop_index_ = prop_index;
                    rune.prefix_prop_.value_ = value;
                }
                else if (type == 2)
                {
                    RuneProp tmp = new RuneProp();
                    tmp.type_ = type;
                    tmp.prop_index_ = prop_index;
                    tmp.value_ = value;
                    rune.append_prop_.Add(tmp);
                }

                // if lastone send msg to system chat
                if (lastone == 1)
                {
                    // The message is a system-type chat entry with one link block of link type 2.
                    // That block carries the full converted name, the same string that keys
                    // show_runes_.
                    ChatMessage msg = new ChatMessage();

                    msg.chat_type_ = EChatType.EChatType_System;
                    msg.sub_type_ = EChatSubType.EChatSubType_System;
                    msg.src_name_ = arr_1[0];

                    msg.message_block_ = new List<BaseBlock>();

                    LinkBlock block = new LinkBlock(client);
                    block.linkType_ = 2;
                    block.str_content_ = uft8name;

                    msg.message_block_.Add(block);

                    // The message is stored in the chat history first and then passed to the
                    // client handler.
                    client.chat_system_.addChatRecord(msg);

                    client.HandleAddChatMessage(msg);
                }
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Only logs and forwards; the rune bag is not changed when a rune is equipped on a card.
        /// </summary>
        private static void HandleEquipRuneInstCmd(int local_client_id, int rune_id, int card_sid, byte equip_slot)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleEquipRuneInst " + rune_id, new object[] { }));

                client.HandleEquipRuneInstCmd(rune_id, card_sid, equip_slot);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Pure forward; any automatic equip choice is left to the client handler.
        /// </summary>
        private static void HandleEquipAutoRuneInstCmd(int local_client_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.HandleEquipAutoRuneInstCmd();
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The card and slot are logged as two separate format arguments, then forwarded without
        /// changing the rune bag.
        /// </summary>
        private static void HandleUnequipRuneInstCmd(int local_client_id, int card_sid, byte equip_slot)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }


                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleUnequipRuneInst {0},{1}", card_sid, equip_slot));

                client.HandleUnequipRuneInstCmd(card_sid, equip_slot);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Removes the rune from the bag before the client handler runs, the same order used for
        /// card deletion.
        /// </summary>
        private static void HandleDelRuneInstCmd(int local_client_id, int rune_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }


                client.rune_bag_.RemoveRuneInst(rune_id);


                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleDelRuneInst " + rune_id, new object[] { }));


                client.HandleDelRuneInstCmd(rune_id);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The property change is applied in the rune bag first, then the same values are
        /// forwarded.
        /// </summary>
        private static void HandleRunePropAddCmd(int local_client_id, int rune_id, byte type, byte prop_index, float value)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.rune_bag_.HandleRuneProp(rune_id, type, prop_index, value);

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleRunePropAddCmd " + rune_id, new object[] { }));

                client.HandleRunePropAddCmd(rune_id, type, prop_index, value);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The new experience value replaces the bag's value before the client handler sees the
        /// change.
        /// </summary>
        private static void HandleRuneExpChangeCmd(int local_client_id, int rune_id, int cur_exp)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.rune_bag_.HandleRuneExp(rune_id, cur_exp);

                client.HandleRuneExpChange(rune_id, cur_exp);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Selling leaves the rune bag untouched here; only a log line and a forward happen.
        /// </summary>
        private static void HandleSellRuneInstCmd(int local_client_id, int rune_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSellRuneInstCmd " + rune_id, new object[] { }));

                client.HandleSellRuneInstCmd(rune_id);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The bag gets the new level and color, while level_change goes only to the client
        /// handler.
        /// </summary>
        private static void HandleRuneInstStrengthenCmd(int local_client_id, int rune_id, byte level, byte color, int level_change)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.rune_bag_.HandleRuneInstStrengthen(rune_id, level, color);

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleRuneInstStrengthenCmd " + rune_id, new object[] { }));

                client.HandleRuneInstStrengthenCmd(rune_id, level, color, level_change);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The bag stores the new star, and old_star goes only to the client handler, which can
        /// then compare the two.
        /// </summary>
        private static void HandleRuneStarUpCmd(int local_client_id, int rune_id, byte star, int old_star)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.rune_bag_.HandleRuneStar(rune_id, star);

                client.HandleRuneStarUpCmd(rune_id, star, old_star);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// The SizeConst of 10 makes both arrays exactly ten long. All ten pairs are copied,
        /// including zero entries, and ids[i] stays paired with nums[i] by position in the two
        /// lists.
        /// </summary>
        private static void HandleRuneExplodeCmd(int local_client_id
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] ids
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] nums)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                List<int> id_list = new List<int>();
                List<int> num_list = new List<int>();

                for (int i = 0; i < 10; ++i)
                {
                    id_list.Add(ids[i]);
                    num_list.Add(nums[i]);
                }

                client.HandleRuneExplode(id_list, num_list);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// As with explode, all ten property/value pairs are copied in order with no filtering, and
        /// props[i] matches values[i].
        /// </summary>
        private static void HandleRuneRecastCmd(int local_client_id, int rune_id
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] int[] props
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] float[] values)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                List<int> prop_list = new List<int>();
                List<float> value_list = new List<float>();
                for (int i = 0; i < 10; ++i)
                {
                    prop_list.Add(props[i]);
                    value_list.Add(values[i]);
                }

                client.HandleRuneRecast(rune_id, prop_list, value_list);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        /// <summary>
        /// Pure forward of the selected rune id.
        /// </summary>
        private static void HandleRuneRecastSelectCmd(int local_client_id, int rune_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                client.HandleRuneRecastSelect(rune_id);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        //idip csharp function
        private static void HandleIDIPForbiddenCmd(int local_client_id, int count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] items)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                // The list is cleared first, so each call replaces the whole set. count is clamped
                // to the 100 marshaled pointers; for example, 150 reads 100 entries, and a count
                // of zero or less leaves the list empty.
                client.idip_forbid_system_.Clear();

                if (count > 100)
                {
                    count = 100;
                }

                for (int i = 0; i < count; i++)
                {
                    // Each pointer is copied into its own IDIPForbiddenSystem value before it is
                    // added.
                    GameClient.IDIPForbiddenSystem system = (GameClient.IDIPForbiddenSystem)Marshal.PtrToStructure(items[i], typeof(GameClient.IDIPForbiddenSystem));
                    client.idip_forbid_system_.Add(system);
                }
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleIDIPForbidden", new object[] { }));

                client.HandleIDIPForbiddenCmd(client.idip_forbid_system_);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleCloseSystemArrayCmd(int local_client_id, byte ios_flag, [MarshalAs(UnmanagedType.LPArray, SizeConst = 200)] int[] guid)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                // The set is rebuilt from scratch on every call. Of the 200 slots, both 0 and -1
                // count as empty. For example, [5, 0, -1, 9, …] gives [5, 9].
                client.close_system_.Clear();

                for (int i = 0; i < 200; i++)
                {
                    if (guid[i] != 0 && guid[i] != -1)
                    {
                        client.close_system_.Add(guid[i]);
                    }
                }

                // The test flag is passed before the closed-system list.
                client.HandleiOSTestFlag(ios_flag);
                client.HandleCloseSystemArray(client.close_system_);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleRuneMergeCmd(int local_client_id, int rune_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                // The merge is applied in the rune bag before the client handler is called.
                client.rune_bag_.HandleRuneMerge(rune_id);

                client.HandleRuneMerge(rune_id);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleRuneNewMergeCmd(int local_client_id, int inst_id)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                // Pure forward; the rune bag is not touched for this kind of merge.
                client.HandleRuneNewMerge(inst_id);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleRuneNewMergesCmd(int local_client_id, int merge_num, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] int[] new_runes)
        {
            try
            {
                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                List<int> lnew_runes = new List<int>();

                // Reads at most 50 ids and stops at the first 0, so nothing after it is read. For
                // example, [4, 7, 0, 9] gives [4, 7]. merge_num is forwarded as given and is not
                // checked against the list length.
                for (int i = 0; i < 50; ++i)
                {
                    if (new_runes[i] == 0)
                    {
                        break;
                    }

                    lnew_runes.Add(new_runes[i]);
                }

                client.HandleRuneNewMerges(merge_num, lnew_runes);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleFuwenSlotsLimitCmd(int local_client_id, byte cur_level, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] byte[] slots_limit)
        {
            try
            {
                // This import call runs before the client lookup, so it runs even when no client
                // matches the id; its result is not used.
                ClientImport.getFuwenCurSlotsLimit(local_client_id, 1990, 1);

                GameClient client = getGameClient(local_client_id);
                if (client == null)
                {
                    return;
                }

                // The key is the slot index and the value is its limit, and reading stops at the
                // first 255. For example, [3, 5, 255, …] gives {0: 3, 1: 5}.
                Dictionary<byte, byte> slot_limit = new Dictionary<byte, byte>();

                for (byte i = 0; i < 10; ++i)
                {
                    if (slots_limit[i] == 255)
                    {
                        break;
                    }

                    slot_limit.Add(i, slots_limit[i]);
                }

                client.HandleFuwenSlotsLimit(cur_level, slot_limit);
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleDeleteFashionCmd(int client_id, int id, int time_out)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // An unknown fashion id returns without notifying anyone.
                PlayerFashion fashion = client.Fashion_bag_.getPlayerFashion(id);
                if (fashion == null)
                {
                    return;
                }
                // The guid is read before removal because the client handler needs it and the
                // fashion leaves the bag on the next line.
                int guidid = fashion.guid_;
                client.Fashion_bag_.removePlayerFashion(id);
                client.HandleDeleteFashionCmd(id, time_out, guidid);
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleDeleteFashionCmd {0}", id));
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleSellFashionCmd(int client_id, int id)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // Unlike delete, there is no lookup first: removal is attempted and the client is
                // notified whatever the bag held.
                client.Fashion_bag_.removePlayerFashion(id);

                client.HandleSellFashionCmd(id);

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleSellFashionCmd {0}", id));
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleAddFashionCmd(int client_id, byte is_array)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }
                // Uses the fashion staged by HandleBeginAcceptPlayerFashionCmd; nothing happens if
                // none has been staged. The staged fashion is not cleared here, so it stays set
                // until the next begin call replaces it.
                if (accept_player_fashion != null)
                {
                    // The fashion enters the bag in every branch. is_array then decides where its
                    // id goes: 1 adds it to the list HandleBuyFashionCmd forwards, 2 and 3 to the
                    // success and failure lists the fuse handlers forward, and any other value
                    // notifies the client right away.
                    client.Fashion_bag_.addPlayerFashion(accept_player_fashion);
                    if (is_array == 1)
                    {
                        accept_appearace_inst_id.Add(accept_player_fashion.id_);
                    }

                    else if (is_array == 2)
                    {
                        accept_suc_appearace_inst_id.Add(accept_player_fashion.id_);
                    }

                    else if (is_array == 3)
                    {
                        accept_faile_appearace_inst_id.Add(accept_player_fashion.id_);
                    }

                    else
                    {
                        client.HandleAddFashionCmd(accept_player_fashion.id_);
                    }
                }

            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandlePlayerGodCardActDataCmd(int client_id, long time, int player_score, int server_score)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // The scores are forwarded only when both collections exist, which
                // HandlePlayerGodCardActDataBeginCmd ensures.
                if (accept_player_god_act_score != null && accept_god_act_top_score != null)
                {
                    client.HandlePlayerGodCardActDataCmd(time, player_score,
                        server_score, accept_player_god_act_score, accept_god_act_top_score);
                }
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleBaptizeRefineFashionCmd(int client_id, byte baptize_refine, int id, byte suc)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }
                // Only a successful result (suc 1) puts the staged fashion into the bag; the
                // client handler is called either way.
                if (suc == 1 && accept_player_fashion != null)
                {
                    client.Fashion_bag_.addPlayerFashion(accept_player_fashion);
                }

                client.HandleBaptizeRefineFashionCmd(baptize_refine, id, suc);

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleBaptizeRefineFashionCmd {0}", id));
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleBaptizeRefineWingsCmd(int client_id, byte baptize_refine, int sid, byte suc)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // Same pattern as the fashion refine, using accept_player_wings and the wings bag.
                if (suc == 1 && accept_player_wings != null)
                {
                    client.wings_bag_.addPlayerWings(accept_player_wings);
                }

                client.HandleBaptizeRefineWingsCmd(baptize_refine, sid, suc);

                outputLog(GameClient.EGameLogLevel.EGameLogLevel_Normal, string.Format("HandleBaptizeRefineWingsCmd {0}", sid));
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleBuyFashionCmd(int client_id)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // Forwards the ids collected with is_array 1 by HandleAddFashionCmd.
                if (accept_appearace_inst_id != null)
                {
                    client.HandleBuyFashionCmd(accept_appearace_inst_id);
                }
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleFuseFashionArrayCmd(int client_id)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // The lists are forwarded when at least one exists, so the client handler may
                // receive one null list.
                if (accept_suc_appearace_inst_id != null || accept_faile_appearace_inst_id != null)
                {
                    client.HandleFuseFashionArrayCmd(accept_suc_appearace_inst_id, accept_faile_appearace_inst_id);
                }
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleFuseWingsArrayCmd(int client_id)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // Wings fusion uses the same two id lists as fashion fusion.
                if (accept_suc_appearace_inst_id != null || accept_faile_appearace_inst_id != null)
                {
                    client.HandleFuseWingsArrayCmd(accept_suc_appearace_inst_id, accept_faile_appearace_inst_id);
                }
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandleBeginAcceptPlayerFashionCmd(int client_id, IntPtr info)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }


                // If marshaling throws, the earlier staged fashion stays in place, because the new
                // object is assigned only after this line.
                GameClient.SFashionBaseInfo pinfo = (GameClient.SFashionBaseInfo)Marshal.PtrToStructure(info, typeof(GameClient.SFashionBaseInfo));
                if (pinfo == null)
                {
                    return;
                }

                // The staged fashion replaces any earlier one and is stored in static state shared
                // by all client ids. It is neither added to a bag nor sent to a client here; later
                // add or refine calls do that.
                accept_player_fashion = new PlayerFashion();
                accept_player_fashion.id_ = pinfo.id_;
                accept_player_fashion.guid_ = pinfo.guid_;
                accept_player_fashion.state_ = pinfo.state_;
                accept_player_fashion.equip_index_ = pinfo.equip_index_;
                accept_player_fashion.hair_plant_id_ = pinfo.hair_plant_id_;
                accept_player_fashion.custom_hair_color_ = pinfo.custom_hair_color_;
                accept_player_fashion.body_plant_id_ = pinfo.body_plant_id_;
                accept_player_fashion.custom_body_color_ = pinfo.custom_body_color_;
                accept_player_fashion.b_gem_ = pinfo.b_gem_;
                accept_player_fashion.source_ = pinfo.source_;
                accept_player_fashion.expire_time_ = pinfo.expire_time_;
                accept_player_fashion.add_war_soul_.effect_id_ = pinfo.war_soul_effect_id_;
                accept_player_fashion.add_war_soul_.add_war_soul_ = pinfo.war_soul_add_value_;
                accept_player_fashion.add_war_soul_.order_ = pinfo.war_soul_order_;
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }

        private static void HandlePlayerGodCardActDataBeginCmd(int client_id)
        {
            try
            {
                GameClient client = getGameClient(client_id);
                if (client == null)
                {
                    return;
                }

                // The two collections are static, so they are shared by every client id. They are
                // created if missing and always emptied, so each data call forwards only what was
                // gathered since the last begin call.
                if (accept_player_god_act_score == null)
                {
                    accept_player_god_act_score = new Dictionary<int, int>();
                }

                accept_player_god_act_score.Clear();

                if (accept_god_act_top_score == null)
                {
                    accept_god_act_top_score = new List<GameClient.PlayerGodCardActTopItem>();
                }

                accept_god_act_top_score.Clear();
            }
            catch (System.Exception ex)
            {
                outputLog(GameClient.EGameLogLevel.EGameLogLevel_FATAL, ex.ToString());
            }
        }
    }
