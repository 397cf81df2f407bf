/*
 * Drives one second-level button of the regress pack. It holds a list of entries, takes its title
 * from the first entry, and shows a red point when an entry's backflow record has state_ 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRegressPackSecondButtonScript
{
	public GameObject gameObject;
	UILabel Label_Title;
	UISprite Sprite_RedPoint;

    public UIRegressPackSecondButtonScript(GameObject obj)
    {
		init (obj);
    }
	
    void init(GameObject obj)
    {
		gameObject = obj;
		Label_Title = TGCommonFunc.GetComponentByName<UILabel> (gameObject, "Label_Title");
		Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite> (gameObject, "Sprite_RedPoint");

    }

    //设置数据
    List<RegressPackItemsData> data;
    /// <summary>
    /// The list must be non-empty, since the title comes from element 0. refresh runs right after.
    /// </summary>
    public void setData(List<RegressPackItemsData> _data)
    {
        data = _data;
		Label_Title.text = data[0].scecondTypeTitle;
        refresh();       
    }

    /// <summary>
    /// Entries with no items take the rewards_ of the backflow record whose byte key matches their
    /// id, filling the stored list in place. Entries without a record stay empty.
    /// </summary>
    public List<RegressPackItemsData> getData()
    {
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].items.Count == 0 && GameClient.game_client_.backflow_datas_.ContainsKey((byte)data[i].id))
            {
                data[i].items = GameClient.game_client_.backflow_datas_[(byte)data[i].id].rewards_;

            }
        }
        return data;
    }

    //是否启用此按钮
    public bool btnEnabled
    {
        // Turns the UIButton on or off and switches the title between two fixed colours. Missing
        // parts are skipped.
        set
        {
			if(gameObject!=null && gameObject.GetComponent<UIButton>()!=null)
			gameObject.GetComponent<UIButton>().isEnabled=value;
			if(Label_Title!=null)
			{
				Label_Title.color=value?(new Color(0.8117647f,0.99215686f,0.972549f,1)):new Color(0.3882353f,0.09411765f,0.34901962f,1);
			}
        }
    }
    public void refresh()
    {
		// Stops at the first entry whose record has state_ 1. Ids are cast to byte before each
		// lookup.
		for (int i = 0; i < data.Count; i++) {
			if(GameClient.game_client_.backflow_datas_.ContainsKey((byte)data[i].id)&&GameClient.game_client_.backflow_datas_[(byte)data[i].id].state_==1)
			{
				Sprite_RedPoint.gameObject.SetActive(true);
				return;
			}
		}
		Sprite_RedPoint.gameObject.SetActive(false);
    }
}
