// Stand-in for the game server: answers the daily reward on http://localhost:4866/ until killed.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

class Program {
	static void Main(string[] args) {
		int lightning = args.Length > 0 ? int.Parse(args[0]) : 5;
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://localhost:4866/");
		listener.Start();
		Console.WriteLine("RewardServer on http://localhost:4866/ (lightning " + lightning + ")");
		while (true) {
			HttpListenerContext c = listener.GetContext();
			string path = c.Request.Url.AbsolutePath;
			int code = 404;
			string body = "not found";
			string request = new StreamReader(c.Request.InputStream).ReadToEnd();
			if (c.Request.HttpMethod == "POST" && path == "/api/reward.json") {
				code = 200;
				body = has_api_params(request) ? reward(lightning) : "{\"api_version\":1,\"error_status_code\":\"ApiArgError\"}";
			}
			Console.WriteLine(c.Request.HttpMethod + " " + path + " " + request + " " + code);
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			c.Response.StatusCode = code;
			c.Response.ContentType = code == 200 ? "application/json; charset=utf-8" : "text/plain";
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
			c.Response.Close();
		}
	}

	// The game posts {"api_params": "<its parameters as JSON>"}.
	static bool has_api_params(string request) {
		try {
			using (JsonDocument d = JsonDocument.Parse(request)) {
				return d.RootElement.ValueKind == JsonValueKind.Object && d.RootElement.TryGetProperty("api_params", out JsonElement p) && p.ValueKind == JsonValueKind.String;
			}
		} catch (JsonException) { return false; }
	}

	// The same key protocol as the game's ServerConnection.check_hash_key.
	static string reward(int lightning) {
		string json = "{\"reward\":{\"date\":\"" + DateTime.Now.ToString("yyyy-MM-dd") + "\",\"lightning\":" + lightning + "}}";
		string key = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(json + "HASH_SALT_PLACEHOLDER")));
		return "{\"api_version\":1,\"json\":\"" + json.Replace("\"", "\\\"") + "\",\"key\":\"" + key + "\"}";
	}
}
