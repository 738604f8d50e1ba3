// Stand-in for Unity's networking (UnityWebRequest): the request is sent synchronously over
// HttpClient inside SendWebRequest, so frame runs stay deterministic.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError,
        }

        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        readonly string url;
        readonly string method;
        readonly List<KeyValuePair<string, string>> form;

        public int timeout = 5;
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }

        UnityWebRequest(string url, string method, List<KeyValuePair<string, string>> form)
        {
            this.url = url;
            this.method = method;
            this.form = form;
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST", formData.fields);
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", null);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (form != null)
            {
                message.Content = new FormUrlEncodedContent(form);
            }
            using (var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 5)))
            {
                try
                {
                    using (HttpResponseMessage response = client.Send(message, cancel.Token))
                    {
                        responseCode = (long)response.StatusCode;
                        downloadHandler.text = response.Content.ReadAsStringAsync(cancel.Token).GetAwaiter().GetResult();
                        result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                        if (result != Result.Success)
                        {
                            error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
                {
                    result = Result.ConnectionError;
                    error = e is OperationCanceledException ? "Request timeout" : e.Message;
                }
            }
            message.Dispose();
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        protected internal override bool IsDoneCore()
        {
            return true;
        }
    }
}
