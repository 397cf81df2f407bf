/// <summary>
/// Implicit values from Flying = 0; any insertion shifts every later effect type, including None at
/// the end.
/// </summary>
public enum TGSkillEffectType 
{
    Flying = 0,//技能飞行效果
    Flash,//闪光特效
    Continuous,//持续特效
    CameraZero,//角色抖动效果
    CameraAnimation,//摄像机原始动画
    CameraParentAnim,//摄像机父动画
    CameraHeroAnim,//选择角色作为摄像机的父类
    ColorChange,//颜色变化效果
    Scale,//缩放
    Hit,//hit效果
    Audio,//语音
    Hide,//隐藏
    FloatChange,//浮点数变化
    Position,//位置变化
    ChangeFace,//变换面相
    Chain,//链条
    CameraMask,//镜头蒙版
    CameraPrefab,//镜头特效，不影响角色及战场
    CameraHeroBone,//作为speller的子节点
    MultiConnect,//连接多节点，粒子戴上子节点，无质变，先锋如果有概率读条第一个节点读条，则多个当做一个
    /// <summary>
    /// None comes last, so its value grows when types are added above it.
    /// </summary>
    None,
}
