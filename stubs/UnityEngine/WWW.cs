// Stand-in for Unity's WWW: a real HTTP GET on a background thread (HttpClient). A coroutine that
// yields it waits until isDone; error is null when the request succeeded.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone => done;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using var response = await http.GetAsync(url);
                    var body = await response.Content.ReadAsStringAsync();
                    if (response.IsSuccessStatusCode) text = body;
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
    }
}
