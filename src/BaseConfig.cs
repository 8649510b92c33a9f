/*
 * Loads config.bytes asynchronously through ResourceManager, splits it into named byte blocks, and
 * hands each block out once through GetData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AssetBundles;

class BaseConfig : Singleton<BaseConfig>, IConfig
{
    private Dictionary<string, byte[]> m_data = new Dictionary<string, byte[]>();

    public byte[] GetData(string filename)
    {
        byte[] data = null;
        if (!m_data.TryGetValue(filename, out data))
        {
            DebugLog.LogError("config.bytes not contain " + filename);
        }
        // Each block is removed after it is fetched, so asking for the same name twice returns
        // null and logs an error the second time.
        m_data.Remove(filename);
        return data;
    }

    public void Destroy()
    {
        m_data.Clear();
        Singleton<BaseConfig>.Destory();
    }

    public void LoadData(Action<bool, string> LoadComplete)
    {
        ResourceManager.Instance.LoadBytesAsync("config.bytes", (AssetBundles.LoadedWWW res) => 
        {
            BytesRes basemodel = res.m_normalres as BytesRes;
            MemoryStream ms = new MemoryStream(basemodel.m_data);
            BinaryReader sr = new BinaryReader(ms);
            // Each record is a BinaryReader length-prefixed name, an Int32 byte count and that
            // many bytes, read until the stream ends.
            while (ms.Position != ms.Length)
            {
                string filename = sr.ReadString();
                int dataLength = sr.ReadInt32();
                byte[] data = sr.ReadBytes(dataLength);
                // A repeated name in the file makes Add throw.
                m_data.Add(filename, data);
            }
            sr.Close();
            ms.Close();
            ms.Dispose();
            if (LoadComplete != null)
            {
                LoadComplete(true, "config.bytes");
            }
        }
        ,null);
    }
}
