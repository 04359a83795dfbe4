// Stand-in for the game server: a small program that answers GET /util/time with
// {"status":1,"data":{"DATE":"yyyy-MM-dd"}} for today's date on this machine's clock, listening on loopback.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Start listens on both loopback names and answers requests in turn on a background task until
/// stopped; Main takes the port from its argument, SOLROFEN_PORT, or 8088.
/// </summary>
public static class GameServer
{
    public static HttpListener Start(int _port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
        listener.Prefixes.Add("http://localhost:" + _port + "/");
        listener.Start();
        Task.Run(() => Serve(listener));
        return listener;
    }

    static void Serve(HttpListener _listener)
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = _listener.GetContext(); } catch (Exception) { return; }
            bool found = context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/util/time";
            string body = found ? "{\"status\":1,\"data\":{\"DATE\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\"}}" : "{\"status\":0}";
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = found ? 200 : 404;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public static void Main(string[] _args)
    {
        int port = int.Parse(_args.Length > 0 ? _args[0] : Environment.GetEnvironmentVariable("SOLROFEN_PORT") ?? "8088");
        Start(port);
        Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/util/time");
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }
}
