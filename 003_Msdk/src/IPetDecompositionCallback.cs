/// <summary>
/// Single callback fired for decomposition.
/// </summary>
public interface IPetDecompositionCallback
{
	void OnDecompos();
}
