// Stand-in for UnityEngine.Networking.UnityWebRequest (Unity engine): a real HTTP request made
// with HttpClient on a background task. The environment variable WEB_HOST_MAP
// ("https://host=http://127.0.0.1:PORT", comma separated) swaps a URL prefix the code names for
// another; nothing else changes the URL. isDone (and the returned operation) turn true when the
// request has ended; a request that reaches no server sets isNetworkError and error, an HTTP error
// status sets isHttpError and error, as in Unity.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient();

        readonly string url;
        readonly HttpMethod method;
        UnityWebRequestAsyncOperation operation;
        volatile bool done;
        bool networkError;
        string errorText;

        UnityWebRequest(string url, HttpMethod method, DownloadHandler downloadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, HttpMethod.Get, new DownloadHandler());
        }

        public DownloadHandler downloadHandler { get; }

        /// <summary>True once the request has ended, with an answer or with an error.</summary>
        public bool isDone => done;

        public bool isNetworkError => done && networkError;

        public bool isHttpError => done && !networkError && errorText != null;

        public string error => done ? errorText : null;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            operation = new UnityWebRequestAsyncOperation();
            string target = MapUrl(url);
            Task.Run(() => Send(target));
            return operation;
        }

        async Task Send(string target)
        {
            try
            {
                using (HttpRequestMessage message = new HttpRequestMessage(method, target))
                using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    downloadHandler.data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    int code = (int)response.StatusCode;
                    if (code >= 400)
                    {
                        errorText = "HTTP/" + response.Version.ToString(2) + " " + code + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (HttpRequestException e)
            {
                Fail(e.InnerException is SocketException s && s.SocketErrorCode == SocketError.HostNotFound
                    ? "Cannot resolve destination host"
                    : "Cannot connect to destination host");
            }
            catch (TaskCanceledException)
            {
                Fail("Request timeout");
            }
            catch (Exception e)
            {
                Fail(e.Message);
            }
            finally
            {
                done = true;
                operation.Complete();
            }
        }

        void Fail(string message)
        {
            networkError = true;
            errorText = message;
        }

        /// <summary>Applies WEB_HOST_MAP: the longest listed prefix that starts the URL is replaced by
        /// its mapped prefix.</summary>
        static string MapUrl(string url)
        {
            string map = Environment.GetEnvironmentVariable("WEB_HOST_MAP");
            if (string.IsNullOrEmpty(map)) return url;
            string from = null;
            string to = null;
            foreach (string entry in map.Split(','))
            {
                int eq = entry.IndexOf('=');
                if (eq <= 0) continue;
                string prefix = entry.Substring(0, eq).Trim();
                if (prefix.Length == 0 || !url.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) continue;
                if (from != null && from.Length >= prefix.Length) continue;
                from = prefix;
                to = entry.Substring(eq + 1).Trim();
            }
            return from == null ? url : to + url.Substring(from.Length);
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation()
        {
        }
    }

    public class DownloadHandler
    {
        internal DownloadHandler()
        {
        }

        internal byte[] data;

        /// <summary>The body received, read as UTF-8 text.</summary>
        public string text => data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
    }
}
