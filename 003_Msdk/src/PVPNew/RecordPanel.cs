/*
 * Shows a scrollable list of record rows in a popup that starts hidden and closes from its close
 * button or from the shelter behind it. Rows are pooled: SetData reuses the rows already made,
 * instantiates only the extra ones and hides the rest. It then re-lays the table and resets the
 * scroll position.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

namespace PVPNew
{
    public class RecordPanel
    {
        private GameObject m_root;
        GameObject m_rankListGo;
        private UIScrollView m_scrollView;
        private UITable m_table;
        private List<RecordInfoBox> m_recordInfoBoxs;
        GameObject Label_NoRecord;
        public RecordPanel(GameObject parent)
        {
            m_root = PubMethod.GetInstanceGObyPath("PVPSys_New/Panel_Record", parent);
            m_rankListGo = TGCommonFunc.GetGameObjectByName(m_root, "List");
            m_scrollView = m_rankListGo.GetComponent<UIScrollView>();
            m_table = m_rankListGo.GetComponent<UITable>();
            m_table.sorting = UITable.Sorting.None;

            Label_NoRecord = TGCommonFunc.GetGameObjectByName(m_root, "Label_NoRecord");

            var btnGo = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close");
            TGCommonFunc.AddBtnMsg(btnGo, go => { Enable(false); });

            btnGo = TGCommonFunc.GetGameObjectByName(m_root, "Shelter");
            TGCommonFunc.AddBtnMsg(btnGo, go => { Enable(false); });

            m_recordInfoBoxs = new List<RecordInfoBox>();

            Enable(false);
        }

        /// <summary>
        /// Example: a first call with 5 entries builds rows 0 to 4. A call with 3 then reuses rows
        /// 0 to 2 and hides rows 3 and 4. A later call with 7 reactivates rows 3 and 4 through
        /// their SetData and builds rows 5 and 6. An empty list shows the no-record label and hides
        /// every row.
        /// </summary>
        public void SetData(List<RecordInfoBoxData> datas)
        {
            Enable(true);

            Label_NoRecord.SetActive(datas.Count == 0);

            int i = 0;
            for (; i < datas.Count; i++)
            {
                if (i >= m_recordInfoBoxs.Count)
                {
                    // The row is named by its index. The table lays rows out in the order they are
                    // made (list order), not by name, as names compared as text put ten before two.
                    GameObject recordInfoBox = PubMethod.GetInstanceGObyPath("PVPSys_New/RecordInfoBox", m_rankListGo);
                    recordInfoBox.name = i.ToString();
                    RecordInfoBox rrrrr = new RecordInfoBox(recordInfoBox);
                    m_recordInfoBoxs.Add(rrrrr);
                }

                m_recordInfoBoxs[i].SetData(datas[i]);
            }

            // i continues from where the data ran out, so only the surplus rows are hidden.
            for (; i < m_recordInfoBoxs.Count; i++)
            {
                m_recordInfoBoxs[i].Hide();
            }

            // Layout and the scroll reset run once, after every row's visibility is settled.
            m_table.Reposition();
            m_scrollView.ResetPosition();
        }

        public void Enable(bool enable)
        {
            if (m_root != null)
            {
                m_root.SetActive(enable);
            }
        }
    }
}
