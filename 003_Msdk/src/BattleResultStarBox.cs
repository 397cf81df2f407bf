/*
 * Shows a 0 to 3 star rating using "StarFront0" to "StarFront2" under the parent, all hidden at
 * construction. The "StarsBg" background is optional and is toggled only when it exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleResultStarBox
{
    private List<GameObject> m_stars;
    private GameObject m_starBgGo;
    private GameObject m_starParent;
    public BattleResultStarBox(GameObject parent)
    {
        m_starParent = TGCommonFunc.GetGameObjectByName(parent, "Stars");
        m_starBgGo = TGCommonFunc.GetGameObjectByName(parent, "StarsBg");
        m_stars = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject star = TGCommonFunc.GetGameObjectByName(parent, "StarFront" + i);
            star.SetActive(false);
            m_stars.Add(star);
        }
    }

    /// <summary>
    /// Activates the first starCount stars; 2 lights stars 0 and 1, and values above 3 light all
    /// three. Zero or less hides the container and background.
    /// </summary>
    public void ShowStar(int starCount)
    {
        m_starParent.SetActive(starCount > 0);
        if (m_starBgGo != null)
        {
            m_starBgGo.SetActive(starCount > 0);
        }
        if (starCount > 0)
        {
            for (int i = 0; i < m_stars.Count; i++)
            {
                m_stars[i].SetActive(false);
                if (i < starCount)
                {
                    m_stars[i].SetActive(true);
                }
            }
        }
    }

    public void Hide()
    {
        if (m_starBgGo != null)
        {
            m_starBgGo.SetActive(false);
        }
        m_starParent.SetActive(false);
    }
}
