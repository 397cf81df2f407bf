// Stand-in for NGUI's UIPlayAnimation: plays the clip of an Animation (the target, else the first
// one in its object) and, for each target played, runs onFinished as it stands then (with
// UIPlayAnimation.current set) in the frame after that target's animation has stopped playing.
// Nothing moves, so a clip plays for its length in either direction; the direction only matters
// to onlyIfDifferent.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
    public static UIPlayAnimation current;

    public Animation target;
    public string clipName;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    readonly List<Animation> mPlaying = new List<Animation>();
    bool mForward;

    // onlyIfDifferent: a play in the direction already playing is not started again.
    public void Play(bool forward, bool onlyIfDifferent)
    {
        if (target == null) target = GetComponentInChildren<Animation>();
        if (target == null) return;
        if (onlyIfDifferent && mPlaying.Count > 0 && mForward == forward) return;
        mForward = forward;
        if (!mPlaying.Contains(target)) mPlaying.Add(target);
        enabled = true;
        if (string.IsNullOrEmpty(clipName)) target.Play();
        else target.Play(clipName);
    }

    protected void Update()
    {
        foreach (Animation anim in mPlaying.ToArray())
        {
            if (anim != null && anim.isPlaying) continue;
            mPlaying.Remove(anim);
            UIPlayAnimation before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            current = before;
        }
    }
}
