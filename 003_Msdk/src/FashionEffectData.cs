/// <summary>
/// Plain data record holding an effect id, effect string, order and quality.
/// </summary>
public class FashionEffectData
{
    public int EffectId;
    public string Effect;
    public int Order;
    public int Quality;
}
