/*
 * Wraps an existing second-level tab button of the carnival panel. setData takes the task entries
 * for this tab, shows the first entry's scecondTypeTitle and refreshes the red dot. btnEnabled
 * toggles the UIButton and switches the title between two colours.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using ProtoTable;

public class UIFestiCarnivalSecondButtonScript
{
    public GameObject gameObject;

    UILabel Label_Title;
    UISprite Sprite_RedPoint;

    List<FestiCarnivalItemsData> data;

    public UIFestiCarnivalSecondButtonScript(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedPoint");
    }

    public void setData(List<FestiCarnivalItemsData> _data)
    {
        data = _data;
        // The list must be non-empty, because indexing an empty List throws
        // ArgumentOutOfRangeException.
        Label_Title.text = data[0].scecondTypeTitle;
        refresh();
    }

    public List<FestiCarnivalItemsData> getData()
    {
        return data;
    }

    public bool btnEnabled
    {
        set
        {
            if((gameObject != null) && (gameObject.GetComponent<UIButton>()!= null))
            {
              gameObject.GetComponent<UIButton>().isEnabled = value;
            }
            if(Label_Title != null)
            {
                // Enabled tabs get a light title colour, and disabled tabs a dark one.
                Label_Title.color = value ? new Color(207f/255f,253f/255f,248f/255f) : new Color(99f/255f,24f/255f,89f/255f);
            }
        }
    }

    /// <summary>
    /// 刷新红点信息，每个节日种类的二级标签存在多种节日任务条目。
    /// 只要一个任务条目可以领奖，则该等级的标签红点出现
    /// </summary>
    public void refresh()
    {
        for (int i = 0; i < data.Count; i++)
        {
            ECarnivalTaskStatus state = FestiCarnivalSysManager.getInstance().carnivalState(data[i].id);
            if (state == ECarnivalTaskStatus.CANREWARD)
            {
                Sprite_RedPoint.gameObject.SetActive(true);
                return;
            }
            else
            {
                continue;
            }
        }
        // This is reached only when no entry is CANREWARD, which includes an empty list.
        Sprite_RedPoint.gameObject.SetActive(false);
    }
}
