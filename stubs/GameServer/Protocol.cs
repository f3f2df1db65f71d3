// Stand-in for the studio's leaderboard/social server: the requests of HighScoreService and their answers.
// Answers are compact flat JSON that the client's naive JsonParse splits on , : { } [ ], so every value is
// a plain string without those characters, and "ERROR" always comes first.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
	public partial class Server
	{
		// a user's best on one board: the score as posted, its value, and when it was set (earlier ranks first on a tie)
		class Entry { public int UserId; public string Score; public long Value; public long Order; }

		readonly Dictionary<int, User> users = new Dictionary<int, User> ();
		readonly Dictionary<string, int> byDevice = new Dictionary<string, int> ();
		// "all|<scorename>" and "<yyyy-MM-dd>|<scorename>" → best entry per user
		readonly Dictionary<string, Dictionary<int, Entry>> boards = new Dictionary<string, Dictionary<int, Entry>> ();
		int nextId = 1;
		long order;

		const string Ok = "{\"ERROR\":\"null\"}";

		// called under the lock
		string Answer (string method, string path, Dictionary<string, string> a)
		{
			User u;
			switch (method + " " + path) {
			case "POST Social/userLogin":
				string device = Arg (a, "name");
				int id;
				if (!byDevice.TryGetValue (device, out id)) {
					id = nextId++;
					users [id] = new User { Id = id, Device = device, Name = "Player" + id, Icon = string.Empty, Country = string.Empty };
					byDevice [device] = id;
				}
				return Json ("ERROR", "null", "id", id.ToString ());
			case "GET Social/userInfo":
				u = FindUser (a);
				if (u == null)
					return Json ("ERROR", "no such user");
				return Json ("ERROR", "null", "displayName", u.Name, "user_display_name", u.Name, "icon", u.Icon, "country", u.Country);
			case "POST Social/userInfo":
				u = FindUser (a);
				if (u == null)
					return Json ("ERROR", "no such user");
				string icon = Arg (a, "i");
				int n;
				if (icon != string.Empty && !int.TryParse (icon, out n))
					return Json ("ERROR", "bad icon");
				string name = Clean (Arg (a, "n"));
				if (name != string.Empty)
					u.Name = name;
				if (a.ContainsKey ("i"))
					u.Icon = icon;
				if (a.ContainsKey ("c"))
					u.Country = Clean (a ["c"]);
				return Ok;
			case "POST LeaderBoard/score_save":
				u = FindUser (a);
				if (u == null)
					return Json ("ERROR", "no such user");
				string scorename = Arg (a, "scorename");
				string score = Arg (a, "score");
				long value;
				if (scorename == string.Empty || !long.TryParse (score, System.Globalization.NumberStyles.None, null, out value))
					return Json ("ERROR", "bad score");
				order++;
				Save ("all|" + scorename, u.Id, score, value, scorename);
				Save (Today () + "|" + scorename, u.Id, score, value, scorename);
				return Ok;
			case "GET LeaderBoard/highscore_day":
			case "GET LeaderBoard/highscore_all":
				int from, to;
				if (!int.TryParse (Arg (a, "from"), out from) || !int.TryParse (Arg (a, "to"), out to))
					return Json ("ERROR", "bad range");
				from = Math.Max (from, 1);
				return Records (Ranked (path.EndsWith ("_all"), Arg (a, "scorename")), from - 1, Math.Min (to - from + 1, 10));
			case "GET LeaderBoard/myscore_day":
			case "GET LeaderBoard/myscore_all":
				u = FindUser (a);
				if (u == null)
					return Json ("ERROR", "no such user");
				int number;
				int.TryParse (Arg (a, "number"), out number);
				number = Math.Max (0, Math.Min (number, 9));
				List<Entry> ranked = Ranked (path.EndsWith ("_all"), Arg (a, "scorename"));
				int rank = ranked.FindIndex (e => e.UserId == u.Id);
				if (rank < 0)
					return Records (ranked, 0, 0);
				// the user's own row, after the (number) rows ranked just above it
				int first = Math.Max (0, rank - number);
				return Records (ranked, first, rank - first + 1);
			}
			return Json ("ERROR", "unknown request");
		}

		static string Arg (Dictionary<string, string> a, string key)
		{
			string value;
			return a.TryGetValue (key, out value) ? value : string.Empty;
		}

		User FindUser (Dictionary<string, string> a)
		{
			int id;
			User u;
			return int.TryParse (Arg (a, "userId"), out id) && users.TryGetValue (id, out u) ? u : null;
		}

		static string Today () { return DateTime.Now.ToString ("yyyy-MM-dd"); }

		// MOTO2CNT* are times ("000205" = 2 min 05 s): lower is better; the rest are points: higher is better
		static bool LowerIsBetter (string scorename) { return scorename.StartsWith ("MOTO2CNT"); }

		void Save (string key, int userId, string score, long value, string scorename)
		{
			Dictionary<int, Entry> board;
			if (!boards.TryGetValue (key, out board)) {
				board = new Dictionary<int, Entry> ();
				boards [key] = board;
			}
			Entry old;
			if (board.TryGetValue (userId, out old) && (value == old.Value || (value < old.Value) != LowerIsBetter (scorename)))
				return;
			board [userId] = new Entry { UserId = userId, Score = score, Value = value, Order = order };
		}

		List<Entry> Ranked (bool allTime, string scorename)
		{
			Dictionary<int, Entry> board;
			List<Entry> list = new List<Entry> ();
			if (boards.TryGetValue ((allTime ? "all" : Today ()) + "|" + scorename, out board))
				list.AddRange (board.Values);
			bool lower = LowerIsBetter (scorename);
			list.Sort ((x, y) => x.Value != y.Value ? (lower ? x.Value.CompareTo (y.Value) : y.Value.CompareTo (x.Value)) : x.Order.CompareTo (y.Order));
			return list;
		}

		// {"ERROR":"null","records":[{"seq":"1","user_display_name":"A","score":"1200","country":"CN","icon":"0"},...]}
		string Records (List<Entry> ranked, int start, int count)
		{
			StringBuilder sb = new StringBuilder ("{\"ERROR\":\"null\",\"records\":[");
			for (int i = start; i < start + count && i < ranked.Count; i++) {
				User u = users [ranked [i].UserId];
				if (i > start)
					sb.Append (',');
				sb.Append (Json ("seq", (i + 1).ToString (), "user_display_name", u.Name, "score", ranked [i].Score, "country", u.Country, "icon", u.Icon));
			}
			return sb.Append ("]}").ToString ();
		}

		static string Json (params string[] pairs)
		{
			StringBuilder sb = new StringBuilder ("{");
			for (int i = 0; i < pairs.Length; i += 2) {
				if (i > 0)
					sb.Append (',');
				sb.Append ('"').Append (pairs [i]).Append ("\":\"").Append (Clean (pairs [i + 1])).Append ('"');
			}
			return sb.Append ('}').ToString ();
		}

		// drops what the client's parser splits on
		static string Clean (string s)
		{
			StringBuilder sb = new StringBuilder ();
			foreach (char c in s)
				if ("\"\\,:{}[]".IndexOf (c) < 0 && !char.IsControl (c))
					sb.Append (c);
			return sb.ToString ().Trim ();
		}
	}
}
