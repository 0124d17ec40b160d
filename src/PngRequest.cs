/*
 * A server request that downloads one image from a URL through WWW and, once complete, turns it
 * into an RGB24 texture with bilinear filtering and clamped wrapping, stored under a name.
 * GetTexture returns null until Completed has run, and again after Reset.
 */
using UnityEngine;

public class PngRequest : ServerRequest
{
    protected string m_Url;
    protected string m_Name;
    protected Texture2D m_Texture;

    public PngRequest(string url, string name) {
        m_Url = url;
        m_Name = name;
    }

    public override bool Run()
    {
        Www = new WWW(m_Url);
        return true;
    }


    public string GetName()
    {
        return m_Name;
    }

    public override void Completed()
    {
        // The 1x1 size is only a starting point; LoadImageIntoTexture resizes the texture to the
        // downloaded image.
        Texture2D tex = new Texture2D(1, 1, TextureFormat.RGB24, false);
        Www.LoadImageIntoTexture(tex);
        Www.Dispose();
        tex.EncodeToPNG();
        tex.filterMode = FilterMode.Bilinear;
        tex.wrapMode = TextureWrapMode.Clamp;
        tex.Apply();
        m_Texture = tex;
    }

    public Texture2D GetTexture()
    {
        return m_Texture;
    }

    public override void Reset()
    {
        base.Reset();
        m_Texture = null;
    }

    public override string ToString()
    {
        return "Png file " + m_Url + " " + m_Name;    
    }

}
