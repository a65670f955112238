using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace VelmeLio.Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that answers each path from its routes (404 for the others) and
    /// keeps every request's URL and body.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly HttpListener Listener = new HttpListener();
        private readonly Dictionary<string, string> Routes;
        public string Url { get; }
        public BlockingCollection<(Uri Url, string Body)> Requests { get; } = new BlockingCollection<(Uri, string)>();

        public LocalServer(Dictionary<string, string> routes)
        {
            Routes = routes;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}";
            Listener.Prefixes.Add(Url + "/");
            Listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await Listener.GetContextAsync(); }
                catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream))
                    Requests.Add((context.Request.Url, reader.ReadToEnd()));
                if (Routes.TryGetValue(context.Request.Url.AbsolutePath, out var body))
                {
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        public void Dispose() => Listener.Close();
    }
}
