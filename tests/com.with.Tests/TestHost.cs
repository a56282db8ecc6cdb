using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Runtime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace com.with.Tests
{
    /// <summary>The app host for the tests: an HttpListener on 127.0.0.1 with a free port.</summary>
    internal sealed class TestHost : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly Dictionary<string, (string Type, string Body)> Files = new Dictionary<string, (string, string)>();
        public readonly List<(string PathAndQuery, string UserAgent)> Requests = new List<(string, string)>();
        public Action<string> OnRequest;

        public TestHost()
        {
            Address = "127.0.0.1:" + FreePort();
            _listener.Prefixes.Add("http://" + Address + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address { get; }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public int Count(string path) => Requests.Count(r => r.PathAndQuery.StartsWith(path));

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                lock (Requests)
                    Requests.Add((context.Request.RawUrl, context.Request.UserAgent));
                OnRequest?.Invoke(context.Request.RawUrl);
                if (Files.TryGetValue(context.Request.Url.AbsolutePath, out var file))
                {
                    context.Response.ContentType = file.Type;
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(file.Body));
                }
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();

        /// <summary>Creates the app as Android does, with the app host set and an empty cache.</summary>
        public static TilesActivity NewActivity(string appHost)
        {
            MainApp.AppHost = appHost;
            MainApp.AppUrl = "";
            new MainApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            ClearCache();
            return new TilesActivity();
        }

        /// <summary>Empties the app's cache folder and gives its path.</summary>
        public static string ClearCache()
        {
            var cache = new Context().CacheDir.AbsolutePath;
            foreach (var file in Directory.EnumerateFiles(cache))
                File.Delete(file);
            return cache;
        }

        /// <summary>What the action writes to the log.</summary>
        public static string Log(Action action)
        {
            var original = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { action(); }
            finally { Console.SetOut(original); }
            return log.ToString();
        }
    }
}
