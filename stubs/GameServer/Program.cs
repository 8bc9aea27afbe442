// A plain stand-in for the game's server, not the real server. It only answers the crusade
// packets the client sends (login 1001, 1101-1105), from state kept in memory that is loaded
// at start from server_data.json. Usage: GameServer <port>  (listens on 127.0.0.1).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

static class Program
{
	static JsonObject db;
	static RSA rsa = RSA.Create();
	static byte[] sharedKey;
	static string clearKey;
	static int clearBattle;
	static JsonSerializerOptions readable = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	static JsonObject Crusade { get { return db["crusade"].AsObject(); } }
	static JsonObject Battles { get { return db["battles"].AsObject(); } }
	static JsonArray Enemies(int battle) { return Battles[battle.ToString()]["characters"].AsArray(); }

	static void Main(string[] args)
	{
		string dir = AppContext.BaseDirectory;
		db = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "server_data.json"))).AsObject();
		rsa.ImportFromPem(File.ReadAllText(Path.Combine(dir, "server_private.pem")));
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
		listener.Start();
		Console.WriteLine("game server stand-in listening on 127.0.0.1:" + args[0]);
		Console.Out.Flush();
		while (true) {
			HttpListenerContext ctx = listener.GetContext();
			int id = -1;
			JsonObject data = null;
			try {
				JsonNode req = JsonNode.Parse(new StreamReader(ctx.Request.InputStream).ReadToEnd());
				id = (int)req["id"];
				data = Handle(id, req["query"] as JsonObject);
			} catch (Exception e) {
				Console.WriteLine(id + " error: " + e.Message);
			}
			JsonObject reply = new JsonObject { ["state"] = data == null ? 1 : 0, ["data"] = data ?? new JsonObject() };
			byte[] body = Encoding.UTF8.GetBytes(reply.ToJsonString(readable));
			ctx.Response.ContentType = "application/json";
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
			Console.WriteLine("request " + id + " state " + (data == null ? 1 : 0));
			Console.Out.Flush();
		}
	}

	// Returns the reply's data (every value a string), or null for state 1.
	static JsonObject Handle(int id, JsonObject q)
	{
		JsonObject c = Crusade;
		int progress = (int)c["progress"];
		bool rewarded = (bool)c["is_rewarded"];
		switch (id) {
		case 1001:
			sharedKey = rsa.Decrypt(Convert.FromBase64String((string)q["shared_key"]), RSAEncryptionPadding.OaepSHA1);
			return new JsonObject { ["json_characters"] = db["characters"].ToJsonString() };
		case 1101:
			return ProgressData();
		case 1102: {
			if ((int)q["progress"] != progress || rewarded || !Defeated(progress)) return null;
			c["is_rewarded"] = true;
			JsonObject items = new JsonObject();
			foreach (var item in Battles[progress.ToString()]["items"].AsObject())
				items[item.Key] = new JsonObject { ["amount"] = (int)item.Value };
			JsonObject data = ProgressData();
			data.Remove("json_cached_characters");
			data["items"] = items.ToJsonString();
			return data;
		}
		case 1103: {
			int p = (int)q["progress"];
			if (sharedKey == null) return null;
			if (p == progress + 1 && rewarded && p <= 10) {
				c["progress"] = p;
				c["is_rewarded"] = false;
			} else if (p != progress || rewarded) {
				return null;
			}
			clearKey = new string(RandomNumberGenerator.GetItems<char>("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", 16));
			clearBattle = p;
			Saga.RC4 rc4 = new Saga.RC4();
			rc4.SetKey(sharedKey);
			return new JsonObject { ["enc_ck"] = Convert.ToBase64String(rc4.Encrypt(clearKey)) };
		}
		case 1104:
			return BattleEnd((string)q["enc_data"]);
		case 1105:
			c["progress"] = 1;
			c["is_rewarded"] = false;
			c["cnt_reset"] = (int)c["cnt_reset"] + 1;
			foreach (var b in Battles)
				foreach (JsonNode e in b.Value["characters"].AsArray()) e["damage"] = 0;
			db["cached_characters"] = new JsonObject();
			clearKey = null;
			return new JsonObject();
		}
		return null;
	}

	static bool Defeated(int battle)
	{
		JsonArray enemies = Enemies(battle);
		return enemies.Count > 0 && enemies.All(e => (int)e["damage"] >= (int)e["hp"]);
	}

	static JsonObject ProgressData()
	{
		JsonObject p = Crusade.DeepClone().AsObject();
		JsonObject matching = new JsonObject();
		foreach (var b in Battles) {
			JsonObject o = b.Value.DeepClone().AsObject();
			o.Remove("items");
			matching[b.Key] = o;
		}
		p["matching"] = matching;
		return new JsonObject {
			["json_progress"] = p.ToJsonString(),
			["json_cached_characters"] = db["cached_characters"].ToJsonString()
		};
	}

	// Decrypts the battle result with the pending clear key (used once) and applies the damages.
	static JsonObject BattleEnd(string encData)
	{
		string key = clearKey;
		clearKey = null;
		if (key == null) return null;
		Saga.RC4 rc4 = new Saga.RC4();
		rc4.SetKey(Encoding.ASCII.GetBytes(key));
		JsonNode result = JsonNode.Parse(rc4.Decrypt(Convert.FromBase64String(encData)));
		int judge = (int)result["judge"];
		JsonObject playerDamages = result["player_damages"].AsObject();
		JsonArray enemyDamages = result["enermy_damages"].AsArray();
		JsonArray enemies = Enemies(clearBattle);
		if (enemyDamages.Count != enemies.Count) return null;
		int[] enemyValues = enemyDamages.Select(d => (int)d).ToArray();
		var playerValues = playerDamages.Select(pd => (Hp: CharacterHp(pd.Key), Id: pd.Key, Value: (int)pd.Value)).ToArray();
		if (playerValues.Any(pv => pv.Hp < 0)) return null;
		StringBuilder log = new StringBuilder("1104 battle " + clearBattle + " judge " + judge
			+ " enemy damages " + enemyDamages.ToJsonString() + " player damages " + playerDamages.ToJsonString() + " -> enemies");
		for (int i = 0; i < enemies.Count; i++) {
			int hp = (int)enemies[i]["hp"];
			int damage = Math.Clamp((int)enemies[i]["damage"] + enemyValues[i], 0, hp);
			enemies[i]["damage"] = damage;
			log.Append(" " + enemies[i]["character_id"] + ":" + damage + "/" + hp);
		}
		JsonObject cached = db["cached_characters"].AsObject();
		foreach (var pv in playerValues) {
			if (cached[pv.Id] == null) cached[pv.Id] = new JsonObject { ["damage"] = 0, ["skill_point"] = 0 };
			cached[pv.Id]["damage"] = Math.Clamp((int)cached[pv.Id]["damage"] + pv.Value, 0, pv.Hp);
		}
		Console.WriteLine(log + (Defeated(clearBattle) ? " (defeated)" : "") + ", cached characters " + cached.ToJsonString());
		return new JsonObject();
	}

	// The hp of the user's character with that id, or -1 when the user has no such character.
	static int CharacterHp(string id)
	{
		JsonNode ch = db["characters"].AsArray().FirstOrDefault(x => x["character_id"].ToString() == id);
		return ch == null ? -1 : (int)ch["hp"];
	}
}
