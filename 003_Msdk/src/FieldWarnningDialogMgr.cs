/*
 * Looks up a field warning entry by id and hands it, with an optional callback, to one shared
 * warning dialog. The manager is a lazily created singleton that holds only a reference to that
 * dialog, which is registered in the FIELD UI cache. Enable and Destroy forward visibility to the
 * dialog when one exists, so Destroy hides the dialog rather than releasing it.
 */
using System;

using UnityEngine;

using static GameClient;

public class FieldWarnningDialogMgr
{
    private static FieldWarnningDialogMgr instance;
    private FieldWarnningDialogUI fieldWarnningDialogUi;
    
    private FieldWarnningDialogMgr()
    {
    }

    public static FieldWarnningDialogMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new FieldWarnningDialogMgr();
        }
        return instance;
    }

    /// <summary>
    /// 显示启动警告 ET_FIELD_BOSS_COMING
    /// ET_FIELD_WORLD_BOSS_COMING ET_FIELD_CROSS_BOSS_COMING ET_FIELD_CROSSREALM_NOT_OPENED
    /// </summary>
    public void Show(string id, Action callback)
    {
        // Stays null when the data map is not loaded. The dialog then hides its root and still
        // runs the callback at once.
        FieldWarnningData data = null;
        FieldWarnningDataMap map = TGLocalDataManager.GetLocalDataMap<FieldWarnningDataMap>();
        if (map != null)
        {
            data = map.GetDataById(id);
        }
        // The root check also catches a dialog whose root was destroyed or cleared by its own
        // Destroy. In that case one is fetched from the cache, or built and registered under the
        // same key.
        if (fieldWarnningDialogUi == null || fieldWarnningDialogUi.gameObject == null)
        {
            fieldWarnningDialogUi = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.FIELD, "FieldWarnningDialogUI") as FieldWarnningDialogUI;
            if (fieldWarnningDialogUi == null)
            {
                fieldWarnningDialogUi = new FieldWarnningDialogUI();
                InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.FIELD, fieldWarnningDialogUi, "FieldWarnningDialogUI");
            }
            fieldWarnningDialogUi.Enable(true);
        }
        fieldWarnningDialogUi.Show(data, null, callback);
    }

    public void Enable(bool enable)
    {
        if (fieldWarnningDialogUi != null)
        {
            fieldWarnningDialogUi.Enable(enable);
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        if (fieldWarnningDialogUi != null)
        {
            fieldWarnningDialogUi.Enable(false);
        }
    }
}
