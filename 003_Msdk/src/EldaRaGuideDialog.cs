/*
 * Drives a tutorial overlay that dims the screen around one target and points at it.
 * ShowGuideDialog turns on the root and the panel and clears every tip, hand and arrow through
 * HideAllGuideTool. It then starts a coroutine on the arrow widget, which sizes the Inner widget
 * to the target and moves the four edge pieces, the hand and the arrow around it. ShowTextDialog
 * uses the same path, aimed at its own OK button, and stores a callback that OnGuideTextBtnClick
 * runs. Init must run before anything else, because every other method uses the objects it looks
 * up. HideGuideDialog and SkipOpr close the overlay, and the Skip button reports through the
 * callback given to the constructor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 新手引导遮罩对话框
/// </summary>
public class EldaRaGuideDialog
{
    /// <summary>
    /// The four edge widgets frame m_inner. SetPosDependInner moves each one to the matching edge
    /// of the Inner rectangle.
    /// </summary>
    private UIWidget m_left;
    private UIWidget m_right;
    private UIWidget m_top;
    private UIWidget m_buttom;
    /// <summary>
    /// Rectangle sized and placed over the current target. Every position set in SetPosDependInner
    /// is derived from it.
    /// </summary>
    private UIWidget m_inner;
    /// <summary>
    /// Parent of the four direction hand sprites. It stays active while the overlay is shown, and
    /// ShowType picks which child is visible.
    /// </summary>
    private GameObject m_hand;
    private GameObject m_handRight;      //向右的上下左右小手
    private GameObject m_handLeft;
    private GameObject m_handUp;
    private GameObject m_handDown;

    private GameObject m_arrow;             //上方箭头 
    private TweenPosition m_arrowTween;     //箭头的动画

    /// <summary>
    /// Collider of the current target. The collider overload of ShowGuideDialog sets it and
    /// HideGuideDialog clears it.
    /// </summary>
    public BoxCollider2D m_btn;    // 正在操作的按钮
    private bool m_pressed;        //按钮是否已经被点下

    private GameObject m_mainPanelGO;   // 容器
    private GameObject m_dialogGO;      // gameobject for whole class
    private GameObject m_leftGo;       // 左侧
    private GameObject m_rightGo;      // 右侧
    private GameObject m_rightRightGO;      //最右侧
    private GameObject m_leftBottom;      // 左下侧
    private UILabel m_leftLabel;
    private UILabel m_rightLabel;
    private UILabel m_rightRightLabel;
    private UILabel m_leftBottomLabel;
    private GameObject m_topRight;       // 右上角提示
    private GameObject m_skipObj;        // 屏幕中间Skip处理 
    private GameObject m_centerCollider;        // 屏幕中间碰撞区域
    /// <summary>
    /// Invoked with true when the Skip button is clicked.
    /// </summary>
    private System.Action<bool> m_setSkipCall; // 跳过回调


    GameObject m_guideTextGO;
    BoxCollider2D m_btnOK;
    UILabel m_contentLabel;
    /// <summary>
    /// Stored by ShowTextDialog and run when the text dialog's OK button is clicked. Each
    /// ShowTextDialog call replaces it.
    /// </summary>
    System.Action m_guideTexCall;

    /// <summary>
    /// UIWidget on the GuideArrow object. Its only use is hosting the layout coroutine, so
    /// StopAllCoroutines can cancel a layout that is still pending.
    /// </summary>
    UIWidget m_arrowWidget;

    /// <summary>
    /// Builds the whole overlay through Init, so its objects exist before any Show call.
    /// </summary>
    public EldaRaGuideDialog(System.Action<bool> setSkipCall)
    {
        m_setSkipCall = setSkipCall;

        Init();
    }

    /// <summary>
    /// Instantiates the GuideSys/GuideSystem prefab under the UI camera object and finds each part
    /// by child name. It wires the OK and Skip click handlers. It then hides the tools, panel,
    /// center collider and root, so the overlay starts closed.
    /// </summary>
    public void Init()
    {
        GameObject parentGO = EldaRaCore.GetIntance().GetUICameraGO();
        m_dialogGO = PubMethod.GetInstanceGObyPath("GuideSys/GuideSystem", parentGO);

        m_guideTextGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "GuideTextDialog");
        m_btnOK = TGCommonFunc.GetComponentByName<BoxCollider2D>(m_guideTextGO, "Btn_Center");
        TGCommonFunc.AddBtnMsg(m_btnOK.gameObject, OnGuideTextBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);

        m_contentLabel = TGCommonFunc.GetComponentByName<UILabel>(m_guideTextGO, "Label_Content");
        m_mainPanelGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Panel_GuideSystem");
        m_left = TGCommonFunc.GetComponentByName<UIWidget>(m_mainPanelGO, "left");
        m_right = TGCommonFunc.GetComponentByName<UIWidget>(m_mainPanelGO, "right");
        m_top = TGCommonFunc.GetComponentByName<UIWidget>(m_mainPanelGO, "top");
        m_buttom = TGCommonFunc.GetComponentByName<UIWidget>(m_mainPanelGO, "buttom");
        m_hand = TGCommonFunc.GetGameObjectByName(m_mainPanelGO, "GuideArrow");
        m_arrowWidget = m_hand.GetComponent<UIWidget>();

        m_handRight = TGCommonFunc.GetGameObjectByName(m_hand, "Sprite_Hand");
        m_handLeft = TGCommonFunc.GetGameObjectByName(m_hand, "Sprite_HandLeft");
        m_handUp = TGCommonFunc.GetGameObjectByName(m_hand, "Sprite_HandUp");
        m_handDown = TGCommonFunc.GetGameObjectByName(m_hand, "Sprite_HandDown");

        m_arrow = TGCommonFunc.GetGameObjectByName(m_mainPanelGO, "Sprite_Arrow");
        m_arrowTween = m_arrow.GetComponent<TweenPosition>();
        m_inner = TGCommonFunc.GetComponentByName<UIWidget>(m_mainPanelGO, "Inner");

        m_leftGo = TGCommonFunc.GetGameObjectByName(m_mainPanelGO, "CntAndBeauty_Left");
        m_leftLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftGo, "Label_Cnt");

        m_rightGo = TGCommonFunc.GetGameObjectByName(m_mainPanelGO, "CntAndBeauty_Right");
        m_rightLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rightGo, "Label_Cnt");

        m_rightRightGO = TGCommonFunc.GetGameObjectByName(m_mainPanelGO, "CntAndBeauty_RightRight");
        m_rightRightLabel = TGCommonFunc.GetComponentByName<UILabel>(m_rightRightGO, "Label_Cnt");

        m_leftBottom = TGCommonFunc.GetGameObjectByName(m_mainPanelGO, "CntAndBeauty_LeftBottom");
        m_leftBottomLabel = TGCommonFunc.GetComponentByName<UILabel>(m_leftBottom, "Label_Cnt");

        m_topRight = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Label_TopRight");

        m_skipObj = TGCommonFunc.GetGameObjectByName(m_mainPanelGO, "Skip");

        TGCommonFunc.AddBtnMsg(m_skipObj, Skip, UIButtonMsg.Trigger.OnClick, AudioType.SureBtn);
        m_skipObj.SetActive(false);

        m_centerCollider = TGCommonFunc.GetGameObjectByName(m_dialogGO, "CenterCollider");

        HideAllGuideTool(true);

        m_mainPanelGO.SetActive(false);
        ShowCenterCollider(false);
        m_dialogGO.SetActive(false);
    }

	/// <summary>
	/// Returns true only when the root exists and is active in the hierarchy, so an inactive parent
	/// also counts as closed.
	/// </summary>
	public bool IsOpenEldaRaGuideDialog()
	{
		if(null == m_dialogGO)
		{
			return false;
		}
		
		return m_dialogGO.activeInHierarchy;
	}

    /// <summary>
    /// Runs on m_arrowWidget. It yields once, so the layout happens on a later frame than the
    /// activation done in ShowGuideDialog.
    /// </summary>
    IEnumerator ShowGuideDialogAnsy(Vector2 size, Vector2 center, Vector3 lossyScale, Vector3 position, GuideBtnInfoData btnInfo)
    {
        yield return 1;

        ShowCenterCollider(false);
        SetAlpha(true);

        // Inner takes the collider size in local units, cut to int. For example, a 120.7 by 60.2
        // collider gives 120 by 60.
        m_inner.width = (int)size.x;
        m_inner.height = (int)size.y;

        // The collider center is a local offset, so it is multiplied by the target's lossyScale.
        // With center (10, -4) and scale 0.5, Inner sits 5 to the right of the target's position
        // and 2 below it.
        float offsetX = center.x * lossyScale.x;
        float offsetY = center.y * lossyScale.y;

		m_inner.transform.position = position + new Vector3(offsetX, offsetY);

        SetPosDependInner(btnInfo);
    }

    void SetPosDependInner(GuideBtnInfoData btnInfo)
    {
        // Half extents in world units. For example, width 120 at lossyScale 0.5 gives wid 30.
        float wid = m_inner.width * m_inner.transform.lossyScale.x / 2;
        float hei = m_inner.height * m_inner.transform.lossyScale.y / 2;

		Vector3 left = m_inner.transform.position + new Vector3(-wid, 0);
		Vector3 right = m_inner.transform.position + new Vector3(wid, 0);
		Vector3 up = m_inner.transform.position + new Vector3(0, hei);
		Vector3 down = m_inner.transform.position + new Vector3(0, -hei);

		// The hand is centred on the target and the arrow is placed on its top edge.
		m_hand.transform.position = m_inner.transform.position;
		m_arrow.transform.position = m_inner.transform.position + new Vector3(0, hei);
		// Left and right pieces move only horizontally and keep their y and z. Top and bottom take
		// both the x and the y of their edge.
		m_left.transform.position = new Vector3 (left.x, m_left.transform.position.y, m_left.transform.position.z);
		m_right.transform.position = new Vector3 (right.x, m_right.transform.position.y, m_right.transform.position.z);
		m_top.transform.position = new Vector3 (up.x, up.y, m_top.transform.position.z);
		m_buttom.transform.position = new Vector3 (down.x, down.y, m_buttom.transform.position.z);

        // A tip is shown only when a side is chosen and the text is non-empty. At most one of the
        // four tip objects turns on; the others stay hidden by the HideAllGuideTool call in
        // ShowGuideDialog.
        if (btnInfo.TipsShowType != GuideBtnTipShow.None && !string.IsNullOrEmpty(btnInfo.TipsShowContent))
        {
            if (btnInfo.TipsShowType == GuideBtnTipShow.Left)
            {
                m_leftGo.SetActive(true);
                m_leftLabel.text = btnInfo.TipsShowContent;
            }
            else if (btnInfo.TipsShowType == GuideBtnTipShow.Right)
            {
                m_rightGo.SetActive(true);
                m_rightLabel.text = btnInfo.TipsShowContent;
            }
            else if (btnInfo.TipsShowType == GuideBtnTipShow.RightRight)
            {
                m_rightRightGO.SetActive(true);
                m_rightRightLabel.text = btnInfo.TipsShowContent;
            }
            else if (btnInfo.TipsShowType == GuideBtnTipShow.LeftBottom)
            {
                m_leftBottom.SetActive(true);
                m_leftBottomLabel.text = btnInfo.TipsShowContent;
            }
        }

        // All four hands are reset, then ShowType turns on at most one of them. AnyClickClose
        // shows only the top-right hint and no hand.
        m_handLeft.SetActive(false);
        m_handRight.SetActive(false);
        m_handUp.SetActive(false);
        m_handDown.SetActive(false);
        m_hand.SetActive(true);

        if (btnInfo.ShowType == GuideToolsShowType.AnyClickClose)
        {
            m_topRight.SetActive(true);
        }
        else if (btnInfo.ShowType == GuideToolsShowType.AnyClickCloseWithHand)
        {
            m_topRight.SetActive(true);
            m_handRight.SetActive(true);
        }
        else if (btnInfo.ShowType == GuideToolsShowType.ShowHand)
        {
            m_handRight.SetActive(true);
        }
        else if (btnInfo.ShowType == GuideToolsShowType.ShowArrow)
        {
            // The tween runs from 120 to 70 units above the arrow's current local position. For
            // example, local y 40 gives a tween from 160 down to 110.
            m_arrowTween.from = new Vector3(m_arrow.transform.localPosition.x, m_arrow.transform.localPosition.y + 120, 0);
            m_arrowTween.to = new Vector3(m_arrow.transform.localPosition.x, m_arrow.transform.localPosition.y + 70, 0);

            m_arrow.SetActive(true);
        }
        else if (btnInfo.ShowType == GuideToolsShowType.ShowHandLeft)
        {
            m_handLeft.SetActive(true);
        }
        else if (btnInfo.ShowType == GuideToolsShowType.ShowHandUp)
        {
            m_handUp.SetActive(true);
        }
        else if (btnInfo.ShowType == GuideToolsShowType.ShowHandDown)
        {
            m_handDown.SetActive(true);
        }
    }

    /// <summary>
    /// 显示遮罩对话框
    /// </summary>
    /// <param name="btn">目标按钮</param>
    /// <param name="btnInfo">目标按钮信息</param>
    public void ShowGuideDialog(BoxCollider2D btn, GuideBtnInfoData btnInfo)
    {
        // Remembers the target, then passes its collider size, center, world scale and world
        // position to the overload below.
        m_btn = btn;
        this.ShowGuideDialog(m_btn.size, m_btn.center, m_btn.transform.lossyScale, m_btn.transform.position, btnInfo);
    }

    /// <summary>
    /// Can also be called directly with a rectangle that has no collider. StopAllCoroutines cancels
    /// a layout still pending from an earlier call, so only the latest target is laid out.
    /// </summary>
    public void ShowGuideDialog(Vector2 size, Vector2 center, Vector3 lossyScale, Vector3 position, GuideBtnInfoData btnInfo)
    {
        m_dialogGO.SetActive(true);
        m_mainPanelGO.SetActive(true);

        HideAllGuideTool(true);
        m_hand.SetActive(true);

        m_arrowWidget.StopAllCoroutines();
        m_arrowWidget.StartCoroutine(ShowGuideDialogAnsy(size, center, lossyScale, position, btnInfo));
    }

	// 隐藏所有新手组件
	public void HideAllGuideTool(bool isGray)
    {
        // Also hides the text dialog. That is why ShowTextDialog turns the dialog back on only
        // after calling ShowGuideDialog, which runs this method.
        m_topRight.SetActive(false);

        m_leftGo.SetActive(false);
        m_rightGo.SetActive(false);
        m_rightRightGO.SetActive(false);
        m_leftBottom.SetActive(false);

        m_arrow.SetActive(false);

        m_handLeft.SetActive(false); ;
        m_handRight.SetActive(false);
        m_handUp.SetActive(false);
        m_handDown.SetActive(false);


        SetAlpha(isGray);
        HideTextDialog();
    }

    void SetAlpha(bool isGray)
    {
    }

    public void ShowCenterCollider(bool show)
    {
        m_centerCollider.SetActive(show);
    }

    public void SetSkip(bool show)
    {
    }

    /// <summary>
    /// Clears the target and turns off the panel, the center collider and the root. The tool
    /// objects keep their state until the next HideAllGuideTool.
    /// </summary>
    public void HideGuideDialog()
    {
        m_btn = null;

        m_mainPanelGO.SetActive(false);
        ShowCenterCollider(false);
        m_dialogGO.SetActive(false);
    }

    /// <summary>
    /// Click handler of the Skip button. It only reports to the owner through m_setSkipCall and
    /// closes nothing itself.
    /// </summary>
    public void Skip(GameObject go)
    {
        m_setSkipCall(true);
    }

    /// <summary>
    /// Closes the panel and the root. Unlike HideGuideDialog, it leaves m_btn and the center
    /// collider as they are.
    /// </summary>
    public void SkipOpr()
    {
        m_mainPanelGO.SetActive(false);
        m_dialogGO.SetActive(false);

        this.SetSkip(true);
    }

    public void ShowDialog(bool show)
    {
        m_dialogGO.SetActive(show);
    }

    /// <summary>
    /// Order matters here: ShowGuideDialog hides the text dialog through HideAllGuideTool, so
    /// m_guideTextGO is turned on after it. The overlay frames the dialog's own OK button with the
    /// right-pointing hand and no tip.
    /// </summary>
    public void ShowTextDialog(string text, System.Action guideTexCall)
    {
        m_guideTexCall = guideTexCall;

        m_contentLabel.text = text;

        GuideBtnInfoData btnInfo = new GuideBtnInfoData();
        btnInfo.ShowType = GuideToolsShowType.ShowHand;
        btnInfo.TipsShowType = GuideBtnTipShow.None;
        ShowGuideDialog(m_btnOK, btnInfo);

        m_guideTextGO.SetActive(true);
    }

    public void HideTextDialog()
    {
        m_guideTextGO.SetActive(false);
    }

    /// <summary>
    /// Runs the stored callback if there is one. The overlay stays open until the owner hides it.
    /// </summary>
    void OnGuideTextBtnClick(GameObject go)
    {
        if (m_guideTexCall != null)
        {
            m_guideTexCall();
        }
    }
}
