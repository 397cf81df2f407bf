/*
 * Colour picker behaviour on an NGUI UITexture. Awake caches the texture's pixels and widget size,
 * the UI camera and the first child, which serves as the marker. Each press or drag moves the
 * marker to the pointer, clamps it inside the texture less the Delta margin, and samples the pixel
 * under it into Color before raising ColorChange. GetPixels needs a readable Texture2D. Reset
 * re-centres the marker but does not resample.
 */
using UnityEngine;
public class ColorSelect : MonoBehaviour
{
    public System.Action ColorChange;
    /// <summary>
    /// Margin, in local units, kept between the marker and each texture edge.
    /// </summary>
    public Vector2 Delta = new Vector2(5, 5);
    Color[] m_colors;
    float m_width;
    float m_height;
    Camera m_camera;
    Color m_color;
    Transform m_trans;

    public Color Color
    {
        get
        {
            return m_color;
        }
    }

    void Awake()
    {
        m_trans = this.transform.GetChild(0);
        m_camera = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<Camera>();
        UITexture texture = this.gameObject.GetComponent<UITexture>();
        if (texture != null)
        {
            Texture2D texture2d = texture.mainTexture as Texture2D;
            if (texture2d != null)
            {
                m_colors = texture2d.GetPixels();
                m_width = texture.width;
                m_height = texture.height;

                // The colour starts as white. Without a Texture2D, m_colors stays null and m_color
                // stays default(Color), all zeros.
                m_color = Color.white;
            }
        }
    }

    void SetColor(Vector2 pos)
    {
        // Local coordinates have their origin at the texture centre, and adding half the size
        // turns them into row-major pixel indices. Example: for a 100×100 texture, pos (10,-20)
        // gives row 30 and column 60, so index 3060.
        int index = (int)(m_width * ((int)pos.y + m_height / 2) + ((int)pos.x + m_width / 2));
        if (m_colors != null)
        {
            // Clamping keeps the index in range, so the check below always passes.
            index = Mathf.Clamp(index, 0, m_colors.Length - 1);
            if (index < m_colors.Length)
            {
                m_color = m_colors[index];
            }
        }

        // ColorChange fires even when no pixels were loaded and the colour did not change.
        if (ColorChange != null)
        {
            ColorChange();
        }
    }

    void SetPosition()
    {
        Vector2 pos = Input.mousePosition;
        if (m_camera != null)
        {
            Vector3 posWord = m_camera.ScreenToWorldPoint(pos);
            if (m_trans != null)
            {
                m_trans.position = posWord;
                // Example: with width 200 and Delta.x 5, x is kept within -95..95, so the sample
                // never falls on the outermost pixels.
                Vector3 localPos = new Vector3(Mathf.Clamp(m_trans.localPosition.x, Delta.x - m_width / 2, m_width / 2 - Delta.x),
                     Mathf.Clamp(m_trans.localPosition.y, Delta.y - m_height / 2, m_height / 2 - Delta.y));
                m_trans.localPosition = localPos;
                SetColor(m_trans.localPosition);
            }
        }
    }

    /// <summary>
    /// Only moves the marker; Color keeps the last sampled value until the next press.
    /// </summary>
    public void Reset()
    {
        if (m_trans != null)
        {
            m_trans.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// NGUI sends OnPress and OnDrag to this object, which needs a collider to receive them.
    /// </summary>
    void OnPress(bool press)
    {
        if (press)
        {
            SetPosition();
        }
    }

    void OnDrag(Vector2 delta)
    {
        SetPosition();
    }
}
