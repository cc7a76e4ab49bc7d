// Stand-in for the Unity engine (UnityEngine.WWW): posts a form over real HTTP in the background; a coroutine yielding it waits for isDone.
// The env var SCORES_SERVER (e.g. http://127.0.0.1:5080) replaces the "https://scores.example" prefix; without it the request goes as is.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private const string ScoresHost = "https://scores.example";
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private volatile bool _isDone;
        private string _text = string.Empty;
        private string _error;
        private readonly Task _post;

        public WWW(string url, WWWForm form)
        {
            string server = Environment.GetEnvironmentVariable("SCORES_SERVER");
            if (!string.IsNullOrEmpty(server) && url.StartsWith(ScoresHost, StringComparison.Ordinal))
            {
                url = server.TrimEnd('/') + url.Substring(ScoresHost.Length);
            }
            _post = Task.Run(() => Post(url, form));
        }

        // The host's frames outrun the clock, so a frame that asks waits for the answer (at most the client's timeout).
        public bool isDone { get { _post.Wait(); return _isDone; } }

        // The response body; empty until done or on failure.
        public string text { get { return _isDone ? _text : string.Empty; } }

        // Null on success, else the HTTP status ("404 Not Found") or the failure's message.
        public string error { get { return _isDone ? _error : null; } }

        public void Dispose()
        {
            _cancel.Cancel();
        }

        private async Task Post(string url, WWWForm form)
        {
            try
            {
                using (FormUrlEncodedContent content = new FormUrlEncodedContent(form.Fields))
                using (HttpResponseMessage response = await Client.PostAsync(url, content, _cancel.Token))
                {
                    string body = await response.Content.ReadAsStringAsync(_cancel.Token);
                    if (response.IsSuccessStatusCode) _text = body;
                    else _error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            _isDone = true;
        }
    }
}
