/*
 * Models fashion items and wings that carry stat bonuses, and keeps two bags that hold every owned
 * item by id along with a map from equip slot to the id equipped there. An item whose state_ is 2
 * is registered in the slot map when it is added. Equip and unequip calls edit only the slot map,
 * while drag calls move or swap items between slots and keep each item's equip_index_ in step. The
 * attribute methods walk slots 1 to 6 and sum each equipped item's props_ by property index into a
 * raw player total and a card total scaled by the template's buffer_scale_.
 */
using System;
using System.Collections.Generic;

public class DisplayEffectAttriWarSoul
{
    public int effect_id_ = 0; //衣服具有的effecet叠加ID
    public int add_war_soul_ = 0;   //替代战魂的属性
    public byte order_ = 0; //同一属性同一生效战牌的排序作用
}

public class DisplayPropValueSpecific
{
    public float Prop_value_; //属性数值
    public byte Prop_index_ = 0; //属性index
}

/// <summary>
/// Groups the same six effect collections that PlayerFashion and PlayerWings carry.
/// </summary>
public class playerFashionWingsEffectAndAttri
{
    public Dictionary<byte, DisplayPropValueSpecific> props_ = new Dictionary<byte, DisplayPropValueSpecific>(); //存储衣服自有的属性列表
    public DisplayEffectAttriWarSoul add_war_soul_ = new DisplayEffectAttriWarSoul(); //替代战魂的属性列表
    public Dictionary<int, DisplayEffectALLSkill> add_all_skill_ = new Dictionary<int, DisplayEffectALLSkill>();  //影响武器所有技能的entry_buff列表
    public Dictionary<int, DisplayEffectSpecificSkill> add_one_skill_ = new Dictionary<int, DisplayEffectSpecificSkill>();//影响武将指定技能的entry_buff列表
    public Dictionary<int, DisplayEffectAttri> add_attris_ = new Dictionary<int, DisplayEffectAttri>(); //影响武将的一般属性列表
    public Dictionary<int, DisplayEffectAttriLeader> leader_effect_attri_ = new Dictionary<int, DisplayEffectAttriLeader>(); //影响所有武将的属性列表
}

public class ItemsEffectAndAttri
{ 
}


/// <summary>
/// One fashion item. state_ and equip_index_ decide whether FashionBag registers it in a slot when
/// it is added.
/// </summary>
public class PlayerFashion
{
    public int id_ = 0;
    public int guid_ = 0; //装备在gamedb中的模板id
    public byte state_ = 0;// 0:身上 1:仓库 2:一格装备衣服， 上身的衣服具有属性
    public byte equip_index_ = 0; //衣服装备格
    public short hair_plant_id_ = 0;
    public Int32 custom_hair_color_ = 0; // ABGR
    public short body_plant_id_ = 0;
    public Int32 custom_body_color_ = 0; // ABGR
    public byte dyeing_ = 0;  //是否染色（0：未染色，1：已染色）
    public long expire_time_ = 0;  // 时效性道具失效时间
    public byte b_gem_ = 0; //当前衣服是否镶嵌宝石（0：未镶嵌，1：已镶嵌）

    public byte source_ = 0; //fashion 来源
    public Dictionary<byte, DisplayPropValueSpecific> props_ = new Dictionary<byte, DisplayPropValueSpecific>(); //存储衣服自有的属性列表
    public DisplayEffectAttriWarSoul add_war_soul_ = new DisplayEffectAttriWarSoul(); //替代战魂的属性列表
    public Dictionary<int, DisplayEffectALLSkill> add_all_skill_ = new Dictionary<int, DisplayEffectALLSkill>();  //影响武器所有技能的entry_buff列表
    public Dictionary<int, DisplayEffectSpecificSkill> add_one_skill_ = new Dictionary<int, DisplayEffectSpecificSkill>();//影响武将指定技能的entry_buff列表
    public Dictionary<int, DisplayEffectAttri> add_attris_ = new Dictionary<int, DisplayEffectAttri>(); //影响武将的一般属性列表
    public Dictionary<int, DisplayEffectAttriLeader> leader_effect_attri_ = new Dictionary<int, DisplayEffectAttriLeader>(); //影响所有武将的属性列表
}

public class DisplayEffectALLSkill
{
    public int effect_id_ = 0; //衣服具有的effecet叠加ID
    public int add_value_ = 0;  //叠加数值
    public byte order_ = 0; //同一属性同一生效战牌的排序作用
    public List<int> ods_card_ids_ = new List<int>();//可生效的武将ids
}

public class DisplayEffectSpecificSkill
{
    public int effect_id_ = 0; //衣服具有的effecet叠加ID
    public int skill_id_ = 0; //技能ID
    public int add_value_ = 0; //叠加数值
    public byte order_ = 0; //同一属性同一生效战牌的排序作用
}

