using UnityEngine;

/// <summary>
/// Downloads one web image for WebImageLoader over the engine's WWW. Update reports when the
/// download has ended, with or without an error; GetTex then gives the image, or null on an error.
/// </summary>
public class WebLoader
{
    public WWW mWeb = null;

    /// <summary>
    /// Drops any earlier download and starts one for strUrl.
    /// </summary>
    public void SetImagePath(string strUrl)
    {
        Dispose();
        mWeb = new WWW(strUrl);
    }

    public bool Update()
    {
        return mWeb != null && mWeb.isDone;
    }

    public Texture2D GetTex()
    {
        if (mWeb == null || !string.IsNullOrEmpty(mWeb.error))
            return null;
        return mWeb.texture;
    }

    public void Dispose()
    {
        mWeb = null;
    }
}
