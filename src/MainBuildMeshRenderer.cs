/*
 * Tints child renderers whose names contain a given string, and later sets them back to white.
 * setColor searches all child MeshRenderers and SkinnedMeshRenderers and sets _Color on the mesh
 * renderers and _TintColor on the skinned ones. It records each tinted renderer in a list. remove
 * walks those lists, writes white, and then destroys this component. The lists are created on the
 * first setColor call and keep growing across calls.
 */
using UnityEngine;
using System.Collections.Generic;


    public class MainBuildMeshRenderer : MonoBehaviour
    {
        List<MeshRenderer> mTargetMeshRenderer;
        List<SkinnedMeshRenderer> mTargetSkinnedMeshRenderer;

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
        }

        /// <summary>
        /// 更改材质颜色
        /// </summary>
        /// <param name="targetName">改变物体的名字</param>
        /// <param name="c">目标颜色</param>
        public void setColor(string targetName, Color c)
        {

            if (mTargetMeshRenderer == null)
            {
                mTargetMeshRenderer = new List<MeshRenderer>();
            }

            if (mTargetSkinnedMeshRenderer == null)
            {

                mTargetSkinnedMeshRenderer = new List<SkinnedMeshRenderer>();
            }
            MeshRenderer[] Children = gameObject.GetComponentsInChildren<MeshRenderer>();
            SkinnedMeshRenderer[] SkinChildren = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int i = 0; i < Children.Length; i++)
            {
                // Disabled renderers are skipped, so they are neither tinted nor later reset by
                // remove.
                if (Children[i].enabled)
                {
                    // Contains is an ordinal, case-sensitive substring match, so a target of
                    // "tower" also matches "tower_01".
                    if (Children[i].name.Contains(targetName))
                    {
                        // Reading .material gives this renderer its own material instance, so
                        // other renderers that share the material keep their color.
                        Children[i].material.SetColor("_Color", c);
                        mTargetMeshRenderer.Add(Children[i]);
                    }
                }


            }

            for (int i = 0; i < SkinChildren.Length; i++)
            {
                if (SkinChildren[i].enabled)
                {
                    if (SkinChildren[i].name.Contains(targetName))
                    {
                        // A skinned renderer with exactly this name is excluded even when it
                        // matches targetName.
                        if (SkinChildren[i].name != "e_m_scene_pve_xingjun_road_uv")
                        {
                            SkinChildren[i].material.SetColor("_TintColor", c);
                            mTargetSkinnedMeshRenderer.Add(SkinChildren[i]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 为物体添加变灰效果，只适合主页其他设施
        /// </summary>
        /// <param name="targetName">需要变灰的物体名</param>
        public void setColor(string targetName)
        {
            setColor(targetName, Color.gray);
        }

        /// <summary>
        /// 移除颜色光圈
        /// </summary>
        public void remove()
        {
            if (mTargetMeshRenderer != null)
            {
                for (int i = 0; i < mTargetMeshRenderer.Count; i++)
                {
                    // White is written whatever the color was before setColor.
                    mTargetMeshRenderer[i].material.SetColor("_Color", Color.white);
                }
            }
            if (mTargetSkinnedMeshRenderer != null)
            {
                for (int i = 0; i < mTargetSkinnedMeshRenderer.Count; i++)
                {
                    mTargetSkinnedMeshRenderer[i].material.SetColor("_TintColor", Color.white);
                }
            }
            // This destroys only this component, not the GameObject, so no further setColor or
            // remove calls reach it.
            DestroyImmediate(this);
        }

    }
