/*
 * Maps profession ids to weapon object names and prefab paths, and swaps a character's weapon
 * model for a new one. Profession 2 has two models, told apart by the _L and _R suffixes.
 * PlayerChangeArtifact finds the current weapon under the character by name and destroys it at
 * once. It then loads the replacement prefab asynchronously, creates it under the old parent and
 * turns on the star effect child that matches the level. GetInstance hands out one shared
 * instance, and GetResPath is static.
 */
using System.Collections.Generic;
using UnityEngine;

public class Artifact
{
    private static Artifact instance;
    /// <summary>
    /// Names of the weapon objects already on the character, keyed by profession id;
    /// PlayerChangeArtifact searches for these names to find the model it replaces.
    /// </summary>
    Dictionary<int, string> playerProArtifactDic = new Dictionary<int, string>(){
        {1,"Player_Boy01_Weapon01"},
        {2,"Player_Girl01_Weapon01"},
        {3,"Player_Boy02_Weapon01"},
        {4,"Player_Girl02_Weapon01"}
    };

    /// <summary>
    /// Prefab resource paths of the replacement weapons, keyed by the same profession ids; they are
    /// used both to load the models and to build GetResPath's list.
    /// </summary>
    public static Dictionary<int, string> playerProPathDic = new Dictionary<int, string>(){
        {1,"WeaponPrefab/Player_Boy01_Weapon02"},
        {2,"WeaponPrefab/Player_Girl01_Weapon02"},
        {3,"WeaponPrefab/Player_Boy02_Weapon02"},
        {4,"WeaponPrefab/Player_Girl02_Weapon02"}
    };


    /// <summary>
    /// Suffixes added to profession 2's names and paths, giving one model per hand.
    /// </summary>
    public static List<string> playerGirlDoubleHand = new List<string>(){
        "_L",
        "_R"
    };

    List<string> playerGirlDoubleFux = new List<string>(){
        "_1",
        "_0"
    };

    /// <summary>
    /// Names of the effect children to activate, keyed by level. Only levels 1, 3, 5, 7 and 9 have
    /// one, so other levels show no effect and log nothing.
    /// </summary>
    Dictionary<int, string> artifactLvFux = new Dictionary<int, string>(){
        {1,"FX_Weapon_Star_0"},
        {3,"FX_Weapon_Star_1"},
        {5,"FX_Weapon_Star_2"},
        {7,"FX_Weapon_Star_3"},
        {9, "FX_Weapon_Star_4"}
    };


    /// <summary>
    /// Creates the shared instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static Artifact GetInstance()
    {
        if (instance == null)
        {
            instance = new Artifact();
        }
        return instance;
    }

