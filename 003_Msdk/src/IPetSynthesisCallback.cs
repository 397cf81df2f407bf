/// <summary>
/// Requests synthesis with the count given as num.
/// </summary>
public interface IPetSynthesisCallback
{
	void OnSynthesis(int num);
}
