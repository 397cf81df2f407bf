/*
 * Drives one pet model in the scene: its animations, following a target through a NavMeshAgent,
 * timed show actions and an optional floating name label. The constructor swaps materials, adds an
 * Animator and a PetFollower, and requests the clip list through a callback. Until that callback
 * builds m_tgAnimator, PlayAnimation does nothing. SetFollowTarget wires the follower's move, stop
 * and acting notifications to MoveTo, StopMove and Acting. Every state change goes through
 * ChangePetState, which maps Idle, Run and Show to entries 0, 1 and 2 of PetFactory's
 * animation-name tail list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

// 组合性质的控制与显示，需要和UI逻辑进行分离
// 也就是在这个类中不能包含任何UI自己的东西
// 等于就是UI的一个自有设备，可自由操作，但是操作流程和结果只是通过回调来进行通知
public class PetCharacter
{
    /// <summary>
    /// Agent speed set in SetFollowTarget.
    /// </summary>
    private const float SPEED = 9f;
    // 宠物和跟随目标的距离
    private const float FOLLOWDISTANCE = 2f;

    private GameObject m_petGo;

    private Animator m_animator;

    private TGAnimatorController m_tgAnimator;

    private PetFollower m_petFollower;

    private NavMeshAgent m_navMeshAgent;

    private PetCharacterInfo m_petCharacterInfo;

    /// <summary>
    /// Handle of the running show coroutine, kept so MoveTo can stop it.
    /// </summary>
    private IEnumerator m_actingStartCoroutine;

    private PetCharacterNameUI m_nameUi;

    /// <summary>
    /// With null info, only a warning is logged and every field stays null. Later calls then do
    /// nothing beyond setting petState. With a null model, no components or label are created.
    /// </summary>
    public PetCharacter(PetCharacterInfo petCharacterInfo, GameObject petGo)
    {
        if (petCharacterInfo != null)
        {
            petState = EPetState.Idle;
            m_petCharacterInfo = petCharacterInfo;
            m_petGo = petGo;
            if (m_petGo != null)
            {
                PetFactory.ReplaceMaterials(m_petGo, petCharacterInfo.realMaterials);

                m_animator = TGCommonFunc.AddSingleComponent<Animator>(m_petGo);
                // If Destroy has already cleared m_animator when the clip list arrives, no
                // controller is built.
                PetFactory.GetPetAnimationClipList(petCharacterInfo.realResName, (clipList) =>
                {
                    if (m_animator != null && clipList != null)
                    {
                        m_tgAnimator = new TGAnimatorController(m_animator, clipList, "TemplateController");
                    }
                });

                m_petFollower = TGCommonFunc.AddSingleComponent<PetFollower>(m_petGo);

                // The name label exists only when showName is set, so label methods check for
                // null.
                if (petCharacterInfo.showName)
                {
                    m_nameUi = new PetCharacterNameUI();
                    m_nameUi.SetName(petCharacterInfo.name);
                }
            }
        }
        else
        {
            EldaRaCore.LogWarning("创建宠物失败，petCharacterInfo is null !!!");
        }
    }

    public EPetState petState { get; set; }

    public void SetActive(bool active)
    {
        if (m_petGo != null)
        {
            m_petGo.SetActive(active);
        }

        if (m_nameUi != null)
        {
            m_nameUi.Enable(active);
        }
    }

    public void SetPos(Vector3 pos, GameObject parent)
    {
        if (m_petGo != null)
        {
            if (parent != null)
            {
                // Passing false keeps local values, so pos below is taken in the parent's local
                // space.
                m_petGo.transform.SetParent(parent.transform, false);
            }
            m_petGo.transform.localPosition = pos;
        }
    }

    public void RefreshNamePos()
    {
        if (m_nameUi != null && m_petGo != null)
        {
            // The label sits FOLLOWDISTANCE units (2) above the model's world position.
            m_nameUi.SetPos(m_petGo.transform.position + new Vector3(0f, FOLLOWDISTANCE, 0f));
        }
    }

    /// <summary>
    /// Does nothing without a model or target. The agent starts disabled; MoveTo enables it and
    /// StopMove disables it again. The high acceleration and angular speed let the pet reach full
    /// speed and turn almost at once.
    /// </summary>
    public void SetFollowTarget(Transform followTarget)
    {
        if (m_petGo != null && followTarget != null)
        {
            m_petFollower.m_target = followTarget;
            m_petFollower.m_followDistance = FOLLOWDISTANCE;
            m_petFollower.MoveToNotify = MoveTo;
            m_petFollower.StopMoveNotify = StopMove;
            m_petFollower.ActingNotify = Acting;

            m_navMeshAgent = TGCommonFunc.AddSingleComponent<NavMeshAgent>(m_petGo);
            m_navMeshAgent.enabled = false;
            m_navMeshAgent.speed = SPEED;
            m_navMeshAgent.acceleration = 1200f;
            m_navMeshAgent.angularSpeed = 4000f;
            m_navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        }
    }

    public void RotateRoleModel(float x)
    {
        if (m_petGo != null)
        {
            // Rotate defaults to the model's local axes, so this turns it by -x degrees about its
            // own Y axis.
            m_petGo.transform.Rotate(0, -x, 0);
        }
    }

    /// <summary>
    /// Returns Vector3.zero when there is no model or no follow target.
    /// </summary>
    public Vector3 GeneratePosAroundTarget()
    {
        Vector3 pos = Vector3.zero;
        if (m_petGo != null && m_petFollower.m_target != null)
        {
            pos = PetFactory.GeneratePosAround (m_petFollower.m_target.position, 1f, m_petFollower.m_followDistance);
        }
        return pos;
    }

    /// <summary>
    /// Enables the agent before SetDestination. It then stops any pending show coroutine, so that
    /// coroutine's end cannot set Idle while the pet is running.
    /// </summary>
    public void MoveTo(Vector3 tarPos)
    {
        if (m_petGo != null)
        {
            if (m_navMeshAgent != null)
            {
                m_navMeshAgent.enabled = true;
                m_navMeshAgent.SetDestination(tarPos);
            }
            ChangePetState(EPetState.Run);
            if (m_actingStartCoroutine != null)
            {
                m_petFollower.StopCoroutine(m_actingStartCoroutine);
            }
        }
    }

    public void StopMove()
    {
        if (m_petGo != null)
        {
            if (m_navMeshAgent != null)
            {
                m_navMeshAgent.enabled = false;
            }
            ChangePetState(EPetState.Idle);
        }
    }

    /// <summary>
    /// Ignored while a show is already running, so only one show plays at a time. actingEnd runs
    /// after the show animation ends.
    /// </summary>
    public void Acting(Action actingEnd = null)
    {
        if (m_petGo != null && petState != EPetState.Show)
        {
            ChangePetState(EPetState.Show);
            m_actingStartCoroutine = ActingStart(actingEnd);
            m_petFollower.StartCoroutine(m_actingStartCoroutine);
        }
    }

    /// <summary>
    /// Waits one end-of-frame so the animator has entered the show state before its length is read.
    /// It then waits that length and returns to Idle. Without an animator, the wait is 0.
    /// </summary>
    IEnumerator ActingStart(Action actingEnd)
    {
        yield return new WaitForEndOfFrame();
        var curAnimationLength = m_animator == null ? 0 : m_animator.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSeconds(curAnimationLength);
        ChangePetState(EPetState.Idle);
        if (actingEnd != null)
        {
            actingEnd();
        }
    }

    /// <summary>
    /// Any state not listed plays entry 0, the idle animation.
    /// </summary>
    public void ChangePetState(EPetState state)
    {
        petState = state;
        var animationIndex = 0;
        switch (state)
        {
            case EPetState.Idle:
                animationIndex = 0;
                break;
            case EPetState.Run:
                animationIndex = 1;
                break;
            case EPetState.Show:
                animationIndex = 2;
                break;
        }
        PlayAnimation(animationIndex);
    }

    private void PlayAnimation(int index)
    {
        // Skips when the clips are not yet loaded or the index is past the end of the tail list.
        if (m_tgAnimator != null && m_petCharacterInfo != null && PetFactory.m_petAnimationNameTailList.Count > index)	
        {
            m_tgAnimator.play(m_petCharacterInfo.realResName + PetFactory.m_petAnimationNameTailList[index]);
        }
    }

    /// <summary>
    /// posAndRotation must not be null.
    /// </summary>
    public void SetPosAndRotation(PosAndRotation posAndRotation)
    {
        if (m_petGo != null)
        {
            m_petGo.transform.position = posAndRotation.pos;
            m_petGo.transform.rotation = posAndRotation.rotation;
        }
    }

    /// <summary>
    /// Without a model, returns a zero position and an all-zero default Quaternion.
    /// </summary>
    public PosAndRotation GetPosAndRotation()
    {
        var posAndRotation = new PosAndRotation();
        if (m_petGo != null)
        {
            posAndRotation.pos = m_petGo.transform.position;
            posAndRotation.rotation = m_petGo.transform.rotation;
        }
        return posAndRotation;
    }

    /// <summary>
    /// Releases the controller, destroys the model along with its components, then the label. Each
    /// field is nulled, so a second call finds nothing left to do.
    /// </summary>
    public void Destroy()
    {
        if (m_tgAnimator != null)
        {
            m_tgAnimator.ReleaseAnimatorController();
            m_tgAnimator = null;
        }
        if (m_petGo != null)
        {
            UnityEngine.Object.Destroy(m_petGo);
            m_petGo = null;
            m_petFollower = null;
            m_navMeshAgent = null;
            m_animator = null;
        }

        if (m_nameUi != null)
        {
            m_nameUi.Destroy();
            m_nameUi = null;
        }
    }
}

/// <summary>
/// resName may carry a material after '|'. For "a|b", realResName is "a" and realMaterials is "b".
/// Without '|', realMaterials is empty.
/// </summary>
public class PetCharacterInfo
{
    // 资源名称分割标示
    private const char SPLITCHAR = '|';

    // 与策划配表的名称要一致，可能包含后续材质信息
    public string resName;
    public string name;
    // 是否有名称
    public bool showName;

    public PetCharacterInfo()
    {
        showName = false;
    }

    /// <summary>
    /// Recomputed with Split on every read.
    /// </summary>
    public string realResName
    {
        get
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(resName))
            {
                string[] resNames = resName.Split(SPLITCHAR);
                result = resNames[0];
            }
            return result;
        }
    }

    public string realMaterials
    {
        get
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(resName))
            {
                string[] resNames = resName.Split(SPLITCHAR);
                if (resNames.Length > 1)
                {
                    result = resNames[1];
                }
            }
            return result;
        }
    }
}

public class PosAndRotation
{
    public Vector3 pos;
    public Quaternion rotation;
}
