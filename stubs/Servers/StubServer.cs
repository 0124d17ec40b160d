// Stand-in for the hosting of the game's outside servers: a tiny HttpListener loop on 127.0.0.1, shared by the server stand-ins.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    /// <summary>One answer: HTTP status, content type and body.</summary>
    public class Reply
    {
        public int Status;
        public string ContentType;
        public byte[] Body;

        public Reply(int status, string contentType, byte[] body) { Status = status; ContentType = contentType; Body = body; }
        public static Reply Text(int status, string text) { return new Reply(status, "text/plain", Encoding.UTF8.GetBytes(text)); }
        public static Reply Json(int status, string json) { return new Reply(status, "application/json", Encoding.UTF8.GetBytes(json)); }
    }

    /// <summary>Listens on a free port of 127.0.0.1 from construction until Stop/Dispose, answering on a background thread.</summary>
    public abstract class StubServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly Thread m_Thread;

        /// <summary>For example "http://127.0.0.1:12345" (no trailing slash).</summary>
        public string BaseUrl { get; private set; }

        protected StubServer()
        {
            // A port freed by the probe may be taken by someone else before the listener binds: try again.
            for (int attempt = 0; ; attempt++)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                BaseUrl = "http://127.0.0.1:" + port;
                m_Listener.Prefixes.Clear();
                m_Listener.Prefixes.Add(BaseUrl + "/");
                try { m_Listener.Start(); break; }
                catch (HttpListenerException) { if (attempt >= 4) throw; }
            }
            m_Thread = new Thread(Loop) { IsBackground = true, Name = GetType().Name };
            m_Thread.Start();
        }

        /// <summary>Answers one request; path is the URL path without query.</summary>
        protected abstract Reply Handle(HttpListenerRequest request, string path, string body);

        void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = m_Listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    string path = context.Request.Url.AbsolutePath;
                    Console.WriteLine("[" + GetType().Name + "] " + context.Request.HttpMethod + " " + context.Request.RawUrl);
                    Reply reply;
                    try { reply = Handle(context.Request, path, body); }
                    catch (Exception e) { reply = Reply.Text(500, e.Message); }
                    context.Response.StatusCode = reply.Status;
                    context.Response.ContentType = reply.ContentType;
                    context.Response.ContentLength64 = reply.Body.Length;
                    context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                    context.Response.Close();
                }
                catch (Exception) { }
            }
        }

        public void Stop()
        {
            if (m_Listener.IsListening) m_Listener.Stop();
            m_Listener.Close();
        }

        public void Dispose() { Stop(); }
    }
}
