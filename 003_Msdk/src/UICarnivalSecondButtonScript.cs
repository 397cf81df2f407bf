/*
 * Wraps one second-level button object. setData stores its item list and titles the button from
 * the first entry. refresh shows the red point when any of its items is complete, and btnEnabled
 * switches the button's state and title colour.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class UICarnivalSecondButtonScript
{
    public GameObject gameObject;

    private UILabel Label_Title;
    private UISprite Sprite_RedPoint;

    private List<CarnivalItemsData> data;

    public UICarnivalSecondButtonScript(GameObject obj)
    {
        init(obj);
    }

    private void init(GameObject obj)
    {
        gameObject = obj;
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedPoint");
    }

    public void setData(List<CarnivalItemsData> _data)
    {
        data = _data;
        // The title comes from the first entry, so an empty list throws here.
        Label_Title.text = data[0].scecondTypeTitle;
        refresh();
    }

    public List<CarnivalItemsData> getData()
    {
        return data;
    }

    public bool btnEnabled
    {
        set
        {
            if(gameObject != null && gameObject.GetComponent<UIButton>() != null)
            {
                gameObject.GetComponent<UIButton>().isEnabled = value;
            }
            if(Label_Title != null)
            {
                // Enabled buttons get the light cyan title; disabled ones, marking the selected
                // button, get blue.
                Label_Title.color = value ? new Color(207f / 255.0f, 253.0f / 255.0f, 248.0f / 255.0f) : new Color(0.2f,0.2f,1);
            }
        }
    }

    public void refresh()
    {
        // The red point turns on at the first item reported as Complete and the method returns
        // early; it turns off only when no item is Complete.
        for (int i = 0; i < data.Count; i++)
        {
            ECarnivalTaskStatus temp = CarnivalSysManager.getInstance().carnivalState(data[i].id);
            if (temp == ECarnivalTaskStatus.ECTaskStatus_Complete)
            {
                Sprite_RedPoint.gameObject.SetActive(true);
                return;
            }
        }
        Sprite_RedPoint.gameObject.SetActive(false);
    }
}
