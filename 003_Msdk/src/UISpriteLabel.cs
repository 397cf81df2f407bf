/*
 * Draws a string as a row of atlas sprites, one per character, named NumPre plus that character,
 * and lays them out with the required UITable. Setting text rebuilds the sprites through MakeText.
 * With AutoChange set, a rise from one integer to a larger one is shown by a coroutine that counts
 * up frame by frame. Awake removes any existing children and records the anchor position that
 * Center and Right alignment are measured from. The table turns itself off after each layout and
 * then calls OnReposition. Because the component runs in edit mode, ticking Refresh applies
 * LabelText on the next Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(UITable))]
public class UISpriteLabel : MonoBehaviour
{
    [HideInInspector]
    public Direction direction;
    public float m_spriteScale = 1f;
    public UIAtlas m_atlas;
    private string m_text = string.Empty;
    private List<UISprite> m_sprites;
    public string NumPre = string.Empty;
    public int Depth = 50;
    public bool AutoChange;
    public string LabelText;
    public bool Refresh;

    /// <summary>
    /// Summed width of the shown sprites after scaling, set by MakeText and used for alignment.
    /// </summary>
    private int m_size;
    private UITable m_uiTable;
    /// <summary>
    /// Captured once in Awake, so each alignment shift starts from the same point instead of adding
    /// to the previous one.
    /// </summary>
    private Vector3 m_position;
    public UITable.OnReposition OnReposition;

    public enum Direction
    {
        Left,
        Center,
        Right
    }

    private void Awake()
    {
        m_sprites = new List<UISprite>();
        m_uiTable = GetComponent<UITable>();
        // Turns the table off once it has laid out the sprites; MakeText turns it back on before
        // the next layout.
        m_uiTable.onReposition = delegate
        {
            m_uiTable.enabled = false;
            if (OnReposition != null)
                OnReposition();
        };
        m_position = transform.localPosition;
        // Children are gathered first and destroyed afterwards, because DestroyImmediate removes
        // them at once and would shift the GetChild indices in the middle of the loop.
        List<GameObject> childs = new List<GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            childs.Add(transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < childs.Count; i++)
        {
            DestroyImmediate(childs[i]);
        }
    }

	public int GetTotalSpriteWidth()
    {
        return m_size;
    }

    void MakeText()
    {
        if (m_uiTable)
            m_uiTable.enabled = true;
        if (m_sprites != null && m_text != null)
        {
            // Sprites are pooled and only added, never removed. With 3 pooled sprites and the text
            // "12345", 2 more are created.
            int addCount = m_text.Length - m_sprites.Count;
            if (addCount > 0)
            {
                for (int i = 0; i < addCount; i++)
                {
                    GameObject go = new GameObject();
                    go.name = m_sprites.Count.ToString("00");
                    go.layer = gameObject.layer;
                    go.transform.parent = transform;
                    go.transform.localPosition = new Vector3(0, 0, 0);

                    UISprite widget = go.AddComponent<UISprite>();
                    if (widget == null)
                        continue;
                    widget.atlas = m_atlas;
                    widget.depth = Depth;
                    m_sprites.Add(widget);
                }
            }
            // Hides every sprite first, so leftovers from a longer earlier text stay hidden.
            for (int i = 0; i < m_sprites.Count; i++)
            {
                m_sprites[i].gameObject.SetActive(false);
            }
            m_size = 0;
            for (int i = 0; i < m_text.Length; i++)
            {
                char c = m_text[i];
                UISprite sprite = m_sprites[i];
                // A destroyed sprite counts as null here and ends the method, which also skips
                // alignment and layout.
                if (sprite == null)
                {
                    return;
                }
                sprite.gameObject.SetActive(true);
                // For example, NumPre "num_" and the character '5' give the sprite name "num_5".
                sprite.spriteName = this.NumPre + c.ToString();
                sprite.MakePixelPerfect();
                // Scales from the native size and truncates, so a width of 25 at scale 0.5 becomes
                // 12.
                sprite.width = (int)(sprite.width * m_spriteScale);
                sprite.height = (int)(sprite.height * m_spriteScale);
                m_size += m_sprites[i].width;
            }

            // From m_position, a width of 60 moves Center 30 to the left and Right 60 to the left;
            // Left leaves the position unchanged.
            if (direction == Direction.Center)
            {
                transform.localPosition = m_position - new Vector3(m_size / 2f, 0, 0);
            }
            else if (direction == Direction.Right)
            {
                transform.localPosition = m_position - new Vector3(m_size, 0, 0);
            }
            // Runs the table layout through Invoke instead of calling Reposition directly.
            Invoke("Reposition", 0);
        }
    }

    public void Reposition()
    {
        m_uiTable.Reposition();
    }

    /// <summary>
    /// Step size follows the remaining gap: up to 100 it is 1, up to 1000 it is 11, up to 10000 it
    /// is 111, otherwise 1111. A gap of 150 steps by 11 to 95, then by 1, so the count ends exactly
    /// on nextValue.
    /// </summary>
    public IEnumerator AS_ChangeValue(int curValue,int nextValue)
    {
        while (curValue < nextValue)
        {
            yield return new WaitForEndOfFrame();
            int deltaValue = nextValue - curValue;
            if (deltaValue <= 100)
                curValue += 1;
            else if (deltaValue <= 1000)
                curValue += 11;
            else if (deltaValue <= 10000)
                curValue += 111;
            else
                curValue += 1111;
            m_text = curValue.ToString();
            MakeText();
        }
    }

    public string text
    {
        get
        {
            return m_text;
        }
        set
        {
            int curValue;
            int nextValue;
            // Counts up only when AutoChange is on and both texts parse as integers with the new
            // one larger. Meanwhile m_text still holds the older or in-between value.
            if (AutoChange && int.TryParse(m_text, out curValue) && int.TryParse(value,out nextValue) && curValue < nextValue)
            {
                StartCoroutine(AS_ChangeValue(curValue, nextValue));
            }
            else
            {
                m_text = value;
                MakeText();
            }
        }
    }
    void Update()
    {
        if (Refresh)
        {
            // Cleared first, so Refresh acts as a one-shot trigger.
            Refresh = false;
            text = LabelText.ToString();
        }
    }
}
