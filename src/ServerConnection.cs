/*
 * Singleton, scene-persistent client for the game's JSON API. Requests go through call_api, which
 * starts a coroutine that either posts to the selected server or reads a bundled TextAsset.
 * Successful reads on both paths end in run_callback, which parses the reply, records
 * server_status and derives a StatusCode. The Get methods then verify signed payloads with
 * parse_hash_with_key and store the results in GameEnv or Player. Only one network request may be
 * in flight at a time, and is_connecting tracks it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
[System.Serializable]
public class ServerConnection : BaconMonoBehaviour
{
	static protected bool is_local_master_mode;

	static protected ServerConnection __instance;

	protected float post_time;

	protected bool is_connecting;

	protected string session_id;

	public ServerConnection()
	{

	}

	public static ServerConnection instance
	{
		get { return __instance; }
	}

	/// <summary>
	/// Awake keeps the first instance and destroys later copies; it also switches on local master
	/// mode, so call_api reads bundled files for every path except those is_www lists.
	/// </summary>
	public void Awake()
	{
		is_local_master_mode = true;
		if (__instance != null && __instance != this) {
			Utils.puts("destroy ServerConnection");
			GameObject.Destroy(this.gameObject);
			return;
		}
		__instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public static Boo.Lang.List servers
	{
		// Each entry is a name and URL root pair; server_name and url_root pick one by
		// SaveData.server_name_index.
		get { return new Boo.Lang.List(){new Boo.Lang.List(){"mint","http://server1.example:7927/"},new Boo.Lang.List(){"sage","http://server2.example:4866/"},new Boo.Lang.List(){"siso","http://server3.example:4866/"},new Boo.Lang.List(){"local","http://localhost:4866/"}}; }
	}

	public static string server_name
	{
		get {
		var index = SaveData.server_name_index;
		return (((Boo.Lang.List<object>)servers)[index] as Boo.Lang.List)[0] as string;
	}
	}

	public static string url_root
	{
		get {
		var index = SaveData.server_name_index;
		return (((Boo.Lang.List<object>)servers)[index] as Boo.Lang.List)[1] as string;
	}
	}

	public float delayTime
	{
		// post_time is set on the first attempt and cleared only on success, so after a failure at
		// time 10 and a retry at 15, delayTime at 16 is 6; with no pending request it equals
		// Time.time.
		get { return Time.time - post_time; }
	}





	public  void GetReward(CompilerGenerated.ai callback)
	{
		ServerConnection self_ = this;
		call_api(
		         "api/reward.json", 
		         new Boo.Lang.Hash(),
		         (status, response) => {
			if(status == ServerConnection.StatusCode.Ok) {
				// A payload that fails the key check leaves status Ok but grants no reward.
				var master = self_.parse_hash_with_key(response);
				if(master != null){
					Player.AddReward(master["reward"] as Boo.Lang.Hash);
				}
			}
			callback(status);
		});
	}


	public  void GetMaster(CompilerGenerated.ai callback)
	{
		ServerConnection self_ = this;
		call_api(
		         "api/master2.json", 
		         new Boo.Lang.Hash(),
		         (status, response) => {
			if(status == ServerConnection.StatusCode.Ok) {
				var parsed = self_.parse_hash_with_key(response);
				// A payload whose key does not match turns an Ok reply into HashCheckError and
				// leaves GameEnv.master unchanged.
				if(parsed == null) status = ServerConnection.StatusCode.HashCheckError;
				else GameEnv.master = new Boo.Lang.Hash(parsed)["master"] as Boo.Lang.Hash;
			}
			callback(status);
		});
	}

	public void GetMasterTexts(string lang, CompilerGenerated.ai callback)
	{
		ServerConnection self_ = this;
		call_api(
		         "api/master2_texts_" + lang + ".json", 
		         new Boo.Lang.Hash(),
		         (status, response) => {
			if(status == ServerConnection.StatusCode.Ok) {
				var parsed = self_.parse_hash_with_key(response);
				if(parsed == null) status = ServerConnection.StatusCode.HashCheckError;
				else GameEnv.texts = new Boo.Lang.Hash(parsed)["texts"] as Boo.Lang.Hash;
			}
			callback(status);
		});
	}


	public void PostPurchaseStatus(string product_id, string transaction_id, string receipt, Boo.Lang.Hash status,  CompilerGenerated.ai callback)
	{
		// Requests against the server named mint are not sent; the callback gets Ok at once.
		if(server_name == "mint") {
			callback(StatusCode.Ok);
			return;
		}


		var args = new Boo.Lang.Hash();
		args.Add("product_id", product_id);
		args.Add("transaction_id", transaction_id);
		args.Add("receipt", receipt);
		args.Add("status", status);
		post_api("api/purchase_status.json", args, callback);
	}

	public void PostPlayerStatus(string event_name, Boo.Lang.Hash status, CompilerGenerated.ai callback)
	{
		if(server_name == "mint") {
			callback(StatusCode.Ok);
			return;
		}

		var args = new Boo.Lang.Hash();
		args.Add("event_name", event_name);
		args.Add("status", status);
		post_api("api/player_status.json", args, callback);
	}

	public void VerifyReceipt(string receipt, CompilerGenerated.kl callback)
	{

	}

	/// <summary>
	/// post_api sends a copy of params and, after init_player_data scans the reply on Ok,
	/// NoGemError and NoStarError, passes only the status to callback.
	/// </summary>
	public  void post_api(string path, Boo.Lang.Hash @params, CompilerGenerated.ai callback)
	{
		var clone = new Boo.Lang.Hash(@params);
		call_api(
		         path, 
		         clone,
		         (status, response) => {
			switch(status) {
				case StatusCode.Ok:
					init_player_data(response);
					break;
				case StatusCode.NoGemError: // not do break
				case StatusCode.NoStarError:
					init_player_data(response);
					break;
			}
			callback(status);
		});
	}


	public  void call_api(string path, Boo.Lang.Hash api_params, CompilerGenerated.kk callback)
	{
		// api_params travels as a serialized string inside the request hash, which _call_api
		// serializes again as the POST body.
		if(!is_local_master_mode || is_www(path)){

			var request = new Boo.Lang.Hash();
			request.Add("api_params" , Utils.Serialize(api_params));
			StartCoroutine("_call_api", new Boo.Lang.Hash(){{"path", path},{"request", request},{"callback", callback}});
		} else {
			StartCoroutine("load_local_master", new Boo.Lang.Hash(){{"path", path},{"callback", callback}});
		}
	}


	public  bool is_www(string path)
	{
		// Paths listed here always go to the network, even in local master mode.
		return (new Boo.Lang.List(new string[] {"api/reward.json"})).Contains(path);
	}


	public System.Collections.IEnumerator load_local_master(Boo.Lang.Hash @params)
	{
		ServerConnection self_ = this;
		// The file is looked up under Resources in master/ by the API path, and its body is
		// handled before the coroutine ends; a missing asset reports WwwError with a null
		// response.
		string url = "master/" + @params["path"] as string;
		CompilerGenerated.kk callback = @params["callback"] as CompilerGenerated.kk;
		
		Utils.puts("--- load '" + url + "' from TextAsset ---");
		var text_asset = Resources.Load(url) as TextAsset;
		if(!text_asset) {
			Debug.LogError("load json error: cannot load '" + url + "'");
			callback(ServerConnection.StatusCode.WwwError, null);
			yield break;
		}
		self_.run_callback(text_asset.text, callback);
	}

	public  System.Collections.IEnumerator _call_api(Boo.Lang.Hash @params)
	{
		var url = ServerConnection.url_root + @params["path"] as string;
		var request = Utils.Serialize(@params["request"]);
		CompilerGenerated.kk callback = @params["callback"] as CompilerGenerated.kk;
		// A second request while one is pending fails at once with Error rather than queueing.
		if(this.is_connecting) {
			Debug.LogError("error: is connetcing");
			callback(StatusCode.Error, null);
			yield break;
		}

		this.is_connecting = true;
		if(post_time == 0) {
			post_time = Time.time;
		}

		var header = new Dictionary<string, string>();
		header["Content-Type"] = "application/json; charset=utf-8";
		if(Debug.isDebugBuild) {
			Utils.puts("url: " + url);
			Utils.puts("request: " + request);
			Utils.puts("header: " + Utils.Serialize(header));
		}

		WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(request), header);
		yield return www;

		this.is_connecting = false;
		// On a transport error post_time is kept, so delayTime keeps counting from the first
		// attempt.
		if(!System.String.IsNullOrEmpty(www.error)) {
			Debug.LogError("www.error: " + www.error);
			callback(StatusCode.WwwError, null);
			yield break;
		}
		post_time = 0;
		run_callback(www.text, callback);
	}

	public void run_callback(string response, CompilerGenerated.kk callback)
	{
		ServerConnection self_ = this;
		if(Debug.isDebugBuild) {
			Utils.puts("len(response) => " + response.Length);
			// In debug builds, bodies of 32768 characters or more are logged by length only.
			if(response.Length >= 1024 * 32) {
				Utils.puts("response is to long!");
			} else {
				Utils.puts("response => \n" + response);
			}
		}
		// An unparseable or non-object body yields JsonError with a null response, and
		// server_status is not updated.
		Boo.Lang.Hash parsed = Utils.Deserialize(response) as Boo.Lang.Hash;
		if(parsed == null) {
			Debug.LogError("json.error: deserialize error");
			callback(StatusCode.JsonError, null);
			return;
		}
		GameEnv.server_status = parsed["server_status"] as string;

		var status = self_.status_code(parsed);
		callback(status, parsed);
	}

	public StatusCode status_code(Boo.Lang.Hash response)
	{
		var status = StatusCode.Ok;
		int api_version = System.Convert.ToInt32(response["api_version"]);
		// The version check wins over error codes: a reply with api_version 3 sent to a client at
		// version 2 is ApiVersionError whatever error_status_code says.
		if(response["api_version"] != null && (ApiVersion.version < api_version)){
			Utils.puts("version error!");
			status = StatusCode.ApiVersionError;
		} else {
			var error = response["error_status_code"];
			// A truthy error_status_code is mapped through this table; any name not in it becomes
			// UnkownError.
			if(RuntimeServices.ToBool(error)) {
				var errors = (new Boo.Lang.Hash(){{"RecordInvalid", StatusCode.RecordInvalid}, {"RecordNotFound", StatusCode.RecordNotFound}, {"SessionIdError", StatusCode.SessionIdError}, {"LoginIdIsNotCompatible", StatusCode.LoginIdIsNotCompatible}, {"NoGemError", StatusCode.NoGemError}, {"NoStarError", StatusCode.NoStarError}, {"InvadeError", StatusCode.InvadeError}, {"ApiArgError", StatusCode.ApiArgError}});
				if(((Boo.Lang.Hash)errors).ContainsKey(error)) {
					status = ((StatusCode)((Boo.Lang.Hash)errors)[error]);
				} else {
					status = StatusCode.UnkownError;
				}
			}
		}
		return status;
	}

	public Boo.Lang.Hash parse_hash_with_key(Boo.Lang.Hash response)
	{
		var json = response["json"] as string;
		var key = response["key"] as string;
		// Returns null when the key does not match, so callers must treat null as a failed check.
		if(check_hash_key(json, key)){
			Boo.Lang.Hash parsed = Utils.Deserialize(json) as Boo.Lang.Hash;
			return parsed;
		}
		return null;
	}

	public bool check_hash_key(string str, string key)
	{
		// The key must equal the digest EncryptedPlayerPrefs.Md5 gives for the json text with a
		// fixed suffix appended.
		return key == EncryptedPlayerPrefs.Md5(str + "HASH_SALT_PLACEHOLDER");
	}

	public void init_player_data(Boo.Lang.Hash response)
	{
		// Only logs keys outside the expected set; recognized keys are not read here.
		foreach(DictionaryEntry item in response) {
			string k = item.Key as string;
			switch(k) {
				case "player": //not do break
				case "login":
				case "master":
				case "texts":
				case "server_status":
				case "api_version":
					break;
				default:
					Utils.puts("unkown key: " + k);
					break;
			}
		}
	}

	public enum StatusCode
	{
		Ok,
		TimeOut,
		Error,
		WwwError,
		JsonError,
		RecordInvalid,
		RecordNotFound,
		SessionIdError,
		LoginIdIsNotCompatible,
		NoGemError,
		NoStarError,
		InvadeError,
		ApiArgError,
		ApiVersionError,
		HashCheckError,
		UnkownError,
	}
}
