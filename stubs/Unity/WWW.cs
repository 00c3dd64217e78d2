// Stand-in for Unity's WWW and WWWForm: the form is posted with HttpClient in the background.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW : CustomYieldInstruction, System.IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private readonly Task<string> task;

        public WWW(string url, WWWForm form) { task = Post(url, new FormUrlEncodedContent(form.fields)); }

        private async Task<string> Post(string url, HttpContent content)
        {
            using var response = await client.PostAsync(url, content, cancel.Token);
            return await response.Content.ReadAsStringAsync(cancel.Token);
        }

        public bool isDone => task.IsCompleted;
        public string text => task.IsCompletedSuccessfully ? task.Result : "";
        public override bool keepWaiting => !isDone;
        public void Dispose() { cancel.Cancel(); }
    }
}
