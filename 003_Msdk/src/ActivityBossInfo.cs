/*
 * Wraps one boss card in the activity scene UI. The constructor finds the card's sprite and labels
 * by child name, disables its position tween, and sends clicks to the shared callback along with
 * the stored scene ID. SetActivityBossData fills the card and picks either the time-plus-name
 * layout or the name-only layout. TweenIn and TweenOut then slide the card by playing that tween
 * forward or in reverse.
 */
using UnityEngine;

public class ActivityBossInfo
{
    private GameObject m_bossInfo;
    private UISprite m_bossTex;
    private UILabel m_bossName;
    private UILabel m_openTime;
    private UILabel m_bossNameOpened;

    private IActivitySceneSys m_callBack;

    private int m_sceneID;

    private TweenPosition m_tweenPos;

    public ActivityBossInfo(GameObject go, IActivitySceneSys callBack)
    {
        m_bossInfo = go;
        m_callBack = callBack;

        m_bossTex = TGCommonFunc.GetComponentByName<UISprite>(m_bossInfo, "Texture_BossTex");
        m_bossName = TGCommonFunc.GetComponentByName<UILabel>(m_bossInfo, "Label_BossName");
        m_openTime = TGCommonFunc.GetComponentByName<UILabel>(m_bossInfo, "Label_OpenTime");
        m_bossNameOpened = TGCommonFunc.GetComponentByName<UILabel>(m_bossInfo, "BossNameOpenedPosition");

        // 播放动画
        m_tweenPos = m_bossInfo.GetComponent<TweenPosition>();
        // Kept disabled so the card stays where it is until TweenIn or TweenOut enables the tween.
        m_tweenPos.enabled = false;

        TGCommonFunc.AddBtnMsg(m_bossInfo, new UIMsgDelegate(OnClickScene), UIButtonMsg.Trigger.OnClick, AudioType.AT_Confirm);
    }

    public int SceneID
    {
        get { return m_sceneID; }
    }

    public void SetActivityBossData(ActivityBossData data)
    {
        m_sceneID = data.m_sceneID;
        m_bossTex.spriteName= data.spriteName;
        m_bossTex.atlas = data.atlas;
        m_bossName.text = data.m_bossName;
        m_openTime.text = data.m_openTime;

        // An empty open time picks the name-only layout: the time label and normal name label are
        // hidden and the name goes into the alternate label. Otherwise only the alternate label is
        // hidden, and it keeps any text it had before.
        if (data.m_openTime == string.Empty)
        {
            m_openTime.gameObject.SetActive(false);
            m_bossName.gameObject.SetActive(false);
            m_bossNameOpened.gameObject.SetActive(true);
            m_bossNameOpened.text = data.m_bossName;
        }
        else
        {
            m_openTime.gameObject.SetActive(true);
            m_bossName.gameObject.SetActive(true);
            m_bossNameOpened.gameObject.SetActive(false);
        }
    }

    public void TweenOut()
    {
        m_tweenPos.enabled = true;
        m_tweenPos.PlayReverse();
    }

    public void TweenIn()
    {
        m_tweenPos.enabled = true;
        m_tweenPos.PlayForward();
    }

    private void OnClickScene(GameObject go)
    {
        // Sends the scene ID from the most recent SetActivityBossData call, or 0 if that has never
        // run.
        m_callBack.OnClickScene(m_sceneID);
    }
}
