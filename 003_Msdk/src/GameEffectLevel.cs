/// <summary>
/// A struct holding only the int constants Low 0, Middle 1 and High 2.
/// </summary>
public struct GameEffectLevel
{
	public const int Low = 0;
	public const int Middle = 1;
	public const int High = 2;
}
