/*
 * Holds the child names, asset paths, server commands and texts that the prayer screen shares, and
 * builds one log line from the config template and a reward list.
 */
using System.Collections.Generic;
using Network;
using ProtoTable;

public class FamilyFeteSysPredefine
{
    public const string m_familyFetePath = "FamilyFeteSys/FamilyFeteSys";
    public const string m_labelFeteLogPath = "FamilyFeteSys/Label_FeteInfo";
    /// <summary>
    /// Names of child objects that FamilyFeteSysUI looks up in the panel prefab.
    /// </summary>
    public const string m_titleStr = "Label_Title";
    public const string m_scrollStr = "ScrollView";
    public const string m_lastTimeStr = "Label_LastTime";
    public const string m_feteBtnStr = "Button_Fete";
    public const string m_contrStr = "Label_Contr";
    public const string m_curContrStr = "Label_CurContr";
    public const string m_tipsStr = "Label_EmptyTips";
    public const string m_backBtnStr = "Button_Back";

    public const string m_titleInfoStr = "本场祭祀次数 {0}/{1}";
    public const string m_sprStr = "Sprite";
    public const string m_labelStr = "Label";
    public const string m_sceneName = "Scene_Zhanbu";
    public const string m_luaLogCountStr = "GV_FAMILY_PRAY_LOGNUM";
    public const string m_enterPrayCmd = "familyEnterPray";
    public const string m_getAwardCmd = "familyPrayAward";
    /// <summary>
    /// The trailing space lets a caller append an argument, as OnStartFete does.
    /// </summary>
    public const string m_startPrayCmd = "familyStartPray ";
    public const string m_leavePrayCmd = "familyLeavePray";
    public const string m_initPrayCmd = "familyInitPray";
    public const string m_noFeteCountInfo = "祭祀次数已达上限，无法祭祀！";
    public const string m_noContrInfo = "祭祀币不足，无法祭祀，可在军团捐献获得";
    public const string m_fetingAnimName = "ZuoCi_ZhanBu01";
    public const string m_fetSuccessAnimName = "ZuoCi_ZhanBu02";
    public const string m_zuociPanthIdleName = "ZuoCi_Panel_Idle";
    public const string m_zuociStr = "ZuoCi";
    public const string m_logStr = "{0}进行了祭祀，本场他已经祭祀了{1}次，成功获得{2}";
    public static bool isGetData = false;

    public static string GetLogInfo(string playerName, int count, List<GameClient.PlayerReward> awardList)
    {
        var dataMap = TGLocalDataManager.GetLocalDataMap<FamilyFeteConfigMap>();
        // The template comes from the local config's Log entry, not from m_logStr.
        string info = dataMap.GetStrContent(FeteSysCntType.Log);

        info = info.Replace("{0}", playerName);
        info = info.Replace("{1}", count.ToString());
        
        string str = string.Empty;
        
        List<ItemNormalData> list = PubMethod.GetItemNormalDataList(awardList);
        

        // Each reward is written as NGUI colour markup "[colour]name*count[-]", joined by commas
        // with none after the last: two rewards give "[c1]A*2[-],[c2]B*1[-]". An empty list leaves
        // {2} blank.
        for (int i = 0; i < list.Count; ++i)
        {
            string color = PubMethod.GetHexColorString(list[i].QualityColor);
            str += string.Format("[{0}]{1}*{2}[-]", color, list[i].ItemName, list[i].ItemCount.ToString());
            if (i != list.Count - 1)
            {

                str += ",";
            }
        }


        info = info.Replace("{2}", str);

        return info;
    }
}
