/*
 * Builds the display model for one wearable appearance item, either clothes or wings. It first
 * reads the static config row for the item id, then adds instance data from a player's owned item
 * or from a shop entry. Each specialized constructor chains to the config constructor, so Type and
 * Quality are already set when the property and effect lists are built from them. Each effect
 * entry becomes a display string through a per-kind helper: it fetches the effect config,
 * substitutes placeholder letters in the description and adds the formatted bonus. RefreshProperty
 * and RefreshEffect later replace the lists with new values, and GetReward packs the item into a
 * one-count reward.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 时装数据
/// </summary>
public class FashionItemData
{
    /// <summary>
    /// Instance id from an owned item or a shop entry. It stays 0 when the object is built only
    /// from an item id, while ItemId always comes from config.
    /// </summary>
    public int Id; //时装唯一ID
    /// <summary>
    /// Empty unless the object is built from a shop entry.
    /// </summary>
    public Dictionary<int, int> CostDatas; //购买所需花费
    /// <summary>
    /// Set only from a fashion instance. Wings never set it, so it stays false for them.
    /// </summary>
    public bool Color; //是否染过色
    public bool Equip; //是否已经装备
    public int ItemId; //配置表ID
    public string Name; //名称
    public string Atlas; //图标图集
    public string Icon; //图标图片
    public int Quality; //品质
    public int SellMoney; //卖的啥也
    /// <summary>
    /// Always the sprite mapped to the bind-diamond money type, whatever the item.
    /// </summary>
    public string SellMoneyIcon; //卖的啥也图标
    public int Level; //穿戴等级
    public PlayerFashionType Type; //类型
    public bool CanCompose; //可否合成
    public GameClient.EDisplayGetType LockedType; //锁定获得条件
    /// <summary>
    /// The header shows -1 as permanent. It treats any other value as seconds added to
    /// GameClient.date_1970_.
    /// </summary>
    public long Time; //剩余到期时间
    public string Destript; //描述信息
    public byte Source; //来源

    /// <summary>
    /// True only when the config is_show_ equals 1.
    /// </summary>
    public bool IsShow; //外型库可见

    public List<FashionPropertyData> PropertyDatas; //属性
    public List<FashionEffectData> EffectDatas; //天赋
    
    /// <summary>
    /// 武将属性加成
    /// </summary>
    public List<string> BuffProperty;

    //朝代
    private readonly Dictionary<byte, string> m_powerDic = new Dictionary<byte, string>()
    {
        {2, "蜀国"},
        {1, "魏国"},
        {3, "吴国"},
        {4, "东汉"},
        {5, "群雄"},
    };

    //自然
    private readonly Dictionary<byte, string> m_elementDic = new Dictionary<byte, string>()
    {
        {1, "火属性"},
        {3, "水属性"},
        {2, "风属性"},
    }; 

    //职业
    private readonly Dictionary<byte, string> m_professionDic = new Dictionary<byte, string>()
    {
        {1, "战将"},
        {3, "猛将"},
        {4, "谋士"},
        {5, "谋士"},
    };

    //武将属性加成名称
    private const string m_buffName = "武将属性加成";

    /// <summary>
    /// Gives every list and dictionary an empty instance. The other constructors and the Refresh
    /// methods can then rely on non-null collections even when config lookups fail.
    /// </summary>
    public FashionItemData() : base()
    {
        CostDatas = new Dictionary<int, int>();
        PropertyDatas = new List<FashionPropertyData>();
        EffectDatas = new List<FashionEffectData>();
        BuffProperty = new List<string>();
    }

    /// <summary>
    /// 基础数据 未获得
    /// </summary>
    /// <param name="itemId"></param>
    public FashionItemData(int itemId, PlayerFashionType type) : this()
    {
        // Any type other than Clothes is looked up in the wings table.
        if (type == PlayerFashionType.Clothes)
        {
            var data = GameClient.game_client_.getFashionData(itemId);
            // When the config row is missing, every field keeps its default, including Type and
            // Quality. The chained constructors then pass those defaults on to property building.
            if (data != null)
            {
                ItemId = data.guid_;
                Name = data.name_;
                SellMoney = data.sell_of_ticket_;
                SellMoneyIcon = PlayerFashionPredefine.MoneySpriteDic[(int)GameClient.EMoneyType.BindDiamond];
                // Icon and atlas are chosen by the current player's profession id, so the same
                // item can show a different icon for a different profession.
                var profession = EldaRaCore.GetIntance().player_.player_pro_id_;
                Icon = data.getFashionIcon((int)profession);
                Atlas = data.getFashionAtlas((int)profession);
                Level = data.wear_limit_level_;
                Type = PlayerFashionType.Clothes;
                Quality = data.quality_;
                CanCompose = data.can_fuse_ == 1;
                LockedType = (GameClient.EDisplayGetType)data.locked_type_;
                // The scale is a fraction shown as a percent: a scale of 0.5 gives the buff name
                // followed by 50%. This replaces the empty list from the default constructor with
                // a single entry.
                BuffProperty = new List<string>() { string.Format("{0}{1}%", m_buffName, (data.buffer_scale_ * 100).ToString())};
                Destript = data.descript_;
                IsShow = data.is_show_ == 1;
            }
        }
        else
        {
            // Same field mapping as the clothes branch, but read from the wings table, with Type
            // fixed to Wing.
            var data = GameClient.game_client_.getWingsData(itemId);
            if (data != null)
            {
                ItemId = data.guid_;
                Name = data.name_;
                SellMoney = data.sell_of_ticket_;
                SellMoneyIcon = PlayerFashionPredefine.MoneySpriteDic[(int)GameClient.EMoneyType.BindDiamond];
                var profession = EldaRaCore.GetIntance().player_.player_pro_id_;
                Icon = data.getWingsIcon((int)profession);
                Atlas = data.getWingsAtlas((int)profession);
                Level = data.wear_limit_level_;
                Type = PlayerFashionType.Wing;
                Quality = data.quality_;
                CanCompose = data.can_fuse_ == 1;
                LockedType = (GameClient.EDisplayGetType)data.locked_type_;
                BuffProperty = new List<string>() { string.Format("{0}{1}%", m_buffName, (data.buffer_scale_*100).ToString()) };
                Destript = data.descript_;
                IsShow = data.is_show_ == 1;
            }
        }
    }

    /// <summary>
    /// 基础时装数据
    /// </summary>
    /// <param name="playerFashion"></param>
    public FashionItemData(PlayerFashion playerFashion) : this(playerFashion.guid_, PlayerFashionType.Clothes)
    {
        Id = playerFashion.id_;
        Color = playerFashion.dyeing_ == 1;
        // Equip is true only when the instance state equals the on-body state.
        Equip = playerFashion.state_ == (int) GameClient.EPlayerFasionState.Body;
        Time = playerFashion.expire_time_;
        // Quality was set by the chained config constructor. That constructor must run first, or
        // Max would be looked up for quality 0.
        PropertyDatas = GetPropertyDatas(playerFashion.props_, Quality);
        // The server bonus collections become display entries sorted by Order; see the
        // five-argument GetEffectDatas.
        EffectDatas = GetEffectDatas(playerFashion.add_war_soul_, playerFashion.add_all_skill_, playerFashion.add_one_skill_, playerFashion.add_attris_, playerFashion.leader_effect_attri_);
        Source = playerFashion.source_;
    }

    /// <summary>
    /// 基础翅膀数据
    /// </summary>
    /// <param name="playerWings"></param>
    public FashionItemData(PlayerWings playerWings) : this(playerWings.guid_, PlayerFashionType.Wing)
    {
        // Wings take their instance id from inst_id_ and never set Color.
        Id = playerWings.inst_id_;
        Equip = playerWings.state_ == (int)GameClient.EPlayerFasionState.Body;
        Time = playerWings.expire_time_;
        PropertyDatas = GetPropertyDatas(playerWings.props_, Quality);
        EffectDatas = GetEffectDatas(playerWings.add_war_soul_, playerWings.add_all_skill_, playerWings.add_one_skill_, playerWings.add_attris_, playerWings.leader_effect_attri_);
        Source = playerWings.source_;
    }

    /// <summary>
    /// 外型库的数据
    /// </summary>
    /// <param name="appearance"></param>
    /// <param name="type"></param>
    public FashionItemData(GameClient.SAppearanceShop appearance, PlayerFashionType type) : this(appearance.Item_id_, type)
    {
        // The shop entry's own guid goes into Id, while ItemId comes from config through the
        // chained constructor.
        Id = appearance.guid_;
        // A fresh dictionary replaces the default one. If the money type and the ticket type are
        // equal, the ticket amount overwrites the money amount.
        CostDatas = new Dictionary<int, int>();
        CostDatas[(int)appearance.cost_money_type_] = appearance.cost_money_num_;
        CostDatas[(int)appearance.cost_ticket_type_] = appearance.cost_ticket_num_;
        List<GameClient.SAppearanceEffectData> effectData;
        GameClient.SAppearanceItems appearanceItems;
        int[] propertyType;
        double[] propertyValue;
        int propertyCount;
        // Effects and properties are replaced only when the appearance lookup returns true.
        // Otherwise both stay as the empty lists from the default constructor.
        if (EldaRaCore.GetIntance().getAppearanceItems(appearance.Item_id_, out effectData, out appearanceItems,out propertyType,
            out propertyValue, out propertyCount))
        {
            EffectDatas = GetEffectDatas(effectData);
            PropertyDatas = GetPropertyDatas(propertyType, propertyValue, propertyCount, Quality);
        }
    }

    /// <summary>
    /// 刷新属性数据
    /// </summary>
    /// <param name="props"></param>
    public void RefreshProperty(Dictionary<byte, DisplayPropValueSpecific> props)
    {
        // The new values are built first, then each is matched to an old entry with the same Index
        // to record the change. For example, old Index 3 with Property 10 and new Index 3 with 14
        // gives ValueChange 4. A new entry with no old match keeps the ValueChange a new
        // FashionPropertyData starts with.
        List<FashionPropertyData> newDatas = GetPropertyDatas(props, Quality);
        for (int i = 0; i < newDatas.Count; i++)
        {
            for (int j = 0; j < PropertyDatas.Count; j++)
            {
                if (newDatas[i].Index == PropertyDatas[j].Index)
                {
                    newDatas[i].ValueChange = newDatas[i].Property - PropertyDatas[j].Property;
                    // Only the first old entry with the same Index is used.
                    break;
                }
            }
        }
        // The whole list is swapped, so properties absent from props drop out of the display.
        PropertyDatas = newDatas;
    }

    /// <summary>
    /// 刷新天赋属性数据
    /// </summary>
    public void RefreshEffect(DisplayEffectAttriWarSoul add_war_soul_,
Dictionary<int, DisplayEffectALLSkill> add_all_skill_,
Dictionary<int, DisplayEffectSpecificSkill> add_one_skill_,
Dictionary<int, DisplayEffectAttri> add_attris_,
Dictionary<int, DisplayEffectAttriLeader> leader_effect_attri_)
    {
        // Clearing the old list before replacing it also empties it for any other code still
        // holding that list.
        EffectDatas.Clear();
        EffectDatas = GetEffectDatas(add_war_soul_, add_all_skill_, add_one_skill_, add_attris_, leader_effect_attri_);
    }

    /// <summary>
    /// 数据处理
    /// </summary>
    /// <param name="effect_data"></param>
    /// <returns></returns>
    private List<FashionEffectData> GetEffectDatas(List<GameClient.SAppearanceEffectData> effect_data)
    {
        // Used for shop data. Each entry's position in effect_data becomes its Order, and the
        // result keeps input order without sorting.
        List<FashionEffectData> ret = new List<FashionEffectData>();
        if (effect_data != null)
        {
            for (int i = 0; i < effect_data.Count; i++)
            {
                int cnt;
                int[] param_x, param_y, param_z;
                // The effect config is fetched here only to choose a branch by specific_type_;
                // each helper fetches it again for its text and quality. Entries whose config is
                // missing, or whose type matches no case, are dropped.
                GameClient.SAppearaceEffects effectInfo = EldaRaCore.GetIntance().getAppearaceEffects(effect_data[i].effect_id_,
                    out cnt, out param_x, out param_y, out param_z);
                if (effectInfo != null)
                {
                    switch (effectInfo.specific_type_)
                    {
                        case (byte)GameClient.Attri_Effect_Type.eSkill_Content_Attri:
                        {
                            List<int> ids = new List<int>();
                            // card_ids_ is a '|'-separated list, and pieces that do not parse as
                            // int are skipped, so "101|x|102" gives 101 and 102. Null or empty
                            // leaves the id list empty.
                            if (!string.IsNullOrEmpty(effect_data[i].card_ids_))
                            {
                                string[] cards = effect_data[i].card_ids_.Split('|');
                                if (cards.Length > 0)
                                {
                                    for (int j = 0; j < cards.Length; j++)
                                    {
                                        int tempId;
                                        if (int.TryParse(cards[j], out tempId))
                                        {
                                            ids.Add(tempId);
                                        }
                                    }
                                }
                            }
                            // attri_param_s_ is passed as the attribute name, which
                            // GetAttriAddEffectData translates before substituting it.
                            var attriEffectData = GetAttriAddEffectData(effect_data[i].effect_id_, ids,
                                effect_data[i].add_param_x_, effect_data[i].attri_param_s_,
                                effect_data[i].add_value_type_, i);
                            if (attriEffectData != null)
                            {
                                ret.Add(attriEffectData);
                            }
                            break;
                        }
                        case (byte)GameClient.Attri_Effect_Type.eSkill_Content_Skill:
                        {
                            // Same card id parsing as the attribute case, feeding the member name
                            // for the skill text.
                            List<int> ids = new List<int>();
                            if (!string.IsNullOrEmpty(effect_data[i].card_ids_))
                            {
                                string[] cards = effect_data[i].card_ids_.Split('|');
                                if (cards.Length > 0)
                                {
                                    for (int j = 0; j < cards.Length; j++)
                                    {
                                        int tempId;
                                        if (int.TryParse(cards[j], out tempId))
                                        {
                                            ids.Add(tempId);
                                        }
                                    }
                                }
                            }
                            var skillEffectData = GetSkillAddEffectData(effect_data[i].effect_id_, ids,
                                effect_data[i].add_param_x_,i);
                            if (skillEffectData != null)
                            {
                                ret.Add(skillEffectData);
                            }
                            break;
                        }
                        case (byte)GameClient.Attri_Effect_Type.eSkill_Content_War_Solu:
                        {
                            var warSoulEffectData = GetWarSoulEffectData(effect_data[i].effect_id_,
                                effect_data[i].add_param_x_,i);
                            if (warSoulEffectData != null)
                            {
                                ret.Add(warSoulEffectData);
                            }
                            break;
                        }
                        case (byte)GameClient.Attri_Effect_Type.eSkill_Content_Leader:
                        {
                            // Without a LanguageMap, the leader entry is skipped entirely rather
                            // than shown untranslated.
                            LanguageMap data = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
                            if (data != null)
                            {
                                // Here the attribute string is translated directly, whereas the
                                // server-data path first turns an attribute id into a name with
                                // getPropName.
                                string propertyName = data.Translate(effect_data[i].attri_param_s_);
                                var leaderEffectData = GetLeaderOneAttriEffectData(effect_data[i].effect_id_, propertyName,
                                    effect_data[i].add_value_type_,effect_data[i].add_param_x_,i);
                                if (leaderEffectData != null)
                                {
                                    ret.Add(leaderEffectData);
                                }
                            }
                            break;
                        }
                        case (byte)GameClient.Attri_Effect_Type.eSkill_Content_OneSkill:
                        {
                            var oneSkillEffectData = GetOneSkillEffectData(effect_data[i].effect_id_,effect_data[i].add_param_x_,i);
                            if (oneSkillEffectData != null)
                            {
                                ret.Add(oneSkillEffectData);
                            }
                            break;
                        }
                    }   
                }
            }
        }
        return ret;
    }

    private List<FashionEffectData> GetEffectDatas(DisplayEffectAttriWarSoul add_war_soul_,
Dictionary<int, DisplayEffectALLSkill> add_all_skill_,
Dictionary<int, DisplayEffectSpecificSkill> add_one_skill_,
Dictionary<int, DisplayEffectAttri> add_attris_,
Dictionary<int, DisplayEffectAttriLeader> leader_effect_attri_)
    {
        // Used for server item data. Each collection is optional and skipped when null. A helper
        // result is added only when its effect config exists, and Order comes from each value's
        // order_ field.
        List<FashionEffectData> ret = new List<FashionEffectData>();
        if (add_war_soul_ != null)
        {
            var warsoulData = GetWarSoulEffectData(add_war_soul_.effect_id_, add_war_soul_.add_war_soul_,
                add_war_soul_.order_);
            if (warsoulData != null)
            {
                ret.Add(warsoulData);
            }
        }
        if (add_all_skill_ != null)
        {
            foreach (var value in add_all_skill_.Values)
            {
                var skillEffectData = GetSkillAddEffectData(value.effect_id_, value.ods_card_ids_, value.add_value_,
                    value.order_);
                if (skillEffectData != null)
                {
                    ret.Add(skillEffectData);
                }
            }
        }
        if (add_one_skill_ != null)
        {
            foreach (var value in add_one_skill_.Values)
            {
                var oneSkillEffectData = GetOneSkillEffectData(value.effect_id_,
                    value.add_value_, value.order_);
                if (oneSkillEffectData != null)
                {
                    ret.Add(oneSkillEffectData);
                }
            }
        }
        if (add_attris_ != null)
        {
            foreach (var value in add_attris_.Values)
            {
                // The attribute id becomes a name through getPropName, and GetAttriAddEffectData
                // then translates that name.
                var attriData = GetAttriAddEffectData(value.effect_id_, value.ods_card_ids_, value.add_value_,
                    EldaRaCore.GetIntance().getPropName(value.attri_id_), value.value_type_, value.order_);
                if (attriData != null)
                {
                    ret.Add(attriData);
                }
            }
        }
        if (leader_effect_attri_ != null)
        {
            // Leader effects are dropped as a group when no LanguageMap is loaded.
            LanguageMap language = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            if (language != null)
            {
                foreach (var value in leader_effect_attri_.Values)
                {
                    string attriName = EldaRaCore.GetIntance().getPropName(value.attri_id_);
                    string propertyName = language.Translate(attriName);
                    var leaderOneAttriData = GetLeaderOneAttriEffectData(value.effect_id_, propertyName,
                        value.value_type_, value.add_value_, value.order_);
                    if (leaderOneAttriData != null)
                    {
                        ret.Add(leaderOneAttriData);
                    }
                }
            }
        }
        // Sorting by Order merges the different effect kinds into one display sequence. List.Sort
        // is not stable, so entries with equal Order may change places.
        ret.Sort((l, r) => { return l.Order.CompareTo(r.Order);});
        return ret;
    }

    /// <summary>
    /// The value is an int, so the under-1 branch covers zero and negatives. 0 appends "+0.00" and
    /// 5 appends "+5" to the description.
    /// </summary>
    private FashionEffectData GetWarSoulEffectData(int id,int value,int order)
    {
        int cnt;
        int[] param_x, param_y, param_z;
        GameClient.SAppearaceEffects effectInfo = EldaRaCore.GetIntance().getAppearaceEffects(id,
            out cnt, out param_x, out param_y, out param_z);
        if (effectInfo != null)
        {
            string effect = effectInfo.desc_;
            if (value < 1)
            {
                effect = effect + "+" + value.ToString("F2");
            }
            else
            {
                effect = effect + "+" + Mathf.CeilToInt(value).ToString();
            }
            return new FashionEffectData()
            {
                Effect = effect,
                EffectId = id,
                Order = order,
                Quality = effectInfo.effect_quality
            };
        }
        return null;
    }

    /// <summary>
    /// Replaces each 'i' in the effect description with the member name from GetMemberName, then
    /// appends the value. A value below 1 gets two decimals (0.5 gives "+0.50"); any other value is
    /// rounded up (3.2 gives "+4").
    /// </summary>
    private FashionEffectData GetSkillAddEffectData(int id, List<int> cards, float value, int order)
    {
        int cnt;
        int[] param_x, param_y, param_z;
        GameClient.SAppearaceEffects effectInfo = EldaRaCore.GetIntance().getAppearaceEffects(id,
            out cnt, out param_x, out param_y, out param_z);
        if (effectInfo != null)
        {
            string effect = effectInfo.desc_;
            string memberName = GetMemberName(effectInfo.specific_category_,
                effectInfo.specific_category_1_, cards);
            // With no member name, the description keeps its 'i' characters.
            if (!string.IsNullOrEmpty(memberName))
            {
                effect = effect.Replace("i", memberName);
            }
            if (value < 1)
            {
                effect = effect + "+" + value.ToString("F2");
            }
            else
            {
                effect = effect + "+" + Mathf.CeilToInt(value).ToString();
            }
            return new FashionEffectData()
            {
                Effect = effect,
                EffectId = id,
                Order = order,
                Quality = effectInfo.effect_quality
            };
        }
        return null;
    }

    /// <summary>
    /// Works like GetSkillAddEffectData, but also replaces each 's' with the translated attribute
    /// name and formats the value by value_type_.
    /// </summary>
    private FashionEffectData GetAttriAddEffectData(int id, List<int> cards, float value, string attri_id_, int value_type_, int order)
    {
        int cnt;
        int[] param_x, param_y, param_z;
        GameClient.SAppearaceEffects effectInfo = EldaRaCore.GetIntance().getAppearaceEffects(id,
            out cnt, out param_x, out param_y, out param_z);
        if (effectInfo != null)
        {
            string effect = effectInfo.desc_;
            string memberName = GetMemberName(effectInfo.specific_category_,
                effectInfo.specific_category_1_, cards);
            if (!string.IsNullOrEmpty(memberName))
            {
                effect = effect.Replace("i", memberName);
            }
            if (!string.IsNullOrEmpty(attri_id_))
            {
                LanguageMap data = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
                if (data != null)
                {
                    effect = effect.Replace("s", data.Translate(attri_id_));
                }
            }
            // Type 0 is a flat value, formatted as in the skill helper. Any other type is divided
            // by 100 and shown as a percent, so 250 gives "+2.50%".
            if (value_type_ == 0)
            {
                if (value < 1)
                {
                    effect = effect + "+" + value.ToString("F2");
                }
                else
                {
                    effect = effect + "+" + Mathf.CeilToInt(value).ToString();
                }
            }
            else
            {
                effect = effect + "+" + (value/100).ToString("F2") + "%";
            }
            return new FashionEffectData()
            {
                Effect = effect,
                EffectId = id,
                Order = order,
                Quality = effectInfo.effect_quality
            };
        }
        return null;
    }

    /// <summary>
    /// specific_value_ serves as a raw skill id and, after integer division by 100, as the card id:
    /// 12345 gives card 123. 'i' becomes the card name, 's' the skill name and 'N' the value. Here
    /// the value is placed inside the text instead of appended.
    /// </summary>
    private FashionEffectData GetOneSkillEffectData(int id, float value, int order)
    {
        int cnt;
        int[] param_x, param_y, param_z;
        GameClient.SAppearaceEffects effectInfo = EldaRaCore.GetIntance().getAppearaceEffects(id,
            out cnt, out param_x, out param_y, out param_z);
        if (effectInfo != null)
        {
            string effect = effectInfo.desc_;
            int specificValue = effectInfo.specific_value_;
            // The skill is looked up at the default talent level.
            GameClient.SSkillData skilldata = EldaRaCore.GetIntance().getSkillDataByRawId(specificValue,GameClient.ETalentLevelMolde.ELEVEL_DEFAULT); 
            int cardId = specificValue/100;
            GameClient.SCardData carddata = EldaRaCore.GetIntance().getCardData(cardId);
            if (carddata != null)
            {
                effect = effect.Replace("i", carddata.cardName_);
            }
            if (skilldata != null)
            {
                effect = effect.Replace("s", skilldata.skillName_);
            }
            // Same threshold as the other helpers: 0.5 becomes "0.50" and 3.2 becomes "4".
            if (value < 1)
            {
                effect = effect.Replace("N", value.ToString("F2"));
            }
            else
            {
                effect = effect.Replace("N", Mathf.CeilToInt(value).ToString());
            }
            return new FashionEffectData()
            {
                Effect = effect,
                EffectId = id,
                Order = order,
                Quality = effectInfo.effect_quality
            };
        }
        return null;
    }

    /// <summary>
    /// Replaces each 's' with the already translated property name. The value is then appended by
    /// value_type, as in the attribute helper.
    /// </summary>
    private FashionEffectData GetLeaderOneAttriEffectData(int id, string propertyName, int value_type, float add_value,int order)
    {
        int cnt;
        int[] param_x, param_y, param_z;
        GameClient.SAppearaceEffects effectInfo = EldaRaCore.GetIntance().getAppearaceEffects(id,
            out cnt, out param_x, out param_y, out param_z);
        string effect=string.Empty;
        if (effectInfo != null)
        {
            effect = effectInfo.desc_.Replace("s", propertyName);
            if (value_type == 0)//非百分比
            {
                if (add_value < 1)
                {
                    effect = effect + "+" + add_value.ToString("F2");
                }
                else
                {
                    effect = effect + "+" + Mathf.CeilToInt(add_value).ToString();
                }
            }
            else
            {
                effect = effect + "+" + (add_value/100).ToString("F2") + "%";
            }
            return new FashionEffectData()
            {
                Effect = effect,
                EffectId = id,
                Order = order,
                Quality = effectInfo.effect_quality
            };
        }
        return null;
    }

    /// <summary>
    /// 数据处理
    /// </summary>
    /// <param name="props_"></param>
    /// <returns></returns>
    private List<FashionPropertyData> GetPropertyDatas(Dictionary<byte, DisplayPropValueSpecific> props_, int quality)
    {
        // Both maps are required; without either one the result is an empty list.
        LanguageMap language = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        TGPropIconDataMap dataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        List<FashionPropertyData> ret = new List<FashionPropertyData>();
        if (language != null && dataMap != null)
        {
            // One entry is made per value; the dictionary key is not read, only Prop_index_.
            foreach (var value in props_.Values)
            {
                // The untranslated prop name is the key for both translation and icon lookup.
                string attriName = EldaRaCore.GetIntance().getPropName(value.Prop_index_);
                FashionPropertyData data = new FashionPropertyData();
                data.Index = value.Prop_index_;
                // Values are rounded up, so 12.1 shows as 13.
                data.Property = Mathf.CeilToInt(value.Prop_value_);
                data.Name = language.Translate(attriName);
                TGPropIconData iconData = dataMap.GetPropIconData(attriName);
                if (iconData != null)
                {
                    data.Icon = iconData.m_icon;
                }
                GameClient.EAppearaceType type;
                // Max is filled only when this item's Type maps to an appearance type and a row
                // exists for that type, quality and prop index. Type must be set before this call.
                if (PlayerFashionPredefine.FashionTypeToAppearaceTypes.TryGetValue((int)this.Type, out type))
                {
                    var attriData = EldaRaCore.GetIntance().getAppearanceAttriValue(type, quality, value.Prop_index_);
                    if (attriData != null)
                    {
                        data.Max = Mathf.CeilToInt(attriData.max_);
                    }
                }
                ret.Add(data);
            }
        }
        return ret;
    }

    private List<FashionPropertyData> GetPropertyDatas(int[] type, double[] value, int count, int quality)
    {
        // Array form used for shop data. It reads count entries from both arrays, so count must
        // not exceed either array's length; a null array gives an empty result.
        List<FashionPropertyData> ret = new List<FashionPropertyData>();
        if (type != null && value != null)
        {
            LanguageMap language = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            TGPropIconDataMap dataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
            if (language != null && dataMap != null)
            {
                for (int i = 0; i < count; i++)
                {
                    string attriName = EldaRaCore.GetIntance().getPropName(type[i]);
                    FashionPropertyData data = new FashionPropertyData();
                    data.Index = type[i];
                    // The double is narrowed to float before rounding up.
                    data.Property = Mathf.CeilToInt((float)value[i]);
                    data.Name = language.Translate(attriName);
                    TGPropIconData iconData = dataMap.GetPropIconData(attriName);
                    if (iconData != null)
                    {
                        data.Icon = iconData.m_icon;
                    }
                    GameClient.EAppearaceType appearanceType;
                    if (PlayerFashionPredefine.FashionTypeToAppearaceTypes.TryGetValue((int)this.Type, out appearanceType))
                    {
                        var attriData = EldaRaCore.GetIntance().getAppearanceAttriValue(appearanceType, quality, type[i]);
                        if (attriData != null)
                        {
                            data.Max = Mathf.CeilToInt(attriData.max_);
                        }
                    }
                    ret.Add(data);
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Turns an effect's category pair into the name placed into its description. Categories 2, 3
    /// and 4 look up specific_category_1_ in the kingdom, element and profession tables, and
    /// category 5 joins card names. Any other category, or a missing key, yields an empty string,
    /// which callers treat as no substitution.
    /// </summary>
    private string GetMemberName(byte specific_category_, byte specific_category_1_, List<int> ids)
    {
        switch (specific_category_)
        {
            case 2://Property_BelongkingdomMemberEffect
            {
                if (m_powerDic.ContainsKey(specific_category_1_))
                {
                    return m_powerDic[specific_category_1_];
                }
                break;
            }
            case 5://Property_BelongingcardMemberEffect
            {
                if (ids != null && ids.Count > 0)
                {
                    // Card names are comma-joined in id order, and ids with no card data are
                    // skipped. Ids 101 and 102 named A and B give "A,B"; if no id resolves, the
                    // result is empty.
                    string name = string.Empty;
                    for (int i = 0; i < ids.Count; i++)
                    {
                        var data = EldaRaCore.GetIntance().getCardData(ids[i]);
                        if (data != null)
                        {
                            if (!string.IsNullOrEmpty(name))
                            {
                                name = string.Format("{0},{1}", name, data.cardName_);
                            }
                            else
                            {
                                name = data.cardName_;
                            }
                        }
                    }
                    return name;
                }
                break;
            }
            case 3://Property_BelongingnatureMemberEffect
            {
                if (m_elementDic.ContainsKey(specific_category_1_))
                {
                    return m_elementDic[specific_category_1_];
                }
                break;
            }
            case 4://Property_BelongingjobMemberEffect
            {
                if (m_professionDic.ContainsKey(specific_category_1_))
                {
                    return m_professionDic[specific_category_1_];
                }
                break;
            }
            default:
            {
                break;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds a reward for the config ItemId with a count of one.
    /// </summary>
    public GameClient.PlayerReward GetReward()
    {
        GameClient.PlayerReward reward = new GameClient.PlayerReward();
        reward.reward_id_ = ItemId;
        GameClient.ERewardType type;
        // When Type has no reward mapping, reward_type_ keeps the value a new PlayerReward starts
        // with.
        if (PlayerFashionPredefine.FashionTypeToRewardTypes.TryGetValue((int)this.Type, out type))
        {
            reward.reward_type_ = (byte) type;
        }
        reward.reward_count_ = 1;
        return reward;
    }
}
