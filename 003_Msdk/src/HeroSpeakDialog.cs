/*
 * Shows a timed speech bubble. SetContents sets the text, the duration and an optional action, and
 * Show(true) starts the timer. Update then hides the bubble once the duration has passed and runs
 * the action once. SetPosition places the bubble in world space.
 */
using System;
using UnityEngine;

public class HeroSpeakDialog : MonoBehaviour
{
	private UILabel m_dialogLabel;

	private UISprite m_dialogBackground;

	private bool m_show;

	private float m_time;

	private float m_hideTime;

	private float m_showLength;

	private Action m_action;

	private void Start()
	{
		m_dialogLabel = TGCommonFunc.GetComponentByName<UILabel>(base.gameObject, "Label");
		m_dialogBackground = TGCommonFunc.GetComponentByName<UISprite>(base.gameObject, "Sprite_Background");
		base.gameObject.SetActive(false);
	}

	public void Show(bool show)
	{
		m_show = show;
		base.gameObject.SetActive(show);
		if (m_show)
		{
			m_time = Time.time;
			// The duration is read here, so SetContents must come before Show(true). A later
			// SetContents does not extend a bubble that is already showing.
			m_hideTime = m_time + m_showLength;
		}
	}

	public void SetContents(string str, float time, Action action = null)
	{
		m_dialogLabel.text = str;
		m_showLength = time;
		Vector2 printedSize = m_dialogLabel.printedSize;
		// The label is shifted left by half its printed width, and the background is padded by 15
		// on each axis. For example, a 100×30 text puts the label at x -50 with a 115×45
		// background.
		m_dialogLabel.transform.localPosition = new Vector3(0f - printedSize.x / 2f, -22f);
		m_dialogBackground.width = (int)(printedSize.x + 15f);
		m_dialogBackground.height = (int)(printedSize.y + 15f);
		m_action = action;
	}

	public void SetPosition(Vector3 pos)
	{
		base.transform.position = pos;
	}

	private void Update()
	{
		m_time = Time.time;
		if (m_show && m_time >= m_hideTime)
		{
			m_show = false;
			Show(false);
			// The action runs only on this timed hide, not when Show(false) is called directly. It
			// is then cleared, so it fires at most once per SetContents.
			if (m_action != null)
			{
				m_action();
				m_action = null;
			}
		}
	}
}
