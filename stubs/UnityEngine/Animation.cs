// Stand-in for Unity's animation components (legacy Animation with AnimationState/AnimationClip, and
// Animator): nothing moves; Play and CrossFade set the state, time runs with the frame loop, and a
// clip that is not looped stops playing once its length has passed. The clips are art that the
// repository does not hold: on a placeholder object, the default clip and a clip asked for by name
// are blank ones, and every clip is one frame long.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        // Its keys are art that is not here: one frame long, so played once it is done at the next
        // frame, as a clip of no length is in Unity, and what waits its length waits a frame.
        public float length { get { return 1f / frameRate; } }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationClipPair
    {
        public AnimationClip originalClip, overrideClip;
    }

    public struct AnimationInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class AnimationState
    {
        internal bool m_playing;
        float m_time, m_startedAt;

        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; wrapMode = clip.wrapMode; }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }
        public bool enabled { get { return m_playing; } set { if (value && !m_playing) m_startedAt = Time.time; m_playing = value; } }
        public float time
        {
            get { return m_playing ? m_time + (Time.time - m_startedAt) * speed : m_time; }
            set { m_time = value; m_startedAt = Time.time; }
        }
        public float normalizedTime { get { return length > 0f ? time / length : 1f; } set { time = value * length; } }
        internal bool Running
        {
            get { return m_playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || (speed >= 0f ? time < length : time > 0f)); }
        }
        // Play goes on from the current time, rewinding a clip that has played through.
        internal void Start()
        {
            float t = time;
            if (speed >= 0f ? t >= length : t <= 0f) t = speed >= 0f ? 0f : length;
            m_time = t;
            m_startedAt = Time.time;
            m_playing = true;
        }
        internal void Halt() { m_playing = false; m_time = 0f; }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        AnimationClip m_clip;

        public AnimationClip clip
        {
            get { if (m_clip == null && gameObject.m_placeholder) clip = new AnimationClip { name = gameObject.name }; return m_clip; }
            set { m_clip = value; if (value != null && Find(value.name) == null) AddClip(value, value.name); }
        }
        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get { return m_states.Any(s => s.Running); } }
        public AnimationState this[string name]
        {
            get
            {
                if (Find(name) == null && gameObject.m_placeholder) AddClip(new AnimationClip { name = name }, name);
                return Find(name);
            }
        }
        AnimationState Find(string name) { return m_states.FirstOrDefault(s => s.name == name); }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states.RemoveAll(s => s.name == newName);
            m_states.Add(new AnimationState(clip, newName));
        }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public int GetClipCount() { return m_states.Count; }
        public bool IsPlaying(string name) { return Find(name)?.Running ?? false; }

        public bool Play() { return m_clip != null && Play(m_clip.name); }
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in m_states) if (s != state) s.Halt();
            if (wrapMode != WrapMode.Default && state.clip.wrapMode == WrapMode.Default) state.wrapMode = wrapMode;
            state.Start();
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void Stop() { foreach (AnimationState s in m_states) s.Halt(); }
        public void Stop(string name) { Find(name)?.Halt(); }

        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClipPair[] clips
        {
            get
            {
                return (runtimeAnimatorController?.animationClips ?? new AnimationClip[0])
                    .Select(c => new AnimationClipPair { originalClip = c, overrideClip = this[c.name] }).ToArray();
            }
        }
        public AnimationClip this[string name]
        {
            get { return m_overrides.TryGetValue(name, out AnimationClip c) ? c : null; }
            set { m_overrides[name] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        internal float m_normalizedTime, m_length;

        public bool IsName(string name) { return m_name == name || m_name != null && m_name.EndsWith("." + name); }
        public float normalizedTime { get { return m_normalizedTime; } }
        public float length { get { return m_length; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
        string m_state = "";
        float m_stateTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName; m_stateTime = Time.time; }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void SetInteger(string name, int value) { m_parameters[name] = value; }
        public void SetFloat(string name, float value) { m_parameters[name] = value; }
        public void SetBool(string name, bool value) { m_parameters[name] = value; }
        public void Rebind() { m_state = ""; m_parameters.Clear(); }
        public int layerCount { get { return 1; } }
        public void SetLayerWeight(int layerIndex, float weight) { }
        public bool IsInTransition(int layerIndex) { return false; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight) { }
        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) { }

        // The clip of the current state; only a placeholder (its art is not here) hands out a blank one.
        public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
        {
            return gameObject.m_placeholder ? new[] { new AnimationInfo { clip = new AnimationClip { name = m_state }, weight = 1f } } : new AnimationInfo[0];
        }
        public void Update(float deltaTime) { }

        // A state without a clip here (the art is not in the repository) has length 0 and counts as played through.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_name = m_state, m_length = 0f, m_normalizedTime = Time.time > m_stateTime ? 1f : 0f };
        }
    }
}
