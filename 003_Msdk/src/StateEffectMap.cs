/*
 * Loads per-key lists of state effects from CSV rows into m_effects, then carries that map of
 * mixed effect classes through Unity serialization by hand. SetMapCsv builds one list per row key
 * and creates the concrete effect class chosen by the type code at the front of each cell.
 * OnBeforeSerialize spreads the effects into one typed list per effect kind and hands a
 * key-to-(type, index) map to SerializeDictionary. OnAfterDeserialize reads that map back and
 * resolves each pair against the typed lists to rebuild m_effects. OnBeforeSerialize fills the
 * typed lists, and OnAfterDeserialize nulls them again once it has used them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class StateEffectMap : SerializableDictionary<string, StateEffectMap.EffectInfoIndexPairList>,
                              LocalDataMapBase,
                              ISerializationCallbackReceiver
{
    /// <summary>
    /// Points at one effect: type selects which typed list to look in, and index is the position in
    /// that list. For example, (ColorChange, 2) means the third entry of _colorStateEffectInfos.
    /// </summary>
    [Serializable]
    public class EffectInfoIndexPair
    {
        public TGStateEffectType type;
        public int index;

        public EffectInfoIndexPair(TGStateEffectType t, int i)
        {
            type = t;
            index = i;
        }
    }

    /// <summary>
    /// Holds the ordered pairs for one key. list stays null until the first Add, so a key with no
    /// effects is stored with a null list.
    /// </summary>
    [Serializable]
    public class EffectInfoIndexPairList
    {
        public List<EffectInfoIndexPair> list;

        public EffectInfoIndexPairList()
        {
        }

        public void Add(EffectInfoIndexPair pair)
        {
            if (null == list)
            {
                list = new List<EffectInfoIndexPair>();
            }
            list.Add(pair);
        }
    }

    /// <summary>
    /// Runtime map from row key to its effects in CSV column order. It is not serialized directly;
    /// the callbacks below convert it to and from the typed lists.
    /// </summary>
    [NonSerialized]
    public Dictionary<string, List<StateEffectInfoBase>> m_effects;

    public StateEffectMap()
    {
        m_effects = new Dictionary<string, List<StateEffectInfoBase>>();
    }

    /// <summary>
    /// Rebuilds m_effects from CSV text, one string per line. Row 0 is treated as a header and
    /// skipped, and so are empty lines. Column 0 is the key and column 1 is not read. Every column
    /// from 2 on is one effect cell of the form typeCode|..., where typeCode is the integer value
    /// of a TGStateEffectType.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        char splitComma = ',';
        char splitOr = '|';
        // Clearing first means a reload replaces the whole map instead of merging into it.
        m_effects.Clear();
        string key = string.Empty;
        // One scratch list is reused for every row; it is cleared per row and copied on insert.
        List<StateEffectInfoBase> basic = new List<StateEffectInfoBase>();
        for (int i = 1; i < rows.Length; i++)
        {
            if (rows[i].Length > 0)
            {
                string[] strs = rows[i].Split(splitComma);
                // A row with an empty key is logged and dropped, together with all its effects.
                if (!string.IsNullOrEmpty(strs[0]))
                {
                    key = strs[0];
                    basic.Clear();

                    if (strs.Length > 2)
                    {
                        // skill description  start from 2
                        for (int j = 2; j < strs.Length; ++j)
                        {
                            if (!string.IsNullOrEmpty(strs[j]))
                            {
                                // Only the first '|' part is read here, to choose the class. The
                                // whole cell, type code included, goes to that class's constructor
                                // to parse.
                                string[] skillInfo = strs[j].Split(splitOr);
                                if (!string.IsNullOrEmpty(skillInfo[0]))
                                {
                                    StateEffectInfoBase effectInfo = null;

                                    // The code is compared as text against the enum's integer
                                    // value, so a code with a leading zero or surrounding spaces
                                    // matches nothing.
                                    if (skillInfo[0] == ((int)TGStateEffectType.Prefab).ToString())
                                    {
                                        effectInfo = new PrefabStateEffectInfo(strs[j]);
                                    }
                                    else if (skillInfo[0] == ((int)TGStateEffectType.ColorChange).ToString())
                                    {
                                        effectInfo = new ColorStateEffectInfo(strs[j]);
                                    }
                                    else if (skillInfo[0] == ((int)TGStateEffectType.FloatChange).ToString())
                                    {
                                        effectInfo = new FloatStateEffectInfo(strs[j]);
                                    }
                                    else if (skillInfo[0] == ((int)TGStateEffectType.Scale).ToString())
                                    {
                                        effectInfo = new ScaleStateEffectInfo(strs[j]);
                                    }
                                    else if (skillInfo[0] == ((int)TGStateEffectType.LayerWeight).ToString())
                                    {
                                        effectInfo = new LayerWeightStateEffectInfo(strs[j]);
                                    }
                                    else if (skillInfo[0] == ((int)TGStateEffectType.IdleState).ToString())
                                    {
                                        effectInfo = new IdleStateEffectInfo(strs[j]);
                                    }
                                    else if (skillInfo[0] == ((int)TGStateEffectType.AnimatorEnable).ToString())
                                    {
                                        effectInfo = new AnimatorEnableStateEffectInfo(strs[j]);
                                    }
                                    // A cell whose code matches none of the seven kinds leaves
                                    // effectInfo null and is skipped without a log entry.
                                    if (effectInfo != null)
                                    {
                                        basic.Add(effectInfo);
                                    }
                                }
                            }
                        }
                    }
                    // Copying basic keeps the stored list independent of the scratch list, which
                    // is cleared on the next row. A key that is already present makes
                    // Dictionary.Add throw ArgumentException, so keys must be unique across the
                    // file. A row with only a key still gets an empty list.
                    m_effects.Add(key, new List<StateEffectInfoBase>(basic));
                }
                else
                {
                    EldaRaCore.LogError("Debug  :Error arr[0]:" + strs[0]);
                }
            }
        }
    }
    #region Serialize/Deserialize by hand.

    /// <summary>
    /// There is one flat list per concrete effect type, so each entry is written with its own
    /// class's fields. The key map refers into these lists by index.
    /// </summary>
    [SerializeField]
    [PassCSVCheck]
    List<PrefabStateEffectInfo> _prefabStateEffectInfos;
    [PassCSVCheck]
    [SerializeField]
    List<ColorStateEffectInfo> _colorStateEffectInfos;
    [PassCSVCheck]
    [SerializeField]
    List<FloatStateEffectInfo> _floatStateEffectInfos;
    [PassCSVCheck]
    [SerializeField]
    List<ScaleStateEffectInfo> _scaleStateEffectInfos;
    [SerializeField]
    [PassCSVCheck]
    List<LayerWeightStateEffectInfo> _layerWeightStateEffectInfos;
    [PassCSVCheck]
    [SerializeField]
    List<IdleStateEffectInfo> _idleStateEffectInfos;
    [PassCSVCheck]
    [SerializeField]
    List<AnimatorEnableStateEffectInfo> _animatorEnableStateEffectInfos;

    /// <summary>
    /// Appends info to the typed list for its kind and records under key where it landed, so the
    /// recorded index is the list's count minus one. infos is passed by ref because a null field is
    /// replaced here by a new list. dict must already hold key, or the indexer throws
    /// KeyNotFoundException. A type without [Serializable] is still added; the check only logs.
    /// </summary>
    void AddSingleStateEffectInfo<T>(string key, T info, ref List<T> infos, Dictionary<string, EffectInfoIndexPairList> dict) where T : StateEffectInfoBase
    {
        // just test if the T type is [Serializable]
        if (null ==
            Attribute.GetCustomAttribute(
                typeof(T),
                typeof(SerializableAttribute)))
        {
            EldaRaCore.LogError(string.Format("{0} will not be serialized because it doesn't have [Serializable]", typeof(T).ToString()));
        }

        // add to states list
        if (null == infos)
        {
            infos = new List<T>();
        }
        infos.Add(info);

        // add to map list
        dict[key].Add(new EffectInfoIndexPair(info.m_stateEffectType, (infos.Count - 1)));
    }

    /// <summary>
    /// Nulls every typed list so the next OnBeforeSerialize starts its indexes at 0 and no entries
    /// stay in memory after deserialization.
    /// </summary>
    void ClearAllInternalLists()
    {
        _animatorEnableStateEffectInfos = null;
        _colorStateEffectInfos = null;
        _floatStateEffectInfos = null;
        _idleStateEffectInfos = null;
        _layerWeightStateEffectInfos = null;
        _prefabStateEffectInfos = null;
        _scaleStateEffectInfos = null;
    }

    /// <summary>
    /// Unity calls this before it writes the object, and it flattens m_effects into the typed
    /// lists. For example, key A holding [Color, Prefab, Color] and key B holding [Color] give
    /// _colorStateEffectInfos three entries. The pairs are A: (ColorChange,0), (Prefab,0),
    /// (ColorChange,1) and B: (ColorChange,2), because all keys share the typed lists.
    /// </summary>
    public void OnBeforeSerialize()
    {
        // Without this step, each serialization pass would append the same effects again and the
        // lists would keep growing.
        this.ClearAllInternalLists();

        Dictionary<string, EffectInfoIndexPairList> dict = new Dictionary<string, EffectInfoIndexPairList>();

        foreach (KeyValuePair<string, List<StateEffectInfoBase>> KVP in m_effects)
        {
            List<StateEffectInfoBase> effectInfos = KVP.Value;
            {
                string key = KVP.Key;

                // The key is added before its effects so that AddSingleStateEffectInfo can index
                // dict[key]. It also lets a key with no effects survive the round trip.
                if (!dict.ContainsKey(key))
                {
                    dict.Add(key, new EffectInfoIndexPairList());
                }

                for (int j = 0; j < effectInfos.Count; ++j)
                {
                    StateEffectInfoBase ed = effectInfos[j];
                    // The switch uses the m_stateEffectType field, not the runtime class. A type
                    // value outside these seven cases leaves that effect out of the serialized
                    // data.
                    switch (ed.m_stateEffectType)
                    {
                        case TGStateEffectType.AnimatorEnable:
                            {
                                this.AddSingleStateEffectInfo<AnimatorEnableStateEffectInfo>(key, ed as AnimatorEnableStateEffectInfo, ref _animatorEnableStateEffectInfos, dict);
                            }
                            break;
                        case TGStateEffectType.ColorChange:
                            {
                                this.AddSingleStateEffectInfo<ColorStateEffectInfo>(key, ed as ColorStateEffectInfo, ref _colorStateEffectInfos, dict);
                            }
                            break;
                        case TGStateEffectType.FloatChange:
                            {
                                this.AddSingleStateEffectInfo<FloatStateEffectInfo>(key, ed as FloatStateEffectInfo, ref _floatStateEffectInfos, dict);
                            }
                            break;
                        case TGStateEffectType.IdleState:
                            {
                                this.AddSingleStateEffectInfo<IdleStateEffectInfo>(key, ed as IdleStateEffectInfo, ref _idleStateEffectInfos, dict);
                            }
                            break;
                        case TGStateEffectType.LayerWeight:
                            {
                                this.AddSingleStateEffectInfo<LayerWeightStateEffectInfo>(key, ed as LayerWeightStateEffectInfo, ref _layerWeightStateEffectInfos, dict);
                            }
                            break;
                        case TGStateEffectType.Prefab:
                            {
                                this.AddSingleStateEffectInfo<PrefabStateEffectInfo>(key, ed as PrefabStateEffectInfo, ref _prefabStateEffectInfos, dict);
                            }
                            break;
                        case TGStateEffectType.Scale:
                            {
                                this.AddSingleStateEffectInfo<ScaleStateEffectInfo>(key, ed as ScaleStateEffectInfo, ref _scaleStateEffectInfos, dict);
                            }
                            break;
                    }
                }
            }
        }

        // do actual serialization
        SerializeDictionary(dict);
    }

    /// <summary>
    /// Unity calls this after it has filled the serialized fields. Each key's pairs are resolved in
    /// order against the typed lists, so the effect order per key matches what OnBeforeSerialize
    /// saw. Keys already in m_effects are appended to, not replaced.
    /// </summary>
    public void OnAfterDeserialize()
    {
        Dictionary<string, EffectInfoIndexPairList> dict = null;

        // by using this method. SerializableDictionary will free all internal serialized lists
        DeserializeDictionary(ref dict);

        foreach (KeyValuePair<string, EffectInfoIndexPairList> pair in dict)
        {
            string key = pair.Key;
            EffectInfoIndexPairList infos = pair.Value;

            if (!m_effects.ContainsKey(key))
            {
                m_effects.Add(key, new List<StateEffectInfoBase>());
            }

            // An index past the end of its typed list throws ArgumentOutOfRangeException, so the
            // pairs and the typed lists must come from the same serialization pass.
            for (int j = 0; j < infos.list.Count; ++j)
            {
                EffectInfoIndexPair eiPair = infos.list[j];
                switch (eiPair.type)
                {
                    case TGStateEffectType.AnimatorEnable:
                        {
                            m_effects[key].Add(_animatorEnableStateEffectInfos[eiPair.index] as StateEffectInfoBase);
                        }
                        break;
                    case TGStateEffectType.ColorChange:
                        {
                            m_effects[key].Add(_colorStateEffectInfos[eiPair.index] as StateEffectInfoBase);
                        }
                        break;
                    case TGStateEffectType.FloatChange:
                        {
                            m_effects[key].Add(_floatStateEffectInfos[eiPair.index] as StateEffectInfoBase);
                        }
                        break;
                    case TGStateEffectType.IdleState:
                        {
                            m_effects[key].Add(_idleStateEffectInfos[eiPair.index] as StateEffectInfoBase);
                        }
                        break;
                    case TGStateEffectType.LayerWeight:
                        {
                            m_effects[key].Add(_layerWeightStateEffectInfos[eiPair.index] as StateEffectInfoBase);
                        }
                        break;
                    case TGStateEffectType.Prefab:
                        {
                            m_effects[key].Add(_prefabStateEffectInfos[eiPair.index] as StateEffectInfoBase);
                        }
                        break;
                    case TGStateEffectType.Scale:
                        {
                            m_effects[key].Add(_scaleStateEffectInfos[eiPair.index] as StateEffectInfoBase);
                        }
                        break;
                }
            }
        }

        // free the internal lists so they are not kept in the serialized data
        ClearAllInternalLists();
    }
    #endregion
}
