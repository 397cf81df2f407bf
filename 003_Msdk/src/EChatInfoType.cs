/// <summary>
/// L and R variants choose left or right alignment in the large view.
/// </summary>
public enum EChatInfoType
{
    SimpleInMini,//小窗口显示的简单文本框
    SimpleInPlus,//放大窗口显示的文本框
    ComplexInPlusL,//复杂格式在大窗口显示(表情，文本，超链接，左显示)
    ComplexInPlusR,//复杂格式在大窗口显示(表情，文本，超链接，右显示)
    VoiceInMini,//小窗口显示的音频格式
    VoiceInPlusL,//放大窗口(语音，左显示)
    VoiceInPlusR//放大窗口(语音，右显示)
}
