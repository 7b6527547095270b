// Stand-in for the game's asset server (the CDN that DownloadQueue.BaseUrl names): a static-file HTTP server on
// 127.0.0.1, on a port chosen at start (LoopbackServer, beside this file), that serves the files of one folder. The
// shipped asset files are in files/ beside this file. Not a project: the host and the tests compile this folder's files
// in (link them) and point DownloadQueue.BaseUrl at BaseUrl:
//     var server = AssetServer.Start(folder);
//     jp.co.zenvelia.resman.net.DownloadQueue.BaseUrl = server.BaseUrl;
// The game asks for BaseUrl + "/" + assetPath; each request is read from the folder as it is at that moment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

public sealed class AssetServer : LoopbackServer
{
    readonly string m_Root;
    readonly List<string> m_Served = new List<string>();

    /// <summary>The paths it has answered with a file, in order.</summary>
    public string[] Served { get { lock (m_Served) return m_Served.ToArray(); } }

    AssetServer(string root)
    {
        m_Root = Path.GetFullPath(root);
        Listen();
    }

    /// <summary>Serves the folder on 127.0.0.1 on a free port.</summary>
    public static AssetServer Start(string folder)
    {
        return new AssetServer(folder);
    }

    protected override void Answer(HttpListenerContext context)
    {
        var relative = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
        var path = Path.GetFullPath(Path.Combine(m_Root, relative));
        if (!path.StartsWith(m_Root + Path.DirectorySeparatorChar) || !File.Exists(path))
        {
            context.Response.StatusCode = 404;
            return;
        }
        var data = File.ReadAllBytes(path);
        lock (m_Served) m_Served.Add(relative);     // before the answer: the game may act on it at once
        Reply(context.Response, "application/octet-stream", data);
    }
}
