/*
 * Manages two scrolling notice boards, a system board and a game board. Each is a RollingBroadUI
 * component added to its own copy of the same prefab. RollingBroadManger decides for each
 * sub-system which board may play. Each RollingBroadUI queues text notices and scrolls them across
 * its clipped panel with a TweenPosition, replaying a notice until its count runs out and waiting
 * Interval seconds between plays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class RollingBroadManger
{
    public RollingBroadManger(GameObject camera)
    {
        var sysList = new List<ESubSys>()
        {
            ESubSys.Hall,
            ESubSys.MainCity,
            ESubSys.RiskHall,
        };
        // Game notices show only in these sub-systems.
        m_gameNoticeFilter = new List<ESubSys>(sysList);

        sysList = new List<ESubSys>()
        {
            ESubSys.Login,
            ESubSys.Loading,
            ESubSys.AttriAlloc,
        };
        // System notices show everywhere except these sub-systems.
        m_sysNoticeFilter = new List<ESubSys>(sysList);

        {
            GameObject go = PubMethod.GetInstanceGObyPath("RollingBoard/RollingBoardUI", camera);
            go.name = "SysBoardUi";
            // The system board sits above the game board (y 250 versus 180).
            go.transform.localPosition = new Vector3(0, 250, 0);
            m_sysBoardUi = go.AddComponent<RollingBroadUI>();
        }

        {
            GameObject go = PubMethod.GetInstanceGObyPath("RollingBoard/RollingBoardUI", camera);
            go.name = "GameBoardUi";
            go.transform.localPosition = new Vector3(0, 180, 0);
            m_gameBoardUi = go.AddComponent<RollingBroadUI>();
        }
    }

    public void SetShowBoard(ESubSys curSys)
    {
        // The two filters work in opposite senses: the game list allows, the system list blocks.
        m_showGameNotice = m_gameNoticeFilter.Contains(curSys);
        m_gameBoardUi.Show(m_showGameNotice);
        m_showSysNotice = !m_sysNoticeFilter.Contains(curSys);
        m_sysBoardUi.Show(m_showSysNotice);
    }

    public void Update()
    {

    }

    public void InsertGameBoard(string msg)
    {
        // Each game notice plays once; playback starts only if the game board is currently
        // allowed.
        m_gameBoardUi.InsertNotice(msg, 1, m_showGameNotice);
    }

    private const float m_interval = 600.0f;

    private const int m_sysNoticeTimes = 2;

    private RollingBroadUI m_gameBoardUi;
    private RollingBroadUI m_sysBoardUi;

    private bool m_showGameNotice;
    private bool m_showSysNotice;
    private List<ESubSys> m_gameNoticeFilter;
    private List<ESubSys> m_sysNoticeFilter;
    private float m_time;
}

public class RollingBroadUI : MonoBehaviour
{
    public float Interval = 2;

    private GameObject m_noticeGo;
    private UILabel m_textLabel;
    private TweenPosition m_tweener;
    private Queue<RollingBroadData> m_noticeList;
    private RollingBroadData m_curNoticeData;
    private bool m_isPlay;
    private float m_width;
    private float m_time;
    private float m_nextTime;
    
    private void Awake()
    {
        m_noticeGo = gameObject;
        UIPanel panel = gameObject.GetComponent<UIPanel>();
        // The panel's clip width sets how far a notice travels.
        m_width = panel.finalClipRegion.z;

        m_textLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Tip");
        m_tweener = TGCommonFunc.GetComponentByName<TweenPosition>(gameObject, "Label_Tip");
        m_isPlay = false;
        m_noticeList = new Queue<RollingBroadData>();
        m_nextTime = -1;
        // When a scroll finishes, the next play is scheduled Interval seconds later; Update fires
        // it.
        m_tweener.AddOnFinished(() =>
        {
            m_nextTime = m_time + Interval;
        });
    }

    public void Show(bool show)
    {
        m_noticeGo.SetActive(show);
        if (!show)
        {
            m_isPlay = false;
        }
        else
        {
            m_isPlay = true;
            PlayContinue();
        }
    }

    public void Update()
    {
        m_time = Time.realtimeSinceStartup;
        if(m_nextTime >= 0 && m_time >= m_nextTime)
        {
            // Reset to -1 first so each scheduled play runs only once.
            m_nextTime = -1;
            PlayContinue();
        }
    }

    public void InsertNotice(string text, int times, bool play)
    {
        m_noticeList.Enqueue(new RollingBroadData() { Broad = text, Times = times });
        // Only starts playback when idle; otherwise the notice waits in the queue.
        if (!m_isPlay && play)
        {
            m_isPlay = true;
            m_noticeGo.SetActive(true);
            PlayNext();
        }
    }

    public void Clear()
    {
        m_noticeList.Clear();
    }

    private void PlayContinue()
    {
        // Times counts the plays still due; at 0 the notice is done and the queue advances.
        if (m_curNoticeData.Times == 0)
        {
            PlayNext();
            return;
        }
        else
        {
            --m_curNoticeData.Times;
            m_tweener.ResetToBeginning();
            m_tweener.PlayForward();
        }
    }

    private void PlayNext()
    {
        if (m_noticeList.Count > 0)
        {
            m_curNoticeData = m_noticeList.Dequeue();
            // The play that starts here is counted up front, so a notice with Times 1 plays once
            // and then yields to the next.
            --m_curNoticeData.Times;
            m_textLabel.text = m_curNoticeData.Broad;
            float length = m_textLabel.width;
            // The text starts just right of the clip area and ends just left of it; a 300-wide
            // label on an 800-wide panel moves from 550 to -550.
            float beginPos = (length + m_width) / 2;
            float endPos = -(length + m_width) / 2;
            m_tweener.from = new Vector3(beginPos, 0, 0);
            m_tweener.to = new Vector3(endPos, 0, 0);
            m_tweener.ResetToBeginning();
            m_tweener.PlayForward();
        }
        else
        {
            // An empty queue hides the board and clears the playing flag.
            Show(false);
        }
    }
}
