/*
 * Builds player character GameObjects, either from a prefab or from an existing instance, and
 * dresses them with fashion, wings and an artifact look. The public CreateCharacter overloads
 * first gather their arguments into a PlayerModelInfoData. They then load the prefab: by name for
 * heroes or by path otherwise when synchronous, and by path and asset type when asynchronous. A
 * loaded asset that is not a GameObject is replaced by the BasicBoy prefab, while a null asset on
 * the asynchronous path only logs and stops. The prefab is instantiated through GetPlayerGo, which
 * passes the object to GetPlayerGoByInstance for fashion and artifact setup. Every character these
 * overloads return or hand to a callback is marked DontDestroyOnLoad, so it outlives scene changes
 * until it is destroyed, for example with DestroyGameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class CharacterFactory
{
    /// <summary>
    /// Resource manager given at construction; it serves the synchronous loads and every BasicBoy
    /// fallback, while the asynchronous overload loads through EldaRaCore's resource manager
    /// instead.
    /// </summary>
    GameResourceMgr m_resMgr;
    protected ObjectCallback cb;

    public CharacterFactory(GameResourceMgr resMgr)
    {
        m_resMgr = resMgr;
    }

    /// <summary>
    /// Synchronous: the model info is built from the arguments and a new character is instantiated
    /// from the prefab that avatarName names, ready when this returns.
    /// </summary>
    public GameObject CreateCharacter(string avatarName, PlayerFashion fashion, int wingId, int proId, byte showFashion, int artifactLv, bool useDefautController = true, bool isHero = true)
    {
        PlayerModelInfoData modelInfoData = GetPlayerModelInfo(avatarName, fashion, wingId, proId, showFashion, artifactLv, useDefautController, isHero);
        return CreateCharacter(modelInfoData);
    }

    /// <summary>
    /// Dresses an object that already exists instead of loading a prefab; instanceGO must be
    /// non-null because its name is read before anything else.
    /// </summary>
    public GameObject CreateCharacter(GameObject instanceGO, PlayerFashion fashion, int wingId, int proId, byte showFashion, int artifactLv, bool useDefautController = true, bool isHero = true)
    {
        PlayerModelInfoData modelInfoData = GetPlayerModelInfo(instanceGO.name, fashion, wingId, proId, showFashion, artifactLv, useDefautController, isHero);
        return CreateCharacter(instanceGO, modelInfoData);
    }

    private PlayerModelInfoData GetPlayerModelInfo(string avatarName, PlayerFashion fashion, int wingId, int proId, byte showFashion, int artifactLv, bool useDefautController = true, bool isHero = true)
    {
        PlayerModelInfoData modelInfoData = new PlayerModelInfoData();
        modelInfoData.PlayerRes = avatarName;
        modelInfoData.PlayerFashionData = fashion;
        modelInfoData.WingId = wingId;
        modelInfoData.ProfId = proId;
        // Only the value 1 turns fashion display on, so both 0 and 2 give false.
        modelInfoData.ShowFashion = showFashion == 1;

        modelInfoData.UseDefautController = useDefautController;
        modelInfoData.IsHero = isHero;
        modelInfoData.artifactLv = artifactLv;

        return modelInfoData;
    }

    /// <summary>
    /// Asynchronous counterpart: it returns at once, and _cb receives the finished character later.
    /// The model info is filled inline with the same fields GetPlayerModelInfo sets.
    /// </summary>
    public void CreateCharacter(AssetType _type,string avatarName, PlayerFashion fashion, int wingId, int proId, byte showFashion, int artifactLv, bool useDefautController = true, bool isHero = true, ObjectCallback _cb = null)
    {
        PlayerModelInfoData modelInfoData = new PlayerModelInfoData();
        modelInfoData.PlayerRes = avatarName;
        modelInfoData.PlayerFashionData = fashion;
        modelInfoData.WingId = wingId;
        modelInfoData.ProfId = proId;
        modelInfoData.ShowFashion = showFashion == 1;

        modelInfoData.UseDefautController = useDefautController;
        modelInfoData.IsHero = isHero;
        modelInfoData.artifactLv = artifactLv;

        this.CreateCharacter(_type, modelInfoData, _cb);
    }

    /// <summary>
    /// Returns a copy of _info for the asynchronous load to hold while it waits. The fashion record
    /// and its props, skill, attribute and leader dictionaries are rebuilt as new dictionaries
    /// holding new entry objects, so later edits by the caller to those do not reach the pending
    /// load. AnimationPathList and each entry's own field values are assigned as they are, so any
    /// reference-typed ones stay shared.
    /// </summary>
    public PlayerModelInfoData GetNewModelInfo(PlayerModelInfoData _info)
    {
        PlayerModelInfoData newInfo = new PlayerModelInfoData();
        newInfo.AnimationPathList = _info.AnimationPathList;
        newInfo.artifactLv = _info.artifactLv;

        newInfo.PlayerDBId = _info.PlayerDBId;
        newInfo.PlayerId = _info.PlayerId;
        newInfo.PlayerRes = _info.PlayerRes;
        newInfo.WingId = _info.WingId;
        newInfo.ProfId = _info.ProfId;
        newInfo.RotateColliderName = _info.RotateColliderName;

        newInfo.ShowFashion = _info.ShowFashion;

        newInfo.UseDefautController = _info.UseDefautController;
        newInfo.IsHero = _info.IsHero;
        // A null fashion record leaves newInfo.PlayerFashionData null, which later makes
        // GetPlayerGoByInstance skip fashion setup.
        if (null != _info.PlayerFashionData)
        {
            PlayerFashion fashion = new PlayerFashion();

            fashion.id_ = _info.PlayerFashionData.id_;
            fashion.guid_ = _info.PlayerFashionData.guid_;
            fashion.state_ = _info.PlayerFashionData.state_;
            fashion.equip_index_ = _info.PlayerFashionData.equip_index_;
            fashion.hair_plant_id_ = _info.PlayerFashionData.hair_plant_id_;
            fashion.custom_hair_color_ = _info.PlayerFashionData.custom_hair_color_;
            fashion.body_plant_id_ = _info.PlayerFashionData.body_plant_id_;
            fashion.custom_body_color_ = _info.PlayerFashionData.custom_body_color_;
            fashion.dyeing_ = _info.PlayerFashionData.dyeing_;
            fashion.expire_time_ = _info.PlayerFashionData.expire_time_;
            fashion.b_gem_ = _info.PlayerFashionData.b_gem_;
            fashion.source_ = _info.PlayerFashionData.source_;

            // Keys are copied unchanged from a dictionary, so Add never meets a duplicate here or
            // in the loops below.
            Dictionary<byte, DisplayPropValueSpecific> addattri = new Dictionary<byte, DisplayPropValueSpecific>();
            Dictionary<byte, DisplayPropValueSpecific>.Enumerator it = _info.PlayerFashionData.props_.GetEnumerator();
            for (; it.MoveNext(); )
            {
                DisplayPropValueSpecific entity = new DisplayPropValueSpecific();
                entity.Prop_index_ = it.Current.Value.Prop_index_;
                entity.Prop_value_ = it.Current.Value.Prop_value_;

                addattri.Add(it.Current.Key, entity);
            }
            fashion.props_ = addattri;

            Dictionary<int, DisplayEffectALLSkill> addskillall = new Dictionary<int, DisplayEffectALLSkill>();
            Dictionary<int, DisplayEffectALLSkill>.Enumerator skill_it = _info.PlayerFashionData.add_all_skill_.GetEnumerator();
            for (; skill_it.MoveNext(); )
            {
                DisplayEffectALLSkill entity = new DisplayEffectALLSkill();
                entity.add_value_ = skill_it.Current.Value.add_value_;
                entity.effect_id_ = skill_it.Current.Value.effect_id_;
                entity.ods_card_ids_ = skill_it.Current.Value.ods_card_ids_;
                entity.order_ = skill_it.Current.Value.order_;

                addskillall.Add(skill_it.Current.Key, entity);
            }
            fashion.add_all_skill_ = addskillall;

            Dictionary<int, DisplayEffectSpecificSkill> addskillone = new Dictionary<int, DisplayEffectSpecificSkill>();
            Dictionary<int, DisplayEffectSpecificSkill>.Enumerator addskill_it = _info.PlayerFashionData.add_one_skill_.GetEnumerator();
            for (; addskill_it.MoveNext(); )
            {
                DisplayEffectSpecificSkill entity = new DisplayEffectSpecificSkill();
                entity.add_value_ = addskill_it.Current.Value.add_value_;
                entity.effect_id_ = addskill_it.Current.Value.effect_id_;
                entity.skill_id_ = addskill_it.Current.Value.skill_id_;
                entity.order_ = addskill_it.Current.Value.order_;

                addskillone.Add(addskill_it.Current.Key, entity);
            }
            fashion.add_one_skill_ = addskillone;

            Dictionary<int, DisplayEffectAttri> addskillattri = new Dictionary<int, DisplayEffectAttri>();
            Dictionary<int, DisplayEffectAttri>.Enumerator addskillattri_it = _info.PlayerFashionData.add_attris_.GetEnumerator();
            for (; addskillattri_it.MoveNext(); )
            {
                DisplayEffectAttri entity = new DisplayEffectAttri();
                entity.add_value_ = addskillattri_it.Current.Value.add_value_;
                entity.value_type_ = addskillattri_it.Current.Value.value_type_;
                entity.effect_id_ = addskillattri_it.Current.Value.effect_id_;
                entity.attri_id_ = addskillattri_it.Current.Value.attri_id_;
                entity.ods_card_ids_ = addskillattri_it.Current.Value.ods_card_ids_;
                entity.order_ = addskillattri_it.Current.Value.order_;

                addskillattri.Add(addskillattri_it.Current.Key, entity);
            }
            fashion.add_attris_ = addskillattri;

            Dictionary<int, DisplayEffectAttriLeader> addskillattriLeader = new Dictionary<int, DisplayEffectAttriLeader>();
            Dictionary<int, DisplayEffectAttriLeader>.Enumerator addskillattri_Leader_it = _info.PlayerFashionData.leader_effect_attri_.GetEnumerator();
            for (; addskillattri_Leader_it.MoveNext(); )
            {
                DisplayEffectAttriLeader entity = new DisplayEffectAttriLeader();
                entity.add_value_ = addskillattri_Leader_it.Current.Value.add_value_;
                entity.value_type_ = addskillattri_Leader_it.Current.Value.value_type_;
                entity.effect_id_ = addskillattri_Leader_it.Current.Value.effect_id_;
                entity.attri_id_ = addskillattri_Leader_it.Current.Value.attri_id_;
                entity.order_ = addskillattri_Leader_it.Current.Value.order_;

                addskillattriLeader.Add(addskillattri_Leader_it.Current.Key, entity);
            }
            fashion.leader_effect_attri_ = addskillattriLeader;

            // The war soul effect is a single object rather than a dictionary, so it is copied
            // field by field.
            DisplayEffectAttriWarSoul addskillattriiWarSoul = new DisplayEffectAttriWarSoul();
            addskillattriiWarSoul.add_war_soul_ = _info.PlayerFashionData.add_war_soul_.add_war_soul_;
            addskillattriiWarSoul.effect_id_ = _info.PlayerFashionData.add_war_soul_.effect_id_;
            addskillattriiWarSoul.order_ = _info.PlayerFashionData.add_war_soul_.order_;
            fashion.add_war_soul_ = addskillattriiWarSoul;

            newInfo.PlayerFashionData = fashion;
        }
        return newInfo;
    }

    /// <summary>
    /// Copies the model info first and then requests the prefab asynchronously. An empty PlayerRes
    /// requests nothing, so _cb is never called.
    /// </summary>
    public void CreateCharacter(AssetType _type, PlayerModelInfoData _modelInfoData, ObjectCallback _cb = null)
    {
        PlayerModelInfoData modelInfoData = GetNewModelInfo(_modelInfoData);

        GameObject playerRootPerfab = null;
        string name = modelInfoData.PlayerRes;

        if (string.IsNullOrEmpty(modelInfoData.PlayerRes) == false)
        {
            // The asset arrives in this callback, so everything inside it runs after the call has
            // already returned.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(modelInfoData.PlayerRes, _type,
                (UnityEngine.Object _asset, object[] _params) =>
                {
                    // A null asset is only logged and the load ends without the BasicBoy fallback
                    // and without calling _cb.
                    if (null == _asset)
                    {
                        Debug.Log(string.Format("{0} asset is null", modelInfoData.PlayerRes));
                        return;
                    }

                    // An asset that is not a GameObject makes the as-cast yield null, which leads
                    // into the BasicBoy fallback below.
                    playerRootPerfab = _asset as GameObject;
                    if (playerRootPerfab == null)
                    {
                        EldaRaCore.LogError("Debug  :找不到avatarName:  " + modelInfoData.PlayerRes);
                        playerRootPerfab = m_resMgr.GetResourceByName<GameObject>("BasicBoy");
                    }

                    RuntimeAnimatorController rntAnimCon = null;
                    Animator iAnim = new Animator();
                    if (playerRootPerfab != null)
                    {
                        iAnim = playerRootPerfab.GetComponent<Animator>();
                    }

                    // With UseDefautController false, the prefab's controller is taken off before
                    // instantiating, so the new instance is built while the prefab has none; it is
                    // put back on the prefab right after.
                    if (modelInfoData.UseDefautController == false && iAnim != null)
                    {
                        rntAnimCon = iAnim.runtimeAnimatorController;
                        iAnim.runtimeAnimatorController = null;
                    }

                    GameObject player = GetPlayerGo(playerRootPerfab, null, modelInfoData.PlayerFashionData, modelInfoData.WingId, modelInfoData.ProfId, modelInfoData.ShowFashion, modelInfoData.artifactLv);

                    // Restored only when a controller was taken off, so a prefab that had none
                    // keeps none.
                    if (rntAnimCon != null)
                    {
                        iAnim.runtimeAnimatorController = rntAnimCon;
                    }

                    GameObject.DontDestroyOnLoad(player);

                    // _cb runs only after the character is dressed and marked DontDestroyOnLoad; a
                    // null _cb still creates and keeps the character.
                    if (_cb != null)
                        _cb(player);

                    return;
                }, null
                );
        }
    }

    /// <summary>
    /// Synchronous load: heroes resolve PlayerRes as a resource name and others as a path. An empty
    /// PlayerRes skips both and goes straight to the logged BasicBoy fallback.
    /// </summary>
    public GameObject CreateCharacter(PlayerModelInfoData modelInfoData)
    {
        GameObject playerRootPerfab = null;

        if (string.IsNullOrEmpty(modelInfoData.PlayerRes) == false)
        {
            if (modelInfoData.IsHero)
            {
                playerRootPerfab = m_resMgr.GetResourceByName<GameObject>(modelInfoData.PlayerRes);
            }
            else
            {
                playerRootPerfab = m_resMgr.GetResourceByPath<GameObject>(modelInfoData.PlayerRes);
            }
        }

        if (playerRootPerfab == null)
        {
            EldaRaCore.LogError("Debug  :找不到avatarName:  " + modelInfoData.PlayerRes);
            playerRootPerfab = m_resMgr.GetResourceByName<GameObject>("BasicBoy");
        }

        RuntimeAnimatorController rntAnimCon = null;
        Animator iAnim = new Animator();
        if (playerRootPerfab != null)
        {
            iAnim = playerRootPerfab.GetComponent<Animator>();
        }

        // The same controller detach and restore as in the asynchronous overload.
        if (modelInfoData.UseDefautController == false && iAnim != null)
        {
            rntAnimCon = iAnim.runtimeAnimatorController;
            iAnim.runtimeAnimatorController = null;
        }

        GameObject player = GetPlayerGo(playerRootPerfab, null, modelInfoData.PlayerFashionData, modelInfoData.WingId, modelInfoData.ProfId, modelInfoData.ShowFashion, modelInfoData.artifactLv);

        if (rntAnimCon != null)
        {
            iAnim.runtimeAnimatorController = rntAnimCon;
        }

        GameObject.DontDestroyOnLoad(player);

        return player;
    }

    /// <summary>
    /// Applies the model info's fashion, wing and artifact to an existing instance; nothing is
    /// loaded or instantiated, and its Animator controller is left as it is.
    /// </summary>
    public GameObject CreateCharacter(GameObject instanceGO, PlayerModelInfoData modelInfoData)
    {
        GameObject player = GetPlayerGoByInstance(instanceGO, modelInfoData.PlayerFashionData, modelInfoData.WingId, modelInfoData.ProfId, modelInfoData.ShowFashion, modelInfoData.artifactLv);

        GameObject.DontDestroyOnLoad(player);

        return player;
    }

    /// <summary>
    /// Instantiates the prefab under parent, which both callers in this class pass as null, and
    /// dresses the result.
    /// </summary>
    private GameObject GetPlayerGo(GameObject prefab, GameObject parent, PlayerFashion fashion, int wingId, int proId, bool showFashion, int artifactLv)
    {
        GameObject player = PubMethod.GetInstanceGobyPrefab(prefab, parent);

        return GetPlayerGoByInstance(player, fashion, wingId, proId, showFashion, artifactLv);
    }

    /// <summary>
    /// Changes and returns the same instanceGO. Fashion is applied only when there is a fashion
    /// record and showFashion is true, and wingId reaches the object only through SetPlayerFashion,
    /// so it has no effect when fashion is absent or hidden.
    /// </summary>
    private GameObject GetPlayerGoByInstance(GameObject instanceGO, PlayerFashion fashion, int wingId, int proId, bool showFashion, int artifactLv)
    {
        if (fashion != null && showFashion == true)
        {
            PubMethod.SetPlayerFashion(true, fashion.guid_, wingId, (byte)fashion.hair_plant_id_, fashion.custom_hair_color_, (byte)fashion.body_plant_id_,
                                        fashion.custom_body_color_, (byte)proId, instanceGO);
        }
        // A negative artifactLv skips artifact setup. A positive even level is lowered by one
        // first, so 4 becomes 3, 3 stays 3 and 0 is passed as 0.
        if (artifactLv >= 0)
        {
            if (artifactLv > 0 && artifactLv % 2 == 0)
                --artifactLv;
            Artifact.GetInstance().PlayerChangeArtifact(proId, instanceGO, artifactLv);
        }
        return instanceGO;
    }

    /// <summary>
    /// Null-guarded; Unity's Destroy removes the object at the end of the current frame, not at
    /// once.
    /// </summary>
    public void DestroyGameObject(GameObject go)
    {
        if (go != null)
        {
            GameObject.Destroy(go);
        }
    }
}
