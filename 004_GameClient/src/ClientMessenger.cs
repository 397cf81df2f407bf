/*
 * Keeps a client-side copy of a card formation and builds chat messages and history. CardFormation
 * loads a formation's cards from GameClient into two slot maps split by slot id (below 10, or 10
 * and up) plus a map keyed by card sid, and its edits change only those maps. sendFormation then
 * replays the whole formation to the client as text commands. ChatSystem keeps capped lists of
 * notices and chat records, sets per-type new-message flags, and sends outgoing chat as command
 * strings.
 */
using System;
using System.Collections.Generic;

public class CardSlot
{
	public GameCard game_card_;
	public byte slot_id_;

}
public class CardFormation
{
	/// <summary>
	/// Fixed slot-id orders searched by findSlot for each row; the order matters because findSlot
	/// keeps the last free id it sees.
	/// </summary>
	public static List<byte> slot0;
	public static List<byte> slot1;
	public int formation_id_ = -1;
	public GameClient game_client_;
	public Dictionary<byte, CardSlot> slot0_cards_ = new Dictionary<byte, CardSlot>();
	public Dictionary<byte, CardSlot> slot1_cards_ = new Dictionary<byte, CardSlot>();
	/// <summary>
	/// Indexes the same CardSlot objects as the two row maps, keyed by card sid, so each equipped
	/// card sits in exactly one row map and here.
	/// </summary>
	public Dictionary<int, CardSlot> sid_cards_ = new Dictionary<int, CardSlot>();

	public CardFormation(GameClient game_client)
	{
		this.game_client_ = game_client;
	}

	static CardFormation()
	{
		List<byte> local0 = new List<byte>();
		local0.Add(3);
		local0.Add(2);
		local0.Add(1);
		CardFormation.slot0 = local0;
		local0 = new List<byte>();
		local0.Add(13);
		local0.Add(12);
		local0.Add(11);
		CardFormation.slot1 = local0;
	}

	public void initCardFormation(int formation_id)
	{
		// Reloading the current formation id is skipped, so calling again with the same id keeps
		// any local edits instead of refreshing from the client.
		if (formation_id == this.formation_id_)
		{
			return;
		}
		this.slot0_cards_.Clear();
		this.slot1_cards_.Clear();
		this.sid_cards_.Clear();
		this.formation_id_ = formation_id;
		Dictionary<int, GameCard> local0 = this.game_client_.getArmyFormation(((byte)(this.formation_id_)));
		CardSlot local1 = null;
		if (local0 != null)
		{
			foreach (KeyValuePair<int, GameCard> pair in local0)
			{
				local1 = new CardSlot();
				local1.game_card_ = pair.Value;
				// The formation map's key becomes the slot id, and that id alone picks the row: 2
				// goes to slot0_cards_, 12 to slot1_cards_.
				local1.slot_id_ = ((byte)(pair.Key));
				this.sid_cards_[pair.Value.card_data_.card_sid_] = local1;
				if (local1.slot_id_ < 10)
				{
					this.slot0_cards_[local1.slot_id_] = local1;
				}
				else
				{
					this.slot1_cards_[local1.slot_id_] = local1;
				}
			}
		}
	}

	public void sendFormation()
	{
		// Clears the formation on the client first and then re-equips every tracked card, so slots
		// dropped locally do not survive on the client.
		ClientImport.handleTextInput(this.game_client_.local_client_id_, "unequipCard " + this.formation_id_ + " 0");
		if (this.sid_cards_ != null)
		{
			foreach (KeyValuePair<int, CardSlot> pair in this.sid_cards_)
			{
				ClientImport.handleTextInput(this.game_client_.local_client_id_, "equipCard " + this.formation_id_ + " " + pair.Key + " " + pair.Value.slot_id_);
			}
		}
		if (this.formation_id_ == 101)
		{
			ClientImport.handleTextInput(this.game_client_.local_client_id_, "saveChallegeArmyForm");
		}
	}

