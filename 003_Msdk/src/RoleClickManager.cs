/*
 * Keeps one shared manager that opens the nearby-player list and the per-player action popup. Each
 * UI is created on first use and again whenever its GameObject has been destroyed. The list panel
 * is loaded asynchronously from an asset bundle, with the scene type passed through the load
 * callback's parameters.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static TGEnum;

public class RoleClickManager
{
    private static RoleClickManager instance;
    private UIRoleListScript roleListUI;
    private UIRoleClickScript roleclickUI;

    public RoleClickManager()
    {
        // Constructing a second instance throws, so callers must go through getInstance.
        if (instance != null)
        {
            throw new Exception();
        }
    }

    public static RoleClickManager getInstance()
    {
        if (instance == null)
        {
            instance = new RoleClickManager();
            // Creating the manager also creates RoleFunctionManager, whose constructor registers
            // for the RoleFunctionEvent sent by the action popup, and FamilyRoleHandleMgr.
            RoleFunctionManager.getInstance();
            FamilyRoleHandleMgr.getInstance();
        }

        return instance;
    }

    public void showRoleListUI(PlayerSceneEnum playerType)
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("MultiplayerSys/RoleListPanel",
            showRoleListUICallBack, playerType);
    }

    public void showRoleListUICallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        // The scene type is the single extra argument passed by showRoleListUI.
        PlayerSceneEnum playerType = (PlayerSceneEnum)_params[0];

        if (roleListUI == null || roleListUI.gameObject == null)
        {
            roleListUI = new UIRoleListScript(obj);
        }

        roleListUI.show(playerType);
    }

    public void showFunctionUI(LobbyPlayerInfo playerInfo, PlayerSceneEnum sceneType, bool hideBtn = false)
    {
        showFunctionUI(playerInfo, sceneType, Vector3.zero, null, hideBtn);
    }

    public void showFunctionUI(LobbyPlayerInfo playerInfo, PlayerSceneEnum sceneType, Vector3 pos)
    {
        showFunctionUI(playerInfo, sceneType, pos, null, false);
    }

    public void showFunctionUI(LobbyPlayerInfo playerInfo, PlayerSceneEnum sceneType, Vector3 pos, List<PlayerFunctionEnum> ignoreList, bool hideBtn = false)
    {
        if (roleclickUI == null || roleclickUI.gameObject == null)
        {
            roleclickUI = new UIRoleClickScript();
        }
        roleclickUI.show(playerInfo, sceneType, ignoreList, hideBtn);
        // Position is applied after show. The overloads without a position place the popup at
        // local zero.
        roleclickUI.gameObject.transform.localPosition = pos;
    }
}