public class DisplayEffectAttri
{
    public int effect_id_ = 0; //衣服具有的effecet叠加ID
    public int attri_id_ = 0; //属性ID
    public int value_type_ = 0; //数值类型 0：绝对值 1：百分比
    public float add_value_ = 0; //叠加数值
    public byte order_ = 0; //同一属性同一生效战牌的排序作用
    public List<int> ods_card_ids_ = new List<int>();//可生效的武将ids
}

public class DisplayEffectAttriLeader
{
    public int effect_id_ = 0; //衣服具有的effecet叠加ID
    public int attri_id_ = 0;  //属性ID
    public int value_type_ = 0;  //数值类型 0：绝对值 1：百分比
    public float add_value_ = 0;  //叠加数值
    public byte order_ = 0; //同一属性同一生效战牌的排序作用
}
/// <summary>
/// One wings item. inst_id_ is its key in WingsBag.wings_, and state_ 2 together with equip_index_
/// places it in a slot when it is added.
/// </summary>
public class PlayerWings
{
    public int inst_id_ = 0;
    public int guid_ = 0; //装备在gamedb中的模板id
    public byte state_ = 0; // 0:身上 1:仓库 2:身上翅膀具有属性
    public byte equip_index_ = 0; //翅膀装备格
	public long expire_time_ = 0; // 时效性道具失效时间
    public byte b_gem_ = 0; //当前翅膀是否镶嵌宝石（0：未镶嵌，1：已镶嵌）

    public byte source_ = 0; //wing 来源
    public Dictionary<byte, DisplayPropValueSpecific> props_ = new Dictionary<byte, DisplayPropValueSpecific>(); //存储衣服自有的属性列表
    public DisplayEffectAttriWarSoul add_war_soul_ = new DisplayEffectAttriWarSoul(); //替代战魂的属性列表
    public Dictionary<int, DisplayEffectALLSkill> add_all_skill_ = new Dictionary<int, DisplayEffectALLSkill>();  //影响武器所有技能的entry_buff列表
    public Dictionary<int, DisplayEffectSpecificSkill> add_one_skill_ = new Dictionary<int, DisplayEffectSpecificSkill>();//影响武将指定技能的entry_buff列表
    public Dictionary<int, DisplayEffectAttri> add_attris_ = new Dictionary<int, DisplayEffectAttri>(); //影响武将的一般属性列表
    public Dictionary<int, DisplayEffectAttriLeader> leader_effect_attri_ = new Dictionary<int, DisplayEffectAttriLeader>(); //影响所有武将的属性列表
}

public class WingsBag
{
    /// <summary>
    /// All owned wings, keyed by inst_id_.
    /// </summary>
    public Dictionary<int, PlayerWings> wings_ = new Dictionary<int, PlayerWings>();
    /// <summary>
    /// Maps an equip slot to an inst_id_. An entry may point at an id that is not in wings_, and
    /// getEquipWingByIndex then returns null.
    /// </summary>
    public Dictionary<byte, int> equip_wings_ = new Dictionary<byte, int>();

    public void addPlayerWings(PlayerWings wings)
    {
        // A repeated inst_id_ replaces the stored item. The slot is claimed only when state_ is 2
        // and the slot is still free, so the first item added for a slot keeps it and a later one
        // is stored but not equipped.
        wings_[wings.inst_id_] = wings;
        if (wings.state_ == 2 && !equip_wings_.ContainsKey(wings.equip_index_))
        {
            equip_wings_.Add(wings.equip_index_, wings.inst_id_);
        }
    }

    public void removePlayerWings(int id)
    {
        // Unknown ids are ignored.
        if (!wings_.ContainsKey(id))
        {
            return;
        }

        // An equipped item (state_ 2) first drops the slot entry found by its own equip_index_;
        // then the item itself is removed.
        if (wings_[id].state_ == 2)
        {
            equip_wings_.Remove(wings_[id].equip_index_);
        }

        wings_.Remove(id);
    }

    public PlayerWings getPlayerWings(int id)
    {
        if (!wings_.ContainsKey(id))
        {
            return null;
        }
        return wings_[id];
    }

    /// <summary>
    /// Points the slot at the id and replaces any previous one. The item's state_ and equip_index_
    /// are not changed here.
    /// </summary>
    public void equipWing(byte index, int id)
    {
        if (equip_wings_.ContainsKey(index))
        {
            equip_wings_[index] = id;
        }
        else
        {
            equip_wings_.Add(index, id);
        }
    }

    public void delEquipwing(byte index)
    {
        // Only the slot entry is removed; the item stays in wings_.
        if (!equip_wings_.ContainsKey(index))
        {
            return;
        }
        equip_wings_.Remove(index);
    }

