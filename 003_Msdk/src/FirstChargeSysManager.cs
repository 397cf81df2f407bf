/*
 * Drives the first-charge reward panel: loading it, filling it with the rewards for the current
 * reward id, and switching its recharge and claim buttons to match the activity state the server
 * reports. show() loads the panel asynchronously, then asks the server for data; the server's
 * reply arrives as an event through HandleMessage and rebuilds the item row and the buttons.
 * Clicking claim sends a request whose answer comes back through the same event path. The status
 * and reward id are kept between calls, so later refreshes reuse the last values the server sent.
 */
using System;
using System.Collections.Generic;


using UnityEngine;

public class FirstChargeSysManager : IEventHandler
{
    const string m_btnCanClickSpr = "button1";
    const string m_btnNoClickSpr = "button1_0";

    /// <summary>
    /// Single shared manager; the constructor throws if a second one is created, so callers must go
    /// through getInstance.
    /// </summary>
    static FirstChargeSysManager instance = null;
    public static FirstChargeSysManager getInstance()
    {
        if (instance == null)
        {
            instance = new FirstChargeSysManager();
        }
        return instance;
    }
    
    GameObject gameObject;
    UIButton Button_Close;
    UIButton Button_Charge;
    UIButton Button_Get;
    GameObject Con_Items;
    List<ItemNormalData> items = null;

    EFirstChargeStatus m_status;
    int m_rewardID = 1;
    GameClient.SFirstChargeActivityAward serverData = new GameClient.SFirstChargeActivityAward();

