// Headless stand-in for the game engine's WWW and WWWForm: a real HTTP request on a background task; WWW_HOST_MAP redirects hosts.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        internal readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();

        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));

        internal HttpContent ToContent()
        {
            if (files.Count == 0) return new FormUrlEncodedContent(fields);
            var m = new MultipartFormDataContent();
            foreach (var f in fields) m.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files)
            {
                var c = new ByteArrayContent(f.data ?? new byte[0]);
                c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
                m.Add(c, f.name, f.file);
            }
            return m;
        }
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        public static int Pending;
        volatile bool _done;
        byte[] _bytes = new byte[0];
        string _error;
        Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();

        public string url { get; private set; }
        public bool isDone => _done;
        public string text => _done ? Encoding.UTF8.GetString(_bytes) : "";

        public WWW(string url, WWWForm form) { Start(url, HttpMethod.Post, form?.ToContent() ?? new ByteArrayContent(new byte[0])); }

        void Start(string address, HttpMethod method, HttpContent content)
        {
            url = address;
            System.Threading.Interlocked.Increment(ref Pending);
            Task.Run(async () =>
            {
                try
                {
                    var req = new HttpRequestMessage(method, MapHost(address)) { Content = content };
                    using (var resp = await _client.SendAsync(req).ConfigureAwait(false))
                    {
                        _bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        foreach (var h in resp.Headers) _responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        foreach (var h in resp.Content.Headers) _responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        if (!resp.IsSuccessStatusCode) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    _bytes = new byte[0];
                    _error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
                }
                finally { _done = true; System.Threading.Interlocked.Decrement(ref Pending); }
            });
        }

        // WWW_HOST_MAP: "name=host:port,other=host:port" sends requests for `name` to host:port; a name or target
        // may carry its scheme ("https://name=http://host:port").
        internal static string MapHost(string address)
        {
            string map = Environment.GetEnvironmentVariable("WWW_HOST_MAP");
            if (string.IsNullOrEmpty(map) || !Uri.TryCreate(address, UriKind.Absolute, out Uri u)) return address;
            foreach (string pair in map.Split(','))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                string name = pair.Substring(0, eq).Trim();
                if (!string.Equals(name, u.Host, StringComparison.OrdinalIgnoreCase) && !string.Equals(name, u.Scheme + "://" + u.Host, StringComparison.OrdinalIgnoreCase)) continue;
                string target = pair.Substring(eq + 1).Trim();
                var b = new UriBuilder(u);
                int scheme = target.IndexOf("://");
                if (scheme > 0) { b.Scheme = target.Substring(0, scheme); target = target.Substring(scheme + 3); }
                int colon = target.LastIndexOf(':');
                if (colon > 0 && int.TryParse(target.Substring(colon + 1), out int port)) { b.Host = target.Substring(0, colon); b.Port = port; }
                else { b.Host = target; b.Port = -1; }
                return b.Uri.ToString();
            }
            return address;
        }

        /// <summary>
        /// Dispose does nothing here, so a running request goes on to completion, where the
        /// engine's WWW stops a download that is still in progress.
        /// </summary>
        public void Dispose() { }
    }
}
