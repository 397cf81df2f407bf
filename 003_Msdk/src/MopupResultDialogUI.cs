/*
 * Drives a mop-up result dialog built from NGUI widgets: a scrollable list of result boxes, a
 * drop-tips popup and the bottom buttons. The outer class is wired either at once from
 * already-loaded objects, or through two chained asset-bundle loads (CallBack0 instantiates the
 * dialog, CallBack1 stores the result-box prefab and wires widgets), with isCallback marking when
 * widgets exist. Until then SetNormalData only stores its arguments; CallBack1 replays them and
 * asks the owning MopupResultDialog to show its stored values. Show reuses pooled MopupResultBoxUI
 * instances, making more from the prefab when needed and hiding extras; each box merges duplicate
 * rewards before filling up to ten slots. Slot presses and scroll drags report through the
 * onItemEvent callback, and button clicks are mapped by object name to DialogEventType.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// 扫荡结果对话框处理类
public class MopupResultDialogUI
{
    // 结果信息
    public class MopupResultData
    {
        /// <summary>
        /// When true, MopupResultBoxUI.Show shows only the finish panel and skips every reward
        /// field below.
        /// </summary>
        public bool IsFinish = false; // 是否完成
        public string Title;
        /// <summary>
        /// Compared as text with "0" to hide its row, so any other string, null included, keeps the
        /// row visible.
        /// </summary>
        public string ExpCount;
        public string CoinCount;
        /// <summary>
        /// MergeItem replaces this list with a merged one, so hold no reference to the old list
        /// across a Show.
        /// </summary>
        public List<ItemNormalData> rewardDataList = new List<ItemNormalData>();
        /// <summary>
        /// ANDed with the caller's isDouble in the outer Show before it is passed to each result
        /// box.
        /// </summary>
        public bool isShowTow = true;

        /// <summary>
        /// Static scratch list shared by every MergeItem call; after each call it holds the
        /// previous source list, which the next call clears.
        /// </summary>
        private static List<ItemNormalData> dst = new List<ItemNormalData>();
        /// <summary>
        /// Maps ItemId to that item's index in dst during one merge; cleared at the start of every
        /// call.
        /// </summary>
        private static Dictionary<int, int> dict = new Dictionary<int, int>();
        /// <summary>
        /// Collapses entries with the same ItemId into the first one, keeping first-seen order:
        /// [A×2, B×1, A×3] becomes [A×5, B×1]. The kept object's ItemCount is raised in place, so
        /// the caller's ItemNormalData objects change too. Merging an already merged list leaves it
        /// unchanged.
        /// </summary>
        public static void MergeItem(MopupResultData mrd)
        {
            dst.Clear();
            dict.Clear();
            List<ItemNormalData> src = mrd.rewardDataList;
            for (int i = 0; i < src.Count; i++)
            {
                ItemNormalData ind = src[i];
                if (!dict.ContainsKey(ind.ItemId))
                {
                    dict.Add(ind.ItemId, dst.Count);
                    dst.Add(ind);
                }
                else
                {
                    int idx = dict[ind.ItemId];
                    ItemNormalData ind2 = dst[idx];
                    // Later duplicates are only summed into the kept entry, never added to dst.
                    ind2.ItemCount = ind2.ItemCount + ind.ItemCount;
                }
            }
            // Swaps lists instead of copying: mrd takes the merged list and the old source list
            // becomes the next call's scratch buffer, so the next MergeItem empties it.
            List<ItemNormalData> tmp = src;
            mrd.rewardDataList = dst;
            dst = tmp;
        }
    }

    // 掉落信息
    public class MopupDropInfoData
    {
        public DropTipsInfoData DropInfoData;
        /// <summary>
        /// Applied as the tips box's localPosition in DropTipsBoxUI.Show.
        /// </summary>
        public Vector3 OffsetPos = Vector3.zero;    // 本地坐标偏移
    }

    // 掉落提示框
    private class DropTipsBoxUI
    {
        /// <summary>
        /// Name given to the cloned overlay sprite made in the constructor.
        /// </summary>
        private const string m_AddNumStr = "addNum(Clone)";
        private GameObject m_boxGO;
        private UISprite m_tipsQualityBg;
        private UISprite m_tipsIcon;
        private GameObject m_tipsDebrisGO;
        private UISprite m_tipsBg;
        private int m_tipsBgDefautH;
        private UILabel m_tipsItemName;
        private UILabel m_tipsItemCount;
        private UILabel m_tipsNeedLv;
        private UILabel m_tipsSalePrice;
        private UILabel m_tipsDes;
        private UISprite m_AddNum;
        // 构造提示框对象的方法
        public DropTipsBoxUI(GameObject boxGO)
        {
            m_boxGO = boxGO;
            m_tipsDebrisGO = TGCommonFunc.GetGameObjectByName(m_boxGO, "Sprite_TipsDebris");
            m_tipsQualityBg = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_BackGroundQuality");
            m_tipsIcon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Icon");
            m_tipsBg = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Bg");
            // Height the description is added to in Show, so the background can grow and later
            // shrink back to it.
            m_tipsBgDefautH = m_tipsBg.height;
            m_tipsItemName = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Name");
            m_tipsItemCount = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_HaveCount");
            m_tipsNeedLv = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Level");
            m_tipsSalePrice = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_SalePrice");
            m_tipsDes = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Content");

            // m_AddNum is still null here, so this branch runs whenever the debris sprite exists;
            // the clone copies its parent, position and scale so it sits in the same spot.
            if (m_AddNum == null && m_tipsDebrisGO != null)
            {
                GameObject go = (GameObject)GameObject.Instantiate(m_tipsDebrisGO.gameObject, Vector3.zero, Quaternion.identity);
                go.transform.parent = m_tipsDebrisGO.transform.parent;
                go.transform.localPosition = m_tipsDebrisGO.transform.localPosition;
                go.transform.localScale = m_tipsDebrisGO.transform.localScale;
                go.name = m_AddNumStr;
                m_AddNum = go.GetComponent<UISprite>();
            }
            // The clone starts hidden; Show turns it on only when the item supplies both an atlas
            // and a sprite name for it.
            m_AddNum.gameObject.SetActive(false);
        }

        // 显示提示信息
        public void Show(MopupDropInfoData dropData)
        {
            // A null argument leaves the box as it was, neither moved nor shown.
            if (dropData == null) return;
            m_boxGO.transform.localPosition = dropData.OffsetPos;
            // With no DropInfoData the box is still moved and shown, but keeps the previous item's
            // contents.
            if (dropData.DropInfoData != null)
            {
                m_tipsIcon.atlas = dropData.DropInfoData.NormalData.UseAtlas;
                m_tipsQualityBg.spriteName = dropData.DropInfoData.NormalData.QualityBgName;
                m_tipsIcon.spriteName = dropData.DropInfoData.NormalData.ItemIcon;
                m_tipsItemName.text = dropData.DropInfoData.NormalData.ItemName;
                m_tipsItemCount.text = dropData.DropInfoData.HaveCount;
                m_tipsNeedLv.text = dropData.DropInfoData.NeedLevel;
                m_tipsSalePrice.text = dropData.DropInfoData.SalePrice;
                m_tipsDes.text = dropData.DropInfoData.BottomDes;
                // For example, a default height of 100 and a 40-high description label give 140;
                // an empty description keeps 100.
                m_tipsBg.height = string.IsNullOrEmpty(dropData.DropInfoData.BottomDes) ? m_tipsBgDefautH : m_tipsBgDefautH + m_tipsDes.height;
                m_tipsDebrisGO.SetActive(dropData.DropInfoData.NormalData.IsDebris);
                // The overlay is cleared first so a previous item's sprite never carries over to
                // an item without one.
                if (m_AddNum != null)
                {
                    m_AddNum.gameObject.SetActive(false);
                    m_AddNum.atlas = null;
                    m_AddNum.spriteName = string.Empty;

                    if (dropData.DropInfoData.NormalData.m_leftNumAtlas != null && !string.IsNullOrEmpty(dropData.DropInfoData.NormalData.m_leftNumSprit))
                    {
                        m_AddNum.gameObject.SetActive(true);
                        m_AddNum.atlas = dropData.DropInfoData.NormalData.m_leftNumAtlas;
                        m_AddNum.spriteName = dropData.DropInfoData.NormalData.m_leftNumSprit;
                    }
                }
            }
            m_boxGO.SetActive(true);
        }

        // 隐藏提示信息
        public void Hide()
        {
            m_boxGO.SetActive(false);
        }
    }

    // 扫荡结果显示框
    private class MopupResultBoxUI
    {
        /// <summary>
        /// Child names looked up in each instantiated result-box prefab.
        /// </summary>
        private const string m_tilteName = "Label_Title";
        private const string m_expCountLabel = "Label_RewardExpCount";
        private const string m_coinCountLabel = "Label_RewardCoinCount";
        private const string m_rewardBoxPre = "RewardDialogBox";
        private const string m_noRewardName = "Label_NoRewardShow";
        private const string m_rewardBg1Name = "small_result_Sprite_02";
        private const string m_bgSpriteName = "Sprite_BGTop";
        private const string m_rewardShowName = "Panel_Result";
        private const string m_finishShowName = "Panel_FinishShow";
        private const string m_emptyHideBgName = "small_result_Sprite_01";
        /// <summary>
        /// Slots RewardDialogBox0 to RewardDialogBox9 must exist in the prefab; merged rewards past
        /// the tenth are not shown.
        /// </summary>
        private const int m_rewardMaxCount = 10;
        private GameObject m_boxGO;
        private GameObject m_rewardBg1;
        private UILabel m_title;
        private UILabel m_expCount;
        private UILabel m_coinCount;
        private List<ItemNormalUI> m_rewardBoxList;
        private GameObject m_noRewardShow;
        private GameObject m_rewardShowPanel;
        private GameObject m_finishShowPanel;
        /// <summary>
        /// Arguments are (pressed, tips position, item); press sends true with the slot's item,
        /// release sends false with null.
        /// </summary>
        private Action<bool, Vector3, ItemNormalData> m_onItemEvent;
        public List<GameObject> m_tipsObjlist = new List<GameObject>();
        private UISprite m_bgSprite;
        private GameObject m_emptyHideGO;
        private UISprite PrivilegeIcon;
        private UILabel PrivilegeLabel;
        // 构造结果框对象的方法
        public MopupResultBoxUI(GameObject boxGO, Action<bool, Vector3, ItemNormalData> onItemEvent)
        {
            m_boxGO = boxGO;
            m_onItemEvent = onItemEvent;
            m_title = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_tilteName);
            m_expCount = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_expCountLabel);
            m_coinCount = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_coinCountLabel);
            m_noRewardShow = TGCommonFunc.GetGameObjectByName(m_boxGO, m_noRewardName);
            m_rewardBg1 = TGCommonFunc.GetGameObjectByName(m_boxGO, m_rewardBg1Name);
            m_rewardShowPanel = TGCommonFunc.GetGameObjectByName(m_boxGO, m_rewardShowName);
            m_finishShowPanel = TGCommonFunc.GetGameObjectByName(m_boxGO, m_finishShowName);
            m_bgSprite = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, m_bgSpriteName);
            m_emptyHideGO = TGCommonFunc.GetGameObjectByName(m_boxGO, m_emptyHideBgName);
            PrivilegeIcon = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "PrivilegeIcon");
            PrivilegeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "PrivilegeLabel");
            // The privilege icon starts hidden and Show keeps it hidden on every path.
            PrivilegeIcon.gameObject.SetActive(false);
            m_rewardBoxList = new List<ItemNormalUI>();
            for (int i = 0; i < m_rewardMaxCount; i++)
            {
                GameObject tmpBoxGO = TGCommonFunc.GetGameObjectByName(m_boxGO, m_rewardBoxPre + i.ToString());
                // Press and release handlers are added on each slot so the tips popup can follow
                // the finger.
                TGCommonFunc.AddBtnMsg(tmpBoxGO, OnPress, UIButtonMsg.Trigger.OnPress, AudioType.UI);
                TGCommonFunc.AddBtnMsg(tmpBoxGO, OnRelease, UIButtonMsg.Trigger.OnRelease, AudioType.UI);
                ItemNormalUI rewardBox = new ItemNormalUI(tmpBoxGO);
                m_rewardBoxList.Add(rewardBox);
            }
        }

        // 鼠标按下事件回调函数
        private void OnPress(GameObject btnGO)
        {
            if (m_onItemEvent != null)
            {
                ItemNormalData itemData = null;
                // The y offset of the box's parent is included so the tips land near the slot
                // after the list scrolls.
                float offDis = m_boxGO.transform.parent.localPosition.y;
                // Example: slot at (500, -40), box y -200, parent y 120 gives (500-450,
                // -40-200+120+30) = (50, -90).
                Vector3 pos = new Vector3((btnGO.transform.localPosition.x) - 450, btnGO.transform.localPosition.y + m_boxGO.transform.localPosition.y + offDis + 30, 0);
                // If no slot with data matches, itemData stays null and is still sent with pressed
                // = true.
                for (int i = 0; i < m_rewardBoxList.Count; i++)
                {
                    if (m_rewardBoxList[i].BoxGO == btnGO && m_rewardBoxList[i].DialogData != null)
                    {
                        itemData = m_rewardBoxList[i].DialogData;
                    }
                }
                m_onItemEvent(true, pos, itemData);
            }
        }

        // 鼠标放开事件回调函数
        private void OnRelease(GameObject btnGO)
        {
            if (m_onItemEvent != null)
            {
                // Release always reports false with Vector3.one and no item.
                m_onItemEvent(false, Vector3.one, null);
            }
        }

        // 显示回调函数
        public void Show(MopupResultData resultData, bool isDouble, bool isShowPrivilege = false)
        {
            // Merging happens on every Show and changes resultData itself, so rewardDataList is
            // already deduplicated for the caller afterwards.
            MopupResultData.MergeItem(resultData);
            m_boxGO.SetActive(true);
            // The finish panel and the reward panel are exclusive.
            m_finishShowPanel.SetActive(resultData.IsFinish);
            m_rewardShowPanel.SetActive(!resultData.IsFinish);
            if (!resultData.IsFinish)
            {
                m_title.text = resultData.Title;
                // The exp and coin rows are hidden only when the text is exactly "0".
                m_expCount.transform.parent.gameObject.SetActive(resultData.ExpCount != "0");
                m_coinCount.transform.parent.gameObject.SetActive(resultData.CoinCount != "0");
                m_expCount.text = resultData.ExpCount;
                m_coinCount.text = resultData.CoinCount;
                // 处理没有奖励物品
                m_emptyHideGO.SetActive(true);
                m_noRewardShow.SetActive(false);
                if (resultData.rewardDataList.Count == 0)
                {
                    m_noRewardShow.SetActive(true);
                    m_emptyHideGO.SetActive(false);
                }
                // The isDouble argument is replaced here by CheckSetDouble for the current scene
                // type and scene id; that result alone decides the DoubleTips icons.
                isDouble = EldaRaCore.GetIntance().GetDataMgr().CheckSetDouble((byte)EldaRaCore.GetIntance().GetDataMgr().m_currSceneType, EldaRaCore.GetIntance().GetDataMgr().m_currSceneDataId);
                // 遍历所有背包格子,刷新扫荡物品
                for (int i = 0; i < m_rewardBoxList.Count; i++)
                {
                    if (i < resultData.rewardDataList.Count)
                    {
                        // Looked up by name each time; a slot without a DoubleTips child just
                        // shows no double marker.
                        GameObject twoIcon = TGCommonFunc.GetGameObjectByName(m_rewardBoxList[i].BoxGO, "DoubleTips");
                        m_rewardBoxList[i].Show(resultData.rewardDataList[i], string.Empty);
                        if (twoIcon != null)
                        {
                            NGUITools.SetActive(twoIcon, isDouble);
                        }
                    }
                    else
                    {
                        // 剩余格子直接隐藏
                        m_rewardBoxList[i].Hide();
                    }
                }
                // Up to five rewards keep the 135-high background without the extra sprite; six or
                // more turn it on and use 225.
                m_rewardBg1.SetActive(false);
                m_bgSprite.height = 135;
                if (resultData.rewardDataList.Count > 5)
                {
                    m_rewardBg1.SetActive(true);
                    m_bgSprite.height = 225;
                }
                if (isShowPrivilege)
                {
                    // ShowPrivilege hides the icon whatever value it gets, so the icon stays
                    // inactive here as well.
                    ShowPrivilege(resultData.ExpCount != "0");
                }
                else
                {
                    PrivilegeIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                PrivilegeIcon.gameObject.SetActive(false);
            }
        }

        // 隐藏回调函数
        public void Hide()
        {
            m_boxGO.SetActive(false);
        }

        /// <summary>
        /// Returns early on a null icon; otherwise sets the icon inactive regardless of isShow.
        /// </summary>
        private void ShowPrivilege(bool isShow)
        {
            if (PrivilegeIcon == null)
            {
                return;
            }
            PrivilegeIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Button object names; the first five are keys of m_btnNameTypeDic and must match child names
    /// in the dialog.
    /// </summary>
    private const string m_bgBtnName = "Btn_CloseBg";
    private const string m_closeBtnName = "Btn_Close";
    private const string m_skinBtnName = "Btn_Skip";
    private const string m_leftBtnName = "Btn_Left";
    private const string m_rightBtnName = "Btn_Right";
    private const string m_continueName = "Btn_Continue";
    private const string m_mopupResultPanelName = "Panel_MopUpList";
    private const string m_dropTipsName = "DropTips";

    /// <summary>
    /// Receives the DialogEventType mapped from the clicked button's name.
    /// </summary>
    private Action<DialogEventType> m_dialogEventCall = null;

    /// <summary>
    /// Set true only once all widgets are wired; Hide and SetNormalData check it, and CallBack0 or
    /// CallBack1 returning early on a null asset leaves it false.
    /// </summary>
    public bool isCallback = false;//资源加载完成

    /// <summary>
    /// Both the background and the close button map to CloseBtn, so tapping outside closes like the
    /// close button.
    /// </summary>
    private Dictionary<string, DialogEventType> m_btnNameTypeDic = null;
    private GameObject m_dialogGO = null;
    private GameObject m_mopupResultPanel = null;

    // 提醒框显示内容
    private GameObject m_resultBoxPrefab = null;
    /// <summary>
    /// Pool of result boxes; it only grows, and unused entries are hidden rather than destroyed.
    /// </summary>
    private List<MopupResultBoxUI> m_resultBoxList = null;
    public UIScrollView m_scrollView = null;
    private UITable m_table = null;

    // 通用按钮和界面调整相关处理
    private GameObject m_closeBtnGO = null;
    private GameObject m_skipBtnGo = null;
    private BoxCollider2D m_bgCollider = null;
    private DropTipsBoxUI m_dropTipsBox;
    private UISprite m_bgSprite = null;
    /// <summary>
    /// Background height with buttons (btnNum 1 or 2) versus without (btnNum 0).
    /// </summary>
    private const int m_bgNormalHeight = 665;
    private const int m_bgNoBtnHeight = 595;
    private GameObject m_btnBox = null;
    private UILabel m_leftBtnLabel = null;
    private UILabel m_rightBtnLabel = null;
    private UILabel RandomEventDesc = null;
    private UILabel m_titleLabel = null;

    // 物品显示相关处理
    private Action<bool, Vector3, ItemNormalData> m_onItemEvent;

    // 继续按钮
    private GameObject m_continueBtn = null;
    /// <summary>
    /// Set by SetContinueCall; while null the continue button does nothing.
    /// </summary>
    private Action<bool> m_continueCall = null;

    /// <summary>
    /// Asynchronous: returns before any widget exists. The extra arguments travel as params:
    /// CallBack0 reads the prefab path from index 0 and forwards the rest, and CallBack1 reads the
    /// dialog event call, item event call and owner dialog from indices 0, 1 and 2, so this order
    /// must be kept.
    /// </summary>
    public MopupResultDialogUI(MopupResultDialog _MopupResultDialog, string dialogGOPath, string resultBoxPrefabPath,
         Action<DialogEventType> dialogEventCall,
        Action<bool, Vector3, ItemNormalData> onItemEvent)
    {
        this.isCallback = false;
        this.m_MopupResultDialog = _MopupResultDialog;
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(dialogGOPath, CallBack0, resultBoxPrefabPath, dialogEventCall, onItemEvent, this.m_MopupResultDialog);
    }

    // 使用已加载的界面对象直接构造
    public MopupResultDialogUI(GameObject dialogGO, GameObject resultBoxPrefab,
        Action<DialogEventType> dialogEventCall,
        Action<bool, Vector3, ItemNormalData> onItemEvent)
    {
        // Synchronous path: the objects are already loaded, so wiring is done here and isCallback
        // is true on return, with no hide or replay as in CallBack1.
        m_dialogEventCall = dialogEventCall;
        this.m_dialogGO = dialogGO;
        this.m_resultBoxPrefab = resultBoxPrefab;
        this.m_onItemEvent = onItemEvent;

        m_mopupResultPanel = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_mopupResultPanelName);

        m_scrollView = m_mopupResultPanel.GetComponent<UIScrollView>();
        // Starting a drag reports an item release so any open tips close while the list scrolls.
        m_scrollView.onDragStarted = () =>
        {
            if (this.m_onItemEvent != null)
            {
                this.m_onItemEvent(false, Vector3.zero, null);
            }
        };

        m_table = m_mopupResultPanel.GetComponent<UITable>();
        m_btnNameTypeDic = new Dictionary<string, DialogEventType>();
        m_btnNameTypeDic.Add(m_bgBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_closeBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_skinBtnName, DialogEventType.CenterBtn);
        m_btnNameTypeDic.Add(m_leftBtnName, DialogEventType.LeftBtn);
        m_btnNameTypeDic.Add(m_rightBtnName, DialogEventType.RightBtn);

        m_closeBtnGO = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_closeBtnName);
        m_skipBtnGo = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_skinBtnName);
        GameObject bgGO = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_bgBtnName);
        this.m_bgCollider = bgGO.GetComponent<BoxCollider2D>();

        m_bgSprite = TGCommonFunc.GetComponentByName<UISprite>(this.m_dialogGO, "Sprite_Bg");
        m_btnBox = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, "Btn_Box");
        m_leftBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "Label_Left");
        m_rightBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "Label_Right");
        this.RandomEventDesc = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "RandomEventDes");
        m_continueBtn = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_continueName);
        // Continue uses its own handler because it is not in m_btnNameTypeDic.
        TGCommonFunc.AddBtnMsg(m_continueBtn, OnContinueCleanOut, UIButtonMsg.Trigger.OnClick, AudioType.UI);

        // Each key must name an existing child; clicks then go through OnBtnClick.
        foreach (string tmpBtnName in m_btnNameTypeDic.Keys)
        {
            GameObject tmpBtn = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, tmpBtnName);
            TGCommonFunc.AddBtnMsg(tmpBtn, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.UI);
        }

        m_dropTipsBox = new DropTipsBoxUI(TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_dropTipsName));
        // The tips box starts hidden until ShowTips is called.
        m_dropTipsBox.Hide();

        m_resultBoxList = new List<MopupResultBoxUI>();
        this.isCallback = true;
    }

    /// <summary>
    /// First load step: instantiates the dialog under the UI camera object, then starts loading the
    /// result-box prefab. A null asset stops the chain, so isCallback stays false.
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params System.Object[] _params)
    {
        if (obj == null)
            return;

        GameObject m_container = EldaRaCore.GetIntance().GetUICameraGO();

        this.m_dialogGO = (GameObject)GameObject.Instantiate(obj as GameObject);
        PubMethod.DefineChildPosition(this.m_dialogGO, m_container); //定位
        string resultBoxPrefabPath = (string)_params[0];

        // Forwards the event callbacks and owner dialog for CallBack1.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(resultBoxPrefabPath, CallBack1, _params[1], _params[2], _params[3]);


    }

    /// <summary>
    /// Second load step: keeps the prefab asset uninstantiated (boxes are made from it in Show),
    /// wires all widgets, then shows the state requested before loading finished.
    /// </summary>
    private void CallBack1(UnityEngine.Object obj, params System.Object[] _params)
    {
        if (obj == null)
            return;
        this.m_resultBoxPrefab = obj as GameObject;

        Action<DialogEventType> dialogEventCall = _params[0] as Action<DialogEventType>;
        Action<bool, Vector3, ItemNormalData> onItemEvent = _params[1] as Action<bool, Vector3, ItemNormalData>;

        MopupResultDialog MopupResultDialog = _params[2] as MopupResultDialog;

        m_dialogEventCall = dialogEventCall;
        this.m_onItemEvent = onItemEvent;


        m_mopupResultPanel = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_mopupResultPanelName);

        m_scrollView = m_mopupResultPanel.GetComponent<UIScrollView>();
        m_scrollView.onDragStarted = () =>
       {
           if (this.m_onItemEvent != null)
           {
               this.m_onItemEvent(false, Vector3.zero, null);
           }
       };

        m_table = m_mopupResultPanel.GetComponent<UITable>();
        m_btnNameTypeDic = new Dictionary<string, DialogEventType>();
        m_btnNameTypeDic.Add(m_bgBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_closeBtnName, DialogEventType.CloseBtn);
        m_btnNameTypeDic.Add(m_skinBtnName, DialogEventType.CenterBtn);
        m_btnNameTypeDic.Add(m_leftBtnName, DialogEventType.LeftBtn);
        m_btnNameTypeDic.Add(m_rightBtnName, DialogEventType.RightBtn);

        m_closeBtnGO = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_closeBtnName);
        m_skipBtnGo = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_skinBtnName);
        GameObject bgGO = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_bgBtnName);
        this.m_bgCollider = bgGO.GetComponent<BoxCollider2D>();

        m_bgSprite = TGCommonFunc.GetComponentByName<UISprite>(this.m_dialogGO, "Sprite_Bg");
        m_btnBox = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, "Btn_Box");
        m_leftBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "Label_Left");
        m_rightBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "Label_Right");
        this.RandomEventDesc = TGCommonFunc.GetComponentByName<UILabel>(this.m_dialogGO, "RandomEventDes");
        m_continueBtn = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_continueName);
        TGCommonFunc.AddBtnMsg(m_continueBtn, OnContinueCleanOut, UIButtonMsg.Trigger.OnClick, AudioType.UI);

        foreach (string tmpBtnName in m_btnNameTypeDic.Keys)
        {
            GameObject tmpBtn = TGCommonFunc.GetGameObjectByName(this.m_dialogGO, tmpBtnName);
            TGCommonFunc.AddBtnMsg(tmpBtn, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.UI);
        }

        m_dropTipsBox = new DropTipsBoxUI(TGCommonFunc.GetGameObjectByName(this.m_dialogGO, m_dropTipsName));

        m_dropTipsBox.Hide();

        m_resultBoxList = new List<MopupResultBoxUI>();

        this.isCallback = true;
        // The owner dialog gets this instance only now that it is fully wired.
        MopupResultDialog.SetM_dialogUI(this);
        // Hide works now that isCallback is true; SetNormalData below makes the dialog active
        // again.
        this.Hide();
        // Replays values stored by earlier SetNormalData calls; with none, btnNum is 0, giving the
        // short background and no buttons.
        this.SetNormalData(this.m_vbtnNum, this.m_vleftBtnName, this.m_vrightBtnName);
        // Asks the owner to show its stored result values now that the widgets exist.
        MopupResultDialog.ABShow(MopupResultDialog.vmopupReward, MopupResultDialog.visDouble, MopupResultDialog.vgetItemId, MopupResultDialog.vgetItemCount,MopupResultDialog.vbtnNum, MopupResultDialog.vleftBtnName,
            MopupResultDialog.vrightBtnName, MopupResultDialog.vcallBack, MopupResultDialog.vcontinueCall, MopupResultDialog.visShowPrivilege);
    }

    // 设置继续按钮回调
    public void SetContinueCall(Action<bool> continueCall)
    {
        m_continueCall = continueCall;
    }

    // 设置界面数据
    private byte m_vbtnNum;
    private string m_vleftBtnName;
    private string m_vrightBtnName;

    /// <summary>
    /// Before loading finishes only stores the values. Afterwards it activates the dialog and sets
    /// layout: btnNum 0 gives height 595 and no buttons, 1 gives 665 with the continue button, 2
    /// gives 665 with the left and right box.
    /// </summary>
    public void SetNormalData(byte btnNum, string leftBtnName, string rightBtnName)
    {
        if (this.isCallback == false)
        {
            this.m_vbtnNum = btnNum;
            this.m_vleftBtnName = leftBtnName;
            this.m_vrightBtnName = rightBtnName;
        }
        else
        {

            m_dialogGO.SetActive(true);

            m_bgSprite.height = btnNum != 0 ? m_bgNormalHeight : m_bgNoBtnHeight;
            m_btnBox.SetActive(btnNum == 2);

            m_continueBtn.SetActive(btnNum == 1);

            m_leftBtnLabel.text = leftBtnName;
            m_rightBtnLabel.text = rightBtnName;

            // The scroll view is reset because the background height may have changed.
            this.Reposition();
        }
    }

    // table重排序相关
    public void Reposition()
    {
        m_scrollView.ResetPosition();
    }

    #region 扫荡结果相关
    /// <summary>
    /// Reuses boxes by index: with 3 pooled boxes and 5 results, two new boxes named "3" and "4"
    /// are made; with 2 results, boxes 2 and onward are hidden.
    /// </summary>
    public void Show(List<MopupResultData> reaultDataList, bool isDouble, bool isShowPrivilege = false)
    {
        // 遍历扫荡结果提示,并显示
        int showCount = 0;
        for (; showCount < reaultDataList.Count; showCount++)
        {
            // 判断是否已自动创建，如不足则继续创建
            if (showCount >= m_resultBoxList.Count)
            {
                // Instantiated under the result panel so the UITable lays it out.
                GameObject tmpBoxGO = PubMethod.GetInstanceGobyPrefab(this.m_resultBoxPrefab, this.m_mopupResultPanel);
                tmpBoxGO.name = showCount.ToString();
                MopupResultBoxUI rewardBox = new MopupResultBoxUI(tmpBoxGO, this.m_onItemEvent);
                m_resultBoxList.Add(rewardBox);
            }
            // 插入结果信息进结果框
            m_resultBoxList[showCount].Show(reaultDataList[showCount], reaultDataList[showCount].isShowTow && isDouble, isShowPrivilege);
        }
        // 剩余框隐藏
        for (; showCount < m_resultBoxList.Count; showCount++)
        {
            m_resultBoxList[showCount].Hide();
        }

        // 重构下拉框
        m_table.repositionNow = true;
        m_table.onReposition = () =>
        {
            // Scrolls to the newest result; a single result resets the scroll position instead.
            m_scrollView.ShowLastOne(true);
            if (reaultDataList.Count == 1)
            {
                this.Reposition();
            }
        };
        // The event text is hidden on every Show, so ShowEventCountDesc must be called after Show
        // to display it.
        this.RandomEventDesc.gameObject.SetActive(false);
    }

    // 显示物品提示框
    public void ShowTips(MopupDropInfoData dropData)
    {
        m_dropTipsBox.Show(dropData);
    }

    public void HideTips()
    {
        m_dropTipsBox.Hide();
    }

    // 设置是否显示关闭按钮
    public void SetCloseBtn(bool canUse, bool showContinueBtn)
    {
        // canUse false hides the close button, disables the background collider, shows Skip
        // instead and hides Continue whatever showContinueBtn is.
        m_closeBtnGO.SetActive(canUse);
        m_bgCollider.enabled = canUse;
        m_skipBtnGo.SetActive(!canUse);
        m_continueBtn.SetActive(showContinueBtn && canUse);
    }

    public void Hide()
    {
        // Ignored until widgets exist; the scroll view is reset so the next opening starts from
        // the top.
        if (!this.isCallback)
            return;

        m_scrollView.ResetPosition();
        m_dialogGO.SetActive(false);
    }

    private void OnBtnClick(GameObject btnGO)
    {
        // Clicks from objects whose name is not a key are ignored.
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            m_dialogEventCall(m_btnNameTypeDic[btnGO.name]);
        }
    }

    private void OnContinueCleanOut(GameObject go)
    {
        // Hides the dialog before calling back, and only when a continue callback is set.
        if (m_continueCall != null)
        {
            this.Hide();
            m_continueCall(PrepareSys.m_isOne);
        }
    }

    /// <summary>
    /// 显示掉落事件消息
    /// </summary>
    /// <param name="count">奇遇次数</param>
    public void ShowEventCountDesc(int count)
    {
        // Example: count 3 shows the text with 3 in it; 0 or a negative count hides the label.
        if (count > 0)
        {
            this.RandomEventDesc.gameObject.SetActive(true);
            this.RandomEventDesc.text = "奇遇事件!您在扫荡过程中发生了" + count + "次奇遇";
        }
        else
        {
            this.RandomEventDesc.gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Owner dialog, set only by the asynchronous constructor.
    /// </summary>
    private MopupResultDialog m_MopupResultDialog;
}
