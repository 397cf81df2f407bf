/*
 * Builds the concrete effect object for one effect template. It holds the battle managers and the
 * prefab and audio factories it was given. CreateEffect switches on the template's effect type and
 * passes each effect class only the heroes, managers and factories it uses. EffectMgr creates one
 * instance in Initiate and calls Uninitiate on teardown.
 */
using static GameClient;
using System.Collections.Generic;
using UnityEngine;

public class EffectFactory
{
    /// <summary>
    /// Only references are stored, and the same objects go to every effect created here, so all
    /// effects share them.
    /// </summary>
    private BattleSceneMgr m_sceneMgr;
    private TGCameraMgr m_cameraMgr;
    private BattleCharactorMgr m_charactorMgr;
    private BattleUIMgr m_battleUISys;
    private PrefabEffectFactory m_prefabEffectFactory;
    private AudioEffectFactory m_audioFactory;

    public EffectFactory(BattleSceneMgr sceneMgr, TGCameraMgr cameraMgr, BattleCharactorMgr charactorMgr,
        BattleUIMgr battleUISys, PrefabEffectFactory prefabEffectFactory, AudioEffectFactory audioFactory)
    {
        m_sceneMgr = sceneMgr;
        m_cameraMgr = cameraMgr;
        m_charactorMgr = charactorMgr;
        m_battleUISys = battleUISys;
        m_prefabEffectFactory = prefabEffectFactory;
        m_audioFactory = audioFactory;
    }

    /// <summary>
    /// Effects holding objects from these factories should be ended first, as EffectMgr.Uninitiate
    /// does by calling ClearEffects before this.
    /// </summary>
    public void Uninitiate()
    {
        m_prefabEffectFactory.Uninitiate();
        m_audioFactory.Uninitiate();
    }

    /// <summary>
    /// Dispatches on effectInfo.m_effectType. targets is passed as the same list object, so effects
    /// that read it in StartEffect see changes made to it after creation.
    /// </summary>
    public EffectBase CreateEffect(EffectInfoBase effectInfo, BattleHeroEntity attackHero, BattleHeroEntity target, List<BattleHeroEntity> targets, double skillStartTime, DamageShowData damage)
    {
        EffectBase effect = null;
        switch (effectInfo.m_effectType)
        {
            case TGSkillEffectType.Flying:
                {
                    // Flying and Flash both get the attacker, the target and the target list;
                    // their own template flags decide which ones they use.
                    effect = new FlyingEffect(effectInfo, skillStartTime, attackHero, target, targets, m_prefabEffectFactory);
                    break;
                }
            case TGSkillEffectType.Flash:
                {
                    effect = new FlashEffect(effectInfo, skillStartTime, attackHero, target, targets, m_prefabEffectFactory);
                    break;
                }
            case TGSkillEffectType.Continuous:
                {
                    // The camera transform is read here, at creation time, and becomes the
                    // billboard target that the continuous effect faces.
                    effect = new ContinuousEffect(effectInfo, skillStartTime, m_cameraMgr.GetCamera().transform, attackHero, target, targets, m_prefabEffectFactory);
                    break;
                }
            case TGSkillEffectType.CameraZero:
                {
                    // target goes in as the passive hero argument, but the zero-animation effect
                    // decides only from the attacker and its own flags.
                    effect = new CameraZeroAnimationEffect(effectInfo, skillStartTime, m_cameraMgr, attackHero, target);
                    break;
                }
            case TGSkillEffectType.CameraAnimation:
                {
                    effect = new CameraAnimationEffect(effectInfo, skillStartTime, m_cameraMgr);
                    break;
                }
            case TGSkillEffectType.CameraParentAnim:
                {
                    effect = new CameraParentAnimEffect(effectInfo, skillStartTime, m_cameraMgr);
                    break;
                }
            case TGSkillEffectType.CameraHeroAnim:
                {
                    effect = new CameraHeroAnimEffect(effectInfo, skillStartTime, m_cameraMgr, attackHero, target);
                    break;
                }
            case TGSkillEffectType.ColorChange:
                {
                    effect = new ColorChangeEffect(effectInfo, skillStartTime, attackHero, target);
                    break;
                }
            case TGSkillEffectType.FloatChange:
                {
                    effect = new FloatPropertyChangEffect(effectInfo, skillStartTime, attackHero, target);
                    break;
                }
            case TGSkillEffectType.Scale:
                {
                    effect = new ScaleEffect(effectInfo, skillStartTime, attackHero, target);
                    break;
                }
            case TGSkillEffectType.Audio:
                {
                    effect = new AudioEffect(effectInfo, skillStartTime, m_audioFactory);
                    break;
                }
            case TGSkillEffectType.Hide:
                {
                    effect = new HideEffect(effectInfo, skillStartTime, m_sceneMgr, m_charactorMgr, attackHero, target, m_battleUISys);
                    break;
                }
            case TGSkillEffectType.Hit:
                {
                    // Only the Hit effect receives the DamageShowData; every other case ignores
                    // the damage argument.
                    effect = new HitEffect(effectInfo, skillStartTime, attackHero, target, m_battleUISys, damage);
                    break;
                }
            case TGSkillEffectType.Position:
                {
                    effect = new PositionEffect(effectInfo, skillStartTime, attackHero, m_prefabEffectFactory);
                    break;
                }
            case TGSkillEffectType.ChangeFace:
                {
                    effect = new ChangeFaceEffect(effectInfo, skillStartTime, attackHero, target);
                    break;
                }
            case TGSkillEffectType.Chain:
                {
                    // Chain and MultiConnect get the target list but no single target, plus both
                    // the prefab and the audio factory.
                    effect = new ChainEffect(effectInfo, skillStartTime, attackHero, targets, m_prefabEffectFactory, m_audioFactory);
                    break;
                }
            case TGSkillEffectType.MultiConnect:
                {
                    effect = new MultiConnectEffect(effectInfo, skillStartTime, attackHero, targets, m_prefabEffectFactory, m_audioFactory);
                    break;
                }
            case TGSkillEffectType.CameraMask:
                {
                    effect = new CameraMaskEffect(effectInfo, skillStartTime, m_cameraMgr);
                    break;
                }
            case TGSkillEffectType.CameraPrefab:
                {
                    effect = new CameraPrefabEffect(effectInfo, skillStartTime, m_cameraMgr, m_prefabEffectFactory);
                    break;
                }
            case TGSkillEffectType.CameraHeroBone:
                {
                    effect = new CameraHeroBoneEffect(effectInfo, skillStartTime, attackHero, target, m_cameraMgr);
                    break;
                }
            // An unlisted type leaves effect null; SetEventList and DamageHappend in EffectMgr
            // check for null before registering.
            default:
                {
                    break;
                }
        }
        return effect;
    }
}
