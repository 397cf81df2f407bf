/*
 * Builds and drives the carnival window. The constructor places the panel prefab under the UI
 * camera object, finds its widgets, wires the three fixed buttons, then creates one main button
 * per top-level entry of GameClient.getCarnivalItemDatas. Every click goes through buttonClick.
 * Depending on the button, it exits, shows an explanation, or swaps the shared Con_SecondPanel
 * container between the item panel and the reward panel. One frame after the buttons are built, a
 * coroutine resets the scroll view and auto-clicks the first main button. The owner's update and
 * refresh calls are forwarded only to whichever sub-panel is currently active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using ProtoBuf;
using Table;

public class UICarnivalPanelScript
{
    /// <summary>
    /// Root instance of the panel prefab; destroy removes it, and the sub-panels with it, because
    /// they are created beneath Con_SecondPanel inside it.
    /// </summary>
    public GameObject gameObject;

    public UISpriteLabel Sprite_Day;

    private UILabel Label_Countdown;
    private UIButton Button_Close;
    private UIButton Button_Tips;
    private UIButton Button_Target;

    private UIScrollView ScrollView_MainButton;
    private UIGrid Grid_MainButton;
    /// <summary>
    /// One wrapper per child created in Grid_MainButton, in creation order; buttonClick matches
    /// clicks against these by GameObject identity.
    /// </summary>
    private List<UICarnivalMainButtonScript> mainButtons;

    private GameObject Con_SecondPanel;
    /// <summary>
    /// Both sub-panels are created lazily under Con_SecondPanel on first use and then reused; the
    /// show methods keep at most one of them active.
    /// </summary>
    private UICarnivalItemPanelScript carnivalItemPanel;
    private UICarnivalRewardPanelScript carnivalRewardPanel;

    public UICarnivalPanelScript()
    {
        init();
    }

    /// <summary>
    /// The grid is looked up under the scroll view, so the scroll view must be found first;
    /// initMainButtons runs last because it needs Grid_MainButton and registers buttonClick on each
    /// new button.
    /// </summary>
    private void init()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(CarnivalSysManager.getInstance().prefabGoDict["CarnivalSys/CarnivalPanel"], parent);
        Con_SecondPanel = TGCommonFunc.GetGameObjectByName(gameObject, "Con_SecondPanel");
        Sprite_Day = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "Sprite_Day");
        Label_Countdown = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Countdown");
        ScrollView_MainButton = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ScrollView_MainButton");
        Grid_MainButton = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_MainButton.gameObject, "Grid");

        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Button_Tips = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Tips");
        Button_Target = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Target");
        TGCommonFunc.AddBtnMsg(Button_Target.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Close.gameObject, buttonClick);
        TGCommonFunc.AddBtnMsg(Button_Tips.gameObject, buttonClick);

        initMainButtons();
    }

    public void update()
    {
        int day = 0;
        // partyOverTime is truncated to int and formatted into the countdown text; the value
        // returned through the out parameter is shown separately on Sprite_Day.
        Label_Countdown.text = PubMethod.GetTimeDesBySecondsWithoutDay((int)CarnivalSysManager.getInstance().partyOverTime,out day);
        Sprite_Day.LabelText = day.ToString();
        Sprite_Day.Refresh = true;

        // The reward panel's own countdown is updated only while that panel exists and is visible.
        if (carnivalRewardPanel != null && carnivalRewardPanel.gameObject.activeSelf) 
        {
            carnivalRewardPanel.update();
        }
    }

    /// <summary>
    /// Shared click handler for the three fixed buttons and every main button; the fixed buttons
    /// are checked first, and anything else is treated as a possible main button.
    /// </summary>
    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Target.gameObject)
        {
            // With the reward view shown, no category counts as selected, so every main button is
            // re-enabled before the swap.
            for (int i = 0; i < mainButtons.Count; i++)
            {
                mainButtons[i].btnEnabled = true;
            }
            showCarnivalReward();
        }
        else if (btn == Button_Close.gameObject)
        {
            CarnivalSysManager.getInstance().Exit();
        }
        else if (btn == Button_Tips.gameObject)
        {
            NPCWordInstructionDialog.GetInstance().ShowExplain("Carnival", null);
        }
        else 
        {
            // First pass: a click on a locked button only flashes the remaining-days message and
            // returns before any selection or panel state changes.
            for (int i = 0; i < mainButtons.Count; i++)
            {
                if (btn == mainButtons[i].gameObject)
                {
                    if (!mainButtons[i].unlocked)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("还有" + mainButtons[i].lastDay + "天开启");
                        return;
                    }
                }
            }
            // Second pass: the clicked button opens its items and is disabled to mark it selected,
            // while all others are enabled; a click matching no main button just enables them all.
            for (int i = 0; i < mainButtons.Count; i++)
            {
                if (btn == mainButtons[i].gameObject)
                {
                    showCarnivalByMainType(mainButtons[i]);
                }
                mainButtons[i].btnEnabled = btn == mainButtons[i].gameObject ? false : true;
            }
        }
    }

    /// <summary>
    /// Rebuilds the main buttons from scratch. It is called from the constructor but is also
    /// public, so it can rebuild later.
    /// </summary>
    public void initMainButtons()
    {
        if (mainButtons == null)
        {
            mainButtons = new List<UICarnivalMainButtonScript>();
        }
        if (Grid_MainButton != null)
        {
            for (int i = 0; i < Grid_MainButton.transform.childCount; i++)
            {
                // Object.Destroy is deferred to the end of the frame, so childCount stays fixed
                // during this loop and indexing by i visits every old child.
                Object.Destroy(Grid_MainButton.transform.GetChild(i).gameObject);
            }
        }
        mainButtons.Clear();
        // The loop runs only when a freshly built map returns non-null getDatas(), but the entries
        // themselves are read from GameClient.getCarnivalItemDatas. Each outer entry becomes one
        // button, and each inner entry becomes a list stored under the same key.
        CarnivalItemsDataMap data = new CarnivalItemsDataMap();
        if (data != null && data.getDatas() != null)
        {
            foreach (KeyValuePair<int, Dictionary<int, List<SCarnivalItemsData>>> values in GameClient.getCarnivalItemDatas())
            {
                // Without a grid, no buttons are created, although the repositioning coroutine is
                // still started.
                if (Grid_MainButton == null)
                {
                    break;
                }
                GameObject mainButton = PubMethod.GetInstanceGobyPrefab(CarnivalSysManager.getInstance().prefabGoDict["CarnivalSys/CarnivalMainButton"], Grid_MainButton.gameObject);
                UICarnivalMainButtonScript temp = new UICarnivalMainButtonScript(mainButton);
                Dictionary<int, List<CarnivalItemsData>> _data = new Dictionary<int, List<CarnivalItemsData>>();
                foreach (KeyValuePair<int, List<SCarnivalItemsData>> tdata in values.Value)
                {
                    int secondTypeNum = tdata.Value.Count;
                    List<CarnivalItemsData> _datas = new List<CarnivalItemsData>();
                    for (int j = 0; j < secondTypeNum; j++)
                    {
                        CarnivalItemsData temData = new CarnivalItemsData();
                        temData.completeValue = tdata.Value[j].completeValue_;
                        temData.description = tdata.Value[j].c_desc_;
                        temData.id = tdata.Value[j].id_;
                        temData.items = tdata.Value[j].getRewards();
                        temData.jumpSys = new List<ELimitSystemType>();
                        // An empty jump name maps to ELimitSystemType_None; any other value is
                        // parsed case-insensitively, and Enum.Parse throws ArgumentException for a
                        // name the enum does not define.
                        if (tdata.Value[j].c_jumpSys_ == string.Empty)
                        {
                            temData.jumpSys.Add((ELimitSystemType)System.Enum.Parse(typeof(ELimitSystemType), "ELimitSystemType_None", true));
                        }
                        else
                        {
                            temData.jumpSys.Add((ELimitSystemType)System.Enum.Parse(typeof(ELimitSystemType), tdata.Value[j].c_jumpSys_, true));
                        }
                        temData.mainType = tdata.Value[j].mainType_;
                        temData.MainTypeIcon = tdata.Value[j].c_mainIcon_;
                        temData.mainTypeTitle = tdata.Value[j].c_mainTitle_;
                        temData.point = tdata.Value[j].point_;
                        temData.scecondTypeTitle = tdata.Value[j].c_secondTitle_;
                        temData.secondType = tdata.Value[j].secondType_;
                        // Any positive showProgress_ counts as true; zero and negatives count as
                        // false.
                        temData.showProgress = tdata.Value[j].showProgress_ > 0 ? true : false;
                        temData.startDay = tdata.Value[j].startDay_;
                        // Unlike jumpSys, the target type has no empty-string fallback, so
                        // Enum.Parse throws on an empty or unknown name.
                        temData.targetType = (ECarnivalTaskType)System.Enum.Parse(typeof(ECarnivalTaskType), tdata.Value[j].c_targetType_, true);
                        temData.targetValue = tdata.Value[j].targetValue_;
                        _datas.Add(temData);
                    }
                    // Keys come from the source dictionary, so they are distinct and
                    // Dictionary.Add will not hit a duplicate.
                    _data.Add(tdata.Key, _datas);
                }
                temp.setData(_data);
                mainButtons.Add(temp);
                TGCommonFunc.AddBtnMsg(mainButton, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Menu2);
                // The grid is repositioned after every added button, so the layout is current even
                // if the loop breaks early.
                Grid_MainButton.Reposition();
            }
        }

        // The class is not a MonoBehaviour, so the coroutine runs on the core object.
        EldaRaCore.GetIntance().StartCoroutine(repositionView());
    }

    private IEnumerator repositionView() {
        // Waiting one frame lets the deferred destroys of the old grid children take effect before
        // the scroll view is reset and the first button is auto-clicked.
        yield return 0;
        if (gameObject != null && ScrollView_MainButton != null && mainButtons != null && mainButtons.Count > 0 && mainButtons[0] != null) {
            ScrollView_MainButton.ResetPosition();
            // This simulated click selects the first category; if that category is locked, only
            // the flash message appears and no sub-panel opens.
            buttonClick(mainButtons[0].gameObject);
        }
    }

    /// <summary>
    /// Hides the reward panel if it exists, shows the item panel reset to the container origin, and
    /// hands it the grouped lists stored on the chosen button.
    /// </summary>
    private void showCarnivalByMainType(UICarnivalMainButtonScript btn)
    {
        Dictionary<int, List<CarnivalItemsData>> data = btn.getData();
        if (carnivalItemPanel == null)
        {
            carnivalItemPanel = new UICarnivalItemPanelScript(Con_SecondPanel);
        }
        if (carnivalRewardPanel != null) 
        {
            carnivalRewardPanel.gameObject.SetActive(false);
        }
        carnivalItemPanel.gameObject.SetActive(true);
        carnivalItemPanel.gameObject.transform.localPosition = Vector3.zero;
        carnivalItemPanel.setData(data);
    }

    /// <summary>
    /// Converts the global config into a two-row CSV text and parses it with CarnivalConfigDataMap.
    /// For example, maxPoint 100 with checkpoints 50 and 100 yields the row
    /// "100,title,desc,50,type,count,id,100,type,count,id,".
    /// </summary>
    private void showCarnivalReward()
    {
        if (carnivalRewardPanel == null)
        {
            carnivalRewardPanel = new UICarnivalRewardPanelScript(Con_SecondPanel);
        }
        if (carnivalItemPanel != null)
        {
            carnivalItemPanel.gameObject.SetActive(false);
        }
        carnivalRewardPanel.gameObject.SetActive(true);
        carnivalRewardPanel.gameObject.transform.localPosition = Vector3.zero;

        CarnivalConfigDataMap tempdata = new CarnivalConfigDataMap();
        SCarnivalConfigData tempData = GameClient.getCarnivalConfigData();
        // The first row is a fixed header line; the second row, built below, carries the values.
        string _data = "TableTitle" + '\n';
        if (tempData != null)
        {
            string tempDes = tempData.maxPoint_.ToString() + ",";
            tempDes += tempData.c_title_.ToString() + ",";
            tempDes += tempData.c_desc_.ToString() + ",";
            // A group of checkpoint, type, count and id is appended per reward only when the
            // checkpoint and reward lists have equal length; otherwise only the three leading
            // fields are written.
            for (int num = 0; num < tempData.getRewards().Count; num++)
            {
                List<int> tempData2 = tempData.getCheckPoints();
                List<PlayerReward> tempData3 = tempData.getRewards();
                if (tempData2.Count == tempData3.Count)
                {
                    tempDes += tempData2[num].ToString() + ",";
                    tempDes += tempData3[num].reward_type_.ToString() + ",";
                    tempDes += tempData3[num].reward_count_.ToString() + ",";
                    tempDes += tempData3[num].reward_id_.ToString() + ",";
                }
            }
            _data += tempDes;
            // Splitting on the newline gives the header row and the data row that SetMapCsv
            // expects; if the config is null, the panel is shown without receiving new data.
            string[] Desres = _data.Split('\n');
            tempdata.SetMapCsv(Desres);
            if (tempdata != null)
            {
                carnivalRewardPanel.setData(tempdata.getData());
            }           
        }      
    }

    /// <summary>
    /// Only visible sub-panels refresh, while every main button refreshes; mainButtons is non-null
    /// because the constructor already ran initMainButtons.
    /// </summary>
    public void refresh()
    {
        if (carnivalItemPanel != null && carnivalItemPanel.gameObject.activeSelf) 
        {
            carnivalItemPanel.refresh();
        }
        if (carnivalRewardPanel != null && carnivalRewardPanel.gameObject.activeSelf)
        {
            carnivalRewardPanel.refresh();
        }
        for (int i = 0; i < mainButtons.Count; i++)
        {
            mainButtons[i].refresh();
        }
    }

    /// <summary>
    /// Destroying the root also removes the main buttons and both sub-panels, since they are
    /// instantiated beneath it.
    /// </summary>
    public void destroy()
    {
        Object.Destroy(gameObject);
    }
}
