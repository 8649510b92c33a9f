/*
 * Briefly flashes every renderer under the object white and then removes itself. Start caches each
 * renderer's material. The first Update sets _FlashColor white, and once accumulated deltaTime
 * exceeds mStayTime the colour goes back to black and the component destroys itself. OnDestroy
 * also resets the colour, so removing the component early still clears the flash.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashWhite : MonoBehaviour {

	public float mStayTime = 0.3f; //滞留时间
	private float mTotalTime = 0;
	private bool bChange = false;

	private List<Material> mMaterials = new List<Material>();   
	// Use this for initialization
	void Start () 
	{
		//记录所有材质
		mMaterials.Clear();

		Renderer[] Renderers = gameObject.GetComponentsInChildren<Renderer>();
		
		for (int i = 0; i < Renderers.Length; i++) {
			// Renderer.material returns a per-renderer instance, so the flash tints only this
			// object's renderers.
			mMaterials.Add(Renderers[i].material);	
		}
	}

	/// <summary>
	/// 设置变白效果
	/// </summary>
	/// <param name="bFlashWhite">是否变白</param>
	private void SetFlashWhite(bool bFlashWhite) {

		for (int i = 0; i < mMaterials.Count; i++) {
			if (bFlashWhite) {
				mMaterials[i].SetColor("_FlashColor",new Color(1,1,1));
			}else {
				mMaterials[i].SetColor("_FlashColor",new Color(0,0,0));
			}
		}
	}

	/// <summary>
	/// OnDestroy
	/// </summary>
	void OnDestroy () {
		SetFlashWhite(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Time is added after the check, so the flash is switched on in the first frame with
		// mTotalTime 0, and bChange keeps it from being set again each frame.
		if (mTotalTime > mStayTime) {
			bChange = false;
			SetFlashWhite(false);
			Destroy(this);
		}else if(!bChange){
			bChange = true;
			SetFlashWhite(true);
		}
		mTotalTime += Time.deltaTime;
	}
}