    /// <summary>
    /// Returns null both for an empty slot and for a slot whose id is no longer in wings_.
    /// </summary>
    public PlayerWings getEquipWingByIndex(byte index)
    {
        if (!equip_wings_.ContainsKey(index))
        {
            return null;
        }

        return getPlayerWings(equip_wings_[index]);
    }

    /// <summary>
    /// Sums the props_ of the items in slots 1 to 6 by property index; slots outside that range are
    /// not counted. Each value goes once into the player total and once into the card total,
    /// multiplied by the template's buffer_scale_. For example, two wings with property 3 at 10 and
    /// 5 and scales 0.5 and 1 give a player total of 15 and a card total of 10. Empty slots and
    /// items with no template data are skipped. Results are appended to the given lists, which are
    /// not cleared first.
    /// </summary>
    public void getEquipWingAttrAddition(GameClient game_client, ref List<GameClient.SProInfo> player_pros, ref List<GameClient.SProInfo> card_pros)
    {
        Dictionary<byte, float> Props = new Dictionary<byte, float>();
        Dictionary<byte, float> CardProps = new Dictionary<byte, float>();

        for (byte index = 1; index <= 6; ++index)
        {
            PlayerWings wings = getEquipWingByIndex(index);
            if (wings == null)
            {
                continue;
            }

            GameClient.SWingsData wingsData = game_client.getWingsData(wings.guid_);
            if (wingsData == null)
            {
                continue;
            }

            foreach (KeyValuePair<byte, DisplayPropValueSpecific> prop in wings.props_)
            {
                if (Props.ContainsKey(prop.Key))
                {
                    Props[prop.Key] += prop.Value.Prop_value_;
                }
                else
                {
                    Props.Add(prop.Key, prop.Value.Prop_value_);
                }

                if (CardProps.ContainsKey(prop.Key))
                {
                    CardProps[prop.Key] += prop.Value.Prop_value_ * wingsData.buffer_scale_;
                }
                else
                {
                    CardProps.Add(prop.Key, prop.Value.Prop_value_ * wingsData.buffer_scale_);
                }
            }
        }

        foreach (KeyValuePair<byte, float> pro in Props)
        {
            GameClient.SProInfo info = new GameClient.SProInfo();
            info.pro_index_ = pro.Key;
            info.pro_value_ = pro.Value;
            player_pros.Add(info);
        }

        foreach (KeyValuePair<byte, float> pro in CardProps)
        {
            GameClient.SProInfo info = new GameClient.SProInfo();
            info.pro_index_ = pro.Key;
            info.pro_value_ = pro.Value;
            card_pros.Add(info);
        }
    }

    /// <summary>
    /// Moves the item in src_index to tar_index, or swaps the two items when tar_index is occupied,
    /// updating both the slot map and each item's equip_index_. Returns false without moving
    /// anything when src_index is empty or its id has no item.
    /// </summary>
    public bool dragEquipWing(byte src_index, byte tar_index)
    {
        if (!equip_wings_.ContainsKey(src_index))
        {
            return false;
        }

        PlayerWings src_wings = getEquipWingByIndex(src_index);
        if (src_wings == null)
        {
            return false;
        }

        src_wings.equip_index_ = tar_index;
        if (equip_wings_.ContainsKey(tar_index))
        {
            PlayerWings tar_wings = getEquipWingByIndex(tar_index);
            if (tar_wings == null)
            {
                return false;
            }

            tar_wings.equip_index_ = src_index;

            equip_wings_[src_index] = tar_wings.inst_id_;
            equip_wings_[tar_index] = src_wings.inst_id_;
        }
        else
        {
            // Add would throw if tar_index were already a key, but this branch runs only when it
            // is not.
            equip_wings_.Remove(src_index);
            equip_wings_.Add(tar_index, src_wings.inst_id_);
        }

        return true;
    }
}

public class FashionBag
{
    /// <summary>
    /// All owned fashions, keyed by id_.
    /// </summary>
    public Dictionary<int, PlayerFashion> Fashions_ = new Dictionary<int, PlayerFashion>();
    /// <summary>
    /// Maps an equip slot to a fashion id_. Keys are int while equip_index_ is a byte, which
    /// converts implicitly.
    /// </summary>
    public Dictionary<int, int> equip_fashions_ = new Dictionary<int, int>();

