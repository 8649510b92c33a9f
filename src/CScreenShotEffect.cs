/*
 * Turns its parent object into a plane that fills a camera's view, shows a captured texture on the
 * child mesh renderers, and plays the "e_plane_cm" clip. Play sets the timer state and the
 * callback. Update polls them and, once the clip length has passed, hands the parent object to the
 * callback.
 */
using System;
using UnityEngine;


/*********************************************************
* 
* Description:  
* 			change some components in Plane and play animation effects
* 
*********************************************************/

public class CScreenShotEffect : MonoBehaviour
{
    float m_fTimeStart = 0;
    float m_fTimeLength = 0;
    bool m_bCallbackExecuted = false;
    GameObject m_goParent = null;
    Action<GameObject> m_callback = null;

    public void Play(Camera camera, RenderTexture rtScreen, Action<GameObject> callback = null)
    {
        if (m_goParent == null) m_goParent = FindParent();
        m_goParent.transform.parent = camera.transform;
        // A distance of 0.5/tan(fov/2) makes a plane of height 1 exactly fill the vertical view:
        // at 60° that is 0.5/0.577, about 0.866.
        m_goParent.transform.localPosition = new Vector3(0f, 0f, 0.5f / Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad));
        m_goParent.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        // Stretching x by the aspect ratio (1.778 at 1920x1080) makes the plane fill the width as
        // well.
        m_goParent.transform.localScale = new Vector3((float)Screen.width / Screen.height, 1f, 1f);

        // change texture
        Renderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            // Reading Renderer.material gives each renderer its own material instance, so the
            // shared material is left unchanged.
            renderers[i].material.mainTexture = rtScreen;
        }

        // play animation
        Animation anim = gameObject.GetComponent<Animation>();
        if (anim != null)
        {
            AnimationClip clip = anim.GetClip("e_plane_cm");
            // Without the clip the timer is never armed, so the callback is never invoked.
            if (clip != null)
            {
                // Play and Update both measure time with Time.fixedTime, so the elapsed time is
                // compared on one clock.
                m_fTimeStart = Time.fixedTime;
                m_fTimeLength = clip.length;
                m_callback = callback;
                m_bCallbackExecuted = false;

                anim.Play("e_plane_cm");
            }
        }
    }

    private void Update()
    {
        // A length of zero means idle; it is zeroed again once the callback fires.
        if (m_fTimeLength <= 0)
        {
            return;
        }
        if (Time.fixedTime - m_fTimeStart >= m_fTimeLength && !m_bCallbackExecuted)
        {
            m_fTimeLength = 0;
            // This flag is cleared by each Play, so the callback runs at most once per play.
            m_bCallbackExecuted = true;
            if (m_callback != null)
            {
                m_callback(m_goParent);
            }
        }
    }

    GameObject FindParent()
    {
        if (this.transform.parent == null)
        {
            return null;
        }
        return this.transform.parent.gameObject;
    }
}
