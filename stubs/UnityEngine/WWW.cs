// Stand-in for the Unity engine's WWW download: fetches file:// and http(s) URLs (at once, with a
// short timeout); a coroutine that yields it resumes the next frame; not Unity's code.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly byte[] _bytes = Array.Empty<byte>();

        /// <summary>Fetches url: file:// (a query after '?' is ignored; a relative path is taken from
        /// the current folder) or http(s). On failure error says why and the content is empty.</summary>
        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = url.Substring("file://".Length);
                    int cut = path.IndexOfAny(new[] { '?', '#' });
                    if (cut >= 0)
                        path = path.Substring(0, cut);
                    path = Uri.UnescapeDataString(path);
                    if (File.Exists(path))
                        _bytes = File.ReadAllBytes(path);
                    else
                        error = "Couldn't open file " + path;
                }
                else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpResponseMessage response = s_http.GetAsync(url).GetAwaiter().GetResult())
                    {
                        if (response.IsSuccessStatusCode)
                            _bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        else
                            error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                else
                {
                    error = "Unsupported URL: " + url;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is IOException
                                      || e is UnauthorizedAccessException || e is UriFormatException || e is ArgumentException || e is InvalidOperationException)
            {
                error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            isDone = true;
        }

        public string url { get; }

        /// <summary>Null on success; why the fetch failed otherwise.</summary>
        public string error { get; }

        public bool isDone { get; }

        public byte[] bytes { get { return (byte[])_bytes.Clone(); } }

        /// <summary>The content read as UTF-8.</summary>
        public string text { get { return TextAsset.DecodeUtf8(_bytes); } }
    }
}
