using System;
using ProtoTable;
using static GameClient;
using UnityEngine;

/// <summary>
/// Lazily created singleton that shows a player's formation info after its asset bundle loads.
/// </summary>
public class PlayerFormationInfoDialog
{
     private static PlayerFormationInfoDialog m_inst;

    private PlayerFormationInfoUI m_playerInfoUI;
    private Action<PlayerFormationEventType> m_actionCall;

    private PlayerFormationDialogData m_data;
    public PlayerFormationInfoDialog()
    {
    }

    public static PlayerFormationInfoDialog GetInstance()
    {
        if(m_inst == null)
        {
            m_inst = new PlayerFormationInfoDialog();
        }

        return m_inst;
    }

    /// <summary>
    /// Every call loads and instantiates a new dialog and destroys the previous one before replacing
    /// the reference.
    /// </summary>
    private void Init(Action finishCall)
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("PlayerFormationInfoDialog/PlayerFormationInfoDialog", (obj, param) =>
        {
            Destroy();
            GameObject goStrength = PubMethod.GetInstanceGobyPrefab(obj as GameObject, EldaRaCore.GetIntance().GetUICameraGO()); 
            m_playerInfoUI = new PlayerFormationInfoUI(goStrength,OnBtnClick);

            finishCall();

        });
    }


    public void Show(PlayerFormationDialogData data, Action<PlayerFormationEventType> actionCall)
    {
        m_actionCall = actionCall;
        m_data = data;

        // Showing waits for the asynchronous load; each call shows the data it was given, and the
        // stored data is cleared once shown.
        Init(()=>
        {
            m_playerInfoUI.ShowPlayerInfoDialog(data);

            m_data = null;
        });

    }

    public void Destroy()
    {
        if (m_playerInfoUI != null)
        {
            m_playerInfoUI.Destroy();
            m_playerInfoUI = null;
        }
    }

    private void OnBtnClick(PlayerFormationEventType type)
    {
        // Hides before forwarding the event, so a handler that shows the dialog again is not
        // undone.
        m_playerInfoUI.HideDialog();

        if (m_actionCall != null)
        {
            m_actionCall(type);
        }
        return;
    }
}
