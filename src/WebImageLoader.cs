/*
 * Shows an image downloaded from a web path on a sprite that this component adds to its
 * GameObject. SetImagePath hands the path to a WebLoader. Update polls the loader each frame until
 * it reports completion, then applies the downloaded texture, or the default photo when none
 * arrived, and sizes the sprite to mWidth by mHeight. Dispose drops the loader and clears the
 * texture, and a later SetImagePath creates a new loader.
 */
using UnityEngine;

public class WebImageLoader : MonoBehaviour {
	
	public static string mDefaultPath = "http://203.0.113.10/hsp1_1/profiles/0/slots/4/photo?thumbnail=true&userNo=1000000000000001";

	private SimpleSprite mSprite;

	private WebLoader	Loader;

	private Texture2D	pDefaultTexture = null;
	/// <summary>
	/// Set once a load has completed, which stops further polling.
	/// </summary>
	private bool		mLoaded = false;
	
	public float mWidth = 3;
	public float mHeight = 3;
	public string mWebImagePath = string.Empty;
	
	void Start ()
	{
		mSprite		= gameObject.AddComponent<SimpleSprite>();
		pDefaultTexture	= G5_Global.DefaultPhoto;
		mSprite.renderer.material.shader = Shader.Find( "Mobile/Particles/Alpha Blended" );
		mLoaded			= false;
		if (mWebImagePath != null)
		{
			SetImagePath(mWebImagePath);
		}
	}
	
	public	void SetImagePath(string strWebPath)
	{
		// A null or empty path is ignored and the current image is kept.
		if (strWebPath == null || strWebPath == string.Empty)
			return;
		
		mLoaded 		= false;
		mWebImagePath 	= strWebPath;
		
		// The loader is created once and reused for later paths.
		if (Loader == null)
		{
			Loader	= new WebLoader();
		}
		
		Loader.SetImagePath( mWebImagePath); 
	 }

	
	void Update()
	{
		if (mLoaded)
			return ;
		
		if (Loader == null)
			return ;
		
		// Loader.Update returns true once the download has finished.
		if (!Loader.Update())
			return ;
		
		mLoaded 		= true;
		Texture2D tex 	= Loader.GetTex();
		if (tex == null)
		{
			ST<Util>.inst().Log("www name : " + name + ", TexName Nullll ");
			// Falls back to the default photo, with the sprite sized by that photo's pixel
			// dimensions.
			mSprite.renderer.material.mainTexture = new Texture2D(pDefaultTexture.width, pDefaultTexture.height);
			mSprite.renderer.material.mainTexture = pDefaultTexture;
			mSprite.Setup(mWidth, mHeight, new Vector2(0, 0), new Vector2(pDefaultTexture.width, pDefaultTexture.height));
			return ;
		}
		
		ST<Util>.inst().Log("www name : " + name + "\n" 
							+ "url :[" + Loader.mWeb.url + "]" + "\n" 
							+ "error : " + Loader.mWeb.error + " text : "+ Loader.mWeb.text);
		mSprite.renderer.material.mainTexture = tex;
		// The sprite is sized by mWidth and mHeight, with its texture area taken from the
		// downloaded image's pixel size.
		mSprite.Setup(mWidth, mHeight, new Vector2(0, 0), new Vector2(tex.width, tex.height));
	}
	
	public	void	Dispose()
	{
		mLoaded 					= false;
		if (Loader != null)
		{
			Loader.Dispose();
		}
		Loader						= null;
		mWebImagePath				= string.Empty;
		mSprite.renderer.material.mainTexture 	= null;
		// Forces a garbage collection after the references are dropped.
		System.GC.Collect();
	}
}
