/*
 * Binds one difficulty entry of the level-pick prefab. The constructor finds the star, name and
 * fight-power labels by child name and registers a click handler. SetData copies an entry's three
 * texts into those labels and keeps the entry. A click then sends "selectExpIndex" plus the kept
 * index through EldaRaCore.HandleGMCmd. Destroy drops the references and destroys the entry's
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// 孤胆营难度选择项UI
/// </summary>
public class ExpeditionLevelPickItemUI
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    private GameObject gameObject;
    /// <summary>
    /// 星数对象
    /// </summary>
    private UISpriteLabel SpriteLabel_StarNum;
    /// <summary>
    /// 难度名称
    /// </summary>
    private UILabel Label_Name;
    /// <summary>
    /// 战力
    /// </summary>
    private UISpriteLabel SpriteLabel_FightNum;
    /// <summary>
    /// 难度选择项数据
    /// </summary>
    private ExpeditionLevelPickItemData data;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="go">游戏对象</param>
    public ExpeditionLevelPickItemUI(GameObject go)
    {
        gameObject = go;
        SpriteLabel_StarNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "SpriteLabel_StarNum");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        SpriteLabel_FightNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "SpriteLabel_FightNum");
        // The handler reads the data field at click time, so a click before any SetData does
        // nothing and a later SetData changes the index sent. For example, index 2 sends
        // "selectExpIndex 2".
        TGCommonFunc.AddBtnMsg(gameObject, (g) =>
        {
            if (data != null)
            {
                EldaRaCore.HandleGMCmd("selectExpIndex " + data.index);
            }
        });
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        SpriteLabel_StarNum = null;
        Label_Name = null;
        SpriteLabel_FightNum = null;
        
        // The null check and reset make a second Destroy call a no-op for the GameObject.
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// 设置难度选择项的数据
    /// </summary>
    /// <param name="data">难度选择项数据</param>
    public void SetData(ExpeditionLevelPickItemData data)
    {
        // A null argument leaves both the stored entry and the shown texts as they were.
        if (data != null)
        {
            this.data = data;
            SpriteLabel_StarNum.text = this.data.starNum;
            Label_Name.text = this.data.name;
            SpriteLabel_FightNum.text = this.data.fightNum;
        }
    }
}
