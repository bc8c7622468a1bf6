/*
 * Extends an NGUI sprite so it can draw with a replacement material: gray, white, or a shader that
 * sweeps a flow light across the sprite. The material getter returns that replacement whenever one
 * is set. Each change toggles the parent UIPanel so the new material takes effect. SetNormal
 * removes the replacement and the flow-light render callback.
 */
using UnityEngine;

public class UISprite_shader : UISprite {
    protected UIPanel panelObj;
	protected Material GrayMaterial;
	public bool isGray;

	public float mUvSpeed = 0.02f;
	public float mUvStart;
	public float mUvXMax = 0.9f;
	public float mTimeInteval = 3.0f;
	private float mUvAdd;
	private bool mIsPlaying;
	private UIWidget.OnRenderCallback mFlowRender;


	/// <summary>
	/// The override comes first, then the base material, then the atlas's sprite material.
	/// </summary>
	public override Material material {
		get 
		{
			if(GrayMaterial!= null)
			{
				return GrayMaterial;
			}

			Material mat = base.material;
			if(mat == null)
			{
				mat = (atlas != null) ? atlas.spriteMaterial : null;
			}

			return mat;
		}
	}

	public void SetGray()
	{
		Material mat = new Material(Shader.Find("Custom/MaskGray2"));
		mat.mainTexture = material.mainTexture;
		GrayMaterial = mat;
		RefreshPanel (this.gameObject);
	}


	public void SetWhite()
	{
		Material mat = new Material(Shader.Find("Custom/MaskWhite"));
		mat.mainTexture = material.mainTexture;
		GrayMaterial = mat;
		RefreshPanel (this.gameObject);
	}

	public void setLiuguang()
	{
		// This is the sprite's size as a fraction of the atlas texture. For example, a 64-pixel
		// sprite in a 512-pixel atlas gives 0.125.
		float sWidthRate = base.GetAtlasSprite().width * 1.0f / atlas.spriteMaterial.mainTexture.width;
		float sHeightRate = base.GetAtlasSprite().height * 1.0f / atlas.spriteMaterial.mainTexture.height;
		
		float sXOffset = base.GetAtlasSprite().x * 1.0f / atlas.spriteMaterial.mainTexture.width;

		// This turns a pixel y counted from the top into an offset counted from the bottom. For
		// example, y 0 and height 64 in a 512 atlas give (512-64)/512 = 0.875.
		float sYOffset = (atlas.spriteMaterial.mainTexture.height - (base.GetAtlasSprite().y + base.GetAtlasSprite().height)) * 1.0f / atlas.spriteMaterial.mainTexture.height;

		Material mat = new Material (Shader.Find ("Custom/TransparentMaskFlow"));
		mat.mainTexture = material.mainTexture;
		GrayMaterial = mat;

		GrayMaterial.SetFloat ("_WidthRate", sWidthRate);
		GrayMaterial.SetFloat ("_HeightRate", sHeightRate);
		GrayMaterial.SetFloat ("_XOffset", sXOffset);
		GrayMaterial.SetFloat ("_YOffset", sYOffset);

		// One sweep at a time: a second call replaces the first one's callback.
		this.onRender -= mFlowRender;
		// Runs on each render and adds mUvSpeed per call. With the defaults, about 45 renders
		// reach mUvXMax, then the next sweep is scheduled mTimeInteval seconds later.
		mFlowRender = delegate (  Material mater)
		{

			if (mIsPlaying) {
				mUvAdd += mUvSpeed;
				GrayMaterial.SetFloat ("_FlowLightOffset", mUvStart + mUvAdd);
				GrayMaterial.SetFloat("_IsOpenFlowLight",1.0f);
				if (mUvAdd >= mUvXMax) {
					mIsPlaying = false;
					GrayMaterial.SetFloat("_IsOpenFlowLight",0.0f);
					Invoke ("PlayOnceAgain", mTimeInteval);
				} 
			}else
			{
				GrayMaterial.SetFloat("_IsOpenFlowLight",0.0f);
			}

		
		};
		this.onRender += mFlowRender;
		
		RefreshPanel (this.gameObject);
		// Starts the first sweep right away.
		PlayOnceAgain ();

	}

	public void PlayOnceAgain()
	{
		mUvAdd = 0;
		mIsPlaying = true;
	}
	
	/// <summary>
	/// The panel is looked up once and cached. Disabling and re-enabling it makes it pick up the
	/// new material.
	/// </summary>
	void RefreshPanel(GameObject go)
	{
		if (panelObj == null)
			panelObj = NGUITools.FindInParents<UIPanel>(go);
		if (panelObj != null) 
		{
			panelObj.enabled = false;
			panelObj.enabled = true;
		}
	}

	/// <summary>
	/// Hides by zero scale instead of deactivating, so the object stays active.
	/// </summary>
	public void SetVisible(bool isVisible)
	{
		if (isVisible) {
			this.transform.localScale = new Vector3(1,1,1);
		} else {
			this.transform.localScale = new Vector3(0,0,0);
		}
	}

	/// <summary>
	/// A disabled sprite turns off its BoxCollider, if it has one, and grays. Enabling restores
	/// both and also ends any flow light.
	/// </summary>
	public void SetEnabled(bool isEnabled)
	{
		if (isEnabled) {
			BoxCollider ic = this.gameObject.GetComponent<BoxCollider> ();
			if (ic) {
				ic.enabled = true;
			}
			SetNormal ();
		} else {
			BoxCollider ic = this.gameObject.GetComponent<BoxCollider> ();
			if (ic) {
				ic.enabled = false;
			}
			SetGray ();
		}
	}
	
	public void SetNormal()
	{
		// With no override, the getter falls back to the normal sprite or atlas material, and the
		// flow light's callback, which writes to the override, goes with it.
		this.onRender -= mFlowRender;
		GrayMaterial = null;
		RefreshPanel (this.gameObject);
	}
}
