// Stand-in for the game's web server (player profiles and the banner image), answered in memory
// through EngineHost.RegisterServer; no network. Friends counts and gold gifts are set only by the
// caller's own SetFriends/AddGoldGift.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public class GameWebServer {
		public readonly Dictionary<int, Dictionary<string, string>> Players = new Dictionary<int, Dictionary<string, string>>();
		readonly Dictionary<int, int> friends = new Dictionary<int, int>();
		readonly Dictionary<int, List<string>> gifts = new Dictionary<int, List<string>>();
		static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

		public void SetFriends(int id, int count) { friends[id] = count; }
		public void AddGoldGift(int id, int gold, string message) {
			if (!gifts.ContainsKey(id)) gifts[id] = new List<string>();
			gifts[id].Add("goldgift=" + gold + "=" + message);
		}

		public byte[] Handle(string url) {
			Uri uri = new Uri(url);
			if (uri.AbsolutePath.EndsWith(".png")) return blankPng;
			if (!uri.AbsolutePath.EndsWith("_user.php")) return null;
			Dictionary<string, string> query = uri.Query.TrimStart('?').Split('&').Where(p => p.Contains('='))
				.Select(p => p.Split(new[] { '=' }, 2)).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => Uri.UnescapeDataString(g.Last()[1].Replace('+', ' ')));
			int id;
			if (!query.TryGetValue("iduser", out string idText) || !int.TryParse(idText, out id)) return null;
			if (id == 0) {
				id = Players.Count == 0 ? 1 : Players.Keys.Max() + 1;
				Players[id] = new Dictionary<string, string>();
				return Encoding.UTF8.GetBytes(id.ToString());
			}
			if (!Players.ContainsKey(id)) Players[id] = new Dictionary<string, string>();
			foreach (KeyValuePair<string, string> kv in query) Players[id][kv.Key] = kv.Value;
			int xp = Xp(id);
			int rank = 1 + Players.Keys.Count(other => other != id && Xp(other) > xp);
			string given = gifts.ContainsKey(id) ? string.Join(";", gifts[id]) : "";
			gifts.Remove(id);
			return Encoding.UTF8.GetBytes((friends.ContainsKey(id) ? friends[id] : 0) + "&" + rank + "&" + given);
		}

		int Xp(int id) { return Players[id].TryGetValue("XP", out string xp) && int.TryParse(xp, out int v) ? v : 0; }
	}
}
