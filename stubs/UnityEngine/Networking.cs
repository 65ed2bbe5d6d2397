// Stand-in for Unity's web requests (UnityEngine.Networking.UnityWebRequest and WWW): real HTTP,
// completing on a later frame once the reply has come in.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler { internal byte[] bytes; }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) => bytes = data; }
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
    }
    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone => task.IsCompleted;
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public int timeout { get; set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public bool isDone { get; private set; }
        readonly HttpRequestMessage message;

        public UnityWebRequest(string url, string method = "GET")
        {
            this.url = url;
            this.method = method;
            message = new HttpRequestMessage(new HttpMethod(method), url);
        }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url) { downloadHandler = new DownloadHandlerBuffer() };
        public void SetRequestHeader(string name, string value)
        {
            if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = value;
            else message.Headers.TryAddWithoutValidation(name, value);
        }
        string contentType;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { task = Send() };
            Engine.pending.Add(() => op.task.IsCompleted);
            return op;
        }

        async Task Send()
        {
            try
            {
                if (uploadHandler != null)
                {
                    message.Content = new ByteArrayContent(uploadHandler.bytes);
                    if (contentType != null) message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                }
                // A timeout of 0 here means 30 seconds, while Unity's UnityWebRequest applies no
                // timeout when it is 0.
                using var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : TimeSpan.FromSeconds(30));
                var reply = await client.SendAsync(message, cts.Token);
                responseCode = (long)reply.StatusCode;
                var body = await reply.Content.ReadAsByteArrayAsync();
                if (downloadHandler != null) downloadHandler.data = body;
                if (responseCode >= 400) error = "HTTP/1.1 " + responseCode;
            }
            catch (TaskCanceledException) { isNetworkError = true; error = "Request timeout"; }
            catch (Exception e) { isNetworkError = true; error = e.Message; }
            isDone = true;
        }

        public void Dispose() => message.Dispose();
    }
}

namespace UnityEngine
{
    public enum AudioType { UNKNOWN, MPEG, WAV, OGGVORBIS }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest request;
        readonly Networking.UnityWebRequestAsyncOperation op;
        public WWW(string url)
        {
            this.url = url;
            request = Networking.UnityWebRequest.Get(url);
            op = request.SendWebRequest();
        }
        public string url { get; }
        public bool isDone => op.isDone;
        public override bool keepWaiting => !isDone;
        public string error => isDone ? request.error : null;
        public byte[] bytes => request.downloadHandler.data;
        public string text => request.downloadHandler.text;
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(1, 1) { name = url };
                t.LoadImage(bytes);
                return t;
            }
        }
        /// <summary>
        /// All three arguments and the downloaded bytes are ignored: the clip carries only the URL
        /// as its name and holds no sound, unlike Unity, which decodes the reply.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType type) => new AudioClip { name = url };
        public AudioClip GetAudioClip() => GetAudioClip(false, false, AudioType.UNKNOWN);
        public void Dispose() => request.Dispose();
    }
}
