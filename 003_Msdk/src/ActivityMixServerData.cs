/// <summary>
/// Activity id, progress and reward state; the sports subclass adds accumulated and cap counts.
/// </summary>
public class ActivityMixServerData
{
    public int id;
    public int progress; //进度
    public ActivityMixRewardState state;
}

public class ActivitySportsServerData : ActivityMixServerData
{
    public int currNum; //累计量
    public int MaxNum;  //限制量
}
