/*
 * Scrolls the material's _MainTex horizontally, one full cycle every oneLoopTimeTex01 seconds, and
 * applies the same offset to _MainTex_SunShine when the material has it.
 */
using UnityEngine;

public class SkymoveCC : MonoBehaviour {
    public Material material;
    float xOffset01 = 0;

    // 循环time
    public float oneLoopTimeTex01 = 1f;
    // Use this for initialization
    void Start () {
        material.SetTextureOffset("_MainTex", Vector3.zero);      
    }
	
	// Update is called once per frame
	void Update () {
        // Offset speed per second; e.g. a 4 second loop gives 0.25.
        float temp01 = 1 / oneLoopTimeTex01;
        xOffset01 += temp01 * Time.deltaTime;
        // Wraps to 0 rather than subtracting 1, so the overshoot past 1 is dropped each cycle.
        if (xOffset01 > 1)
        {
            xOffset01 = 0;
        }

        Vector2 uvScroll = new Vector2(xOffset01, 0);

        material.SetTextureOffset("_MainTex", uvScroll);

        if (material.HasProperty("_MainTex_SunShine"))
            material.SetTextureOffset("_MainTex_SunShine", uvScroll);
    }
}
