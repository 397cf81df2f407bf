/*
 * Runs the nearby-player list panel. It builds one UIRoleInfoItemScript row per player from
 * CommonBuildingsMgr for a scene type and shows a refresh countdown on the refresh button.
 * Clicking a row opens the per-player action popup through RoleClickManager. The instance
 * registers for MultiplayerEvent during UI setup, and a RefreshList event rebuilds the list with
 * the stored scene type while the panel is visible. A one-second repeating timer started in show
 * drives the countdown; it is killed on close and before a new one starts.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static TGEnum;
using System.Collections;

public class UIRoleListScript : IEventHandler
{
    /// <summary>
    /// Hex colors inserted into the label's [rrggbb]...[-] markup. The first wraps the countdown
    /// time and the second the ready-to-refresh text.
    /// </summary>
    private const string m_countDownColorStr = "82a0b4";
    private const string m_refreshColorStr = "e0edf3";

    public GameObject gameObject;
    private GameObject Btn_Refresh;
    private GameObject Btn_CloseBg;
    private UIGrid Grid;

    private List<UIRoleInfoItemScript> items;
    private PlayerSceneEnum sceneType;

    private UILabel m_countDownLabel;   //刷新倒计时
    /// <summary>
    /// -1 means no countdown timer is running.
    /// </summary>
    private int m_refreshTimerId = -1;

    //创建界面
    public UIRoleListScript()
    {
        GameObject cameraObj = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("MultiplayerSys/RoleListPanel", cameraObj);
        initUIAndEvent();
    }

    //创建界面
    public UIRoleListScript(UnityEngine.Object obj)
    {
        // A null asset leaves the panel uncreated. RoleClickManager's callback already returns on
        // null before reaching here.
        if (obj == null)
        {
            return;
        }

        GameObject cameraObj = EldaRaCore.GetIntance().GetUICameraGO();
        // The loaded asset is instantiated and then parented under the UI camera.
        gameObject = UnityEngine.Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(gameObject, cameraObj);
        initUIAndEvent();
    }

    //初始化界面及事件
    private void initUIAndEvent()
    {
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
        Btn_Refresh = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Refresh");
        Btn_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");
        m_countDownLabel = TGCommonFunc.GetComponentByName<UILabel>(Btn_Refresh, "Label_Title");

        TGCommonFunc.AddBtnMsg(Btn_Refresh, OnBtnClick, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(Btn_CloseBg, OnBtnClick, UIButtonMsg.Trigger.OnClick);
        // Registration happens once per panel instance, from either constructor.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.MultiplayerEvent });
    }

    private void OnBtnClick(GameObject btnObj)
    {
        if (btnObj == Btn_CloseBg)
        {
            //直接关闭掉
            if (m_refreshTimerId != -1)
            {
                TimerHelper.KillTimer(m_refreshTimerId);
                m_refreshTimerId = -1;
            }
            gameObject.SetActive(false);
        }
        else if (btnObj == Btn_Refresh)
        {
            // A new player list is requested only when the cooldown allows; otherwise a
            // too-frequent notice is shown.
            if (CommonBuildingsMgr.getInstance().canRefresh)
            {
                CommonBuildingsMgr.getInstance().requestFreshPlayer(false);
            }
            else
            {
                string msg = "刷新太频繁!";
                PublicDialogSys.GetInstance().ShowFlashDialog(msg);
            }
        }
        else
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Rows are found by reference. The matching row hides the list and opens the
                // action popup for that row's player in the current scene.
                if (btnObj == items[i].gameObject)
                {
                    gameObject.SetActive(false);
                    PlayerSceneEnum type = CommonBuildingsMgr.getInstance().getCurrentSceneType();
                    //最后一个参数为 屏蔽label_add 功能
                    RoleClickManager.getInstance().showFunctionUI(items[i].playerInfo, type, false);
                }
            }
        }
    }

    //请求判断房间展示
    public void show(PlayerSceneEnum _sceneType)
    {
        gameObject.SetActive(true);
        sceneType = _sceneType;
        // Any running countdown is killed before a new one starts, so repeated show calls,
        // including those triggered by RefreshList, keep a single timer.
        if (m_refreshTimerId != -1)
        {
            TimerHelper.KillTimer(m_refreshTimerId);
        }
        m_refreshTimerId = TimerHelper.SetRepeatTimer(CountDown, 1f);

        //暂时性删除一切信息对象
        if (items == null)
        {
            items = new List<UIRoleInfoItemScript>();
        }
        // Old rows are destroyed and the list cleared before rebuilding, so each show starts from
        // an empty item list.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].destroy();
        }
        items.Clear();

        //实例化信息对象
        Dictionary<int, LobbyPlayerInfo> infos = CommonBuildingsMgr.getInstance().getPlayerInfosByType(sceneType);
        // A null or empty result shows a notice that no other players were found. A null result
        // skips the row loop; an empty one simply has no iterations.
        if (infos == null || infos.Count <= 0)
        {
            string msg = "暂时未搜索到其他玩家，请稍后再次刷新！";
            PublicDialogSys.GetInstance().ShowFlashDialog(msg);
        }
        if (infos != null)
        {
            foreach (int key in infos.Keys)
            {
                // Creates one row per dictionary entry, in the dictionary's enumeration order,
                // each wired to the same OnBtnClick.
                GameObject item = PubMethod.GetInstanceGObyPath("MultiplayerSys/RoleInfoItem", Grid.gameObject);
                UIRoleInfoItemScript script = new UIRoleInfoItemScript(item);
                script.setInfo(infos[key]);
                TGCommonFunc.AddBtnMsg(item, OnBtnClick, UIButtonMsg.Trigger.OnClick);
                items.Add(script);
            }
        }

        Grid.Reposition();
        EldaRaCore.GetIntance().StartCoroutine(refreshScrollView());
    }

    private IEnumerator refreshScrollView()
    {
        // Waits one frame before resetting the scroll view, because rows destroyed in show only
        // disappear at the end of the frame.
        yield return 0;

        if (gameObject != null)
        {
            UIScrollView scrollView = gameObject.GetComponentInChildren<UIScrollView>();
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }
    }

    //刷新按钮倒计时
    private void CountDown()
    {
        // Updates the label only while refreshing is on cooldown. Seconds are shown as
        // minutes:seconds without zero padding: 75 gives "1:15" and 5 gives "0:5". Zero or fewer
        // seconds shows the refresh text in the second color.
        if (m_countDownLabel != null && !CommonBuildingsMgr.getInstance().canRefresh)
        {
            int seconds = CommonBuildingsMgr.getInstance().canRefreshNeedSecond();
            string text = string.Empty;
            if (seconds > 0)
            {
                TimeSpan span = TimeSpan.FromSeconds(seconds);
                text = string.Format("[{0}]{1}:{2}[-]", m_countDownColorStr, span.Minutes, span.Seconds);
            }
            else
            {
                text = string.Format("[{0}]{1}[-]", m_refreshColorStr, "刷 新");
            }
            m_countDownLabel.text = text;
        }
    }

    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.MultiplayerEvent)
        {
            MultiplayerEventData evtData = evt.Para as MultiplayerEventData;
            // The list is rebuilt only while the panel exists and is active.
            if (gameObject != null && gameObject.activeSelf)
            {
                if (evtData.opreateType == OpreatePlayerEnum.RefreshList)
                {
                    show(sceneType);
                }
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
}
