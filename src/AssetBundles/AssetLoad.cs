/*
 * Pooled bookkeeping for loaded resources. LoadedWWW reference-counts either an AssetBundle or a
 * NormalRes held under a name, and when the count reaches zero it frees that payload, removes the
 * name from AssetManager.m_LoadedAssetBundles and returns itself to its pool. NormalRes subclasses
 * wrap a texture, raw bytes or Lua bytes, and each is tagged with an EResType. WWWLoadingInfo
 * tracks one WWW request and the AssetLoadOperation objects waiting on it.
 */
using System.Collections.Generic;
using UnityEngine;
namespace AssetBundles
{
	public class LoadedWWW 
	{
		public AssetBundle m_AssetBundle;
		private int m_ReferencedCount;
        public string m_name;
		public NormalRes m_normalres;
        /// <summary>
        /// Set to true only by the NormalRes overload of Init.
        /// </summary>
        public bool m_isnormalres=false;

        public LoadedWWW()
        {
             
        }

        public int ReferencedCount
        {
            get { return m_ReferencedCount; }
        }


        /// <summary>
        /// Entries come from this shared pool, which is given Reset as a callback, so a reused
        /// entry needs Init before use.
        /// </summary>
        private static ObjectPool<LoadedWWW> m_poolloadedwww = new ObjectPool<LoadedWWW>(null, delegate (LoadedWWW w) { w.Reset(); });

		


        public static LoadedWWW Get()
        {
            return m_poolloadedwww.Get();
        }

        public void Reset()
        {
            m_AssetBundle = null;
            m_name = null;
			m_normalres = null;
			m_isnormalres = false;
            m_ReferencedCount = 0;
        }

		/// <summary>
		/// The refcount argument is the starting count: Init with 1, then one Retain and two
		/// AutoRelease calls, take it 1, 2, 1, 0, and only the last call frees the payload.
		/// </summary>
		public void Init(AssetBundle assetBundle, string name, int refcount)
		{
			m_AssetBundle = assetBundle;
            m_ReferencedCount = refcount;
            m_name = name;
		}

		public void Init(NormalRes normalres, string name, int refcount)
		{
            m_name = name;
            m_normalres = normalres;
			m_ReferencedCount = refcount;
			m_isnormalres = true;
		}

		/// <summary>
		/// Both payload fields are checked, so whichever Init overload was used gets freed. At zero
		/// the entry also goes back to the pool, so callers must not use it afterwards.
		/// </summary>
		public void AutoRelease(bool unloadAllLoadedObjects)
		{
			m_ReferencedCount--;
			if (ReferencedCount == 0)
			{
				if (m_AssetBundle != null)
				{
					m_AssetBundle.Unload(unloadAllLoadedObjects);
				}

				if (m_normalres != null)
				{
					m_normalres.Distory();
				}
				AssetManager.m_LoadedAssetBundles.Remove(m_name);
				m_poolloadedwww.Release(this);
			}

            // A release past zero is reported through the error log, not thrown.
            if(m_ReferencedCount<0)
            {
                Debug.LogError("检测 检查");
            }
		}

		public void Retain()
		{
			m_ReferencedCount++;
		}


	}


	public class NormalRes
	{

		public EResType m_type;
		public NormalRes()
		{
			
		}

		public virtual void Distory()
		{
			
		}
	}

	public class TextureRes : NormalRes
    {
		public Texture2D m_texture;
        public TextureRes()
        {
			m_type = EResType.E_TEXTURE;
        }

		private static ObjectPool<TextureRes> m_pool = new ObjectPool<TextureRes>(null, null);


		public static TextureRes GetOne()
        {
                return m_pool.Get();
        }

		public void Init(Texture2D texture)
        {
            m_texture = texture;
        }

		/// <summary>
		/// Destroys the Unity texture object, then returns this wrapper to its pool.
		/// </summary>
		public override void Distory()
		{
			base.Distory();
			if(null!=m_texture)
			{
				GameObject.Destroy(m_texture); 
				m_texture = null;
			}
			m_pool.Release(this);
		}
    }


	public class BytesRes : NormalRes
	{
		public byte[] m_data;

		public BytesRes() : base()
		{
			m_type = EResType.E_BYTES;
		}



		private static ObjectPool<BytesRes> m_pool = new ObjectPool<BytesRes>(null, null);


		public static BytesRes GetOne()
		{
			return m_pool.Get();
		}

		public override void Distory()
		{
			base.Distory();
			if (m_data != null)
			{
				m_data = null;
			}
			m_pool.Release(this);
		}

		public void Init(byte[] data)
		{
			m_data = data;
		}
	}



	public class LuaRes : NormalRes
    {
		public byte[] m_data;

		public LuaRes() : base()
		{
			m_type = EResType.E_LUA;	
        }

		public void Init(byte[] data)
		{
			m_data = data;
        }

		public override void Distory()
		{
			base.Distory();
			if(null!=m_data)
			{
				m_data = null;
			}
		}

    }

	public class WWWLoadingInfo
    {
		public int	m_refcount;
		public WWW	m_www;
		public EResType m_type;
		public string m_url;
		private List<AssetLoadOperation> m_lst = new List<AssetLoadOperation>(8);

        public WWWLoadingInfo()
        {

        }

		/// <summary>
		/// Each waiting operation moves one step closer to LoadFinish, matching the one step AddALO
		/// added to its needed count.
		/// </summary>
		public void NoticeALO()
		{
			var nums = m_lst.Count;
			for (var i=0;i < nums;++i)
			{
				++m_lst[i].m_loadedsubcount;
            }
		}


		public void AddALO(AssetLoadOperation alo)
		{
			++alo.m_needsubcount;
			m_lst.Add(alo);
		}
       

		public void Init(string url,EResType t)
		{
			m_www = new WWW(url);
			m_type = t;
			m_refcount = 1;
		}

        /// <summary>
        /// After Clear, TrimExcess drops the empty list's storage, and setting Capacity restores
        /// room for eight entries; m_refcount and m_type are set again by Init.
        /// </summary>
        public void Reset()
		{
			m_lst.Clear();
			m_lst.TrimExcess();
			m_lst.Capacity = 8;
			if (m_www != null)
			{
                m_www.Dispose();
				m_www = null;
            }
        }


        private static ObjectPool<WWWLoadingInfo> m_pool = new ObjectPool<WWWLoadingInfo>(null, delegate (WWWLoadingInfo w) { w.Reset(); });
		public static WWWLoadingInfo GetOne()
		{
			return m_pool.Get();
		}

        public void Release()
		{
			m_pool.Release(this);
		}


	}





}
