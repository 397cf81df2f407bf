/*
 * Shows a family log entry to the player according to its display type: a flash message, a
 * two-button text dialog that carries the caller's callback, or the create-family path for the
 * diamond-cost type. Other types show nothing. Each helper takes its arguments as a List<object>,
 * reading the text at index 0 and, for the text dialog, the callback at index 1.
 */
using System;
using Family.FamilyPermissionChamber;
using EVDEFEN.Data;

public class FamilySysErrorLogMgr
{
    public static void ShowDialog(FamilyHandleType handleType, FamilySysLogInfo info, Action<DialogEventType, object> call = null)
    {
        if (info.m_type == FamilyLogType.FlashDialog)
        {
            var para = new System.Collections.Generic.List<object>();
            para.Add(info.m_content);
            ShowFlashDialog(para);
        }
        else if(info.m_type == FamilyLogType.TextDialog)
        {
            var para = new System.Collections.Generic.List<object>();
            para.Add(info.m_content);
            para.Add(call);
            ShowTextDialog(para);
        }
        else if (info.m_type == FamilyLogType.CreateFamilyCostDiamond)
        {
            var para = new System.Collections.Generic.List<object>();
            para.Add(info.m_content);
            ShowCreateFamilyDialog(para);
        }
    }

    private static void ShowCreateFamilyDialog(System.Collections.Generic.List<object> paras)
    {
    }

    static void ShowFlashDialog(System.Collections.Generic.List<object> paras)
    {
        string str = paras[0].ToString();
        PublicDialogSys.GetInstance().ShowFlashDialog(str);
    }
    
    static void ShowTextDialog(System.Collections.Generic.List<object> paras)
    {
        string str = paras[0].ToString();
        // A null callback passes through the cast as null.
        System.Action<DialogEventType, object> call = (System.Action<DialogEventType, object>)paras[1];
        PublicDialogSys.GetInstance().ShowTextDialog(str, call, TextDialogType.TwoBtn, 100);
    }
}
