/*
 * Builds and tears down the scene objects for one section. These are a root object placed under
 * the graph manager's section root, layer group objects created on demand under it and keyed by
 * layer name, a large drag collider wired to the camera controller, a GraphDragBound component,
 * and a background model loaded asynchronously. CreateView creates the root, runs LoadedCallback
 * for parenting, root setup and the drag bound, then starts LoadBackground, whose callback arrives
 * later. Dispose destroys the groups, root and background and nulls the group dictionary, which
 * the background callback checks so it can drop a model that finishes loading after disposal.
 */
using UnityEngine;
using System.Collections.Generic;
using Game;

namespace Game.Graph
{
    //-------------------------------------------------
    public class SectionView
    {
        protected ISectionManager m_section_manager;
        protected GameObject m_section_root_go;
        protected GameObject m_background_go;
        protected Dictionary<string, GameObject> m_dict_go_group;
        protected GraphDragBound m_graph_drag_bound;

        public SectionView(ISectionManager p_section_manager)
        {
            m_section_manager = p_section_manager;

            // The group dictionary exists from construction, but GetLayerGo also needs the root
            // object set before it can parent a new group.
            m_dict_go_group = new Dictionary<string, GameObject>();
        }
        public void CreateView()
        {
            LogHelper.Log("SectionView.CreateView( " + this.SectionManager.ChapterId + " )");
            // An existing root is reused, so a root assigned through SectionRootGo before
            // CreateView is kept.
            if (this.SectionRootGo == null)
            {
                this.SectionRootGo = new GameObject(this.SectionManager.GetDescription());
            }
            this.LoadedCallback(this.SectionRootGo);
            // Background loading is asynchronous, so it may finish after CreateView returns or
            // even after Dispose.
            this.LoadBackground();
        }

        public void Dispose()
        {
            if(m_dict_go_group != null)
            {
                // Layer groups are destroyed and the dictionary set to null; that null is what
                // LoadBackgroundCallback checks to discard late loads, and GetLayerGo cannot be
                // used after this.
                foreach(KeyValuePair<string, GameObject> t_pair in m_dict_go_group)
                {
                    GameObjectHelper.DestroyGameObject(t_pair.Value);
                }
                m_dict_go_group.Clear();
                m_dict_go_group = null;
            }
            if(m_section_root_go != null)
            {
                GameObjectHelper.DestroyGameObject(m_section_root_go);
                m_section_root_go = null;
            }
            // The background was parented under the Terrain group, so it is also a descendant of
            // the root destroyed above.
            if (BackgroundGo != null)
            {
                GameObjectHelper.DestroyGameObject(this.BackgroundGo);
                BackgroundGo = null;
            }
        }

        protected ISectionManager SectionManager
        {
            get { return m_section_manager; }
        }
        public GameObject SectionRootGo
        {
            get { return m_section_root_go; }
            set { m_section_root_go = value; }
        }
        public GameObject BackgroundGo
        {
            get { return m_background_go; }
            set { m_background_go = value; }
        }
        public GraphDragBound DragBound
        {
            get { return m_graph_drag_bound; }
        }
        #region ILoadCallback implementation
        public void LoadBackground()
        {
            string t_bg_model_path = this.SectionManager.GraphManager.GetBackgroundModelPath(this.SectionManager.ChapterId);
            // A null or empty path means the chapter has no background, and nothing is loaded.
            if(string.IsNullOrEmpty(t_bg_model_path))
            {
                return;
            }
            UnityEngineHelper.LoadAssetBundleGo(t_bg_model_path, LoadBackgroundCallback);
        }

        private void LoadBackgroundCallback(string p_res_name, GameObject p_go) 
        {
            LogHelper.Log("PVEManager.LoadBackgroundCallback( " + p_res_name + " )");
            if (p_go == null)
            { 
                LogHelper.LogError("p_go is null, not loaded."); 
                return; 
            }
            // A load finishing after Dispose finds the dictionary or root cleared and destroys the
            // new object instead of parenting it to a torn-down view.
            if (m_dict_go_group == null || m_section_root_go == null)
            {
                GameObjectHelper.DestroyGameObject(p_go);
                return;
            }
            // The background, fog and light map all go through the Terrain group, the same group
            // that holds the drag collider.
            GameObject t_go_parent = this.GetLayerGo(LayerEnum.Terrain);
            p_go.transform.parent = t_go_parent.transform;
            BackgroundGo = p_go;

            Game.PVE.PVEManager.SetRenderFog(t_go_parent);
            Game.PVE.PVEManager.SetLightMap(t_go_parent);
            this.SectionManager.GraphManager.PlayAudio(this.SectionManager.ChapterId);

            // The scene object animation notification is sent from a frame timer rather than
            // inline, after the background has been parented and set up.
            Singleton<TimerManager>.instance.AddFrameTimerAction(1, (obj)=> {
                GlobalFunction.SendNotification(ENotificationIDs.play_scene_obj_animation, null);

            }, null, false);

        }

        
        protected virtual void LoadedCallback(GameObject p_chapter_prefab)
        {
            // The root is re-parented under the graph manager's section root with its local
            // transform reset. It is then passed to InitRootGo and BuildGraphDragBound in that
            // order, because the drag bound setup creates the Terrain group under the root that
            // InitRootGo stores.
            if (p_chapter_prefab == null) { LogHelper.LogError("SectionManager.LoadedCallback ==> " + this.SectionManager.GetDescription() + " is null."); return; }

            p_chapter_prefab.transform.parent = this.SectionManager.GraphManager.SectionRootGo.transform;
            TransformHelper.ResetLocalTransform(p_chapter_prefab);
            p_chapter_prefab.name = p_chapter_prefab.name;

            this.InitRootGo(p_chapter_prefab);
            this.BuildGraphDragBound(p_chapter_prefab);
        }