	public bool checkCard(int card_sid)
	{
		// Only a result of exactly 1 from the native check counts as true.
		return ClientImport.checkArmyFormation(this.game_client_.local_client_id_, this.formation_id_, card_sid) == 1;
	}

	public void unequipCard(CardSlot slot_card)
	{
		if (slot_card.slot_id_ < 10)
		{
			this.slot0_cards_.Remove(slot_card.slot_id_);
		}
		else
		{
			this.slot1_cards_.Remove(slot_card.slot_id_);
		}
		this.sid_cards_.Remove(slot_card.game_card_.card_data_.card_sid_);
		// A slot id of 0 marks the detached slot, which is no longer in any map.
		slot_card.slot_id_ = 0;
	}

	/// <summary>
	/// Exchanges the positions of two cards that are both already tracked, so sid_cards_ is left as
	/// it is. For example, a card at 2 and a card at 12 end up as slot0_cards_[2] holding the
	/// second card and slot1_cards_[12] holding the first.
	/// </summary>
	public void swapCard(CardSlot slot_card0, CardSlot slot_card1)
	{
		byte local0 = slot_card0.slot_id_;
		byte local1 = slot_card1.slot_id_;
		slot_card1.slot_id_ = local0;
		slot_card0.slot_id_ = local1;
		if (local0 < 10)
		{
			this.slot0_cards_[local0] = slot_card1;
		}
		else
		{
			this.slot1_cards_[local0] = slot_card1;
		}
		if (local1 < 10)
		{
			this.slot0_cards_[local1] = slot_card0;
		}
		else
		{
			this.slot1_cards_[local1] = slot_card0;
		}
	}

	public CardSlot equipCardToSlot(CardSlot slot_card, byte slot_id)
	{
		// The source row is chosen from the card's current slot id before that id is overwritten
		// below.
		Dictionary<byte, CardSlot> local0 = (slot_card.slot_id_ >= 10) ? this.slot1_cards_ : this.slot0_cards_;
		Dictionary<byte, CardSlot> local1 = (slot_id >= 10) ? this.slot1_cards_ : this.slot0_cards_;
		// Throws if the target slot is taken, if the card is not stored under its recorded slot
		// id, or if its sid is not tracked.
		if ((local1.ContainsKey(slot_id)) || (!local0.ContainsKey(slot_card.slot_id_)) || (!this.sid_cards_.ContainsKey(slot_card.game_card_.card_data_.card_sid_)))
		{
			throw new Exception("EquipCardToSlot Error");
		}
		local0.Remove(slot_card.slot_id_);
		slot_card.slot_id_ = slot_id;
		local1.Add(slot_card.slot_id_, slot_card);
		return slot_card;
	}

	/// <summary>
	/// Places a card at a given slot. A card already in the formation swaps with the target's
	/// occupant or moves into it if the slot is empty. A new card evicts any occupant and is added;
	/// this path does not check the six-card cap that equipCard applies.
	/// </summary>
	public void equipCardToSlot(GameCard card, byte slot_id)
	{
		if (this.sid_cards_.ContainsKey(card.card_data_.card_sid_))
		{
			CardSlot local0 = this.sid_cards_[card.card_data_.card_sid_];
			if (local0.slot_id_ != slot_id)
			{
				Dictionary<byte, CardSlot> local1 = (slot_id >= 10) ? this.slot1_cards_ : this.slot0_cards_;
				if (local1.ContainsKey(slot_id))
				{
					this.swapCard(local0, local1[slot_id]);
				}
				else
				{
					this.equipCardToSlot(local0, slot_id);
				}
			}
		}
		else
		{
			CardSlot local2 = new CardSlot();
			local2.game_card_ = card;
			local2.slot_id_ = slot_id;
			Dictionary<byte, CardSlot> local3 = (slot_id >= 10) ? this.slot1_cards_ : this.slot0_cards_;
			if (local3.ContainsKey(slot_id))
			{
				this.unequipCard(local3[slot_id]);
			}
			local3.Add(local2.slot_id_, local2);
			this.sid_cards_.Add(local2.game_card_.card_data_.card_sid_, local2);
		}
	}

