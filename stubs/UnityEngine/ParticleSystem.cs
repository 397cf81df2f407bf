// Stand-in for UnityEngine.ParticleSystem: no particles; Play/Stop/Pause/Clear keep the state, and a
// system that does not loop stops once its duration has passed.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float m_startedAt;
        bool m_playing, m_paused;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startDelay { get; set; }
        public bool isPlaying { get { return m_playing && !m_paused && (loop || Time.time - m_startedAt < duration); } }
        public bool isPaused { get { return m_paused; } }
        public float time { get { return m_playing ? (Time.time - m_startedAt) * playbackSpeed : 0f; } set { m_startedAt = Time.time - value; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            if (!m_paused) m_startedAt = Time.time;
            m_playing = true;
            m_paused = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_playing = m_paused = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            m_paused = m_playing;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Pause(false);
        }
        /// <summary>
        /// Does nothing, as there are no particles; Unity removes all the particles the system
        /// holds.
        /// </summary>
        public void Clear() { }

        ParticleSystem[] Children()
        {
            return System.Array.FindAll(GetComponentsInChildren<ParticleSystem>(true), p => p != this);
        }
    }
}
