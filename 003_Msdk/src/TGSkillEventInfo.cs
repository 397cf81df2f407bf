/*
 * Holds the ordered list of effect descriptions for a skill event. Besides creating empty or
 * preallocated lists, it can adopt a caller's list by reference or deep-copy another instance. The
 * deep copy uses each effect's m_effectType to pick the matching subclass copy constructor. The
 * copy keeps the source order, but it includes only the effect types handled in its switch.
 */
using System.Collections.Generic;

public class TGSkillEventInfo
{
    /// <summary>
    /// The effects in play order. Whether this list is owned or shared depends on which constructor
    /// built the instance.
    /// </summary>
    public List<EffectInfoBase> m_effectList;

    /// <summary>
    /// Preallocates room for capacity effects. A negative capacity makes List throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public TGSkillEventInfo(int capacity)
    {
        m_effectList = new List<EffectInfoBase>(capacity);
    }

    public TGSkillEventInfo()
    {
        m_effectList = new List<EffectInfoBase>();
    }

    /// <summary>
    /// Stores the given list itself, not a copy. Later changes made through either reference are
    /// visible to both, and passing null leaves m_effectList null.
    /// </summary>
    public TGSkillEventInfo(List<EffectInfoBase> effectList)
    {
        m_effectList = effectList;
    }

    /// <summary>
    /// Builds new effect objects so that edits to the copy do not reach the source's effect
    /// objects. eventInfo and its list must not be null. Each element is read through its
    /// m_effectType.
    /// </summary>
    public TGSkillEventInfo(TGSkillEventInfo eventInfo)
    {
        m_effectList = new List<EffectInfoBase>();
        foreach (EffectInfoBase effect in eventInfo.m_effectList)
        {
            EffectInfoBase newEffect = null;
            // Each cast assumes m_effectType matches the object's runtime class. If it does not,
            // the cast throws InvalidCastException and the whole copy fails.
            switch (effect.m_effectType)
            {
                case TGSkillEffectType.Flying:
                    newEffect = new FlyingEffectInfo((FlyingEffectInfo)effect);
                    break;
                case TGSkillEffectType.Flash:
                    newEffect = new FlashEffectInfo((FlashEffectInfo)effect);
                    break;
                case TGSkillEffectType.Continuous:
                    newEffect = new ContinuousEffectInfo((ContinuousEffectInfo)effect);
                    break;
                case TGSkillEffectType.CameraZero:
                    newEffect = new CameraZeroAnimationEffectInfo((CameraZeroAnimationEffectInfo)effect);
                    break;
                case TGSkillEffectType.CameraAnimation:
                    newEffect = new CameraAnimationEffectInfo((CameraAnimationEffectInfo)effect);
                    break;
                case TGSkillEffectType.CameraParentAnim:
                    newEffect = new CameraParentAnimEffectInfo((CameraParentAnimEffectInfo)effect);
                    break;
                case TGSkillEffectType.CameraHeroAnim:
                    newEffect = new CameraHeroAnimEffectInfo((CameraHeroAnimEffectInfo)effect);
                    break;
                case TGSkillEffectType.ColorChange:
                    newEffect = new ColorChangeEffectInfo((ColorChangeEffectInfo)effect);
                    break;
                case TGSkillEffectType.FloatChange:
                    newEffect = new FloatPropertyChangEffectInfo((FloatPropertyChangEffectInfo)effect);
                    break;
                case TGSkillEffectType.Scale:
                    newEffect = new ScaleEffectInfo((ScaleEffectInfo)effect);
                    break;
                case TGSkillEffectType.Hit:
                    newEffect = new HitEffectInfo((HitEffectInfo)effect);
                    break;
                case TGSkillEffectType.Audio:
                    newEffect = new AudioEffectInfo((AudioEffectInfo)effect);
                  
                    break;
                case TGSkillEffectType.Hide:
                    newEffect = new HideEffectInfo((HideEffectInfo)effect);
                    break;
                case TGSkillEffectType.Position:
                    newEffect = new PositionEffectInfo((PositionEffectInfo)effect);
                    break;
                case TGSkillEffectType.ChangeFace:
                    newEffect = new ChangeFaceEffectInfo((ChangeFaceEffectInfo)effect);
                    break;
                case TGSkillEffectType.Chain:
                    newEffect = new ChainEffectInfo((ChainEffectInfo)effect);
                    break;
                case TGSkillEffectType.MultiConnect:
                    newEffect = new MultiConnectEffectInfo((MultiConnectEffectInfo)effect);
                    break;
                case TGSkillEffectType.CameraMask:
                    newEffect = new CameraMaskEffectInfo((CameraMaskEffectInfo)effect);
                    break;
                case TGSkillEffectType.CameraPrefab:
                    newEffect = new CameraPrefabEffectInfo((CameraPrefabEffectInfo) effect);
                    break;
                case TGSkillEffectType.CameraHeroBone:
                    newEffect = new CameraHeroBoneEffectInfo((CameraHeroBoneEffectInfo)effect);
                    break;
            }

            // Any effect type not listed in the switch leaves newEffect null and is skipped.
            // Example: a source list of three effects with one unlisted type gives a copy of two,
            // in the same relative order.
            if (newEffect != null)
            {
                m_effectList.Add(newEffect);
            }
        }
    }
}
