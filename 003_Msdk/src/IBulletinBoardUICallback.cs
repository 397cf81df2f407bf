/// <summary>
/// Lets the bulletin board UI ask its owner to close the board.
/// </summary>
public interface IBulletinBoardUICallback
{
	void CloseBulletinBoard();
}
