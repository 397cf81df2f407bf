/*
 * Watches a target transform each frame and raises MoveToNotify when the target moves beyond the
 * follow distance from this object, and StopMoveNotify once it is back within range. After a
 * random 3 to 7 seconds of idling, it raises ActingNotify with a callback that restarts the idle
 * clock.
 */
using UnityEngine;

public class PetFollower : MonoBehaviour
{
	public Transform m_target {get;set;}
	public Transform m_pet {get;set;}
	Vector3 m_targetLastPos;
	public float m_followDistance{get;set;}
	public System.Action<Vector3> MoveToNotify;
	public System.Action StopMoveNotify;
	
	bool m_needMove;
	float m_actingInterval;
	float m_idleTime;
	float RandomActingInterval()
	{
		return Random.Range(3f,7f);
	}
	public System.Action<System.Action> ActingNotify;

	void Awake()
	{
		m_followDistance = 1;

		m_pet = transform;
		m_needMove = false;

		// float.MaxValue keeps Time.time minus idle time negative, which disables the acting timer
		// until an idle start is recorded.
		m_idleTime = float.MaxValue;
		m_actingInterval = RandomActingInterval();
	}

	void Update()
	{
		if(m_target)
		{	
			if(m_targetLastPos != m_target.transform.position)
			{
				if(CheckNeedMove())
				{
					m_needMove = true;

					if(MoveToNotify != null)
					{
						MoveToNotify(m_target.position);
					}

					m_idleTime = float.MaxValue;
				}
			}
			else if(m_needMove)
			{
				if(!CheckNeedMove())
				{
					m_needMove = false;

					m_idleTime = Time.time;

					if(StopMoveNotify != null)
					{
						StopMoveNotify();
					}
				}
			}
			m_targetLastPos = m_target.transform.position;

			if(Time.time - m_idleTime > m_actingInterval)
			{
				m_actingInterval = RandomActingInterval();

				m_idleTime = float.MaxValue;

				if(ActingNotify != null)
				{
					// The acting timer stays disabled until the listener invokes ActingEnd.
					ActingNotify(ActingEnd);
				}
			}
		}
	}	
	
	bool CheckNeedMove()
	{
		return (Vector3.Distance(m_target.transform.position,m_pet.position)>m_followDistance);
	}

	void ActingEnd()
	{
		m_idleTime = Time.time;
	}

}
