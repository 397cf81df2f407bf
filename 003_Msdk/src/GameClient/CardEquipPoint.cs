public abstract partial class GameClient
{
    /// <summary>
    /// These are per-card equipment flags, one for enhancement and one for awakening.
    /// </summary>
    public class CardEquipPoint
    {
        /// <summary>
        /// 强化
        /// </summary>
        public bool bIntensify;

        /// <summary>
        /// 觉醒
        /// </summary>
        public bool bAwake;
    }
}
