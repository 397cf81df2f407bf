/*
 * BattleHero puts one battle unit together from three parts, all created in the constructor. The
 * first is an entity that holds the scene object, parts, materials and properties. The second is a
 * state manager that drives the unit's battle states. The third manages the visuals and the
 * delayed operations of skill states. Most public methods forward to a single one of these parts,
 * so callers reach all three through this one object. UpdateHero advances the state manager, then
 * the entity, then the effect manager, all with the same time value. When the state manager calls
 * back with IDLE, the effect manager is told to reset its idle-state visual.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using Protocol;
using ProtoTable;

public class BattleHero
{
    private BattleHeroEntity m_heroEntity;
    private BattleHeroStateMgr m_heroStateMgr;
    private BattleHeroSkillStateMgr m_stateEffectMgr;

    public BattleHero(int heroID, string resourceName, GameClient.SCardData cardData, POSITION_IDX seatID,
        GameObject gameObject, UnityEngine.Vector3 spawnPosition, UnityEngine.Quaternion spawnRotation, TEAM_IDX team,
        GameClient.EForceType force, GameClient.ESceneType curSceneType, bool specialIn, GameClient.ECardArrtibuteType element)
    {
        // The entity is built first because the two managers below are constructed around it and
        // hold on to it.
        m_heroEntity = new BattleHeroEntity(heroID, resourceName, cardData, seatID,
            gameObject, spawnPosition, spawnRotation, team, force, element);
        // ChangeStateFinishCall reads m_stateEffectMgr, which is assigned only on the next line,
        // so the state manager must not fire the callback before this constructor finishes.
        m_heroStateMgr = new BattleHeroStateMgr(m_heroEntity, curSceneType, specialIn, ChangeStateFinishCall);
        m_stateEffectMgr = new BattleHeroSkillStateMgr(m_heroEntity);
    }

    #region StateMgr的效果
    /// <summary>
    /// 回调状态改变时候的接口
    /// </summary>
    public void ChangeStateFinishCall(EBattleHeroStateType curState)
    {
        // Only IDLE causes work here; any other finished state change is ignored by this object.
        if (curState == EBattleHeroStateType.IDLE)
        {
            m_stateEffectMgr.ChangeStateResetIdleState();
        }
    }
    #endregion

    #region 由StateMgr转变的 (已完成可以进行集中修改)
    public System.Collections.Generic.Dictionary<int, GameObject> GetParts()
    {
        return m_heroEntity.GetParts();
    }

    // 先隐藏状态
    public void StateAppear(bool appear)
    {
        // Only the prefab effects held by the effect manager are shown or hidden; color, float and
        // scale effects are left as they are.
        m_stateEffectMgr.StateAppear(appear);
    }

    public void SetUISys(BattleUIMgr uiSysMgr)
    {
        m_heroStateMgr.SetUISys(uiSysMgr);
    }

    public void SetSceneMgr(BattleSceneMgr sceneSysMgr)
    {
        m_heroStateMgr.SetSceneMgr(sceneSysMgr);
    }

    public void EnableCollider(bool enable)
    {
        m_heroEntity.EnableCollider(enable);
    }

    public void SetFace(FaceMap.FaceType face)
    {
        m_heroEntity.SetFace(face);
    }

    public void TeamSkillEnd()
    {
        m_heroStateMgr.TeamSkillEnd();
    }

    public void SetCurAttackHero(BattleHeroEntity attackhero)
    {
        // This is a reference comparison, so a hero is never recorded as attacking itself: passing
        // this hero's own entity drops the call.
        if (m_heroEntity != attackhero)
        {
            m_heroEntity.SetCurAttackHero(attackhero);
        }
    }

    public void ResetSpawnPositions()
    {
        m_heroEntity.ResetSpawnPositions();
    }
    #endregion

    #region 由StateMgr转变的 (等待进一步比较)
    public void UpdateHero(double time)
    {
        // State logic runs first and queued damage state operations run last, so an operation
        // whose time has passed is applied after the state and entity updates for the same time
        // value.
        m_heroStateMgr.UpdateHeroState(time);

        m_heroEntity.UpdateEntity(time);

        // The time passed here is compared against the absolute due times that DamageState
        // computed from an earlier time value.
        m_stateEffectMgr.Update( time );
    }

    public void Celebrate(bool isWin)
    {
        m_heroStateMgr.Celebrate(isWin);
    }
    #endregion

    #region 进一步分解
    public BattleHeroEntity GetHeroEntity()
    {
        // The entity itself is returned, so callers can change it directly and bypass the wrappers
        // in this class.
        return m_heroEntity;
    }

    public BattleHeroSkillStateMgr GetHeroState()
    {
        return m_stateEffectMgr;
    }

    public GameObject GetGameObject()
    {
        return m_heroEntity.GetGameObject();
    }

    public void HeroPropChange(string propName,double proVal)
    {
        m_heroEntity.HeroPropChange(propName, proVal);
    }
    #endregion

    #region 有StateMgr变化的思考

    /// <summary>
    /// 修改了阶段性的状态方向
    /// </summary>
    /// <param name="stageTargets"></param>
    /// <param name="targets"></param>
    /// <param name="skillData"></param>
    public void ShowAttackCmd(List<int> stageTargets,Dictionary<int, List<DamageShowData>> targets, SSkillData skillData)
    {
        m_heroStateMgr.ShowAttackCmd(stageTargets, targets, skillData);
    }

    public void ShowAttackBackCmd(SSkillData skillData)
    {
        m_heroStateMgr.ShowAttackBackCmd(skillData);
    }

    public void TeamSkill(TGTeamSkillCharInfo teamSkillCharInfo)
    {
        m_heroStateMgr.TeamSkill(teamSkillCharInfo);
    }

    public void ShowDamageCmd(int attackerID, SSkillData skillData, List<DamageShowData> damages)
    {
        m_heroStateMgr.ShowDamageCmd(attackerID, skillData, damages);
    }

    public void HandleUnitDeadCmd()
    {
        m_heroStateMgr.HandleUnitDeadCmd();
    }

    public void HandleUnitReviveCmd()
    {
        m_heroStateMgr.HandleUnitReviveCmd();
    }

    public void RemoveClientUnitCmd()
    {
        // Teardown goes through all three parts: the state manager, then the effect manager, which
        // ends every running visual effect, and the entity last.
        m_heroStateMgr.RemoveClientUnitCmd();
        m_stateEffectMgr.RemoveClientUnitCmd();
        m_heroEntity.RemoveClientUnitCmd();
    }

    public void SetNeedRemove()
    {
        m_heroEntity.SetNeedRemove();
    }

    public void SetLeaveField()
    {
        // The entity is marked for removal before the state manager starts leaving the field, and
        // the state manager is handed the resource name stored on the entity.
        SetNeedRemove();
        m_heroStateMgr.SetLeaveField(m_heroEntity.m_resourceName);
    }

    public void ShowAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
        m_heroStateMgr.ShowAttackEndCmd(srcID, targetID, skillData);
    }

    /// <summary>
    /// 得到颜色
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns></returns>
    public Color GetColor(string propertyName)
    {
        return m_heroEntity.GetColor(propertyName);
    }

    /// <summary>
    /// 得到Float属性
    /// </summary>
    /// <param name="propertyName"></param>
    /// <returns></returns>
    public float GetFloat(string propertyName)
    {
        return m_heroEntity.GetFloat(propertyName);
    }

    /// <summary>
    /// 设定颜色
    /// </summary>
    /// <param name="propertyName"></param>
    /// <param name="color"></param>
    public void SetColor(string propertyName, Color color)
    {
        // The third argument is always false from this wrapper, so callers of BattleHero cannot
        // choose the other behaviour.
        m_heroEntity.SetColor(propertyName, color, false);
    }

    /// <summary>
    ///  设定float属性
    /// </summary>
    /// <param name="propertyName"></param>
    /// <param name="color"></param>
    public void SetFloatProperty(string propertyName, float color)
    {
        m_heroEntity.SetFloatProperty(propertyName, color);
    }

    public bool GetIsDead()
    {
        return m_heroStateMgr.GetIsDead();
    }

    public EBattleHeroStateType GetCurStateType()
    {
        return m_heroStateMgr.GetCurStateType();
    }
    #endregion

    #region 可以拆分到StateEffectManager中的Cmd
    public void HandleUnitSkillInitCmd(SSkillData[] skills)
    {
        // Skill data goes to the entity, while the add and remove state commands below go to the
        // effect manager.
        m_heroEntity.HandleUnitSkillInitCmd(skills);
    }

    public void HandleAddStateCmd(int srcID, SkillState state)
    {
        m_stateEffectMgr.HandleAddStateCmd(srcID, state);
    }

    public void HandleRemoveStateCmd(int stateID)
    {
        m_stateEffectMgr.HandleRemoveStateCmd(stateID);
    }

    public void SetHitPart(int hitPart)
    {
        m_heroEntity.SetHitPart(hitPart);
    }

    public void SetAttackedType(int attackedType)
    {
        m_heroEntity.SetAttackedType(attackedType);
    }

    /// <summary>
    /// 攻击自己结束
    /// </summary>
    /// <param name="skillData"></param>
    public void ShowAttackerEndCmd(SSkillData skillData)
    {
        m_heroStateMgr.ShowAttackerEndCmd(skillData);
    }

    public void HandleUnitDisplayStateCmd(int stateID, string bodyMaterial)
    {
        m_heroEntity.HandleUnitDisplayStateCmd(stateID, bodyMaterial);
    }

    public void DamageState( List<GameClient.SStateOperation> states, SSkillData skillData,double time)
    {
        // Nothing is applied now: each operation is queued with a delay taken from the skill's hit
        // timing and runs in a later UpdateHero once the time has passed.
        m_stateEffectMgr.DamageState(states, skillData, time);
    }
    #endregion

    public void SetAtSpawnPosition()
    {
        m_heroEntity.SetAtSpawnPosition();
    }
}
