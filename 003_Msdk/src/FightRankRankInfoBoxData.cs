public class FightRankRankInfoBoxData
{
    public int rank;        //排名
    public string name;     //玩家名字
    public string level;    //玩家等级
    public string fightNum; //玩家战力
}
