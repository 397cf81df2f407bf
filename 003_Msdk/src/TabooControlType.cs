/// <summary>
/// The sounds that the mystery-valley screens' buttons play (the audio type their AddBtnMsg
/// takes), grouped by screen: entering a field goes for the fight, the others click.
/// </summary>
public static class TabooControlType
{
    public static class MystervaValleySys
    {
        public const AudioType OnEnterField = AudioType.GoForFight;
        public const AudioType OnEnterScene = AudioType.BtnClick;
    }

    public static class BasicNormal
    {
        public const AudioType LtBtn = AudioType.TabChange;
    }
}