    //获取神器路径
    public static List<string> GetResPath(int proId,int level)
    {
        // Returns an empty list for an unknown profession. Profession 2 gives two paths,
        // WeaponPrefab/Player_Girl01_Weapon02_L and then _R; each other known profession gives
        // one.
        List<string> resList = new List<string>();
        if (playerProPathDic.ContainsKey(proId))
        {
            //女人的神器是两个模型，单独处理一下
            if (proId == 2)
            {
                for (int i = 0; i < playerGirlDoubleHand.Count; i++)
                {
                    resList.Add(playerProPathDic[proId] + playerGirlDoubleHand[i]);
                }
            }
            else
            {
                resList.Add(playerProPathDic[proId]);
            }
        }
        return resList;
    }
    /// <summary>
    /// 角色切换神器
    /// </summary>
    /// <param name="proId">职业</param>
    /// <param name="level">神器等级</param>
    public void PlayerChangeArtifact(int proId, GameObject playerGo,int level)
    {
        // A negative level does nothing. Any level of 0 or above replaces the weapon, but only the
        // mapped levels also turn on an effect.
        if (level >= 0)
        {
            if (proId == 2)//女
            {
                // Each hand is handled on its own, so a missing old model for one suffix skips
                // only that side.
                for (int i = 0; i < playerGirlDoubleHand.Count; i++)
                {
                    if (playerProArtifactDic.ContainsKey(proId))
                    {
                        GameObject leftGo = TGCommonFunc.GetGameObjectByName(playerGo, playerProArtifactDic[proId] + playerGirlDoubleHand[i]);
                        if (leftGo != null)
                        {
                            // The parent is kept before the old model is destroyed so that the new
                            // one can be attached in the same place. DestroyImmediate removes the
                            // old model now instead of at the end of the frame.
                            GameObject parentGo = leftGo.transform.parent.gameObject;
                            GameObject.DestroyImmediate(leftGo);

                            // This path is used only in the failure log message below.
                            string _weaponPath = BundlePath.WeaponPath + string.Format("{0}{1}", playerProPathDic[proId], playerGirlDoubleHand[i]);
                            // 加载武器模型  如果需要同步到场景里面的角色，需要继承AssetBundleRoot
                            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(playerProPathDic[proId] + playerGirlDoubleHand[i], AssetType.AT_Weapon,
                                delegate(UnityEngine.Object _asset, object[] _params)
                                {
                                    // The load finishes later. On a null asset the callback logs
                                    // and returns, which leaves that hand with no weapon, because
                                    // the old model is already gone.
                                    if (null == _asset)
                                    {
                                        EldaRaCore.Log(string.Format("{0}{1}", _weaponPath, "is NULL."));
                                        return;
                                    }
                                    GameObject weaponRes = _asset as GameObject;
                                    // The new model is created as a child of the saved parent.
                                    GameObject go = PubMethod.GetInstanceGobyPrefab(weaponRes, parentGo);
                                    // The callback uses the captured level: level 3 turns on
                                    // FX_Weapon_Star_1 in the new model, while level 2 turns on
                                    // nothing.
                                    if (artifactLvFux.ContainsKey(level))
                                    {
                                        GameObject fuxGo = TGCommonFunc.GetGameObjectByName(go, artifactLvFux[level]);
                                        if (fuxGo != null)
                                        {
                                            fuxGo.SetActive(true);
                                        }
                                        else
                                        {
                                            // The level has an effect name, but the loaded model
                                            // has no child with that name.
                                            EldaRaCore.LogError("未找到" + level + "等级的神器特效     name:" + artifactLvFux[level]);
                                        }
                                    }
                                }
                            );

                        }
                    }
                }

            }
            else
            {
                // Other professions have a single model, found and replaced the same way as one
                // hand above.
                if (playerProArtifactDic.ContainsKey(proId))
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(playerGo, playerProArtifactDic[proId]);
                    if (go != null)
                    {
                        GameObject parentGo = go.transform.parent.gameObject;
                        GameObject.DestroyImmediate(go);

                        // This path is used only in the failure log message below.
                        string _weaponPath = BundlePath.WeaponPath + string.Format("{0}", playerProPathDic[proId]);
                        // 加载武器模型  如果需要同步到场景里面的角色，需要继承AssetBundleRoot

                        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(playerProPathDic[proId], AssetType.AT_Weapon,
                            delegate(UnityEngine.Object _asset, object[] _params)
                            {
                                // If the load fails, the character keeps no weapon, because the
                                // old model was destroyed before the load began.
                                if (null == _asset)
                                {
                                    EldaRaCore.Log(string.Format("{0}{1}", _weaponPath, "is NULL."));
                                    return;
                                }
                                GameObject weaponRes = _asset as GameObject;
                                GameObject go1 = PubMethod.GetInstanceGobyPrefab(weaponRes, parentGo);
                                // This looks up the same level-to-effect mapping as the two-hand
                                // branch.
                                if (artifactLvFux.ContainsKey(level))
                                {
                                    GameObject fuxGo = TGCommonFunc.GetGameObjectByName(go1, artifactLvFux[level]);
                                    if (fuxGo != null)
                                    {
                                        fuxGo.SetActive(true);
                                    }
                                    else
                                    {
                                        EldaRaCore.LogError("未找到" + level + "等级的神器特效     name:" + artifactLvFux[level]);
                                    }
                                }
                            }
                        );

                    }
                }
            }
        }
    }
}
