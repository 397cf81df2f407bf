public class SelectedDowerData
{
    /// <summary>
    /// Indices match DowerTreeUI's page, line and node.
    /// </summary>
    public int Treepage;  //第几颗天赋
    public int TreeLine;  //第几条线
    public int LineCount; //第几个属性 
    /// <summary>
    /// -1 when the node is still locked.
    /// </summary>
    public int Level;     //属性等级
    public string Icon;  //图标
    public string desc;  //描述
    public int maxValue; //精华值
    public int nowValue; //现有的精华值
}
