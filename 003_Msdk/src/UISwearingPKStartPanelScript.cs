/*
 * Builds the PK start panel under the UI camera. All four buttons route to one handler, which
 * compares the sender against each button. Start and Back send START_GAME and EXIT_SYSTEM system
 * events, and Leaderboard does nothing. Info lazily creates a description panel and reuses it on
 * later clicks. setInfo shows the remaining play count, and destroy tears down both panels.
 */
using UnityEngine;
using System;

public class UISwearingPKStartPanelScript
{
    public GameObject gameObject;

    private UIButton Button_Back;
    private UIButton Button_Start;
    private UIButton Button_Leaderboard;
    private UIButton Button_Info;

    private UILabel Label_LeftTime;

    private UiSwearingDescription descriptionPanel;

    public UISwearingPKStartPanelScript()
    {
        init();
    }

    private void init()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("SwearingPKSys/SwearingPKStartPanel", parent);
        Button_Start = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Start");
        Button_Leaderboard = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Leaderboard");
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_Info = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Info");
        GameObject Label_TimeTitle = TGCommonFunc.GetGameObjectByName(gameObject, "Label_TimeTitle");
        // The remaining-times label sits under Label_TimeTitle, not directly under the panel root.
        Label_LeftTime = TGCommonFunc.GetComponentByName<UILabel>(Label_TimeTitle, "Label_LeftTime");

        TGCommonFunc.AddBtnMsg(Button_Start.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        TGCommonFunc.AddBtnMsg(Button_Leaderboard.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        TGCommonFunc.AddBtnMsg(Button_Info.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Click);
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Start.gameObject)
        {
            //开始比赛
            if (SwearingPkSys.GetInstance().GetPackStatus() == -1)
            {
                EldaRaCore.HandleGMCmd("getLectureSysInfo");
                return;
            }

            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = SwearingPkSys.START_GAME;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else if (btn == Button_Leaderboard.gameObject)
        {
            //排行榜
        }
        else if (btn == Button_Back.gameObject)
        {
            //退出
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = SwearingPkSys.EXIT_SYSTEM;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
        else if (btn == Button_Info.gameObject)
        {
            // Created once and reused. FlashToggle reactivates it after the close button has
            // hidden it.
            if (descriptionPanel == null)
            {
                descriptionPanel = new UiSwearingDescription();
            }
            descriptionPanel.FlashToggle();
            // FlashToggle already selects the first tab. This call then shows entry id 1 on the
            // right, whatever the first tab's id is.
            descriptionPanel.FlashLable(1);
        }
    }

    public void setInfo(int canPlayCount)
    {
        // Remaining plays over the total. For example, canPlayCount 5 with 2 plays used shows
        // "3/5". The subtraction is evaluated before the string concatenation.
        Label_LeftTime.text = canPlayCount - GameClient.game_client_.player_.play_lecture_times_ + "/" + canPlayCount;
    }

    public void destroy()
    {
        Button_Back = null;
        Button_Start = null;
        Button_Leaderboard = null;
        Button_Info = null;

        Label_LeftTime = null;

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        gameObject = null;

        if (descriptionPanel !=null)
        {
            descriptionPanel.Destory();
            descriptionPanel = null;
        }
    }
}