        /// <summary>
        /// 加载根节点
        /// </summary>
        /// <param name="p_art_chapter_1_go_root"></param>
        public virtual void InitRootGo(GameObject p_art_chapter_1_go_root)
        {
            if (p_art_chapter_1_go_root == null) { LogHelper.LogError("Chapter art go is null: " + this.SectionManager.ChapterId); return; }
            m_section_root_go = p_art_chapter_1_go_root;
            m_section_root_go.SetActive(true);
        }

        /// <summary>
        /// Requires the root object to be set, since the Terrain group it fetches is parented under
        /// that root.
        /// </summary>
        public void BuildGraphDragBound(GameObject p_section_root_go)
        {
            //Art根目录添加拖动功能

            GameObject t_layer_terrain_go = this.GetLayerGo(LayerEnum.Terrain);

            //add x,-5,z  box
            GameObject t_drag_col_go = new GameObject(CameraController.GetDragColliderName());
            t_drag_col_go.transform.parent = t_layer_terrain_go.transform;
            TransformHelper.ResetLocalTransform(t_drag_col_go);
            float t_drag_col_height = 5;
            BoxCollider t_box_collider = t_drag_col_go.AddComponent<BoxCollider>()as BoxCollider;
            // The 1000 by 5 by 1000 box is centred 2.5 units below the origin, which puts its top
            // face at y = 0 and gives drag input a surface across the whole section.
            t_box_collider.size = new Vector3(1000, t_drag_col_height, 1000);
            t_drag_col_go.layer = 13;
            t_drag_col_go.transform.position = new Vector3(0, -t_drag_col_height / 2, 0);

            EventHandler t_event_handler = GameObjectHelper.AddComponentIfNotExist<EventHandler>(t_drag_col_go);
            System.Action<GameObject, UnityEngine.EventSystems.PointerEventData> t_drag_start = this.SectionManager.GraphManager.CameraController.OnBeginDrag;
            System.Action<GameObject, UnityEngine.EventSystems.PointerEventData> t_drag_ing = this.SectionManager.GraphManager.CameraController.OnDrag;
            System.Action<GameObject, UnityEngine.EventSystems.PointerEventData> t_drag_end = this.SectionManager.GraphManager.CameraController.OnEndDrag;
            // Pointer drags on the collider go to the graph manager's camera controller through
            // its begin, drag and end handlers.
            t_event_handler.SetDragCallback(t_drag_start, t_drag_ing, t_drag_end);

            GraphDragBound t_graph_drag_bound = p_section_root_go.GetComponentInChildren<GraphDragBound>();
            if (t_graph_drag_bound != null)
            {
                LogHelper.Log("Destroy Root GraphGragBound.");
                // Any GraphDragBound found under the root is destroyed, so the branch below always
                // runs and the only bound in use is the new one on a Graph_Drag_Bound child.
                GameObject.Destroy(t_graph_drag_bound);
                t_graph_drag_bound = null;
            }
            if (t_graph_drag_bound == null)
            {
                GameObject t_bound_go = new GameObject("Graph_Drag_Bound");
                t_bound_go.transform.parent = p_section_root_go.transform;
                TransformHelper.ResetLocalTransform(t_bound_go);
                t_graph_drag_bound = t_bound_go.AddComponent<GraphDragBound>();
                m_graph_drag_bound = t_graph_drag_bound;
            }
            t_graph_drag_bound.AutoSet(this.SectionManager);
        }

        public void SetActive(bool p_is_active)
        {
            if (this.SectionRootGo == null)
            {
                LogHelper.LogError("SectionRootGo go is null.");
                return;
            }
            this.SectionRootGo.SetActive(p_is_active);
        }

        public GameObject GetLayerGo(LayerEnum p_layer_index)
        {
            string t_layer_name = p_layer_index.ToString();
            GameObject t_go_container = null;
            // Groups are cached by the enum's name, so each layer gets one object, created on
            // first request as a child of the root with its local transform reset.
            if (m_dict_go_group.TryGetValue(t_layer_name, out t_go_container))
            {
                return t_go_container;
            }
            
            t_go_container = new GameObject("GoGroup - " + t_layer_name);

            m_dict_go_group.Add(t_layer_name, t_go_container);
            t_go_container.transform.parent = m_section_root_go.transform;
            TransformHelper.ResetLocalTransform(t_go_container);
            return t_go_container;
        }


        #endregion
    }
}
