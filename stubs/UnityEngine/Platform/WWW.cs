// Stand-in for the Unity engine: WWW and WWWForm doing real HTTP through one shared HttpClient.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // The one HTTP client of the stand-in. Each URL goes through Player.MapAddress; each request is
    // tracked by the player; failures come back as Unity-like error text, never as exceptions.
    internal static class HttpStandIn
    {
        /// <summary>
        /// The 30-second timeout ends a stalled request with "Request timeout", while Unity's WWW
        /// sets no such limit and keeps waiting.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        internal delegate void Done(long responseCode, byte[] body, string error);

        internal static void Send(string method, string url, byte[] body, IDictionary<string, string> headers, Done done)
        {
            string target = Player.MapAddress(url);
            var task = Task.Run(async () =>
            {
                long code = 0;
                byte[] data = null;
                string error = null;
                try
                {
                    using var request = new HttpRequestMessage(new HttpMethod(method), target);
                    if (body != null) request.Content = new ByteArrayContent(body);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                            {
                                request.Content.Headers.Remove(h.Key);
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                    using var response = await client.SendAsync(request);
                    code = (long)response.StatusCode;
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (code >= 400) error = (code + " " + response.ReasonPhrase).Trim();
                }
                catch (HttpRequestException e) when (e.InnerException is SocketException se)
                {
                    error = se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.TryAgain
                        ? "Cannot resolve destination host" : "Cannot connect to destination host";
                }
                catch (TaskCanceledException)
                {
                    error = "Request timeout";
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done(code, data, error);
            });
            Player.TrackRequest(task);
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        byte[] m_Bytes;
        string m_Error;
        volatile bool m_Done;

        public WWW(string url) : this(url, (byte[])null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            HttpStandIn.Send(postData == null ? "GET" : "POST", url, postData, headers, (code, body, error) =>
            {
                m_Bytes = body ?? new byte[0];
                m_Error = error;
                m_Done = true;
            });
        }

        public string url { get; }
        public bool isDone => m_Done;
        public override bool keepWaiting => !m_Done;
        public string error => m_Done ? m_Error : null;
        public byte[] bytes => m_Done ? m_Bytes : new byte[0];

        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        // A new texture each time, as Unity does.
        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(2, 2);
                tex.LoadImage(bytes);
                return tex;
            }
        }

        public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);

        /// <summary>
        /// Empty here, so a disposed WWW keeps its request running and still fills in its result,
        /// whereas Unity's Dispose stops the download.
        /// </summary>
        public void Dispose() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));

        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };

        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
