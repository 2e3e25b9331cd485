// Stand-in for NGUI's UITexture (NGUI is not served here): a widget showing a whole texture; keeps the texture,
// material and UV rectangle.
using UnityEngine;

public class UITexture : UIWidget
{
    Texture mTexture;
    Material mMaterial;
    Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }
}
