/*
 * Drives a character model on the role-creation screen. It plays animation clips through a
 * TGAnimatorController, spawns the effects configured for each clip at named attach-point bones,
 * and lets a one-finger drag spin the model. CRCharacterAnimInfo pairs an animation name with its
 * own list of effects. CRCharacterMgr has two constructors: one loads clips by the names listed
 * for a profession, and the other takes ready-made clips and an optional parent. Both build the
 * attach-point table and the per-clip effect table before PlayAnim is used. UpdatePlayer advances
 * effects and rotation each frame, and ReleaseCRCMgr tears everything down.
 */
using System.Collections.Generic;
using UnityEngine;



#region Class for set effects and animClipName of CreateRoelCharacter
public class CRCharacterAnimInfo
{
    public string                               m_animName;
    public List<CreateRoleEffectInfoBase>       m_skillEffect;

    public CRCharacterAnimInfo(string animName, List<CreateRoleEffectInfoBase> skillEffect)
    {
        m_animName = animName;
        // Copies the list, so adding or removing items in the source list does not change this
        // entry. The effect objects themselves are shared, and a null list throws.
        m_skillEffect = new List<CreateRoleEffectInfoBase>(skillEffect);
    }

    public CRCharacterAnimInfo(CRCharacterAnimInfo other)
    {
        m_animName = other.m_animName;
        m_skillEffect = new List<CreateRoleEffectInfoBase>(other.m_skillEffect);
    }
}
#endregion

/// <summary>
/// 1.should be destroy by yourself before change role
/// </summary>
public  sealed  class CRCharacterMgr
{
    GameObject                                  m_avatarObj;
    TGAnimatorController                        m_tgAnimCtr;
    CreateRoleEffectMgr                         m_effectMgr;

    /// <summary>
    /// Keys are the EffectAttachPoint names, and each value stays null until a bone with exactly
    /// that name is found under the avatar.
    /// </summary>
    Dictionary<string, Transform>               m_effectAttachPoints;

    /// <summary>
    /// Maps a clip name to its effects, holding only clips that have an entry in the create-role
    /// local data.
    /// </summary>
    Dictionary<string, CRCharacterAnimInfo>     m_animEffectDic;

    #region For create role
    readonly GameClient.EPlayerProfession m_profession;
    List<AnimationClip>                         m_animClipList;
    Vector3                                     m_lastMousePos;
    Animator                                    m_animator;
    #endregion

    #region For test role
    List<string>                                m_animNameList;



    #endregion

