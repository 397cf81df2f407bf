/*
 * Holds shared names for the building screen: string constants that read as UI element names and
 * asset paths, plus three colors. The six asset paths match the six entries FamilyBulidMgrSys
 * loads in its constructor.
 */
using UnityEngine;

public class FamilyBulidMgrSysPredefine
{
    /// <summary>
    /// Color channels are 0 to 1 floats; 0.9607843 is 245/255, so this is a near-white grey.
    /// </summary>
    public static Color m_canClickColor = new Color(0.9607843f, 0.9607843f, 0.9607843f);
    public const string m_bgBtnStr = "Button_Background";
    public const string m_buildCloseStr = "Sprite_BuildWinBg";
    public const string m_buildCurLevStr = "Label_BuildCurLev";
    /// <summary>
    /// These asset path constants repeat the literals in FamilyBulidMgrSys's path list, so renaming
    /// an asset means changing both.
    /// </summary>
    public const string m_buildMgrSysPath = "FamilySys/FamilyBulidMgrSys/FamilyBuildMgrSys";
    public const string m_buildNextLevStr = "Label_BuildNextLev";
    public const string m_buildParStr = "Sprite_BuildPar";
    public const string m_buildSprStr = "Sprite_Build";
    public const string m_buildUpParticleStr = "FamilySys/FamilyBulidMgrSys/BuildUpParticle";
    public const string m_btnLabStr = "祭 祀";
    public const string m_cancelStr = "Button_Cancel";
    public const string m_canClickBgStr = "button1";
    public const string m_chamberBtnStr = "Button_Chamber";
    public const string m_closeBtnStr = "Button_Close";
    public const string m_closeStr = "Close";
    public const string m_coinCostStr = "Label_Coin";
    public const string m_coinSliderStr = "Slider_Coin";
    public const string m_curLevStr = "Label_CurLev";
    public const string m_curNameStr = "Label_CurName";
    public const string m_desStr = "Label_Des";
    public const string m_dialogStr = "FamilySys/FamilyBulidMgrSys/Dialog";
    public const string m_getSalaryBtnStr = "Button_GetSalary";
    public const string m_hufuCostStr = "Label_HuFu";
    public const string m_hufuSliderStr = "Slider_HuFu";
    public const string m_labelStr = "Label";
    /// <summary>
    /// Channels are 50/255, 255/255 and 209/255.
    /// </summary>
    public static Color m_lastTimeColor = new Color(0.19607843f, 1f, 0.81960785f);
    public const string m_levelUpBtnStr = "Button_LevelUp";
    public const string m_limitStr = "Label_Limit";
    public const string m_nameLabelStr = "Label_Name";
    public const string m_noClickBgStr = "button1_0";
    /// <summary>
    /// Channels are 135/255, 150/255 and 162/255, a grey-blue for the state that can't be clicked.
    /// </summary>
    public static Color m_noClickColor = new Color(0.5294118f, 0.5882353f, 0.63529414f);
    public const string m_spriteStr = "Sprite";
    public const string m_submitStr = "Button_Submit";
    public const string m_welfareBtnStr = "Button_Welfare";
    public const string m_welfarePanelStr = "FamilySys/FamilyBulidMgrSys/WelfarePanel";
    public const string m_wordPanelStr = "FamilySys/FamilyBulidMgrSys/WorkShopPanel";
    public const string m_wordShopPanelItemStr = "FamilySys/FamilyBulidMgrSys/WorkShopItem";
    public const string m_workShopBtnStr = "Button_WorkShop";
}
