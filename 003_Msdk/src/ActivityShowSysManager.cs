/*
 * Keeps one lazily created manager for the activity show panel. Whether the feature is open is
 * fixed at construction from the activity index entry for the rank activity type. show
 * instantiates the panel under the UI camera once, then reuses it. The reward flag depends only on
 * whether show has run.
 */
using UnityEngine;
using DataTable;
using System;

public class ActivityShowSysManager
{
    static ActivityShowSysManager instance;
    GameObject gameObject;
    UITexture Texture_Show;

    //是否还有未领取的奖励
    bool showOver = false;
    bool open = true;


    public ActivityShowSysManager()
    {
        if (instance != null)
        {
            // A second construction throws, so the instance should only be obtained through
            // getInstance.
            throw new Exception();
        }

        open = true;
        GameClient.SActivityIndexItem item = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(GameClient.ActivityType.ActivityType_ActivityRank);

        if (item != null)
        {
            // With no index entry, open stays true; an entry with activity_show_ 0 gives false,
            // and 1 gives true.
            open = item.activity_show_ == 1;
        }
    }

    public static ActivityShowSysManager getInstance()
    {
        if (instance == null)
        {
            instance = new ActivityShowSysManager();
        }
        return instance;
    }

    public void show()
    {
        if (gameObject == null)
        {
            GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
            // The panel is instantiated only on the first show, or on the first show after
            // Destroy.
            gameObject = PubMethod.GetInstanceGObyPath("ActivityShowSys/ActivityShowPanel", uiCameraGo);
        }
        gameObject.SetActive(true);

        // The texture lookup and assignment repeat on every show, including when the panel is
        // reused.
        Texture_Show = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Show");
        Texture_Show.mainTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>("ActivityShowSys/ActivityShow_1");

        showOver = true;

    }

    public void hide()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
        
    }

    public void Destroy()
    {
        Texture_Show = null;
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    public  bool opened()
    {
        return open;
    }

    public bool haveReward()
    {

        // Returns true until show has run once; hide and Destroy never reset showOver, so it stays
        // false after that.
        if (showOver)
        {
            return false;
        }
        return true;
    }

}
