/*
 * Shows an animated experience-gain number made of up to six child digit sprites, and destroys
 * itself when the first tween's duration has passed since Awake.
 */
using UnityEngine;

public class AddExpAnim : MonoBehaviour
{
    UITweener[] tweens;
    UISpriteLabel label;
    UISprite[] sprites = new UISprite[6];

    void Awake()
    {
        tweens = gameObject.GetComponents<UITweener>();
        label = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "AddExpLabel");

        for (int i = 0; i < transform.childCount; i++)
        {
            sprites[i] = transform.GetChild(i).GetComponent<UISprite>();
        }
        Destroy(gameObject, tweens[0].duration);
    }

    public void Show(string str)
    {
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].ResetToBeginning();
            tweens[i].Play();
        }
        for (int i = 0; i < str.Length; i++)
        {
            // Each character picks a sprite by name, e.g. "25" shows fight_2 and then fight_5, so
            // Show expects at most six characters, one per sprite slot.
            sprites[i].spriteName = "fight_" + str[i];
            sprites[i].gameObject.SetActive(true);
        }
        // Slots past the string are hidden, so a shorter value shown after a longer one leaves no
        // old digits behind.
        for (int i = str.Length; i < sprites.Length; ++i)
        {
            sprites[i].gameObject.SetActive(false);
        }
    }
}
