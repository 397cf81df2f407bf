/// <summary>
/// Open behaviour: NoEffect is 0 and opens directly, and UISysEffect is 1.
/// </summary>
public enum OpenEffectType
{ 
    NoEffect, //没有效果，直接打开
    UISysEffect,
}
