/*
 * Client-side store of rune instances and their properties, split by id into equipped runes and
 * bag runes. AddRuneInst creates an instance once per id, and the Handle methods then update it in
 * place by id, searching the bag dictionary before the equipped one. Equipped runes are addressed
 * by a card sid and a slot combined into one id, and isEquipRuneId decides which dictionary an id
 * belongs to.
 */
using System.Collections.Generic;
public abstract partial class GameClient
{

    public class RuneProp
    {
        public int type_;
        public int op_type_;
        public float value_;
        public int prop_index_;

        public RuneProp()
        {

        }

        /// <summary>
        /// Copies all four fields, including op_type_, which HandleRuneProp never sets.
        /// </summary>
        public RuneProp(RuneProp other)
        {
            type_ = other.type_;
            op_type_ = other.op_type_;
            value_ = other.value_;
            prop_index_ = other.prop_index_;
        }
    }
    /// <summary>
    /// main_prop_ and prefix_prop_ stay null until HandleRuneProp first sends that type;
    /// append_prop_ holds one entry per prop_index_.
    /// </summary>
    public class RuneInst
    {
        public int color_;
        public int level_;
        public int prefix_id_;
        public int number_;
        public int suit_;
        public int merge_flag_;
        public int inst_id_;
        public int gen_timer_;

        public RuneProp main_prop_;
        public RuneProp prefix_prop_;
        public List<RuneProp> append_prop_ = new List<RuneProp>();
    }
    public class RuneBag
    {
        public GameClient game_client_;

        public Dictionary<int, RuneInst> runes_=new Dictionary<int, RuneInst>();
        public Dictionary<int, RuneInst> equip_runes_=new Dictionary<int, RuneInst>();
        
        public RuneBag(GameClient game_client)
        {
            game_client_ = game_client;
        }

        /// <summary>
        /// An id already in either dictionary is ignored, so a repeat call does not refresh color,
        /// level or other fields. merge_flag_ starts at 0, and properties arrive later through
        /// HandleRuneProp.
        /// </summary>
        public void AddRuneInst(int rune_id, byte color, byte level, byte prefix_id, byte number, byte suit, int gen_timer)
        {
            
            if (runes_.ContainsKey(rune_id))
            {
                return;
            }
            if (equip_runes_.ContainsKey(rune_id))
            {
                return;
            }

            RuneInst r = new RuneInst();
            r.inst_id_ = rune_id;
            r.color_ = color;
            r.level_ = level;
            r.prefix_id_ = prefix_id;
            r.number_ = number;
            r.suit_ = suit;
            r.gen_timer_ = gen_timer;

            if (isEquipRuneId(rune_id))
            {
                equip_runes_[r.inst_id_] = r;
            }
            else
            {
                runes_[r.inst_id_] = r;
            }
        }

        /// <summary>
        /// The dictionary is chosen from the id alone; an unknown id is a no-op.
        /// </summary>
        public void RemoveRuneInst(int rune_id)
        {
            if (isEquipRuneId(rune_id))
            {
                if (!equip_runes_.ContainsKey(rune_id))
                {
                    return;
                }
                equip_runes_.Remove(rune_id);
            }
            else
            {
                if (!runes_.ContainsKey(rune_id))
                {
                    return;
                }
                runes_.Remove(rune_id);
            }
        }
        /// <summary>
        /// Ids below 20006 count as equipped runes and all others as bag runes; AddRuneInst,
        /// RemoveRuneInst and GetRuneInst all route by this test.
        /// </summary>
        public bool isEquipRuneId(int rune_id)
        {
            return rune_id < 20006;
        }

