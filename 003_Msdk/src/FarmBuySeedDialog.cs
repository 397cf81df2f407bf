/*
 * Controls the seed-purchase dialog. It holds no count or price of its own: it forwards button
 * presses to IFarmSysCallback and shows whatever count and cost the caller passes to Refresh.
 */
using static GameClient;
using UnityEngine;

public class FarmBuySeedDialog
{
    private GameObject m_dialog;
    private UILabel m_countLabel;
    private UILabel m_costLabel;

    public FarmBuySeedDialog(GameObject dialog, IFarmSysCallback callback)
    {
        m_dialog = dialog;
        m_countLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_SaleCount");
        m_costLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_SaleRecieveCount");

        GameObject goReduce = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Reduce");
        // Press and release are bound separately: press reports a step of -1 and release calls
        // OnReleaseAddBuyCount, so the callback knows when holding ends.
        TGCommonFunc.AddBtnMsg(goReduce,
            (GameObject obj) =>
            {
                callback.OnPressAddBuyCount(-1);
            }, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(goReduce,
            (GameObject obj) =>
            {
                callback.OnReleaseAddBuyCount();
            }, UIButtonMsg.Trigger.OnRelease);

        GameObject goAdd = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Add");
        // The same pair for adding, with a step of +1.
        TGCommonFunc.AddBtnMsg(goAdd,
            (GameObject obj) =>
            {
                callback.OnPressAddBuyCount(1);
            }, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(goAdd,
            (GameObject obj) =>
            {
                callback.OnReleaseAddBuyCount();
            }, UIButtonMsg.Trigger.OnRelease);

        // Buying is left to the callback, and the dialog stays open.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Buy"),
            (GameObject obj) =>
            {
                callback.OnBuySeed();
            }, UIButtonMsg.Trigger.OnClick);

        // Cancel, close and the dark backdrop each only hide the dialog, without notifying the
        // callback.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Cancel"),
            (GameObject obj) =>
            {
                Show(false);
            }, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"),
            (GameObject obj) =>
            {
                Show(false);
            }, UIButtonMsg.Trigger.OnClick);
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Sprite_Black"),
            (GameObject obj) =>
            {
                Show(false);
            }, UIButtonMsg.Trigger.OnClick);
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    /// <summary>
    /// Values are shown exactly as given; no total is computed here.
    /// </summary>
    public void Refresh(int count, int cost)
    {
        m_countLabel.text = count.ToString();
        m_costLabel.text = cost.ToString();
    }
}
