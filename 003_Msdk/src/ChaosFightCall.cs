/// <summary>
/// An interface whose single method takes an int id on click.
/// </summary>
public interface ChaosFightCall
{
    void OnClickBtn(int id);
}
