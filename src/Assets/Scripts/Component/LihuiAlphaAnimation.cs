/*
 * Fades every active skinned mesh under this object in when it starts and out when Hide is called.
 * It does this by tweening the alpha of one shared color and writing that color into each
 * material's _Color. Awake gathers the materials and makes them fully transparent, Start tweens
 * alpha to 1 over duration, Hide tweens it back to 0, and OnDestroy kills whichever tween was
 * stored last.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Component
{
    class LihuiAlphaAnimation : MonoBehaviour
    {
        public float duration = 0.5f;
        private Color _color = new Color(1, 1, 1, 0);

        List<Material> list;
        private Tweener tween;

        /// <summary>
        /// Write-only, and it loops over list, so Awake must have filled list before a tween setter
        /// calls it.
        /// </summary>
        public Color color
        {
            set
            {
                _color = value;
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].SetColor("_Color", _color);
                }
            }
        }

        void Awake()
        {
            SkinnedMeshRenderer[] array = transform.GetComponentsInChildren<SkinnedMeshRenderer>();
            list = new List<Material>(array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                // Children inactive at Awake are left out of list and never fade, even if they are
                // activated later.
                if (!array[i].gameObject.activeInHierarchy) continue;
                // Renderer.material gives this renderer its own material instance, so the fade
                // does not change the shared asset.
                Material mat = array[i].material;
                list.Add(mat);
                mat.SetColor("_Color", _color);
            }
        }

        void Start()
        {
            tween = DOTween.ToAlpha(() => _color, value => this.color = value, 1.0f, duration);
        }

        public void Hide()
        {
            tween = DOTween.ToAlpha(() => _color, value => this.color = value, 0.0f, duration);
        }

        void OnDestroy()
        {
            if(tween != null)
            {
                tween.Kill();
            }
        }
    }
}
