/*
 * Shows the ranking page as a scrolling grid of FightRankRankInfoBox rows under Panel_RankInfo.
 * Each SetData throws away the old rows, builds one row per entry, then repositions the grid and
 * resets the scroll view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightRankRankTab
{
    public GameObject gameObject;

    private GameObject Panel_RankInfo;
    private UIScrollView Scroll_Panel_RankInfo;
    private UIGrid Grid_Panel_RankInfo;

    private List<FightRankRankInfoBox> fightRankRankInfoBoxs;

    public FightRankRankTab(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/Tab_Rank", parent);
        Panel_RankInfo = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_RankInfo");
        Scroll_Panel_RankInfo = Panel_RankInfo.GetComponent<UIScrollView>();
        Grid_Panel_RankInfo = Panel_RankInfo.GetComponent<UIGrid>();

        fightRankRankInfoBoxs = new List<FightRankRankInfoBox>();
    }

    public void Destroy()
    {
        Panel_RankInfo = null;
        Scroll_Panel_RankInfo = null;
        Grid_Panel_RankInfo = null;

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// The page is enabled even when datas is null. In that case the old rows stay as they were.
    /// </summary>
    public void SetData(List<FightRankRankInfoBoxData> datas)
    {
        Enable(true);
        if (datas != null)
        {
            for (int i = 0; i < fightRankRankInfoBoxs.Count; i++)
            {
                // Each old row is detached before Destroy. Unity only destroys objects at the end
                // of the frame, and detaching keeps the dying rows out of the grid's reposition
                // this frame.
                fightRankRankInfoBoxs[i].gameObject.transform.parent = null;
                UnityEngine.Object.Destroy(fightRankRankInfoBoxs[i].gameObject);
                fightRankRankInfoBoxs[i].gameObject = null;
            }
            fightRankRankInfoBoxs.Clear();

            for (int i = 0; i < datas.Count; i++)
            {
                FightRankRankInfoBox fightRankRankInfoBox = new FightRankRankInfoBox(Panel_RankInfo);
                fightRankRankInfoBox.SetData(datas[i]);
                fightRankRankInfoBoxs.Add(fightRankRankInfoBox);
            }

            // The coroutine runs on the core object. It lays out the grid, waits one frame, and
            // only then resets the scroll view, so the reset uses the new layout.
            EldaRaCore.GetIntance().StartCoroutine(Reposition());
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    private IEnumerator Reposition()
    {
        Grid_Panel_RankInfo.Reposition();
        yield return null;
        Scroll_Panel_RankInfo.ResetPosition();
    }
}
