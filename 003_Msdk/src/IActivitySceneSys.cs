using UnityEngine;

/// <summary>
/// Callbacks from the activity scene screen to its system.
/// </summary>
public interface IActivitySceneSys
{
    /// <summary>
    /// 点击场景按钮事件
    /// </summary>
    void OnClickScene(int sceneID);

    /// <summary>
    /// 点击副本按钮事件
    /// </summary>
    void OnClickField(int fieldID);

    /// <summary>
    /// 点击副本详细说明按钮
    /// </summary>
    void OnInfoBtn();

    /// <summary>
    /// 点击挑战按钮事件
    /// </summary>
    void OnChallegeBtn(int fieldID);

    /// <summary>
    /// 返回按钮
    /// </summary>
    void OnBackBtn(GameObject go);

    /// <summary>
    /// 显示装备信息
    /// </summary>
    void OnShowItemTips(Vector3 position,int itemID);

    /// <summary>
    /// 隐藏装备信息
    /// </summary>
    void OnHideItemTips();

    /// <summary>
    /// 显示boss技能信息
    /// </summary>
    void OnShowBossSkillTips(int skillID,Vector3 position);

    /// <summary>
    /// 隐藏boss技能信息
    /// </summary>
    void OnHideBossSkillTips();
}
