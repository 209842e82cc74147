// Stand-in for the game's web server, on 127.0.0.1 only. GET /time answers the current Unix
// time in seconds plus the offset it was started with (to stand for time away); GET
// /promo?code=CODE answers the rewards of CODE from promo.json beside it, as a JSON object
// ({} for an unknown code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, JsonElement> codes;
    readonly long offset;

    public GameServer(int port, long offsetSeconds, string codesFile)
    {
        offset = offsetSeconds;
        codes = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(codesFile));
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop() { listener.Close(); }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath.Trim('/');
            string body;
            if (path == "time")
            {
                body = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + offset).ToString();
            }
            else if (path == "promo")
            {
                string code = context.Request.QueryString["code"] ?? string.Empty;
                body = codes.TryGetValue(code, out var rewards) ? rewards.GetRawText() : "{}";
            }
            else
            {
                context.Response.StatusCode = 404;
                body = "not found";
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentLength64 = bytes.Length;
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public static void Main(string[] args)
    {
        int port = 8088;
        long offsetSeconds = 0;
        string codesFile = Path.Combine(AppContext.BaseDirectory, "promo.json");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--offset") offsetSeconds = long.Parse(args[i + 1]);
            else if (args[i] == "--codes") codesFile = args[i + 1];
        }
        new GameServer(port, offsetSeconds, codesFile);
        Console.WriteLine("game server on http://127.0.0.1:" + port + "/ (time offset " + offsetSeconds + " s)");
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }
}
