/*
 * Scrolls the material's texture by lowering its x offset from 1, then hides this object and stops
 * updating.
 */
using UnityEngine;

public class ProgressLoading : MonoBehaviour
{

    public Material m_material;
    private float v = 1;
    private bool m_needupdate = true;
    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
        if (m_needupdate == false)
            return;
        if (v > 0)
        {
            // The step is per frame rather than per second, so the scroll takes about 1000 frames
            // at any frame rate.
            v -= 0.001f;
            m_material.mainTextureOffset = new Vector2(v, 0);
        }
        else
        {
            gameObject.SetActive(false);
            m_needupdate = false;
        }
    }
}
