/*
 * Keeps one shared list of black background sprites and sets their alpha so that the newly enabled
 * one is shown at 200/255 while the rest drop to 1/255, and disabling any one puts every
 * registered sprite back at 200/255.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlackBgManager{

	#region field
	private static BlackBgManager instance;
	private List<BlackBgScript>	backgrounds;
	#endregion

	#region interface

	public BlackBgManager()
	{
		// Throws when a second instance would be built after getInstance created the first.
		if (instance != null)
		{
			throw new System.Exception();
        }
    }
	public static BlackBgManager getInstance()
	{
		if (instance == null)
		{
			instance = new BlackBgManager();
		}
		return instance;
	}

	public void addBackground(BlackBgScript bg)
	{
		if (backgrounds == null)
		{
			backgrounds = new List<BlackBgScript>();
        }
        // Duplicates are ignored, so each background is listed once.
        if (backgrounds.Contains(bg))
        {
            return;
        }
        backgrounds.Add(bg);
    }

	public void removeBackground(BlackBgScript bg)
	{
        if (backgrounds.Contains(bg))
            backgrounds.Remove(bg);
    }

	public void showBackground(BlackBgScript bg)
	{
        bg.gameObject.GetComponent<UISprite>().alpha = 200f/255;
		for (int i = 0; i < backgrounds.Count; i++)
		{
			if (backgrounds[i] != bg)
			{
                backgrounds[i].gameObject.GetComponent<UISprite>().alpha = 1f / 255;
            }
        }
    }

    public void hideBackground(BlackBgScript bg)
    {
        // Ignores the argument and restores all backgrounds.
        for (int i = 0; i < backgrounds.Count; i++)
        {
            backgrounds[i].gameObject.GetComponent<UISprite>().alpha = 200f / 255;
        }
    }
	#endregion
}