        /// <summary>
        /// The equipped id is card_sid * 10 + equip_slot; for example, card 1500 slot 3 gives
        /// 15003, which isEquipRuneId files as equipped. Ids stay distinct per card only while the
        /// slot is below 10.
        /// </summary>
        public RuneInst getEquipRuneInst(int card_sid, byte equip_slot)
        {
            int rune_id = card_sid * 10 + equip_slot;
            if (!equip_runes_.ContainsKey(rune_id))
            {
                return null;
            }
            return equip_runes_[rune_id];
        } 
        /// <summary>
        /// Returns null when the id is absent from the dictionary its range selects.
        /// </summary>
        public RuneInst GetRuneInst(int rune_id)
        {
            if (isEquipRuneId(rune_id))
            {
                if (!equip_runes_.ContainsKey(rune_id))
                {
                    return null;
                }
                return equip_runes_[rune_id];
            }
            if (!runes_.ContainsKey(rune_id))
            {
                return null;
            }
            return runes_[rune_id];
        }

        public void HandleRuneStar(int rune_id,byte star)
        {
        }

        /// <summary>
        /// Unlike GetRuneInst, this looks in both dictionaries without the id-range test. An
        /// unknown id is ignored, and the flag is only ever set to 1 here.
        /// </summary>
        public void HandleRuneMerge(int rune_id)
        {
            RuneInst inst = null;
            if (runes_.ContainsKey(rune_id))
            {
                inst = runes_[rune_id];
            }
            else if (equip_runes_.ContainsKey(rune_id))
            {
                inst = equip_runes_[rune_id];
            }
            if (inst == null)
            {
                return;
            }
            inst.merge_flag_ = 1;
        }

        public void HandleRuneExp(int rune_id, int cur_exp)
        {
        }

        /// <summary>
        /// Overwrites level and color with the sent values, using the same two-dictionary lookup as
        /// HandleRuneMerge.
        /// </summary>
        public void HandleRuneInstStrengthen(int rune_id,byte level,byte color)
        {
			RuneInst inst = null;
            if (runes_.ContainsKey(rune_id))
            {
                inst = runes_[rune_id];
            }
            else if (equip_runes_.ContainsKey(rune_id))
            {
                inst = equip_runes_[rune_id];
            }
            if (inst == null)
            {
                return;
            }
            inst.level_ = level;
            inst.color_ = color;
        }
        /// <summary>
        /// Main and prefix properties are single slots, created on first use and then overwritten.
        /// Append properties are matched by prop_index_: with entries at indices 0 and 1, an update
        /// for index 1 changes that entry and one for index 2 adds a third. Any other type value
        /// changes nothing, and op_type_ is never written.
        /// </summary>
        public void HandleRuneProp(int rune_id, byte type, byte prop_index, float value)
        {
            RuneInst inst = null;
            if (runes_.ContainsKey(rune_id))
            {
                inst = runes_[rune_id];
            }
            else if (equip_runes_.ContainsKey(rune_id))
            {
                inst = equip_runes_[rune_id];
            }
            if (inst == null)
            {
                return;
            }
            if (type == (int)RuneDef.ERuneProp.ERuneProp_Main)
            {
                if (inst.main_prop_ == null)
                {
                    inst.main_prop_ = new RuneProp();
                }
                inst.main_prop_.type_ = type;
                inst.main_prop_.prop_index_ = prop_index;
                inst.main_prop_.value_ = value;
            } else if (type == (int)RuneDef.ERuneProp.ERuneProp_Prefix)
            {
                if (inst.prefix_prop_ == null)
                {
                    inst.prefix_prop_ = new RuneProp();
                }
                inst.prefix_prop_.type_ = type;
                inst.prefix_prop_.prop_index_ = prop_index;
                inst.prefix_prop_.value_ = value;
            }else if (type == (int)RuneDef.ERuneProp.ERuneProp_Append)
            {
                bool found = false;
                foreach (RuneProp p in inst.append_prop_)
                {
                    if (p.prop_index_ == prop_index)
                    {
                        p.type_ = type;
                        p.prop_index_ = prop_index;
                        p.value_ = value;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    RuneProp r = new RuneProp();
                    r.type_ = type;
                    r.prop_index_ = prop_index;
                    r.value_ = value;
                    inst.append_prop_.Add(r);
                }
            }
        }
    }
}
