/*
 * Singleton that prepares and shows the boss introduction dialog. RefreshData looks up the intro
 * config for a scene and collects the boss's skills into the shared m_data. ShowOnce shows the
 * dialog only the first time per scene, recording shown scene ids in a saved comma-separated
 * string. Show requests the four prefab paths, and bundleCall stores the loaded prefabs and builds
 * or reuses the dialog UI. DestroyRes is handed to the UI as its close callback; it destroys the
 * UI and releases the bundles. The UI classes read prefabGoDict in their constructors, so they may
 * only be built after bundleCall has stored it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class BossIntroduceDialogMgr
{
    private static BossIntroduceDialogMgr instance;

    /// <summary>
    /// One data object is reused for every scene; RefreshData overwrites its fields in place.
    /// </summary>
    private BossIntroduceDialogData m_data;

    private BossIntroduceDialogUI m_ui;

    /// <summary>
    /// 界面资源prefabGoDict
    /// </summary>
    public Dictionary<string, UnityEngine.Object> prefabGoDict;

    //界面资源路径
    private string[] prefabPathArray = { "BossIntroduceDialog/BossIntroduceCardHead",
                                         "BossIntroduceDialog/BossIntroduceDialog",
                                         "BossIntroduceDialog/BossIntroduceSkill",
                                         "BossIntroduceDialog/BossIntroduceSkillTips",
                                         };

    private BossIntroduceDialogMgr()
    {
        m_data = new BossIntroduceDialogData();
    }

    public static BossIntroduceDialogMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new BossIntroduceDialogMgr();
        }
        return instance;
    }

    /// <summary>
    /// If the map or the scene's entry is missing, m_data keeps its previous contents.
    /// </summary>
    public void RefreshData(int sceneId)
    {
        BossIntroduceDataMap map = TGLocalDataManager.GetLocalDataMap<BossIntroduceDataMap>();

        if (map != null)
        {
            BossIntroduceData introduceData = map.GetDataBySceneId(sceneId);

            if (introduceData != null)
            {
                m_data.introduceData = introduceData;

                // 获取boss技能
                List<SSkillData> sSkillDatas = new List<SSkillData>();

                Dictionary<int, SFightFieldData> fieldIdDict = game_client_.getFieldDatasOfScene(introduceData.sceneId);

                Dictionary<int, SFightFieldData>.Enumerator fieldIdEnum = fieldIdDict.GetEnumerator();

                // Only the first field returned for the scene is used; any others are ignored.
                if (fieldIdEnum.MoveNext())
                {
                    SFightFieldData fieldData = fieldIdEnum.Current.Value;

                    //获取最大波次
                    int maxBossId = 0;
                    int maxSceney = 0;
                    // On success maxSceney holds the wave count, and skills are then read for
                    // waves 1 through maxSceney.
                    bool getFieldBossMaxId = game_client_.getFieldBossId(fieldData.field_id_, ref maxBossId, ref maxSceney);
                    if (getFieldBossMaxId)
                    {
                        for (int i = 1; i <= maxSceney; i++)
                        {
                            // Each wave fills up to five skill ids, and zero slots count as empty.
                            // For example, ids [101, 0, 0, 205, 0] add two skills.
                            int[] skillIds = new int[5];
                            getFieldBossMaxId = game_client_.getFieldBossSkills(fieldData.field_id_, i, skillIds);
                            if (getFieldBossMaxId)
                            {
                                for (int j = 0; j < skillIds.Length; j++)
                                {
                                    if (skillIds[j] != 0)
                                    {
                                        SSkillData skillData = game_client_.getSkillData(skillIds[j], 255);

                                        sSkillDatas.Add(skillData);
                                    }
                                }
                            }
                        }
                    }
                }
                // Assigned even when no field or wave was found, leaving an empty skill list.
                m_data.skills = sSkillDatas;
            }
        }
    }

    /// <summary>
    /// Only introduceData is dropped; skills stay. ShowOnce checks introduceData, so nothing shows
    /// after this until RefreshData runs again.
    /// </summary>
    public void ClearData()
    {
        m_data.introduceData = null;
    }

    void bundleCall(Dictionary<string, UnityEngine.Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params object[] _param)
    {
        prefabGoDict = Dic;
        if (prefabGoDict != null)
        {
            if (m_data != null)
            {
                // A new UI is built only when none exists or its object has been destroyed;
                // otherwise the existing one gets the data again.
                if (m_ui == null || m_ui.gameObject == null)
                {
                    m_ui = new BossIntroduceDialogUI(DestroyRes);
                }

                m_ui.SetData(m_data);
            }
        }
    }

    /// <summary>
    /// 获取资源包
    /// </summary>
    public void Show()
    {
        // The dialog appears only once bundleCall runs with the loaded prefabs.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(prefabPathArray, bundleCall);
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void DestroyRes()
    {
        // Destroys the UI first, then releases each bundle path and drops the prefab dictionary.
        if (m_ui != null)
        {
            m_ui.Destroy();
            m_ui = null;
        }

        for (int i = 0; i < prefabPathArray.Length; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(prefabPathArray[i]);
        }

        if (prefabGoDict != null)
        {
            prefabGoDict.Clear();
            prefabGoDict = null;
        }
    }

    /// <summary>
    /// 记录是否显示过,显示过就不显示
    /// </summary>
    public void ShowOnce()
    {
        if (m_data != null && m_data.introduceData != null)
        {
            string record = PreserveSetting.GetInstance().BossIntroduceRecord;

            if (string.IsNullOrEmpty(record))
            {
                PreserveSetting.GetInstance().BossIntroduceRecord = m_data.introduceData.sceneId.ToString();

                Show();
            }
            else
            {
                bool isShow = true;

                // Each saved entry is compared as an exact string. For example, with record
                // "12,30", scene 30 is skipped, while scene 45 makes the record "12,30,45" and
                // shows the dialog.
                string[] recordArray = record.Split(',');
                for (int i = 0; i < recordArray.Length; i++)
                {
                    if (recordArray[i].Equals(m_data.introduceData.sceneId.ToString()))
                    {
                        isShow = false;

                        break;
                    }
                }

                if (isShow)
                {
                    PreserveSetting.GetInstance().BossIntroduceRecord = string.Format("{0},{1}", record, m_data.introduceData.sceneId);

                    Show();
                }
            }
        }
    }
}
