/// <summary>
/// UPPRESS marks the frame a long press ends, as distinct from a plain UP.
/// </summary>
public enum BtnState : byte
{
    UP,         //抬起未点
    DOWN,       //按下
    PRESS,      //长按
    UPPRESS     //一次长按结束
}
