// Stand-in for the engine's web requests (UnityEngine.Networking): a real HTTP GET through HttpClient.
using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Dispose does nothing in this stub, while Unity's releases the request's native memory and
    /// its handlers.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        readonly string url;
        Task task;

        /// <summary>Seconds; 0 waits for ever.</summary>
        public int timeout;
        public DownloadHandler downloadHandler { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        internal UnityWebRequest(string url, DownloadHandler handler) { this.url = url; downloadHandler = handler; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandler());

        public AsyncOperation SendWebRequest()
        {
            task = Run();
            return new AsyncOperation(() => task.IsCompleted);
        }

        async Task Run()
        {
            using var cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            try
            {
                using HttpResponseMessage response = await http.GetAsync(url, cts.Token);
                byte[] data = await response.Content.ReadAsByteArrayAsync(cts.Token);
                if (!response.IsSuccessStatusCode)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    return;
                }
                downloadHandler.Receive(data);
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is OperationCanceledException ? "Request timeout" : e.Message;
            }
        }

        public void Dispose() { }
    }

    public class DownloadHandler
    {
        byte[] data = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
        internal virtual void Receive(byte[] bytes) => data = bytes;
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }

        internal override void Receive(byte[] bytes)
        {
            base.Receive(bytes);
            texture = Texture2D.Decode(bytes);
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, new DownloadHandlerTexture());
    }
}
