// Stand-in for NGUI's UITexture: a widget showing a whole texture or material; it keeps them.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    // The texture set on the widget, else the material's.
    public Texture mainTexture
    {
        get { return mTexture != null ? mTexture : mMat != null ? mMat.mainTexture : null; }
        set { mTexture = value; }
    }

    public Material material { get { return mMat; } set { mMat = value; } }
}
