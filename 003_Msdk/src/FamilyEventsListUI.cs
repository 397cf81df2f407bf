/*
 * A scrollable list of family event texts built from row objects that are reused. Rows are created
 * only when more are needed and are never removed, so leftover rows are filled with empty text.
 * The empty-state tip is hidden on every fill and is shown only through ShowTips.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FamilyEventsListUI
{
	private const string m_familyEventsStr = "EventsScroll";
    public const string m_eventInfoStr = "FamilySys/FamilySysChamber/EventInfo";
	public const string m_contentStr = "Label_Content";
	public const string m_backgroundStr = "Sprite_Background";
    public const string m_emptyTipsStr = "EmptyTips";

    private GameObject m_emptyTips;
	GameObject m_ui;
	UIScrollViewHelper m_scroll;
	List<FamilySysChamberEventInfoUI> m_list;

	/// <summary>
	/// Initializes a new instance of the <see cref="FamilyEventsListUI"/> class.
	/// </summary>
	/// <param name="eventsGo">Events go.</param>
	public FamilyEventsListUI(GameObject eventsGo)
	{
		m_ui = eventsGo;
		m_scroll = TGCommonFunc.GetComponentByName <UIScrollViewHelper>(m_ui, m_familyEventsStr);
		m_list = new List<FamilySysChamberEventInfoUI>();
        m_emptyTips = TGCommonFunc.GetGameObjectByName(m_ui, m_emptyTipsStr);
	}

	/// <summary>
	/// Sets the content list.
	/// </summary>
	/// <param name="contentList">Content list.</param>
	public void SetContentList(List<string> contentList){
		ShowTips(false);
		// Only the shortfall is created, for example 5 entries with 3 existing rows adds 2 rows.
		if (contentList.Count > m_list.Count)
		{
			int dis = contentList.Count - m_list.Count;
			for (int i = 0; i < dis; i++)
			{
				FamilySysChamberEventInfoUI eventInfoUI = new FamilySysChamberEventInfoUI(m_scroll.gameObject);
				m_list.Add(eventInfoUI);
			}
		}
		m_scroll.gameObject.GetComponent<UIGrid>().repositionNow = true;
		for (int i = 0; i < m_list.Count; i++)
		{
			string content=string.Empty;
			// Rows beyond the content count get an empty string, so going from 5 entries down to 2
			// blanks rows 2 to 4 instead of removing them.
			if (i < contentList.Count)
				
			{
				content = contentList[i];
			}
			m_list[i].SetData(content, i);
		}
		// The scroll view returns to its start after every refill.
		m_scroll.ScrollView.ResetPosition();
	}

    public void ShowTips(bool show)
    {
        if(null != m_emptyTips)
        {
            m_emptyTips.SetActive(show);
        }
    }
	/// <summary>
	/// Destory this instance.
	/// </summary>
	public void Destory()
	{
        m_emptyTips = null;
		m_ui = null;
		if (m_scroll)
		{
			// The helper's own destroy runs before the reference is dropped.
			m_scroll.destroy();
			m_scroll = null;
		}
		if (m_list != null)
		{
			m_list.Clear();
			m_list = null;
		}
	}
}