    public CRCharacterMgr(GameClient.EPlayerProfession profession, GameObject avatarObj)
    {
        m_profession = profession;

        m_effectAttachPoints = new Dictionary<string, Transform>();
        // The keys are seeded for FX_POINT0 up to but not including FX_POINT_TOTAL, which limits
        // FindEffectAttachPoints to those bone names.
        for (EffectAttachPoint index = EffectAttachPoint.FX_POINT0; index < EffectAttachPoint.FX_POINT_TOTAL; index++)
        {
            m_effectAttachPoints.Add(index.ToString(), null);
        }

        m_effectMgr = new CreateRoleEffectMgr();
        // SetEffectsContent reads AnimNameList, which depends on m_profession, so m_profession
        // must already be set at this point.
        SetEffectsContent();

        m_avatarObj = avatarObj;
        FindEffectAttachPoints(m_avatarObj);

        m_animClipList = new List<AnimationClip>();
        // Clips are loaded in list order, so m_animClipList lines up index for index with
        // AnimNameList.
        for (int i = 0; i < AnimNameList.Count; i++)
        {   
            AnimationClip animClip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(AnimNameList[i]);
            m_animClipList.Add(animClip);
        }
        Animator animator = TGCommonFunc.AddSingleComponent<Animator>(m_avatarObj);
        m_tgAnimCtr = new TGAnimatorController(animator, m_animClipList, "TemplateController");
        // Kept because RotateAvatar reads the animator's current state every update.
        m_animator = animator;

        Transform shadowTrans = m_avatarObj.transform.Find("ShadowFBX");
        if (shadowTrans != null)
        {
            shadowTrans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The names come from the given clips, so AnimNameList can fall back to them. If avatarObj is
    /// null, no attach points are found and no animator controller is built.
    /// </summary>
    public CRCharacterMgr(GameObject avatarObj, List<AnimationClip> animationClipList, GameObject avatarPoint)
    {
        m_animNameList = new List<string>();
        for (int i = 0; i < animationClipList.Count; i++)
        {
            m_animNameList.Add(animationClipList[i].name);
        }

        m_effectAttachPoints = new Dictionary<string, Transform>();
        for (EffectAttachPoint index = EffectAttachPoint.FX_POINT0; index < EffectAttachPoint.FX_POINT_TOTAL; index++)
        {
            m_effectAttachPoints.Add(index.ToString(), null);
        }

        m_effectMgr = new CreateRoleEffectMgr();
        SetEffectsContent();

        m_avatarObj = avatarObj;
        // Parents the avatar to the point and resets its local transform, so it sits exactly on
        // the point at unit scale.
        if(null != avatarPoint && null != m_avatarObj)
        {
            m_avatarObj.transform.parent = avatarPoint.transform;
            m_avatarObj.transform.localPosition = Vector3.zero;
            m_avatarObj.transform.localRotation = Quaternion.identity;
            m_avatarObj.transform.localScale = Vector3.one;
        }
        if(null != m_avatarObj)
        {
            FindEffectAttachPoints(m_avatarObj);
        }

        // This stores the caller's own list rather than a copy, so the Clear in ReleaseCRCMgr also
        // empties the caller's list.
        m_animClipList = animationClipList;
        Animator animator = null;
        if(null != m_avatarObj)
        {
            animator = TGCommonFunc.AddSingleComponent<Animator>(m_avatarObj);
        }
        
        if(null != animator)
        {
            m_tgAnimCtr = new TGAnimatorController(animator, m_animClipList, "TemplateController");
            m_animator = animator;
        }
    }

    #region public functions
    /// <summary>
    /// The name list is resolved in this order: the profession's entry in
    /// PubMethod.m_playerInfoDic, then the names from the second constructor, then a new empty list
    /// on each read.
    /// </summary>
    public List<string> AnimNameList
    {
        get
        {
            if (PubMethod.m_playerInfoDic.ContainsKey((int)m_profession))
            {

                return PubMethod.m_playerInfoDic[(int)m_profession].CreateRoleAnimList;
            }

            if (null != m_animNameList)
            {
                return m_animNameList;
            }

            return new List<string>();
        }
    }

    /// <summary>
    /// Advances effects only, without the touch rotation that UpdatePlayer adds.
    /// </summary>
    public void UpdatePlayerInExpeditionSys(double time)
    {
        if(null != m_effectMgr)
        {
            m_effectMgr.Update(time);
        }
    }

    public void UpdatePlayer(double time)
    {
        if(null != m_effectMgr)
        {
            m_effectMgr.Update(time);
        }
        RotateAvatar();
    }

    /// <summary>
    /// Ends the previous animation's effects before starting this clip's configured ones. A clip
    /// with no entry in m_animEffectDic plays without effects. The camera is handed on to the
    /// effect manager.
    /// </summary>
    public void PlayAnim(string animName,Camera camera)
    {
        m_tgAnimCtr.play(animName);
        m_effectMgr.CeateRoleAnimEnd();
        if (m_animEffectDic.ContainsKey(animName))
        {
            m_effectMgr.SetSkillEffect(m_animEffectDic[animName].m_skillEffect, m_avatarObj, m_effectAttachPoints,camera);
        }
    }

    /// <summary>
    /// Runs a linear search by name and returns the first match's length in seconds, or -1 if no
    /// loaded clip has that name.
    /// </summary>
    public float GetAnimLength(string animName)
    {
        float length = -1.0f;
        for (int i = 0; i < m_animClipList.Count; i++)
        {
            if (m_animClipList[i].name == animName)
            { 
                length = m_animClipList[i].length;
                break;
            }
        }
        return length;
    }

    /// <summary>
    /// Teardown order is: stop effects, release the controller, destroy the avatar immediately,
    /// clear the tables, then force-clear the resources named in AnimNameList.
    /// </summary>
    public void ReleaseCRCMgr()
    {
        if (m_effectMgr != null)
        {
            m_effectMgr.CeateRoleAnimEnd();
            m_effectMgr = null;
        }

        if (m_tgAnimCtr != null)
        {
            m_tgAnimCtr.ReleaseAnimatorController();
            m_tgAnimCtr = null;
        }

        if (m_avatarObj != null)
        {
            GameObject.DestroyImmediate(m_avatarObj);
            m_avatarObj = null;
        }

        if(m_animClipList.Count > 0)
        {
            m_animClipList.Clear();
        }

        if(m_effectAttachPoints.Count > 0)
        {
            m_effectAttachPoints.Clear();
        }

        if(m_animEffectDic.Count > 0)
        {
            m_animEffectDic.Clear();
        }

        EldaRaCore.GetIntance().GetResourceMgr().ForceClearRes(AnimNameList);
    }

    /// <summary>
    /// Effects are ended before the avatar is shown or hidden.
    /// </summary>
    public void SetCRCMgrActive(bool active)
    {
        m_effectMgr.CeateRoleAnimEnd();
        m_avatarObj.SetActive(active);
    }
    #endregion

    #region private functions
    /// <summary>
    /// Walks every descendant depth first, but not the root itself. If two bones share a listed
    /// name, the one visited last wins.
    /// </summary>
    void FindEffectAttachPoints(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Transform bone = go.transform.GetChild(i);
            string name = bone.gameObject.name;
            if (m_effectAttachPoints.ContainsKey(name))
            {
                m_effectAttachPoints[name] = bone;
            }
            FindEffectAttachPoints(bone.gameObject);
        }
    }


    /// <summary>
    /// If AnimNameList has a name twice, the later entry overwrites the earlier one in the
    /// dictionary.
    /// </summary>
    void SetEffectsContent()
    {
        m_animEffectDic = new Dictionary<string, CRCharacterAnimInfo>();
        TGCreateRoleInfoContainer container = TGLocalDataManager.GetLocalDataMap<TGCreateRoleInfoContainer>();
        for (int i = 0; i < AnimNameList.Count; i++)
        {
            if (container.m_animEffects.ContainsKey(AnimNameList[i]))
            {
                CRCharacterAnimInfo animInfo = new CRCharacterAnimInfo(AnimNameList[i], container.m_animEffects[AnimNameList[i]]);
                m_animEffectDic[animInfo.m_animName] = animInfo;
            }
        }
    }

    /// <summary>
    /// Only works while layer 0 is in the state named "State2", and only with exactly one touch.
    /// Began records the position, and each Moved turns the avatar about its Y axis by the negative
    /// horizontal pixel change. A finger moving from x 300 to x 320 gives Rotate(0, -20, 0), which
    /// is 20 degrees.
    /// </summary>
    void RotateAvatar()
    {
        AnimatorStateInfo animof = m_animator.GetCurrentAnimatorStateInfo(0);

        if (!animof.IsName("State2"))
        {
            return;
        }

        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                m_lastMousePos = Input.GetTouch(0).position;
            }
        }

        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                float deltaX = Input.GetTouch(0).position.x - m_lastMousePos.x;
                m_lastMousePos = Input.GetTouch(0).position;
                m_avatarObj.transform.Rotate(0, -deltaX, 0);
            }
        }
    }

    #endregion
}
