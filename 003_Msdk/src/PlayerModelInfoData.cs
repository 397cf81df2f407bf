/*
 * Holds what is needed to build one character: the prefab resource, fashion record, wing,
 * profession and artifact level, and display flags. CharacterFactory fills it, copies it field by
 * field for asynchronous loads, and reads it when instantiating.
 */
using System.Collections.Generic;
using static GameClient;
/// <summary>
/// 角色Prefab所需的所有信息
/// （wings，body，head等）
/// </summary>
public class PlayerModelInfoData
{
    public PlayerFashion PlayerFashionData;
    public long PlayerDBId = -1;
    public int PlayerId = -1;
    public string PlayerRes = string.Empty;
    public int WingId;
    public int ProfId;
    public int artifactLv;
    public List<string> AnimationPathList = new List<string>();//动画路径

    public string RotateColliderName = string.Empty;
    public bool ShowFashion = true;
    public bool UseDefautController = true;
    public bool IsHero = true;
}
