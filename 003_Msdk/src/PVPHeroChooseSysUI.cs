/*
 * Drives the hero draft screen's widgets under one root GameObject and forwards button presses to
 * an IFormationBaseInterface callback. The constructor finds each widget by child name, wires the
 * Next, Exit, background and one-click buttons, and leaves the screen hidden with a gray Next
 * button. The draft system then calls in to show picks, tips, remaining time and the turn-order
 * coin animation. That animation runs on three timers, which Destory also kills.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPHeroChooseSysUI
{

    /// <summary>
    /// Maps each filter button's child name under Options to its language key. Every child of
    /// Options must have a name listed here, or the dictionary lookup throws.
    /// </summary>
    static readonly Dictionary<string, string> m_btnsNameDic = new Dictionary<string, string>
    {
        { "Button_ALL", "ECardAttackType_None" },
        { "Button_MT", "ECardAttackType_Tank" },
        { "Button_AD", "ECardAttackType_AD" },
        { "Button_AP", "ECardAttackType_AP" }
    };

	private GameObject m_root;
	private AllHeroPanel m_allPanel;
	private EnemyHeroPanel m_enemyHeroListPanel;
	private MineHeroPanel m_mineHeroPanel;
	private UILabel m_leftTime;
	private HeroTypeBtn[] m_heroTypeBtn;
	private IFormationBaseInterface m_callBack;

	/// <summary>
	/// Timer ids for the coin animation; -1 means none is set.
	/// </summary>
	private int m_timeId1;
	private int m_timeId2;
	private int m_timeId3=-1;
	const float FLIPDELAY = 0.5f;
	private UISprite m_enemyFlip;
	private UISprite m_mineFlip;
	private UILabel m_enemyTips;

	private GameObject m_selectShelter;
	private UILabel m_selectShelterTips;

	private GameObject m_nextBtn;
	private UILabel m_nextBtnLabel;

	private GameObject m_flipGo;

    private GameObject m_questtionPanel;

    private Vector3 m_mineFlipPos;
    /// <summary>
    /// Shift applied to the player's coin sprite while the one-click button is shown, relative to
    /// m_mineFlipPos saved in the constructor.
    /// </summary>
    private Vector3 m_mineFlipPosOffset = new Vector3(0, 30, 0);

    private GameObject Button_UpDown;
    private UILabel Label_Button_UpDown;
    /// <summary>
    /// Current label choice set by SetUpDownState; it is passed to the callback on click.
    /// </summary>
    private bool m_up;
    private UILabel m_remainCount;

	public PVPHeroChooseSysUI(GameObject go, IFormationBaseInterface callBack)
	{
        m_timeId1 = -1;
        m_timeId2 = -1;
        m_timeId3 = -1;
		m_callBack = callBack;
		m_root = go;

        m_leftTime = TGCommonFunc.GetComponentByName<UILabel>(m_root, "TimeLeft");
        
		GameObject slotTypes = TGCommonFunc.GetGameObjectByName(m_root, "Options");
		int heroTypeBtnNum = slotTypes.transform.childCount;
		m_heroTypeBtn = new HeroTypeBtn[heroTypeBtnNum];

		LanguageMap map = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
		if (map != null)
		{
			// If the language map is missing, the loop is skipped and every filter button entry
			// stays null.
			for (int i = 0; i < heroTypeBtnNum; i++)
			{
				GameObject tmpGo = slotTypes.transform.GetChild(i).gameObject;
				string key = m_btnsNameDic[tmpGo.name];
				string text = map.Translate(key, true);
				m_heroTypeBtn[i] = new HeroTypeBtn(tmpGo, text, callBack.SelectCardType);
			}
		}

		m_allPanel = new AllHeroPanel(TGCommonFunc.GetGameObjectByName(m_root, "HeroList"), m_callBack);
		m_enemyHeroListPanel = new EnemyHeroPanel(TGCommonFunc.GetGameObjectByName(m_root, "EnemyList"), m_callBack);
		m_mineHeroPanel = new MineHeroPanel(TGCommonFunc.GetGameObjectByName(m_root, "MineList"), m_callBack);

		m_enemyFlip = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_FlipEnemy");
		m_enemyFlip.gameObject.SetActive(false);
        m_mineFlip = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_FlipMine");
        m_mineFlipPos = m_mineFlip.gameObject.transform.localPosition;
	    m_mineFlip.enabled = false;
		m_enemyTips = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_TipsEnemy");
		m_enemyTips.gameObject.SetActive(false);

		m_selectShelter = TGCommonFunc.GetGameObjectByName(m_root, "SelectShelter");
		// This is called before m_selectShelterTips is assigned, which works because empty text
		// only deactivates the shelter.
		ShowSelectShelter(string.Empty);
		m_selectShelterTips = TGCommonFunc.GetComponentByName<UILabel>(m_selectShelter, "Label");

        m_questtionPanel = TGCommonFunc.GetGameObjectByName(m_root, "Panel_Questtion");

		m_nextBtn = TGCommonFunc.GetGameObjectByName(m_root, "NextBtn");
		m_nextBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_nextBtn, "Label");
		TGCommonFunc.AddBtnMsg(m_nextBtn, OnNextStep);

        GameObject exitBtn = TGCommonFunc.GetGameObjectByName(m_root, "ExitBtn");
        TGCommonFunc.AddBtnMsg(exitBtn, OnGiveUp);

        GameObject bg = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_PanelBg");
        // Clicking the background calls ClickCancel on the callback.
        TGCommonFunc.AddBtnMsg(bg, senderObj =>
        {
            callBack.ClickCancel();
        });

		// The screen starts hidden with Next disabled until the draft system enables them.
		Enable(false);
		SetNextBtnState(ENextBtnState.Gray);


        Button_UpDown = TGCommonFunc.GetGameObjectByName(m_root, "Button_UpDown");
        Label_Button_UpDown = TGCommonFunc.GetComponentByName<UILabel>(Button_UpDown,"Label");

        m_remainCount = TGCommonFunc.GetComponentByName<UILabel>(m_root,"remainCount");

        TGCommonFunc.AddBtnMsg(Button_UpDown,OnUpDownClick);

        SetUpDownState(true);
        SetRemainCount(string.Empty);
	}


    //上阵武将：一键上阵 下一层武将：一键下阵 
    public void EnableUpDownBtn(bool enable)
    {
        Button_UpDown.SetActive(enable);
        // While the button is visible, the player's coin moves up by 30 and shrinks to 0.8 scale.
        // It returns to its saved position and full scale when the button is hidden.
        if(enable)
        {
            m_mineFlip.gameObject.transform.localPosition = m_mineFlipPos + m_mineFlipPosOffset;
            m_mineFlip.gameObject.transform.localScale = Vector3.one*0.8f;
        }
        else
        {
            m_mineFlip.gameObject.transform.localPosition = m_mineFlipPos;
            m_mineFlip.gameObject.transform.localScale = Vector3.one;
        }
    }

    public void SetUpDownState(bool up)
    {
        m_up = up;
        if(m_up)
        {
            Label_Button_UpDown.text = "一键上阵";
        }
        else
        {
            Label_Button_UpDown.text = "一键下阵";
        }
    }

    /// <summary>
    /// 上阵武将：一键上阵 下一层武将：一键下阵 
    /// </summary>
    void OnUpDownClick(GameObject go)
    {
        m_callBack.OnUpDownClick(m_up);
    }    
    public void Enable(bool enable)
	{
		if (m_root != null)
		{
			m_root.SetActive(enable);
		}
	}

	public void Destory()
	{
		// Kills the coin timers before destroying the root, so their callbacks cannot run against
		// destroyed widgets. Setting m_root to null makes a second call do nothing.
		if (m_root != null)
		{
			TimerHelper.KillTimer(m_timeId1);
			TimerHelper.KillTimer(m_timeId2);
			TimerHelper.KillTimer(m_timeId3);
            m_timeId1 = -1;
            m_timeId2 = -1;
            m_timeId3 = -1;

			Object.Destroy(m_root);
			m_root = null;
		}
	}

    public void setLeftTime(string leftTime)
    {

        m_leftTime.text = leftTime;
    }
	public void SetSelectBtns(string name)
	{
		for (int i = 0; i < m_heroTypeBtn.Length; i++)
		{
			m_heroTypeBtn[i].SetSelected(name);
		}
	}

	public void SetHeroPanelInfo(List<FormationHeroInfoData> dataList,bool resetPosition)
	{
		m_allPanel.SetCardInfo(dataList,resetPosition);
	}

	public void SetEnemyHeroInfo(List<FormationHeroInfoData> dataList)
	{
		m_enemyHeroListPanel.SetEnemyHeroInfo(dataList);
	}

    public void ShowQuesttionPanel(bool togetherPick)
    {
        // Together mode shows the question panel and hides the enemy pick list, which only the
        // alternating draft uses.
        m_questtionPanel.SetActive(togetherPick);
        m_enemyHeroListPanel.Enable(!togetherPick);
    }

	public void SetMineHeroInfo(List<FormationHeroInfoData> dataList, int fightNum)
	{
		m_mineHeroPanel.SetMineHeroInfo(dataList);
	}

    void OnNextStep(GameObject go)
    {
        m_callBack.StartBattle();
        RobberCoutdate.GetInstance().m_RobberEnter = true;
        
    }

    void OnGiveUp(GameObject go)
    {
        m_callBack.BackToLastSys();
    }

    public void SetNextBtnState(ENextBtnState state)
    {
        // Normal and Gray swap the sprite and label color and toggle the BoxCollider2D, so a gray
        // button cannot be clicked. Active only logs.
        switch (state)
        {
            case ENextBtnState.Normal:
				m_nextBtn.GetComponent<UISprite>().spriteName = "button1";
				m_nextBtnLabel.color = new Color(245 / 255f, 245 / 255f, 245 / 255f);
                m_nextBtn.GetComponent<BoxCollider2D>().enabled = true;
                break;
            case ENextBtnState.Gray:
				m_nextBtn.GetComponent<UISprite>().spriteName = "button1_0";
				m_nextBtnLabel.color = new Color(135 / 255f, 150 / 255f, 162 / 255f);
                m_nextBtn.GetComponent<BoxCollider2D>().enabled = false;
                break;
            case ENextBtnState.Active:
                Debug.Log("点我");
                break;
        }
    }

    public void ShowSelectShelter(string text)
    {
        // Null or empty text hides the shelter; any other text, even a single space, shows it with
        // that text.
        if (string.IsNullOrEmpty(text))
        {
            m_selectShelter.SetActive(false);
        }
        else
        {
            m_selectShelter.SetActive(true);
            m_selectShelterTips.text = text;
        }
    }

    public void ShowEnemyTips(bool show)
    {
        m_enemyTips.gameObject.SetActive(show);
    }


    public void ShowTogetherCoin()
    {
	    // Together mode has no turn order, so both coin sprites are shown at once without the
	    // animation.
	    m_mineFlip.spriteName = "xianshou1";
	    m_enemyFlip.spriteName = "xianshou2";
        m_mineFlip.enabled = true;
        m_enemyFlip.gameObject.SetActive(true);
    }

    public void FlipTheCoin(bool isFirst, System.Action endAction)
    {
        // Both coins are hidden and get their sprites by turn order. The attack or defend effect
        // is instantiated under m_root but kept inactive, and three timers run it: at 0.5 s the
        // effect appears, at 1.83 s both coins appear, and at 0.5 s plus the effect length the
        // effect is destroyed and endAction runs.
        if (m_mineFlip != null && m_enemyFlip != null)
        {
            m_mineFlip.enabled = false;
            m_enemyFlip.gameObject.SetActive(false);
	        m_mineFlip.spriteName = isFirst ? "xianshou1" : "xianshou2";
	        m_enemyFlip.spriteName = isFirst ? "xianshou2" : "xianshou1";
            var path = isFirst ? "_Attack" : "_Defend";
            m_flipGo = PubMethod.GetInstanceGObyPath("PVPHeroChooseSys/FXU_YingBi" + path, m_root);
            // The effect length defaults to 2 s, which ends the animation at 2.5 s. If the light
            // particle system is found, its start delay plus duration is used instead; e.g. 1.0 +
            // 1.5 ends it at 3.0 s.
            float effectLen = 2.0f;
            if(m_flipGo!=null)
            {
                m_flipGo.SetActive(false);
                var lightGo = TGCommonFunc.GetGameObjectByName(m_flipGo,"FXU_Light10_A");
                if(lightGo!=null)
                {
                    var lightSys = lightGo.GetComponent<ParticleSystem>();


                    effectLen = lightSys.startDelay + lightSys.duration;
                }
            }
            // Timer ids are stored so Destory can cancel a flip that is still in progress.
            m_timeId3 = TimerHelper.SetTimer(() =>
            {   
                if(m_flipGo!=null)
                {
                m_flipGo.SetActive(true);
                }
            }, FLIPDELAY);

            m_timeId1 = TimerHelper.SetTimer(() =>
            {
                if (m_mineFlip != null)
                {
                    m_mineFlip.enabled = true;
                }
                if (m_enemyFlip != null)
                {
                    m_enemyFlip.gameObject.SetActive(true);
                }
            }, FLIPDELAY + 1.33f);

            m_timeId2 = TimerHelper.SetTimer(() =>
            {
                Object.Destroy(m_flipGo);
                if (endAction != null) endAction();
            }, FLIPDELAY + effectLen);
        }
    }

    /// <summary>
    /// 在滚动条界面显示剩余出战人次和可用出战人次
    /// </summary>
    public void SetRemainCount(string countStr)
    {
        // A missing remainCount label makes this do nothing.
        if (m_remainCount == null)
        {
            return;
        }
        m_remainCount.text = countStr;
    }

}
