/// <summary>
/// Eight byte directions run clockwise from UP as 0 to 7; ALL_UP is 8.
/// </summary>
public enum BtnDir : byte
{
    UP,          //↑
    UP_RIGHT,    //↗
    RIGHT,       //→
    RIGHT_DOWN,  //↘
    DOWN,        //↓
    DOWN_LEFT,   //↙
    LEFT,        //←
    LEFT_UP,     //↖
    ALL_UP       //无按钮被点击
}
