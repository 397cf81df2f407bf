/*
 * Singleton that decides whether an NPC has an explanation and shows it. Explanations come from
 * two sources: the m_npcToSpecilInstruction action map, checked first, and the name-to-text map of
 * the NPCWordInstruction local data table. Text goes to a lazily created NPCWordInstructionUI. The
 * close callback given to ShowExplain is kept until the UI calls DestroyAllExplain, which runs it
 * and destroys the UI.
 */
using UnityEngine;

using System;
using System.Collections.Generic;



/// <summary>
/// NPC内文字说明（跑马灯）
/// </summary>
public class NPCWordInstructionDialog
{
    /// <summary>
    /// Created on first call, with no locking.
    /// </summary>
    public static NPCWordInstructionDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new NPCWordInstructionDialog();
        }
        return m_instance;
    }

    /// <summary>
    /// 获取NPC说明按钮名称
    /// </summary>
    /// <param name="npcName">NPC名称</param>
    /// <returns>按钮名称，无说明时为空</returns>
    public string GetExplainBtnName(string npcName)
    {
        // Returned unchanged, empty, when the NPC has no explanation or the table failed to load.
        string npcExplainBtnName = string.Empty;
        NPCWordInstruction npcWordInstruction = TGLocalDataManager.GetLocalDataMap<NPCWordInstruction>();
        if (npcWordInstruction != null)
        {
            Dictionary<string, string> dicNPCExplainContent = npcWordInstruction.m_npcInstructionDic;
            // A name in either source counts as having an explanation.
            if (m_npcToSpecilInstruction.ContainsKey(npcName) || dicNPCExplainContent.ContainsKey(npcName))
            {
                npcExplainBtnName = "不懂点我";
            }
        }
        else
        {
            EldaRaCore.LogError("Debug : NPCWordInstruction表没有读出来");
        }
        return npcExplainBtnName;
    }

    /// <summary>
    /// 显示文字说明（跑马灯）
    /// </summary>
    /// <param name="content">说明内容</param>
    private void ShowWordInstruction(string content)
    {
        if (m_npcWordInstructionUI == null)
        {
            // DestroyAllExplain is passed as the UI's close handler, so closing the UI also runs
            // the stored close callback.
            m_npcWordInstructionUI = new NPCWordInstructionUI(DestroyAllExplain);
        }
        m_npcWordInstructionUI.Show(content);
    }

    /// <summary>
    /// 启动NPC说明
    /// </summary>
    /// <param name="npcName">弹出说明的NPC名称</param>
    public void ShowExplain(string npcName, Action closeCall = null)
    {
        // Replaces any earlier callback, even when nothing ends up shown for this NPC.
        m_closeExplainCall = closeCall;
        // Special actions take priority over table text for the same NPC name.
        if (m_npcToSpecilInstruction.ContainsKey(npcName))
        {
            m_npcToSpecilInstruction[npcName]();
        }
        else
        {
            Dictionary<string, string> dicNPCExplainContent = TGLocalDataManager.GetLocalDataMap<NPCWordInstruction>().m_npcInstructionDic;
            if (dicNPCExplainContent.ContainsKey(npcName))
            {
                ShowWordInstruction(dicNPCExplainContent[npcName]);
            }
        }
    }

    /// <summary>
    /// 关闭NPC说明
    /// </summary>
    private void HideExplain()
    {
        if (m_closeExplainCall != null)
        {
            m_closeExplainCall();
        }
    }

    /// <summary>
    /// 关闭所有说明（进场景时调用该方法）
    /// </summary>
    private void DestroyAllExplain()
    {
        // Runs the close callback before the UI is destroyed and dropped, so the next
        // ShowWordInstruction builds a new one.
        HideExplain();
        if (m_npcWordInstructionUI != null)
        {
            m_npcWordInstructionUI.Destroy();
            m_npcWordInstructionUI = null;
        }
    }

    #region 变量
    private static NPCWordInstructionDialog m_instance;//单例
    private NPCWordInstructionUI m_npcWordInstructionUI = null;//UI挂载对象
    private Action m_closeExplainCall = null;
    /// <summary>
    /// Key is the NPC name, value the action run instead of showing table text.
    /// </summary>
    private Dictionary<string, Action> m_npcToSpecilInstruction = new Dictionary<string, Action>();//特殊说明回调处理 key：npc名称 value：回调
    #endregion
}
