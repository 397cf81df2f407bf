/*
 * Wraps one instantiated record row. SetData reactivates the row and writes its single info text,
 * while Hide deactivates it so RecordPanel can keep the row for reuse.
 */
using UnityEngine;

namespace PVPNew
{
    public class RecordInfoBox
    {
        GameObject m_root;
        UILabel m_info;

        public RecordInfoBox(GameObject go)
        {
            m_root = go;
            m_info = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Info");
        }

        public void SetData(RecordInfoBoxData data)
        {
            if (m_root != null)
            {
                m_root.SetActive(true);
            }

            m_info.text = data.info;
        }

        public void Hide()
        {
            if (m_root != null)
            {
                m_root.SetActive(false);
            }
        }
    }

    public class RecordInfoBoxData
    {
        public string info;
    }
}
