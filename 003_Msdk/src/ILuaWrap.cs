/// <summary>
/// Something that registers itself through a single parameterless Register call.
/// </summary>
public interface ILuaWrap
{
	void Register();
}
