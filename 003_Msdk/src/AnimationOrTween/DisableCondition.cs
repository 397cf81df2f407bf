/*
 * Signed like Direction: -1 pairs with reverse, 1 with forward, and 0 never disables.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
