/*
 * Shows an animated combat-power number with the size of the gain beside it. The constructor
 * instantiates the prefab under the UI camera, caches the label, the "Container" collider and one
 * sprite per child of the gain display, then hides everything. PlayerLerper resets the UI, fills
 * the gain sprites with to minus recordFightNum, and starts the lerper from `from` to `to` with
 * SetLabel as its callback. Update forwards each tick to the lerper. When SetLabel receives the
 * final value it schedules CloseUI after 0.4 seconds, and m_timerID, shared by these methods,
 * holds that pending timer so CloseUI and Destroy can kill it.
 */
using UnityEngine;
using static GameClient;
/// <summary>
/// 战斗力动态显示
/// </summary>
public class FightingValueChangeUI
{
	private static readonly string m_uiPath = "PublicDialog/FightingValueChangeUI";
	private static readonly string m_labelStr = "FightingValueLabel";
	private static readonly string m_fightNumStr = "AddFightNum";
	
	/// <summary>
	/// The m_ui.
	/// </summary>
	private GameObject m_ui;
	private GameObject m_collider;
	private Animation m_anim;
	//动态增减的数字
	private UISpriteLabel m_label;
	private NumLepHelper m_lerper;
	private int m_to;
	private GameObject m_fightNumGO;
	private UISprite[] m_fightNum;
	
	private int m_timerID;
	
	public FightingValueChangeUI()
	{
		GameObject m_camera = EldaRaCore.GetIntance().GetUICameraGO();
		m_ui = PubMethod.GetInstanceGObyPath(m_uiPath, m_camera);
		m_anim = m_ui.GetComponent<Animation>();
		m_label = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_ui, m_labelStr);
		m_collider = TGCommonFunc.GetGameObjectByName(m_ui, "Container");
		
		m_fightNumGO = TGCommonFunc.GetGameObjectByName(m_ui, m_fightNumStr);
		// The number of children under the gain object sets the slot count: slot 0 holds the plus
		// sign and the rest hold digits, so a gain with more digits than slots minus one is cut
		// off.
		m_fightNum = new UISprite[m_fightNumGO.transform.childCount];
		for(int i = 0; i < m_fightNum.Length; i++)
		{
			m_fightNum[i] = m_fightNumGO.transform.GetChild(i).gameObject.GetComponent<UISprite>();
		}
		m_fightNumGO.SetActive(false);
		m_lerper = new NumLepHelper();
		// Everything stays hidden until PlayerLerper is called.
		m_ui.SetActive(false);
		m_timerID = -1;
	}
	
	public void Destroy()
	{
		// The pending close timer is killed before destruction, and m_ui is set to null, which
		// makes any later SetActive call return early.
		TimerHelper.KillTimer(m_timerID);
		m_timerID = -1;
		if(m_ui != null)
		{
			GameObject.Destroy(m_ui);
			m_ui = null;
		}
	}
	
	/// <summary>
	/// 更新.
	/// </summary>
	/// <param name='time'>
	/// 时间.
	/// </param>
	public void Update(double time)
	{
		if(m_lerper != null)
		{
			m_lerper.Update();
		}
	}
	
	/// <summary>
	/// 开始播放动画.
	/// </summary>
	/// <param name='from'>
	/// From.
	/// </param>
	/// <param name='to'>
	/// To.
	/// </param>
	/// <param name='time'>
	/// Time.
	/// </param>
	public void PlayerLerper(int from, int to, float time, int recordFightNum, bool showCollider = false)
	{
		// CloseUI kills a close timer left over from the previous play before the start animation
		// is played, so an earlier timer cannot close the new display.
		CloseUI();
		SetActive(true);
		m_collider.SetActive(showCollider);
		m_to = to;
		m_fightNumGO.GetComponent<TweenPosition>().enabled = true;
		m_fightNumGO.GetComponent<TweenPosition>().ResetToBeginning();
		// Example: to = 1250 and recordFightNum = 1000 give "250", so slots 0 to 3 become
		// "fight_add", "fight_2", "fight_5" and "fight_0", and every later slot is hidden.
		char[] fightNum = (to - recordFightNum).ToString().ToCharArray();
		for(int i = 0; i < m_fightNum.Length; i++)
		{
			m_fightNum[i].gameObject.GetComponent<TweenAlpha>().enabled = true;
			m_fightNum[i].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			m_fightNum[i].gameObject.SetActive(i < fightNum.Length + 1);	//+1是因为其中包含了增加两个字
			if(i < fightNum.Length + 1)
			{
				if(i == 0)
				{
					// Slot 0 always shows the plus sprite, and digit i-1 goes into slot i.
					m_fightNum[i].spriteName = "fight_add";
				}
				else
				{
					m_fightNum[i].spriteName = "fight_" + fightNum[i-1];
				}
			}
		}
		m_timerID = -1;	//避免跳转时，TimerHelper没有销毁的问题
		m_lerper.Start(from, to, time, SetLabel);
	}
	
	/// <summary>
	/// The root is activated for both true and false, because the closing animation also needs an
	/// active object; only the gain display follows the `active` flag.
	/// </summary>
	private void SetActive(bool active)
	{
		if(m_ui == null)
		{
			return;
		}
		if(m_ui.activeSelf == false)
		{
			m_ui.SetActive(true);
		}
		string animName = active ? "FX_FightingValueChangeUStart" : "FX_FightingValueChangeUOver";
		if(m_anim != null)
		{
			m_anim.Play(animName);
		}
		if(m_fightNumGO != null)
		{
			m_fightNumGO.SetActive(active);
		}
	}
	
	/// <summary>
	/// Pads num with leading zeros to the digit count of m_to, so the label keeps its width while
	/// counting. Example: m_to = 1250 and num = 87 give eqn 2 and the text "0087". A num longer
	/// than m_to makes eqn negative, and no padding is added.
	/// </summary>
	private void SetLabel(int num)
	{
		if(m_label != null)
		{
			int eqn = m_to.ToString().Length - num.ToString().Length;
			string a0 = string.Empty;
			for(int i = 0; i < eqn; i++)
			{
				a0 += "0";
			}
			a0 += num.ToString();
			m_label.text = a0.ToString();
		}
		// The -1 check schedules the close timer only once, even if the final value is reported
		// more than once.
		if(num == m_to && m_timerID == -1)
		{
			m_timerID = TimerHelper.SetTimer(CloseUI, 0.4f);
		}
	}
	
	private void CloseUI()
	{
		TimerHelper.KillTimer(m_timerID);
		m_timerID = -1;
		SetActive(false);
	}
}
