/*
 * Fills a card head prefab (quality frame, icon, name, level label and a row of stars) from a
 * NormalCardHeadData. The constructor collects the star children and restacks their depths.
 * SetData shows the first StarCount stars and narrows the grid cell width from a shared
 * count-to-width table, so more stars fit in the same row. Null data hides the box.
 */
using UnityEngine;
using System.Collections.Generic;

//普通卡牌头像ui遍历
public class NormalCardHeadUI
{
    protected GameObject m_boxGO;
    private BoxCollider2D m_collider;
    private UISprite m_quality;
    private UISprite m_icon;
    private UILabel m_cardName;
    private List<UISprite> m_starsGO;
    private UILabel m_level;
    private UIGrid m_grid;
    private Transform m_starParent;

    private NormalCardHeadData m_data;

    /// <summary>
    /// Shared by every instance: star count mapped to cell width for a 24-pixel star, scaled in
    /// SetData by the real star width.
    /// </summary>
    static Dictionary<int,int> m_countToWidthDic;

    private int m_defaultWidth = 24;

    public NormalCardHeadUI(GameObject boxGO)
    {
        m_boxGO = boxGO;

        m_collider = m_boxGO.GetComponent<BoxCollider2D>();
        m_quality = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Quality");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Icon");
        m_cardName = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Name");

        m_starParent = TGCommonFunc.GetComponentByName<Transform>(m_boxGO, "StarInfo");

        m_starsGO = new List<UISprite>();

        int depth = -1;
        //最大星星数量是5个,depth层级会进行循环利用
        if (m_starParent != null)
        {
            // StarInfo needs a UIGrid; alphabetic sorting orders the stars by child name when the
            // grid lays them out.
            m_grid = m_starParent.GetComponent<UIGrid>();
            m_grid.sorting = UIGrid.Sorting.Alphabetic;
            for (int i = 0; i < m_starParent.childCount; ++i)
            {
                UISprite star = m_starParent.GetChild(i).GetComponent<UISprite>();
                if (star != null)
                {
                    // Each star overwrites this, so the width of the last UISprite child becomes
                    // the reference for scaling.
                    m_defaultWidth = star.width;
                    if (depth < 0)
                    {
                        // The first star is lifted 5 above its own depth and each next one is one
                        // lower. A first depth of 10 gives 15, 14, 13, 12, 11, so earlier stars
                        // draw over later ones.
                        depth = star.depth + 5;
                    }
                    star.depth = depth;
                    --depth;
                    m_starsGO.Add(star);
                }
            }
        }
        

        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Level");
    }

    static NormalCardHeadUI()
    {
        m_countToWidthDic = new Dictionary<int, int>();
        m_countToWidthDic.Add(2, 30);
        m_countToWidthDic.Add(3, 22);
        m_countToWidthDic.Add(4, 15);
        m_countToWidthDic.Add(5, 12);
    }

    public virtual void SetData(NormalCardHeadData data, bool enableCollider = true)
    {
        m_data = data;

        if (m_data == null)
        {
            Hide();
            return;
        }

        m_boxGO.SetActive(true);
        if (m_collider != null)
        {
            m_collider.enabled = enableCollider;
        }

        if (m_cardName != null)
        {
            m_cardName.text = m_data.CardName;
        }
        if (m_level != null)
        {
            m_level.gameObject.SetActive(!string.IsNullOrEmpty(data.Level));

            if (!string.IsNullOrEmpty(data.Level))
            {
                m_level.text = data.Level;
            }
        }
        // Quality and icon are set without null checks, so the prefab must have Sprite_Quality and
        // Sprite_Icon.
        m_quality.spriteName = m_data.QualitySprite;
        if (null != m_data.UseAtlas)
        {
            m_icon.atlas = m_data.UseAtlas;
        }
        m_icon.spriteName = m_data.Icon;
        if (m_starParent != null)
        {
            // Turning the star parent off and on leaves it active, even if HideStar hid it
            // earlier.
            m_starParent.gameObject.SetActive(false);
            m_starParent.gameObject.SetActive(true);
        }
        //默认
        int width = 18;
        // A 36-pixel star gives rate 1.5, so 4 stars use 15 × 1.5 = 22.5, truncated to 22. Counts
        // with no entry (0, 1, above 5) use 18, unscaled.
        if (m_countToWidthDic.ContainsKey(m_data.StarCount))
        {
            float rate = (float)m_defaultWidth / 24f;
            width = (int)(m_countToWidthDic[m_data.StarCount]*rate);
        }
        for (int i = 0; i < m_starsGO.Count; ++i)
        {
            m_starsGO[i].gameObject.SetActive(i < m_data.StarCount);
            m_starsGO[i].spriteName = m_data.StarIcon;
        }
        if (null != m_grid)
        {
            m_grid.cellWidth = width;
            m_grid.enabled = true;
            m_grid.repositionNow = true;
            // Assigned rather than added, so each SetData replaces the previous callback; once
            // layout is done, the callback toggles the grid object.
            m_grid.onReposition = () =>
            {
                if (null != m_grid.gameObject)
                {
                    m_grid.gameObject.SetActive(false);
                    m_grid.gameObject.SetActive(true);
                }
            };
        }
    }

    public void HideName()
    {
        if (m_cardName != null)
        {
            m_cardName.gameObject.SetActive(false);
        }
    }

    public void HideStar()
    {
        if (m_starParent != null)
        {
            m_starParent.gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }

    public GameObject BoxGO
    {
        get { return m_boxGO; }
    }

    public NormalCardHeadData BoxData
    {
        get { return m_data; }
    }

    public void Destory()
    {
        this.m_boxGO = null;
        this.m_collider = null;
        this.m_quality = null;
        this.m_icon = null;
        this.m_cardName = null;
        if(null != m_starsGO)
        {
            m_starsGO.Clear();
        }
        this.m_level = null;
        this.m_grid = null;
        this.m_starParent = null;
        this.m_data = null;
    }
}

//普通卡牌头像
public class NormalCardHeadData
{
    public int Id;
    public string QualitySprite = string.Empty;
    public string StarIcon = string.Empty;
    public string Icon = string.Empty;
    public string CardName = string.Empty;
    public int StarCount = 0;
    public string Level = string.Empty;
    public UIAtlas UseAtlas;
}
