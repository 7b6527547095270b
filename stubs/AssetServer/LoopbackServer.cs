// What the server stand-ins (AssetServer beside this file, and stubs/CraftServer's CraftServer) share: an HTTP server
// on 127.0.0.1, on a free port chosen at start, that answers one request after another on a background thread. Not a
// project: the host and the tests link this folder's files in, with the craft server's.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public abstract class LoopbackServer : IDisposable
{
    readonly HttpListener m_Listener;

    /// <summary>http://127.0.0.1:port (no trailing slash).</summary>
    public string BaseUrl { get; }

    protected LoopbackServer()
    {
        for (int attempt = 0; ; attempt++)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try { listener.Start(); }
            catch (HttpListenerException) when (attempt < 5) { listener.Close(); continue; }
            m_Listener = listener;
            BaseUrl = "http://127.0.0.1:" + port;
            return;
        }
    }

    /// <summary>Starts answering: the derived server calls it once it holds what Answer reads.</summary>
    protected void Listen()
    {
        new Thread(Serve) { IsBackground = true, Name = GetType().Name }.Start();
    }

    /// <summary>Answers one request; an exception answers 500 with its message.</summary>
    protected abstract void Answer(HttpListenerContext context);

    /// <summary>Answers 200 with the data.</summary>
    protected static void Reply(HttpListenerResponse response, string contentType, byte[] data)
    {
        response.StatusCode = 200;
        response.ContentType = contentType;
        response.ContentLength64 = data.Length;
        response.OutputStream.Write(data, 0, data.Length);
    }

    void Serve()
    {
        while (m_Listener.IsListening)
        {
            HttpListenerContext context;
            try { context = m_Listener.GetContext(); }
            catch (Exception) { return; }
            var response = context.Response;
            try { Answer(context); }
            catch (Exception e)
            {
                try
                {
                    response.StatusCode = 500;
                    var message = System.Text.Encoding.UTF8.GetBytes(e.Message);
                    response.OutputStream.Write(message, 0, message.Length);
                }
                catch (Exception) { }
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
