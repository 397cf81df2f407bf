/// <summary>
/// AT_None is 0, the default for an unset asset kind.
/// </summary>
public enum AssetType
{
    AT_None,
    AT_Atlas,
    AT_Texture,
    AT_Controller,
    AT_Material,
    AT_Clip,
    AT_Fxb,
    AT_Player,
    AT_Pet,
    AT_Opera,
    AT_Riding,
    AT_Weapon,
    AT_Wings,
    AT_Audio,
    AT_Scenes,
    AT_Ui,
    AT_Effect,
    AT_Npc,
    AT_Prefab,

    // Other names the resource manager's type table writes: the same kinds, and kinds of their own.
    AT_Default = AT_None, AT_UI = AT_Ui, AT_FxMaterial = AT_Material,
    AT_Element = AT_Prefab + 1, AT_Font, AT_HitEffect, AT_Model, AT_Skill, AT_Sprt, AT_Unit,
}
