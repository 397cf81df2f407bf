/*
 * Plain data holders that the system fills and the UI views read: per-field card data, the field
 * panel's texts and field list, and reward and drop-info records.
 */
using System.Collections.Generic;
using UnityEngine;

public class MysterySceneFieldData
{
    public int m_fieldID;
    public UIAtlas m_atlas;
    public string m_fieldFg;
    public string m_openInfo;
}

public class MysterySceneFieldPanelData
{
    public string m_labelTitle;
    public string m_strengthPointVal;
    public string m_challegeCountVal;
    public string m_sceneDes;
    /// <summary>
    /// Starts as a 20-slot array. ShowFieldPanel replaces it with the activity's icon array
    /// whenever activity data exists.
    /// </summary>
    public int[] RewardArr = new int[20];
    public List<MysterySceneFieldData> m_fieldDataList;
}

public class MysteryRewardData
{
    public UIAtlas m_rewardIconAtlas;
    public string m_rewardBg;
    public string m_rewardIcon;
    public int m_rewardID;
}

public class MysteryDropInfoData
{
    public string m_forceType;
    public string m_sceneName;
    public string m_open;
    public List<MysteryRewardData> m_dataList;
}
