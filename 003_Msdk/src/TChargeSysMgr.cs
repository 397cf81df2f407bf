/*
 * Holds two public UI flags on one lazily created shared instance: GetInstance builds it on the
 * first call and returns that same object afterwards.
 */
using static GameClient;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using UnityEngine;

public class TChargeSysMgr
{
    #region Singleton
    private static TChargeSysMgr _instance = null;
    public static TChargeSysMgr GetInstance()
    {
        if (_instance == null)
        {
            _instance = new TChargeSysMgr();
        }

        return _instance;
    }
    #endregion

    public bool bVipPrivilegeClick = false;
    public bool bShowPriority = true;
}
