/*
 * Shows a victory screen with stars, the player head and an animated hero list. Show hides the
 * hero entries, then runs the hero results as a coroutine on m_panel. When that coroutine calls
 * back, RealFinish stops the panel's coroutines, reveals the continue button and calls the stored
 * finish action. Update must be called every frame so the player head and hero entries animate.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowHeroBattleWinPanel : BattleResultBase
{
    private BattleResultStarBox m_starBox;
    private BattleResultHerosBox m_herosBox;
    private AfterPlayerTextureHeadUIMgr m_player;
    private UIPanel m_panel;
    private GameObject m_continueBtn;
    private System.Action m_finishCall;

    public ShowHeroBattleWinPanel(System.Action statisticsCall, System.Action continueCall)
        : base("FieldSys/ShowHeroBattleWinPanel", statisticsCall, continueCall)
    {
        m_panel = m_gameObject.GetComponent<UIPanel>();

        GameObject fieldSc = TGCommonFunc.GetGameObjectByName(m_gameObject, "StarsParent");
        m_starBox = new BattleResultStarBox(fieldSc);

        GameObject heros = TGCommonFunc.GetGameObjectByName(m_gameObject, "Heros");
        m_herosBox = new BattleResultHerosBox(heros);

        GameObject mainLevel = TGCommonFunc.GetGameObjectByName(m_gameObject, "MainLevel");
        m_player = new AfterPlayerTextureHeadUIMgr(mainLevel);
        m_continueBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Continue");
    }

    public override void Update(double time)
    {
        if (null != m_player)
        {
            m_player.Update(time);
        }

        if (null != m_herosBox)
        {
            m_herosBox.Update(time);
        }
    }

    public void Show(int fieldScore, List<AfterHaveHeadData> heroDataList, AfterHeroBaseData playerData, string playerName, Material head, System.Action finishCall)
    {
        m_finishCall = finishCall;
        m_gameObject.SetActive(true);
        // The continue button stays hidden until RealFinish runs.
        m_continueBtn.SetActive(false);
        m_starBox.ShowStar(fieldScore);
        m_player.SetData(playerData, playerName, head);
        // Hero entries from an earlier show are hidden before the coroutine fills them again.
        m_herosBox.HideAll();
        m_panel.StartCoroutine(m_herosBox.SetFieldWinResult(heroDataList, new System.Action(RealFinish)));
    }

    public void RealFinish()
    {
        m_panel.StopAllCoroutines();
        m_continueBtn.SetActive(true);

        if (null != m_finishCall)
        {
            m_finishCall();
        }
    }

    public override void Hide()
    {
        // Stopping the coroutines first means a hidden panel never reaches RealFinish from a hero
        // stage that was still running.
        m_panel.StopAllCoroutines();
        m_gameObject.SetActive(false);
    }
}
