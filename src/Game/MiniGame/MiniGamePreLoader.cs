/*
 * Preloads prefabs by name under one root object and plays short-lived effects from them.
 * PreloadPrefab records a name with a null entry and loads it asynchronously; the callback stores
 * the loaded object under the root and deactivates it. PlayFxOnce clones a loaded prefab, places
 * or attaches it, and lets MiniGamePreLoaderDestroyer remove the clone after a delay.
 * MiniGameSyncTargetPos can make a clone follow another object each frame. Dispose destroys the
 * stored prefabs and listed instances before the root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Game.MiniGame;

namespace Game.MiniGame
{
	using UnityEngine;

	public class MiniGamePreLoader : IDisposable
	{
		protected GameObject m_loader_root_go;

		public MiniGamePreLoader()
		{
			// Each preloader gets its own root with a unique name, placed at z = 100.
			PreLoaderRootGo = new GameObject("MiniGamePreLoader: " + IdHelper.NewId("MiniGamePreLoader"));
			PreLoaderRootGo.transform.position = new Vector3(0f, 0f, 100f);
		}

		public void Dispose()
		{
			// Prefabs and instances go before the root they may be parented to; null entries, such
			// as loads still pending, are skipped.
			if (PreloadedPrefabDict != null)
			{
				foreach (KeyValuePair<string, GameObject> t_pair in PreloadedPrefabDict)
				{
				if (t_pair.Value == null)
				{
					continue;
				}
					GameObjectHelper.DestroyGameObject(t_pair.Value);
				}
				PreloadedPrefabDict.Clear();
			}

			if (InstanceList != null)
			{
				InstanceList.ForEach((GameObject t_go) =>
						{
							if (t_go != null)
							{
								GameObjectHelper.DestroyGameObject(t_go);
							}
						}

						);
				m_instance_list.Clear();
			}

			if (PreLoaderRootGo != null)
			{
				GameObjectHelper.DestroyGameObject(PreLoaderRootGo);
			}
		}

		// ========================================
		// 只有 Root GO 是在此管理，因此后释放

		/// <summary>
		/// Root gameObject, any preloaded res, and instances, will be added as child of this,
		/// when proper.
		/// 
		/// don't destroy or reset this.
		/// </summary>
		/// <value>The root go.</value>
		protected GameObject PreLoaderRootGo
		{
			get
			{
				return m_loader_root_go;
			}
			set
			{
				m_loader_root_go = value;
			}
		}

		#region
		protected Dictionary<string, GameObject> m_preloaded_prefab_dict = new Dictionary<string, GameObject>();
		public Dictionary<string, GameObject> PreloadedPrefabDict
		{
			get
			{
				return m_preloaded_prefab_dict;
			}
		}
		#endregion

		#region
		protected List<GameObject> m_instance_list = new List<GameObject>();
		public List<GameObject> InstanceList
		{
			get
			{
				return m_instance_list;
			}
		}
		#endregion

		/// <summary>
		/// 预加载资源到 PreloadedPrefabDict
		/// 
		/// 并力图保持根节点被设置为 PreLoaderRootGo
		/// </summary>
		/// <param name="p_res_name">P res name.</param>
		public void PreloadPrefab(string p_res_name)
		{
			LogHelper.Log("PreloadedPrefab: " + p_res_name);
			if (string.IsNullOrEmpty(p_res_name))
			{
				LogHelper.LogError("PreloadPrefab, res name is null: " + p_res_name);
				return;
			}
			if (PreloadedPrefabDict.ContainsKey(p_res_name))
			{
				LogHelper.LogWarnning("Prefab Already in cach list: " + p_res_name);
				return;
			}

			// The null entry marks the name as loading, so a repeat call during the load is
			// rejected as a duplicate and PlayFxOnce reports it as not loaded rather than not
			// preloaded.
			PreloadedPrefabDict[p_res_name] = null;
			UnityEngineHelper.LoadAssetBundleGo(p_res_name, PreloadPrefabCallback);
		}

		protected void PreloadPrefabCallback(string p_res_name, GameObject p_go)
		{
			LogHelper.Log("PreloadPrefabCallback: " + p_res_name + " => " + p_go.name);
			PreloadedPrefabDict[p_res_name] = p_go;

			// Loaded prefabs sit inactive under the root, so only clones made from them become
			// visible.
			p_go.transform.parent = PreLoaderRootGo.transform;
			GameObjectHelper.SetActive(p_go, false);
		}

		public void PlayFxOnce(
				string p_fx_name,
				Vector3 p_local_pos,
				float p_destroy_delay_sec = 5f,
				GameObject p_parent = null,
				GameObject p_sync_pos_target_go = null
				)
		{
			// Looks the effect up in the preloader of MiniGameManager's current view, not in this
			// instance's own dictionary.
			if (!MiniGameManager.GetInstance.MiniGameView.PreLoader.PreloadedPrefabDict.ContainsKey(p_fx_name))
			{
				LogHelper.LogError("PlayFxOnce, fx.name not preloaded: " + p_fx_name);
				return;
			}

			GameObject t_prefab = MiniGameManager.GetInstance.MiniGameView.PreLoader.PreloadedPrefabDict[p_fx_name];
			if (t_prefab == null)
			{
				LogHelper.LogError("Fx not loaded: " + p_fx_name);
				return;
			}

			GameObject t_go = UnityEngine.Object.Instantiate(t_prefab);

			// A parent takes precedence over a sync target; p_local_pos is applied only with a
			// parent, and with neither the clone keeps its instantiated position.
			if (p_parent != null)
			{
				t_go.transform.parent = p_parent.transform;
				t_go.transform.localPosition = p_local_pos;
			}
			else if (p_sync_pos_target_go != null)
			{
				TransformHelper.ResetLocalTransform(t_go);
				MiniGameSyncTargetPos t_sync_comp= t_go.AddComponent<MiniGameSyncTargetPos>();
				t_sync_comp.SetSyncTargetGo(p_sync_pos_target_go);
			}
			// The clone is activated because it copies the inactive state set on the prefab in
			// PreloadPrefabCallback.
			t_go.SetActive(true);

			MiniGamePreLoaderDestroyer t_destroyer = t_go.AddComponent<MiniGamePreLoaderDestroyer>();
			// Every clone removes itself after p_destroy_delay_sec, 5 seconds by default.
			t_destroyer.DelayedDestoy(p_destroy_delay_sec);
		}
	}

	public class MiniGamePreLoaderDestroyer : MonoBehaviour
	{
		public MiniGamePreLoaderDestroyer()
		{
		}
		
		public void DelayedDestoy(float p_delay_sec)
		{
			StartCoroutine(DelayedDestroyCoroutine(p_delay_sec));
		}

		protected IEnumerator DelayedDestroyCoroutine(float p_delay_sec)
		{
			// Unity stops this coroutine if the object is destroyed or deactivated before the
			// delay ends.
			yield return new WaitForSeconds(p_delay_sec);
			GameObjectHelper.DestroyGameObject(gameObject);
		}
	}

}


/// <summary>
/// Copies the target's world position onto this object at Start, every Update and whenever the
/// target is set; with no target the position is left alone.
/// </summary>
class MiniGameSyncTargetPos : MonoBehaviour
{
	private GameObject m_target_go;

	// Use this for initialization
	void Start()
	{
		SyncPos();
	}

	// Update is called once per frame
	void Update()
	{
		SyncPos();
	}
	
	public void SetSyncTargetGo(GameObject p_target_go)
	{
		m_target_go = p_target_go;
		SyncPos();
	}

	private void SyncPos()
	{
		if (m_target_go == null)
		{
			return;
		}

		gameObject.transform.position = m_target_go.transform.position;
	}
}
