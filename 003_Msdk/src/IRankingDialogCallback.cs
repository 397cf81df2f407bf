/// <summary>
/// Callbacks for leaving the ranking dialog and for the list scrolling past an edge, given as
/// UIScrollView.OverBoundary.
/// </summary>
public interface IRankingDialogCallback
{
	void OnExit();

	void OverBoundaryRankList(UIScrollView.OverBoundary direction);
}
