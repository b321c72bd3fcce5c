// Stand-in for Unity's WWW and Ping: WWW hands on to HttpClient, Ping to System.Net.NetworkInformation.Ping; both
// finish in the background and are read on the main thread.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool done;
        public string url { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress jumps from 0 to 1 here, while Unity's WWW reports the download as it goes.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public override bool keepWaiting { get { return !done; } }

        public WWW(string url)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage r = await client.GetAsync(url))
                    {
                        bytes = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e) { error = e.InnerException?.Message ?? e.Message; }
                done = true;
            });
        }
        /// <summary>
        /// Dispose does nothing here, so the request keeps running, whereas Unity's WWW aborts an
        /// ongoing download.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class Ping
    {
        volatile bool done;
        int ms = -1;
        public string ip { get; private set; }
        public bool isDone { get { return done; } }
        public int time { get { return ms; } }

        public Ping(string address)
        {
            ip = address;
            Task.Run(() =>
            {
                try
                {
                    using (var p = new System.Net.NetworkInformation.Ping())
                    {
                        var reply = p.Send(address, 2000);
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success) ms = (int)reply.RoundtripTime;
                    }
                }
                catch (Exception) { }
                done = true;
            });
        }
        public void DestroyPing() { }
    }
}

namespace UnityEngine.Networking
{
    // The namespace that scripts import; its classes are not called yet.
    internal static class Unused { }
}
