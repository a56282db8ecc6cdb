/*
 * Serves canned HTTPS responses on the loopback interface and offers helpers that reset the app's
 * cache and capture console output. The constructor binds port 0 so the system assigns a free
 * port. It then starts a background thread that accepts one connection at a time, records each
 * request and answers from Files by path. Tests fill Files and OnRequest before starting the app
 * and read Requests afterwards. Dispose stops the listener, which ends the accept loop. Parallel
 * execution is disabled for the assembly, since the tests share console output, the cache folder
 * and static app settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Android.Content;
using Android.Runtime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace com.with.Tests
{
    /// <summary>The app host for the tests: HTTPS on 127.0.0.1 with a free port and the stand-in host's certificate.</summary>
    internal sealed class TestHost : IDisposable
    {
        /// <summary>
        /// Loaded once from PEM files in the working directory and used for every TLS handshake.
        /// </summary>
        private static readonly X509Certificate2 Certificate = X509Certificate2.CreateFromPemFile("cert.pem", "key.pem");
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Keyed by path without the query; a path with no entry gets a 404 with an empty body.
        /// </summary>
        public readonly Dictionary<string, (string Type, string Body)> Files = new Dictionary<string, (string, string)>();
        /// <summary>
        /// Appended under a lock from the server thread; a header missing from a request is stored
        /// as null.
        /// </summary>
        public readonly List<(string PathAndQuery, string UserAgent, string Cookie)> Requests = new List<(string, string, string)>();
        /// <summary>
        /// Invoked on the server thread after the request is recorded and before the reply is
        /// written, so a test can observe app state while the app waits for the response.
        /// </summary>
        public Action<string> OnRequest;

        public TestHost()
        {
            _listener.Start();
            Address = "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address { get; }

        /// <summary>
        /// The port is released before returning, so nothing listens on it unless another process
        /// takes it.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Counts requests whose path and query start with the given prefix, so "/Data/GetConfig"
        /// matches "/Data/GetConfig?appname=x".
        /// </summary>
        public int Count(string path) => Requests.Count(r => r.PathAndQuery.StartsWith(path));

        private void Serve()
        {
            while (true)
            {
                TcpClient connection;
                // Accept throws once Dispose stops the listener, and returning here ends the
                // thread.
                try { connection = _listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                try
                {
                    using (connection)
                    using (var tls = new SslStream(connection.GetStream()))
                    {
                        tls.AuthenticateAsServer(Certificate);
                        var reader = new StreamReader(tls);
                        // Takes the second space-separated token of the request line, so "GET
                        // /wp/post HTTP/1.1" gives "/wp/post".
                        var target = reader.ReadLine().Split(' ')[1];
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        // Reads header lines up to the blank line and never reads a request body;
                        // names match case-insensitively and a repeated header keeps its last
                        // value.
                        for (var line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
                            headers[line.Remove(line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
                        lock (Requests)
                            Requests.Add((target, headers.GetValueOrDefault("User-Agent"), headers.GetValueOrDefault("Cookie")));
                        OnRequest?.Invoke(target);
                        // The lookup uses only the part before '?', so "/Data/GetConfig?appname=x"
                        // is served the "/Data/GetConfig" entry.
                        var found = Files.TryGetValue(target.Split('?')[0], out var file);
                        var body = Encoding.UTF8.GetBytes(found ? file.Body : "");
                        // Every reply closes the connection, and Content-Length counts UTF-8
                        // bytes, not characters.
                        tls.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK\r\nContent-Type: " + file.Type : "HTTP/1.1 404 Not Found")
                            + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                        tls.Write(body);
                    }
                }
                catch (Exception) { } // a client that drops the connection or refuses the certificate
            }
        }

        public void Dispose() => _listener.Stop();

        /// <summary>Creates the app as Android does, with the app host set and an empty cache.</summary>
        public static TilesActivity NewActivity(string appHost)
        {
            // The static app settings are reset before the application object is constructed.
            MainApp.AppHost = appHost;
            MainApp.AppUrl = "";
            new MainApp(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            ClearCache();
            return new TilesActivity();
        }

        /// <summary>Empties the app's cache folder and gives its path.</summary>
        public static string ClearCache()
        {
            // Only files directly inside the folder are deleted; subfolders are left in place.
            var cache = new Context().CacheDir.AbsolutePath;
            foreach (var file in Directory.EnumerateFiles(cache))
                File.Delete(file);
            return cache;
        }

        /// <summary>What the action writes to the log.</summary>
        public static string Log(Action action)
        {
            // Output is redirected only while the action runs and is restored even if it throws,
            // in which case the exception propagates and no log is returned.
            var original = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { action(); }
            finally { Console.SetOut(original); }
            return log.ToString();
        }
    }
}
