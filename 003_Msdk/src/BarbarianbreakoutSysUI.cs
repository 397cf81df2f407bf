/*
 * Builds and runs the map screen of the barbarian invasion mode, an NGUI layer drawn over a 3D
 * scene. The outer class creates the screen prefab under the UI camera and sends its buttons to an
 * IBarbarianbreakout callback. It also collects the CityPoint anchors and the SouthGlow objects,
 * and pairs each child of Citys with a BarbarianCityUI by index. Each city UI follows its anchor
 * on a repeating timer and reports box, plot and city clicks to that callback; city clicks come
 * from the raycast in OnUpdate, so they only fire when OnUpdate is called. Dialogs are created on
 * first Show and then reused, and OnDestroy must run to stop the city timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 异族城市点
/// </summary>
public class BarbarianbreakoutSysUI
{
    /// <summary>
    /// 异族城市
    /// </summary>
    public class BarbarianCityUI
    {
        /// <summary>
        /// UI界面
        /// </summary>
        public GameObject gameObject;
        /// <summary>
        /// 首杀文本
        /// </summary>
        private UILabel firstKillLabel;
        /// <summary>
        /// 攻打标签
        /// </summary>
        private GameObject attackGo;
        /// <summary>
        /// 城市攻占
        /// </summary>
        private GameObject winGo;
        /// <summary>
        /// 剧情标签
        /// </summary>
        private GameObject plotGo;
        /// <summary>
        /// 宝箱标签
        /// </summary>
        private UISprite rewardBoxGo;
        /// <summary>
        /// 进度条
        /// </summary>
        private UISlider planSlider;
        /// <summary>
        /// 进度条数值
        /// </summary>
        private UILabel sliderLabel;
        /// <summary>
        /// 情报提示
        /// </summary>
        private GameObject PlotRodHint;

        /// <summary>
        /// 城市数据
        /// </summary>
        private BarbarianCityData cityData;

        /// <summary>
        /// Tween on the reward box object; ShowUI enables it only while the box is in its
        /// highlighted state.
        /// </summary>
        UITweener boxTween;
        /// <summary>
        /// Effect child found under the reward box; ShowUI turns it on and off together with
        /// boxTween.
        /// </summary>
        private GameObject boxFux;

        /// <summary>
        /// Scene glow object handed in by the owner; this class only toggles it, and ShowUI shows
        /// it only for cityInfo 2.
        /// </summary>
        private GameObject GlowGo;

        /// <summary>
        /// Handle returned by TimerHelper.SetRepeatTimer; Destroy passes it to KillTimer so the
        /// position updates stop.
        /// </summary>
        int timerID;

        /// <summary>
        /// 回调接口
        /// </summary>
        private IBarbarianbreakout m_callBack;
       

        /// <summary>
        /// go must contain the named children looked up below, and GlowGo must be non-null because
        /// it is deactivated at once; point may be null, and the label is then simply never moved.
        /// </summary>
        public BarbarianCityUI(GameObject go,IBarbarianbreakout callBack,GameObject point,GameObject GlowGo)
        {

            this.GlowGo = GlowGo;
            this.GlowGo.SetActive(false);

            this.gameObject = go;
           
            this.m_callBack = callBack;

            firstKillLabel = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "FirstKillLabel");
            attackGo = TGCommonFunc.GetGameObjectByName(this.gameObject, "AttackGo");
            winGo = TGCommonFunc.GetGameObjectByName(this.gameObject, "WinGo");
            plotGo = TGCommonFunc.GetGameObjectByName(this.gameObject, "PlotGo");
            rewardBoxGo = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "RewardBox");
            planSlider = TGCommonFunc.GetComponentByName<UISlider>(this.gameObject, "planSlider");
            // The label is searched under the slider's object, so planSlider has to be found
            // before this line.
            sliderLabel = TGCommonFunc.GetComponentByName<UILabel>(this.planSlider.gameObject, "descLabel");
           
            PlotRodHint = TGCommonFunc.GetGameObjectByName(plotGo, "Hint");
            boxTween = TGCommonFunc.GetComponentByName<UITweener>(this.gameObject, "RewardBox");

            if (rewardBoxGo != null)
            {
                boxFux = TGCommonFunc.GetGameObjectByName(rewardBoxGo.gameObject, "FX_Effect");
                // The handlers read cityData when clicked, not when registered, so they report the
                // city from the latest ShowUI; before the first ShowUI cityData is still null.
                TGCommonFunc.AddBtnMsg(rewardBoxGo.gameObject, (GameObject btn) =>
                {
                   
                    callBack.CityClick(CityClickType.box, cityData.cityId);
                },
                UIButtonMsg.Trigger.OnClick, AudioType.Click01);
            }

            TGCommonFunc.AddBtnMsg(plotGo, (GameObject btn) =>
            {
                
                callBack.CityClick(CityClickType.plot, cityData.cityId);       
            },
            UIButtonMsg.Trigger.OnClick, AudioType.Click01);



            // Re-projects the 3D anchor onto the UI layer every 0.03 so the label follows the
            // scene camera: world position to screen pixels with Camera.main, back to world with
            // the NGUI camera, then z set to 0 and y raised by 0.1 so it sits above the anchor.
            timerID = TimerHelper.SetRepeatTimer(() =>
            {

                // The guard lets the timer keep ticking without effect when the anchor is missing,
                // after Destroy has cleared gameObject, or while either camera is absent.
                if (point != null && this.gameObject != null && Camera.main != null && UICamera.currentCamera != null)
                {
                    Vector3 pos = point.transform.position;
                    pos = Camera.main.WorldToScreenPoint(pos);
                    pos = UICamera.currentCamera.ScreenToWorldPoint(pos);

                    pos.z = 0;
                    pos.y += 0.1f;
                    this.gameObject.transform.position = pos;
                }
            }, 0.03f);
        }
        /// <summary>
        /// 获取ID
        /// </summary>
        public int ID
        {
            // Valid only after ShowUI has stored data; before that cityData is null.
            get { return cityData.cityId; }
        }
        /// <summary>
        /// 点击进入城市
        /// </summary>
        public void ClickCity()
        {
            m_callBack.CityClick(CityClickType.city, cityData.cityId);
        }

        /// <summary>
        /// 显示城市UI
        /// </summary>
        public void ShowUI(BarbarianCityData data)
        {
            // A null update returns early, keeping the previous cityData and visuals.
            if (data == null)
                return;
            cityData = data;
            this.firstKillLabel.gameObject.SetActive(!string.IsNullOrEmpty(data.firstKillName));
            this.firstKillLabel.text = data.firstKillName;
            // Hidden by default; only cityInfo 1 and 2 show it again, so any other value leaves
            // the progress bar hidden.
            this.planSlider.gameObject.SetActive(false);

            if (gameObject != null)
            {
                // Values outside 0 to 3 match no case and leave attackGo, winGo and GlowGo as an
                // earlier call set them.
                switch (data.cityInfo)
                {
                    case 0://未解锁城市，蒙灰显示     
                        attackGo.SetActive(false);
                        winGo.SetActive(true);
                        GlowGo.SetActive(false);
                        break;
                    case 1://可以攻打的城市
                        attackGo.SetActive(true);
                        winGo.SetActive(false);
                        GlowGo.SetActive(false);
                        this.planSlider.gameObject.SetActive(true);
                        // The float cast avoids integer division: nowValue 30 and maxValue 120
                        // give a fill of 0.25 and the label "30 /120". A maxValue of 0 gives an
                        // infinite or NaN fill rather than an exception.
                        this.planSlider.value = (float)cityData.nowValue / cityData.maxValue;
                        sliderLabel.text = cityData.nowValue + " /" + cityData.maxValue;
                        break;
                    case 2://已攻打过的城市
                        attackGo.SetActive(false);
                        winGo.SetActive(false);
                        this.planSlider.gameObject.SetActive(true);
                        this.planSlider.value = (float)cityData.nowValue / cityData.maxValue;
                        sliderLabel.text = cityData.nowValue + " /" + cityData.maxValue;
                        GlowGo.SetActive(true);
                        break;
                    // Hides all three markers; the progress bar stays hidden from the default
                    // above.
                    case 3:
                        attackGo.SetActive(false);
                        winGo.SetActive(false);
                        GlowGo.SetActive(false);
                        break;
                }
            }
            

            // haveAtck ends true when any child battle type is 1, and haveAlltree when any is 0 or
            // 3; childBattleTypes must be non-null for both loops.
            bool haveAtck = false;

            bool haveAlltree = false;
            for (int i = 0; i < data.childBattleTypes.Length; i++)
            {
                if (data.childBattleTypes[i] == 0 || data.childBattleTypes[i] == 3)
                {
                    haveAlltree = true;
                    break;
                }
            }
            // The else branch breaks on the first 1, so the result is simply whether any entry
            // equals 1; the false assignments before it do not change that.
            for (int i = 0; i < data.childBattleTypes.Length; i++)
            {
                if (data.childBattleTypes[i] != 1)
                {
                    haveAtck = false;
                }
                else
                {
                    haveAtck = true;
                    break;

                }
            }
                
           
         

            // Type 1 wins over the others: [2,1,3] gives box2_2 with tween and effect on, [2,3]
            // gives box2, and [2,2] or an empty array gives box2_1.
            if (haveAtck)
            {
                rewardBoxGo.spriteName = "box2_2";
                boxTween.enabled = true;
                boxFux.SetActive(true);
            }
            else
            {
                rewardBoxGo.spriteName = (haveAlltree) ? "box2":"box2_1";
                boxTween.enabled = false;
                boxFux.SetActive(false);
                rewardBoxGo.transform.localScale = Vector3.one;
            }

            plotGo.SetActive(data.isPlot);

            // The hint under the plot button shows only for plotRewardType 1.
            PlotRodHint.SetActive(data.plotRewardType == 1);
        }
        /// <summary>
        /// Stops the timer and drops references without destroying the objects; they are children
        /// of the screen object that the outer OnDestroy destroys.
        /// </summary>
        public void Destroy()
        {
            // The timer is killed first, so its callback can no longer run against the fields
            // cleared below.
            TimerHelper.KillTimer(timerID);
            gameObject = null;
            firstKillLabel = null;
            attackGo = null;
            winGo = null;
            plotGo = null;
            rewardBoxGo = null;
            planSlider = null;
            sliderLabel = null;
            PlotRodHint = null;
            GlowGo = null;
        }
    }

    /// <summary>
    /// ui界面
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 回调接口
    /// </summary>
    private IBarbarianbreakout m_CallBack;
    /// <summary>
    /// 武将
    /// </summary>
    private List<EnemySquadMemberUI> memberUIList = new List<EnemySquadMemberUI>();
    /// <summary>
    /// 城市Parent
    /// </summary>
    private GameObject Citys;
    /// <summary>
    /// 卡牌列表
    /// </summary>
    private UIGrid Cards;
    /// <summary>
    /// 战斗提示
    /// </summary>
    private UILabel battleingLabel;
    /// <summary>
    /// 信息对话框
    /// </summary>
    private CityInfoPanelUI CityInfoDialogUI;

    /// <summary>
    /// 剧情信息对话框
    /// </summary>
    private PlotInfoPanelUI PlotInfoDialogUI;

    /// <summary>
    /// 奖励预览对话框
    /// </summary>
    private RewardPreviewPanelUI PreviewDialogUI;

    /// <summary>
    /// 战报对话框
    /// </summary>
    private RewardPreviewPanelUI ReportDialogUI;

      /// <summary>
    /// 奖励对话框
    /// </summary>
    private WantedRewardPanelUI WantRewardDialogUI;

    /// <summary>
    /// 宝箱奖励对话框
    /// </summary>
    private WantedRewardPanelUI CityBoxRewardDialogUI;

    /// <summary>
    /// 成员规划对话框
    /// </summary>
    private WantedRewardPanelUI MemberPlanDialogUI;
  



    /// <summary>
    /// 所有城市ui的列表
    /// </summary>
    private List<BarbarianCityUI> cityUIList;

    /// <summary>
    /// 滚动条
    /// </summary>
    private UIScrollBar mScrollBar;


    /// <summary>
    /// 奖励点
    /// </summary>
    private GameObject RewardPointGo;

    /// <summary>
    /// 城市UI点
    /// </summary>
    private List<GameObject> uiposObjs;
    /// <summary>
    /// 字典
    /// </summary>
    private Dictionary<GameObject, BarbarianCityUI> CityGoToCityUI;

    /// <summary>
    /// 光效
    /// </summary>
    private List<GameObject> SceneGlows;
    /// <summary>
    /// Builds the whole screen at once; the callback receives every button, city, box and plot
    /// click and is also handed to each dialog.
    /// </summary>
    public BarbarianbreakoutSysUI(IBarbarianbreakout callBack)
    {
        this.m_CallBack = callBack;
        GameObject UICameraGO = EldaRaCore.GetIntance().GetUICameraGO();

        // Removes a leftover screen under the UI camera, so building this class again does not
        // stack two copies.
        GameObject goTemp = TGCommonFunc.GetGameObjectByName(UICameraGO, "BarbarianbreakoutSys");
        if (goTemp != null)
        {
            GameObject.Destroy(goTemp);
        }
        // The Citys, Cards, label and reward lookups below search inside this new instance.
        gameObject = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/BarbarianbreakoutSys", UICameraGO);



        Citys = TGCommonFunc.GetGameObjectByName(gameObject, "Citys");
        Cards = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Cards");
        mScrollBar = TGCommonFunc.GetComponentByName<UIScrollBar>(gameObject, "ScrollBar");
        battleingLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "BattleingLabel");
        RewardPointGo = TGCommonFunc.GetGameObjectByName(gameObject, "RewardPoint");

        GameObject tempScene01 = GameObject.Find("Scene01");

       
       

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Back"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Back);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_MemberPlan"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Memberplan);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Rank"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Rank);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Reward"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Reward);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Report"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Report);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Preview"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Preview);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Left"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.left);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Right"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Right);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Refresh"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Refresh);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Rule"), (GameObject go) =>
        {
            callBack.BtnListClick(BarbarianbreakoutBtnType.Rule);
        }, UIButtonMsg.Trigger.OnClick, AudioType.Click01);

       

        // Glows are taken in SouthGlow's child order, so glow i goes with Citys child i; if
        // SouthGlow is missing, the list stays empty.
        SceneGlows = new List<GameObject>();
        GameObject glowBoards = GameObject.Find("SouthGlow");
        if (glowBoards != null)
        {
            for (int i = 0; i < glowBoards.transform.childCount; i++)
            {
                SceneGlows.Add(glowBoards.transform.GetChild(i).gameObject);
            }
        }

        // Index 0 holds CityPoint1 through index 6 for CityPoint7; GameObject.Find returns null
        // for a missing name, so entries can be null.
        uiposObjs = new List<GameObject>();
        for (int i = 1; i <= 7; i++)
        {
            this.uiposObjs.Add(GameObject.Find("CityPoint" + i));
        }


        cityUIList = new List<BarbarianCityUI>();

        CityGoToCityUI = new Dictionary<GameObject, BarbarianCityUI>();
    }



    /// <summary>
    /// 显示数据
    /// </summary>
    public void ShowUI( BarbarianData data)
    {
        //如果之前有，更新
        if (cityUIList != null && cityUIList.Count == data.cityDataList.Count)
        {
            // Equal counts reuse the existing city UIs in index order, keeping their anchors,
            // glows and timers and only replacing data. For example, 5 cities before and 5 now
            // update in place, while 6 now triggers a rebuild.
            for (int i = 0; i < data.cityDataList.Count; i++)
            {
                

                cityUIList[i].ShowUI(data.cityDataList[i]);
            }
        }
        //重新初始化
        else
        {           
            // Destroy kills each old timer before the list is emptied, so no discarded UI keeps
            // moving its object.
            if (cityUIList != null)
            {
                for (int i = 0; i < cityUIList.Count; i++)
                {
                    cityUIList[i].Destroy();
                }
                cityUIList.Clear();
            }
            CityGoToCityUI.Clear();
            // Only Citys children with a matching data entry get a UI; extra children are left as
            // they are and extra data entries are ignored. Index i must also exist in uiposObjs,
            // which has seven entries, and in SceneGlows.
            for (int i = 0; i < this.Citys.transform.childCount; i++)
            {               
                if (data.cityDataList.Count > i)
                {                   
                    // The anchor and glow are picked by the same index as the Citys child and the
                    // data entry.
                    BarbarianCityUI cityui = new BarbarianCityUI(this.Citys.transform.GetChild(i).gameObject, this.m_CallBack,this.uiposObjs[i], SceneGlows[i]);
                    cityui.ShowUI(data.cityDataList[i]);
                    if (cityUIList != null)
                    {
                        cityUIList.Add(cityui);
                    }

                    // This is keyed by the scene anchor, so the click raycast in OnUpdate must hit
                    // the collider on that anchor object. The dictionary is cleared before each
                    // rebuild, and a missing anchor is not registered.
                    if (this.uiposObjs[i] != null)
                    {
                        CityGoToCityUI.Add(this.uiposObjs[i], cityui);
                    }
                }
            }
        }
        this.Cards.Reposition();
    }

    /// <summary>
    /// 显示卡牌
    /// </summary>
    /// <param name="cardDataList"></param>
    public void ShowCardsUI(List<EnemySquadMemberData> cardDataList,int atkType)
    {
        //提示信息
        if (atkType>0)
        {
            // With a positive atkType the label names the team derived from
            // GameClient.getSouthArmyForm(); otherwise it shows the dispatch prompt.
            battleingLabel.text = string.Format("[ffe957]队伍{0}[-]正在战斗中", (int)GameClient.getSouthArmyForm() - 107);
        }
        else
        {
            battleingLabel.text = "可派遣武将战斗";
        }
        //隐藏其他卡牌
        for (int i = 0; i < this.Cards.transform.childCount; i++)
        {
            // Every grid child is deactivated first, so a card is visible afterwards only if
            // SetData or the EnemySquadMemberUI constructor turns it back on.
            this.Cards.transform.GetChild(i).gameObject.SetActive(false);
        }

        //更新现有卡牌
        for (int i = 0; i < memberUIList.Count; i++)
        {
            // Card UIs are reused by index. With 3 UIs and 5 entries, 3 are updated here and 2 are
            // created below; with 3 UIs and 2 entries, the third gets no new data.
            if (cardDataList.Count > i)
            {
                memberUIList[i].SetData(cardDataList[i]);
            }
        }

        //实例化卡牌
        if (memberUIList.Count < cardDataList.Count)
        {
            for (int i = memberUIList.Count; i < cardDataList.Count; i++)
            {
                // New UIs are built on the grid object with 0.8 as the second argument;
                // memberUIList keeps them across calls so later calls reuse them.
                EnemySquadMemberUI squadMemberUI = new EnemySquadMemberUI(Cards.gameObject, 0.8f);
                squadMemberUI.SetData(cardDataList[i]);
                memberUIList.Add(squadMemberUI);
            }
        }
        this.Cards.Reposition();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="delta"></param>
    public void MoveView(float delta)
    {
    }

    /// <summary>
    /// 界面摧毁
    /// </summary>
    public void OnDestroy( )
    {

        // The root screen object is destroyed first, then each dialog that exists runs its own
        // OnDestroy.
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
        if (CityInfoDialogUI != null)
        {
            CityInfoDialogUI.OnDestroy();
            CityInfoDialogUI = null;
        }

        if (PlotInfoDialogUI != null)
        {
            PlotInfoDialogUI.OnDestroy();
            PlotInfoDialogUI = null;
        }

        if (PreviewDialogUI != null)
        {
            PreviewDialogUI.OnDestroy();
            PreviewDialogUI = null;
        }
        if (WantRewardDialogUI != null)
        {
            WantRewardDialogUI.OnDestroy();
            WantRewardDialogUI = null;
        }
        if (MemberPlanDialogUI != null)
        {
            MemberPlanDialogUI.OnDestroy();
            MemberPlanDialogUI = null;
        }
        if (CityBoxRewardDialogUI != null)
        {
            CityBoxRewardDialogUI.OnDestroy();
            CityBoxRewardDialogUI = null;
        }
        // Destroy on each city UI stops its repeating timer, which would otherwise keep running
        // after the screen is gone.
        if (cityUIList != null)
        {
            for (int i = 0; i < cityUIList.Count; i++)
            {
                cityUIList[i].Destroy();
                cityUIList[i] = null;
            }
            cityUIList.Clear();
            cityUIList = null;
        }


        Citys = null;
        Cards = null;
        mScrollBar = null;
        battleingLabel = null;
        RewardPointGo = null;

        if (SceneGlows != null)
        {
            for (int i = 0; i < SceneGlows.Count; i++)
            {
                SceneGlows[i] = null;
            }
            SceneGlows.Clear();
            SceneGlows = null;
        }
      
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void refreshCityBoxPanel(List<RewardPreviewItemData> items, int cityID)
    {
        // Refresh methods update a dialog only when it already exists and its object is alive;
        // Unity's overloaded == null also treats a destroyed GameObject as null, so a closed
        // dialog is skipped, not rebuilt.
        if (this.CityBoxRewardDialogUI != null && this.CityBoxRewardDialogUI.gameObject != null)
            this.CityBoxRewardDialogUI.ShowBoxRewardUI(items,cityID);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void refreshWantedRewardPanel(List<RewardPreviewItemData> items)
    {
        if (this.WantRewardDialogUI != null && this.WantRewardDialogUI.gameObject != null)
            this.WantRewardDialogUI.ShowWanteUI(items);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void refreshPlotInfoPanel(BarbarianCityData data)
    {
        if (this.PlotInfoDialogUI != null && this.PlotInfoDialogUI.gameObject != null)
            this.PlotInfoDialogUI.Show(data);
    }


    public void refreshReportPanel(List<ReportCityData> datas)
    {
        if (this.ReportDialogUI != null && this.ReportDialogUI.gameObject != null)
            this.ReportDialogUI.ShowReportItemUI(datas);
    }

    /// <summary>
    /// 显示奖励预览
    /// </summary>
    /// <param name="datas"></param>
    public void ShowRewardPreviewPanel(List<RewardPreviewData> datas)
    {
        // Show methods create the dialog on first use, or again after its object was destroyed,
        // and reuse it otherwise; each new instance comes from the named prefab with
        // this.gameObject passed in.
        if (this.PreviewDialogUI == null || this.PreviewDialogUI.gameObject == null)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/PreviewPanel", this.gameObject);
            this.PreviewDialogUI = new RewardPreviewPanelUI(go, this.m_CallBack);
        }

        this.PreviewDialogUI.ShowPreviewUI(datas);
    }

    /// <summary>
    /// 显示奖励预览
    /// </summary>
    /// <param name="items"></param>
    public void ShowWantedRewardPanel(List<RewardPreviewItemData> items)
    {
        if (this.WantRewardDialogUI == null || this.WantRewardDialogUI.gameObject == null)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/RewardPanel", this.gameObject);
            this.WantRewardDialogUI = new WantedRewardPanelUI(go, false,this.m_CallBack);
        }

        this.WantRewardDialogUI.ShowWanteUI(items);
    }

    /// <summary>
    /// 显示成员规划
    /// </summary>
    /// <param name="items"></param>
    public void ShowMemberPlanPanel(List<MemberPlanItemData> items)
    {
        if (this.MemberPlanDialogUI == null || this.MemberPlanDialogUI.gameObject == null)
        {
            // Same prefab path as WantRewardDialogUI but a separate instance and field, so both
            // dialogs can exist at once.
            GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/RewardPanel", this.gameObject);
            this.MemberPlanDialogUI = new WantedRewardPanelUI(go, false, this.m_CallBack);
        }

        this.MemberPlanDialogUI.ShowMemberPlanUI(items);
    }

    /// <summary>
    /// 显示宝箱奖励
    /// </summary>
    /// <param name="items"></param>
    public void ShowBoxRewardPanel(List<RewardPreviewItemData> items,int cityID)
    {
        if (this.CityBoxRewardDialogUI == null || this.CityBoxRewardDialogUI.gameObject == null)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/BoxRewardPanel", this.gameObject);
            // Among the WantedRewardPanelUI dialogs, only the box reward one passes true as the
            // second argument.
            this.CityBoxRewardDialogUI = new WantedRewardPanelUI(go, true, this.m_CallBack);
        }

        this.CityBoxRewardDialogUI.ShowBoxRewardUI(items,cityID);
    }

    /// <summary>
    /// 显示战报
    /// </summary>
    /// <param name="datas"></param>
    public void ShowReportPanel(List<ReportCityData> datas)
    {
        if (this.ReportDialogUI == null || this.ReportDialogUI.gameObject == null)
        {
            // Reuses the PreviewPanel prefab in its own RewardPreviewPanelUI instance, which is
            // filled with report items instead of preview data.
            GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/PreviewPanel", this.gameObject);
            this.ReportDialogUI = new RewardPreviewPanelUI(go, this.m_CallBack);
        }

        this.ReportDialogUI.ShowReportItemUI(datas);
    }


    /// <summary>
    /// 显示城市信息
    /// </summary>
    /// <param name="data"></param>
    public void ShowCityInfoPanel(BarbarianCityData data)
    {
        if (this.CityInfoDialogUI == null || this.CityInfoDialogUI.gameObject == null)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/CityInfoPanel", this.gameObject);
            this.CityInfoDialogUI = new CityInfoPanelUI(go, this.m_CallBack);
        }

        this.CityInfoDialogUI.Show(data);
    }

    /// <summary>
    /// 显示情报信息
    /// </summary>
    /// <param name="data"></param>
    public void ShowPlotInfoPanel(BarbarianCityData data)
    {
        if (this.PlotInfoDialogUI == null || this.PlotInfoDialogUI.gameObject == null)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/PlotInfoPanel", this.gameObject);
            this.PlotInfoDialogUI = new PlotInfoPanelUI(go, this.m_CallBack);
        }

        this.PlotInfoDialogUI.Show(data);
    }

    public void OnUpdate()
    {
        if (CityInfoDialogUI !=null)
        {
            // The city info dialog, once created, is updated on every OnUpdate call.
            CityInfoDialogUI.OnUpdate();
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Reacts only to a left-button press, casting a ray from the main camera through the
            // pointer into the 3D scene.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider !=null)
                {
                    // NGUI's UICamera.Raycast is true when the pointer is over a widget, so a
                    // press on the overlay is not also taken as a city click.
                    if (CityGoToCityUI != null && CityGoToCityUI.ContainsKey(hit.collider.gameObject) && !UICamera.Raycast(Input.mousePosition))
                    {
                        CityGoToCityUI[hit.collider.gameObject].ClickCity();
                    }
                }
            }
        }
    }



    /// <summary>
    /// 设置城市UI位置
    /// </summary>
    /// <param name="posPoint"></param>
    /// <param name="cityUIGo"></param>
    private void setCityUIPos(GameObject posPoint, GameObject cityUIGo)
    {
        // Same projection as the timer in BarbarianCityUI: to screen with Camera.main, back
        // through the UI camera, then z set to 0 and y raised by 0.1.
        if (posPoint != null && cityUIGo != null && Camera.main != null && UICamera.currentCamera != null)
        {
            Vector3 pos = posPoint.transform.position;
            pos = Camera.main.WorldToScreenPoint(pos);
            pos = UICamera.currentCamera.ScreenToWorldPoint(pos);
            pos.z = 0;
            pos.y += 0.1f;
            cityUIGo.transform.position = pos;
        }
    }

    /// <summary>
    /// 设置奖励点
    /// </summary>
    /// <param name="isShow"></param>
    public void RefreshRewardPoint(bool isShow)
    {
        // Shows or hides the object named RewardPoint that the constructor found in the screen
        // prefab.
        this.RewardPointGo.SetActive(isShow);
    }
}
