/*
 * Plays a chain effect that hops along a line of heroes one section at a time. The constructor
 * puts the heroes in order, builds one section for each adjacent pair (plus a final self-section
 * for flash chains) and queues them. StartEffect starts the head of the queue. UpdateEffect moves
 * on to the next section whenever the current one's time runs out. EndEffect ends whatever is
 * still queued or held back. All sections share this effect's info object and run back to back,
 * each lasting m_sectionTime from the moment it starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChainEffect : EffectBase
{
    private ChainEffectInfo m_info;
    /// <summary>
    /// Heroes in chain order; each adjacent pair becomes one section.
    /// </summary>
    private List<BattleHeroEntity> m_targets;
    /// <summary>
    /// Sections not yet finished. The running section stays at the head until it ends, so EndEffect
    /// can end it too.
    /// </summary>
    private Queue<ChainSectionBehaviour> m_sections;
    /// <summary>
    /// The section now playing, or null once the queue is used up.
    /// </summary>
    private ChainSectionBehaviour m_curBehaviour;
    /// <summary>
    /// Finished flash sections, kept alive until EndEffect so their prefabs stay in place.
    /// </summary>
    private List<ChainSectionBehaviour> m_behaviours;

    public ChainEffect(EffectInfoBase info, double skillStartTime, BattleHeroEntity positiveHero, List<BattleHeroEntity> targets, PrefabEffectFactory factory, AudioEffectFactory audiofactory):base(TGSkillEffectType.Chain)
    {
        ChainEffectInfo chainInfo = (ChainEffectInfo)info;
        m_info = new ChainEffectInfo(chainInfo);
        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;
        m_targets = new List<BattleHeroEntity>();
        m_sections = new Queue<ChainSectionBehaviour>();
        m_behaviours = new List<ChainSectionBehaviour>();

        // The attacker leads the chain when m_attackerFirst is set or when there is exactly one
        // target, so a single target still forms a pair. For example, targets [A] give [attacker,
        // A] and one section.
        if (m_info.m_attackerFirst || targets.Count == 1)
        {
            m_targets.Add(positiveHero);
        }
        for (int i = 0; i < targets.Count; i++)
        {
            m_targets.Add(targets[i]);
        }

        if (m_targets.Count > 1)
        {
            // n heroes give n - 1 sections. For example, [attacker, A, B] gives attacker to A and
            // A to B.
            for (int i = 0; i < m_targets.Count - 1; i++)
            {
                Transform fromBone = m_targets[i].GetEffectAttachPoint(m_info.m_bone);
                if (fromBone == null)
                    EldaRaCore.LogError("Debug  :" + "fromBone m_info.m_attackerBone  " + m_info.m_bone);

                // The attacker's segment starts from m_attackerBone instead of the shared m_bone.
                if (m_targets[i] == positiveHero)
                {
                    fromBone = m_targets[i].GetEffectAttachPoint(m_info.m_attackerBone);
                    if (fromBone == null)
                        EldaRaCore.LogError("Debug  :" + "fromBone m_info.m_attackerBone  " + m_info.m_attackerBone);
                }

                Transform toBone = m_targets[i + 1].GetEffectAttachPoint(m_info.m_bone);
                if (toBone == null)
                    EldaRaCore.LogError("Debug  :" + "toBone m_info.m_attackerBone  " + m_info.m_attackerBone);

                // A missing bone is only logged. The section is still queued, and when it starts
                // it spawns its object but skips placing it.
                ChainSectionBehaviour behaviour = new ChainSectionBehaviour(m_info, fromBone, toBone, factory, audiofactory);
                m_sections.Enqueue(behaviour);
            }
        }

        // A flash chain adds one more section on the last hero, with the same bone at both ends,
        // so the flash lands on the final target. When the list holds only one hero, there are no
        // links and this is the only section.
        if (m_targets.Count >=1 && m_info.m_chainType == ChainEffectInfo.ChainType.Flash)
        {
            Transform flashBone = m_targets[m_targets.Count - 1].GetEffectAttachPoint(m_info.m_bone);
            ChainSectionBehaviour behaviour = new ChainSectionBehaviour(m_info, flashBone, flashBone, factory, audiofactory);
            m_sections.Enqueue(behaviour);
        }
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        if (m_sections != null)
        {
            Debug.Log("m_info:  " +m_info.m_resourceName + "  m_sections:  " + m_sections.Count.ToString());
            if (m_sections.Count > 0)
            {
                // Peek, not Dequeue: the running section must stay queued so UpdateEffect and
                // EndEffect can find it.
                m_curBehaviour = m_sections.Peek();
                if (m_curBehaviour != null)
                {
                    m_curBehaviour.Start(time);
                }
            }
        }
    }

    public override void UpdateEffect(double time)
    {
        if (m_curBehaviour != null)
        {
            // The test is strictly greater, so a section runs its whole m_sectionTime. For
            // example, a section started at 2.0 with section time 0.3 is replaced on the first
            // update after 2.3.
            if (time > m_curBehaviour.GetEndTime())
            {
                // Flash sections are kept for EndEffect instead of being ended, so every flash
                // stays visible until the whole effect ends. Other types are removed as soon as
                // their time is up.
                if (m_info.m_chainType == ChainEffectInfo.ChainType.Flash)
                {
                    m_behaviours.Add(m_curBehaviour);
                }
                else
                {
                    m_curBehaviour.End();
                }
                if (m_sections.Count > 0)
                {
                    // Removes the finished section, which is still at the head because it was only
                    // peeked.
                    m_sections.Dequeue();
                    if(m_sections.Count > 0)
                    {
                        m_curBehaviour = m_sections.Peek();
                        // The next section starts at the current update time, not at the previous
                        // section's end time, so any overshoot of the frame is not carried over.
                        m_curBehaviour.Start(time);
                    }
                    else
                    {
                        m_curBehaviour = null;
                    }
                    
                }
                else
                {
                    m_curBehaviour = null;
                }
            }
        }

        // Runs after any switch, so a newly started section gets its first update in the same
        // frame.
        if (m_curBehaviour != null)
        {
            m_curBehaviour.Update(time);
        }
    }

    public override void EndEffect()
    {
        // Ends the running section and any not yet started. Sections that never started have no
        // object, so their End does nothing.
        while (m_sections != null && m_sections.Count > 0)
        {
            m_curBehaviour = m_sections.Dequeue();
            if (m_curBehaviour != null)
                m_curBehaviour.End();
        }
        ChainSectionBehaviour chainSection = null;
        // Then ends the flash sections that UpdateEffect held back.
        for (int i = 0; i < m_behaviours.Count; i++)
        {
            chainSection = m_behaviours[i];
            if (chainSection != null)
                chainSection.End();
        }
        m_behaviours.Clear();

        if (m_sections != null)
        {
            m_sections.Clear();
        }
    }

    /// <summary>
    /// One hop of the chain between two bones. It is created up front and spawns its object only
    /// when started, and what it does depends on the info's chain type.
    /// </summary>
    public class ChainSectionBehaviour
    {
        private ChainEffectInfo m_chainEffectInfo;
        private GameObject m_gameObjectChain;
        private double m_startTime;
        private double m_endTime;

        private Transform m_fromBone;
        private Transform m_toBone;

        private PrefabEffectFactory m_factory;
        private AudioEffectFactory m_audiofactory;

        public ChainSectionBehaviour(ChainEffectInfo chainEffectInfo, Transform fromBone ,Transform toBone , PrefabEffectFactory factory, AudioEffectFactory audiofactory)
        {
            m_chainEffectInfo = chainEffectInfo;
            m_fromBone = fromBone;
            m_toBone = toBone;

            m_factory = factory;
            m_audiofactory = audiofactory;
        }

        public void Start(double time)
        {
            m_startTime = time;
            // The end time is fixed at start. For example, a section started at 5.0 with
            // m_sectionTime 0.25 ends at 5.25.
            m_endTime = m_startTime + m_chainEffectInfo.m_sectionTime;

            switch(m_chainEffectInfo.m_chainType)
            {
                case ChainEffectInfo.ChainType.Fly:
                    m_gameObjectChain = m_factory.GetPrefabEffect(m_chainEffectInfo.m_resourceName);
                    if (m_gameObjectChain != null && m_fromBone != null && m_toBone != null)
                    {
                        m_gameObjectChain.transform.position = m_fromBone.transform.position;
                        // A fly object starts at the source bone, facing the target, and Update
                        // then moves it.
                        m_gameObjectChain.transform.LookAt(m_toBone.transform);
                    }
                    break;

                case ChainEffectInfo.ChainType.Connect:
                    m_gameObjectChain = m_factory.GetPrefabEffect(m_chainEffectInfo.m_resourceName);
                    if (m_gameObjectChain != null && m_fromBone != null && m_toBone != null)
                    {
                        m_gameObjectChain.transform.position = m_fromBone.transform.position;
                        m_gameObjectChain.transform.LookAt(m_toBone.transform);
                        // A connect object spans the gap by stretching its local z to the distance
                        // between the bones. Bones 4 units apart give scale (1, 1, 4).
                        m_gameObjectChain.transform.localScale = new Vector3(1, 1, Vector3.Distance(m_fromBone.position, m_toBone.position));
                    }
                    break;

                case ChainEffectInfo.ChainType.Flash:
                    m_gameObjectChain = m_factory.GetPrefabEffect(m_chainEffectInfo.m_resourceName);
                    // A flash needs only a position, so only the source bone is checked. In the
                    // final flash section both ends are the same bone.
                    if (m_gameObjectChain != null && m_fromBone != null)
                    {
                        m_gameObjectChain.transform.position = m_fromBone.transform.position;
                    }
                    break;
                case ChainEffectInfo.ChainType.Audio:
                    // Audio sections play at volume 1 and keep the returned object so that End can
                    // stop it.
                    m_gameObjectChain = m_audiofactory.PlayAudio(m_chainEffectInfo.m_resourceName, 1f);
                    break;
                default:
                    break;
            }
        }

        public void Update(double time)
        {
            if (m_chainEffectInfo.m_chainType == ChainEffectInfo.ChainType.Fly)
            {
                if (m_gameObjectChain != null && m_fromBone != null && m_toBone != null)
                {
                    // Progress through the section. For example, time 5.1 in a 5.0 to 5.25 section
                    // gives 0.4. Vector3.Lerp clamps this value to 0..1, so late frames leave the
                    // object on the target bone.
                    float ratio = (float)((time - m_startTime) / (m_endTime - m_startTime));
                    m_gameObjectChain.transform.position = Vector3.Lerp(m_fromBone.position, m_toBone.position, ratio);
                    // Re-aimed on every update so the object keeps facing the target bone's
                    // current position.
                    m_gameObjectChain.transform.LookAt(m_toBone);
                }
            }
        }

        public void End()
        {
            if(m_gameObjectChain != null)
            {
                // Audio objects go back to the audio factory. Every other type was created by the
                // prefab factory and is destroyed there.
                if (m_chainEffectInfo.m_chainType == ChainEffectInfo.ChainType.Audio)
                {
                    m_audiofactory.StopAudio(m_gameObjectChain);
                }
                else
                {
                    m_factory.DestroyPrefabEffect(m_gameObjectChain);
                }
            }
        }

        public double GetEndTime()
        {
            return m_endTime;
        }
    }
}
