// Stand-in for the game's server, over HTTP on 127.0.0.1: takes the client's form posts at
// {apiUrl}/{controller}/{action} and answers {"success", "data", "notifications"} from what it is sent
// and what it holds: its config (the data file config.json beside it), enemies' bases made from their
// uid and the player's level or named in its config's scenarios, random nicknames, and the notifications queued for the next answer.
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
		Random random = new Random(7);
		static readonly string[] Nicknames = { "Grim", "Vex", "Torva", "Brakk", "Mirel", "Osk" };
		// the enemies on the map; "rival" is at war with the player
		static readonly string[] MapUids = { "u1", "u2", "rival" };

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
					JsonObject clientConfig = (JsonObject)config.DeepClone();
					clientConfig.Remove("scenarios");
					answer["data"] = clientConfig;
					break;
				case "nickname_api/getRandomNickname":
					answer["success"] = true;
					answer["data"] = Nicknames[random.Next(Nicknames.Length)] + random.Next(100, 1000);
					break;
				case "nickname_api/setNickname":
					answer["success"] = fields.ContainsKey("nickname") && fields["nickname"].Trim().Length > 0;
					answer["data"] = fields.ContainsKey("nickname") ? fields["nickname"].Trim() : "";
					break;
				case "ping_api/ping":
					answer["success"] = true;
					break;
				case "enemy_api/getEnemy":
					string uid = fields.ContainsKey("uid") && fields["uid"] != "" ? fields["uid"] : "u" + random.Next(1, 6);
					answer["success"] = true;
					answer["data"] = config["scenarios"][uid] != null ? config["scenarios"][uid].DeepClone() : Enemy(uid, int.Parse(fields["level"]));
					break;
				case "enemy_api/getMapEnemies":
					JsonArray users = new JsonArray();
					foreach (string mapUid in MapUids)
					{
						JsonObject enemy = Enemy(mapUid, int.Parse(fields["level"]));
						JsonNode user = enemy["user"].DeepClone();
						if (enemy.ContainsKey("war"))
						{
							user["war"] = enemy["war"].DeepClone();
						}
						users.Add(user);
					}
					answer["success"] = true;
					answer["data"] = users;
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

		/// An enemy's base, the same for the same uid every time: its castle, farms, and more archer towers
		/// the higher the player's level, so that a new player's first battles can be won.
		static JsonObject Enemy(string uid, int level)
		{
			int seed = 0;
			foreach (char c in uid)
			{
				seed = (seed * 31 + c) % 100000;
			}
			Random r = new Random(seed);
			JsonObject user = new JsonObject();
			user["uid"] = uid;
			user["nickname"] = Nicknames[seed % Nicknames.Length];
			user["level"] = Math.Max(1, level + r.Next(-1, 2));

			int[] slots = { 3, 2, -3, 2, 3, -2, -3, -2, 0, 4, 0, -4, 4, 0, -4, 0 };
			JsonArray units = new JsonArray();
			units.Add(Unit("Castle", 0, 0));
			int towers = 1 + level / 3;
			int farms = 1 + r.Next(2);
			int first = r.Next(8);
			for (int i = 0; i < towers + farms && i < 8; i++)
			{
				int slot = (first + i) % 8;
				units.Add(Unit(i < towers ? "ArcherTower" : "Farm", slots[slot * 2], slots[slot * 2 + 1]));
			}

			JsonObject enemyBase = new JsonObject();
			enemyBase["user"] = user;
			enemyBase["units"] = units;
			if (uid == "rival")
			{
				enemyBase["war"] = JsonNode.Parse("{\"goalType\": \"Towers\", \"goalCount\": 3, \"uid1Count\": 0, \"uid2Count\": 1, \"uid1\": \"player\", \"uid2\": \"rival\"}");
			}
			return enemyBase;
		}

		static JsonObject Unit(string type, int x, int y)
		{
			JsonObject unit = new JsonObject();
			unit["type"] = type;
			unit["x"] = x;
			unit["y"] = y;
			return unit;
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
