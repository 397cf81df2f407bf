/*
 * Extends the card reward panel with two chest-opening effects, instantiated under the reward
 * panel's root. Each effect is pointed at the panel background sprite through
 * ParticleRenderQSetter. SetBox then shows only the effect that matches the opened chest's
 * position in the chest list.
 */
using UnityEngine;

public class LotteryBoxRewardPanel : LotteryCardRewardPanel
{
    //提供开启宝箱特效
    private System.Collections.Generic.List<GameObject> FXU_BOX;

    public LotteryBoxRewardPanel(GameObject parent, System.Action<DialogEventType> eventCall,
        string prefabPath) : base(parent, eventCall, prefabPath)
    {
        FXU_BOX = new System.Collections.Generic.List<GameObject>();
        // 获取特效
        FXU_BOX.Add(PubMethod.GetInstanceGObyPath("LotteryBoxSys/FXU_Sprite_Left", m_rewardPanelGO));
        FXU_BOX.Add(PubMethod.GetInstanceGObyPath("LotteryBoxSys/FXU_Sprite_Left01", m_rewardPanelGO));

        // 整个界面的图集
        GameObject goBackGround = TGCommonFunc.GetGameObjectByName(m_rewardPanelGO, "Texture_BackGround");
        UISprite sprite = TGCommonFunc.GetComponentByName<UISprite>(goBackGround, "Sprite");
        for (int i = 0; i < FXU_BOX.Count; i++)
        {
            FXU_BOX[i].GetComponent<ParticleRenderQSetter>().m_useSprite = sprite;
        }
    }

    /// <summary>
    /// Hides every effect first, then enables only the one at index. An index at or past the list
    /// count leaves all effects hidden.
    /// </summary>
    public void SetBox(int index)
    {
        for (int i = 0; i < FXU_BOX.Count; i++)
        {
            FXU_BOX[i].SetActive(false);
        }

        if (FXU_BOX.Count > index)
        {
            FXU_BOX[index].SetActive(true);
        }
    }
}
