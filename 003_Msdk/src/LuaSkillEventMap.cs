/*
 * Turns CSV tables of skill effects into in-memory maps and, for the per-level table, keeps that
 * map across Unity asset serialization. TGSkillTypeEventInfoContainer.SetMapCsv parses rows into
 * m_skillInfoMap, keyed by group, then by level, with each entry an ordered effect list held by
 * TGSkillTypeEventInfo. OnBeforeSerialize flattens that map into one serialized list per concrete
 * effect class plus OneRow records of (type, index) pairs. OnAfterDeserialize rebuilds the map
 * from those records and then nulls the lists again. TGSkillTypeEventInfo's copy constructor
 * rebuilds an effect list with new instances per type, and TGTeamSkillEventContainer parses a
 * similar table without a level column into a plain group-to-list map.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

/// <summary>
/// Holds the parsed per-level effect table. m_skillInfoMap is the working form that code reads and
/// writes. The private lists below are only a flattened copy made for Unity's serializer, which
/// does not store dictionaries and stores a List&lt;EffectInfoBase&gt; by its declared element
/// type, so derived effect data would be lost without the split.
/// </summary>
public class TGSkillTypeEventInfoContainer : ScriptableObject,
    LocalDataMapBase, ISerializationCallbackReceiver
{
    /// <summary>
    /// this field is NOT serialized, it's built on the fly.
    /// 
    /// It maps(group, levelId) to a list of effect infos in the group, at a particular level
    /// </summary>
    [System.NonSerialized]
    public Dictionary<string, Dictionary<int, TGSkillTypeEventInfo>> m_skillInfoMap = new Dictionary<string, Dictionary<int, TGSkillTypeEventInfo>>();

    #region
    /// <summary>
    ///  Here are the actual serialized data.
    ///  
    ///  Basically depict a table in memory.
    ///  
    ///  Each one of these serialized fields is a "column field" (or covers only a few columns)
    /// </summary>
    [PassCSVCheck]
    [SerializeField]
    private List<MultiConnectEffectInfo> _multiConnectEffectInfos;

    /// <summary>
    /// Like the other typed lists, this is filled by OnBeforeSerialize and set to null by
    /// ClearAllInternalLists at the end of OnAfterDeserialize, so its contents only mirror
    /// m_skillInfoMap as of the last serialization; read effects through the map instead.
    /// </summary>
    [PassCSVCheck]
    [SerializeField]
    private List<FlyingEffectInfo> _flyingEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<FlashEffectInfo> _flashEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<ContinuousEffectInfo> _continuousEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<CameraZeroAnimationEffectInfo> _cameraZeroAnimationEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<CameraAnimationEffectInfo> _cameraAnimationEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<CameraParentAnimEffectInfo> _cameraParentAnimEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<CameraHeroAnimEffectInfo> _cameraHeroAnimEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<FloatPropertyChangEffectInfo> _floatPropertyChangEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<ColorChangeEffectInfo> _colorChangeEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<ScaleEffectInfo> _scaleEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<HitEffectInfo> _hitEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<AudioEffectInfo> _audioEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<HideEffectInfo> _hideEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<PositionEffectInfo> _positionEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<ChangeFaceEffectInfo> _changeFaceEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<ChainEffectInfo> _chainEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<CameraMaskEffectInfo> _cameraMaskEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<CameraPrefabEffectInfo> _cameraPrefabEffectInfos;

    [PassCSVCheck]
    [SerializeField]
    private List<CameraHeroBoneEffectInfo> _cameraHeroBoneEffectInfos;

    #endregion

    /// <summary>
    /// Each instance of this class stands for one row in the CSV file
    /// </summary>
    [System.Serializable]
    public class OneRow
    {
        /// <summary>
        /// Holds the outer key of m_skillInfoMap, which SetMapCsv takes from the first CSV cell,
        /// the group.
        /// </summary>
        public string prefabName;
        /// <summary>
        /// Holds the inner key of m_skillInfoMap, the level number SetMapCsv parses from the second
        /// CSV cell.
        /// </summary>
        public int skillType;

        /// <summary>
        /// One pair per effect, in the same order as the effects in that level's m_effectList, so
        /// rebuilding the map restores the original effect order.
        /// </summary>
        public List<SkillInfoIndexPair> skillTypeEventInfoIndices;
    }

    /// <summary>
    /// Rebuilt from scratch by each OnBeforeSerialize, one entry per (group, level) key pair in
    /// m_skillInfoMap, including levels whose effect list is empty.
    /// </summary>
    [PassCSVCheck]
    [SerializeField]
    private List<OneRow> _rows;

    /// <summary>
    /// Every call to this function will clear
    /// 
    /// It just tells which group belongs to what.
    /// </summary>
    /// <param name="rows"></param>
    public void SetMapCsv(string[] rows)
    {
        char[] separatorArr = { ',' };

        // A header-only or empty array leaves m_skillInfoMap untouched; the previous content is
        // cleared and replaced only when at least one data row exists.
        if (rows.Length > 1)
        {
            m_skillInfoMap.Clear();
            // Row 0 is treated as a header and never parsed.
            for (int i = 1; i < rows.Length; ++i)
            {
                string[] atoms = rows[i].Split(separatorArr);
                // Rows of two or fewer cells cannot hold both a group and a level, so they are
                // skipped; the value logged is the total row count, not the row's content.
                if (atoms.Length <= 2)
                {
                    EldaRaCore.LogError(rows.Length);
                    continue;
                }

                string group = string.Empty;
                // Rows with an empty first cell are dropped. The group name is used exactly as
                // written, with no trimming, so "A" and "A " become different keys.
                if (!string.IsNullOrEmpty(atoms[0]))
                {
                    group = atoms[0];

                }
                else
                {
                    continue;
                }

                int level = -1;
                // A missing or non-integer level drops the whole row, so no level key is ever
                // created from it.
                if (string.IsNullOrEmpty(atoms[1]) || !int.TryParse(atoms[1], out level))
                {
                    continue;
                }

                // Rows of five or more cells carry effect blocks of five cells each after the
                // group and level: block j uses cell j*5+2 for the effect type number, j*5+3 for
                // the start time, j*5+4 for the duration and j*5+6 for the effect name; cell j*5+5
                // is not read here.
                if (atoms.Length > 4)
                {
                    // Trailing cells that do not fill a whole block are ignored. For example, 12
                    // cells give (12 - 2) / 5 = 2 blocks using cells 2-4 and 6, then 7-9 and 11; 9
                    // cells give 1 block; 5 or 6 cells give 0, so such a row adds nothing, not
                    // even its level.
                    int num = (atoms.Length - 2) / 5;
                    for (int j = 0; j < num; ++j)
                    {
                        int skillType = 0;
                        float timeStarted = 0f;
                        float lastTime = 0f;
                        // A block whose type cell is empty is skipped without a log (see the else
                        // branch). An unparsable type, start time or duration is logged and only
                        // that block is skipped, while the rest of the row is still read.
                        if (!string.IsNullOrEmpty(atoms[j * 5 + 2]) && int.TryParse(atoms[j * 5 + 2], out skillType))
                        {
                            // Times are parsed with the invariant culture, so a decimal point is
                            // the separator regardless of the device's locale settings.
                            if (!string.IsNullOrEmpty(atoms[j * 5 + 3]) && float.TryParse(atoms[j * 5 + 3], NumberStyles.Float, CultureInfo.InvariantCulture, out timeStarted))
                            {
                                if (!string.IsNullOrEmpty(atoms[j * 5 + 4]) && float.TryParse(atoms[j * 5 + 4], NumberStyles.Float, CultureInfo.InvariantCulture, out lastTime))
                                {
                                    // The effect name is passed through
                                    // TGCommonFunc.RemoveBlankChar before use; the team table
                                    // parser below uses its name cell unchanged.
                                    string fx = TGCommonFunc.RemoveBlankChar(atoms[j * 5 + 6]);
                                    EffectInfoBase tgEffectInfo = null;
                                    // The type number is cast straight to TGSkillEffectType; a
                                    // number that matches none of these cases, including one
                                    // outside the enum's defined values, falls to default and
                                    // leaves tgEffectInfo null.
                                    switch ((TGSkillEffectType)skillType)
                                    {
                                        case TGSkillEffectType.Flying:
                                            {
                                                // Start time and duration are widened from float to
                                                // double for the effect constructors, so they keep
                                                // only the precision the float parse gave them.
                                                tgEffectInfo = new FlyingEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.CameraZero:
                                            {
                                                tgEffectInfo = new CameraZeroAnimationEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.CameraAnimation:
                                            {
                                                tgEffectInfo = new CameraAnimationEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.Continuous:
                                            {
                                                tgEffectInfo = new ContinuousEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.Flash:
                                            {
                                                tgEffectInfo = new FlashEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.CameraParentAnim:
                                            {
                                                tgEffectInfo = new CameraParentAnimEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.CameraHeroAnim:
                                            {
                                                tgEffectInfo = new CameraHeroAnimEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.Scale:
                                            {
                                                tgEffectInfo = new ScaleEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.ColorChange:
                                            {
                                                tgEffectInfo = new ColorChangeEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.FloatChange:
                                            {
                                                tgEffectInfo = new FloatPropertyChangEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.Hit:
                                            {
                                                // Hit effects are built without the name, so cell
                                                // j*5+6 is read but unused for this type.
                                                tgEffectInfo = new HitEffectInfo((double)timeStarted, (double)lastTime);
                                            }
                                            break;
                                        case TGSkillEffectType.Audio:
                                            {
                                                tgEffectInfo = new AudioEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;

                                        case TGSkillEffectType.Hide:
                                            {
                                                tgEffectInfo = new HideEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.Position:
                                            {
                                                tgEffectInfo = new PositionEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.ChangeFace:
                                            {
                                                tgEffectInfo = new ChangeFaceEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.Chain:
                                            {
                                                tgEffectInfo = new ChainEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.MultiConnect:
                                            {
                                                tgEffectInfo = new MultiConnectEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.CameraMask:
                                            {
                                                tgEffectInfo = new CameraMaskEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.CameraPrefab:
                                            {
                                                tgEffectInfo = new CameraPrefabEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        case TGSkillEffectType.CameraHeroBone:
                                            {
                                                tgEffectInfo = new CameraHeroBoneEffectInfo((double)timeStarted, (double)lastTime, fx);
                                            }
                                            break;
                                        default:
                                            {
                                            }
                                            break;
                                    }


                                    // Only this block is discarded; the loop moves on to the next
                                    // block of the same row.
                                    if (tgEffectInfo == null)
                                    {
                                        continue;
                                    }

                                    // Effects accumulate: a later block or a later row with the
                                    // same group and level appends to the existing list instead of
                                    // replacing it, so list order follows file order.
                                    if (m_skillInfoMap.ContainsKey(group) && m_skillInfoMap[group] != null)
                                    {
                                        if (m_skillInfoMap[group].ContainsKey(level) && m_skillInfoMap[group][level] != null)
                                        {
                                            m_skillInfoMap[group][level].m_effectList.Add(tgEffectInfo);
                                        }
                                        else
                                        {
                                            // First effect for this level in a known group: a new
                                            // TGSkillTypeEventInfo is created to hold it.
                                            TGSkillTypeEventInfo skillTypeEventInfo = new TGSkillTypeEventInfo();
                                            skillTypeEventInfo.m_effectList.Add(tgEffectInfo);
                                            m_skillInfoMap[group].Add(level, skillTypeEventInfo);
                                        }
                                    }
                                    else
                                    {
                                        // First effect for a new group: both the inner dictionary
                                        // and the level entry are created here.
                                        Dictionary<int, TGSkillTypeEventInfo> d = new Dictionary<int, TGSkillTypeEventInfo>();
                                        TGSkillTypeEventInfo skillTypeEventInfo = new TGSkillTypeEventInfo();
                                        skillTypeEventInfo.m_effectList.Add(tgEffectInfo);

                                        d.Add(level, skillTypeEventInfo);
                                        m_skillInfoMap.Add(group, d);
                                    }
                                }
                                else
                                {
                                    EldaRaCore.LogError("Debug  :atoms[effect * 5 + 4]:" + atoms[j * 5 + 4]);
                                }
                            }
                            else
                            {
                                EldaRaCore.LogError("Debug  :atoms[effect * 5 + 3]:  " + atoms[j * 5 + 3]);
                            }
                        }
                        else
                        {
                            // An empty type cell marks an unused block slot, so it is skipped
                            // silently; any other unparsable type is logged.
                            if (string.IsNullOrEmpty(atoms[j * 5 + 2]))
                            {
                                continue;
                            }
                            EldaRaCore.LogError("Debug  :atoms[effect * 5+ 2]:  " + atoms[j * 5 + 2]);
                        }
                    }
                }
                else
                {
                    // Rows of three or four cells have no effect block. They only register an
                    // empty level, and only for a group already created by an effect on an earlier
                    // row; a group seen first in such a row is ignored.
                    if (!m_skillInfoMap.ContainsKey(group))
                    {
                        continue;
                    }
                    if (m_skillInfoMap[group] != null)
                    {
                        Dictionary<int, TGSkillTypeEventInfo> tArr = new Dictionary<int, TGSkillTypeEventInfo>();
                        tArr.Add(level, null);
                        if (m_skillInfoMap[group] == null)
                        {
                            m_skillInfoMap[group] = new Dictionary<int, TGSkillTypeEventInfo>();
                        }
                        // The level is stored with an empty effect list. A level that already
                        // exists in the group is kept as it is.
                        if (!m_skillInfoMap[group].ContainsKey(level))
                        {
                            m_skillInfoMap[group].Add(level, new TGSkillTypeEventInfo());
                        }
                    }
                }
            }
        }
    }

    public TGSkillTypeEventInfoContainer() { }

    /// <summary>
    /// Points at one effect in the flattened data: type picks which typed list to read and index is
    /// the position within that list.
    /// </summary>
    [System.Serializable]
    public class SkillInfoIndexPair
    {
        public TGSkillEffectType type;
        public int index;

        public SkillInfoIndexPair(TGSkillEffectType t, int i) { type = t; index = i; }
    }

    /// <summary>
    /// This function is inherited from ISerializationCallbackReceiver
    /// </summary>
    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        // Replaces any map content with a fresh dictionary, so the map is rebuilt only from _rows
        // and the typed lists just deserialized.
        m_skillInfoMap = new Dictionary<string, Dictionary<int, TGSkillTypeEventInfo>>();
        foreach (OneRow r in _rows)
        {
            if (!m_skillInfoMap.ContainsKey(r.prefabName))
            {
                m_skillInfoMap.Add(r.prefabName, new Dictionary<int, TGSkillTypeEventInfo>());
            }
            // Presizes the effect list to the number of pairs, which is the number of effects this
            // level is expected to hold.
            TGSkillTypeEventInfo a = new TGSkillTypeEventInfo(r.skillTypeEventInfoIndices.Count);
            // Dictionary.Add throws on a repeated (prefabName, skillType) pair; OnBeforeSerialize
            // writes rows from dictionary keys, so each pair it produces is unique.
            m_skillInfoMap[r.prefabName].Add(r.skillType, a);

            foreach (SkillInfoIndexPair p in r.skillTypeEventInfoIndices)
            {
                // Each pair's type selects the typed list and its index picks the entry, appended
                // in pair order to restore the order the effects had in m_effectList. For example,
                // a pair (Flash, 2) adds _flashEffectInfos[2].
                switch (p.type)
                {
                    case TGSkillEffectType.Audio:
                        a.m_effectList.Add(_audioEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.CameraAnimation:
                        a.m_effectList.Add(_cameraAnimationEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.CameraHeroAnim:
                        a.m_effectList.Add(_cameraHeroAnimEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.CameraHeroBone:
                        a.m_effectList.Add(_cameraHeroBoneEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.CameraMask:
                        a.m_effectList.Add(_cameraMaskEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.CameraParentAnim:
                        a.m_effectList.Add(_cameraParentAnimEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.CameraPrefab:
                        a.m_effectList.Add(_cameraPrefabEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.CameraZero:
                        a.m_effectList.Add(_cameraZeroAnimationEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Scale:
                        a.m_effectList.Add(_scaleEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Chain:
                        a.m_effectList.Add(_chainEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.ChangeFace:
                        a.m_effectList.Add(_changeFaceEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.ColorChange:
                        a.m_effectList.Add(_colorChangeEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Continuous:
                        a.m_effectList.Add(_continuousEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Flash:
                        a.m_effectList.Add(_flashEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.FloatChange:
                        a.m_effectList.Add(_floatPropertyChangEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Flying:
                        a.m_effectList.Add(_flyingEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Hide:
                        a.m_effectList.Add(_hideEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Position:
                        a.m_effectList.Add(_positionEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.MultiConnect:
                        a.m_effectList.Add(_multiConnectEffectInfos[p.index]);
                        break;
                    case TGSkillEffectType.Hit:
                        a.m_effectList.Add(_hitEffectInfos[p.index]);
                        break;
                    // A type not listed here adds nothing, so the rebuilt list can be shorter than
                    // its pair count.
                    default:
                        break;
                }
            }
        }

        // The typed lists and rows are only a transport format; once their objects are referenced
        // from the map, the lists are dropped so the map is the only live copy.
        ClearAllInternalLists();
    }

    /// <summary>
    /// This function is inherited from ISerializationCallbackReceiver
    /// </summary>
    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        // Clearing first makes each typed list start empty, so the indices recorded below begin at
        // 0 and refer to this pass only; the lists are recreated on demand in AddSingleEffectInfo.
        ClearAllInternalLists();

        _rows = new List<OneRow>();

        // Worked example: a map {"A": {1: [Audio a1, Flash f1], 2: [Audio a2]}}, enumerated in
        // that order, yields _audioEffectInfos = [a1, a2], _flashEffectInfos = [f1] and rows (A,
        // 1, [(Audio,0), (Flash,0)]) and (A, 2, [(Audio,1)]). Dictionary enumeration order decides
        // which row gets which index, but each recorded index matches the list it points into.
        foreach (var kvp1 in m_skillInfoMap)
        {
            string prefabName = kvp1.Key;
            var innerMap = kvp1.Value;
            foreach (var kvp2 in innerMap)
            {
                int skillType = kvp2.Key;
                // Each inner value must be non-null, since its m_effectList is enumerated directly
                // below.
                TGSkillTypeEventInfo effectGroup = kvp2.Value;
                OneRow oneRow = new OneRow();
                oneRow.prefabName = prefabName;
                oneRow.skillType = skillType;
                oneRow.skillTypeEventInfoIndices = new List<SkillInfoIndexPair>();
                _rows.Add(oneRow);
                // Effects are visited in list order, which is the order their pairs are recorded
                // and later restored.
                foreach (EffectInfoBase info in effectGroup.m_effectList)
                {
                    // The branch is chosen by m_effectType, not by the object's runtime class, so
                    // the two must agree for the typed list to receive the object.
                    switch (info.m_effectType)
                    {
                        case TGSkillEffectType.Audio:
                            {
                                AddSingleEffectInfo<AudioEffectInfo>(info, ref _audioEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.CameraAnimation:
                            {
                                AddSingleEffectInfo<CameraAnimationEffectInfo>(info, ref _cameraAnimationEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.CameraHeroAnim:
                            {
                                AddSingleEffectInfo<CameraHeroAnimEffectInfo>(info, ref _cameraHeroAnimEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.CameraHeroBone:
                            {
                                AddSingleEffectInfo<CameraHeroBoneEffectInfo>(info, ref _cameraHeroBoneEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.CameraMask:
                            {
                                AddSingleEffectInfo<CameraMaskEffectInfo>(info, ref _cameraMaskEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.CameraParentAnim:
                            {
                                AddSingleEffectInfo<CameraParentAnimEffectInfo>(info, ref _cameraParentAnimEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.CameraPrefab:
                            {
                                AddSingleEffectInfo<CameraPrefabEffectInfo>(info, ref _cameraPrefabEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.CameraZero:
                            {
                                AddSingleEffectInfo<CameraZeroAnimationEffectInfo>(info, ref _cameraZeroAnimationEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Scale:
                            {
                                AddSingleEffectInfo<ScaleEffectInfo>(info, ref _scaleEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Chain:
                            {
                                AddSingleEffectInfo<ChainEffectInfo>(info, ref _chainEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.ChangeFace:
                            {
                                AddSingleEffectInfo<ChangeFaceEffectInfo>(info, ref _changeFaceEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.ColorChange:
                            {
                                AddSingleEffectInfo<ColorChangeEffectInfo>(info, ref _colorChangeEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Continuous:
                            {
                                AddSingleEffectInfo<ContinuousEffectInfo>(info, ref _continuousEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Flash:
                            {
                                AddSingleEffectInfo<FlashEffectInfo>(info, ref _flashEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.FloatChange:
                            {
                                AddSingleEffectInfo<FloatPropertyChangEffectInfo>(info, ref _floatPropertyChangEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Flying:
                            {
                                AddSingleEffectInfo<FlyingEffectInfo>(info, ref _flyingEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Hide:
                            {
                                AddSingleEffectInfo<HideEffectInfo>(info, ref _hideEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Position:
                            {
                                AddSingleEffectInfo<PositionEffectInfo>(info, ref _positionEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.MultiConnect:
                            {
                                AddSingleEffectInfo<MultiConnectEffectInfo>(info, ref _multiConnectEffectInfos, oneRow);
                                break;
                            }
                        case TGSkillEffectType.Hit:
                            {
                                AddSingleEffectInfo<HitEffectInfo>(info, ref _hitEffectInfos, oneRow);
                                break;
                            }
                        // An effect whose type is not listed gets no pair and no list entry, so it
                        // is absent after the asset is reloaded.
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends one effect to its typed list and records in the row where it went. The list is
    /// passed by ref because it may be null after ClearAllInternalLists, and a newly created list
    /// must be stored back into the field.
    /// </summary>
    private void AddSingleEffectInfo<T>(EffectInfoBase info, ref List<T> infos, OneRow oneRow) where T : EffectInfoBase
    {
        // Looks up [Serializable] on T by reflection; without it Unity does not store the list's
        // elements, so the class name is logged, but the effect is still added.
        if (System.Attribute.GetCustomAttribute(typeof(T), typeof(System.SerializableAttribute)) == null)
        {
            EldaRaCore.LogError(string.Format("{0} will not be serialized because it doesn't have [Serializable]", typeof(T).ToString()));
        }

        if (infos == null)
        {
            infos = new List<T>();
        }
        // The as cast yields null when info is not a T, so the caller's choice of T from
        // m_effectType has to match the object's class.
        infos.Add(info as T);
        // The new item is last, so its index is Count - 1: the third effect of a type gets index
        // 2, the value OnAfterDeserialize later uses to read it back.
        oneRow.skillTypeEventInfoIndices.Add(new SkillInfoIndexPair(info.m_effectType, infos.Count - 1));
    }


    /// <summary>
    /// Sets _rows and each typed list to null rather than emptying them; AddSingleEffectInfo
    /// recreates lists on demand, and OnAfterDeserialize calls this only after it has moved the
    /// objects into the map.
    /// </summary>
    private void ClearAllInternalLists()
    {
        _rows = null;
        _multiConnectEffectInfos = null;
        _flyingEffectInfos = null;
        _flashEffectInfos = null;
        _continuousEffectInfos = null;
        _cameraZeroAnimationEffectInfos = null;
        _cameraAnimationEffectInfos = null;
        _cameraParentAnimEffectInfos = null;
        _cameraHeroAnimEffectInfos = null;
        _floatPropertyChangEffectInfos = null;
        _colorChangeEffectInfos = null;
        _scaleEffectInfos = null;
        _hitEffectInfos = null;
        _audioEffectInfos = null;
        _hideEffectInfos = null;
        _positionEffectInfos = null;
        _changeFaceEffectInfos = null;
        _chainEffectInfos = null;
        _cameraMaskEffectInfos = null;
        _cameraPrefabEffectInfos = null;
        _cameraHeroBoneEffectInfos = null;
    }
}

/// <summary>
/// Ordered effects of one group at one level. Effects of several concrete classes share one
/// EffectInfoBase list, and each reports its class through m_effectType.
/// </summary>
public class TGSkillTypeEventInfo
{
    /// <summary>
    /// Before I realized the limitation of Unity 4.6, the serialized class is complex, even referencing it can cause crash
    /// 
    /// I just simply use a list with polymorphism, seems ok.
    /// </summary>
    public List<EffectInfoBase> m_effectList;

    /// <summary>
    /// Presizes the list to the expected effect count; the list still grows past it if more are
    /// added.
    /// </summary>
    public TGSkillTypeEventInfo(int capacity) { m_effectList = new List<EffectInfoBase>(capacity); }
    public TGSkillTypeEventInfo() { m_effectList = new List<EffectInfoBase>(); }

    /// <summary>
    /// Builds a copy whose list holds new effect instances, each made by the copy constructor of
    /// the class named by its m_effectType, so the two lists do not share effect objects.
    /// </summary>
    public TGSkillTypeEventInfo(TGSkillTypeEventInfo skillTypeInfo)
    {
        m_effectList = new List<EffectInfoBase>();

        for (int i = 0; i < skillTypeInfo.m_effectList.Count; i++)
        {
            EffectInfoBase obj = null;

            // The as cast relies on m_effectType matching the element's runtime class.
            switch (skillTypeInfo.m_effectList[i].m_effectType)
            {
                case TGSkillEffectType.Flying:
                    {
                        obj = new FlyingEffectInfo(skillTypeInfo.m_effectList[i] as FlyingEffectInfo);
                    }
                    break;

                case TGSkillEffectType.Flash:
                    {
                        obj = new FlashEffectInfo(skillTypeInfo.m_effectList[i] as FlashEffectInfo);
                    }
                    break;

                case TGSkillEffectType.Continuous:
                    {
                        obj = new ContinuousEffectInfo(skillTypeInfo.m_effectList[i] as ContinuousEffectInfo);
                    }
                    break;

                case TGSkillEffectType.CameraZero:
                    {
                        obj = new CameraZeroAnimationEffectInfo(skillTypeInfo.m_effectList[i] as CameraZeroAnimationEffectInfo);
                    }
                    break;

                case TGSkillEffectType.CameraAnimation:
                    {
                        obj = new CameraAnimationEffectInfo(skillTypeInfo.m_effectList[i] as CameraAnimationEffectInfo);
                    }
                    break;

                case TGSkillEffectType.CameraParentAnim:
                    {
                        obj = new CameraParentAnimEffectInfo(skillTypeInfo.m_effectList[i] as CameraParentAnimEffectInfo);
                    }
                    break;

                case TGSkillEffectType.CameraHeroAnim:
                    {
                        obj = new CameraHeroAnimEffectInfo(skillTypeInfo.m_effectList[i] as CameraHeroAnimEffectInfo);
                    }
                    break;

                case TGSkillEffectType.ColorChange:
                    {
                        obj = new ColorChangeEffectInfo(skillTypeInfo.m_effectList[i] as ColorChangeEffectInfo);
                    }
                    break;

                case TGSkillEffectType.FloatChange:
                    {
                        obj = new FloatPropertyChangEffectInfo(skillTypeInfo.m_effectList[i] as FloatPropertyChangEffectInfo);
                    }
                    break;

                case TGSkillEffectType.Scale:
                    {
                        obj = new ScaleEffectInfo(skillTypeInfo.m_effectList[i] as ScaleEffectInfo);
                    }
                    break;

                case TGSkillEffectType.Audio:
                    {
                        obj = new AudioEffectInfo(skillTypeInfo.m_effectList[i] as AudioEffectInfo);
                    }
                    break;
                case TGSkillEffectType.Hit:
                    {
                        obj = new HitEffectInfo(skillTypeInfo.m_effectList[i] as HitEffectInfo);
                    }
                    break;
                case TGSkillEffectType.Hide:
                    {
                        obj = new HideEffectInfo(skillTypeInfo.m_effectList[i] as HideEffectInfo);
                    }
                    break;

                case TGSkillEffectType.Position:
                    {
                        obj = new PositionEffectInfo(skillTypeInfo.m_effectList[i] as PositionEffectInfo);
                    }
                    break;

                case TGSkillEffectType.ChangeFace:
                    {
                        obj = new ChangeFaceEffectInfo(skillTypeInfo.m_effectList[i] as ChangeFaceEffectInfo);
                    }
                    break;

                case TGSkillEffectType.Chain:
                    {
                        obj = new ChainEffectInfo(skillTypeInfo.m_effectList[i] as ChainEffectInfo);
                    }
                    break;

                case TGSkillEffectType.MultiConnect:
                    {
                        obj = new MultiConnectEffectInfo(skillTypeInfo.m_effectList[i] as MultiConnectEffectInfo);
                    }
                    break;

                case TGSkillEffectType.CameraMask:
                    {
                        obj = new CameraMaskEffectInfo(skillTypeInfo.m_effectList[i] as CameraMaskEffectInfo);
                    }
                    break;

                case TGSkillEffectType.CameraPrefab:
                    {
                        obj = new CameraPrefabEffectInfo(skillTypeInfo.m_effectList[i] as CameraPrefabEffectInfo);
                    }
                    break;

                case TGSkillEffectType.CameraHeroBone:
                    {
                        obj = new CameraHeroBoneEffectInfo(skillTypeInfo.m_effectList[i] as CameraHeroBoneEffectInfo);
                    }
                    break;

                // Types not handled here produce no object.
                default:
                    {
                    }
                    break;
            }

            // Unhandled types are dropped, so the copy can be shorter than the source and the
            // positions of later effects shift down.
            if (obj != null)
            {
                m_effectList.Add(obj);
            }
        }
    }
}

/// <summary>
/// Parses the team skill effect table into m_teamSkillEffects, a map from group to its ordered
/// effect list, with no level column between the group and the effect blocks.
/// </summary>
public class TGTeamSkillEventContainer : LocalDataMapBase
{
    //这是一个字典，key是group（SkillId_1、SkillId_2、SkillId_3），表示拥有相同group的技能都使用同一套规则
    public Dictionary<string, List<EffectInfoBase>> m_teamSkillEffects = new Dictionary<string, List<EffectInfoBase>>();

    /// <summary>
    /// Replaces the whole map on every call, even when rows holds only a header.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        char[] SPLIT_CHARS = { ',' };
        // Cleared unconditionally, unlike the per-level container, which keeps its map when there
        // are no data rows.
        m_teamSkillEffects.Clear();
        // Set from each row's non-empty first cell; rows with an empty first cell are not parsed
        // further, so a value carried over from a previous row is never used for them.
        string group = string.Empty;

        // Row 0 is the header.
        for (int i = 1; i < rows.Length; i++)
        {
            var cellArr = rows[i].Split(SPLIT_CHARS);
            // Each named group gets a key, even when none of its effects parse, so callers can
            // find a group that has an empty list.
            if (!string.IsNullOrEmpty(cellArr[0]))
            {
                group = cellArr[0];
                if (!m_teamSkillEffects.ContainsKey(group))
                {
                    List<EffectInfoBase> l = new List<EffectInfoBase>();
                    m_teamSkillEffects.Add(cellArr[0], l);
                }
            }
            // Needs at least five cells; the effect blocks start right after the group cell at
            // column 1, one column earlier than in the per-level table.
            if (cellArr.Length > 1 && !string.IsNullOrEmpty(cellArr[0]) && cellArr.Length > 4)
            {
                // Block j uses cell j*5+1 for the type, j*5+2 for the start time, j*5+3 for the
                // duration and j*5+5 for the name; j*5+4 is not read. For example, 11 cells give
                // (11 - 1) / 5 = 2 blocks, using cells 1-3 and 5, then 6-8 and 10; 5 cells give 0
                // blocks.
                int num = (cellArr.Length - 1) / 5;
                for (int j = 0; j < num; j++)
                {
                    int skillType = 0;
                    float timeStarted = 0f;
                    float lastTime = 0f;
                    // The type, start time and duration must all parse, the times with the
                    // invariant culture, before an effect is built.
                    if (!string.IsNullOrEmpty(cellArr[j * 5 + 1]) && (int.TryParse(cellArr[j * 5 + 1], out skillType)))
                    {
                        if (!string.IsNullOrEmpty(cellArr[j * 5 + 2]) && float.TryParse(cellArr[j * 5 + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out timeStarted))
                        {
                            if (!string.IsNullOrEmpty(cellArr[j * 5 + 3]) && float.TryParse(cellArr[j * 5 + 3], NumberStyles.Float, CultureInfo.InvariantCulture, out lastTime))
                            {
                                // The name is used as read from the cell, without the blank
                                // removal the per-level parser applies.
                                string fx = cellArr[j * 5 + 5];
                                EffectInfoBase tgEffectInfo = null;
                                switch ((TGSkillEffectType)skillType)
                                {
                                    case TGSkillEffectType.Flying:
                                        {
                                            tgEffectInfo = new FlyingEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.CameraZero:
                                        {
                                            tgEffectInfo = new CameraZeroAnimationEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.CameraAnimation:
                                        {
                                            tgEffectInfo = new CameraAnimationEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.Continuous:
                                        {
                                            tgEffectInfo = new ContinuousEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.Flash:
                                        {
                                            tgEffectInfo = new FlashEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.CameraParentAnim:
                                        {
                                            tgEffectInfo = new CameraParentAnimEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.CameraHeroAnim:
                                        {
                                            tgEffectInfo = new CameraHeroAnimEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.Scale:
                                        {
                                            tgEffectInfo = new ScaleEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.ColorChange:
                                        {
                                            tgEffectInfo = new ColorChangeEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.FloatChange:
                                        {
                                            tgEffectInfo = new FloatPropertyChangEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.Hit:
                                        {
                                            tgEffectInfo = new HitEffectInfo((double)timeStarted, (double)lastTime);
                                        }
                                        break;
                                    case TGSkillEffectType.Audio:
                                        {
                                            tgEffectInfo = new AudioEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;
                                    case TGSkillEffectType.Hide:
                                        {
                                            tgEffectInfo = new HideEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.Position:
                                        {
                                            tgEffectInfo = new PositionEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.ChangeFace:
                                        {
                                            tgEffectInfo = new ChangeFaceEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.Chain:
                                        {
                                            tgEffectInfo = new ChainEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.MultiConnect:
                                        {
                                            tgEffectInfo = new MultiConnectEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.CameraMask:
                                        {
                                            tgEffectInfo = new CameraMaskEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.CameraPrefab:
                                        {
                                            tgEffectInfo = new CameraPrefabEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    case TGSkillEffectType.CameraHeroBone:
                                        {
                                            tgEffectInfo = new CameraHeroBoneEffectInfo((double)timeStarted, (double)lastTime, fx);
                                        }
                                        break;

                                    default:
                                        {
                                        }
                                        break;
                                }

                                // Effects from each row with the same group are appended to one
                                // list in file order.
                                if (m_teamSkillEffects.ContainsKey(group))
                                {
                                    if (m_teamSkillEffects[group] != null)
                                    {
                                        m_teamSkillEffects[group].Add(tgEffectInfo);
                                    }
                                    else
                                    {
                                        List<EffectInfoBase> l = new List<EffectInfoBase>();
                                        l.Add(tgEffectInfo);
                                        m_teamSkillEffects[group] = l;
                                    }
                                }
                                else
                                {
                                    List<EffectInfoBase> l = new List<EffectInfoBase>();
                                    l.Add(tgEffectInfo);
                                    m_teamSkillEffects.Add(group, l);
                                }
                            }
                            else
                            {
                                EldaRaCore.LogError("Debug  :atoms[effect * 5 + 4]:" + cellArr[j * 5 + 4]);
                            }
                        }
                        else
                        {
                            EldaRaCore.LogError("Debug  :atoms[effect * 5 + 3]:  " + cellArr[j * 5 + 3]);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(cellArr[j * 5 + 2]))
                        {
                            continue;
                        }
                        EldaRaCore.LogError("Debug  :atoms[effect * 5+ 2]:  " + cellArr[j * 5 + 2]);
                    }
                }
            }
        }
    }
}
