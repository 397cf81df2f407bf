/*
 * Animates an integer between two values over a time span. Each Update sends the callback the Lerp
 * value truncated to int. Once Time.time is past the end, it sends the exact target, then resets
 * and stops.
 */
using UnityEngine;

public class NumLepHelper{

	int m_from;
	int m_to;
	OnLerpHandler m_callBack;
	bool m_working;
	float m_startTime;
	float m_endTime;

	public NumLepHelper(){
        End();
	}

	public void Start(int from, int to, float time, OnLerpHandler callBack){
		m_from = from;
		m_to = to;
		m_callBack = callBack;
		m_working = true;
        m_startTime = Time.time;
		m_endTime = Time.time + time;
	}

	public void Update(){
		if (!m_working || m_callBack == null) {
			return;
		}

		if (Time.time > m_endTime) {
			m_callBack(m_to);
			End();
        } else if(Time.time <= m_endTime && Time.time >= m_startTime){
			// A time of 0 makes start equal end, so rate is 1. For example, 0 to 3 at half the
			// span gives 1.5, which is truncated to 1.
			float rate = m_endTime > m_startTime ? (Time.time - m_startTime)/ (m_endTime - m_startTime) : 1f;
			float curValue = Mathf.Lerp (m_from, m_to, rate);
			m_callBack((int)curValue);
		}
	}
    void End(){
		m_from = 0;
		m_to = 0;
        m_callBack = null;
		m_working = false;
		m_startTime = 0;
		m_endTime = 0;
    }
}
