/*
 * Wraps a hero's battle Animator. For a non-boss hero it places an AnimatorOverrideController over
 * the "Battle_" controller for that hero and indexes the controller's placeholder clips, whose
 * names contain "templateClip", by skill id. When an integer parameter whose name contains
 * "SkillType" is set for a skill not yet swapped in, the matching clip is loaded from
 * BattleAnimationClips and replaces the placeholder before the parameter is written. Bosses skip
 * all of this and pass parameters straight to the animator. The remaining methods forward to the
 * Animator.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public sealed class TGBattleAnimatorController
{
    private Animator m_ctrAnimator;
    private AnimatorOverrideController m_overrideController;
    private readonly bool m_isBoss;

    //Hit技能列表
    private List<int> m_hitSkillList;


    public TGBattleAnimatorController(Animator animator, string heroName, bool isBoss)
    {
        m_ctrAnimator = animator;
        m_isBoss = isBoss;

        if (!m_isBoss)
        {
            m_hitSkillList = new List<int>();

            GameResourceMgr aResourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
            string ctrName = "Controller/Battle_" + heroName;

            m_overrideController = new AnimatorOverrideController();
            // Reuses the animator's current controller if it is already named for this hero and
            // loads it otherwise; either way it is wrapped in a new override controller.
            if (animator.runtimeAnimatorController == null || animator.runtimeAnimatorController.name != "Battle_" + heroName)
            {
                m_overrideController.runtimeAnimatorController = aResourceMgr.GetResourceByPath<RuntimeAnimatorController>(ctrName);
                m_ctrAnimator.runtimeAnimatorController = m_overrideController;
            }
            else
            {
                m_overrideController.runtimeAnimatorController = animator.runtimeAnimatorController;
                m_ctrAnimator.runtimeAnimatorController = m_overrideController;
            }

            var clips = m_overrideController.clips;
            for (int i = 0; i < clips.Length; i++)
            {
                string clip = clips[i].originalClip.name;
                // Example: "templateClip-12-Slash" splits into skill id 12 and type "Slash". A
                // name with fewer than two '-' separators makes this throw, and so does a new name
                // that reuses an existing id.
                if (clip.Contains("templateClip") && !m_originalClipMap.ContainsValue(clip))
                {
                    string[] ary = clip.Split('-');
                    int skillID = int.Parse(ary[1]);
                    string skillType = ary[2];
                    m_originalClipMap.Add(skillID, clip);
                    m_overrideClipMap.Add(skillID, skillType);
                }
            }
        }
    }

    //替换RuntimeAnimatorController的动作播放器
    private static Dictionary<int, string> m_overrideClipMap = new Dictionary<int, string>();
    /// <summary>
    /// Both maps are static, so all instances share them, and ContainsValue skips clips that an
    /// earlier hero already indexed.
    /// </summary>
    private static Dictionary<int, string> m_originalClipMap = new Dictionary<int, string>();



    //释放动作播放器
    public void ReleaseAnimatorController()
    {
        m_ctrAnimator = null;
        m_overrideController = null;
        if (m_hitSkillList != null)
        {
            m_hitSkillList.Clear();
            m_hitSkillList = null;
        }
    }

    public void EnableAnimator(bool enable)
    {
        m_ctrAnimator.enabled = enable;
    }

    public void SetFloat(string paraName, float paraValue)
    {
        m_ctrAnimator.SetFloat(paraName, paraValue);
    }

    public void SetLookAtAttackHero(Vector3 lookAtTargetPos)
    {
        m_ctrAnimator.SetLookAtPosition(lookAtTargetPos);
        // The arguments are overall weight 1, body 0.2, head 0.5, eyes 0 and clamp 0.4.
        m_ctrAnimator.SetLookAtWeight(1, 0.2f, 0.5f, 0, 0.4f);
    }

    public void SetInteger(string paraName, int paraValue)
    {
        if (!m_isBoss)
        {
            // Each skill id is swapped at most once per instance, which m_hitSkillList tracks.
            if ((paraName.Contains("SkillType")) && (!m_hitSkillList.Contains(paraValue)) && m_overrideClipMap.ContainsKey(paraValue))
            {
                string clipLoadPath = string.Concat("BattleAnimationClips/", m_overrideClipMap[paraValue]);
                var animationClip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(clipLoadPath);
                m_overrideController[m_originalClipMap[paraValue]] = animationClip;
                //缓存目前控制器中已经存在的列表

                m_hitSkillList.Add(paraValue);

                //更新动作状态，确保设置不被新的动作片段清除
                m_ctrAnimator.Update(Time.deltaTime);
            }
        }
        m_ctrAnimator.SetInteger(paraName, paraValue);
    }

    public void SetBool(string paraName, bool paraValue)
    {
        m_ctrAnimator.SetBool(paraName, paraValue);
    }

    /// <summary>
    /// Sets the layer weight.
    /// </summary>
    /// <param name="layerIdx">Layer index.</param>
    /// <param name="weight">Weight.[0~1].</param>
    public void SetLayerWeight(int layerIdx, float weight)
    {
        // Out-of-range layers are ignored, and the weight is clamped, so 1.5 becomes 1.
        if (m_ctrAnimator.layerCount > layerIdx)
        {
            m_ctrAnimator.SetLayerWeight(layerIdx, Mathf.Clamp01(weight));
        }
    }

    public void SetSpeed(float speed)
    {
        m_ctrAnimator.speed = speed;
    }

    public void Update()
    {
        // Advances the animator by this frame's deltaTime.
        m_ctrAnimator.Update(Time.deltaTime);
    }

    public bool IsInTransition(int layerIdx)
    {
        return m_ctrAnimator.IsInTransition(layerIdx);
    }

}
