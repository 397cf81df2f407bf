namespace SealSiege
{
    /// <summary>
    /// The values the mini games send with "sceneEventGame" and hand their screens, and the army a
    /// mine's enemy is looked up under.
    /// </summary>
    public class BoxData
    {
        /// <summary>
        /// Rock-paper-scissors: the gestures in the order of the screen's sprites (scissors, stone,
        /// cloth).
        /// </summary>
        public enum ScissorsAndBrickGesture
        {
            SB_GESTURE_SCISSORS,
            SB_GESTURE_BRICK,
            SB_GESTURE_FABRIC,
        }

        /// <summary>
        /// Rock-paper-scissors: the win bought with diamonds, sent where a gesture (0-2) goes.
        /// </summary>
        public enum ScissorsAndBrickSysUIType
        {
            SBSU_MUST_WIN = 3,
        }

        /// <summary>
        /// Guess the cup: the win bought with diamonds, sent where a cup (0-2) goes.
        /// </summary>
        public enum GuessInCirclesSysUIType
        {
            GSBU_MUST_WIN = 3,
        }

        /// <summary>
        /// Borrowing arrows with straw boats: the drum beaten, which the screen takes as the game
        /// under way (a start state of 0 or more; below 0 shows how to play).
        /// </summary>
        public enum ShipLendArrowType
        {
            SLAT_SHIPSUCCESS = 1,
        }

        /// <summary>
        /// The lucky cat: the diamond roll (1) and the wish (2), as its screen reads the answers.
        /// </summary>
        public enum CatSellerSysUIType
        {
            CSLST_BUY = 1,
            CSLST_WANT = 2,
        }

        /// <summary>
        /// Armies another player's line-up is asked under (queryPersonalLineup's army): a mine's
        /// enemy. No file numbers it; it follows the enemy squad's 101.
        /// </summary>
        public static class ProtoDataType
        {
            public const byte MINE_ENEMY = 102;
        }
    }
}
