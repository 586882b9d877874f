/*
 * Runs a small HTTP server on a free loopback port for tests. The constructor picks the port,
 * starts the listener and starts a background thread. Serve answers each request from the
 * path-to-text map and records the path and body in Received, which callers should read under a
 * lock on that list. Dispose closes the listener, and that ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// 测试自己的回环HTTP服务：按路径回答固定文本，记下收到的路径和请求体
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _answers;
        public readonly List<KeyValuePair<string, string>> Received = new List<KeyValuePair<string, string>>();
        public readonly string Url;

        public LoopbackServer(Dictionary<string, string> answers)
        {
            _answers = answers;
            // Port 0 makes the OS choose an unused port; the probe is stopped at once so that the
            // HttpListener can bind the same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            // HttpListener prefixes must end with a slash; this one covers every path under the
            // root.
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose has closed the listener, so the catch ends the
                // thread quietly.
                try { context = _listener.GetContext(); }
                catch { return; }
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string path = context.Request.Url.AbsolutePath;
                // The request is recorded before the answer is written, so a caller that has its
                // response can already find the entry.
                lock (Received) Received.Add(new KeyValuePair<string, string>(path, body));
                string answer;
                // A path missing from the map gets status 404 with an empty body instead of an
                // exception.
                if (!_answers.TryGetValue(path, out answer)) { context.Response.StatusCode = 404; answer = ""; }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
