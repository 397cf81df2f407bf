/*
 * Turns the server's active prayer record, plus client-side family and player state, into display
 * text and a can-pray verdict for the UI. SetData returns early and keeps the previous values when
 * the family activity data or the prayer table row for the building level is missing.
 */
using System;
using Network;
using ProtoTable;

public enum FamilyFeteErrorType
{
    None,
    NoFeteCount,
    NoContr,
    MaxCnt,
};

public class FamilyFeteSysData
{
    public string m_title;
    public string m_unitTitle;
    public int m_contr;
    public int m_curContr;
    public string m_emptyTips;
    public bool m_canFete;
    public FamilyFeteErrorType m_type;

    public FamilyFeteSysData(GameClient.FamilyPray_Active pray)
    {
        SetData(pray);
    }

    public void SetData(GameClient.FamilyPray_Active pray)
    {
        if (GameClient.game_client_.family_active_ == null)
        {
            return;
        }
        // The prayer table row is chosen by the prayer building's level.
        int buildingLevel = GameClient.game_client_.family_active_.GetBuildLev(GameClient.SFamily_Active.Family_Build_Def.Family_Build_FetePray);

        var feteData = GameClient.game_client_.getFamilyPrayCell(buildingLevel);

        if (feteData == null)
            return;

        string text = "本场祭祀次数 {0}/{1}";

        int pray_time = 0;

        // The personal count stays 0 unless both player activity objects exist.
        if (GameClient.game_client_.family_player_activeset_ != null && GameClient.game_client_.family_player_active_ != null)
            pray_time = GameClient.game_client_.family_player_active_.pray_num;

        int maxCnt = feteData.max_pray_;

        // The title shows the prayers left in this session: with a maximum of 10 and 3 done, it
        // reads 本场祭祀次数 7/10.
        m_title = text.Replace("{0}", (maxCnt - pray.pray_num_).ToString());
        m_title = m_title.Replace("{1}", maxCnt.ToString());

        m_unitTitle = "个人次数：" + pray_time + "/" + feteData.person_pray_times;

        float cur = GameClient.game_client_.player_.family_pray_coin_;
        m_contr = feteData.pray_cost_;
        m_curContr = (int)cur;

        var dataMap = TGLocalDataManager.GetLocalDataMap<FamilyFeteConfigMap>();
        m_emptyTips = dataMap.GetStrContent(FeteSysCntType.Talk);

        m_canFete = true;
        m_type = FamilyFeteErrorType.None;

        if (pray.pray_num_  >= maxCnt || feteData.person_pray_times - pray_time >= feteData.person_pray_times)
        {
            m_canFete = false;
            m_type = FamilyFeteErrorType.NoFeteCount;
        }

        // This check runs last, so when both checks fail the type ends as NoContr; the coin is
        // compared as a float but shown truncated to an int.
        if (cur < feteData.pray_cost_)
        {
            m_canFete = false;
            m_type = FamilyFeteErrorType.NoContr;
        }
    }
}
