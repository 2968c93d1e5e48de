// Replacement for the web host that GiftCodeManager asks for a gift code's reward (GET
// <host>/raw/<code>): a small HTTP server on 127.0.0.1. It answers a code with that code's entry
// in a JSON file of codes, {"CODE": {"UDID": "", "Diamond": 100, "Fighter": ["NAME"]}, ...}, read
// afresh on each request; an unknown code gets 404 with a plain-text error page, as a web host
// answers. Usage: GiftCodeServer CODES_FILE [PORT]; PORT 0 (the default) takes any free port.
// The chosen port is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public sealed class GiftCodeServer : IDisposable
{
    readonly TcpListener listener;
    readonly string codesFile;

    public int Port { get; }

    GiftCodeServer(string codesFile, int port)
    {
        this.codesFile = codesFile;
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(AcceptLoop);
    }

    /// <summary>Starts answering on 127.0.0.1 at the port (0 = any free port).</summary>
    public static GiftCodeServer Start(string codesFile, int port)
    {
        return new GiftCodeServer(codesFile, port);
    }

    public void Dispose()
    {
        listener.Stop();
    }

    async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Serve(client));
        }
    }

    void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string requestLine = reader.ReadLine();
            if (requestLine == null) return;
            string line;
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
            {
            }
            string[] parts = requestLine.Split(' ');
            string path = parts.Length > 1 ? parts[1] : "";
            string body = null;
            if (parts[0] == "GET" && path.StartsWith("/raw/"))
            {
                body = Lookup(Uri.UnescapeDataString(path.Substring("/raw/".Length)));
            }
            int status = body != null ? 200 : 404;
            Console.WriteLine("[GiftCodeServer] " + requestLine + " -> " + status);
            byte[] content = Encoding.UTF8.GetBytes(body ?? "Not Found");
            string head = "HTTP/1.1 " + (status == 200 ? "200 OK" : "404 Not Found") + "\r\n"
                + "Content-Type: " + (status == 200 ? "application/json" : "text/plain") + "; charset=utf-8\r\n"
                + "Content-Length: " + content.Length + "\r\n"
                + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
        }
    }

    /// <summary>The code's entry as JSON text, or null when the file does not hold the code.</summary>
    string Lookup(string code)
    {
        using (JsonDocument codes = JsonDocument.Parse(File.ReadAllText(codesFile)))
        {
            return codes.RootElement.TryGetProperty(code, out JsonElement reward) ? reward.GetRawText() : null;
        }
    }

    public static int Main(string[] args)
    {
        if (args.Length < 1 || !File.Exists(args[0]))
        {
            Console.Error.WriteLine("usage: GiftCodeServer CODES_FILE [PORT]   (PORT 0 = any free port)");
            return 1;
        }
        GiftCodeServer server = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
        Console.WriteLine("[GiftCodeServer] listening on http://127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
