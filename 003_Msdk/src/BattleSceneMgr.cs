/*
 * Runs the battle field scene object. It places the current-hero marker, builds spawn positions
 * from formation data overridden by scene anchor transforms, and times scene animations. The
 * driver calls UpdateEntity with the current time; that value, stored in m_time, is what
 * PlayAnimation uses for its finish time, and UpdateEntity calls OnAnimationFinished once that
 * time passes. TeamSkillHappened arms a scene animation that UpdateEntity starts after its delay
 * and stops after the skill length. SkillBegin and HandleAutoFightCmd both decide again whether
 * the marker shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class BattleSceneMgr
{
	/// <summary>
	/// Time passed to TeamSkillHappened; UpdateEntity measures the team-skill delay and length from
	/// it.
	/// </summary>
	private double m_startTime;
	/// <summary>
	/// Pending scene animation for the current team skill; set to null once played or stopped, so
	/// it starts at most once per skill.
	/// </summary>
	private TGTeamSceneInfo m_sceneCharInfo;
	/// <summary>
	/// Set to -1 after UpdateEntity stops the animation, so the stop branch runs once per skill.
	/// </summary>
	private float m_teamSkillTimeLength;
	private bool m_autoFight;
	private BattleHeroEntity m_curHero;
	/// <summary>
	/// Parents whose MY_ and OPPONENT_ children give the normal, odd and boss spawn anchors.
	/// </summary>
	private Transform m_allPosition;
	private Transform m_oddPosition;
	private Transform m_bossPosition;
	/// <summary>
	/// Marker made from a prefab; shown at the current hero only for a player-team hero while
	/// auto-fight is off.
	/// </summary>
	private GameObject m_curHeroCircle;
	private IBattleSceneCallBack m_callBack;
	/// <summary>
	/// Absolute end time of the last PlayAnimation clip, or -1 when none is pending; UpdateEntity
	/// checks for a value above zero, so a finish time of exactly 0 never fires.
	/// </summary>
	private double m_animationFinishTime;
	protected GameObject m_gameObject;
	/// <summary>
	/// Latest time given to UpdateEntity; PlayAnimation reads it, so it must be current before
	/// PlayAnimation is called.
	/// </summary>
	protected double m_time;
	private Animation m_sceneAnim;
	private Dictionary<string, GameObject> m_environmentObjects;
	/// <summary>
	/// All three position objects must be non-null, and SetSpawnPointByScene runs here and reads
	/// the formation map, so that map must be loaded before construction.
	/// </summary>
	public BattleSceneMgr(GameObject fieldGO, GameObject allPosition, GameObject oddPosition, GameObject bossPosition, IBattleSceneCallBack callBack)
	{
		this.m_gameObject = fieldGO;
		this.m_autoFight = false;
		this.m_curHero = null;
		this.m_allPosition = allPosition.transform;
		this.m_oddPosition = oddPosition.transform;
		this.m_bossPosition = bossPosition.transform;
		GameObject resourceByPath = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("PositionPoint/PositionPoint");
		this.m_curHeroCircle = (UnityEngine.Object.Instantiate(resourceByPath) as GameObject);
		this.SetSpawnPointByScene();
		this.m_animationFinishTime = -1.0;
		this.m_callBack = callBack;
		// Taken from the first field object only; ResetSceneGO does not refresh it.
		this.m_sceneAnim = this.m_gameObject.GetComponent<Animation>();
		this.m_environmentObjects = new Dictionary<string, GameObject>();
	}
	public void HandleAutoFightCmd(bool autoFightFlag)
	{
		this.m_autoFight = autoFightFlag;
		this.ResetPosition();
	}
	/// <summary>
	/// Plays a clip on the field object and records when it ends; with no Animation component or no
	/// such clip, the finish time is the current time, so the callback fires on the next update
	/// with a later time. Example: m_time 10.0 and a 2.5 s clip give 12.5.
	/// </summary>
	public void PlayAnimation(string animationName)
	{
		if (this.m_gameObject.animation != null)
		{
			AnimationState animationState = this.m_gameObject.animation[animationName];
			if (animationState != null)
			{
				this.m_gameObject.animation.Play(animationName);
				this.m_animationFinishTime = this.m_time + (double)animationState.length;
			}
			else
			{
				this.m_animationFinishTime = this.m_time;
			}
		}
		else
		{
			this.m_animationFinishTime = this.m_time;
		}
	}
	/// <summary>
	/// Creates each path once and caches it; a repeat call turns the cached object off and on, so
	/// its OnDisable and OnEnable run again, instead of making a duplicate.
	/// </summary>
	public void AddEnvironment(string path)
	{
		if (this.m_environmentObjects.ContainsKey(path))
		{
			this.m_environmentObjects[path].SetActive(false);
			this.m_environmentObjects[path].SetActive(true);
		}
		else
		{
			this.m_environmentObjects[path] = PubMethod.GetInstanceGObyPath(path, null);
		}
	}
	/// <summary>
	/// Destroys every cached environment object, then the current field object.
	/// </summary>
	public void UnInitiate()
	{
		Dictionary<string, GameObject>.Enumerator enumerator = this.m_environmentObjects.GetEnumerator();
		while (enumerator.MoveNext())
		{
			UnityEngine.Object.Destroy(enumerator.Current.Value);
		}
		this.m_environmentObjects.Clear();
		UnityEngine.Object.Destroy(this.m_gameObject);
	}
	/// <summary>
	/// The old field object is only deactivated, not destroyed; UnInitiate later destroys only the
	/// current one.
	/// </summary>
	public void ResetSceneGO(GameObject sceneGO)
	{
		this.m_gameObject.SetActive(false);
		this.m_gameObject = sceneGO;
		this.m_gameObject.SetActive(true);
	}
	/// <summary>
	/// Builds per-team maps of normal, odd and boss positions: first copies them from the formation
	/// data for each entry in m_allPosition, then overwrites entries with the local positions of
	/// matching scene anchors, and passes the three maps back to the formation data.
	/// </summary>
	private void SetSpawnPointByScene()
	{
		TGFormationMap localDataMap = TGLocalDataManager.GetLocalDataMap<TGFormationMap>();
		Dictionary<int, Dictionary<int, Vector3>> spawnPositions = new Dictionary<int, Dictionary<int, Vector3>>();
		Dictionary<int, Dictionary<int, Vector3>> oddPositions = new Dictionary<int, Dictionary<int, Vector3>>();
		Dictionary<int, Dictionary<int, Vector3>> bossPositions = new Dictionary<int, Dictionary<int, Vector3>>();
		// Team indices run from OPPONENT_TEAM up to 1; the anchor loops below write MY_ anchors to
		// index 1 and OPPONENT_ anchors to index 0.
		for (TEAM_IDX teamIdx = TEAM_IDX.OPPONENT_TEAM; (int)teamIdx < 2; teamIdx++)
		{
			Dictionary<int, Vector3> teamSpawn = new Dictionary<int, Vector3>();
			Dictionary<int, Vector3> teamOdd = new Dictionary<int, Vector3>();
			Dictionary<int, Vector3> teamBoss = new Dictionary<int, Vector3>();
			spawnPositions.Add((int)teamIdx, teamSpawn);
			oddPositions.Add((int)teamIdx, teamOdd);
			bossPositions.Add((int)teamIdx, teamBoss);
			if (localDataMap != null)
			{
				for (int i = 0; i < localDataMap.m_allPosition.Count; i++)
				{
					POSITION_IDX positionIdx = localDataMap.m_allPosition[i];
					// These checks only log; the indexing below still runs and throws
					// KeyNotFoundException for a missing team or position, and Add throws if
					// m_allPosition repeats a position.
					if (!spawnPositions.ContainsKey((int)teamIdx))
					{
						EldaRaCore.LogError("Debug  :team:  " + teamIdx);
					}
					if (!localDataMap.m_spawnPositions.ContainsKey((int)teamIdx))
					{
						EldaRaCore.LogError("Debug  :team:  " + teamIdx);
					}
					if (!localDataMap.m_spawnPositions[(int)teamIdx].ContainsKey((int)positionIdx))
					{
						EldaRaCore.LogError("Debug  :position:  " + positionIdx);
					}
					spawnPositions[(int)teamIdx].Add((int)positionIdx, localDataMap.m_spawnPositions[(int)teamIdx][(int)positionIdx]);
					oddPositions[(int)teamIdx].Add((int)positionIdx, localDataMap.m_spawnOddPositions[(int)teamIdx][(int)positionIdx]);
					bossPositions[(int)teamIdx].Add((int)positionIdx, localDataMap.m_bossPositions[(int)teamIdx][(int)positionIdx]);
				}
			}
		}
		// An anchor is a child named MY_ or OPPONENT_ followed by the position enum name; its
		// rotation is reset to identity and its local position, relative to the parent, replaces
		// the data value.
		for (int j = 0; j < localDataMap.m_allPosition.Count; j++)
		{
			POSITION_IDX positionIdx = localDataMap.m_allPosition[j];
			Transform myPoint = this.m_allPosition.transform.FindChild("MY_" + positionIdx);
			if (myPoint != null)
			{
				myPoint.localRotation = Quaternion.identity;
				spawnPositions[1][(int)positionIdx] = myPoint.transform.localPosition;
			}
			Transform opponentPoint = this.m_allPosition.transform.FindChild("OPPONENT_" + positionIdx);
			if (opponentPoint != null)
			{
				opponentPoint.localRotation = Quaternion.identity;
				spawnPositions[0][(int)positionIdx] = opponentPoint.transform.localPosition;
			}
		}
		for (int k = 0; k < localDataMap.m_allPosition.Count; k++)
		{
			POSITION_IDX positionIdx = localDataMap.m_allPosition[k];
			Transform myPoint = this.m_oddPosition.transform.FindChild("MY_" + positionIdx);
			if (myPoint != null)
			{
				myPoint.localRotation = Quaternion.identity;
				oddPositions[1][(int)positionIdx] = myPoint.transform.localPosition;
			}
			Transform opponentPoint = this.m_oddPosition.transform.FindChild("OPPONENT_" + positionIdx);
			if (opponentPoint != null)
			{
				opponentPoint.localRotation = Quaternion.identity;
				oddPositions[0][(int)positionIdx] = opponentPoint.transform.localPosition;
			}
		}
		for (int l = 0; l < localDataMap.m_allPosition.Count; l++)
		{
			POSITION_IDX positionIdx = localDataMap.m_allPosition[l];
			Transform myPoint = this.m_bossPosition.transform.FindChild("MY_" + positionIdx);
			if (myPoint != null)
			{
				myPoint.localRotation = Quaternion.identity;
				bossPositions[1][(int)positionIdx] = myPoint.transform.localPosition;
			}
			Transform opponentPoint = this.m_bossPosition.transform.FindChild("OPPONENT_" + positionIdx);
			if (opponentPoint != null)
			{
				opponentPoint.localRotation = Quaternion.identity;
				bossPositions[0][(int)positionIdx] = opponentPoint.transform.localPosition;
			}
		}
		this.HideAllPosition();
		// Hands the merged maps to the formation data, so anchor positions replace the table
		// values wherever an anchor exists.
		localDataMap.SetSpawnPosition(spawnPositions, oddPositions, bossPositions);
	}
	public void ShowAttack()
	{
		this.HideAllPosition();
	}
	private void HideAllPosition()
	{
		this.m_curHeroCircle.SetActive(false);
	}
	/// <summary>
	/// Hides the marker, then shows it at the current hero's spawn position only for a player-team
	/// hero outside auto-fight.
	/// </summary>
	private void ResetPosition()
	{
		this.HideAllPosition();
		if (this.m_curHero != null && this.m_curHero.m_teamIdx == TEAM_IDX.MY_TEAM && !this.m_autoFight)
		{
			this.m_curHeroCircle.transform.position = this.m_curHero.m_spawnPosition;
			this.m_curHeroCircle.SetActive(true);
		}
	}
	public void SkillBegin(BattleHeroEntity curHero)
	{
		// Kept so later HandleAutoFightCmd calls can place the marker for the same hero.
		this.m_curHero = curHero;
		this.ResetPosition();
	}
	public void TeamSkillHappened(bool localAttack, string presentID, double time)
	{
		this.m_startTime = time;
		TGTeamSkillMap localDataMap = TGLocalDataManager.GetLocalDataMap<TGTeamSkillMap>();
		// A presentID missing from the team skill map throws KeyNotFoundException.
		this.m_teamSkillTimeLength = localDataMap.m_teamSkills[presentID].m_timeLength;
		this.m_sceneCharInfo = localDataMap.m_teamSkills[presentID].m_scene;
	}
	public void UpdateEntity(double time)
	{
		this.m_time = time;
		if (this.m_gameObject != null)
		{
			// The play and stop branches are exclusive, so one call does at most one of them.
			// Example: start 100, delay 0.5, length 3: the first update after 100.5 plays the
			// clip, and the first update after 103 stops it.
			if (this.m_sceneCharInfo != null && time - this.m_startTime > (double)this.m_sceneCharInfo.m_startTime && this.m_gameObject.animation != null)
			{
				AnimationState animationState = this.m_gameObject.animation[this.m_sceneCharInfo.m_animationName];
				if (animationState != null)
				{
					this.m_gameObject.animation.Play(this.m_sceneCharInfo.m_animationName);
				}
				this.m_sceneCharInfo = null;
			}
			else if (this.m_teamSkillTimeLength > 0f && time - this.m_startTime > (double)this.m_teamSkillTimeLength && this.m_gameObject.animation != null)
			{
				this.m_gameObject.animation.Stop();
				this.m_sceneCharInfo = null;
				this.m_teamSkillTimeLength = -1f;
			}
			// Resets to -1 before the callback, so it fires once per PlayAnimation.
			if (this.m_animationFinishTime > 0.0 && time > this.m_animationFinishTime)
			{
				this.m_animationFinishTime = -1.0;
				this.m_callBack.OnAnimationFinished();
			}
		}
	}
	public GameObject GetGameObject()
	{
		return this.m_gameObject;
	}
	public void ShowSceneGO(bool show)
	{
		// Hiding also disables the Animation component kept from construction; showing again
		// leaves it disabled.
		if (this.m_sceneAnim != null && !show)
		{
			this.m_sceneAnim.enabled = false;
		}
		this.m_gameObject.SetActive(show);
	}
}
