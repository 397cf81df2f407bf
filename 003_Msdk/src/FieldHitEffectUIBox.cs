/*
 * Shows a combo counter at the top of the battle screen. SetCount raises the target, and an
 * AddCount coroutine steps the label up by one every 0.2 s. When counting ends, it can call Hide,
 * which fades the box out over 1 s after a 2 s delay. RealHide runs when the tween finishes and
 * deactivates the box only if m_show is still false. Counts below m_startShowCount are recorded
 * without showing anything.
 */
using UnityEngine;
using System.Collections;

//战斗场景顶部 连击提示
public class FieldHitEffectUIBox
{
	private GameObject m_boxGO;
	private UIWidget m_boxWidget;
	private GameObject m_mainBox;
	private UISpriteLabel m_countLabel;
	private TweenAlpha m_tweenAlpha;
	private bool m_show;
	private int m_preCount;
	private int m_maxCount;
	
	private Coroutine m_curCorourine;

	private bool m_finishHide;

	private bool m_delayShow;
	private int m_startShowCount;

	private bool m_inDelayShow;
	
	public FieldHitEffectUIBox(GameObject boxGO, bool delayShow, int startShowCount)
	{
		m_delayShow = delayShow;
		m_startShowCount = startShowCount;

		m_boxGO = boxGO;
		m_boxWidget = m_boxGO.GetComponent<UIWidget>();
		m_mainBox = TGCommonFunc.GetGameObjectByName(m_boxGO, "CountBox");
		m_countLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_boxGO, "SpriteLabel_Count");
		m_tweenAlpha = m_mainBox.GetComponent<TweenAlpha>();
		// RealHide runs at the end of every tween, including fades that a later SetCount
		// interrupts. The m_show check keeps a revived box visible.
		m_tweenAlpha.AddOnFinished(RealHide);
	}
	
	public void Destory()
	{
		m_boxGO = null;
		m_boxWidget = null;
		m_mainBox = null;
		m_countLabel = null;
		m_tweenAlpha = null;
	}

	public void ClearCount()
	{
		StopCoroutine();
		m_preCount = 0;
		m_maxCount = 0;
	}

	private IEnumerator DelayShowMain()
	{
		m_inDelayShow = true;

		m_mainBox.SetActive(false);
		if(m_delayShow)
		{
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			yield return 1;
		}
		m_mainBox.SetActive(true);
		m_countLabel.Reposition();
	}

	public void SetCount(int count, bool finishHide = true)
	{

		if(count == 0)
			return;

		// Counts at or below the current maximum are ignored until ClearCount resets it.
		if(m_maxCount >= count)
		{
			return;
		}

		// Example: with a threshold of 3, a count of 2 is stored silently, and a later count of 5
		// counts up from 2.
		if(m_startShowCount > count)
		{
			m_maxCount = count;
			m_preCount = count;
			return;
		}

		//淡入动画持续0.3
		m_tweenAlpha.ResetToBeginning();
		m_tweenAlpha.enabled = false;
		m_tweenAlpha.duration = 0.3f;
		m_tweenAlpha.delay = 0f;
		m_finishHide = finishHide;
		m_show = true;
		m_maxCount = count;
		
		m_boxGO.SetActive(true);

		if(!m_inDelayShow && m_boxGO.activeInHierarchy)
			m_boxWidget.StartCoroutine(DelayShowMain());
		
		// Only one counting coroutine runs at a time. A raised target during counting, or while
		// the box is inactive, moves m_preCount straight to the new maximum.
		if(m_curCorourine == null && m_boxGO.activeInHierarchy)
		{	//每次加1
			SetRealCount(m_preCount);
			m_curCorourine = m_boxWidget.StartCoroutine(AddCount());
		}
		else
			m_preCount = m_maxCount;
	}
	
	private void SetRealCount(int count)
	{
		m_countLabel.text = count.ToString ();
	}
	
	private IEnumerator AddCount()
	{
		for (int i = m_preCount; i < m_maxCount; i++)
		{
			// Steps are taken and waited on only while the box is active in the hierarchy.
			// Otherwise iterations pass without waiting.
			if (m_boxGO.activeInHierarchy)
			{
				m_preCount++;
				m_preCount = Mathf.Clamp(m_preCount, 0, m_maxCount);
				SetRealCount(m_preCount);
				yield return new WaitForSeconds(0.2f);
			}
		}
		m_preCount = m_maxCount;
		SetRealCount(m_preCount);

		if(m_boxGO.activeInHierarchy)
		yield return 1;

		if (m_finishHide)
		{
			Hide(false);//2秒后开始淡出 1秒的时间
		}
	}
	
	private void StopCoroutine()
	{
		if (m_curCorourine != null)
		{
			m_boxWidget.StopCoroutine (m_curCorourine);
			m_curCorourine = null;
		}
	}
	
	public void Hide(bool isReal = false)
	{
		StopCoroutine ();
		// Hiding first shows the final count so the fade never displays a partial number.
		m_preCount = m_maxCount;
		SetRealCount(m_preCount);
		m_show = false;//这两行放到前面去 效果变差
		if (isReal)
		{
			RealHide();
		}
		else
		{//2秒后开始淡出 1秒的时间
			m_tweenAlpha.enabled = true;
			m_tweenAlpha.delay = 2f;
			m_tweenAlpha.duration = 1f;
			m_tweenAlpha.ResetToBeginning();
			m_tweenAlpha.PlayForward();
		}
	}
	
	private void RealHide()
	{
		if (!m_show)
		{
			if(m_boxWidget != null)
				m_boxWidget.StopAllCoroutines();
			if(m_boxGO != null)
				m_boxGO.SetActive(false);
		}
		m_inDelayShow = false;
	}
	
}
