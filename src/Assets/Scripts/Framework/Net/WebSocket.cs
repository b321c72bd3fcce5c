/*
 * Wraps ClientWebSocket for Unity's main thread. Connect is a coroutine that yields each frame
 * until the handshake ends, then starts a background receive loop that fills one queue for text
 * messages and one for the rest. RecvString and Recv dequeue without waiting and return null when
 * nothing has arrived. Sends are chained one after another on mSending. Any failure lands in
 * mError, which callers read through error.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

// The WebSocket client under SocketMessenger: connects, sends text and bytes in order, and queues what it receives
// until Poll reads it on the main thread. A failure or the server's close sets error.
public class WebSocket
{
    private readonly Uri mUrl;
    private readonly ClientWebSocket mSocket = new ClientWebSocket();
    private readonly ConcurrentQueue<string> mTexts = new ConcurrentQueue<string>();
    private readonly ConcurrentQueue<byte[]> mBytes = new ConcurrentQueue<byte[]>();
    /// <summary>
    /// The tail of the send chain: each Send appends to it, so a message starts only after the
    /// previous one has finished.
    /// </summary>
    private Task mSending = Task.CompletedTask;
    /// <summary>
    /// Written from pool threads and read from the main thread, hence volatile.
    /// </summary>
    private volatile string mError;

    public WebSocket(Uri url)
    {
        mUrl = url;
    }

    public string error { get { return mError; } }

    public IEnumerator Connect()
    {
        Task task = mSocket.ConnectAsync(mUrl, CancellationToken.None);
        while (!task.IsCompleted)
        {
            yield return null;
        }
        // A completed task that left the socket unopened still counts as a failure.
        if (task.IsFaulted || mSocket.State != WebSocketState.Open)
        {
            mError = task.Exception != null ? task.Exception.GetBaseException().Message : "connect failed";
            yield break;
        }
        Task.Run(Receive);
    }

    private async Task Receive()
    {
        // Messages longer than the 64 KiB buffer arrive in several reads, which are collected in
        // the stream until EndOfMessage.
        byte[] buffer = new byte[64 * 1024];
        try
        {
            while (mSocket.State == WebSocketState.Open)
            {
                var message = new System.IO.MemoryStream();
                WebSocketReceiveResult result;
                do
                {
                    result = await mSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    message.Write(buffer, 0, result.Count);
                }
                while (!result.EndOfMessage && result.MessageType != WebSocketMessageType.Close);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    mError = "closed by the server";
                    return;
                }
                if (result.MessageType == WebSocketMessageType.Text)
                {
                    mTexts.Enqueue(Encoding.UTF8.GetString(message.ToArray()));
                }
                else
                {
                    mBytes.Enqueue(message.ToArray());
                }
            }
        }
        catch (Exception e)
        {
            // Any exception ends the loop, and nothing restarts it.
            mError = e.GetBaseException().Message;
        }
    }

    private void Send(byte[] data, WebSocketMessageType type)
    {
        // The lock keeps two threads from reading the same tail and forking the chain.
        lock (mSocket)
        {
            mSending = mSending.ContinueWith(_ =>
            {
                try
                {
                    // Waiting inside the continuation holds the chain until this send completes,
                    // since ClientWebSocket allows only one send in flight at a time. A failed
                    // send is recorded and the chain goes on.
                    mSocket.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).Wait();
                }
                catch (Exception e)
                {
                    mError = e.GetBaseException().Message;
                }
            });
        }
    }

    public void SendString(string text)
    {
        Send(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text);
    }

    public string RecvString()
    {
        string text;
        return mTexts.TryDequeue(out text) ? text : null;
    }

    public void Send(byte[] data)
    {
        Send(data, WebSocketMessageType.Binary);
    }

    public byte[] Recv()
    {
        byte[] data;
        return mBytes.TryDequeue(out data) ? data : null;
    }

    public void Close()
    {
        try
        {
            if (mSocket.State == WebSocketState.Open)
            {
                // Gives the closing handshake up to one second, then aborts; errors here are
                // ignored.
                mSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).Wait(1000);
            }
            mSocket.Abort();
        }
        catch (Exception)
        {
        }
    }
}
