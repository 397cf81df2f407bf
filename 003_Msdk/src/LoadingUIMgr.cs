/*
 * Drives a full-screen loading panel through a singleton. ShowLoading(true) creates or reactivates
 * the panel, may pick a random tip and description, resets progress to 0.1, pauses the network QoS
 * session and starts a 0.1-second repeat timer that redraws the bar. SetLoadingProgress clamps the
 * caller's value into the current range and redraws immediately. UpdateLoading copies progress to
 * the bar and shows the percentage with up to three digit sprites. ShowLoading(false) kills the
 * timer and starts a coroutine on the panel that waits two frames, then resumes the session and
 * hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using EVDEFEN.Data;

public class LoadingUIMgr
{
    private GameObject m_panel = null;

    GameObject m_uiCamera = null;
    private UIPanel m_uiPanel = null;
    private UISprite[] spriteNums;

    /// <summary>
    /// The current progress is kept between m_startProgress and this value by SetLoadingProgress.
    /// </summary>
    private float m_targetProgress = 0.0f;
    private float m_curProgress = 0.0f;
    private float m_startProgress = 0.0f;
    private bool first = true;
    bool m_active = false;

    //loading system
    static LoadingUIMgr m_loadingInstance = null;


    private UIProgressBar mProgressBar_Loading;
    private UILabel mTxt_LoadingTips;
    private UILabel mTxt_GeneralDescription;
    private GameObject mCon_Stars;

    private UITexture Background;
    /// <summary>
    /// The time of the last show. ShowLoading uses it to skip picking a new tip when shows come
    /// within 0.5 seconds of each other.
    /// </summary>
    private float lastShowedTime = 0;

    /// <summary>
    /// Counts background changes, so that the first two use a fixed texture.
    /// </summary>
    private int LoadingIndex = 0;


    /// <summary>
    /// Throws if an instance already exists, so only GetInstance can create the single instance.
    /// </summary>
    public LoadingUIMgr()
    {
        if (m_loadingInstance != null)
        {
            throw new System.Exception();
        }
    }
    public static LoadingUIMgr GetInstance()
    {
        if (m_loadingInstance == null)
        {
            m_loadingInstance = new LoadingUIMgr();
        }

        return m_loadingInstance;
    }
    /// <summary>
    /// Builds the panel from the prefab under the UI camera. It returns early and leaves m_panel
    /// null when there is no camera; ShowLoading checks m_panel after calling it. The digit sprites
    /// Num0 to Num2 start hidden until UpdateLoading shows them.
    /// </summary>
    private void CreateUi()
    {
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();

        m_uiCamera = EldaRaCore.GetIntance().GetUICameraGO();
        if (m_uiCamera == null)
        {
            return;
        }
        Object prefab = resMgr.GetResourceByPath<GameObject>("FieldSys/LoadingPanel");
        m_panel = (GameObject)MonoBehaviour.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        if (m_panel == null)
        {
            return;
        }

        m_panel.name = "LoadingSystem";
        m_uiPanel = m_panel.GetComponent<UIPanel>();
        // The panel is parented first, then its local scale and position are reset, so it sits at
        // the camera's origin at unit scale.
        m_panel.transform.parent = m_uiCamera.transform;
        m_panel.transform.localScale = Vector3.one;
        m_panel.transform.localPosition = Vector3.zero;

        spriteNums = new UISprite[3];
        for (int i = 0; i < spriteNums.Length; i++)
        {
            UISprite num = TGCommonFunc.GetComponentByName<UISprite>(m_panel, "Num" + i);
            num.gameObject.SetActive(false);
            spriteNums.SetValue(num, i);
        }
        m_panel.SetActive(true);




        m_startProgress = m_curProgress = 0.0f;
        m_targetProgress = 1.0f;



        mProgressBar_Loading = TGCommonFunc.GetComponentByName<UIProgressBar>(m_panel, "LoadingBar");
        mTxt_LoadingTips = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_Tips");
        mTxt_GeneralDescription = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_GeneralDescription");
        mCon_Stars = TGCommonFunc.GetGameObjectByName(m_panel, "Con_Stars");



        Background = TGCommonFunc.GetComponentByName<UITexture>(m_panel, "Background");

    }

    private int m_timerId = -1;

    /// <summary>
    /// Picks a random tip and a random general entry and writes them to the labels. When
    /// changeTexture is true it also swaps the background.
    /// </summary>
    void randomOneTip(bool changeTexture)
    {
        LoadingTipsDataMap texts = TGLocalDataManager.GetLocalDataMap<LoadingTipsDataMap>();
        LoadingGeneralDataMap generalDescription = TGLocalDataManager.GetLocalDataMap<LoadingGeneralDataMap>();
        if (generalDescription == null || texts == null) return;


        List<LoadingTipsData> tipsDataList = texts.TipsDataList;
        List<EVDEFEN.Data.LoadingGeneralData> generalDataList = generalDescription.LoadingGeneralDataList;

        LoadingTipsData tipData = tipsDataList[Random.Range(0, tipsDataList.Count)];
        // Tips are drawn again until one with a nonzero group id is found.
        while (tipData.grounpId == 0)  //随机小tips唯一不能为天梯小tips
        {
            tipData = tipsDataList[Random.Range(0, tipsDataList.Count)];
        }
        EVDEFEN.Data.LoadingGeneralData generalData = generalDataList[Random.Range(0, generalDataList.Count)];
        mTxt_LoadingTips.text = tipData.description;

        if (changeTexture)
        {
            // The first two background changes use the fixed LoadingBackground1 texture. Later
            // changes use the random entry's body texture.
            if (LoadingIndex < 2)
            {
                Background.mainTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>("LoadingSys/LoadingBackground1");
                LoadingIndex++;
            }
            else
            {
                string textureName = generalData.bodyTexture;
                Background.mainTexture = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Texture>("LoadingSys/" + textureName);
            }
        }

        mTxt_GeneralDescription.text = generalData.description;

        //打开对应数量的星星
        for (int i = 0; i < mCon_Stars.transform.childCount; i++)
        {
            // Stars are found by the names Star1, Star2 and so on. Example: starLevel 3 with five
            // children shows Star1 to Star3 and hides the rest.
            GameObject star = mCon_Stars.transform.Find("Star" + (i + 1)).gameObject;
            star.SetActive(i < generalData.starLevel);
        }
        // Lays the visible stars out again immediately, so the hidden ones leave no gaps.
        mCon_Stars.GetComponent<UIGrid>().Reposition();
    }



    public void UpdateLoading()
    {

        if (m_panel != null)
        {
            mProgressBar_Loading.value = m_curProgress;
            int num = (int)(mProgressBar_Loading.value * 100);
            // Example: progress 0.45 gives num 45 and the characters "45".
            char[] numChar = num.ToString().ToCharArray();

            int index = 0;
            for (int i = spriteNums.Length - 1; i >= 0; i--)
            {
                // Digits are right-aligned across the three sprites. With "45", sprite 2 gets '5',
                // sprite 1 gets '4', and sprite 0 gets index -1 and is hidden.
                index = numChar.Length - (spriteNums.Length - i);
                if (index >= 0 && index < numChar.Length)
                {
                    spriteNums[i].spriteName = numChar[index].ToString();
                    spriteNums[i].gameObject.SetActive(true);
                }
                else
                {
                    spriteNums[i].gameObject.SetActive(false);
                }
            }

        }

    }

    public void SetLoadingProgress(float progress)
    {
        // Example: after ShowLoading(true) the range is 0.1 to 1.0, so a progress of 0.05 is shown
        // as 0.1 and 1.3 is shown as 1.0.
        progress = Mathf.Clamp(progress, m_startProgress, m_targetProgress);

        m_curProgress = progress;
        UpdateLoading();
    }

    public void setLoadingTips(string tip)
    {
        if (mTxt_LoadingTips != null)
        {
            mTxt_LoadingTips.text = tip;
        }
    }

    public void ShowLoading(bool active, bool randomTips = true)
    {
        // Setup only runs on the change from inactive to active. Repeated show calls while already
        // active skip this block.
        if (active && m_active == false)
        {
            bool isFirstCreate = false;
            if (m_panel == null)
            {
                isFirstCreate = true;
                CreateUi();
            }
            else
            {
                // A panel that exists but is hidden counts as a first show, so the background is
                // swapped as well.
                isFirstCreate = !m_panel.activeInHierarchy;
                // Cancels a pending RealDestroy, so a hide that is still waiting cannot deactivate
                // the panel that is being shown again.
                m_uiPanel.StopAllCoroutines();
            }


            if (randomTips && Time.time - lastShowedTime > 0.5f)
            {
                randomOneTip(isFirstCreate);
            }

            if (m_panel != null)
            {
                if (isFirstCreate)
                {
                    m_panel.SetActive(true);
                }
                else
                {
                    m_panel.SetActive(true);
                }

            }
        }
        // The flag is updated even when panel creation failed, but the rest of the method needs a
        // panel.
        m_active = active;
        if (m_panel == null) return;

        if (m_active == true)
        {
            // Each show, including repeated calls while already active, restarts progress at 0.1.
            m_startProgress = m_curProgress = 0.1f;
            m_targetProgress = 1.0f;
        }

        UpdateLoading();

        // Hiding is delayed by the coroutine instead of happening immediately.
        if (!active && m_panel.activeInHierarchy)
        {
            KillTimer();
            m_uiPanel.StartCoroutine(RealDestroy());

        }



        if (m_active == true)
        {
            SetNetSessionPause(true);
            lastShowedTime = Time.time;
            // The previous timer is killed before a new one starts, so only one repeat timer
            // drives UpdateLoading.
            KillTimer();
            m_timerId = TimerHelper.SetRepeatTimer(UpdateLoading, 0.1f);
        }
    }

    private void SetNetSessionPause(bool pause)
    {
        if (GameClient.game_client_ != null && GameClient.game_client_.Net != null && GameClient.game_client_.Net.Qos != null)
        {
            if (pause == true)
            {
                GameClient.game_client_.Net.Qos.pause();
            }
            else
            {
                GameClient.game_client_.Net.Qos.resume();
            }
        }
    }

    private void KillTimer()
    {
        TimerHelper.KillTimer(m_timerId);
        m_timerId = -1;
    }

    private System.Collections.IEnumerator RealDestroy()
    {
        // Waits two frames before resuming the network session and deactivating the panel.
        yield return 1;
        yield return 1;
        SetNetSessionPause(false);
        m_panel.SetActive(false);
    }

    public bool GetLoadingActive()
    {
        return m_active;
    }

}
