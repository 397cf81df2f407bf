/*
 * Singleton controller for a pick-up-to-N reward dialog. Show creates the view if needed, clears
 * the previous selections and sets the cap. Item clicks toggle selections within the cap. OK or
 * close destroys the view, and only OK passes the selected slot indices to the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;


public class SelectRewardDialog 
{
    private static SelectRewardDialog m_instance;
    private SelectRewardDialogUI m_dialogUI;
    System.Action<List<int>> m_useItemCall;
    private List<int> m_selectedIndex = new List<int>();
    /// <summary>
    /// Item ids are kept alongside the indices but never returned.
    /// </summary>
    private List<int> m_selectedId = new List<int>();
    private int m_maxCount = 1;


    public static SelectRewardDialog GetInstance()
    {
        if (m_instance == null)
            m_instance = new SelectRewardDialog();
        return m_instance;
    }

    public void Show(List<ItemNormalData> itemList, int selectCount, System.Action<List<int>> useItemCall)
    {
        Init();
        m_useItemCall = useItemCall;
        m_selectedIndex.Clear();
        m_selectedId.Clear();
        
        m_maxCount = selectCount;
        m_dialogUI.Show(itemList);
    }

    private void Init()
    {
        if (m_dialogUI == null)
        {
            GameObject dialogGo = PubMethod.GetInstanceGObyPath("SelectRewardDialog/SelectRewardDialog", EldaRaCore.GetIntance().GetUICameraGO());
            m_dialogUI = new SelectRewardDialogUI(dialogGo, OnBtnClick, OnItemClick);
        }
    }

    private void OnBtnClick(bool isOk)
    {
        // The view is destroyed before the callback runs, so the callback can call Show again and
        // get a fresh view. That Show also clears this same list the callback received.
        Destroy();
        if (isOk)
        {
            m_useItemCall(m_selectedIndex);
        }
    }

    private void OnItemClick(int index, int itemId)
    {
        if (m_selectedIndex.Contains(index))
        {
            m_dialogUI.SetSelected(index, false);
            m_selectedIndex.Remove(index);
            // List.Remove drops the first matching id, which keeps the id count right when two
            // slots share an item id.
            m_selectedId.Remove(itemId);
        }
        else if (m_selectedIndex.Count < m_maxCount)
        {
            m_selectedIndex.Add(index);
            m_selectedId.Add(itemId);
            m_dialogUI.SetSelected(index, true);
        }
        else
        {
            // For example, with a cap of 2 and two slots already selected, a third new slot only
            // shows this message.
            PublicDialogSys.GetInstance().ShowFlashDialog("最多只能选择 " + m_maxCount + "个");
        }
    }

    private void Destroy()
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.Destroy();
            m_dialogUI = null;
        }
    }
}
