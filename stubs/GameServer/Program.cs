// A plain stand-in for the game's server: it does no game logic. It serves
// GET /server.dat over plain HTTP and, on a WebSocket upgrade, answers JSON
// messages by the rules in a script file ("on CMD[:SUB] reply JSON",
// "on CMD[:SUB]#N reply JSON" for the N-th such message only,
// "send JSON", "after SECONDS send JSON"). Every line sent and received is
// printed to standard output.
//
// Usage: dotnet run --project stubs/GameServer -- PORT SCRIPTFILE
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

static class Program
{
    /// <summary>
    /// Parsed from the first argument. It is also written into the /server.dat body, so the client
    /// is sent back to this same listener.
    /// </summary>
    static int port;
    /// <summary>
    /// Keyed "CMD", "CMD:SUB", optionally followed by "#N". Each key holds the JSON replies in
    /// script order, and a repeated rule for the same key appends to its list.
    /// </summary>
    static readonly Dictionary<string, List<string>> replies = new Dictionary<string, List<string>>();
    /// <summary>
    /// Sent in script order to each client right after its handshake, before anything is received.
    /// </summary>
    static readonly List<string> onConnect = new List<string>();
    /// <summary>
    /// Counts the messages per key. As a static, it keeps counting across all connections, so a
    /// "#N" rule fires once per server run.
    /// </summary>
    static readonly Dictionary<string, int> received = new Dictionary<string, int>();
    /// <summary>
    /// Each entry is timed from every client's connect, not from the server's start.
    /// </summary>
    static readonly List<(double Seconds, string Json)> delayed = new List<(double, string)>();

