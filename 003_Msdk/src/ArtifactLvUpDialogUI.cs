/*
 * Single-use artifact level-up popup. The constructor instantiates the panel prefab under the
 * parent, caches its sprites, grid and label, and binds the background button to HideUI. HideUI
 * destroys the instance and nulls every field. Show fills in several parts: the old and new rank
 * sprites, a description from the weapon-quality table for the old level, a power sprite from
 * artifactLvToName, and one grid row per property through ShowProp. Show must therefore be called
 * before the background is clicked, and a new object is needed for each popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArtifactLvUpDialogUI
{
    private GameObject gameObject;
    private UISprite lastLvSprite;
    private UISprite nowLvSprite;
    private UIGrid grid;
    private UISprite newPowerSprite;
    private UILabel newPowerLabel;

    /// <summary>
    /// Maps the level to the power sprite name. Odd levels 1–9 give an empty name and even levels
    /// 2–10 give a name. Levels outside 1–10 have no key.
    /// </summary>
    private Dictionary<int, string> artifactLvToName = new Dictionary<int, string>()
    {
        {1,string.Empty},
        {2,"1001"},
        {3,string.Empty},
        {4,"2001"},
        {5,string.Empty},
        {6,"3001"},
        {7,string.Empty},
        {8,"4001"},
        {9,string.Empty},
        {10,"5001"}
    };

    public ArtifactLvUpDialogUI(GameObject parent, GameObject panelGo)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(panelGo, parent);
        lastLvSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "LastLv");
        nowLvSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "NowLv");
        grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
        newPowerLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NewPowerLabel");
        newPowerSprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "NewPower");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Button_Background"), HideUI);
    }

    private void HideUI(GameObject go)
    {
        // After this every field is null, so calling Show again throws a NullReferenceException.
        Object.Destroy(gameObject);
        gameObject = null;
        lastLvSprite = null;
        nowLvSprite = null;
        grid = null;
        newPowerSprite = null;
        newPowerLabel = null;
    }

    public void Show(ArtifactInfoData oldData, ArtifactInfoData newData)
    {
        lastLvSprite.spriteName = "shenqi_rank_" + oldData.level;
        // When isMax equals 2 the new rank sprite is fixed to rank 10 whatever newData.level says.
        if (newData.isMax == 2)
        {
            nowLvSprite.spriteName = "shenqi_rank_" + "10";
        }
        else
        {
            nowLvSprite.spriteName = "shenqi_rank_" + newData.level;
        }
        // The description is read for the old level, not the new one.
        GameClient.WeaponQualityItem cell = GameClient.game_client_.getWeaponQualityCell(oldData.level);
        newPowerLabel.text = cell.m_desc;
        if (newData.isMax == 2)
        {
            newPowerSprite.spriteName = "5001";
        }
        else if (artifactLvToName.ContainsKey(oldData.level + 1))
        {
            newPowerSprite.spriteName = artifactLvToName[newData.level];
        }

        // The bound comes from newData.Props, but oldData.Props and the grid children are read at
        // the same index, so both need at least as many entries.
        for (int i = 0; i < newData.Props.Count; i++)
        {
            ShowProp(grid.transform.GetChild(i).gameObject, oldData.Props[i].propIcon,
                oldData.Props[i].propName, oldData.Props[i].maxValue, newData.Props[i].maxValue, newData.isMax == 2);
        }
    }

    private void ShowProp(GameObject go, string iconName, string propName, float oldValue, float newValue, bool isMax)
    {
        UISprite icon = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_Property");
        UILabel name = TGCommonFunc.GetComponentByName<UILabel>(go, "name");
        UILabel cur = TGCommonFunc.GetComponentByName<UILabel>(go, "cur");
        UILabel next = TGCommonFunc.GetComponentByName<UILabel>(go, "next");
        UILabel add = TGCommonFunc.GetComponentByName<UILabel>(go, "add");
        icon.spriteName = iconName;
        // A fixed suffix is appended to every property name.
        name.text = propName + "上限";
        cur.text = oldValue.ToString();
        if (isMax)
        {
            // In the max state the next column shows fixed text and the increment is cleared.
            next.text = "极限";
            add.text = string.Empty;
        }
        else
        {
            next.text = newValue.ToString();
            // The increment is the plain difference: old 120 and new 150 give "(+30)".
            add.text = "(+" + (newValue - oldValue).ToString() + ")";
        }
    }
}
