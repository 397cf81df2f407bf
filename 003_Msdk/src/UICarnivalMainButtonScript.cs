/*
 * Drives a main-type tab button. setData takes the first sub-type list of the given data and uses
 * its first task for the icon, the title and the lock state. It also records how many days remain
 * until a locked type opens. refresh shows the red point when the type is unlocked and any of its
 * tasks is completed but unclaimed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICarnivalMainButtonScript
{
    public GameObject gameObject;
    private GameObject Spite_SelectBg;
    private UITexture Texture_Icon;
    private UILabel Label_Title;
    private UISprite Sprite_Lock;
    private UISprite Sprite_RedPoint;

    private Dictionary<int, List<CarnivalItemsData>> data;

    public int lastDay = 0;
    public bool unlocked = false;

    public UICarnivalMainButtonScript(GameObject obj)
    {
        gameObject = obj;
        Spite_SelectBg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Select");
        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Icon");
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Sprite_Lock = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Lock");
        Sprite_RedPoint = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedPoint");
    }

    public void setData(Dictionary<int, List<CarnivalItemsData>> _data)
    {
        data = _data;
        // Only the first entry is read; the loop breaks after it.
        foreach (var typedata in data)
        {
            // Loads the icon asynchronously and passes the target texture through to the callback.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("CarnivalSys/" + typedata.Value[0].MainTypeIcon, AssetType.AT_Texture, bundleCall, Texture_Icon);
            if (Label_Title != null)
            {
                Label_Title.text = typedata.Value[0].mainTypeTitle;
            }
            GameClient.ECarnivalTaskStatus state = CarnivalSysManager.getInstance().carnivalState(typedata.Value[0].id);
            if (Sprite_Lock != null)
            {
                Sprite_Lock.gameObject.SetActive(state == GameClient.ECarnivalTaskStatus.TaskNotReady);
            }
            this.unlocked = state != GameClient.ECarnivalTaskStatus.TaskNotReady;
            if (!unlocked)
            {
                // Days still to wait: startDay 5 with a day count of 3 gives 2.
                this.lastDay = typedata.Value[0].startDay - CarnivalSysManager.getInstance().days;
            }
            break;
        }
        refresh();
    }

    /// <summary>
    /// Ignores a failed load; otherwise shows the texture widget passed as the first parameter and
    /// assigns the texture to it.
    /// </summary>
    private void bundleCall(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        UITexture tex = _params[0] as UITexture;
        tex.gameObject.SetActive(true);
        Texture2D texture = obj as Texture2D;
        tex.mainTexture = texture;
        EldaRaCore.Log("Carnival_mainTexture name: " + tex.mainTexture + " / value: " + texture);
    }

    public Dictionary<int, List<CarnivalItemsData>> getData()
    {
        return data;
    }
    /// <summary>
    /// False disables the collider and shows the selection background, marking the selected tab;
    /// true reverses both.
    /// </summary>
    public bool btnEnabled
    {
        set
        {
            gameObject.GetComponent<BoxCollider2D>().enabled = value;
            Spite_SelectBg.SetActive(!value);
        }
    }

    /// <summary>
    /// A locked type never shows the red point. An unlocked one shows it on the first completed but
    /// unclaimed task found in any list.
    /// </summary>
    public void refresh()
    {
        if (unlocked == false)
        {
            Sprite_RedPoint.gameObject.SetActive(false);
            return;
        }
        foreach (var typedata in data)
        {
            for (int i = 0; i < typedata.Value.Count; i++)
            {
                GameClient.ECarnivalTaskStatus state = CarnivalSysManager.getInstance().carnivalState(typedata.Value[i].id);
                if (state == GameClient.ECarnivalTaskStatus.TaskHadComplish)
                {
                    Sprite_RedPoint.gameObject.SetActive(true);
                    return;
                }
            }
        }
        Sprite_RedPoint.gameObject.SetActive(false);
    }
}
