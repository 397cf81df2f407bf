using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Timers in seconds on the game's clock. The start class calls TimerHelper.Update(time) once a
/// frame with the same monotonic seconds clock that the sub-systems get; a timer set between two
/// calls is due its delay after the last one. Ids start at 1 and are never reused, so KillTimer
/// takes -1, 0 and ids of timers already gone. In an Update the timers due when it starts fire in id
/// order, each at most once; one killed by an earlier callback does not fire, and one set by a
/// callback waits for the next Update. A repeat timer is due again an interval after its last due
/// time.
/// </summary>
public static class TimerHelper
{
    class Timer
    {
        public TimerFunctionDelegate m_func;
        public double m_dueTime;
        public float m_interval;
        public bool m_repeat;
    }

    private static SortedDictionary<int, Timer> m_timers = new SortedDictionary<int, Timer>();

    private static int m_lastId;

    private static double m_curTime;

    public static int SetTimer(TimerFunctionDelegate func, float delay, bool repeat = false)
    {
        m_timers.Add(++m_lastId, new Timer { m_func = func, m_dueTime = m_curTime + delay, m_interval = delay, m_repeat = repeat });
        return m_lastId;
    }

    public static int SetRepeatTimer(TimerFunctionDelegate func, float interval)
    {
        return SetTimer(func, interval, true);
    }

    public static void KillTimer(int id)
    {
        m_timers.Remove(id);
    }

    public static void Update(double time)
    {
        m_curTime = time;
        int[] dueIds = m_timers.Where(kv => kv.Value.m_dueTime <= time).Select(kv => kv.Key).ToArray();
        foreach (int id in dueIds)
        {
            Timer timer;
            if (!m_timers.TryGetValue(id, out timer))
            {
                continue;
            }
            if (timer.m_repeat)
            {
                timer.m_dueTime += timer.m_interval;
            }
            else
            {
                m_timers.Remove(id);
            }
            if (timer.m_func != null)
            {
                timer.m_func();
            }
        }
    }
}
