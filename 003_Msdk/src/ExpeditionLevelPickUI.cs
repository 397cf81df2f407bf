/*
 * Instantiates the "ExpeditionSys/ExpeditionLevelPick" prefab under a parent and wraps each child
 * of its "Items" node in an ExpeditionLevelPickItemUI. The number of entries therefore comes from
 * the prefab, not from data. SetData hands data entries to those wrappers by position, and Destroy
 * tears the wrappers down before the root object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExpeditionLevelPickUI
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    private GameObject gameObject;
    /// <summary>
    /// 难度选择项UI列表
    /// </summary>
    private List<ExpeditionLevelPickItemUI> itemUiList;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="parent">父对象</param>
    public ExpeditionLevelPickUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionLevelPick", parent);
        itemUiList = new List<ExpeditionLevelPickItemUI>();
        GameObject items = TGCommonFunc.GetGameObjectByName(gameObject, "Items");
        // Child order under "Items" becomes the list order, and SetData pairs data entries with
        // the wrappers in that order.
        for (int i = 0; i < items.transform.childCount; i++)
        {
            GameObject itemGO = items.transform.GetChild(i).gameObject;
            ExpeditionLevelPickItemUI itemUI = new ExpeditionLevelPickItemUI(itemGO);
            itemUiList.Add(itemUI);
        }
    }

    /// <summary>
    /// 设置难度选择项的数据列表
    /// </summary>
    /// <param name="datas">难度选择项数据列表</param>
    public void SetData(List<ExpeditionLevelPickItemData> datas)
    {
        // The update is skipped entirely when the list is null or shorter than the number of
        // prefab entries. Extra data entries are ignored: 5 entries for 3 children fills only the
        // first 3.
        if (datas != null && datas.Count >= itemUiList.Count)
        {
            for (int i = 0; i < itemUiList.Count; i++)
            {
                itemUiList[i].SetData(datas[i]);
            }
        }
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        // Each wrapper destroys its own GameObject before the root object is destroyed.
        if (itemUiList != null)
        {
            for (int i = 0; i < itemUiList.Count; i++)
            {
                itemUiList[i].Destroy();
            }
            itemUiList.Clear();
            itemUiList = null;
        }
        
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
