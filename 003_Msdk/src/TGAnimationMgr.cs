/*
 * Plays legacy Animation clips on this object one after another, forwards or reversed. Each clip
 * runs in a coroutine that waits for the clip's length and then chains to the next index. The
 * Begin methods copy the name list and the final callback into shared fields and increment
 * m_callNumber. Each chain carries the call number it started with, and the final callback fires
 * only if that number still matches, so a later Begin or EndAnimations stops an earlier sequence
 * from reporting completion. EndAnimations clears m_playing, which stops chaining when the current
 * clip finishes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TGAnimationMgr : MonoBehaviour {

    /// <summary>
    /// Carries the direction, the call number the sequence started with, and the index of the clip
    /// that just finished.
    /// </summary>
    private delegate void PlayAnimationEndDelegate(bool bReverse, int callNumber, int animNameIndex);

    public void PlayAnimation(string animName, WrapMode wrapMode)
    {
        if (this.animation != null)
        {
            this.animation.wrapMode = wrapMode;
            this.animation.Play(animName);
        }
    }

    /// <summary>
    /// Wraps one name in a list and plays it reversed from index 0, so the callback fires after
    /// that clip has played backwards.
    /// </summary>
    public void PlayAnimationWithCallBack(string animName, PlayAllAnimationEndDelegate allAnimPlayDone)
    {
        List<string> animationNames = new List<string>();
        animationNames.Add(animName);
        // Plays in reverse.
        BeginAnimationsReverse(0, animationNames, allAnimPlayDone);
    }

    private GameObject m_charater = null;
    private bool m_playing = false;
    private bool m_bLoop = false;
    private PlayAllAnimationEndDelegate m_allAnimPlayDone = null;
    private List<string> m_animationNames = new List<string>();
    private int m_callNumber = 0;
    /// <summary>
    /// Reversed sequences never loop, and the names are copied, so later changes to the caller's
    /// list leave this sequence unchanged.
    /// </summary>
    public void BeginAnimationsReverse(int startIndex, List<string> animationNames, PlayAllAnimationEndDelegate allAnimPlayDone)
    {
        m_playing = true;
        m_bLoop = false;

        if (m_charater == null)
        {
            m_charater = this.gameObject;
        }
        m_animationNames.Clear();
        for (int i = 0; i < animationNames.Count; i++)
        {
            m_animationNames.Add(animationNames[i]);
        }
        m_allAnimPlayDone = allAnimPlayDone;

        // For example, if a sequence starts as call 3 and another Begin raises the counter to 4,
        // the first sequence's completion no longer invokes m_allAnimPlayDone.
        m_callNumber++;
        this.PlayAnimationOnce(true, m_callNumber, startIndex, PlayAnimationDone);
    }

    public void BeginAnimations(int startIndex, List<string> animationNames, bool bLoop, PlayAllAnimationEndDelegate allAnimPlayDone)
    {
        m_playing = true;
        m_bLoop = bLoop;

        if (m_charater == null)
        {
            m_charater = this.gameObject;
        }
        m_animationNames.Clear();
        for (int i = 0; i < animationNames.Count; i++)
        {
            m_animationNames.Add(animationNames[i]);
        }
        m_allAnimPlayDone = allAnimPlayDone;

        m_callNumber++;
        this.PlayAnimationOnce(false, m_callNumber, startIndex, PlayAnimationDone);
    }

    public void EndAnimations()
    {
        m_playing = false;

        if (m_charater == null)
        {
            m_charater = this.gameObject;
        }
        m_callNumber++;
        m_allAnimPlayDone = null;
    }
    
    void PlayAnimationOnce(bool bReverse, int callNumber, int animNameIndex, PlayAnimationEndDelegate endAnimationDelegate)
    {
        // An index out of range starts nothing, so an empty list or a bad startIndex never reaches
        // the completion callback.
        if (animNameIndex >= 0 && animNameIndex < m_animationNames.Count)
        {
            StartCoroutine(DoPlayAnimationOnce(bReverse, callNumber, animNameIndex, endAnimationDelegate));
        }
    }

    IEnumerator DoPlayAnimationOnce(bool bReverse, int callNumber, int animNameIndex, PlayAnimationEndDelegate endAnimationDelegate)
    {
        string strAnimName = m_animationNames[animNameIndex];
        if (m_charater != null && m_charater.animation != null)
        {
            AnimationState curretnAnimState = m_charater.animation[strAnimName];
            if (curretnAnimState != null)
            {
                float animSpeed = curretnAnimState.speed;
                float animLength = curretnAnimState.length;
                if (bReverse)
                {
                    // The sign of speed encodes direction. Reversing a forward state negates its
                    // speed and moves its time to the clip's end. Going forward flips a negative
                    // speed back and rewinds to 0. A state already running in the requested
                    // direction keeps its time.
                    if (curretnAnimState.speed > 0)
                    {
                        curretnAnimState.speed = animSpeed * -1.0f;
                        curretnAnimState.time = animLength;
                    }
                }
                else
                {
                    if (curretnAnimState.speed < 0)
                    {
                        curretnAnimState.speed = animSpeed * -1.0f;
                        curretnAnimState.time = 0f;
                    }
                }
                m_charater.animation.wrapMode = WrapMode.Once;
                m_charater.animation.Play(strAnimName);
                // Waits for the clip length in seconds, not scaled by the state's speed.
                yield return new WaitForSeconds(curretnAnimState.length);
                if (endAnimationDelegate != null)
                {
                    // If the state lookup fails, the coroutine ends without calling back and the
                    // chain halts.
                    endAnimationDelegate(bReverse, callNumber, animNameIndex);
                }
            }
        }
    }

    void PlayAnimationLoop(string strAnimName)
    {
        m_charater.animation.wrapMode = WrapMode.Loop;
        m_charater.animation.CrossFade(strAnimName, 0.1f);
    }

    void PlayAnimationDone(bool bReverse, int callNumber, int animNameIndex)
    {
        if (m_playing)
        {
            int nextAnimNameIndex = animNameIndex + 1;
            if (m_bLoop)
            {
                if (nextAnimNameIndex >= m_animationNames.Count)
                {
                    // With 3 names, finishing index 2 gives 3, which wraps to 0, so a looping
                    // sequence never reports completion.
                    nextAnimNameIndex -= m_animationNames.Count;
                }
                PlayAnimationOnce(bReverse, callNumber, nextAnimNameIndex, PlayAnimationDone);
            }
            else
            {
                if (nextAnimNameIndex < m_animationNames.Count)
                {
                    PlayAnimationOnce(bReverse, callNumber, nextAnimNameIndex, PlayAnimationDone);
                }
                else
                {
                    // Reached only after the last index finishes in non-looping mode.
                    if (m_allAnimPlayDone != null)
                    {
                        if (callNumber == m_callNumber)
                        {
                            m_allAnimPlayDone();
                        }
                    }
                }
            }
        }
    }
}