	public void unequipCard(byte slot_id_)
	{
		Dictionary<byte, CardSlot> local0 = (slot_id_ >= 10) ? this.slot1_cards_ : this.slot0_cards_;
		if (local0.ContainsKey(slot_id_))
		{
			this.unequipCard(local0[slot_id_]);
		}
	}

	public CardSlot equipCard(GameCard card)
	{
		// An already-equipped card returns its existing slot unchanged.
		if (this.sid_cards_.ContainsKey(card.card_data_.card_sid_))
		{
			return this.sid_cards_[card.card_data_.card_sid_];
		}
		// Six cards across both rows is the limit, and a full formation returns null instead of
		// throwing.
		if (this.slot0_cards_.Count + this.slot1_cards_.Count >= 6)
		{
			return null;
		}
		byte local0 = this.findSlot(card);
		CardSlot local1 = new CardSlot();
		local1.game_card_ = card;
		local1.slot_id_ = local0;
		Dictionary<byte, CardSlot> local2 = (local1.slot_id_ >= 10) ? this.slot1_cards_ : this.slot0_cards_;
		if (local2.ContainsKey(local1.slot_id_))
		{
			throw new Exception("equipCard Error");
		}
		local2.Add(local1.slot_id_, local1);
		this.sid_cards_.Add(local1.game_card_.card_data_.card_sid_, local1);
		return local1;
	}

	/// <summary>
	/// Attack type 1 maps to row 0 (slot ids 1–3), and any other value maps to row 1 (slot ids
	/// 11–13).
	/// </summary>
	private byte getAttackType(GameCard card)
	{
		byte local0;
		if (card.card_data_.attack_type_ == 1)
		{
			local0 = 0;
		}
		else
		{
			local0 = 1;
		}
		return local0;
	}

	/// <summary>
	/// Picks a slot id for a new card. It tries the card's own row first and otherwise the other
	/// row, and returns 0 when no free id is found.
	/// </summary>
	private byte findSlot(GameCard card)
	{
		byte local0 = this.getAttackType(card);
		List<byte> local1 = (local0 != 0) ? CardFormation.slot1 : CardFormation.slot0;
		List<byte> local2 = (local0 != 0) ? CardFormation.slot0 : CardFormation.slot1;
		Dictionary<byte, CardSlot> local3 = (local0 != 0) ? this.slot1_cards_ : this.slot0_cards_;
		Dictionary<byte, CardSlot> local4 = (local0 != 0) ? this.slot0_cards_ : this.slot1_cards_;
		byte local5 = 0;
		if (local3.Count < 3)
		{
			if (local1 != null)
			{
				// Every free id overwrites local5, so the last free one in list order wins: with
				// all of 3, 2 and 1 free this returns 1, and with only 3 free it returns 3.
				foreach (byte local6 in local1)
				{
					if (!local3.ContainsKey(local6))
					{
						local5 = local6;
					}
				}
			}
		}
		else
		{
			if (local2 != null)
			{
				foreach (byte local7 in local2)
				{
					if (!local4.ContainsKey(local7))
					{
						local5 = local7;
					}
				}
			}
			// When the preferred row is full and it is row 1, a leader card there is moved into
			// the free id found in row 0, and its old id is returned for the new card. Without a
			// leader card, the row-0 id itself is returned.
			if (local0 == 1)
			{
				CardSlot local8 = null;
				if (local1 != null)
				{
					foreach (byte local9 in local1)
					{
						// The indexer assumes that a full row holds exactly the ids in local1.
						local8 = local3[local9];
						if (this.game_client_.isLeaderCard(local8.game_card_.card_data_.card_sid_))
						{
							byte local10 = local9;
							local8.slot_id_ = local5;
							local4[local5] = local8;
							local3.Remove(local9);
							return local10;
						}
					}
				}
			}
		}
		return local5;
	}
}
/// <summary>
/// Base type for one piece of a chat message. block_type_ tells subclasses apart: 0 for TextBlock
/// and 1 for LinkBlock.
/// </summary>
public class BaseBlock
{
	public GameClient game_client_;
	public byte block_type_;
	public BaseBlock(GameClient game_client)
	{
		this.game_client_ = game_client;
	}

