/*
 * Shows a popup for one player with name, level, family, VIP level, head icon and, when above
 * zero, combat power. It also adds one button per role function configured for the current scene.
 * show fills in the data and builds the buttons, naming each after its function's title.
 * OnBtnClick maps a clicked button back to its RoleFunctionData by that name, sends it as a
 * RoleFunctionEvent, and hides the popup. events holds the list from the most recent show call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static TGEnum;


public class UIRoleClickScript
{
    public GameObject gameObject;
    public GameObject Btn_CloseBg;

    private UIGrid Grid;    //职务控件
    private UILabel Label_Name;    //角色名
    private UILabel Label_Level;   //角色等级
    private UILabel Label_Family;  //公会
    private UISpriteLabel Sprite_VipLable;  //Vip等级
    private UISprite Sprite_Head;            //角色头像底
    private UITexture Texture_Head;         //角色头像

    private List<RoleFunctionData> events;  //角色拥有的功能
    private GameObject AbilityPanel;    //战力界面
    private UISpriteLabel Sptite_Ability;       //战力

    public LobbyPlayerInfo playerInfo;

    //创建点击界面      
    public UIRoleClickScript()
    {
        GameObject cameraObj = EldaRaCore.GetIntance().GetUICameraGO();
        // Instantiated from a path under the UI camera. All widgets are then looked up by child
        // name in initUIAndEvent.
        gameObject = PubMethod.GetInstanceGObyPath("MultiplayerSys/RoleClickPanel", cameraObj);
        initUIAndEvent();
    }

    //初始化界面及事件
    private void initUIAndEvent()
    {
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Level");
        Label_Family = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Family");
        Sprite_VipLable = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "Sprite_VipLable");
        Sprite_Head = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Head");
        Texture_Head = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Head");
        Btn_CloseBg = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_CloseBg");
        AbilityPanel = TGCommonFunc.GetGameObjectByName(gameObject, "AbilityPanel");
        Sptite_Ability = TGCommonFunc.GetComponentByName<UISpriteLabel>(AbilityPanel, "Sprite_Ability");
        // The ability panel starts hidden; show reveals it only for players with positive ability.
        AbilityPanel.SetActive(false);

        TGCommonFunc.AddBtnMsg(Btn_CloseBg, OnBtnClick, UIButtonMsg.Trigger.OnClick);
    }

    private void OnBtnClick(GameObject btnObj)
    {
        // A background click sends no event but still falls through to hiding the popup.
        if (btnObj == Btn_CloseBg)
        {
            //此时玩忽职守，不加任何事件
        }
        else
        {
            for (int i = 0; i < events.Count; i++)
            {
                // Buttons carry the function title as their name, so the first entry with a
                // matching title is chosen, and duplicate titles would all resolve to that entry.
                if (events[i].title == btnObj.name)
                {
                    GameEvent evtData = new GameEvent();
                    evtData.EvtType = EventMainType.RoleFunctionEvent;
                    evtData.Para = events[i];
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(evtData);
                    break;
                }
            }
        }

        gameObject.SetActive(false);
    }

    //请求显示界面（普通）
    public void show(LobbyPlayerInfo info, PlayerSceneEnum sceneType, List<PlayerFunctionEnum> ignoreList, bool hideBtn)
    {
        gameObject.SetActive(true);
        playerInfo = info;
        Label_Name.text = playerInfo.m_playerName;
        Label_Level.text = playerInfo.m_playerLv.ToString();
        // A null or empty family name shows the not-joined text instead.
        Label_Family.text = string.IsNullOrEmpty(playerInfo.faminlyName) ? "暂未加入" : playerInfo.faminlyName;
        Sprite_VipLable.LabelText = playerInfo.m_vipLevel.ToString();
        Sprite_VipLable.Refresh = true;
        // Sprite and texture are cleared before the player's icon material is applied, so no
        // earlier player's head remains.
        Sprite_Head.spriteName = string.Empty;
        Texture_Head.mainTexture = null;
        Texture_Head.material = PubMethod.GetPlayerIconMaterialById(playerInfo.headIconId);
        AbilityPanel.SetActive(false);
        if (playerInfo.m_ability > 0)
        {
            AbilityPanel.SetActive(true);
            Sptite_Ability.text = playerInfo.m_ability.ToString();
        }

        //事件（跳过add列表中的对象）
        events = TGLocalDataManager.getInstance().GetDataMap<RoleFunctionDataMap>().getDataListBySceneType(sceneType);

        int curIndex = 0;
        for (int i = 0; i < events.Count; i++)
        {
            // Every entry gets the player info, including entries skipped below.
            events[i].playerInfo = info;
            if (events[i].RoleFunctionType == PlayerFunctionEnum.ADDFriend && hideBtn)
            {
                continue;
            }
            if (ignoreList != null && ignoreList.Contains(events[i].RoleFunctionType))
            {
                continue;
            }

            // Existing grid children are reused by position, and new RoleFunctionItem instances
            // are created only when they run out; click handlers are added only to the new ones.
            // Example: five events with one ignored and two children present reuses children 0 and
            // 1, creates two more, and curIndex ends at 4.
            if (Grid.transform.childCount > curIndex)
            {
                Grid.transform.GetChild(curIndex).gameObject.SetActive(true);
                Grid.transform.GetChild(curIndex).gameObject.GetComponentInChildren<UILabel>().text = events[i].title;
                Grid.transform.GetChild(curIndex).gameObject.name = events[i].title;
            }
            else
            {
                GameObject item = PubMethod.GetInstanceGObyPath("MultiplayerSys/RoleFunctionItem", Grid.gameObject);
                if (item != null)
                {
                    item.name = events[i].title;
                    item.GetComponentInChildren<UILabel>().text = events[i].title;
                    TGCommonFunc.AddBtnMsg(item, OnBtnClick, UIButtonMsg.Trigger.OnClick);
                }
            }
            curIndex++;
        }

        // Children past the last shown button are left over from earlier calls and are hidden
        // here.
        for (int i = curIndex; i < Grid.transform.childCount; i++)
        {
            Grid.transform.GetChild(i).gameObject.SetActive(false);
        }

        // The grid is laid out again and the scroll view reset to its start position for the new
        // button set.
        Grid.Reposition();
        gameObject.GetComponentInChildren<UIScrollView>().ResetPosition();
    }
}

public class UIRoleFunctionItemScript
{
    public UILabel labei_Tile;    //按钮名

}
