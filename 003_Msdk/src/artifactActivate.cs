/*
 * Instantiates an activation panel from a prefab and fills its prebuilt rows with a title, a
 * description and an activated marker. The constructor wires the close button to hide the panel.
 * Show activates the panel and writes list entry i into child i of the Grid object, leaving any
 * surplus rows untouched. Destroy only drops references and leaves the instance in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Engine.Utility;
using Engine;

/// <summary>
/// 神器激活界面
/// </summary>
public class artifactActivate
{
    /// <summary>
    /// 主界面
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    GameObject Btn_Close;
    GameObject ItemList;

    public artifactActivate(GameObject root, GameObject panelGo)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(panelGo, root);
        ItemList = TGCommonFunc.GetGameObjectByName(gameObject, "Grid");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close"), (btn) =>
        {
            gameObject.SetActive(false);
        },UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "CloseBG"), (btn) =>
        {
           
        }, UIButtonMsg.Trigger.OnClick);
    }

    /// <summary>
    /// 展示
    /// </summary>
    /// <param name="datas">数据列表</param>
    public void Show(List<ActivateData> datas)
    {
        gameObject.SetActive(true);
        // Grid needs at least datas.Count children, because GetChild throws on an index past the
        // last child.
        for (int i = 0; i < datas.Count; i++)
        {
            ShowActivateItem(ItemList.transform.GetChild(i).gameObject,datas[i]);
        }
    }

    private void ShowActivateItem(GameObject go,ActivateData data)
    {
        UILabel title = TGCommonFunc.GetComponentByName<UILabel>(go, "TitleLabel");
        UILabel des = TGCommonFunc.GetComponentByName<UILabel>(go, "DesLabel");
        UISprite sprite = TGCommonFunc.GetComponentByName<UISprite>(go, "activateSprite");
        title.text = data.title;
        des.text = data.desc;
        // The marker sprite is visible only for activated entries.
        sprite.gameObject.SetActive(data.isActivate);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        gameObject = null;
        Btn_Close = null;
        ItemList = null;
    }
}
