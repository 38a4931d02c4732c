// Stand-in for UnityEngine.WWW (Unity 4 engine, which does not run here): a real HTTP GET on a background task.
using System;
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

		public WWW(string url) {
			this.url = url;
			Task.Run(async () => {
				try {
					using (var r = await client.GetAsync(url)) {
						text = await r.Content.ReadAsStringAsync();
						if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				} catch (Exception e) { error = e.Message; }
				done = true;
			});
		}
	}
}
