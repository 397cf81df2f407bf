/*
 * Builds the 2D layer of the star screen on an existing object: finds its children by name, hands
 * the star-info parent transform to the scene, and wires three buttons to the callback. The info
 * and property dialogs are created on first use and reused afterwards. PlayerStarSys drives this
 * class through its show and refresh calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家界面 -> 玩家星象系统UI
/// </summary>
public class PlayerStarSysUI
{
    private IPlayerStarSysCallBack m_callback;
    private GameObject m_gameObject;
    private GameObject m_activateBtn;
    private UILabel m_starCountLabel;
    private GameObject m_collider;
    private GameObject m_starInfoDialogParent;
    private PlayerStarInfoDailog m_starInfoDailog;
    private PlayerStarPropertyDialog m_starPropertyDialog;

    /// <summary>
    /// 星象系统UI初始化
    /// </summary>
    /// <param name="go"></param>
    /// <param name="scene"></param>
    /// <param name="callBack"></param>
    public PlayerStarSysUI(GameObject go, PlayerStarScene scene, IPlayerStarSysCallBack callBack)
    {
        m_callback = callBack;
        m_gameObject = go;

        //初始化UI
        m_starInfoDialogParent = TGCommonFunc.GetGameObjectByName(m_gameObject, "StarInfoDialogParent");
        // The scene positions its popups under this transform, so the scene must exist before this
        // constructor runs.
        scene.UiTransform = m_starInfoDialogParent.transform;
        m_starCountLabel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_StarCount");
        m_collider = TGCommonFunc.GetGameObjectByName(go, "BoxCollider");

        //初始化按钮
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(go, "Btn_Property"),
            delegate(GameObject obj)
            {
                m_callback.OnClickProperty();
            }, UIButtonMsg.Trigger.OnClick, AudioType.BtnWindowOn);

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(go, "Btn_ActivateAll"),
            delegate(GameObject obj)
            {
                m_callback.OnClickActivateAll();
            }, UIButtonMsg.Trigger.OnClick, AudioType.BtnWindowOn);

        // Kept in a field, unlike the other two buttons.
        m_activateBtn = TGCommonFunc.GetGameObjectByName(go, "Btn_Activate");
        TGCommonFunc.AddBtnMsg(m_activateBtn, delegate(GameObject obj)
        {
            m_callback.OnClickActivate();
        }, UIButtonMsg.Trigger.OnClick, AudioType.BtnWindowOn);
    }

    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }

    /// <summary>
    /// 设置星石数量
    /// </summary>
    /// <param name="count"></param>
    public void SetStarCount(int count)
    {
        m_starCountLabel.text = count.ToString();
    }

    /// <summary>
    /// 各个点击在场景上的星星弹出信息
    /// </summary>
    /// <param name="data"></param>
    public void ShowSelectStar(GameClient.SStarImageData data, bool isActivate, int star, int coin)
    {
        // Created under the dialog parent on the first star tap, then reused and refreshed on each
        // tap.
        if (m_starInfoDailog == null)
        {
            GameObject obj = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerStarSys/StarInfoDialog", m_starInfoDialogParent);
            m_starInfoDailog = new PlayerStarInfoDailog(obj);
        }

        m_starInfoDailog.Show(true);
        m_starInfoDailog.Refresh(data, isActivate, star, coin);
    }

    /// <summary>
    /// 刷新星象属性
    /// </summary>
    /// <param name="icons"></param>
    /// <param name="names"></param>
    /// <param name="value"></param>
    public void RefreshStarProperty(List<string> icons, List<string> names, List<double> value)
    {
        // Created under the root object on the first request and reused afterwards.
        if (m_starPropertyDialog == null)
        {
            GameObject obj = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerStarSys/StarPropertyDialog", m_gameObject);
            m_starPropertyDialog = new PlayerStarPropertyDialog(obj);
        }

        m_starPropertyDialog.Show(true);
        m_starPropertyDialog.Refersh(icons, names, value);
    }

    /// <summary>
    /// 展示星象信息界面
    /// </summary>
    /// <param name="show"></param>
    public void ShowStarInfoDialog(bool show)
    {
        // Does nothing until ShowSelectStar has created the dialog.
        if (m_starInfoDailog != null)
        {
            m_starInfoDailog.Show(show);
        }
    }

    /// <summary>
    /// 激活时控制点击
    /// </summary>
    /// <param name="show"></param>
    public void ShowCollider(bool show)
    {
        // PlayerStarSys shows this collider when an activation reply arrives and hides it when the
        // animation chain ends.
        m_collider.SetActive(show);
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        // Only drops references; PlayerStarSys.Destroy destroys the root object itself.
        m_gameObject = null;
        m_activateBtn = null;
        m_starCountLabel = null;
        m_collider = null;
        m_starInfoDialogParent = null;

        if (m_starPropertyDialog != null)
        {
            m_starPropertyDialog.Destroy();
            m_starPropertyDialog = null;
        }

        if (m_starPropertyDialog != null)
        {
            m_starPropertyDialog.Destroy();
            m_starPropertyDialog = null;
        }
    }
}
