// Stand-in for Unity's UnityWebRequest: really fetches http(s) (HttpClient on a background task) and file:// URLs;
// the answer is handed over on the main thread at the end of the frame in which it arrived, when isDone turns true.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError
        }

        public const string kHttpVerbGET = "GET";

        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        private CancellationTokenSource cancel;
        private Task<Answer> pending;
        private UnityWebRequestAsyncOperation operation;
        private bool aborted;

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool isDone { get; private set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public UnityWebRequest()
        {
            method = kHttpVerbGET;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            }
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            pending = Fetch(cancel.Token);
            Host.OnFrame += Poll;
            return operation;
        }

        public void Abort()
        {
            aborted = true;
            cancel?.Cancel();
        }

        /// <summary>
        /// Leaves the download and upload handlers alone, unlike Unity, which by default also
        /// disposes them here.
        /// </summary>
        public void Dispose()
        {
            Abort();
            Host.OnFrame -= Poll;
        }

        // Main thread, once a frame: hands the answer over when it has arrived. A frame on a device lasts its
        // unscaled delta time, so the wait for the answer is allowed that much real time per frame.
        private void Poll()
        {
            if (!pending.Wait(TimeSpan.FromSeconds(Time.unscaledDeltaTime)))
            {
                return;
            }
            Host.OnFrame -= Poll;
            Answer a = pending.Result;
            responseCode = a.code;
            error = a.error;
            result = a.error == null ? Result.Success : a.code >= 400 ? Result.ProtocolError : Result.ConnectionError;
            if (a.error == null || a.code >= 400)
            {
                downloadHandler?.Receive(a.body);
            }
            isDone = true;
            operation.Complete();
        }

        private async Task<Answer> Fetch(CancellationToken token)
        {
            Answer a = new Answer();
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    a.body = await File.ReadAllBytesAsync(uri.LocalPath, token);
                    a.code = 200;
                    return a;
                }
                using (HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), uri))
                {
                    if (uploadHandler != null)
                    {
                        message.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                        if (uploadHandler.contentType != null)
                        {
                            message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                        }
                    }
                    using (HttpResponseMessage response = await client.SendAsync(message, token))
                    {
                        a.code = (long)response.StatusCode;
                        a.body = await response.Content.ReadAsByteArrayAsync(token);
                        if (a.code >= 400)
                        {
                            a.error = "HTTP/1.1 " + a.code + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                a.error = aborted ? "Request aborted" : "Request timeout";
            }
            catch (Exception)
            {
                a.error = "Cannot connect to destination host";
            }
            return a;
        }

        private sealed class Answer
        {
            public long code;
            public byte[] body;
            public string error;
        }
    }
}
