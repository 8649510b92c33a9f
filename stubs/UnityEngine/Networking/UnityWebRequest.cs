// Part of the Unity engine stand-in: UnityWebRequest and its download handler, over real HTTP.
using System;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private HttpResult m_Result;
        private readonly DownloadHandler m_Handler = new DownloadHandler();

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET");
        }

        public string url { get; set; }
        public string method { get; set; }
        public bool isDone { get { return m_Result != null && m_Result.done; } }
        public bool isNetworkError { get { return isDone && m_Result.error != null && m_Result.status == 0; } }
        public bool isHttpError { get { return isDone && m_Result.status >= 400; } }
        public string error { get { return isDone ? m_Result.error : null; } }

        public DownloadHandler downloadHandler
        {
            get
            {
                if (isDone)
                {
                    m_Handler.m_Data = m_Result.bytes;
                }
                return m_Handler;
            }
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Always sends a GET with no body or extra headers, whatever method holds; Unity sends
            // with the method that was set.
            m_Result = Http.Send(url, null, null, null);
            return new UnityWebRequestAsyncOperation(this);
        }

        /// <summary>
        /// Does nothing, so a running request still completes; Unity's Dispose aborts it and frees
        /// its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; private set; }

        internal override bool Poll()
        {
            return webRequest.isDone;
        }
    }

    public class DownloadHandler
    {
        internal byte[] m_Data = new byte[0];

        public byte[] data { get { return m_Data; } }
        public string text { get { return Encoding.UTF8.GetString(m_Data); } }
    }
}
