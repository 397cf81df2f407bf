/// <summary>
/// Three click targets numbered implicitly: city 0, box 1, plot 2.
/// </summary>
public enum CityClickType
{
    city,
    box,
    plot,
}
