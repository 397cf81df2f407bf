/*
 * Tracks the server state of a doubled-reward activity and shows a panel listing its reward items
 * with a countdown. The constructor registers for events and issues getDropDoubleState.
 * HandleMessage stores the open flag, the remaining seconds, a receive timestamp and the activity
 * id from handlePlayerDropDoubleState. show lazily loads the activity row and builds the panel.
 * UpdateSys, when called, refreshes the countdown through realTotalPassTime.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;
public class RewardDoubleSysManager : IEventHandler
{
    private static RewardDoubleSysManager instance;
    private GameObject gameObject = null;
    private GameObject camera = null;
    private UIButton Button_Go;
    private UITexture Texture_Title;
    private UILabel Label_Description;
    private UILabel Label_Time;
    private GameObject Con_Items = null;

    /// <summary>
    /// Parallel to Con_Items' children in creation order, so showTips can use a child index to find
    /// the item data.
    /// </summary>
    private List<ItemNormalData> items = null;
    /// <summary>
    /// Stays -1 until the server state arrives.
    /// </summary>
    private int currentActivityId = -1;
    private RewardDoubleItemData data;
    private long leftTime;
    /// <summary>
    /// Unscaled time when leftTime was received, so the countdown ignores time scale and pauses.
    /// </summary>
    private float getDataTimeStamp;
    private bool hadGet = false;
    private bool isOpenSys = false;

    public RewardDoubleSysManager()
    {
        // Guards the singleton; getInstance is the intended way in.
        if (instance != null)
        {
            throw new Exception("单例啊大哥哥哥哥哥哥哥哥哥哥哥");
        }
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer,EventMainType.GuideEvent,EventMainType.ChangeSys });
        EldaRaCore.HandleGMCmd("getDropDoubleState");
    }

    public static RewardDoubleSysManager getInstance()
    {
        if (instance == null)
        {
            instance = new RewardDoubleSysManager();
        }
        return instance;
    }

    /// <summary>
    /// Looks up the activity row for the current id; data stays null if the table is missing.
    /// </summary>
    private void initData()
    {
        RewardDoubleItemsDataMap map = TGLocalDataManager.getInstance().GetDataMap<RewardDoubleItemsDataMap>();
        if (null != map)
        {
            data = map.getItemByID(currentActivityId);
        }
    }

    void initUI()
    {
        camera = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("RewardDoubleSys/RewardDoublePanel", camera);
        Texture_Title = TGCommonFunc.GetComponentByName<UITexture>(gameObject,"Texture_Title");
        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(gameObject,"Button_Go");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"Label_Description");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject,"Label_Time");
        Con_Items = TGCommonFunc.GetGameObjectByName(gameObject,"Con_Items");
        TGCommonFunc.AddBtnMsg(Button_Go.gameObject, buttonClick,UIButtonMsg.Trigger.OnClick,AudioType.WindowOpenOrClose);
        // The panel starts hidden; show activates it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Expected payload: [0] int open flag (1 = open), [1] long remaining seconds, [2] int activity
    /// id. The method always returns false.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            if (serverData.m_cmd == "handlePlayerDropDoubleState")
            {
                List<object> list = serverData.m_paraList;
                isOpenSys = (int)list[0] == 1;
                // A non-positive remaining time counts as already collected, which turns
                // IsOpenHint off.
                hadGet = (long)list[1] <= 0;
                leftTime = (long)list[1];
                getDataTimeStamp = Time.unscaledTime;
                currentActivityId = (int)list[2];
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }

    void buttonClick(GameObject btn)
    {
        if (btn == Button_Go.gameObject)
        {
            gameObject.SetActive(false);
            bool open = false;
            string mess = string.Empty;
            // Tries each configured jump target in order and stops at the first one for which
            // ChangeSysCheckOpen returns an empty message.
            for (int i = 0; i < data.jumpSys.Count; i ++)
            {
                mess = PubMethod.ChangeSysCheckOpen(data.jumpSys[i]);
                if (!string.IsNullOrEmpty(mess))
                {
                    continue;
                }
                open = true;
                break;
            }
            if (!open)
            {
                // With one target the player sees that target's own refusal message; with several,
                // a generic text is shown instead.
                PublicDialogSys.GetInstance().ShowFlashDialog((data.jumpSys.Count > 1) ? "系统未开启" : mess);
            }
        }
    }

    /// <summary>
    /// Finds which child was pressed and shows tips for the item at the same index.
    /// </summary>
    void showTips(GameObject btn)
    {
        for (int i = 0; i < Con_Items.transform.childCount; i ++)
        {
            if (Con_Items.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(camera,items[i],btn);
                break;
            }
        }
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// data is loaded only once, so a later change of currentActivityId does not reload the row.
    /// </summary>
    public void show()
    {
        if (data == null)
        {
            initData();
        }
        if (gameObject == null)
        {
            initUI();
        }
        gameObject.SetActive(true);
        Label_Description.text = data.description;
        Label_Time.text = "活动倒计时:";
        Texture_Title.mainTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UnityEngine.Texture>("RewardDoubleSys/" + data.image);
        addItems(data);
    }

    /// <summary>
    /// Destroy is deferred, so the old children still exist during this frame while new ones are
    /// added.
    /// </summary>
    void addItems(RewardDoubleItemData data)
    {
        for (int i = 0; i < Con_Items.transform.childCount; i ++)
        {
            UnityEngine.Object.Destroy(Con_Items.transform.GetChild(i).gameObject);
        }
        if (items == null)
        {
            items = new List<ItemNormalData>();
        }
        items.Clear();
        for (int i = 0; i < data.items.Count; i ++)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Items);
            go.name = i.ToString();
            // Items are spaced 120 units apart along x, e.g. the third item sits at x = 240.
            go.transform.localPosition = new Vector3(i * 120,0,0);
            ItemNormalUI ui = new ItemNormalUI(go);
            ItemNormalData itemData = PubMethod.GetItemNormalData(data.items[i],false,"Plan1");
            items.Add(itemData);
            ui.Show(itemData);
            ui.nameShow = false;
            // Pressing an item shows its tip and releasing hides it.
            TGCommonFunc.AddBtnMsg(go,showTips,UIButtonMsg.Trigger.OnPress,AudioType.WindowOpenOrClose);
            TGCommonFunc.AddBtnMsg(go,hideTips,UIButtonMsg.Trigger.OnRelease,AudioType.WindowOpenOrClose);
        }
    }

    /// <summary>
    /// Remaining seconds now: leftTime minus whole seconds elapsed since receipt, e.g. 3700
    /// received 100 s ago gives 3600.
    /// </summary>
    public long realTotalPassTime
    {
        get
        {
            return leftTime - (long)(Time.unscaledTime - getDataTimeStamp);
        }
    }

    public void UpdateSys()
    {
        if (gameObject != null)
        {
            // Splits the remaining seconds into hours, minutes and seconds; 3725 shows 1时2分5秒.
            Label_Time.text = "活动倒计时:" + realTotalPassTime / 3600 + "时" + realTotalPassTime / 60 % 60 + "分" + realTotalPassTime % 60 + "秒";
        }
    }

    public void DestorySys()
    {
        if (gameObject == null)
        {
            return;
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    public bool IsOpenHint()
    {
        return !hadGet;
    }

    public bool Opend()
    {
        return isOpenSys;
    }
}
