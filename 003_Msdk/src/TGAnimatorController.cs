/*
 * Maps external AnimationClips onto a fixed pool of placeholder states, State0 to State20, in a
 * template controller that is loaded by name and wrapped in an AnimatorOverrideController. The
 * constructor assigns the given clips to states in order and records each clip name with its state
 * name. play and CrossFade look up that map, and PlayClip gives an unseen clip the next free state
 * until the pool runs out. ReleaseAnimatorController detaches both controllers and releases the
 * loaded template.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// TG animator controller.
/// 替换RuntimeAnimatorController的动作控制器
/// </summary>
public sealed class TGAnimatorController
{
    /// <summary>
    /// The template controller must contain states with exactly these names, which are the keys
    /// used for clip overrides.
    /// </summary>
    private static readonly List<string> m_stateNams = new List<string>
    {
        "State0",
        "State1",
        "State2",
        "State3",
        "State4",
        "State5",
        "State6",
        "State7",
        "State8",
        "State9",
        "State10",
        "State11",
        "State12",
        "State13",
        "State14",
        "State15",
        "State16",
        "State17",
        "State18",
        "State19",
        "State20"
    };

    private Animator m_ctrAnimator;
    private AnimatorOverrideController m_overrideController;
    private int m_clipCount;
    private readonly string m_ctrName;
    private Dictionary<string , string> m_overrideClipToStateMap;

    //传入一个animator，外加一个要替换的runtimeAnimatorController列表，用于替换为外部动画
    public TGAnimatorController(Animator animtor , List<AnimationClip> overrideClipList ,string realCtrName = "TemplateController")
    {
        // Accepts strictly fewer clips than the 21 states. For example, 20 clips fit, but 21 log
        // an error and leave the animator, the override controller and the map unset.
        if(overrideClipList.Count < m_stateNams.Count)
        {
            m_clipCount = overrideClipList.Count;

            m_ctrAnimator = animtor;
            m_ctrName = realCtrName;
            
            m_overrideController = new AnimatorOverrideController();
            m_overrideController.runtimeAnimatorController = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<RuntimeAnimatorController>("Controller/" + realCtrName);

            m_overrideClipToStateMap = new Dictionary<string, string>();

            for (int i = 0; i < m_clipCount; i++)
            {
                // A null entry is skipped but still uses its slot, because clip i always goes to
                // State i, and m_clipCount counts it too.
                if (overrideClipList[i] != null)
                {
                    m_overrideController[m_stateNams[i]] = overrideClipList[i];
                    // Two clips with the same name make Add throw.
                    m_overrideClipToStateMap.Add(overrideClipList[i].name , m_stateNams[i]);
                }
            }

            m_ctrAnimator.runtimeAnimatorController = m_overrideController;
        }else
	    {
            EldaRaCore.LogError("Debug  :Need resize TemplateController!!!");
	    }
    }

    //播放一个动作
    public void play(string animName)
    {
        if(m_ctrAnimator != null)
        {
            if(m_overrideClipToStateMap.ContainsKey(animName))
            {
                m_ctrAnimator.Play(m_overrideClipToStateMap[animName]);
            }else
            {
                EldaRaCore.LogError("Debug  :No such animation in controller" + animName);
            }
        }
    }

    public void CrossFade(string animName , float duration)
    {

        if (m_overrideClipToStateMap.ContainsKey(animName))
        {
            m_ctrAnimator.CrossFade(m_overrideClipToStateMap[animName], duration);
        }
        else
        {
            EldaRaCore.LogError("Debug  :No such animation in controller" + animName);
        }
    }

    public void PlayClip(AnimationClip aClip)
    {
        if(m_overrideClipToStateMap.ContainsKey(aClip.name))
        {
            m_ctrAnimator.Play(m_overrideClipToStateMap[aClip.name]);
        }
        else if (m_clipCount < m_stateNams.Count)
        {
            m_overrideClipToStateMap.Add(aClip.name, m_stateNams[m_clipCount]);
            m_overrideController[m_stateNams[m_clipCount]] = aClip;
            m_clipCount++;
            m_ctrAnimator.Play(m_overrideClipToStateMap[aClip.name]);
        }
        else
        {
            EldaRaCore.LogError("Debug  :Need resize TemplateController too!!!");
        }
    }


    //释放控制器
    public void ReleaseAnimatorController()
    {
        if(m_ctrAnimator != null)
        {
            m_ctrAnimator.runtimeAnimatorController = null;
        }

        if(m_overrideController != null)
        {
            m_overrideController.runtimeAnimatorController = null;
        }

        m_overrideController = null;
        // Releases the template by the bare name given at construction.
        EldaRaCore.GetIntance().GetResourceMgr().ReleaseResource(m_ctrName);
    }

}
