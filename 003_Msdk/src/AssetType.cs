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
}
