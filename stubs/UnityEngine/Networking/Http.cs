// Part of the Unity engine stand-in: the HTTP and file transport behind WWW and UnityWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.StandIn
{
    // One request in flight; its fields are written by a worker thread and read on the main thread once done.
    internal sealed class HttpResult
    {
        private volatile bool m_Done;

        internal bool done { get { return m_Done; } }
        internal long status;
        internal byte[] bytes = new byte[0];
        internal string error;

        internal void Finish()
        {
            m_Done = true;
        }
    }

    internal static class Http
    {
        /// <summary>
        /// Every request gives up after 30 seconds, whereas Unity's UnityWebRequest waits without
        /// limit unless its timeout is set.
        /// </summary>
        private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // GAME_HOST_MAP: "host:port=host:port,..."; a mapped address is replaced before the request is made.
        internal static string MapUrl(string url)
        {
            Uri uri;
            string map = Environment.GetEnvironmentVariable("GAME_HOST_MAP");
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
            {
                return url;
            }
            string key = uri.Host + ":" + uri.Port;
            foreach (string entry in map.Split(','))
            {
                string[] pair = entry.Trim().Split('=');
                if (pair.Length != 2 || !string.Equals(pair[0].Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string[] to = pair[1].Trim().Split(':');
                UriBuilder b = new UriBuilder(uri);
                b.Host = to[0];
                // A target written without a port keeps the request's own port, so "a:80=b" sends
                // to b on port 80.
                if (to.Length > 1)
                {
                    b.Port = int.Parse(to[1]);
                }
                return b.Uri.AbsoluteUri;
            }
            return url;
        }

        // Starts a GET (body null) or a POST; file:// URLs and plain paths are read from disk.
        internal static HttpResult Send(string url, byte[] body, string contentType, Dictionary<string, string> headers)
        {
            HttpResult r = new HttpResult();
            string mapped = MapUrl(url ?? "");
            Uri uri;
            bool isFile = !Uri.TryCreate(mapped, UriKind.Absolute, out uri) || uri.IsFile;
            if (isFile)
            {
                string path = uri != null && uri.IsFile ? uri.LocalPath : mapped;
                try
                {
                    r.bytes = File.ReadAllBytes(path);
                    r.status = 200;
                }
                catch (Exception e)
                {
                    r.error = "Couldn't open file " + path + ": " + e.Message;
                }
                // A file read is finished before Send returns, so done is already true; in Unity a
                // request finishes on a later frame.
                r.Finish();
                return r;
            }
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, uri);
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (!h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                            {
                                req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    using (HttpResponseMessage resp = await s_Client.SendAsync(req, CancellationToken.None).ConfigureAwait(false))
                    {
                        r.bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        r.status = (long)resp.StatusCode;
                        if (r.status >= 400)
                        {
                            r.error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e)
                {
                    r.error = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
                r.Finish();
            });
            return r;
        }
    }
}