    static int Main(string[] args)
    {
        // AutoFlush puts each logged line on standard output at once, even when the output is
        // piped.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        // Usage and script errors exit with code 2 through Fail. A listen failure exits with 1,
        // and a normal stop exits with 0.
        if (args.Length != 2 || !int.TryParse(args[0], out port) || port < 1 || port > 65535)
            return Fail("usage: GameServer PORT SCRIPTFILE  (PORT is 1-65535)");
        if (!File.Exists(args[1]))
            return Fail("script file not found: " + args[1]);
        string[] lines = File.ReadAllLines(args[1]);
        for (int i = 0; i < lines.Length; i++)
        {
            // Lines are trimmed before parsing. The first bad line stops start-up and is reported
            // with its 1-based index in the script.
            string error = ParseLine(lines[i].Trim());
            if (error != null)
                return Fail($"{args[1]}:{i + 1}: {error}: {lines[i].Trim()}");
        }

        var cts = new CancellationTokenSource();
        // Loopback only, so the server is unreachable from other machines.
        var listener = new TcpListener(IPAddress.Loopback, port);
        // Setting e.Cancel keeps the process alive on Ctrl+C. Stopping the listener makes the
        // blocked AcceptTcpClient throw, and the filter below turns that into a break.
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; cts.Cancel(); listener.Stop(); };
        try { listener.Start(); }
        catch (SocketException e) { Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + e.Message); return 1; }
        Console.WriteLine("listening on 127.0.0.1:" + port);
        while (!cts.IsCancellationRequested)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) when (cts.IsCancellationRequested) { break; }
            catch (SocketException) { continue; }
            // Each client runs on its own pool task, so a long WebSocket session does not block
            // further accepts.
            _ = Task.Run(() => Handle(client, cts.Token));
        }
        Console.WriteLine("stopped");
        return 0;
    }

    static int Fail(string message)
    {
        Console.Error.WriteLine("GameServer: " + message);
        return 2;
    }

    // Returns null when the line is fine (or blank / a comment), else an error text.
    static string ParseLine(string line)
    {
        if (line.Length == 0 || line.StartsWith("#")) return null;
        // A null separator splits on whitespace. The limit of 4 keeps a JSON value containing
        // spaces whole in p[3]: "on 3:2#2 reply {"a": 1}" gives on, 3:2#2, reply and {"a": 1}.
        string[] p = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
        string json;
        if (p[0] == "on" && p.Length == 4 && p[2] == "reply")
        {
            string[] nth = p[1].Split('#');
            string[] key = nth[0].Split(':');
            int sub = 0, n = 0;
            if (key.Length > 2 || !int.TryParse(key[0], out int cmd) || (key.Length == 2 && !int.TryParse(key[1], out sub)))
                return "bad CMD or CMD:SUB";
            if (nth.Length > 2 || (nth.Length == 2 && (!int.TryParse(nth[1], out n) || n < 1)))
                return "bad #N";
            if ((json = CheckJson(p[3])) == null) return "bad JSON";
            // The key is rebuilt from the parsed numbers, so "03:2" and "3:2" share one key.
            string k = (key.Length == 2 ? cmd + ":" + sub : cmd.ToString()) + (nth.Length == 2 ? "#" + n : "");
            if (!replies.TryGetValue(k, out var list)) replies[k] = list = new List<string>();
            list.Add(json);
            return null;
        }
        if (p[0] == "send" && p.Length >= 2)
        {
            // Skips the four letters of "send". CheckJson trims the whitespace that follows.
            if ((json = CheckJson(line.Substring(4))) == null) return "bad JSON";
            onConnect.Add(json);
            return null;
        }
        if (p[0] == "after" && p.Length == 4 && p[2] == "send")
        {
            // The invariant culture makes "0.5" parse the same under any locale.
            if (!double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double secs) || secs < 0)
                return "bad SECONDS";
            if ((json = CheckJson(p[3])) == null) return "bad JSON";
            delayed.Add((secs, json));
            return null;
        }
        return "expected 'on CMD[:SUB] reply JSON', 'send JSON' or 'after SECONDS send JSON'";
    }

    static string CheckJson(string text)
    {
        text = text.Trim();
        // Returns the trimmed text only when it parses as JSON. The parsed document is only a
        // check and is disposed at once.
        try { using (JsonDocument.Parse(text)) return text; }
        catch (JsonException) { return null; }
    }

    static async Task Handle(TcpClient client, CancellationToken stop)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                string head = ReadHead(stream);
                if (head == null) return;
                string[] lines = head.Split("\r\n");
                string[] request = lines[0].Split(' ');
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string l in lines)
                {
                    int colon = l.IndexOf(':');
                    if (colon > 0) headers[l.Substring(0, colon).Trim()] = l.Substring(colon + 1).Trim();
                }
                // Anything but GET gets 405. An upgrade needs both the Upgrade header and a key,
                // and the path match ignores any query string.
                if (request.Length < 2 || request[0] != "GET")
                    WriteHttp(stream, "405 Method Not Allowed", "text/plain", "method not allowed\n");
                else if (headers.TryGetValue("Upgrade", out string up) && up.Equals("websocket", StringComparison.OrdinalIgnoreCase)
                         && headers.TryGetValue("Sec-WebSocket-Key", out string key))
                    await RunWebSocket(stream, key, stop);
                else if (request[1].Split('?')[0] == "/server.dat")
                {
                    Console.WriteLine("http GET /server.dat");
                    WriteHttp(stream, "200 OK", "application/json", "{\"ip_data\":[{\"ip\":\"127.0.0.1\",\"port\":" + port + "}]}");
                }
                else
                {
                    Console.WriteLine("http GET " + request[1] + " -> 404");
                    WriteHttp(stream, "404 Not Found", "text/plain", "not found\n");
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is WebSocketException || e is OperationCanceledException || e is ObjectDisposedException) { }
        }
    }

    // Reads the request head byte by byte, so nothing after the blank line is consumed.
    static string ReadHead(Stream stream)
    {
        var bytes = new List<byte>();
        // A head over 64 KiB, or a connection that ends before the blank line, gives null, and the
        // connection closes without a reply.
        while (bytes.Count < 65536)
        {
            int b = stream.ReadByte();
            if (b < 0) return null;
            bytes.Add((byte)b);
            int n = bytes.Count;
            if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n')
                return Encoding.ASCII.GetString(bytes.ToArray(), 0, n - 4);
        }
        return null;
    }

    static void WriteHttp(Stream stream, string status, string type, string body)
    {
        byte[] data = Encoding.UTF8.GetBytes(body);
        string head = $"HTTP/1.1 {status}\r\nContent-Type: {type}\r\nContent-Length: {data.Length}\r\nConnection: close\r\n\r\n";
        stream.Write(Encoding.ASCII.GetBytes(head));
        stream.Write(data);
        stream.Flush();
    }

    static async Task RunWebSocket(Stream stream, string key, CancellationToken stop)
    {
        // The RFC 6455 handshake: SHA-1 of the client's key joined with the fixed WebSocket GUID,
        // base64-encoded.
        string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n"));
        stream.Flush();
        using WebSocket ws = WebSocket.CreateFromStream(stream, isServer: true, subProtocol: null, keepAliveInterval: TimeSpan.FromSeconds(30));
        // Cancelled when the server stops, or in the finally below when this connection ends. This
        // cancellation also ends the delayed sends still waiting.
        using var conn = CancellationTokenSource.CreateLinkedTokenSource(stop);
        // WebSocket allows only one send at a time. The reply loop, the delayed tasks and the
        // close handshake all take this lock.
        var sendLock = new SemaphoreSlim(1, 1);
        async Task Send(string json)
        {
            await sendLock.WaitAsync(conn.Token);
            try
            {
                Console.WriteLine("send: " + json);
                await ws.SendAsync(Encoding.UTF8.GetBytes(json), WebSocketMessageType.Text, true, conn.Token);
            }
            finally { sendLock.Release(); }
        }
        Console.WriteLine("client connected");
        try
        {
            foreach (string json in onConnect) await Send(json);
            // Every delayed send starts its own timer at connect, so "after 1" and "after 2" fire
            // about one second apart.
            foreach (var (secs, json) in delayed)
                _ = Task.Run(async () =>
                {
                    // A cancelled wait, or a send to a socket that has already closed, is dropped
                    // silently.
                    try { await Task.Delay(TimeSpan.FromSeconds(secs), conn.Token); await Send(json); }
                    catch (Exception) { }
                });
            var buffer = new byte[8192];
            var message = new MemoryStream();
            while (ws.State == WebSocketState.Open)
            {
                WebSocketReceiveResult r = await ws.ReceiveAsync(buffer, conn.Token);
                // Answers the client's close under the send lock, so it cannot interleave with a
                // pending send.
                if (r.MessageType == WebSocketMessageType.Close)
                {
                    await sendLock.WaitAsync(conn.Token);
                    try { await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", conn.Token); }
                    finally { sendLock.Release(); }
                    break;
                }
                // Fragments gather until EndOfMessage. Binary frames are decoded as UTF-8 text
                // like any other message.
                message.Write(buffer, 0, r.Count);
                if (!r.EndOfMessage) continue;
                // GetBuffer avoids a copy. Only the first Length bytes are valid, and SetLength(0)
                // then reuses the same buffer for the next message.
                string text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
                message.SetLength(0);
                Console.WriteLine("recv: " + text);
                // Replies are awaited one by one, so they leave in script order.
                foreach (string json in RepliesFor(text)) await Send(json);
            }
        }
        finally
        {
            conn.Cancel();
            Console.WriteLine("client closed");
        }
    }

    /// <summary>
    /// Example: the second {"cmd":3,"subcmd":2} raises the "3:2" count to 2 and tries "3:2#2", then
    /// "3:2". Only if neither exists does it count under "3" and try "3#N", then "3". A matched
    /// "3:2" leaves the "3" count untouched.
    /// </summary>
    static IEnumerable<string> RepliesFor(string text)
    {
        int? cmd = null, sub = null;
        try
        {
            using JsonDocument doc = JsonDocument.Parse(text);
            // Non-object JSON, unparsable text, or a missing or non-integer cmd all get no reply.
            if (doc.RootElement.ValueKind != JsonValueKind.Object) return Array.Empty<string>();
            if (doc.RootElement.TryGetProperty("cmd", out JsonElement c)) cmd = AsInt(c);
            if (doc.RootElement.TryGetProperty("subcmd", out JsonElement s)) sub = AsInt(s);
        }
        catch (JsonException) { return Array.Empty<string>(); }
        if (cmd == null) return Array.Empty<string>();
        foreach (string k in sub != null ? new[] { cmd + ":" + sub, cmd.ToString() } : new[] { cmd.ToString() })
        {
            received[k] = received.TryGetValue(k, out int n) ? n + 1 : 1;
            if (replies.TryGetValue(k + "#" + received[k], out var nth)) return nth;
            if (replies.TryGetValue(k, out var all)) return all;
        }
        return Array.Empty<string>();
    }

    // Accepts 3 or "3".
    static int? AsInt(JsonElement e)
    {
        // 3 and "3" both give 3. 3.5, true or a number beyond int give null, so that field is
        // treated as absent.
        if (e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int n)) return n;
        if (e.ValueKind == JsonValueKind.String && int.TryParse(e.GetString(), out n)) return n;
        return null;
    }
}
