// Stand-in for the game's server, over HTTP on 127.0.0.1: takes the client's form posts at
// {apiUrl}/{controller}/{action} and answers {"success", "data", "notifications"} from what it is sent
// and what it holds: its config (the data file config.json beside it) and the notifications queued
// for the next answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Server
	{
		static Server running;
		HttpListener listener;
		public JsonNode config;
		JsonArray notifications = new JsonArray();

		/// Starts the stand-in at the client's apiUrl, once per process.
		public static Server Start(string apiUrl)
		{
			if (running != null)
			{
				return running;
			}
			Uri uri = new Uri(apiUrl);
			Server server = new Server();
			server.config = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServer", "config.json")));
			server.listener = new HttpListener();
			server.listener.Prefixes.Add("http://127.0.0.1:" + uri.Port + "/");
			server.listener.Start();
			server.listener.BeginGetContext(server.OnRequest, null);
			running = server;
			return server;
		}

		public void Stop()
		{
			listener.Close();
			running = null;
		}

		void OnRequest(IAsyncResult result)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnRequest, null);
			}
			catch (Exception)
			{
				return;
			}
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split('=', 2);
				fields[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
			}
			string[] segments = context.Request.Url.AbsolutePath.Trim('/').Split('/');
			string route = segments.Length >= 2 ? segments[segments.Length - 2] + "/" + segments[segments.Length - 1] : "";
			JsonObject answer;
			lock (this)
			{
				answer = Answer(route, fields);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer.ToJsonString());
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		JsonObject Answer(string route, Dictionary<string, string> fields)
		{
			JsonObject answer = new JsonObject();
			switch (route)
			{
				case "config_api/getConfig":
					answer["success"] = true;
					answer["data"] = config.DeepClone();
					break;
				case "ping_api/ping":
					answer["success"] = true;
					break;
				default:
					answer["success"] = false;
					answer["data"] = "unknown request: " + route;
					break;
			}
			answer["notifications"] = notifications;
			notifications = new JsonArray();
			return answer;
		}

		/// Queues a notification for the next answer.
		public void Notify(string type, JsonNode data)
		{
			lock (this)
			{
				JsonObject notification = new JsonObject();
				notification["type"] = type;
				notification["data"] = data;
				notifications.Add(notification);
			}
		}
	}
}
