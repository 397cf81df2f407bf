/*
 * Holds a battle formation layout. For each of two team keys, 0 for the own side and 1 for the
 * opposing side, it maps a position key to a local Vector3, and it keeps three such tables for
 * regular, odd and boss spawns. The constructor builds the defaults, and ResetSpawnPosition then
 * copies the regular table into the odd and boss tables for every key listed in m_allPosition.
 * SetMapCsv replaces the regular table from CSV rows, and SetSpawnPosition overwrites all three
 * tables from caller tables. Only the regular table is flattened into _list for Unity
 * serialization and rebuilt from it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The three dictionaries are readonly references only. The methods here and any caller change
/// their contents in place, while the outer references never change after construction.
/// </summary>
public class TGFormationMap : ScriptableObject, LocalDataMapBase, ISerializationCallbackReceiver
{
	[NonSerialized] public readonly Dictionary<int, Dictionary<int, Vector3>> m_spawnPositions; //콜 로스터에 위치 정보 (POSITION_IDX)
	/// <summary>
	/// ResetSpawnPosition fills this with copies of m_spawnPositions, so after the constructor or
	/// SetMapCsv it matches the regular table for every key in m_allPosition. Only SetSpawnPosition
	/// can make it differ.
	/// </summary>
	[NonSerialized] public readonly Dictionary<int, Dictionary<int, Vector3>> m_spawnOddPositions;
	/// <summary>
	/// Follows the same rule as the odd table: ResetSpawnPosition resets it to the regular values,
	/// and only SetSpawnPosition can give it independent values.
	/// </summary>
	[NonSerialized] public readonly Dictionary<int, Dictionary<int, Vector3>> m_bossPositions;
	/// <summary>
	/// The own side uses a yaw of 180 degrees and the opposing side the identity rotation. The own
	/// roster sits at negative z and the opposing roster at positive z.
	/// </summary>
	public readonly Quaternion m_myRotation;
	public readonly Quaternion m_opponentRotation;

	/// <summary>
	/// These are the 18 keys, six each for FRONT, MID and BACK, that ResetSpawnPosition and
	/// SetSpawnPosition copy. Their int values must be keys in every team's table, or those loops
	/// throw KeyNotFoundException.
	/// </summary>
	public readonly List<POSITION_IDX> m_allPosition;

	#region SaveData	:	CSV/ByteData Save&Restore
		/// <summary>
		/// Only OnBeforeSerialize fills this list, and OnAfterDeserialize reads it and then sets it
		/// to null, so its contents outside serialization should not be relied on.
		/// </summary>
		[PassCSVCheck][SerializeField] private List<TGFormation> _list;

		/// <summary>
		/// One flattened entry of the regular table: the team key, the position key and the
		/// coordinates, with the int keys stored as their enum values.
		/// </summary>
		[Serializable]
		private class TGFormation 
		{
			public TEAM_IDX team;		//team
			public POSITION_IDX positionIdx;		//ground idx
			public Vector3 position;
		}
	#endregion


	//default map construction
	public TGFormationMap()
	{
		m_spawnPositions = new Dictionary<int, Dictionary<int, Vector3>>();
		m_spawnOddPositions = new Dictionary<int, Dictionary<int, Vector3>>();
		m_bossPositions = new Dictionary<int, Dictionary<int, Vector3>>();

#region Spawn
        // The own roster uses keys 1-6, 11-16 and 21-26 in three depth rows at z -0.67, -1.2 and
        // -6.2, each row placing x at -0.4, 0 and 0.4. Keys 4-6, 14-16 and 24-26 repeat the
        // coordinates of the three keys before them.
        Dictionary<int, Vector3> myRoster = new Dictionary<int, Vector3>();
        myRoster.Add(1, new Vector3(-0.4f, 0f, -0.67f));
        myRoster.Add(2, new Vector3(0f, 0f, -0.67f));
        myRoster.Add(3, new Vector3(0.4f, 0f, -0.67f));

        myRoster.Add(4, new Vector3(-0.4f, 0f, -0.67f));
        myRoster.Add(5, new Vector3(0f, 0f, -0.67f));
        myRoster.Add(6, new Vector3(0.4f, 0f, -0.67f));

        myRoster.Add(11, new Vector3(-0.4f, 0f, -1.2f));
        myRoster.Add(12, new Vector3(0f, 0f, -1.2f));
        myRoster.Add(13, new Vector3(0.4f, 0f, -1.2f));

        myRoster.Add(14, new Vector3(-0.4f, 0f, -1.2f));
        myRoster.Add(15, new Vector3(0f, 0f, -1.2f));
        myRoster.Add(16, new Vector3(0.4f, 0f, -1.2f));

        myRoster.Add(21, new Vector3(-0.4f, 0f, -6.2f));
        myRoster.Add(22, new Vector3(0f, 0f, -6.2f));
        myRoster.Add(23, new Vector3(0.4f, 0f, -6.2f));

        myRoster.Add(24, new Vector3(-0.4f, 0f, -6.2f));
        myRoster.Add(25, new Vector3(0f, 0f, -6.2f));
        myRoster.Add(26, new Vector3(0.4f, 0f, -6.2f));

        // The opposing roster mirrors the own roster across z = 0, so key 12 sits at (0, 0, 1.2)
        // where the own roster has (0, 0, -1.2).
        Dictionary<int, Vector3> objectRoster = new Dictionary<int, Vector3>();
        objectRoster.Add(1, new Vector3(-0.4f, 0f, 0.67f));
        objectRoster.Add(2, new Vector3(0f, 0f, 0.67f));
        objectRoster.Add(3, new Vector3(0.4f, 0f, 0.67f));

        objectRoster.Add(4, new Vector3(-0.4f, 0f, 0.67f));
        objectRoster.Add(5, new Vector3(0f, 0f, 0.67f));
        objectRoster.Add(6, new Vector3(0.4f, 0f, 0.67f));

        objectRoster.Add(11, new Vector3(-0.4f, 0f, 1.2f));
        objectRoster.Add(12, new Vector3(0f, 0f, 1.2f));
        objectRoster.Add(13, new Vector3(0.4f, 0f, 1.2f));

        objectRoster.Add(14, new Vector3(-0.4f, 0f, 1.2f));
        objectRoster.Add(15, new Vector3(0f, 0f, 1.2f));
        objectRoster.Add(16, new Vector3(0.4f, 0f, 1.2f));

        objectRoster.Add(21, new Vector3(-0.4f, 0f, 6.2f));
        objectRoster.Add(22, new Vector3(0f, 0f, 6.2f));
        objectRoster.Add(23, new Vector3(0.4f, 0f, 6.2f));

        objectRoster.Add(24, new Vector3(-0.4f, 0f, 6.2f));
        objectRoster.Add(25, new Vector3(0f, 0f, 6.2f));
        objectRoster.Add(26, new Vector3(0.4f, 0f, 6.2f));

        // Team key 0 is the own roster and 1 the opposing one. SetMapCsv and the copy loops rely
        // on both keys existing.
        m_spawnPositions.Add(0, myRoster);
        m_spawnPositions.Add(1, objectRoster);
#endregion

#region Odd
        // The odd and boss defaults repeat the regular ones, and ResetSpawnPosition at the end of
        // the constructor overwrites them with the regular values anyway.
        Dictionary<int, Vector3> myRosterOdd = new Dictionary<int, Vector3>();
        myRosterOdd.Add(1, new Vector3(-0.4f, 0f, -0.67f));
        myRosterOdd.Add(2, new Vector3(0f, 0f, -0.67f));
        myRosterOdd.Add(3, new Vector3(0.4f, 0f, -0.67f));

        myRosterOdd.Add(4, new Vector3(-0.4f, 0f, -0.67f));
        myRosterOdd.Add(5, new Vector3(0f, 0f, -0.67f));
        myRosterOdd.Add(6, new Vector3(0.4f, 0f, -0.67f));

        myRosterOdd.Add(11, new Vector3(-0.4f, 0f, -1.2f));
        myRosterOdd.Add(12, new Vector3(0f, 0f, -1.2f));
        myRosterOdd.Add(13, new Vector3(0.4f, 0f, -1.2f));

        myRosterOdd.Add(14, new Vector3(-0.4f, 0f, -1.2f));
        myRosterOdd.Add(15, new Vector3(0f, 0f, -1.2f));
        myRosterOdd.Add(16, new Vector3(0.4f, 0f, -1.2f));

        myRosterOdd.Add(21, new Vector3(-0.4f, 0f, -6.2f));
        myRosterOdd.Add(22, new Vector3(0f, 0f, -6.2f));
        myRosterOdd.Add(23, new Vector3(0.4f, 0f, -6.2f));

        myRosterOdd.Add(24, new Vector3(-0.4f, 0f, -6.2f));
        myRosterOdd.Add(25, new Vector3(0f, 0f, -6.2f));
        myRosterOdd.Add(26, new Vector3(0.4f, 0f, -6.2f));

        Dictionary<int, Vector3> objectRosterOdd = new Dictionary<int, Vector3>();
        objectRosterOdd.Add(1, new Vector3(-0.4f, 0f, 0.67f));
        objectRosterOdd.Add(2, new Vector3(0f, 0f, 0.67f));
        objectRosterOdd.Add(3, new Vector3(0.4f, 0f, 0.67f));

        objectRosterOdd.Add(4, new Vector3(-0.4f, 0f, 0.67f));
        objectRosterOdd.Add(5, new Vector3(0f, 0f, 0.67f));
        objectRosterOdd.Add(6, new Vector3(0.4f, 0f, 0.67f));

        objectRosterOdd.Add(11, new Vector3(-0.4f, 0f, 1.2f));
        objectRosterOdd.Add(12, new Vector3(0f, 0f, 1.2f));
        objectRosterOdd.Add(13, new Vector3(0.4f, 0f, 1.2f));

        objectRosterOdd.Add(14, new Vector3(-0.4f, 0f, 1.2f));
        objectRosterOdd.Add(15, new Vector3(0f, 0f, 1.2f));
        objectRosterOdd.Add(16, new Vector3(0.4f, 0f, 1.2f));

        objectRosterOdd.Add(21, new Vector3(-0.4f, 0f, 6.2f));
        objectRosterOdd.Add(22, new Vector3(0f, 0f, 6.2f));
        objectRosterOdd.Add(23, new Vector3(0.4f, 0f, 6.2f));

        objectRosterOdd.Add(24, new Vector3(-0.4f, 0f, 6.2f));
        objectRosterOdd.Add(25, new Vector3(0f, 0f, 6.2f));
        objectRosterOdd.Add(26, new Vector3(0.4f, 0f, 6.2f));

        m_spawnOddPositions.Add(0, myRosterOdd);
        m_spawnOddPositions.Add(1, objectRosterOdd);
#endregion

#region Boss
        Dictionary<int, Vector3> myRosterold = new Dictionary<int, Vector3>();
        myRosterold.Add(1, new Vector3(-0.4f, 0f, -0.67f));
        myRosterold.Add(2, new Vector3(0f, 0f, -0.67f));
        myRosterold.Add(3, new Vector3(0.4f, 0f, -0.67f));

        myRosterold.Add(4, new Vector3(-0.4f, 0f, -0.67f));
        myRosterold.Add(5, new Vector3(0f, 0f, -0.67f));
        myRosterold.Add(6, new Vector3(0.4f, 0f, -0.67f));

        myRosterold.Add(11, new Vector3(-0.4f, 0f, -1.2f));
        myRosterold.Add(12, new Vector3(0f, 0f, -1.2f));
        myRosterold.Add(13, new Vector3(0.4f, 0f, -1.2f));

        myRosterold.Add(14, new Vector3(-0.4f, 0f, -1.2f));
        myRosterold.Add(15, new Vector3(0f, 0f, -1.2f));
        myRosterold.Add(16, new Vector3(0.4f, 0f, -1.2f));

        myRosterold.Add(21, new Vector3(-0.4f, 0f, -6.2f));
        myRosterold.Add(22, new Vector3(0f, 0f, -6.2f));
        myRosterold.Add(23, new Vector3(0.4f, 0f, -6.2f));

        myRosterold.Add(24, new Vector3(-0.4f, 0f, -6.2f));
        myRosterold.Add(25, new Vector3(0f, 0f, -6.2f));
        myRosterold.Add(26, new Vector3(0.4f, 0f, -6.2f));

        Dictionary<int, Vector3> objectRosterold = new Dictionary<int, Vector3>();
        objectRosterold.Add(1, new Vector3(-0.4f, 0f, 0.67f));
        objectRosterold.Add(2, new Vector3(0f, 0f, 0.67f));
        objectRosterold.Add(3, new Vector3(0.4f, 0f, 0.67f));

        objectRosterold.Add(4, new Vector3(-0.4f, 0f, 0.67f));
        objectRosterold.Add(5, new Vector3(0f, 0f, 0.67f));
        objectRosterold.Add(6, new Vector3(0.4f, 0f, 0.67f));

        objectRosterold.Add(11, new Vector3(-0.4f, 0f, 1.2f));
        objectRosterold.Add(12, new Vector3(0f, 0f, 1.2f));
        objectRosterold.Add(13, new Vector3(0.4f, 0f, 1.2f));

        objectRosterold.Add(14, new Vector3(-0.4f, 0f, 1.2f));
        objectRosterold.Add(15, new Vector3(0f, 0f, 1.2f));
        objectRosterold.Add(16, new Vector3(0.4f, 0f, 1.2f));

        objectRosterold.Add(21, new Vector3(-0.4f, 0f, 6.2f));
        objectRosterold.Add(22, new Vector3(0f, 0f, 6.2f));
        objectRosterold.Add(23, new Vector3(0.4f, 0f, 6.2f));

        objectRosterold.Add(24, new Vector3(-0.4f, 0f, 6.2f));
        objectRosterold.Add(25, new Vector3(0f, 0f, 6.2f));
        objectRosterold.Add(26, new Vector3(0.4f, 0f, 6.2f));

        // Adding key 1 before key 0 has no effect on lookups, which go by key.
        m_bossPositions.Add(1, objectRosterold);
        m_bossPositions.Add(0, myRosterold);
#endregion
        m_myRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
        m_opponentRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        m_allPosition = new List<POSITION_IDX>();
        m_allPosition.Add(POSITION_IDX.FRONT1);
        m_allPosition.Add(POSITION_IDX.FRONT2);
        m_allPosition.Add(POSITION_IDX.FRONT3);
        m_allPosition.Add(POSITION_IDX.FRONT4);
        m_allPosition.Add(POSITION_IDX.FRONT5);
        m_allPosition.Add(POSITION_IDX.FRONT6);
        m_allPosition.Add(POSITION_IDX.MID1);
        m_allPosition.Add(POSITION_IDX.MID2);
        m_allPosition.Add(POSITION_IDX.MID3);
        m_allPosition.Add(POSITION_IDX.MID4);
        m_allPosition.Add(POSITION_IDX.MID5);
        m_allPosition.Add(POSITION_IDX.MID6);
        m_allPosition.Add(POSITION_IDX.BACK1);
        m_allPosition.Add(POSITION_IDX.BACK2);
        m_allPosition.Add(POSITION_IDX.BACK3);
        m_allPosition.Add(POSITION_IDX.BACK4);
        m_allPosition.Add(POSITION_IDX.BACK5);
        m_allPosition.Add(POSITION_IDX.BACK6);

        // Runs last because it needs m_allPosition and all three tables to be filled already.
        ResetSpawnPosition();
	}

    /// <summary>
    /// For each team and each key in m_allPosition, copies the regular position into the odd and
    /// boss tables. Keys in those tables that are outside m_allPosition are left as they are.
    /// </summary>
    private void ResetSpawnPosition()
    {
        // Starts at OPPONENT_TEAM and stops once the int value reaches 2. Each visited value must
        // be a key in all three tables, which the constructor creates as 0 and 1.
        for (TEAM_IDX team__ = TEAM_IDX.OPPONENT_TEAM; (int)team__ < 2; ++team__)
        {
            for (int i = 0; i < m_allPosition.Count; i++)
            {
                POSITION_IDX pIdx = m_allPosition[i];
                m_spawnOddPositions[(int)team__][(int)pIdx] = m_spawnPositions[(int)team__][(int)pIdx];
                m_bossPositions[(int)team__][(int)pIdx] = m_spawnPositions[(int)team__][(int)pIdx];
            }
        }
    }

    /// <summary>
    /// Overwrites the three tables from the caller's tables, key by key, for each team visited and
    /// each key in m_allPosition. Keys the callers hold beyond these are ignored. A missing team or
    /// position key in any argument throws KeyNotFoundException partway through, and the keys
    /// already written stay written.
    /// </summary>
    public void SetSpawnPosition(Dictionary<int, Dictionary<int, Vector3>> spawnPositions, Dictionary<int, Dictionary<int, Vector3>> oddSpawnPositions, Dictionary<int, Dictionary<int, Vector3>> bossSpawnPositions)
    {
        for (TEAM_IDX team__ = TEAM_IDX.OPPONENT_TEAM; (int)team__ < 2; ++team__)
        {
            for (int i = 0; i < m_allPosition.Count; i++)
            {
                POSITION_IDX pIdx = m_allPosition[i];
                m_spawnPositions[(int)team__][(int)pIdx] = spawnPositions[(int)team__][(int)pIdx];
                m_spawnOddPositions[(int)team__][(int)pIdx] = oddSpawnPositions[(int)team__][(int)pIdx];
                m_bossPositions[(int)team__][(int)pIdx] = bossSpawnPositions[(int)team__][(int)pIdx];
            }
        }
    }

	/// <summary>
	/// Rebuilds the regular table from CSV rows, then lets ResetSpawnPosition copy the result into
	/// the odd and boss tables. Row 0 is skipped as a header, and each later row gives x, y, z,
	/// roster and position key in columns 1 to 5, with column 0 unused.
	/// </summary>
	public void SetMapCsv (string[] rows)
	{
		const char COMMA = ',';
		// With only a header or no rows, nothing is read and the regular table stays as it was,
		// but ResetSpawnPosition below still runs.
		if (rows.Length > 1)
		{
			// The new rosters start from the existing layout, so positions the file does not
			// give keep their previous values.
			Dictionary<int, Vector3> csvRosterMy = new Dictionary<int, Vector3>(m_spawnPositions[0]);
			Dictionary<int, Vector3> csvRosterObject = new Dictionary<int, Vector3>(m_spawnPositions[1]);
			// The copies above hold their own entries, so clearing does not affect them, and keys
			// 0 and 1 are put back after the loop.
			m_spawnPositions.Clear();
			for (int i = 1; i < rows.Length; ++i)
			{
				string[] atoms = rows[i].Split(COMMA);
				// Rows with fewer than six columns, including an empty trailing line, are logged
				// and skipped. Columns beyond index 5 are ignored.
				if (atoms.Length > 5)
				{
					float px = 0, py = 0, pz = 0;
					int rosterIllust = 0;
					int posIdx = 0;
					// Coordinates are parsed with the invariant culture, so "0.67" reads the same
					// on every device.
					if (!float.TryParse(atoms[1], NumberStyles.Float, CultureInfo.InvariantCulture, out px))
					{
						EldaRaCore.LogError("Debug  :atoms[1]:  " + atoms[1]);
						continue;
					}

					if (!float.TryParse(atoms[2], NumberStyles.Float, CultureInfo.InvariantCulture, out py))
					{
						EldaRaCore.LogError("Debug  :atoms[2]:  " + atoms[2]);
						continue;
					}

					if (!float.TryParse(atoms[3], NumberStyles.Float, CultureInfo.InvariantCulture, out pz))
					{
						EldaRaCore.LogError("Debug  :atoms[3]:  " + atoms[3]);
						continue;
					}

					// A column that fails to parse logs its raw text and skips the whole row, so a
					// row never updates a position partly.
					if (!int.TryParse(atoms[4], out rosterIllust))
					{
						EldaRaCore.LogError("Debug  :atoms[4]:  " + atoms[4]);
						continue;
					}

					if (!int.TryParse(atoms[5], out posIdx))
					{
						EldaRaCore.LogError("Debug  :atoms[5]:  " + atoms[5]);
						continue;
					}

					//rosterIllust「 0 -> My | 1 -> Object」
					Dictionary<int, Vector3> csvRosterDic = null;
					// For example, the row "x,0.4,0,0.67,1,3" sets key 3 of the opposing roster to
					// (0.4, 0, 0.67). A roster value other than 0 or 1 leaves csvRosterDic null,
					// and the row is dropped without a log.
					if (rosterIllust == 1)
					{
						csvRosterDic = csvRosterObject;
					}
					else if (rosterIllust == 0)
					{
						csvRosterDic = csvRosterMy;
					}
					if (csvRosterDic != null)
					{
						// The indexer adds or overwrites, so when a position key repeats, the
						// later row wins. Keys outside m_allPosition are stored too, but
						// ResetSpawnPosition never copies them.
						csvRosterDic[posIdx] = new Vector3(px, py, pz);
					}
				}
				else
				{
					EldaRaCore.LogError("Debug  :atoms.Length:  " + atoms.Length);
				}
			}

			// Both teams are always reassigned, even when no row was kept for one of them. In that
			// case the team keeps the positions copied from the previous layout.
			m_spawnPositions[0] = csvRosterMy;
			m_spawnPositions[1] = csvRosterObject;
		}
		else
		{
			EldaRaCore.LogError("Debug  :rows.Length:  " + rows.Length);
		}

        // Runs in both branches, so after any call the odd and boss tables equal the regular one
        // for every key in m_allPosition, and values set earlier by SetSpawnPosition are
        // discarded.
        ResetSpawnPosition();
	}



#region SaveData	:	CSV/ByteData Save&Restore
    /// <summary>
    /// 직렬화 -> 중첩된 딕셔너리를 직렬화 할 수 없으므로 리스트로 변환.
    /// </summary>
    public void OnBeforeSerialize()
    {
		// Builds a new list each time from m_spawnPositions only. The odd and boss tables are not
		// written, so only code that runs ResetSpawnPosition or SetSpawnPosition fills them again.
		_list = new List<TGFormation>();
		foreach (var team in m_spawnPositions)
		{
			foreach (var position in team.Value)
			{
				// Keys are cast to TEAM_IDX and POSITION_IDX for storage and cast back to int on
				// restore, so the int values come back unchanged.
				_list.Add(new TGFormation() {team = (TEAM_IDX)team.Key, positionIdx = (POSITION_IDX)position.Key, position = position.Value});
			}
		}
	}

    /// <summary>
    /// 역직렬화 -> 직렬화 된 값들을 가지고 다시 딕셔너리를 복원.
    /// </summary>
    public void OnAfterDeserialize()
    {
		// Merges into the current m_spawnPositions without clearing it. Missing team tables are
		// created, listed keys are overwritten, and keys not in the list keep their current
		// values.
		for (int i = 0; i < _list.Count; i++)
		{
			var data = _list[i];
			if (!m_spawnPositions.ContainsKey((int)data.team))
			{
				m_spawnPositions.Add((int)data.team, new Dictionary<int, Vector3>());
			}
			if (m_spawnPositions[(int)data.team].ContainsKey((int)data.positionIdx))
			{
				m_spawnPositions[(int)data.team][(int)data.positionIdx] = data.position;
			}
			else
			{
				m_spawnPositions[(int)data.team].Add((int)data.positionIdx, data.position);
			}
		}
		// Releases the list after the restore, and OnBeforeSerialize builds a fresh one next time.
		// The odd and boss tables are not reset here, so they keep whatever they held before the
		// restore.
		_list = null;
	}
#endregion
}
