/*
 * Sets the RawImage to its texture's native size, then rescales it to the largest size that fits
 * the screen while keeping that aspect ratio; e.g. 200x100 (rate 2) on 1920x1080 gives 1920/2 =
 * 960, which fits, so 1920x960.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 可自由裁剪横纵比保存的图片大小
/// </summary>
public class SizeControl : MonoBehaviour {

	void Start () {
        this.GetComponent<RawImage>().SetNativeSize();
        RectTransform rt = this.GetComponent<RectTransform>(); 
        float width = rt.sizeDelta.x;
        float height = rt.sizeDelta.y;
        float rate = width/height;
        float sa = Screen.width;
        float sb = Screen.height; 
        if(sa/rate > sb)
        { 
            rt.sizeDelta = new Vector2(sb*rate,sb); 
        }
        else
        {
            rt.sizeDelta = new Vector2(sa,sa/rate);
        }
	}
}
