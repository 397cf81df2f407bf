/*
 * Shows one level row of the destiny detail popup, a level label with its description, filled from
 * CardDestinyLevelDesData by SetData and removed by Destroy.
 */
using UnityEngine;

public class CardDestinyLevelDesUI
{
	public GameObject gameObject;

    private UILabel Label_Level;

    private UILabel Label_Des;    
	
	public CardDestinyLevelDesUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/DestinyLevelDes", parent);

        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Level");
        Label_Des = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Des");
    }

    public void SetData(CardDestinyLevelDesData data)
    {
        // A null data leaves the labels showing the prefab's own text.
        if (data != null)
        {
            Label_Level.text = data.level;
            Label_Des.text = data.description;
        }
    }

    public void Destroy()
    {
        Label_Level = null;

        Label_Des = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}

public class CardDestinyLevelDesData
{
    public string level;

    public string description;
}
