/// <summary>
/// A view that receives IMessage notifications; IController binds views to command names.
/// </summary>
public interface IView
{
	void OnMessage(IMessage message);
}