	public virtual string getText()
	{
		return string.Empty;
	}

	public virtual void doLink()
	{
	}

	public virtual object getObject()
	{
		return null;
	}

}
public class TextBlock : BaseBlock
{
	public string str_content_;
	public TextBlock(GameClient game_client) : base(game_client)
	{
		this.block_type_ = 0;
	}

	public override string getText()
	{
		return this.str_content_;
	}

}
public class LinkBlock : BaseBlock
{
	public string str_content_;
	public byte linkType_;
	public LinkBlock(GameClient game_client) : base(game_client)
	{
		this.block_type_ = 1;
	}

	/// <summary>
	/// For link type 0, str_content_ is read as a numeric item id and the item's name is shown. An
	/// unknown item or any other link type gives an empty string, and content that is not a number
	/// in the UInt16 range throws from Convert.ToUInt16.
	/// </summary>
	public override string getText()
	{
		string local0 = string.Empty;
		byte local1 = this.linkType_;
		GameClient.ItemData local2;
		switch (local1)
		{
			case 0:
				local2 = this.game_client_.getItemData(Convert.ToUInt16(this.str_content_));
				if (local2 == null)
				{
					break;
				}
				local0 = local2.itemName_;
				break;
		}
		return local0;
	}

	public override void doLink()
	{
	}

}
public class ChatMessage
{
	public EChatType chat_type_;
	public long src_id_ = 0L;
	public string src_name_;
	public string target_name_ = string.Empty;
	public List<BaseBlock> message_block_;
	public EChatSubType sub_type_;
	public int src_level_;
	public int src_head_icon_;
	public int src_vip_level_;
	public long time_ = 0L;
	public string file_id_;
	public int file_time_ = 0;

}
public class ChatSystem
{
	public const int MAX_CHAT_RECORD_NUM = 30;
	public const int MAX_NOTICE_NUM = 3;
	public GameClient game_client_;
	public List<ChatMessage> notice_record_;
	public List<ChatMessage> chat_records_;
	/// <summary>
	/// Has unread flags only for chat types whose int value is 2 or 3. Other types never set a
	/// flag.
	/// </summary>
	public Dictionary<int, bool> new_records;

	public ChatSystem(GameClient game_client)
	{
		this.notice_record_ = new List<ChatMessage>();
		this.chat_records_ = new List<ChatMessage>();
		Dictionary<int, bool> local0 = new Dictionary<int, bool>();
		local0.Add(2, false);
		local0.Add(3, false);
		this.new_records = local0;
		this.game_client_ = game_client;
	}

	public void addChatRecord(ChatMessage chat_message)
	{
		if (chat_message.chat_type_ == EChatType.EChatType_Notice)
		{
			this.notice_record_.Add(chat_message);
			// Keeps the three newest notices by dropping the oldest; 3 matches MAX_NOTICE_NUM.
			if (this.notice_record_.Count > 3)
			{
				this.notice_record_.RemoveAt(0);
			}
		}
		else if ((chat_message.chat_type_ == EChatType.EChatType_World) && (chat_message.sub_type_ == EChatSubType.EChatSubType_IDIPClear))
		{
			// A world message of the IDIPClear subtype is not stored. It instead deletes every
			// record whose sender name matches, from any chat type.
			this.chat_records_.RemoveAll(delegate (ChatMessage item)
			{
				return item.src_name_ == chat_message.src_name_;
			});
		}
		else
		{
			this.chat_records_.Add(chat_message);
			// Adding the 31st record drops the oldest, so at most 30 are kept.
			if (this.chat_records_.Count > ChatSystem.MAX_CHAT_RECORD_NUM)
			{
				this.chat_records_.RemoveAt(0);
			}
		}
		// Clear messages never raise the unread flag, even for a flagged type.
		if ((chat_message.sub_type_ != EChatSubType.EChatSubType_IDIPClear) && (this.new_records.ContainsKey(((int)(chat_message.chat_type_)))))
		{
			this.new_records[((int)(chat_message.chat_type_))] = true;
		}
	}

