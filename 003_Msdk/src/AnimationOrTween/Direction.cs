/*
 * Three-way play direction: -1 reverses, 0 toggles and 1 plays forward.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }
}
