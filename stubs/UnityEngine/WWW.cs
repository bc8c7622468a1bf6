// Stand-in for Unity's WWW and WWWForm. An "http://" address goes through HttpClient, through the
// proxy that the standard http_proxy setting names (read at each request); a form is sent as a
// POST. Any other address is a file path read from disk at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly Dictionary<string, HttpClient> clients = new Dictionary<string, HttpClient>();
        readonly Task task;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return task == null || task.IsCompleted; } }
        public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            if (url.StartsWith("http://"))
            {
                task = Fetch(url, form);
                return;
            }
            try { bytes = File.ReadAllBytes(url); }
            catch (Exception e) { bytes = new byte[0]; error = e.Message; }
        }

        async Task Fetch(string url, WWWForm form)
        {
            try
            {
                HttpClient client = Client();
                HttpResponseMessage answer = form == null
                    ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                bytes = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                bytes = new byte[0];
                error = e.Message;
            }
        }

        static HttpClient Client()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? string.Empty;
            lock (clients)
            {
                HttpClient client;
                if (!clients.TryGetValue(proxy, out client))
                {
                    HttpClientHandler handler = new HttpClientHandler();
                    handler.UseProxy = proxy != string.Empty;
                    if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
                    client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                    clients[proxy] = client;
                }
                return client;
            }
        }

        /// <summary>Keeps the downloaded image's bytes in the texture, with the size a PNG or GIF header gives.</summary>
        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }
}
