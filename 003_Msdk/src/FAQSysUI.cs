/*
 * Runs a five-question timed quiz on a UI panel built from a loaded prefab. The constructor finds
 * the labels and buttons, wires the answer and back buttons, and draws five question ids from the
 * quiz data table. Each question comes from GetQuesAndAnswerList, which advances QuestionCount and
 * sets rightAnswer and subTime before RefreshUI fills the labels and resets the timer. An answer
 * comes from OnSelectBtnClick or from the timer running out in OnUpdate; both call ShowResult,
 * then queue the next question a second later or, after the fifth, set isLastAnswerClick. OnUpdate
 * then reports the score once through m_uiEventCall, and HandleFromServer opens the reward panel
 * once isQuitGame is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Module.Log;
using UnityEngine;
using Systems.Battle;
using Protocol;

public class FAQSysUI : MiniGamesSysUIBase
{
    #region Attribute

    private int m_result = -1;       //服务器返回给客户端的值（1代表猜正确，0代表猜错）

    /// <summary>
    /// Game type received in HandleFromServer and passed on to the reward panel.
    /// </summary>
    private int m_gameType;

    /// <summary>
    /// Second server value; when it is 1, the result shown on the reward panel is forced to 0.
    /// </summary>
    private int isCloseBtnClick;

    /// <summary>
    /// Set by the back-button dialog or by the final score report; HandleFromServer opens the
    /// reward panel only once this is true.
    /// </summary>
    private bool isQuitGame;

    /// <summary>
    /// Marks a quit through the back button, which OnUpdate reports as 0 correct answers.
    /// </summary>
    private bool isQuitGameByBackButton;

    /// <summary>
    /// Set once the fifth question is answered or times out; on the next frame OnUpdate reports
    /// answerRightCount.
    /// </summary>
    private bool isLastAnswerClick = false;

    /// <summary>
    /// Once true, OnUpdate returns at once, so the score callback is sent a single time.
    /// </summary>
    private bool isResultReported = false;

    private int refreshId;

    /// <summary>
    /// Index into AnswerList of the correct choice for the current question, taken from its data
    /// row.
    /// </summary>
    private int rightAnswer;

    /// <summary>
    /// Questions fetched so far. It is incremented before the question is shown, so while question
    /// n is on screen it equals n, and AnswerResultList[QuestionCount - 1] is that question's
    /// progress slot.
    /// </summary>
    private int QuestionCount;

    /// <summary>
    /// Incremented in ShowResult when m_answer matches rightAnswer.
    /// </summary>
    private int answerRightCount;


    /// <summary>
    /// A timeout resets this to -1, so ShowResult compares no chosen index with rightAnswer.
    /// </summary>
    private int m_answer = -1;       //选择的答案
    

    private GameObject m_sysGO;
    private GameObject m_AnswerList;
    private GameObject m_AnswerResultList;
    private GameObject Btn_Back;

    private UILabel m_QuestionLabel;
    private UILabel m_QuestionCountLabel;

    /// <summary>
    /// Seconds left on the current question; OnUpdate counts it down toward zero.
    /// </summary>
    private float timer;
    /// <summary>
    /// Time limit per question, read from the data row in GetQuesAndAnswerList.
    /// </summary>
    private float subTime;

    private bool isChangeQuestion = false;


    private UISprite TimerColor;

    /// <summary>
    /// Answer buttons in child order; a button's position here is the answer index compared with
    /// rightAnswer.
    /// </summary>
    private List<GameObject> AnswerList;
    /// <summary>
    /// One progress slot per question, marked right or wrong in ShowResult.
    /// </summary>
    private List<GameObject> AnswerResultList;


    /// <summary>
    /// The five question ids drawn in the constructor, read in order by GetQuesAndAnswerList.
    /// </summary>
    private List<int> refreshIdList;

    private MiniGameRewardUI rewardUI;

    /// <summary>
    /// Receives AnswerBtn events: a null payload on each click and the final count at the end.
    /// </summary>
    private Action<MiniGameEventType, object> m_uiEventCall;

    #endregion

    #region Ctor && Dctor
    public FAQSysUI(Action<MiniGameEventType, object> uiEventCall) {
        m_uiEventCall = uiEventCall;
        // 不使用预设体
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        GameObject res = MiniGamesSys.GetInstance().assetBundleDic["MiniGamesSys/FAQGame"] as GameObject;
        m_sysGO = PubMethod.GetInstanceGobyPrefab(res, parent);

        m_QuestionLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "Question_Label").GetComponent<UILabel>();
        m_QuestionCountLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "QuestionTitle").GetComponent<UILabel>();

        TimerColor = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_Timer").GetComponent<UISprite>();

        m_AnswerList = TGCommonFunc.GetGameObjectByName(m_sysGO, "AnswerList");
        m_AnswerResultList = TGCommonFunc.GetGameObjectByName(m_sysGO, "AnswerResultList");
        Btn_Back = TGCommonFunc.GetGameObjectByName(m_sysGO, "Button_Back");

        AnswerList = new List<GameObject>();
        AnswerResultList = new List<GameObject>();

        for (int i = 0; i < m_AnswerList.transform.childCount; i++)
        {
            AnswerList.Add(m_AnswerList.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_AnswerResultList.transform.childCount; i++)
        {
            AnswerResultList.Add(m_AnswerResultList.transform.GetChild(i).gameObject);
        }

        // Buttons are looked up by the names Answer_0 to Answer_(n-1), so these names must match
        // the number of children; each button passes itself to OnSelectBtnClick.
        for (int i = 0; i < AnswerList.Count; i++)
        {
            GameObject answer = TGCommonFunc.GetGameObjectByName(m_AnswerList, "Answer_" + i.ToString());
            TGCommonFunc.AddBtnMsg(answer, OnSelectBtnClick);
        }


        //返回按钮的事件
        TGCommonFunc.AddBtnMsg(Btn_Back, delegate(GameObject onBtnClick)
        {
            // Confirming only sets the two flags; OnUpdate picks them up on its next frame and
            // reports 0.
            PublicDialogSys.GetInstance().ShowTextDialog("是否确定退出游戏?", (type, o) =>
            {
                if (type == DialogEventType.RightBtn)
                {
                    isQuitGame = true;
                    isQuitGameByBackButton = true;
                }
            }, TextDialogType.TwoBtn, 10000, false, false, false, false, "确定");
        });

        int firstId = TGLocalDataManager.getInstance().GetDataMap<FAQGameDataMap>().FirstId;
        int lastId = TGLocalDataManager.getInstance().GetDataMap<FAQGameDataMap>().LastId;

        // Five ids are drawn from the range firstId to lastId; GetQuesAndAnswerList indexes this
        // list at 0 to 4, so it needs five entries.
        refreshIdList = PubMethod.GetCertainNumFromRange(5, firstId, lastId);
    }

    /// <summary>
    /// This overload instantiates the passed object under the UI camera and uses the copy as
    /// m_sysGO. If obj is null the object is left with no UI references, so later calls would
    /// throw.
    /// </summary>
    public FAQSysUI(UnityEngine.Object obj, Action<MiniGameEventType, object> uiEventCall) {
        if (obj == null)
        {
            return;
        }

        m_uiEventCall = uiEventCall;

        // 不使用预设体
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        // The passed object is cast to GameObject and instantiated under the UI camera; the setup
        // after this mirrors the first constructor.
        m_sysGO = PubMethod.GetInstanceGobyPrefab(obj as GameObject, parent);

        m_QuestionLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "Question_Label").GetComponent<UILabel>();
        m_QuestionCountLabel = TGCommonFunc.GetGameObjectByName(m_sysGO, "QuestionTitle").GetComponent<UILabel>();

        TimerColor = TGCommonFunc.GetGameObjectByName(m_sysGO, "Sprite_Timer").GetComponent<UISprite>();

        m_AnswerList = TGCommonFunc.GetGameObjectByName(m_sysGO, "AnswerList");
        m_AnswerResultList = TGCommonFunc.GetGameObjectByName(m_sysGO, "AnswerResultList");
        Btn_Back = TGCommonFunc.GetGameObjectByName(m_sysGO, "Button_Back");

        AnswerList = new List<GameObject>();
        AnswerResultList = new List<GameObject>();

        for (int i = 0; i < m_AnswerList.transform.childCount; i++)
        {
            AnswerList.Add(m_AnswerList.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < m_AnswerResultList.transform.childCount; i++)
        {
            AnswerResultList.Add(m_AnswerResultList.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < AnswerList.Count; i++)
        {
            GameObject answer = TGCommonFunc.GetGameObjectByName(m_AnswerList, "Answer_" + i.ToString());
            TGCommonFunc.AddBtnMsg(answer, OnSelectBtnClick);
        }


        //返回按钮的事件
        TGCommonFunc.AddBtnMsg(Btn_Back, delegate(GameObject onBtnClick)
        {
            PublicDialogSys.GetInstance().ShowTextDialog("是否确定退出游戏?", (type, o) =>
            {
                if (type == DialogEventType.RightBtn)
                {
                    isQuitGame = true;
                    isQuitGameByBackButton = true;
                }
            }, TextDialogType.TwoBtn, 10000, false, false, false, false, "确定");
        });

        int firstId = TGLocalDataManager.getInstance().GetDataMap<FAQGameDataMap>().FirstId;
        int lastId = TGLocalDataManager.getInstance().GetDataMap<FAQGameDataMap>().LastId;

        refreshIdList = PubMethod.GetCertainNumFromRange(5, firstId, lastId);
    }

    #endregion

    #region PublicMethod
    public override void Enter(int gameType, MiniGameData gameData)
    {
        // GetQuesAndAnswerList runs first as the argument, so QuestionCount becomes 1 and subTime
        // and rightAnswer are set before RefreshUI resets the timer.
        RefreshUI(GetQuesAndAnswerList());
        timer = subTime;
    }
    /// <summary>
    /// Drops the UI references, destroys the instantiated panel and the answer objects, and
    /// disposes the reward panel if one was created.
    /// </summary>
    public override void OnDestroy()
    {
        m_AnswerList = null;
        m_AnswerResultList = null;
        Btn_Back = null;
        m_QuestionLabel = null;
        m_QuestionCountLabel = null;
        TimerColor = null;
        
        GameObject.DestroyImmediate(m_sysGO);
        m_sysGO = null;

        if (AnswerList != null)
        {
            for (int i = 0; i < AnswerList.Count; i++)
            {
                GameObject.Destroy(AnswerList[i]);
            }
            AnswerList.Clear();
            AnswerList = null;
        }
        
        if(AnswerResultList != null)
        {
            for (int i = 0; i < AnswerResultList.Count; i++)
            {
                GameObject.Destroy(AnswerResultList[i]);
            }
            AnswerResultList.Clear();
            AnswerResultList = null;
        }

        if(rewardUI != null)
        {
            rewardUI.OnDestroy();
        }
    }

    public override void OnUpdate()
    {
        if (m_sysGO == null)
        {
            return;
        }

        if (isResultReported)
        {
            return;
        }

        if (isQuitGame && isQuitGameByBackButton)
        {
            m_uiEventCall(MiniGameEventType.AnswerBtn, 0);
            isResultReported = true;
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;
        }
        else if (QuestionCount == 6 || isLastAnswerClick)
        {
            // This branch sets isQuitGame and isResultReported, so the callback is sent once;
            // later frames return early above.
            m_uiEventCall(MiniGameEventType.AnswerBtn, answerRightCount);
            isQuitGame = true;
            isResultReported = true;
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;
        }
        else
        {
            // Countdown: with subTime 10, after 4 seconds timer is 6 and the sprite fill is 0.6.
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                TimerColor.fillAmount = timer / subTime;
            }
            else if (timer <= 0)
            {
                m_answer = -1;
                // The timeout marks the current question's progress slot as wrong.
                GameObject answerError = TGCommonFunc.GetGameObjectByName(AnswerResultList[QuestionCount - 1], "AnswerFalse_Sprite");
                if (answerError != null)
                {
                    answerError.SetActive(true);
                }
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/FXU_FAQ01_Effect",
                AssetType.AT_Effect,
                ShowRightAnswerEffect, AnswerResultList[QuestionCount - 1]);

                ShowResult();

                // Resetting the timer keeps later frames out of this timeout branch during the
                // one-second wait, so each timeout is handled once per question.
                timer = subTime;
                // Before the fifth question the next one loads after one second; after it,
                // isLastAnswerClick makes the next frame report the score.
                if (QuestionCount < 5)
                {
                    TimerHelper.SetTimer(delegate()
                    {
                        RefreshUI(GetQuesAndAnswerList());
                    }, 1f);
                }
                else
                {
                    isLastAnswerClick = true;
                }
            }
        }
    }

    /// <summary>
    /// Expects three boxed ints; a negative result shows no reward panel.
    /// </summary>
    public override void HandleFromServer(List<object> serverData)
    {
        m_gameType = (int)serverData[0];
        isCloseBtnClick = (int)serverData[1]; //1代表运气不好
        m_result = (int)serverData[2]; //服务器返回给客户端的数据
        if (m_result >= 0)
        {
            if (isCloseBtnClick == 1)
            {
                m_result = 0;
            }
            if (false == isQuitGame)  //有关闭的话就不显示了，因为已经退出了
                return;

            // The reward panel loads asynchronously and is built in InitRewardCallBack.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/MiniGameRewardUI", AssetType.AT_Ui, InitRewardCallBack, null);
        }
    }

    /// <summary>
    /// Waits two seconds before building the reward panel and showing it with the game type, the
    /// result and the count 5.
    /// </summary>
    private void InitRewardCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        TimerHelper.SetTimer(delegate() { 
            rewardUI = new MiniGameRewardUI(obj, m_uiEventCall);
            rewardUI.Show(m_gameType, m_result, 5);
        },2);
    }

    #endregion

    #region PrivateMethod
    /// <summary>
    /// 选中答案的按钮事件
    /// </summary>
    /// <param name="btnGo"></param>
    public void OnSelectBtnClick(GameObject btnGo)
    {
        // Finds the clicked button's index by scanning AnswerList; that index becomes m_answer.
        for (int i = 0; i < AnswerList.Count; i++)
        {
            if (AnswerList[i] == btnGo)
            {
                GameObject Background = TGCommonFunc.GetGameObjectByName(AnswerList[i], "Background");
                if (Background != null)
                {
                    // Swaps in the pressed sprite and restores the normal sprite after 0.5
                    // seconds.
                    Background.GetComponent<UISprite>().spriteName = "adventure_11";
                    TimerHelper.SetTimer(delegate()
                    {
                        Background.GetComponent<UISprite>().spriteName = "adventure_10";
                    }, 0.5f);
                }
                m_uiEventCall(MiniGameEventType.AnswerBtn, null);
                m_answer = i;
                // Restarting the timer stops OnUpdate from also timing out this question during
                // the one-second pause before the next one.
                timer = subTime;

                ShowResult();

                if (QuestionCount < 5)
                {
                    TimerHelper.SetTimer(delegate()
                    {
                        RefreshUI(GetQuesAndAnswerList());
                    }, 1f);
                }
                else
                {
                    isLastAnswerClick = true;
                }
            }
        }
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    /// <param name="questionList"></param>
    public void RefreshUI(List<string> questionList)
    {
        // An empty list, as GetQuesAndAnswerList returns when a data row is missing, leaves the
        // previous question on screen.
        if (questionList == null || questionList.Count <= 0)
        {
            return;
        }

        // The title shows the question number, capped at 5; for example, QuestionCount 3 shows the
        // third.
        m_QuestionCountLabel.text = PubMethod.ConvertNumToChinese((QuestionCount < 6) ? QuestionCount : 5);
        
        m_QuestionLabel.text = questionList[0];

        for (int i = 0; i < AnswerList.Count; i++)
        {
            // Re-enables the buttons that ShowResult disabled for the previous question.
            AnswerList[i].collider2D.enabled = true;
        }
        // Index 0 of the list is the question and indexes 1 to n are the answers, so button i-1
        // gets questionList[i]; the list needs AnswerList.Count + 1 entries.
        for (int i = 1; i < AnswerList.Count + 1; i++)
        {
            GameObject answerLabel = TGCommonFunc.GetGameObjectByName(AnswerList[i - 1], "AnswerLabel");
            if (answerLabel != null)
            {
                answerLabel.GetComponent<UILabel>().text = questionList[i];
            }
        }

        timer = subTime;
    }

    /// <summary>
    /// 显示答对还是答错
    /// </summary>
    public void ShowResult()
    {
        // Disabling every collider blocks a second answer until RefreshUI enables them again; each
        // choice flashes its right or wrong mark for 0.5 seconds.
        for (int i = 0; i < AnswerList.Count; i++)
        {
            AnswerList[i].collider2D.enabled = false;
            if (i == rightAnswer)
            {
                //答案正确
                GameObject AnswerRight = TGCommonFunc.GetGameObjectByName(AnswerList[i], "AnswerRight_Sprite");
                if (AnswerRight != null)
                {
                    AnswerRight.SetActive(true);
                    TimerHelper.SetTimer(delegate()
                    {
                        AnswerRight.SetActive(false);
                    }, 0.5f);
                }
            }
            else
            {
                //答案错误
                GameObject AnswerFalse = TGCommonFunc.GetGameObjectByName(AnswerList[i], "AnswerFalse_Sprite");
                if (AnswerFalse != null)
                {
                    AnswerFalse.SetActive(true);
                    TimerHelper.SetTimer(delegate()
                    {
                        AnswerFalse.SetActive(false);
                    }, 0.5f);
                }
            }
        }

        // Picks this question's progress slot: after the third question QuestionCount is 3, the
        // index is 3, and slot 2 is marked.
        int index = Mathf.Clamp(QuestionCount, 0, AnswerResultList.Count);

        if (m_answer == rightAnswer)
        {
            answerRightCount++;

            GameObject AnswerRight = TGCommonFunc.GetGameObjectByName(AnswerResultList[index - 1], "AnswerRight_Sprite");

            // The effect loads asynchronously and is placed under the slot's SpriteBg child by
            // ShowRightAnswerEffect.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("MiniGamesSys/FXU_FAQ01_Effect",
                AssetType.AT_Ui,
                ShowRightAnswerEffect, AnswerResultList[index - 1]);

            if (AnswerRight != null)
            {
                AnswerRight.SetActive(true);
            }
        }
        else if (m_answer != rightAnswer)
        {
            GameObject AnswerError = TGCommonFunc.GetGameObjectByName(AnswerResultList[index - 1], "AnswerFalse_Sprite");
            if (AnswerError != null)
            {
                AnswerError.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 获取题库和答案list
    /// </summary>
    /// <returns></returns>
    public List<string> GetQuesAndAnswerList()
    {
        List<string> returnList = new List<string>();

        int firstId = TGLocalDataManager.getInstance().GetDataMap<FAQGameDataMap>().FirstId;
        int lastId = TGLocalDataManager.getInstance().GetDataMap<FAQGameDataMap>().LastId;

        // The question id is read from refreshIdList, built once in the constructor. Indexing
        // [QuestionCount] while it is 0..4 keeps the index in range of a 5-item list.
        refreshId = (QuestionCount < 5) ? refreshIdList[QuestionCount] : refreshIdList[4];
        // Looks up the question row by the id drawn in the constructor.
        FAQGameData data = TGLocalDataManager.getInstance().GetDataMap<FAQGameDataMap>().GetDataById(refreshId);

        // The count advances even when the row is missing, so the question sequence still moves
        // on.
        QuestionCount++;

        if (data != null)
        {
            rightAnswer = data.rightAnswerID;
            subTime = data.subTime;
            returnList = data.quesAndAnswerList;
        }

        // Holds the question text followed by its answers, or is empty when no row matched.
        return returnList;
    }

    /// <summary>
    /// _params[0] is the progress slot passed with the load request, and the effect is instantiated
    /// under that slot's SpriteBg child.
    /// </summary>
    private void ShowRightAnswerEffect(UnityEngine.Object effect, params object[] _params)
    {
        if (effect == null)
        {
            return;
        }

        GameObject res = effect as GameObject;
        GameObject rightAnswer = TGCommonFunc.GetGameObjectByName(_params[0] as GameObject, "SpriteBg");
        //特效
        PubMethod.GetInstanceGobyPrefab(res, rightAnswer);
    }

    public override void ReconnectOK()
    {
        // Applies only while the fifth question is reached; it sends the quiz game type through
        // the GM command and clears the random-event flag.
        if (QuestionCount == 5)
        {
            EldaRaCore.HandleGMCmd("sceneEventGame " + (int)(GameClient.ESceneObjGameType.SOGameType_Quiz) + " 1 " + 0);//0表示运气不好,1表示运气好
            UIFightFieldChapterPanelScript.isStartRandomEvent = false;
        }
    }
    #endregion
}
