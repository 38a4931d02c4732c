// Stand-in for UnityEngine.WWW (Unity 4 engine, which does not run here): a real HTTP POST on a background task (the game always sends data).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		volatile bool done;

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		public string error { get; private set; }
		public string text { get; private set; } = "";

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			request.Content = new ByteArrayContent(postData);
			foreach (KeyValuePair<string, string> h in headers) {
				if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			}
			Task.Run(async () => {
				try {
					using (var r = await client.SendAsync(request)) {
						text = await r.Content.ReadAsStringAsync();
						if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				} catch (Exception e) { error = e.Message; }
				done = true;
			});
		}
	}
}
