// Stand-in for the Unity engine's WWW and WWWForm: real HTTP, every request sent to the UNITY_WWW_BASE server with its own path and query, written for this project's scripts.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    /// <summary>
    /// Each WWW starts its request in the constructor and returns at once. Send stores the body or
    /// error and only then sets the volatile done flag, which every getter checks before giving
    /// more than empty values. A static in-flight count lets a stepped clock wait for replies.
    /// WWWForm joins URL-encoded fields with '&amp;' into a form-encoded POST body.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient _client = new HttpClient(new SocketsHttpHandler { UseProxy = false });

        volatile bool _done;
        string _error;
        byte[] _bytes = new byte[0];
        Texture2D _texture;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            string error;
            Uri target = Target(url, out error);
            if (error != null) { _error = error; _done = true; return; }
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (h.Key == "Content-Type")
                        request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                    else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            _ = Send(request);
        }

        /// <summary>Offline fails at once; with UNITY_WWW_BASE set the request goes there, else only loopback addresses are allowed.</summary>
        static Uri Target(string url, out string error)
        {
            error = null;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { error = "<url> malformed"; return null; }
            if (Application.internetReachability == NetworkReachability.NotReachable) { error = "Cannot resolve destination host"; return null; }
            string baseUrl = Environment.GetEnvironmentVariable("UNITY_WWW_BASE");
            if (!string.IsNullOrEmpty(baseUrl))
            {
                Uri b = new Uri(baseUrl);
                return new UriBuilder(uri) { Scheme = b.Scheme, Host = b.Host, Port = b.Port }.Uri;
            }
            if (!uri.IsLoopback) { error = "Cannot resolve destination host (UNITY_WWW_BASE not set)"; return null; }
            return uri;
        }

        /// <summary>Stand-in only: requests sent and not yet answered, so a stepped clock can wait for real replies.</summary>
        public static int InFlight { get { return _inFlight; } }
        static int _inFlight;

        async Task Send(HttpRequestMessage request)
        {
            System.Threading.Interlocked.Increment(ref _inFlight);
            try
            {
                using (HttpResponseMessage response = await _client.SendAsync(request).ConfigureAwait(false))
                {
                    _bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { _error = e.Message; }
            _done = true;
            System.Threading.Interlocked.Decrement(ref _inFlight);
        }

        public bool isDone { get { return _done; } }
        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
        public string text { get { return _done ? Encoding.UTF8.GetString(_bytes) : ""; } }
        public Texture2D texture
        {
            get
            {
                if (_texture == null && _done) { _texture = new Texture2D(2, 2); _texture.LoadImage(bytes); }
                return _texture;
            }
        }

        public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s); }
    }

    public sealed class WWWForm
    {
        readonly StringBuilder _body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (_body.Length > 0) _body.Append('&');
            _body.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value));
        }
        internal byte[] data { get { return Encoding.UTF8.GetBytes(_body.ToString()); } }
    }
}
