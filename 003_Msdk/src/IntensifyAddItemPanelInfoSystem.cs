/// <summary>
/// Marks or unmarks an item by id in the intensify add-item panel, returning a bool.
/// </summary>
public interface IntensifyAddItemPanelInfoSystem
{
	bool SetItemGou(int id, bool gou);
}
