/*
 * Keeps each skill's list of effect descriptions, keyed by skill ID string, in m_skillInfoMap. The
 * map is filled either from CSV rows by SetMapCsv or from Unity serialization. Unity cannot store
 * the mixed-type effect list directly. OnBeforeSerialize therefore sorts every effect into one
 * typed list per effect type and records, for each key, the (type, index) pairs that the
 * dictionary base stores. OnAfterDeserialize replays those pairs against the typed lists to
 * rebuild the map. The typed lists are nulled at the start of serialization and after
 * deserialization, so each pass starts its indices at zero.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The inherited SerializeDictionary and DeserializeDictionary calls move the key-to-pair-list
/// dictionary in and out of serialized form. The two interface callbacks convert between that form
/// and m_skillInfoMap.
/// </summary>
public class TGSkillInfoContainer : SerializableDictionary<string, TGSkillInfoContainer.SkillInfoIndexPairList>, LocalDataMapBase, ISerializationCallbackReceiver
{
    /// <summary>
    /// The live store of effects per skill ID. It is NonSerialized because its effects travel
    /// through the typed lists and index pairs instead. The reference is readonly, so SetMapCsv
    /// clears and refills this same instance.
    /// </summary>
    [NonSerialized]
	public readonly Dictionary<string, TGSkillEventInfo> m_skillInfoMap;

	/// <summary>
	/// One list per concrete effect type, filled only by OnBeforeSerialize and read by position in
	/// OnAfterDeserialize. An effect's position in its list is the index saved in its
	/// SkillInfoIndexPair.
	/// </summary>
	[SerializeField][PassCSVCheck] private List<MultiConnectEffectInfo> _multiConnectEffectInfos;
	[SerializeField][PassCSVCheck] private List<FlyingEffectInfo> _flyingEffectInfos;
	[SerializeField][PassCSVCheck] private List<FlashEffectInfo> _flashEffectInfos;
	[SerializeField][PassCSVCheck] private List<ContinuousEffectInfo> _continuousEffectInfos;
	[SerializeField][PassCSVCheck] private List<CameraZeroAnimationEffectInfo> _cameraZeroAnimationEffectInfos;
	[SerializeField][PassCSVCheck] private List<CameraAnimationEffectInfo> _cameraAnimationEffectInfos;
	[SerializeField][PassCSVCheck] private List<CameraParentAnimEffectInfo> _cameraParentAnimEffectInfos;
	[SerializeField][PassCSVCheck] private List<CameraHeroAnimEffectInfo> _cameraHeroAnimEffectInfos;
	[SerializeField][PassCSVCheck] private List<FloatPropertyChangEffectInfo> _floatPropertyChangEffectInfos;
	[SerializeField][PassCSVCheck] private List<ColorChangeEffectInfo> _colorChangeEffectInfos;
	[SerializeField][PassCSVCheck] private List<ScaleEffectInfo> _scaleEffectInfos;
	[SerializeField][PassCSVCheck] private List<HitEffectInfo> _hitEffectInfos;
	[SerializeField][PassCSVCheck] private List<AudioEffectInfo> _audioEffectInfos;
	[SerializeField][PassCSVCheck] private List<HideEffectInfo> _hideEffectInfos;
	[SerializeField][PassCSVCheck] private List<PositionEffectInfo> _positionEffectInfos;
	[SerializeField][PassCSVCheck] private List<ChangeFaceEffectInfo> _changeFaceEffectInfos;
	[SerializeField][PassCSVCheck] private List<ChainEffectInfo> _chainEffectInfos;
	[SerializeField][PassCSVCheck] private List<CameraMaskEffectInfo> _cameraMaskEffectInfos;
	[SerializeField][PassCSVCheck] private List<CameraPrefabEffectInfo> _cameraPrefabEffectInfos;
	[SerializeField][PassCSVCheck] private List<CameraHeroBoneEffectInfo> _cameraHeroBoneEffectInfos;

	// This class has to be public since Unity will not directly serialize nested classes unless it's public
	[Serializable]
	public class SkillInfoIndexPair
	{
		/// <summary>
		/// type selects which typed list to read on load, and index is the position inside that
		/// list. For example, (Audio, 2) means the third entry of _audioEffectInfos.
		/// </summary>
		public TGSkillEffectType type;
		public int index;

		public SkillInfoIndexPair(TGSkillEffectType t, int i)
		{
			type = t;
			index = i;
		}
	}

	// This class has to be public since Unity will not directly serialize nested classes unless it's public
	// It encapsulates a list because unity 5.5 doesn't support serializing List<List>.
	[Serializable]
	public class SkillInfoIndexPairList
	{
		/// <summary>
		/// Null until the first Add, which creates it on demand. An instance built with the
		/// parameterless constructor therefore holds no list until a pair arrives.
		/// </summary>
		public List<SkillInfoIndexPair> list;

		public SkillInfoIndexPairList() { }

		public void Add(SkillInfoIndexPair pair)
		{
			if (list == null)
			{
				list = new List<SkillInfoIndexPair>();
			}
			list.Add(pair);
		}
	}

	/// <summary>
	/// Seeds two keys, each with one straight flying effect. SetMapCsv clears the whole map, while
	/// OnAfterDeserialize replaces only keys present in the stored data, so a seed survives a load
	/// only if its key is not stored.
	/// </summary>
	public TGSkillInfoContainer()
	{
		m_skillInfoMap = new Dictionary<string, TGSkillEventInfo>();
		var crossSkillInfo = new TGSkillEventInfo();
		var flyingCrossG = new FlyingEffectInfo(0.6, 1.0, EffectAttachPoint.FX_Hand_R, Vector3.zero, Vector3.zero, "FX_FireBall", FlyingEffectInfo.FlyingEffectType.STRAIGHT);
		crossSkillInfo.m_effectList.Add(flyingCrossG);

		var tripleSkillInfo = new TGSkillEventInfo();
		var flyingTripleG = new FlyingEffectInfo(0.6, 1.0, EffectAttachPoint.FX_Hand_R, Vector3.zero, Vector3.zero, "FX_FireBall", FlyingEffectInfo.FlyingEffectType.STRAIGHT);
		tripleSkillInfo.m_effectList.Add(flyingTripleG);

		m_skillInfoMap.Add("104", crossSkillInfo);
		m_skillInfoMap.Add("1005", tripleSkillInfo);
	}

	void ISerializationCallbackReceiver.OnAfterDeserialize()
	{
		// Starts null and is assigned through the ref parameter by DeserializeDictionary, which
		// fills it from the base's serialized data before the loop walks it.
		Dictionary<string, SkillInfoIndexPairList> dict = null;
		DeserializeDictionary(ref dict);
		foreach(var pair in dict)
		{
			var key = pair.Key;
			var indices = pair.Value;

			if (!m_skillInfoMap.ContainsKey(key))
			{
				// The capacity passed here only pre-sizes the list; an existing entry for the key,
				// such as one seeded by the constructor, is replaced so only the stored effects
				// remain.
				m_skillInfoMap.Add(key, new TGSkillEventInfo(indices.list.Count));
			}
			else
			{
				m_skillInfoMap[key] = new TGSkillEventInfo(indices.list.Count);
			}

			// Pairs are replayed in stored order, so each skill's effect order matches the order
			// OnBeforeSerialize walked its m_effectList.
			for (int i = 0; i < indices.list.Count; i++)
			{
				var info = indices.list[i];
				// Each case reads the typed list that matches the pair's type, at the stored
				// index. A type with no case here adds nothing for that pair, because the switch
				// has no default.
				switch (info.type)
				{
					case TGSkillEffectType.Audio:
					{
						m_skillInfoMap[key].m_effectList.Add(_audioEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.CameraAnimation:
					{
						m_skillInfoMap[key].m_effectList.Add(_cameraAnimationEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.CameraHeroAnim:
					{
						m_skillInfoMap[key].m_effectList.Add(_cameraHeroAnimEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.CameraHeroBone:
					{
						m_skillInfoMap[key].m_effectList.Add(_cameraHeroBoneEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.CameraMask:
					{
						m_skillInfoMap[key].m_effectList.Add(_cameraMaskEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.CameraParentAnim:
					{
						m_skillInfoMap[key].m_effectList.Add(_cameraParentAnimEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.CameraPrefab:
					{
						m_skillInfoMap[key].m_effectList.Add(_cameraPrefabEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.CameraZero:
					{
						m_skillInfoMap[key].m_effectList.Add(_cameraZeroAnimationEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Scale:
					{
						m_skillInfoMap[key].m_effectList.Add(_scaleEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Chain:
					{
						m_skillInfoMap[key].m_effectList.Add(_chainEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.ChangeFace:
					{
						m_skillInfoMap[key].m_effectList.Add(_changeFaceEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.ColorChange:
					{
						m_skillInfoMap[key].m_effectList.Add(_colorChangeEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Continuous:
					{
						m_skillInfoMap[key].m_effectList.Add(_continuousEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Flash:
					{
						m_skillInfoMap[key].m_effectList.Add(_flashEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.FloatChange:
					{
						m_skillInfoMap[key].m_effectList.Add(_floatPropertyChangEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Flying:
					{
						m_skillInfoMap[key].m_effectList.Add(_flyingEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Hide:
					{
						m_skillInfoMap[key].m_effectList.Add(_hideEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Position:
					{
						m_skillInfoMap[key].m_effectList.Add(_positionEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.MultiConnect:
					{
						m_skillInfoMap[key].m_effectList.Add(_multiConnectEffectInfos[info.index]);
						break;
					}
					case TGSkillEffectType.Hit:
					{
						m_skillInfoMap[key].m_effectList.Add(_hitEffectInfos[info.index]);
						break;
					}
				}
			}
		}
		// The effect objects are now referenced from the event infos in m_skillInfoMap, so the
		// typed lists are dropped.
		ClearAllInternalLists();
	}

	void ISerializationCallbackReceiver.OnBeforeSerialize()
	{
		// Resets every typed list to null so indices restart at 0 for this pass.
		// AddSingleEffectInfo recreates each list the first time its type appears.
		ClearAllInternalLists();
		// Built fresh on each pass. Every key in m_skillInfoMap gets an entry here, even one whose
		// skill has no effects.
		var dict = new Dictionary<string, SkillInfoIndexPairList>();
		foreach(var pair in m_skillInfoMap)
		{
			var key = pair.Key;
			var val = pair.Value;
			dict.Add(key, new SkillInfoIndexPairList());
			// Trace: a skill with effects [Flying, Audio, Flying] leaves _flyingEffectInfos with
			// two items and _audioEffectInfos with one. It records the pairs (Flying,0),
			// (Audio,0), (Flying,1) under its key.
			foreach(var singleEffect in val.m_effectList)
			{
				// Dispatch uses the effect's own m_effectType, which must agree with its runtime
				// class. AddSingleEffectInfo converts with "as", so a class that does not match
				// the chosen list is stored as null.
				switch (singleEffect.m_effectType)
				{
					case TGSkillEffectType.Audio:
						// The generic argument is written out here only; in the other cases it is
						// inferred from the type of the ref list.
						AddSingleEffectInfo<AudioEffectInfo>(key, singleEffect, ref _audioEffectInfos, dict);
						break;
					case TGSkillEffectType.CameraAnimation:
						AddSingleEffectInfo(key, singleEffect, ref _cameraAnimationEffectInfos, dict);
						break;
					case TGSkillEffectType.CameraHeroAnim:
						AddSingleEffectInfo(key, singleEffect, ref _cameraHeroAnimEffectInfos, dict);
						break;
					case TGSkillEffectType.CameraHeroBone:
						AddSingleEffectInfo(key, singleEffect, ref _cameraHeroBoneEffectInfos, dict);
						break;
					case TGSkillEffectType.CameraMask:
						AddSingleEffectInfo(key, singleEffect, ref _cameraMaskEffectInfos, dict);
						break;
					case TGSkillEffectType.CameraParentAnim:
						AddSingleEffectInfo(key, singleEffect, ref _cameraParentAnimEffectInfos, dict);
						break;
					case TGSkillEffectType.CameraPrefab:
						AddSingleEffectInfo(key, singleEffect, ref _cameraPrefabEffectInfos, dict);
						break;
					case TGSkillEffectType.CameraZero:
						AddSingleEffectInfo(key, singleEffect, ref _cameraZeroAnimationEffectInfos, dict);
						break;
					case TGSkillEffectType.Scale:
						AddSingleEffectInfo(key, singleEffect, ref _scaleEffectInfos, dict);
						break;
					case TGSkillEffectType.Chain:
						AddSingleEffectInfo(key, singleEffect, ref _chainEffectInfos, dict);
						break;
					case TGSkillEffectType.ChangeFace:
						AddSingleEffectInfo(key, singleEffect, ref _changeFaceEffectInfos, dict);
						break;
					case TGSkillEffectType.ColorChange:
						AddSingleEffectInfo(key, singleEffect, ref _colorChangeEffectInfos, dict);
						break;
					case TGSkillEffectType.Continuous:
						AddSingleEffectInfo(key, singleEffect, ref _continuousEffectInfos, dict);
						break;
					case TGSkillEffectType.Flash:
						AddSingleEffectInfo(key, singleEffect, ref _flashEffectInfos, dict);
						break;
					case TGSkillEffectType.FloatChange:
						AddSingleEffectInfo(key, singleEffect, ref _floatPropertyChangEffectInfos, dict);
						break;
					case TGSkillEffectType.Flying:
						AddSingleEffectInfo(key, singleEffect, ref _flyingEffectInfos, dict);
						break;
					case TGSkillEffectType.Hide:
						AddSingleEffectInfo(key, singleEffect, ref _hideEffectInfos, dict);
						break;
					case TGSkillEffectType.Position:
						AddSingleEffectInfo(key, singleEffect, ref _positionEffectInfos, dict);
						break;
					case TGSkillEffectType.MultiConnect:
						AddSingleEffectInfo(key, singleEffect, ref _multiConnectEffectInfos, dict);
						break;
					case TGSkillEffectType.Hit:
						AddSingleEffectInfo(key, singleEffect, ref _hitEffectInfos, dict);
						break;
				}
			}
		}
		// Hands the key-to-pairs dictionary to the base for storage. The typed lists stay filled
		// after this call so their serialized fields hold the effects the pairs point to.
		SerializeDictionary(dict);
	}

	/// <summary>
	/// Clears m_skillInfoMap and rebuilds it from CSV rows, skipping row 0. Column 0 is the skill
	/// ID. Each following group of five columns is one effect: type int, start time, interval time,
	/// a column not read here, and attachment text.
	/// </summary>
	public void SetMapCsv(string[] rows)
	{
		char c = ',';
		// Clearing first means a repeated skill ID can merge only with rows from this same call,
		// never with earlier contents.
		m_skillInfoMap.Clear();
		// 我去，居然第一行也会返回，自己去，真他喵的烦，要死了，又要多判断
		for (int i = 1; i < rows.Length; i++)
		{
			string text = rows[i];
			string[] atoms = text.Split(c);

			// A row with no comma, including a blank line, splits into one atom; it is logged by
			// its atom count and skipped.
			if (atoms.Length <= 1)
			{
				EldaRaCore.LogError(atoms.Length);
				continue;
			}

			// A row with an empty ID column is dropped without logging.
			if (string.IsNullOrEmpty(atoms[0])) { continue; }

			TGSkillEventInfo skillInfo = new TGSkillEventInfo();
			// If this ID was already seen in an earlier row, that entry is reused, so the new
			// row's effects append to the earlier list.
			if (m_skillInfoMap.ContainsKey(atoms[0]) && m_skillInfoMap[atoms[0]] != null)
			{
				skillInfo = m_skillInfoMap[atoms[0]];
			}

			// 有技能效果，需要在这里做增量设置
			if (atoms.Length > 4)
			{
				// Example: 11 atoms give (11 - 1) / 5 = 2 effect groups. Trailing columns that do
				// not fill a whole group of five are ignored by the integer division.
				int effectCount = (atoms.Length - 1) / 5;
				for (int effect = 0; effect < effectCount; effect++)
				{
					int effectType = 0;
					float time = 0.0f;
					float intervalTime = 0.0f;
					string attachment = null;//这个需要去判断空白字符了。


					// Type, time and interval are checked in turn, with both floats parsed using
					// the invariant culture so a dot is always the decimal separator. The first
					// field that fails is logged and this group is skipped, while later groups in
					// the row are still read.
					if (!string.IsNullOrEmpty(atoms[effect * 5 + 1]) && int.TryParse(atoms[effect * 5 + 1], out effectType))
					{
						if (!string.IsNullOrEmpty(atoms[effect * 5 + 2]) && float.TryParse(atoms[effect * 5 + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out time))
						{
							if (!string.IsNullOrEmpty(atoms[effect * 5 + 3]) && float.TryParse(atoms[effect * 5 + 3], NumberStyles.Float, CultureInfo.InvariantCulture, out intervalTime))
							{
								// The attachment is the fifth column of the group, with blank
								// characters stripped by TGCommonFunc.RemoveBlankChar before it
								// reaches the effect constructor.
								attachment = TGCommonFunc.RemoveBlankChar(atoms[effect * 5 + 5]);

								EffectInfoBase effectInfo = null;
								// The parsed int is cast to TGSkillEffectType. A value with no
								// case leaves effectInfo null, so the group adds no effect. Hit is
								// the only type built without the attachment.
								switch ((TGSkillEffectType)effectType)
								{
									case TGSkillEffectType.Flying:
										effectInfo = new FlyingEffectInfo(time, intervalTime, attachment);
										break;

									case TGSkillEffectType.CameraZero:
										effectInfo = new CameraZeroAnimationEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.CameraAnimation:
										effectInfo = new CameraAnimationEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.Continuous:
										effectInfo = new ContinuousEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.Flash:
										effectInfo = new FlashEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.CameraParentAnim:
										effectInfo = new CameraParentAnimEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.CameraHeroAnim:
										effectInfo = new CameraHeroAnimEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.ColorChange:
										effectInfo = new ColorChangeEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.FloatChange:
										effectInfo = new FloatPropertyChangEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.Scale:
										effectInfo = new ScaleEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.Hit:
										effectInfo = new HitEffectInfo(time, intervalTime);
										break;
									case TGSkillEffectType.Audio:
										effectInfo = new AudioEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.Hide:
										effectInfo = new HideEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.Position:
										effectInfo = new PositionEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.ChangeFace:
										effectInfo = new ChangeFaceEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.Chain:
										effectInfo = new ChainEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.MultiConnect:
										effectInfo = new MultiConnectEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.CameraMask:
										effectInfo = new CameraMaskEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.CameraPrefab:
										effectInfo = new CameraPrefabEffectInfo(time, intervalTime, attachment);
										break;
									case TGSkillEffectType.CameraHeroBone:
										effectInfo = new CameraHeroBoneEffectInfo(time, intervalTime, attachment);
										break;
									default:
										break;
									
								}

								if (effectInfo != null)
								{
									skillInfo.m_effectList.Add(effectInfo);
								}

								// The entry is written back after each parsed group. The first
								// group for a new ID adds skillInfo itself; later groups store a
								// TGSkillEventInfo built by passing skillInfo to its constructor.
								if (m_skillInfoMap.ContainsKey(atoms[0]) && m_skillInfoMap[atoms[0]] != null)
								{
									m_skillInfoMap[atoms[0]] = new TGSkillEventInfo(skillInfo);
								}
								else
								{
									m_skillInfoMap.Add(atoms[0], skillInfo);
								}

							}
							else
							{
								EldaRaCore.LogError("Debug  :atoms[effect * 5 + 3]:  " + atoms[effect * 5 + 3]);
							}
						}
						else
						{
							EldaRaCore.LogError("Debug  :atoms[effect * 5 + 2]:  " + atoms[effect * 5 + 2]);
						}
					}
					else
					{
						// An empty type column ends the group without logging. Only a non-empty
						// type that fails to parse is reported.
						if (!string.IsNullOrEmpty(atoms[effect * 5 + 1]))
						{
							EldaRaCore.LogError("Debug  :atoms[effect * 5 + 1]:  " + atoms[effect * 5 + 1]);
							continue;
						}
					}
				}
			}
			else if (m_skillInfoMap.ContainsKey(atoms[0]) && m_skillInfoMap[atoms[0]] != null)
			{
				// Reached for rows of two to four atoms, which hold no complete effect group. An
				// ID already present is re-stored through the TGSkillEventInfo constructor.
				m_skillInfoMap[atoms[0]] = new TGSkillEventInfo(skillInfo);
			}
			else
			{
				// A new ID with no effect columns is registered with an empty TGSkillEventInfo, so
				// lookups still find the skill.
				m_skillInfoMap.Add(atoms[0], skillInfo);
			}
		}
	}

	/// <summary>
	/// Appends info to the typed list, creating the list if it is null, and records the effect's
	/// type and new position under key. For example, with two audio effects already stored, the
	/// next one gets index 2. dict must already contain key, which OnBeforeSerialize guarantees by
	/// adding it before walking the effects.
	/// </summary>
	private void AddSingleEffectInfo<T>(string key, EffectInfoBase info, ref List<T> infos, Dictionary<string, SkillInfoIndexPairList> dict) where T : EffectInfoBase
	{
		// This check only logs a type that lacks [Serializable]; the effect is still added and
		// indexed.
		if (Attribute.GetCustomAttribute(typeof(T), typeof(System.SerializableAttribute)) == null)
		{
			EldaRaCore.LogError(string.Format("{0} will not be serialized because it doesn't have [Serializable]", typeof(T).ToString()));
		}
		if (infos == null)
		{
			infos = new List<T>();
		}
		// The "as T" conversion yields null when info's runtime class is not T, and that null is
		// what gets stored.
		infos.Add(info as T);
		dict[key].Add(new SkillInfoIndexPair(info.m_effectType, infos.Count - 1));
	}

	/// <summary>
	/// Nulls each of the twenty typed lists. It runs at the start of OnBeforeSerialize and at the
	/// end of OnAfterDeserialize.
	/// </summary>
	private void ClearAllInternalLists()
	{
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
