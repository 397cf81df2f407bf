/*
 * Lists destiny names on the left-hand info panel, filling, in order, a fixed set of labels found
 * under DestinyLabels.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardDestinyOnLeftUI
{
	public GameObject gameObject;

    private UILabel[] Labels;
	
	public CardDestinyOnLeftUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("CardInfoSys/DestinyInfoOnLeft", parent);

        Labels = TGCommonFunc.GetComponentsByName<UILabel>(TGCommonFunc.GetGameObjectByName(gameObject, "DestinyLabels"));
    }

    public void SetData(List<string> names)
    {
        Enable(true);

        // A null list shows the panel but leaves the labels as they were.
        if (names != null)
        {
            int i = 0;
            for (; i < names.Count; i++)
            {
                // With five labels and seven names, the first five are filled, an error is logged
                // and the loop stops at i = 5, so the second loop hides nothing. With three names,
                // labels 3 and 4 are hidden.
                if (i > Labels.Length - 1)
                {
                    EldaRaCore.LogError("DestinyInfoOnLeft need more label");
                    break;
                }
                Labels[i].text = names[i];
                Labels[i].gameObject.SetActive(true);
            }
            for (; i < Labels.Length; i++)
            {
                Labels[i].gameObject.SetActive(false);
            }
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        Labels = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
