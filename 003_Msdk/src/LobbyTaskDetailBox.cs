/*
 * Binds one task entry's data to a prefab box. The constructor finds the title and content labels
 * and the select and reward markers by child name. SetData then shows the box, fills it and keeps
 * the data for the Data getter. Hide and Active switch and report the box's own active flag, so a
 * pool of boxes can be reused and tested for visibility.
 */
using UnityEngine;

public class LobbyTaskDetailData
{
    public int TaskId;
    public string Title;
    public string Content;
    public bool Selected;
    public bool Reward;
}

public class LobbyTaskDetailBox
{
    private GameObject m_boxGO;

    private UILabel m_title;
    private UILabel m_content;
    private GameObject m_selected;
    private GameObject m_reward;

    private LobbyTaskDetailData m_data;

    public LobbyTaskDetailBox(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Title");
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Content");
        
        m_selected = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_Select");
        m_reward = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_Reward");
    }

    public void SetData(LobbyTaskDetailData data)
    {
        m_boxGO.SetActive(true);

        m_data = data;
        m_title.text = m_data.Title;
        m_content.text = m_data.Content;

        // Both markers follow the data's flags here. The Selected setter below changes only the
        // marker later and leaves m_data.Selected untouched, so the two can differ.
        m_selected.SetActive(data.Selected);
        m_reward.SetActive(data.Reward);
    }

    public bool Active()
    {
        return m_boxGO.activeSelf;
    }

    public GameObject BoxGO
    {
        get
        {
            return m_boxGO;
        }
    }

    public bool Selected
    {
        set
        {
            m_selected.SetActive(value);
        }
    }

    public LobbyTaskDetailData Data
    {
        get
        {
            return m_data;
        }
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }
}
