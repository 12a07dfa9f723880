// Stand-in for the Unity engine: a web request, run in the background; a coroutine that yields it
// resumes when it is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url)
        {
            request = client.GetStringAsync(url);
        }

        public bool isDone { get { return request.IsCompleted; } }

        public override bool keepWaiting { get { return !request.IsCompleted; } }

        public string error
        {
            get { return request.IsCompleted && !request.IsCompletedSuccessfully ? (request.Exception?.InnerException?.Message ?? "cancelled") : null; }
        }

        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

        public void Dispose() { }
    }
}
