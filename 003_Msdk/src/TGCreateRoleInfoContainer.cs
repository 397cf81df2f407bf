/*
 * Loads timed effect sequences for character creation from CSV rows into m_animEffects, keyed by
 * each row's first column, and carries that map through Unity serialization by hand. Each row
 * holds groups of four columns: type code, start time, duration and '|'-separated parameters. Each
 * group becomes a flash, continuous, camera bone or audio info object. OnBeforeSerialize spreads
 * these objects into one typed list per kind and stores a key-to-(type, index) map through
 * SerializeDictionary. OnAfterDeserialize resolves the pairs against the typed lists to rebuild
 * the map, then nulls the lists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

public class TGCreateRoleInfoContainer : SerializableDictionary<string, TGCreateRoleInfoContainer.EffectInfoIndexPairList>,
                              LocalDataMapBase,
                              ISerializationCallbackReceiver
{
    /// <summary>
    /// Locates one effect: type picks the typed list and index is the position in it. For example,
    /// (Audio, 1) is the second entry of _createAduioEffectInfos.
    /// </summary>
    [Serializable]
    public class EffectInfoIndexPair
    {
        public CreateRoleEffectMgr.CreateRoleEffectType type;
        public int index;

        public EffectInfoIndexPair(CreateRoleEffectMgr.CreateRoleEffectType t, int i)
        {
            type = t;
            index = i;
        }
    }

    /// <summary>
    /// Ordered pairs for one key. list is created by the first Add and stays null for a key with no
    /// effects.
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
    /// Runtime map from key to effects in the order their groups appear. It is not serialized
    /// itself; OnAfterDeserialize rebuilds it.
    /// </summary>
    [NonSerialized]
    public Dictionary<string, List<CreateRoleEffectInfoBase>> m_animEffects;

    public TGCreateRoleInfoContainer()
    {
        m_animEffects = new Dictionary<string, List<CreateRoleEffectInfoBase>>();
    }

    /// <summary>
    /// Appends CSV effects to m_animEffects without clearing it first. Calling it twice, or listing
    /// a key on several rows, gathers all the groups under that key. Row 0 is a header and is
    /// skipped, and a null or empty array does nothing.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        char splitComma = ',';
        char splitOr = '|';

        if (rows != null && rows.Length > 0)
        {
            for (int i = 1; i < rows.Length; i++)
            {
                string[] strs = rows[i].Split(splitComma);
                string key = string.Empty;
                // An empty first column leaves key as string.Empty, and that row's effects are
                // stored under the empty key.
                if (!string.IsNullOrEmpty(strs[0]))
                {
                    key = strs[0];
                }
                // A row needs the key plus whole groups of four columns, and anything shorter is
                // logged. A row of exactly four columns passes this check but yields zero groups
                // and adds nothing.
                if (strs.Length>=4)
                {
                    // Trailing columns that do not fill a whole group are ignored. For example, 10
                    // columns give (10-1)/4 = 2 groups, read from columns 1-4 and 5-8, and column
                    // 9 is dropped.
                    int num = (strs.Length-1)/4;
                    List<CreateRoleEffectInfoBase> listTemp = new List<CreateRoleEffectInfoBase>();
                    for (int j = 0; j <num; ++j)
                    {
                        int type = -1;
                        float startTime=0;
                        float duration=0;

                        // Group j occupies columns 4j+1 (type), 4j+2 (start), 4j+3 (duration) and
                        // 4j+4 (parameters). An empty or non-integer type column skips the group
                        // with no log entry.
                        if (!string.IsNullOrEmpty(strs[j*4 + 1]))
                        {
                            if (int.TryParse(strs[j*4 + 1], out type))
                            {
                                if (!string.IsNullOrEmpty(strs[j*4 + 2]))
                                {
                                    // Start time and duration are read with the invariant culture,
                                    // so the decimal separator is a period.
                                    if (float.TryParse(strs[j*4 + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out startTime))
                                    {
                                        if (!string.IsNullOrEmpty(strs[j*4 + 3]))
                                        {
                                            if (float.TryParse(strs[j*4+ 3], NumberStyles.Float, CultureInfo.InvariantCulture, out duration))
                                            {
                                                if (!string.IsNullOrEmpty(strs[j*4 + 4]))
                                                {
                                                    // For types 0 and 1 the parameters are
                                                    // path|attachPoint|posX|posY|posZ|dirX|dirY|dirZ;
                                                    // type 2 takes a single camera offset and type 3
                                                    // takes path|aduioTime. These values use Parse, not
                                                    // TryParse, so a missing or bad parameter throws
                                                    // instead of being logged.
                                                    string[] pramStrs = strs[j * 4 + 4].Split(splitOr);
                                                    if (type == 0)   //flash
                                                    {
                                                        string effectPath = pramStrs[0];

                                                        // The attach point is given as the enum's integer
                                                        // value, and the cast also accepts numbers that name
                                                        // no member.
                                                        EffectAttachPoint attPoint = (EffectAttachPoint)int.Parse(pramStrs[1]);

                                                        Vector3 vPos = new Vector3(float.Parse(pramStrs[2], CultureInfo.InvariantCulture), float.Parse(pramStrs[3], CultureInfo.InvariantCulture), float.Parse(pramStrs[4], CultureInfo.InvariantCulture));
                                                        Vector3 vDir = new Vector3(float.Parse(pramStrs[5], CultureInfo.InvariantCulture), float.Parse(pramStrs[6], CultureInfo.InvariantCulture), float.Parse(pramStrs[7], CultureInfo.InvariantCulture));

                                                        CreateRoleFlashEffectInfo fInfo = new CreateRoleFlashEffectInfo(startTime, duration, attPoint, effectPath, vPos, vDir);
                                                        listTemp.Add(fInfo);
                                                    }
                                                    else if (type == 1)   //Continuous
                                                    {
                                                        string effectPath = pramStrs[0];

                                                        EffectAttachPoint attPoint = (EffectAttachPoint)int.Parse(pramStrs[1]);

                                                        Vector3 vPos = new Vector3(float.Parse(pramStrs[2], CultureInfo.InvariantCulture), float.Parse(pramStrs[3], CultureInfo.InvariantCulture), float.Parse(pramStrs[4], CultureInfo.InvariantCulture));
                                                        Vector3 vDir = new Vector3(float.Parse(pramStrs[5], CultureInfo.InvariantCulture), float.Parse(pramStrs[6], CultureInfo.InvariantCulture), float.Parse(pramStrs[7], CultureInfo.InvariantCulture));

                                                        // The continuous info constructor takes the path
                                                        // before the attach point, the reverse of the flash
                                                        // constructor.
                                                        CreateRoleContinuesEffectInfo cInfo = new CreateRoleContinuesEffectInfo(startTime, duration, effectPath, attPoint, vPos, vDir);
                                                        listTemp.Add(cInfo);
                                                    }
                                                    else if (type == 2)   //Camera Bone
                                                    {
                                                        float cameraOffset = float.Parse(pramStrs[0], CultureInfo.InvariantCulture);

                                                        CreateRoleCameraBoneEffectInfo cInfo = new CreateRoleCameraBoneEffectInfo(startTime, duration, cameraOffset);

                                                        listTemp.Add(cInfo);
                                                    }
                                                    else  if (type == 3)   //aduio
                                                    {
                                                        string path = pramStrs[0];

                                                        float aduioTime = float.Parse(pramStrs[1], CultureInfo.InvariantCulture);

                                                        CreateAduioEffectInfo aduioInfo = new CreateAduioEffectInfo(startTime,duration,path, aduioTime);

                                                        listTemp.Add(aduioInfo);
                                                    }
                                                    else
                                                    {
                                                        // An unknown type code is logged and adds nothing to
                                                        // listTemp.
                                                        EldaRaCore.LogError("Debug  :SkillType    " + type);
                                                    }


                                                    // Each group is merged into the map as soon as it is
                                                    // parsed, so a row's earlier valid groups remain
                                                    // even if a later group fails.
                                                    if (m_animEffects.ContainsKey(key))
                                                    {
                                                        if (null == m_animEffects[key])
                                                        {
                                                            m_animEffects[key] = listTemp;
                                                        }
                                                        else
                                                        {
                                                            // For an unknown type listTemp is empty, and
                                                            // nothing is appended.
                                                            m_animEffects[key].AddRange(listTemp);
                                                        }
                                                      
                                                    }
                                                    else
                                                    {
                                                        // A new key gets a copy of listTemp. For an unknown
                                                        // type code the key is still created, with an empty
                                                        // list.
                                                        m_animEffects.Add(key, new List<CreateRoleEffectInfoBase>(listTemp));
                                                    }
                                                    // listTemp holds at most one group's info at a time
                                                    // and is emptied before the next group.
                                                    listTemp.Clear();
                                                }
                                                else
                                                {
                                                    // An empty parameter column is logged and the group
                                                    // is skipped.
                                                    EldaRaCore.LogError("Debug  :strs[j*4  + 4]     " + strs[j * 4 + 4]);
                                                }
                                            }
                                            else
                                            {
                                                EldaRaCore.LogError("Debug  :strs[j*4  + 3]     " + strs[j * 4 + 3]);
                                            }
                                        }
                                        else
                                        {
                                            EldaRaCore.LogError("Debug  :strs[j*4  + 3]     " + strs[j * 4 + 3]);
                                        }

                                    }
                                    else
                                    {
                                        EldaRaCore.LogError("Debug  :strs[j*4  + 2]     " + strs[j * 4 + 2]);
                                    }


                                }
                                else
                                {
                                    EldaRaCore.LogError("Debug  :strs[j*4  + 2]     " + strs[j * 4 + 2]);
                                }

                            }


                        }
                    }
                }
                else
                {
                    EldaRaCore.LogError("Debug  :strs.Length     "+strs.Length);
                }

            }
        }
    }

    #region Serialize/Deserialize by hand.

    /// <summary>
    /// There is one flat list per concrete effect class, so each entry is written with its own
    /// fields. All keys share these lists, and the key map points into them by index.
    /// </summary>
    [SerializeField]
    [PassCSVCheck]
    List<CreateRoleFlashEffectInfo> _createRoleFlashEffectInfos;
    [PassCSVCheck]
    [SerializeField]
    List<CreateRoleContinuesEffectInfo> _createRoleContinuesEffectInfos;
    [SerializeField]
    [PassCSVCheck]
    List<CreateRoleCameraBoneEffectInfo> _createRoleCameraBoneEffectInfos;

    [SerializeField]
    [PassCSVCheck]
    List<CreateAduioEffectInfo> _createAduioEffectInfos;

    /// <summary>
    /// Appends info to its typed list and records (kind, new index) under key, where the index is
    /// the list count minus one after the append. infos is passed by ref so a null field can be
    /// replaced by a new list. dict must already contain key. A type missing [Serializable] is
    /// logged but still added.
    /// </summary>
    void AddSingleStateEffectInfo<T>(string key, T info, ref List<T> infos, Dictionary<string, EffectInfoIndexPairList> dict) where T : CreateRoleEffectInfoBase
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
        dict[key].Add(new EffectInfoIndexPair(info.m_effectType, (infos.Count - 1)));
    }

    /// <summary>
    /// Unity calls this before it writes the object. For example, key K with [Flash, Audio, Flash]
    /// gives _createRoleFlashEffectInfos two entries and the pairs (Flash,0), (Audio,0), (Flash,1).
    /// A second key's first Flash would then get index 2.
    /// </summary>
    public void OnBeforeSerialize()
    {
        // Starting every typed list empty makes indexes begin at 0, so a repeated serialization
        // does not append duplicates.
        this.ClearAllInternalLists();

        Dictionary<string, EffectInfoIndexPairList> dict = new Dictionary<string, EffectInfoIndexPairList>();

        foreach (KeyValuePair<string, List<CreateRoleEffectInfoBase>> KVP in m_animEffects)
        {
            List<CreateRoleEffectInfoBase> effectInfos = KVP.Value;
            {
                string key = KVP.Key;

                // The key goes in before its effects so that dict[key] exists for
                // AddSingleStateEffectInfo. This also means a key without effects is still
                // written.
                if (!dict.ContainsKey(key))
                {
                    dict.Add(key, new EffectInfoIndexPairList());
                }

                for (int j = 0; j < effectInfos.Count; ++j)
                {
                    CreateRoleEffectInfoBase ed = effectInfos[j];
                    // The switch follows m_effectType rather than the runtime class. A value
                    // outside these four cases is left out of the serialized data.
                    switch (ed.m_effectType)
                    {
                        case CreateRoleEffectMgr.CreateRoleEffectType.Flash:
                            {
                                this.AddSingleStateEffectInfo<CreateRoleFlashEffectInfo>(key, ed as CreateRoleFlashEffectInfo, ref _createRoleFlashEffectInfos, dict);
                            }
                            break;
                        case CreateRoleEffectMgr.CreateRoleEffectType.Continuous:
                            {
                                this.AddSingleStateEffectInfo<CreateRoleContinuesEffectInfo>(key, ed as CreateRoleContinuesEffectInfo, ref _createRoleContinuesEffectInfos, dict);
                            }
                            break;
                        case CreateRoleEffectMgr.CreateRoleEffectType.BoneCamera:
                            {
                                this.AddSingleStateEffectInfo<CreateRoleCameraBoneEffectInfo>(key, ed as CreateRoleCameraBoneEffectInfo, ref _createRoleCameraBoneEffectInfos, dict);
                            }
                            break;
                        case CreateRoleEffectMgr.CreateRoleEffectType.Audio:
                            {
                                this.AddSingleStateEffectInfo<CreateAduioEffectInfo>(key, ed as CreateAduioEffectInfo, ref _createAduioEffectInfos, dict);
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
    /// Nulls all the typed lists. It runs at the start of serialization and after deserialization,
    /// so the lists carry no leftover entries.
    /// </summary>
    void ClearAllInternalLists()
    {
        _createRoleFlashEffectInfos = null;
        _createRoleContinuesEffectInfos = null;
        _createRoleCameraBoneEffectInfos = null;
        _createAduioEffectInfos = null;
    }

    /// <summary>
    /// Unity calls this after it fills the serialized fields. Pairs are resolved in stored order,
    /// so each key keeps its effect order. Keys already in m_animEffects have entries appended.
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

            if (!m_animEffects.ContainsKey(key))
            {
                m_animEffects.Add(key, new List<CreateRoleEffectInfoBase>());
            }

            // Each index must fall within its typed list, which holds when both came from the same
            // OnBeforeSerialize. Otherwise the lookup throws ArgumentOutOfRangeException.
            for (int j = 0; j < infos.list.Count; ++j)
            {
                EffectInfoIndexPair eiPair = infos.list[j];
                switch (eiPair.type)
                {
                    case CreateRoleEffectMgr.CreateRoleEffectType.Flash:
                        {
                            m_animEffects[key].Add(_createRoleFlashEffectInfos[eiPair.index] as CreateRoleEffectInfoBase);
                        }
                        break;
                    case CreateRoleEffectMgr.CreateRoleEffectType.Continuous:
                        {
                            m_animEffects[key].Add(_createRoleContinuesEffectInfos[eiPair.index] as CreateRoleEffectInfoBase);
                        }
                        break;
                    case CreateRoleEffectMgr.CreateRoleEffectType.BoneCamera:
                        {
                            m_animEffects[key].Add(_createRoleCameraBoneEffectInfos[eiPair.index] as CreateRoleEffectInfoBase);
                        }
                        break;
                    case CreateRoleEffectMgr.CreateRoleEffectType.Audio:
                        {
                            m_animEffects[key].Add(_createAduioEffectInfos[eiPair.index] as CreateRoleEffectInfoBase);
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
