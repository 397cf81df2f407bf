/*
 * Wraps one main-category tab button. setData keeps the goals grouped by second type and titles
 * the tab from the first goal. btnEnabled recolours the title to mark the selected tab, and
 * refresh shows the red dot when any goal in the tab can be claimed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRegressPackMainButtonScript
{
    public GameObject gameObject;

    UILabel Label_Title;
    UISprite Sprite_RedPoint;

    Dictionary<int, List<RegressPackItemsData>> data;

	public UIRegressPackMainButtonScript(GameObject obj) 
	{
        gameObject = obj;

        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedPoint");
	}

    public void setData(Dictionary<int, List<RegressPackItemsData>> _data)
    {
        data = _data;

        // With no title label in the prefab, titling is skipped, but the data is still kept for
        // getData.
        if (Label_Title == null)
        {
            return;
        }

        // Only the first list as enumerated is read, and its first goal supplies the tab title.
        foreach (KeyValuePair<int, List<RegressPackItemsData>> _val in data)
        {
            Label_Title.text = _val.Value[0].mainTypeTitle;
            break;
        }
    }

    public Dictionary<int, List<RegressPackItemsData>> getData()
    {
        return data;
    }

    public bool btnEnabled
    {
        set
        {
            gameObject.GetComponent<UIButton>().isEnabled = value;

            if (Label_Title == null)
            {
                return;
            }

            // The panel disables the selected tab, so white marks the current tab and the pink
            // tone (about 0.81, 0.46, 0.68) marks the others.
            if (!gameObject.GetComponent<UIButton>().isEnabled)
            {
                Label_Title.color = Color.white;
            }
            else
            {
                Label_Title.color = new Color(206.0f / 255.0f, 117.0f / 255.0f, 174.0f / 255.0f);
            }
        }
    }

    public void refresh()
    {
        // 检测是否有新的完成目标
        foreach (KeyValuePair<int, List<RegressPackItemsData>> _val in data)
        {
            for(int n = 0 , maxnum = _val.Value.Count; n< maxnum; n++)
            {
                Int32 typeid = (Int32)_val.Value[n].id;
                // Goals with no client entry are skipped. The first goal in state 1 turns the dot
                // on and ends the search, and the dot is hidden only when none qualify.
                if( !GameClient.game_client_.backflow_datas_.ContainsKey((byte)typeid) )
                {
                    continue;
                }
                if ( GameClient.game_client_.backflow_datas_[(byte)typeid].state_ == 1)
                {
                    Sprite_RedPoint.gameObject.SetActive(true);
                    return;
                }
                    
            }
        }

        Sprite_RedPoint.gameObject.SetActive(false);
    }
}
