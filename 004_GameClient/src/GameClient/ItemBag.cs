/*
 * Tracks the player's items in two indexes that share the same GameItem objects: items_ by item
 * id, and sid_items by item sid, where one sid can have several stacks. addGameItem and
 * removeGameItem keep both indexes in step, while changeItemCount edits the shared object, so both
 * indexes see the change. Count queries sum every stack of a sid, and checkItem builds on them to
 * test whether a request can be met from stock or, failing that, from its materials.
 */
using System.Collections.Generic;
public abstract partial class GameClient
{
    public class GameItem
    {
        public int item_id_;
        public int count_;
        public int item_exp_;
        public ItemData item_data_;
    }
    public class GameItemBag
    {
        public GameClient game_client_;
        public Dictionary<int, GameItem> items_ = new Dictionary<int, GameItem>();
        public Dictionary<ushort, List<GameItem>> sid_items = new Dictionary<ushort, List<GameItem>>();

        public GameItemBag(GameClient game_client)
        {
            game_client_ = game_client;
        }
        /// <summary>
        /// Returns the earliest-added stack for the sid, or null when the sid has no stacks.
        /// </summary>
        public GameItem firstGameItem(ushort item_sid)
        {
            if (!sid_items.ContainsKey(item_sid))
                return null;
            if (sid_items[item_sid].Count == 0)
                return null;
            return sid_items[item_sid][0];
        }

        public GameItem getGameItem(int item_id)
        {
            if (!items_.ContainsKey(item_id))
                return null;
            return items_[item_id];
        }
        /// <summary>
        /// Recursive: if enough of the item is held, it succeeds at once; otherwise each material
        /// must pass for its per-unit count times the full requested count. For example, wanting 2
        /// of an item made from 3 of another, with 1 held, checks the material for 6. Materials
        /// with no ItemData are skipped.
        /// </summary>
        public bool checkItem(ItemData item_data, int count)
        {
            int cur_item_count = getItemCount(item_data.sitem_data_.item_sid_);
            if (cur_item_count >= count)
                return true;
            foreach (SItemMaterialData m in item_data.materials_)
            {
                ItemData need_item = game_client_.getItemData(m.item_sid_);
                if (need_item == null)
                    continue;
                bool r = checkItem(need_item, m.count_ * count);
                if (r == false)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Sums count_ over all stacks of the sid; an unknown sid gives 0.
        /// </summary>
        public int getItemCount(ushort item_sid)
        {
            if (!sid_items.ContainsKey(item_sid))
                return 0;
            int count = 0;
            foreach (GameItem gi in sid_items[item_sid])
            {
                count += gi.count_;
            }
            return count;
        }
        /// <summary>
        /// Sets the count rather than adding to it. Returns -1 for an unknown id, 0 when the new
        /// count is zero or less, and 1 otherwise; the item stays in both indexes either way.
        /// </summary>
        public int changeItemCount(int item_id, int count)
        {
            if (!items_.ContainsKey(item_id))
                return -1;
            items_[item_id].count_ = count;
            if (items_[item_id].count_ <= 0)
                return 0;
            return 1;
        }
        /// <summary>
        /// A new id creates a stack and files it under its sid; a known id only adds to its count,
        /// keeping its original ItemData and sid entry.
        /// </summary>
        public void addGameItem(int item_id, ItemData item_data, int count)
        {
            if (!items_.ContainsKey(item_id))
            {
                GameItem i = new GameItem();
                i.item_id_ = item_id;
                i.item_data_ = item_data;
                i.item_exp_ = 0;
                i.count_ = count;
                items_[item_id] = i;
                if (!sid_items.ContainsKey(item_data.sitem_data_.item_sid_))
                {
                    sid_items[item_data.sitem_data_.item_sid_] = new List<GameItem>();
                }
                sid_items[item_data.sitem_data_.item_sid_].Add(i);
            }
            else
            {
                items_[item_id].count_ += count;
            }
        }
        public void removeGameItem(int item_id)
        {
            if (!items_.ContainsKey(item_id))
                return;
            ItemData i = items_[item_id].item_data_;
            if (sid_items.ContainsKey(i.sitem_data_.item_sid_))
            {
                sid_items[i.sitem_data_.item_sid_].Remove(items_[item_id]);
                // An emptied sid list is dropped, so a sid key in sid_items always means at least
                // one stack exists.
                if (sid_items[i.sitem_data_.item_sid_].Count == 0)
                    sid_items.Remove(i.sitem_data_.item_sid_);
            }
            items_.Remove(item_id);
        }
        /// <summary>
        /// Succeeds only when the first stack's item_effect_ is one of the seven listed codes and
        /// the total held across every stack of the sid reaches item_effect_param2_; for example,
        /// stacks of 20 and 15 against a param of 30 pass.
        /// </summary>
        public bool checkFragment(ushort item_sid)
        {
            GameItem gi = firstGameItem(item_sid);
            if (gi == null)
                return false;
            if (gi.item_data_.sitem_data_.item_effect_ != 8 && gi.item_data_.sitem_data_.item_effect_ != 9 && gi.item_data_.sitem_data_.item_effect_ != 10 && gi.item_data_.sitem_data_.item_effect_ != 24
                && gi.item_data_.sitem_data_.item_effect_ != 12 && gi.item_data_.sitem_data_.item_effect_ != 11 && gi.item_data_.sitem_data_.item_effect_ != 26)
                return false;
            int cur_count = getItemCount(item_sid);
			return cur_count >= gi.item_data_.sitem_data_.item_effect_param2_;
        }
    }
}
