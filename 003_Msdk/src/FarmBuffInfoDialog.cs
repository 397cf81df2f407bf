/*
 * Wraps the farm buff dialog. It builds a personal buff panel from a child object, wires the close
 * button to hide the dialog and notify the callback, and creates toggle tabs from the farm buffer
 * table. The public methods only forward data to the panel.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class FarmBuffInfoDialog
{
    private GameObject m_dialog;
    private FarmPersonalBuffPanel m_personalBuffPanel;

    public FarmBuffInfoDialog(GameObject dialog, IFarmSysCallback callback)
    {
        m_dialog = dialog;

        GameObject personalObj = TGCommonFunc.GetGameObjectByName(m_dialog, "PersonalBuffPanel");
        m_personalBuffPanel = new FarmPersonalBuffPanel(personalObj, callback);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"),
            (GameObject obj) =>
            {
                // Hides the dialog before notifying the callback.
                Show(false);
                callback.OnCloseBuffDialog();
            }, UIButtonMsg.Trigger.OnClick);


        //Buff切换页
        GameObject goToggles = TGCommonFunc.GetGameObjectByName(m_dialog, "Toggles");
        // The loop runs only for buffer id 1. A missing entry creates no toggle; otherwise one
        // FarmBuffToggle is instantiated under Toggles with both labels set to the buff name.
        int i = 1;
        int toggleindex = 0;
        while (i < 2)
        {
            SFarmBuffer buffData = GameClient.getFarmBufferTable(i);
            if (null == buffData)
            {
                i++;
                toggleindex++;
                continue;
            }
            GameObject itemObj = PubMethod.GetInstanceGObyPath(@"FarmSys/FarmBuffToggle", goToggles);
            UILabel unActiveLabel = TGCommonFunc.GetComponentByName<UILabel>(itemObj, "Label_UnActive");
            unActiveLabel.text = buffData.m_pBufferName;
            UILabel ActiveLabel = TGCommonFunc.GetComponentByName<UILabel>(itemObj, "Label_Active");
            ActiveLabel.text = buffData.m_pBufferName;
            i++;
            toggleindex++;
        }
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    /// <summary>
    /// Passes everything to the personal panel; the dialog keeps no copy.
    /// </summary>
    public void RefreshPersonalBuff(int times, int cost, List<ItemNormalData> datas, string descript)
    {
        m_personalBuffPanel.Refresh(times, cost, datas, descript);
    }

    public void SetBuffTime(string time)
    {
        m_personalBuffPanel.SetRemainTime(time);
    }

    public void RefreshRemainTimes(int times)
    {
        m_personalBuffPanel.RefreshRemainTimes(times);
    }
}
