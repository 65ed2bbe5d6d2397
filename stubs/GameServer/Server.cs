// Stand-in for the game's server: HTTP on 127.0.0.1 answering every path MNetManager posts to from a
// per-user state in memory (Game.cs), plus its own /static/blank.png and /static/silent.wav.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer;

public static class Server
{
    /// <summary>Added to the server's clock when it decides what day it is (tests may move days).</summary>
    public static TimeSpan ClockOffset = TimeSpan.Zero;

    /// <summary>How long a lottery chance or a won withdrawal chance stays open.</summary>
    public static TimeSpan LotteryLife = TimeSpan.FromMinutes(30);

    static readonly byte[] Png = MakePng();
    static readonly byte[] Wav = MakeWav();

    /// <summary>Listens on http://127.0.0.1:PORT/ (0 = a free port), each server with its own users.</summary>
    public static HttpListener Start(int port)
    {
        HttpListener listener;
        for (int tries = 0; ; tries++)
        {
            int tried = port;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                tried = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + tried + "/");
            // A free port found by the probe may be taken by another server before this one binds it.
            try { listener.Start(); port = tried; break; }
            catch (HttpListenerException) when (port == 0 && tries < 20) { listener.Close(); }
        }
        var game = new Game("http://127.0.0.1:" + port + "/static/");
        var loop = new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { break; }
                ThreadPool.QueueUserWorkItem(_ => Serve(game, ctx));
            }
        });
        loop.IsBackground = true;
        loop.Start();
        return listener;
    }

    /// <summary>The port a listener from Start listens on.</summary>
    public static int PortOf(HttpListener listener)
    {
        foreach (var p in listener.Prefixes) return new Uri(p).Port;
        return 0;
    }

    public static void Main(string[] args)
    {
        int port = 0;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
        var listener = Start(port);
        Console.Out.WriteLine("listening http://127.0.0.1:" + PortOf(listener));
        Console.Out.Flush();
        Thread.Sleep(Timeout.Infinite);
    }

    static void Serve(Game game, HttpListenerContext ctx)
    {
        var res = ctx.Response;
        try
        {
            string path = ctx.Request.Url.AbsolutePath;
            byte[] body;
            if (ctx.Request.HttpMethod == "GET" && path == "/static/blank.png") { body = Png; res.ContentType = "image/png"; }
            else if (ctx.Request.HttpMethod == "GET" && path == "/static/silent.wav") { body = Wav; res.ContentType = "audio/wav"; }
            else if (ctx.Request.HttpMethod == "POST")
            {
                string text;
                using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
                JsonData req = text.Trim().Length > 0 ? JsonMapper.ToObject(text) : null;
                body = Encoding.UTF8.GetBytes(game.Handle(path, req));
                res.ContentType = "application/json;charset=utf-8";
            }
            else { res.StatusCode = 404; body = Encoding.UTF8.GetBytes("not found"); }
            res.ContentLength64 = body.Length;
            res.OutputStream.Write(body, 0, body.Length);
        }
        catch (Exception e)
        {
            try { res.StatusCode = 500; res.OutputStream.Write(Encoding.UTF8.GetBytes(JsonMapper.ToJson(new { code = 500, msg = e.Message }))); }
            catch (Exception) { }
        }
        finally { try { res.Close(); } catch (Exception) { } }
    }

    // A 1x1 white RGBA PNG: signature, IHDR, IDAT (zlib of one filtered row), IEND.
    static byte[] MakePng()
    {
        var ms = new MemoryStream();
        ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        Chunk(ms, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(new byte[] { 0, 255, 255, 255, 255 });
        Chunk(ms, "IDAT", z.ToArray());
        Chunk(ms, "IEND", new byte[0]);
        return ms.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var td = new byte[4 + data.Length];
        Encoding.ASCII.GetBytes(type).CopyTo(td, 0);
        data.CopyTo(td, 4);
        BigEndian(s, (uint)data.Length);
        s.Write(td);
        BigEndian(s, Crc32(td));
    }

    static void BigEndian(Stream s, uint v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });

    static uint Crc32(byte[] data)
    {
        uint c = 0xFFFFFFFF;
        foreach (byte b in data)
        {
            c ^= b;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
        }
        return ~c;
    }

    // A 0.1 s silent WAV: PCM, mono, 8000 Hz, 8 bit (silence is 128).
    static byte[] MakeWav()
    {
        const int rate = 8000, n = 800;
        var ms = new MemoryStream();
        var w = new BinaryWriter(ms);
        w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + n); w.Write(Encoding.ASCII.GetBytes("WAVE"));
        w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16); w.Write((short)1); w.Write((short)1);
        w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8);
        w.Write(Encoding.ASCII.GetBytes("data")); w.Write(n);
        for (int i = 0; i < n; i++) w.Write((byte)128);
        w.Flush();
        return ms.ToArray();
    }
}