    public FirstChargeSysManager()
    {
        if (instance != null)
        {
            throw new System.Exception("单例啊啊啊啊啊啊啊啊啊啊啊啊!!!!!!!!!!!!!");
        }
        // Registers for three event main types, but HandleMessage acts only on FromServer events
        // and ignores the other two.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer,
                                                            EventMainType.GuideEvent,
                                                            EventMainType.ChangeSys);
    }

    void init()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("FirstChargeSys/FirstChargePanel", parent);

        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Button_Charge = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Charge");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Con_Items = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Items");

        TGCommonFunc.AddBtnMsg(Button_Close.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(Button_Charge.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick);

        //hide
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the panel from an already-loaded asset. Button and container lookups must succeed
    /// here, because later methods use these fields without null checks.
    /// </summary>
    void InitByBundle(UnityEngine.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        gameObject = UnityEngine.Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(gameObject, EldaRaCore.GetIntance().GetUICameraGO());

        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Button_Charge = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Charge");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Con_Items = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Items");

        TGCommonFunc.AddBtnMsg(Button_Close.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(Button_Charge.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick);

        //hide
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each server command carries its arguments in a fixed order in m_paraList. For the award
    /// command they are state, size and reward list; for the data command they are state and reward
    /// id. The casts assume exactly these types.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData svrData = evt.Para as FromServerData;
            if (svrData.m_cmd == "handlePlayerFirstChargeAward")
            {
                handlePlayerFirstChargeAward((int)svrData.m_paraList[0], (int)svrData.m_paraList[1],
                                             (List<GameClient.PlayerReward>)svrData.m_paraList[2]);
                return true;
            }
            else if (svrData.m_cmd == "handlePlayerFirstChargeData")
            {
                handlePlayerFirstChargeData((int)svrData.m_paraList[0], (int)svrData.m_paraList[1]);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Must list the same commands that HandleMessage handles, so the event manager routes only
    /// these two to this handler.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData svrData = evt.Para as FromServerData;
            if (svrData.m_cmd == "handlePlayerFirstChargeAward" || svrData.m_cmd == "handlePlayerFirstChargeData")
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only while the player's stored first-charge state is Awarding, meaning a reward is
    /// waiting to be claimed.
    /// </summary>
    public bool CheckShowRedTips()
    {
        return GameClient.game_client_.player_.first_charge_state_ == (int)EFirstChargeStatus.EFirstChargeStatus_Awarding;
    }

    /// <summary>
    /// Reply to the claim request. Awarding after a claim means the claim did not go through, so it
    /// shows a failure flash. Over means it succeeded, so the returned rewards are shown in a
    /// reward box.
    /// </summary>
    void handlePlayerFirstChargeAward(int state, int size, List<GameClient.PlayerReward> reward_list)
    {
        m_status = (EFirstChargeStatus)state;
        if (m_status == EFirstChargeStatus.EFirstChargeStatus_Closed)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("当前活动已关闭！");
        }
        else if (m_status == EFirstChargeStatus.EFirstChargeStatus_Awarding)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("领取失败！");
        }
        else if (m_status == EFirstChargeStatus.EFirstChargeStatus_Over)
        {
            List<ItemNormalData> rewards = PubMethod.GetItemNormalDataList(reward_list, false, string.Empty);
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, false, null);
        }
        refreshButtonState();
    }

    /// <summary>
    /// Reply to the data request sent from BundleShow. A Closed state hides the panel without
    /// rebuilding anything.
    /// </summary>
    void handlePlayerFirstChargeData(int state, int id)
    {
        m_status = (EFirstChargeStatus)state;

        if (m_status == EFirstChargeStatus.EFirstChargeStatus_Closed)
        {
            Hide();
            return;
        }

        // An id of -1 keeps the previous reward id (1 at start), so the item row still has
        // something to show.
        if (id != -1)
        {
            m_rewardID = id;
        }
        addItems(m_rewardID);
        refreshButtonState();
    }

    void buttonClick(GameObject btn)
    {
        if (btn == Button_Close.gameObject)
        {
            Hide();
        }
        else if (btn == Button_Charge.gameObject)
        {
            Hide();
            GoCallPay();
        }
        else if (btn == Button_Get.gameObject)
        {
            // Claiming only sends the command; the buttons change once
            // handlePlayerFirstChargeAward arrives.
            EldaRaCore.HandleGMCmd("getFirstChargeReward");
        }
    }

    void GoCallPay()
    {
        // Falls back to an empty role name when no player object exists; the role id is still
        // looked up from the local client id.
        string roleName = string.Empty;
        if (GameClient.game_client_.player_ != null)
        {
            roleName = GameClient.game_client_.player_.playerName_;
        }

        long roleID = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
        Msdk.WGPlatform.Instance.CallPay(roleName, roleID.ToString());
    }
    
    /// <summary>
    /// Maps the pressed child back to its index in Con_Items and uses that index into items. This
    /// relies on the children being in the same order as the list that addItems built.
    /// </summary>
    void showTips(GameObject btn)
	{
		for (int i = 0; i < Con_Items.transform.childCount; i ++)
		{
			if (Con_Items.transform.GetChild(i).gameObject == btn)
			{
				CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), items[i], btn.transform.position, new Vector3(-100, 0, 0), true);
				break;
			}
		}
	}

	void hideTips(GameObject btn)
	{
		CommonTipsManager.getInstance().hideTips();
	}



    /// <summary>
    /// Destroys the panel and releases its resources. It always clears the panel's asset bundle,
    /// even when no panel exists.
    /// </summary>
    public void destroy()
    {
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);

            //出口放这里是为了保证万无一失
            LobbySceneMgr.GetInstance().ShowSceneFake(false);
        }
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FirstChargeSys/FirstChargePanel");
    }

    public void show()
    {
        // Loading is asynchronous, so the panel appears only when BundleShow runs; a null result
        // leaves the panel hidden.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("FirstChargeSys/FirstChargePanel", AssetType.AT_Ui, BundleShow);
    }

    void BundleShow(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        // Reuses the existing panel on later calls and only builds one from the bundle the first
        // time.
        if (gameObject == null)
        {
            InitByBundle(obj);
        }

        //向服务器请求数据
        EldaRaCore.HandleGMCmd("getFirstChargeData");

        //init button                        
        Button_Charge.gameObject.SetActive(false);
        Button_Get.gameObject.SetActive (false);

        gameObject.SetActive(true);

        LobbySceneMgr.GetInstance().ShowSceneFake(true);


    }

    /// <summary>
    /// Safe to call before the panel exists; it still turns off the scene fake that BundleShow
    /// turned on.
    /// </summary>
    public void Hide()
    {
        if (gameObject)
        {
            gameObject.SetActive(false);
        }
        LobbySceneMgr.GetInstance().ShowSceneFake(false);
    }

    /// <summary>
    /// Rebuilds the reward row from scratch: it removes old children, clears items, then adds one
    /// prefab per reward.
    /// </summary>
    void addItems(int id)
    {
        if (Con_Items != null)
        {
            for (int i = 0; i < Con_Items.transform.childCount; i++)
            {
                GameObject.Destroy(Con_Items.transform.GetChild(i).gameObject);
            }
            FirstChargeData firstChargeData = GetFirstChargeById(id);

            if (firstChargeData == null)
            {
                // Logs the missing id and leaves the row empty.
                EldaRaCore.LogError("表中没有奖励数据     id：" + id);
                return;
            }

            if (items == null)
            {
                items = new List<ItemNormalData>();
            }
            items.Clear();
            for (int i = 0; i < firstChargeData.items.Count; ++i)
            {
                GameObject rewardItemPrefab = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Items);
                // Naming each prefab by its index and spacing prefabs 120 units apart on x puts,
                // for example, the third reward (i = 2) at x = 240.
                rewardItemPrefab.name = i.ToString();
                rewardItemPrefab.transform.localPosition = new Vector3(i * 120f, 0f, 0f);

                ItemNormalUI rewardItemUI = new ItemNormalUI(rewardItemPrefab);

                ItemNormalData data = PubMethod.GetItemNormalData(firstChargeData.items[i], false, "Plan1");
                items.Add(data);
                rewardItemUI.Show(data, string.Empty);
                rewardItemUI.nameShow = false;

                GameObject fxbtn = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_Rewarditem_SwapLight", rewardItemPrefab);
                if (fxbtn != null)
                {
                    ParticleRenderQSetter Set = fxbtn.GetComponent<ParticleRenderQSetter>();
                    UISprite sprite = TGCommonFunc.GetComponentByName<UISprite>(rewardItemPrefab, "Sprite_ItemIcon");
                    Set.m_useSprite = sprite;
                }
                

                // Pressing an item shows its tip and releasing it hides the tip.
                TGCommonFunc.AddBtnMsg(rewardItemPrefab, showTips, UIButtonMsg.Trigger.OnPress);
                TGCommonFunc.AddBtnMsg(rewardItemPrefab, hideTips, UIButtonMsg.Trigger.OnRelease);
            }
        }
    }

    /// <summary>
    /// Maps status to buttons. Closed shows a disabled recharge button; Running shows an enabled
    /// recharge button; Awarding shows an enabled claim button; Over shows a disabled claim button.
    /// Only one of the two buttons is visible at a time.
    /// </summary>
    void refreshButtonState()
    {
        if (gameObject != null)
        {
            if (m_status == EFirstChargeStatus.EFirstChargeStatus_Closed)
            {
                Button_Charge.gameObject.SetActive(true);
                Button_Charge.isEnabled = false;

                Button_Get.gameObject.SetActive(false);
            }
            else if (m_status == EFirstChargeStatus.EFirstChargeStatus_Running)
            {
                Button_Charge.gameObject.SetActive(true);
                Button_Charge.isEnabled = true;

                Button_Get.gameObject.SetActive(false);

            }
            else if (m_status == EFirstChargeStatus.EFirstChargeStatus_Awarding)
            {
                Button_Get.gameObject.SetActive(true);
                Button_Get.isEnabled = true;

                Button_Charge.gameObject.SetActive(false);
            }
            else if (m_status == EFirstChargeStatus.EFirstChargeStatus_Over)
            {
                Button_Get.gameObject.SetActive(true);
                Button_Get.isEnabled = false;

                Button_Charge.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Copies the server's item id and reward list into a new FirstChargeData.
    /// </summary>
    public FirstChargeData GetFirstChargeData(GameClient.SFirstChargeActivityAward serverData)
    {
        FirstChargeData data = new FirstChargeData()
        {
            id = serverData.item_id_,
            items = serverData.getRewards(),
        };

        return data;
    }
    public FirstChargeData GetFirstChargeById(int id)
    {
        FirstChargeData firscharge = new FirstChargeData();
        // Overwrites the serverData field with the record for this id on each lookup.
        serverData = GameClient.getFirstChargeActivityAwardItemData(id);
        firscharge = GetFirstChargeData(serverData);
        return firscharge;
    }

    /// <summary>
    /// Redraws the items and buttons from the stored reward id and status, but only while the panel
    /// exists and is active. It returns whether a redraw happened.
    /// </summary>
    public bool FirstChangeHotUpdate()
    {
        bool bVale = false;
        if (gameObject != null && gameObject.activeSelf)
        {
            addItems(m_rewardID);
            refreshButtonState();

            bVale = true;
        }
        return bVale;
    }

}

/// <summary>
/// Holds one reward entry: an id and its list of player rewards.
/// </summary>
public class FirstChargeData
{
    public int id;
    public List<GameClient.PlayerReward> items;

    public FirstChargeData()
    {
        // Starts with an empty list, so a new instance never has a null items list.
        items = new List<GameClient.PlayerReward>();
    }
}
