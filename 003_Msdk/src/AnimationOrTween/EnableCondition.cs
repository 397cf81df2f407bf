/*
 * Two options: 0 does nothing, and 1 enables and then plays.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1
    }
}
