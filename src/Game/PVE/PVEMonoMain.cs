/*
 * MonoBehaviour bridge between Unity's lifecycle and the PVE graph manager. PVEManager adds it to
 * the graph root's mono object and calls Init. Start then links the PVE root, which is this
 * object's parent, and the scene camera, and calls the manager's Init and LoadGraph. OnEnable and
 * OnDisable register and unregister the manager's observers, and OnDestroy disposes the manager
 * unless Dispose already dropped the reference. WaitCreateView lets callers wait until the default
 * section's background object exists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Graph;

namespace Game.PVE
{
    public class PVEMonoMain : MonoBehaviour, IDisposable
    {
        /// <summary>
        /// Set by Init before the component becomes active; every lifecycle method reaches the
        /// manager through the PVEManager property that wraps this field.
        /// </summary>
        protected IGraphManager m_graph_manager = null;
        private const int WATCH_SECTION_LOCK_COUNT = 10;

        public GameObject m_pve_root_go;
        public Camera m_pve_camera;
        public bool[] m_chapter_lock_info;

        //For debug.
        public string m_seperator_a = "-------------------------";
        public bool m_unload_graph = false;
        public bool m_unload_section = false;

        public bool m_add_attachment = false;
        public bool m_add_attachment_interaction_bubble = false;
        public bool m_delete_attachment_interaction_bubble = false;
        public bool m_delete_attachment = false;

        public bool m_unlock_chapter = false;
        public int m_unlock_chapter_id = -1;

        public bool m_delete_connection = false;
        public int m_delete_connection_src_chapter_id = -1;
        public int m_delete_connection_src_inner_id = -1;
        public int m_delete_connection_dst_chapter_id = -1;
        public int m_delete_connection_dst_inner_id = -1;

        public bool m_delete_dot = false;
        public int m_delete_dot_chapter_id = -1;
        public int m_delete_dot_inner_id = -1;

        public bool m_find_path = false;
        public int m_nav_src_chapter_id = -1;
        public int m_nav_src_inner_id = -1;
        public int m_nav_dst_chapter_id = -1;
        public int m_nav_dst_inner_id = -1;

        public bool m_delete_character = false;
        public int m_delete_char_id = -1;

        public bool m_revive_player = false;

        public GameObject GetPVERootGo()
        {
            return m_pve_root_go;
        }

        public Camera GetPVECamera()
        {
            return m_pve_camera;
        }

        public void Dispose()
        {
            m_graph_manager = null;
        }

        /*------------ MonoBehavior --------------*/
        private void Awake()
        {
            m_chapter_lock_info = new bool[11];
        }
        private void Start()
        {
            // InitLink runs first so that the root and camera fields are set before the manager
            // initializes and loads the graph.
            this.InitLink();
            
            PVEManager.Init();
            PVEManager.LoadGraph(PVEManager.OnGraphLoaded);
        }
        private void OnEnable()
        {
            PVEManager.RegisterObservers();
        }

        private void OnDisable()
        {
            PVEManager.UnRegisterObservers();
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.green;
            this.PVEManager.OnDrawGizmos();
        }

        private void Update()
        {
            ExecuteDebug();
        }

        private void OnDestroy()
        {
            // PVEManager.Dispose calls this component's Dispose, which nulls m_graph_manager, so a
            // manager that was already disposed is skipped here.
            if (PVEManager != null)
            {
                PVEManager.Dispose();

                m_graph_manager = null;
            }
        }

        /*------------ Init --------------*/
        public void Init(IPVEManager p_pve_graph_manager)
        {
            this.m_graph_manager = p_pve_graph_manager;
        }

        private void InitLink()
        {
            // The camera is looked up by scene path only when none was assigned in the inspector,
            // then handed to CameraAdopter and given a PlayerObstructShow.
            m_pve_root_go = transform.parent.gameObject;
           
            if (m_pve_camera == null)
            {
                GameObject camera_go = GameObject.Find("RotRoot/SceneRoot/Main Camera");
                m_pve_camera = camera_go.GetComponent<Camera>();
                CameraAdopter.AdoptCamera(m_pve_camera);
                AddPlayerObstructShow();
                if (m_pve_camera == null)
                {
                    LogHelper.LogError("PVE.Camera is null.");
                }
            }
        }

        /// <summary>
        /// Adds PlayerObstructShow to the camera only when it has none, so repeated calls never
        /// stack components.
        /// </summary>
        private void AddPlayerObstructShow()
        {
            if (m_pve_camera == null)
            {
                return;
            }
            PlayerObstructShow show1 = m_pve_camera.gameObject.GetComponent<PlayerObstructShow>();
            if(show1 == null)
            {
                PlayerObstructShow show2 = m_pve_camera.gameObject.AddComponent<PlayerObstructShow>();
            }
        }

        /// <summary>
        /// Within this class the name PVEManager means this property, not the PVEManager type,
        /// except in the cast inside CoroutineWait.
        /// </summary>
        private IGraphManager PVEManager
        {
            get { return m_graph_manager; }
        }

        public void WaitCreateView(Action p_on_complete)
        {
            StartCoroutine(CoroutineWait(p_on_complete));
        }

        protected IEnumerator CoroutineWait(Action p_on_complete)
        {
            // Starts at the end of the current frame. Outside PVE the callback runs at once; in
            // PVE the loop polls once per frame until the default section, its view and its
            // background object all exist, then calls the callback. In both branches p_on_complete
            // may be null and is called at most once.
            yield return new WaitForEndOfFrame();
            if (! this.PVEManager.IsPVE())
            {
                LogHelper.LogError("Only PVE could call this.");
                if(p_on_complete != null)
                {
                    p_on_complete();
                }
                yield return null;
            }
            else
            {
                PVEManager t_pve = (PVEManager)this.PVEManager;
                while (t_pve.DefaultSectionManager == null)
                {
                    yield return new WaitForEndOfFrame();
                }
                while (t_pve.DefaultSectionManager.SectionView == null)
                {
                    yield return new WaitForEndOfFrame();
                }
                while (t_pve.DefaultSectionManager.SectionView.BackgroundGo == null)
                {
                    yield return new WaitForEndOfFrame();
                }
                LogHelper.Log("BackgroundGo loaded: " + t_pve.DefaultSectionManager.ChapterId);
                if (p_on_complete != null)
                {
                    p_on_complete();
                }
                yield return null;
            }
        }

        private void ExecuteDebug()
        {
        }
    }
}
