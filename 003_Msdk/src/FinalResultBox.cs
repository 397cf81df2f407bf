/*
 * Shows who won one match by swapping the two result sprites and, optionally, the two line
 * sprites. The constructor caches all four sprites by name. ShowResult activates the root before
 * assigning sprite names.
 */
using UnityEngine;
using CSProto;

/// <summary>
/// 对阵查看中的结果界面
/// </summary>
public class FinalResultBox
{
    private GameObject m_gameObject;
    private UISprite m_result0;
    private UISprite m_result1;
    private UISprite m_line0;
    private UISprite m_line1;

    public FinalResultBox(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_result0 = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Result0");
        m_result1 = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Result1");
        m_line0 = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Line0");
        m_line1 = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Line1");
    }

    /// <summary>
    /// 展示对阵结果
    /// </summary>
    /// <param name="leftWin">左边是否赢得比赛</param>
    /// <param name="changeLine">是否改变线的样式</param>
    public void ShowResult(bool leftWin, bool changeLine)
    {
        Show(true);
        // The defaults describe a right-side win, and leftWin swaps each pair. For example, with
        // leftWin true m_result0 gets juntuanduijue_juesai_sheng and m_line0 gets
        // juntuanduijue_juesai_setting1_2.
        string leftResult = "juntuanduijue_juesai_bai";
        string rightResult = "juntuanduijue_juesai_sheng";
        string leftLine = "juntuanduijue_juesai_setting1_1";
        string rightLine = "juntuanduijue_juesai_setting1_2";
        if (leftWin)
        {
            leftResult = "juntuanduijue_juesai_sheng";
            rightResult = "juntuanduijue_juesai_bai";
            leftLine = "juntuanduijue_juesai_setting1_2";
            rightLine = "juntuanduijue_juesai_setting1_1";
        }

        m_result0.spriteName = leftResult;
        m_result1.spriteName = rightResult;
        // When changeLine is false, the lines keep the sprites from an earlier call or from the
        // prefab.
        if (changeLine)
        {
            m_line0.spriteName = leftLine;
            m_line1.spriteName = rightLine;
        }
    }

    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }
}
