/*
 * Drives a row of star sprites taken from the children of "Stars". Assigning starCount as a
 * rank/count pair repaints them, with lit stars using a rank-specific sprite and the rest grey.
 * m_curRank and m_lastStar keep the previous call's values, so only the differences are redrawn.
 * When the current operation is star-up (3) and the count changed, up-star or fail effects spawn
 * on each changed star, and a timer removes them after 1.5 seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Star
{
	private List<UISprite> m_stars;
	public GameObject stars;
	private int m_lastStar;
	private int[] m_starCount;

	private int count = -1;
	private int m_curRank = -1;
	private List<GameObject> m_fxu = new List<GameObject>();
	private int m_starId = -1;
	
	public Star(GameObject uiGo)
	{
		m_stars = new List<UISprite>();
		stars = TGCommonFunc.GetGameObjectByName(uiGo, "Stars");
		count = stars.transform.childCount;
		for(int i = 0; i < count; i++)
		{
			UISprite star = stars.transform.GetChild(i).gameObject.GetComponent<UISprite>();
			m_stars.Add(star);
		}
	}

	public int[] starCount
	{
		get {
			return m_starCount;
		}
		set
		{
			m_starCount = value;
			// The array needs at least two entries: index 0 is the rank and index 1 is the lit
			// count.
			init(m_starCount[0], m_starCount[1]);
		}
	}

	private void init(int starRank, int starCount)
	{
		if(m_stars != null)
		{
			// A rank change repaints every star and destroys each star's first child, which
			// removes leftover effects. For rank 2 and count 3, stars 0 to 2 get "star3_2" and the
			// rest are grey.
			if(starRank != m_curRank)
			{
				for(int i = 0; i < m_stars.Count; i++)
				{
					if(m_stars[i].transform.childCount != 0)
					{
						Transform child = m_stars[i].transform.GetChild(0);
						Object.Destroy(child.gameObject);
					}
					if(i < starCount)
					{
						m_stars[i].spriteName = "star3_"+ starRank;
					}
					else
					{
						m_stars[i].spriteName = "xingxinghui";
					}
				}
			}

			// Only the stars between the old and new count change. Going from 5 to 3 greys stars 3
			// and 4. A count above the child total skips this step.
			if(starCount <= count && m_lastStar != starCount)
			{
				if(starCount < m_lastStar)
				{
					for(int i = starCount; i < m_lastStar; i++)
					{
						m_stars[i].spriteName = "xingxinghui";
					}
				}
				else
				{
					for(int i = m_lastStar; i < starCount; i++)
					{
						m_stars[i].spriteName = "star3_" + starRank;
					}
				}
			}

			if(SoulSysPredefine.m_curOperation == 3 && starCount != m_lastStar)
			{
				string path = "ParticleUIPrefab/";
				string cell = string.Empty;
				if(m_lastStar < starCount)
				{
					cell = "FXU_SoulType_UpStars";
					for(int i = m_lastStar; i < starCount && i < m_stars.Count; i++)
					{
						GameObject ga = PubMethod.GetInstanceGObyPath(path + cell, m_stars[i].gameObject);
						if(ga == null)
							continue;

						ParticleRenderQSetter prq = ga.GetComponent<ParticleRenderQSetter>();
						prq.m_useSprite = m_stars[i];
						prq.m_isGreater = true;
						
						m_fxu.Add(ga);
					}
				}
				else if(m_lastStar > starCount)
				{
					cell = "FXU_SoulType_UpStars_Fail";
					for(int i = starCount; i < m_lastStar && i < m_stars.Count; i++)
					{
						GameObject ga = PubMethod.GetInstanceGObyPath(path + cell, m_stars[i].gameObject);
						if(!ga)
							continue;
						
						ParticleRenderQSetter prq = ga.GetComponent<ParticleRenderQSetter>();
						prq.m_useSprite = m_stars[i];
						prq.m_isGreater = true;
						m_fxu.Add(ga);
					}
				}
				// One timer covers all spawned effects, and destroyFxu clears both the list and
				// the handle.
				m_starId = TimerHelper.SetTimer(destoryFxu, 1.5f);
			}
		}
		// Recorded even when m_stars is null, so the next call compares against these values.
		m_curRank = starRank;
		m_lastStar = starCount;
	}

	private void destoryFxu()
	{
		if(m_fxu.Count > 0)
		{
			for(int i = 0; i < m_fxu.Count; i++)
			{
				Object.Destroy(m_fxu[i]);
			}
			m_fxu.Clear();
		}

		if(m_starId >= 0)
		{
			TimerHelper.KillTimer(m_starId);
			m_starId = -1;
		}
	}

	public void SetActive(bool active)
	{
		if(stars != null)
		{
			stars.SetActive(active);
		}
	}
}
