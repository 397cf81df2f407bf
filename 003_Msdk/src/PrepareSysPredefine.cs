/// <summary>
/// Holds the static strings the pre-battle screen uses. These include the prefab path EnterSys
/// instantiates under the UI camera, a second path that DeleABPool clears from the asset bundle
/// pool, and the markup prefix RefreshUI places before a zero remaining count, closed by "[-]". The
/// other fields hold names not read in the screen class. All fields are public, static and
/// writable.
/// </summary>
public class PrepareSysPredefine
{
    public static string m_camera = "Camera";
    public static string m_preWarSystem = "PrewarSys/PreWarSys";
    public static string m_preWarSystem1 = "PrewarSys/PreWarSys";
    public static string m_closeBtn = "Button_Close";

    public static string m_levelName = "Label_LevelName";
    public static string m_description = "Label_Description";

    public static string m_strengthCost = "StrengthCost";
    public static string m_costNumSprite = "Label_Num";

    public static string m_challengeCost = "LastChallengeCost";
    public static string m_challengeCount = "Label_LastChallengCount";
    public static string m_resetBtn = "Button_Reset";

    public static string m_enemyInfo = "EnemyInfo";
    public static string m_iconFrameGroups = "Panel_IconFramesGroups";

    public static string m_rewardInfo = "RewardInfo";

    public static string m_fightBtn = "Button_Fight";

    public static string m_cleanOutBtn = "Button_CleanOut";
    public static string m_cleanOutTimesBtn = "Button_CleanOutTimes";

    public static string m_freeCleanOutLabel = "Label_FreeCleanCount";

    public static string m_label = "Label";

    public static string m_zeroColor = "[e93333]";
}
