// Stand-in for the game's asset server (the CDN that DownloadQueue.BaseUrl names): a static-file HTTP server on
// 127.0.0.1, on a port chosen at start, that serves the files of one folder. The shipped asset files are in
// files/ beside this file. Not a project: the host and the tests compile this file in (link it) and point
// DownloadQueue.BaseUrl at BaseUrl:
//     var server = AssetServer.Start(folder);
//     jp.co.zenvelia.resman.net.DownloadQueue.BaseUrl = server.BaseUrl;
// The game asks for BaseUrl + "/" + assetPath; each request is read from the folder as it is at that moment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public sealed class AssetServer : IDisposable
{
    readonly HttpListener m_Listener = new HttpListener();
    readonly string m_Root;
    readonly List<string> m_Served = new List<string>();

    /// <summary>http://127.0.0.1:port (no trailing slash).</summary>
    public string BaseUrl { get; }

    /// <summary>The folder it serves.</summary>
    public string Root { get { return m_Root; } }

    /// <summary>The paths it has answered with a file, in order.</summary>
    public string[] Served { get { lock (m_Served) return m_Served.ToArray(); } }

    AssetServer(string root, int port)
    {
        m_Root = Path.GetFullPath(root);
        BaseUrl = "http://127.0.0.1:" + port;
        m_Listener.Prefixes.Add(BaseUrl + "/");
        m_Listener.Start();
        new Thread(Serve) { IsBackground = true, Name = "AssetServer" }.Start();
    }

    /// <summary>Serves the folder on 127.0.0.1 on a free port.</summary>
    public static AssetServer Start(string folder)
    {
        for (int attempt = 0; ; attempt++)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            try { return new AssetServer(folder, port); }
            catch (HttpListenerException) when (attempt < 5) { }
        }
    }

    void Serve()
    {
        while (m_Listener.IsListening)
        {
            HttpListenerContext context;
            try { context = m_Listener.GetContext(); }
            catch (Exception) { return; }
            var response = context.Response;
            try
            {
                var relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                var path = Path.GetFullPath(Path.Combine(m_Root, relative));
                if (!path.StartsWith(m_Root + Path.DirectorySeparatorChar) || !File.Exists(path))
                {
                    response.StatusCode = 404;
                }
                else
                {
                    var data = File.ReadAllBytes(path);
                    lock (m_Served) m_Served.Add(relative);     // before the answer: the game may act on it at once
                    response.ContentType = "application/octet-stream";
                    response.ContentLength64 = data.Length;
                    response.OutputStream.Write(data, 0, data.Length);
                }
            }
            catch (Exception)
            {
                try { response.StatusCode = 500; } catch (Exception) { }
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
    }

    public void Dispose()
    {
        try { m_Listener.Stop(); m_Listener.Close(); } catch (Exception) { }
    }
}
