/// <summary>
/// One group id, one team id and name, then three general ids and three food ids with their icons.
/// </summary>
public class GeneralTeamData
{
    public int groupId;     //大组id
    public int teamId;           // 小组 id
    public string teamName;  //小组名字
    public int genrralId1;    //武将1 id
    public int genrralId2;    //武将2 id
    public int genrralId3;    //武将3 id
    public int foodId1;  //武将食物 id
    public int foodId2;  //武将食物 id
    public int foodId3;  //武将食物 id
    public string foodIcon1; //武将食物 icon
    public string foodIcon2; //武将食物 icon
    public string foodIcon3; //武将食物 icon
}