    public void addPlayerFashion(PlayerFashion Fashion)
    {
        // Follows the same rule as addPlayerWings: a repeated id_ replaces the stored item, and
        // the slot is claimed only when state_ is 2 and the slot is free.
        Fashions_[Fashion.id_] = Fashion;
        if (Fashion.state_ == 2 && !equip_fashions_.ContainsKey(Fashion.equip_index_))
        {
            equip_fashions_.Add(Fashion.equip_index_, Fashion.id_);
        }
    }
    public void removePlayerFashion(int id)
    {
        if (!Fashions_.ContainsKey(id))
        {
            return;
        }

        // An equipped fashion first drops the slot entry at its own equip_index_; then the item
        // itself is removed.
        if (Fashions_[id].state_ == 2)
        {
            equip_fashions_.Remove(Fashions_[id].equip_index_);
        }

        Fashions_.Remove(id);
    }

    public PlayerFashion getPlayerFashion(int id)
    {
        if (!Fashions_.ContainsKey(id))
        {
            return null;
        }
        return Fashions_[id];
    }

    /// <summary>
    /// Points the slot at the id and replaces any previous one, without changing the fashion's
    /// state_ or equip_index_.
    /// </summary>
    public void equipFashion(int index, int id)
    {
        if (equip_fashions_.ContainsKey(index))
        {
            equip_fashions_[index] = id;
        }
        else
        {
            equip_fashions_.Add(index, id);
        }
    }

    public void delEquipFashion(int index)
    {
        if (!equip_fashions_.ContainsKey(index))
        {
            return;
        }
        // Only the slot entry is removed; the fashion stays in Fashions_.
        equip_fashions_.Remove(index);
    }

    /// <summary>
    /// Returns null both for an empty slot and for a slot whose id is no longer in Fashions_.
    /// </summary>
    public PlayerFashion getEquipFashionByIndex(int index)
    {
        if (!equip_fashions_.ContainsKey(index))
        {
            return null;
        }

        return getPlayerFashion(equip_fashions_[index]);
    }

    /// <summary>
    /// Sums in the same way as WingsBag.getEquipWingAttrAddition, using fashion template data from
    /// getFashionData; a fashion with no template data adds nothing.
    /// </summary>
    public void getEquipFashionAttrAddition(GameClient game_client, ref List<GameClient.SProInfo> player_pros, ref List<GameClient.SProInfo> card_pros)
    {
        Dictionary<byte, float> Props = new Dictionary<byte, float>();
        Dictionary<byte, float> CardProps = new Dictionary<byte, float>();

        for (int index = 1; index <= 6; ++index)
        {
            PlayerFashion fashion = getEquipFashionByIndex(index);
            if (fashion == null)
            {
                continue;
            }

            GameClient.SFashionData fashionData = game_client.getFashionData(fashion.guid_);
            if (fashionData == null)
            {
                continue;
            }

            foreach (KeyValuePair<byte, DisplayPropValueSpecific> value in fashion.props_)
            {
                if (Props.ContainsKey(value.Key))
                {
                    Props[value.Key] += value.Value.Prop_value_;
                }
                else
                {
                    Props.Add(value.Key, value.Value.Prop_value_);
                }

                if (CardProps.ContainsKey(value.Key))
                {
                    CardProps[value.Key] += value.Value.Prop_value_ * fashionData.buffer_scale_;
                }
                else
                {
                    CardProps.Add(value.Key, value.Value.Prop_value_ * fashionData.buffer_scale_);
                }
            }
        }

        foreach (KeyValuePair<byte, float> pro in Props)
        {
            GameClient.SProInfo info = new GameClient.SProInfo();
            info.pro_index_ = pro.Key;
            info.pro_value_ = pro.Value;
            player_pros.Add(info);
        }

        foreach (KeyValuePair<byte, float> pro in CardProps)
        {
            GameClient.SProInfo info = new GameClient.SProInfo();
            info.pro_index_ = pro.Key;
            info.pro_value_ = pro.Value;
            card_pros.Add(info);
        }
    }

    /// <summary>
    /// Follows the same move-or-swap rule as dragEquipWing; the byte slot numbers convert to the
    /// map's int keys.
    /// </summary>
    public bool dragEquipFashion(byte src_index, byte tar_index)
    {
        if (!equip_fashions_.ContainsKey(src_index))
        {
            return false;
        }

        PlayerFashion src_fashion = getEquipFashionByIndex(src_index);
        if (src_fashion == null)
        {
            return false;
        }

        src_fashion.equip_index_ = tar_index;
        if (equip_fashions_.ContainsKey(tar_index))
        {
            PlayerFashion tar_fashion = getEquipFashionByIndex(tar_index);
            if (tar_fashion == null)
            {
                return false;
            }

            tar_fashion.equip_index_ = src_index;

            equip_fashions_[src_index] = tar_fashion.id_;
            equip_fashions_[tar_index] = src_fashion.id_;
        }
        else
        {
            // Add would throw if tar_index were already a key, but this branch runs only when it
            // is not.
            equip_fashions_.Remove(src_index);
            equip_fashions_.Add(tar_index, src_fashion.id_);
        }

        return true;
    }
}
