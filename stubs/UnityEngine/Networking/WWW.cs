// Part of the Unity engine stand-in: WWW and WWWForm, over real HTTP (with GAME_HOST_MAP) and file reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly HttpResult m_Result;
        private AssetBundle m_Bundle;

        public WWW(string url)
        {
            this.url = url;
            m_Result = Http.Send(url, null, null, null);
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            m_Result = Http.Send(url, form.data, form.headers["Content-Type"], form.headers);
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            m_Result = Http.Send(url, postData ?? new byte[0], null, null);
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            string type;
            headers.TryGetValue("Content-Type", out type);
            m_Result = Http.Send(url, postData, type, headers);
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Result.done; } }
        /// <summary>
        /// Only ever 0 or 1; Unity's progress rises by fractions as data arrives.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return isDone ? m_Result.error : null; } }
        public byte[] bytes { get { return isDone ? m_Result.bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        // Every download opens as a bundle (its assets are views, files or placeholders).
        public AssetBundle assetBundle
        {
            // Loads the bundle from the last segment of the URL's path through
            // AssetBundle.LoadFromFile, not from the downloaded bytes, and keeps it for later
            // calls; Unity builds the bundle from the data it downloaded.
            get { return m_Bundle ?? (m_Bundle = AssetBundle.LoadFromFile(Path.GetFileName(new Uri(new Uri("file:///"), url).AbsolutePath))); }
        }

        public Texture2D texture
        {
            // Each call gives a new blank 2x2 texture and never decodes the downloaded bytes,
            // unlike Unity, which makes the texture from the image data.
            get { return new Texture2D(2, 2); }
        }

        /// <summary>
        /// Does nothing, so a request in flight carries on; Unity's Dispose aborts it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        private readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
        private readonly List<string> m_FileNames = new List<string>();
        private readonly List<string> m_Types = new List<string>();
        private readonly string m_Boundary = "standin" + Guid.NewGuid().ToString("N");
        private bool m_Multipart;

        public void AddField(string fieldName, string value)
        {
            Add(fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null);
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            AddBinaryData(fieldName, contents, fieldName + ".dat", "application/octet-stream");
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            Add(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream");
        }

        private void Add(string name, byte[] value, string fileName, string type)
        {
            m_Fields.Add(new KeyValuePair<string, byte[]>(name, value));
            m_FileNames.Add(fileName);
            m_Types.Add(type);
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        // URL-encoded fields, or multipart/form-data once binary data was added.
        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                for (int i = 0; i < m_Fields.Count; i++)
                {
                    if (m_Multipart)
                    {
                        StringBuilder head = new StringBuilder();
                        head.Append("--").Append(m_Boundary).Append("\r\n");
                        head.Append("Content-Disposition: form-data; name=\"").Append(m_Fields[i].Key).Append('"');
                        if (m_FileNames[i] != null)
                        {
                            head.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                        }
                        head.Append("\r\nContent-Type: ").Append(m_Types[i] ?? "text/plain; charset=\"utf-8\"").Append("\r\n\r\n");
                        Write(ms, Encoding.UTF8.GetBytes(head.ToString()));
                        Write(ms, m_Fields[i].Value);
                        Write(ms, Encoding.UTF8.GetBytes("\r\n"));
                    }
                    else
                    {
                        string part = (i > 0 ? "&" : "") + Uri.EscapeDataString(m_Fields[i].Key) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(m_Fields[i].Value));
                        Write(ms, Encoding.UTF8.GetBytes(part));
                    }
                }
                if (m_Multipart)
                {
                    Write(ms, Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n"));
                }
                return ms.ToArray();
            }
        }

        private static void Write(MemoryStream ms, byte[] b)
        {
            ms.Write(b, 0, b.Length);
        }
    }
}
