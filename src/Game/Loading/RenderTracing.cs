/*
 * Reports an asset as rendered. Init stores the asset name and a callback. The first
 * OnRenderObject call Unity makes then starts a coroutine that waits a random 0.5 to 1.5 seconds,
 * deactivates the object, calls the callback with the asset name and destroys the object.
 */
using System;
using UnityEngine;

namespace Game.Loading
{
    public class RenderTracing : MonoBehaviour
    {
        public RenderTracing()
        {
        }

        public void Init(string p_asset_name, Action<string> p_on_render_callback)
        {
            // A null callback is logged and leaves both fields unset.
            if (p_on_render_callback == null)
            {
                LogHelper.LogError("OnRenderCallback is null: " + p_asset_name);
                return;
            }

            m_asset_name = p_asset_name;
            m_on_rendered_callback = p_on_render_callback;
        }

        public void OnRenderObject()
        {
            CheckDebugWaiting();
        }

        //////////////////////////////////////////
        // DEBUG 
        //////////////////////////////////////////

        const bool DEBUG_WAITING = true;

        private void CheckDebugWaiting()
        {
            // The flag turns later render calls into no-ops, so the wait starts, and the callback
            // fires, once per object.
            if (!m_debug_waiting_launched)
            {
                m_debug_waiting_launched = true;
                StartCoroutine(DebugWaiting());
            }
        }

        System.Collections.IEnumerator DebugWaiting()
        {
            float t_wait_sec = MathHelper.RandomFloat(0.5f, 1.5f);
            LogHelper.LogWarnning("RenderTracing.DebugWaiting( " + t_wait_sec + " )");
            yield return new WaitForSeconds(t_wait_sec);
            FinishTracing();
        }

        private void FinishTracing()
        {
            // Deactivating first stops further OnRenderObject calls; Destroy only takes effect at
            // the end of the frame, after the callback has run.
            this.gameObject.SetActive(false);
            m_on_rendered_callback(m_asset_name);
            UnityEngine.Object.Destroy(this.gameObject);
        }

        private Action<string> m_on_rendered_callback = null;
        private bool m_debug_waiting_launched = false;
        private string m_asset_name = String.Empty;
    }
}