	public List<ChatMessage> getAllMessage()
	{
		// Returns a new list, so callers can change it without touching chat_records_; the
		// messages themselves are shared.
		List<ChatMessage> local0 = new List<ChatMessage>();
		foreach (ChatMessage local1 in this.chat_records_)
		{
			local0.Add(local1);
		}
		return local0;
	}

	public List<ChatMessage> getSystemMessage()
	{
		List<ChatMessage> local0 = new List<ChatMessage>();
		foreach (ChatMessage local1 in this.chat_records_)
		{
			if (local1.chat_type_ == EChatType.EChatType_System)
			{
				local0.Add(local1);
			}
		}
		return local0;
	}

	public List<ChatMessage> getWorldMessage()
	{
		List<ChatMessage> local0 = new List<ChatMessage>();
		foreach (ChatMessage local1 in this.chat_records_)
		{
			if (local1.chat_type_ == EChatType.EChatType_World)
			{
				local0.Add(local1);
			}
		}
		return local0;
	}

	public List<ChatMessage> getPrivateMessage()
	{
		List<ChatMessage> local0 = new List<ChatMessage>();
		foreach (ChatMessage local1 in this.chat_records_)
		{
			if (local1.chat_type_ == EChatType.EChatType_Private)
			{
				local0.Add(local1);
			}
		}
		return local0;
	}

	public List<ChatMessage> getGuildMessage()
	{
		List<ChatMessage> local0 = new List<ChatMessage>();
		foreach (ChatMessage local1 in this.chat_records_)
		{
			if (local1.chat_type_ == EChatType.EChatType_Family)
			{
				local0.Add(local1);
			}
		}
		return local0;
	}

	public List<ChatMessage> getTroopMessage()
	{
		List<ChatMessage> local0 = new List<ChatMessage>();
		foreach (ChatMessage local1 in this.chat_records_)
		{
			if (local1.chat_type_ == EChatType.EChatType_Troop)
			{
				local0.Add(local1);
			}
		}
		return local0;
	}

	public List<ChatMessage> getTeamMessage()
	{
		List<ChatMessage> local0 = new List<ChatMessage>();
		foreach (ChatMessage local1 in this.chat_records_)
		{
			if (local1.chat_type_ == EChatType.EChatType_Team)
			{
				local0.Add(local1);
			}
		}
		return local0;
	}

	/// <summary>
	/// Unlike the other getters, this returns the stored list itself, so changes made by callers
	/// affect notice_record_.
	/// </summary>
	public List<ChatMessage> getNoticeMessage()
	{
		return this.notice_record_;
	}

	public void sendChat(EChatType chat_type, string file_id, int file_time, string content, string target_name)
	{
		// An empty file id is sent as the literal text "null", so the space-separated fields keep
		// their positions.
		if (file_id.Length <= 0)
		{
			file_id = "null";
		}
		if (chat_type == EChatType.EChatType_Private)
		{
			// Content goes last, after the target name for private chat, so spaces in the content
			// do not shift the earlier fields.
			GameClient.setCommand("send_chat " + ((int)chat_type).ToString() + " " + file_id + " " + file_time + " " + target_name + " " + content);
		}
		else
		{
			GameClient.setCommand("send_chat " + ((int)chat_type).ToString() + " " + file_id + " " + file_time + " " + content);
		}
	}

}
