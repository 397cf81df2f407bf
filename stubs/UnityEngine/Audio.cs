// Stand-in for Unity's audio (AudioSource, AudioClip): no sound; a source keeps its settings and
// counts as playing until its clip's length has passed (or for ever when looped).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        float m_startedAt = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get { return clip != null && (loop ? m_startedAt > float.NegativeInfinity : Time.time - m_startedAt < clip.length); } }

        public void Play() { m_startedAt = Time.time; }
        public void Stop() { m_startedAt = float.NegativeInfinity; }
    }
}
