// Stand-in for the game's web server (a game server is not rebuilt: plain, in-memory, on 127.0.0.1).
// Serves what WebLogic asks for: the data files from its data folder, readCS2IP.txt and
// GetServerConfig.txt written from its own address, and the .aspx pages on accounts kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace WebServer
{
	public class GameWebServer : IDisposable
	{
		// The stand-in's own rate for KOBExchangeYXB.aspx: one KO coin (gold) gives this many game coins (silver).
		private const int YXB_PER_KOB = 100;
		private const int QUICK_REG_SILVER = 1000;
		private const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
		private static readonly DateTime UNLIMITED_END = new DateTime(2099, 12, 31, 23, 59, 59);
		private const int CONFIG_LINES = 13;

		// Files served as they are from the data folder.
		private static readonly string[] DATA_FILES = {
			"cs2TestConfig.txt", "CSNotice.txt", "MonsterWaveData.txt", "ItemData.txt", "VIPData.txt",
			"WeaponData.txt", "AIGolbeData.txt", "AIData.txt",
			"lobby1RoomList.txt", "lobby2RoomList.txt", "lobby3RoomList.txt"
		};

		private class OwnedItem
		{
			public int itemID;
			public DateTime start;
			public DateTime end;
		}

		private class Account
		{
			public string id;
			public string loginName;
			public string pwd;
			public string playerName;
			public string email = "none";
			public string tel = "none";
			public bool isQuickReg;
			public int gold;
			public int silver;
			public int kills;
			public int deaths;
			public DateTime created;
			public DateTime lastFree;
			public List<OwnedItem> items = new List<OwnedItem>();
			public List<int> guns = new List<int>();
		}

		// A thrown Failure becomes the answer `0;` and its reason.
		private class Failure : Exception
		{
			public Failure(string reason) : base(reason) { }
		}

		private readonly string dataFolder;
		private readonly object stateLock = new object();
		private readonly List<Account> accounts = new List<Account>();
		private readonly Dictionary<int, string> configOverrides = new Dictionary<int, string>();
		private readonly Random rnd = new Random();
		private int nextAccountID = 1;

		private HttpListener listener;
		private Thread thread;

		public GameWebServer(string dataFolder)
		{
			this.dataFolder = dataFolder;
		}

		public int Port { get; private set; }

		public string BaseUrl
		{
			get { return "http://127.0.0.1:" + Port; }
		}

		public void Start(int port)
		{
			lock (stateLock)
			{
				accounts.Clear();
				nextAccountID = 1;
				LoadSeedAccounts();
			}

			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add(BaseUrl + "/");
			listener.Start();

			thread = new Thread(Serve);
			thread.IsBackground = true;
			thread.Name = "GameWebServer";
			thread.Start();
		}

		public void SetConfigLine(int index, string value)
		{
			lock (stateLock)
			{
				configOverrides[index] = value;
			}
		}

		public string GetConfigLine(int index)
		{
			lock (stateLock)
			{
				string value;
				if (configOverrides.TryGetValue(index, out value))
				{
					return value;
				}
			}
			switch (index)
			{
				case 0: return "127.0.0.1:5055";
				case 1: return "2";
				case 2: return "127.0.0.1:5055|127.0.0.1:5056";
				case 3: return "一区|二区";
				case 4: return BaseUrl;
				case 5: return BaseUrl + "/download|" + BaseUrl + "/download2";
				case 6: return "official";
				case 7: return BaseUrl;
				case 8: return "3.3";
				case 9: return "0";
				case 10: return "300";
				case 11: return "600";
				default: return "20";
			}
		}

		public void Dispose()
		{
			HttpListener l = listener;
			listener = null;
			if (l != null)
			{
				l.Close();
			}
			if (thread != null && thread != Thread.CurrentThread)
			{
				thread.Join(2000);
			}
			thread = null;
		}

		// ---------------------------------------------------------------- serving

		private void Serve()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = l.GetContext();
				}
				catch (Exception)
				{
					return; // stopped
				}
				try
				{
					Handle(context);
				}
				catch (Exception e)
				{
					Console.WriteLine("web: error " + e.Message);
					try
					{
						context.Response.StatusCode = 500;
						context.Response.Close();
					}
					catch (Exception) { }
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			string rawUrl = context.Request.RawUrl ?? "/";
			string path = rawUrl;
			string query = string.Empty;
			int q = rawUrl.IndexOf('?');
			if (q >= 0)
			{
				path = rawUrl.Substring(0, q);
				query = rawUrl.Substring(q + 1);
			}
			string name = path.TrimStart('/');

			string body = null;
			if (name.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
			{
				body = AnswerPage(name, HttpUtility.ParseQueryString(query));
			}
			else if (name == "readCS2IP.txt")
			{
				body = Uri.EscapeDataString(BaseUrl);
			}
			else if (name == "GetServerConfig.txt")
			{
				string[] lines = new string[CONFIG_LINES];
				for (int i = 0; i < CONFIG_LINES; i++)
				{
					lines[i] = GetConfigLine(i);
				}
				body = string.Join("\r\n", lines);
			}
			else if (Array.IndexOf(DATA_FILES, name) >= 0)
			{
				body = ReadDataFile(name);
			}

			HttpListenerResponse response = context.Response;
			if (body == null)
			{
				response.StatusCode = 404;
				body = "not found";
			}
			byte[] bytes = new UTF8Encoding(false).GetBytes(body);
			response.ContentType = "text/plain; charset=utf-8";
			response.ContentLength64 = bytes.Length;
			response.OutputStream.Write(bytes, 0, bytes.Length);
			response.Close();
		}

		// The file's text, or null when it is not in the data folder.
		private string ReadDataFile(string name)
		{
			string file = Path.Combine(dataFolder, name);
			if (!File.Exists(file))
			{
				return null;
			}
			return File.ReadAllText(file, Encoding.UTF8);
		}

		// The file's non-empty lines; none when it is missing.
		private List<string> ReadDataLines(string name)
		{
			List<string> lines = new List<string>();
			string text = ReadDataFile(name);
			if (text == null)
			{
				return lines;
			}
			foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
			{
				if (line.Trim().Length > 0)
				{
					lines.Add(line.Trim());
				}
			}
			return lines;
		}

		// ---------------------------------------------------------------- .aspx pages

		// The escaped answer, or null for an unknown page.
		private string AnswerPage(string page, NameValueCollection query)
		{
			List<string> values;
			try
			{
				lock (stateLock)
				{
					values = RunPage(page, query);
				}
			}
			catch (Failure f)
			{
				values = new List<string>();
				values.Add("0");
				values.Add(f.Message);
			}
			if (values == null)
			{
				return null;
			}

			string log = "web: " + page + " -> " + values[0];
			if (values[0] == "0" && values.Count > 1)
			{
				log += " " + values[1];
			}
			Console.WriteLine(log);

			StringBuilder answer = new StringBuilder();
			for (int i = 0; i < values.Count; i++)
			{
				if (i > 0)
				{
					answer.Append("\r\n");
				}
				answer.Append(values[i]).Append(';');
			}
			return Uri.EscapeDataString(answer.ToString());
		}

		// Runs with the state locked; returns the answer's values, null for an unknown page.
		private List<string> RunPage(string page, NameValueCollection query)
		{
			List<string> a = new List<string>();
			a.Add("1");
			Account acc;
			switch (page)
			{
				case "reg.aspx":
					Reg(query["playerLoginName"], query["playerLoginPwd"], query["playerName"], a);
					return a;

				case "quickReg.aspx":
					QuickReg(a);
					return a;

				case "Login.aspx":
					acc = Authenticate(query);
					a.Add(acc.id);
					a.Add(acc.loginName);
					a.Add(acc.pwd);
					a.Add(acc.playerName);
					a.Add(acc.email);
					a.Add(acc.tel);
					a.Add(acc.isQuickReg ? "1" : "0");
					a.Add(Str(acc.gold));
					a.Add(Str(acc.silver));
					a.Add("0"); // moneyEx1
					a.Add("0"); // moneyEx2
					a.Add("0"); // moneyEx3
					a.Add("0"); // score
					a.Add(Str(acc.kills));
					return a;

				case "modifyName.aspx":
					acc = Authenticate(query);
					string newName = Trimmed(query["playerNewName"]);
					CheckName(newName, "昵称");
					Account holder = FindByPlayerName(newName);
					if (holder != null && holder != acc)
					{
						throw new Failure("昵称已被使用");
					}
					acc.playerName = newName;
					a.Add(acc.playerName);
					return a;

				case "modifyPwd.aspx":
					acc = Authenticate(query);
					string newPwd = Trimmed(query["playerNewPwd"]);
					CheckName(newPwd, "新密码");
					acc.pwd = newPwd;
					a.Add(acc.pwd);
					return a;

				case "addKillPoints.aspx":
					acc = Authenticate(query);
					acc.kills += ToInt(query["killPoints"]);
					a.Add(Str(acc.kills));
					return a;

				case "addDeadPoints.aspx":
					acc = Authenticate(query);
					acc.deaths += ToInt(query["deadPoints"]);
					a.Add(Str(acc.deaths));
					return a;

				case "passMonsterWave.aspx":
					acc = Authenticate(query);
					acc.silver += WaveMoney(query["wave"]);
					a.Add(Str(acc.silver));
					return a;

				case "getBillboard.aspx":
					Billboard(Trimmed(query["playerLoginName"]), a);
					return a;

				case "getPlayerItemList.aspx":
					acc = Authenticate(query);
					if (acc.items.Count == 0)
					{
						throw new Failure("没有物品");
					}
					a.Add(ItemList(acc));
					return a;

				case "getPlayerBasicInfo.aspx":
					acc = FindByPlayerName(Trimmed(query["playerName"]));
					if (acc == null)
					{
						throw new Failure("玩家不存在");
					}
					a.Add(acc.id);
					a.Add(acc.playerName);
					a.Add(Str(acc.gold));
					a.Add(Str(acc.silver));
					a.Add("0"); // moneyEx1
					a.Add("0"); // moneyEx2
					a.Add("0"); // moneyEx3
					a.Add("0"); // score
					a.Add(Str(acc.kills));
					a.Add(Str(acc.deaths));
					return a;

				case "YXBBuyItem.aspx":
					acc = Authenticate(query);
					BuyItem(acc, query["itemID"], false, a);
					return a;

				case "KOBBuyItem.aspx":
					acc = Authenticate(query);
					BuyItem(acc, query["itemID"], true, a);
					return a;

				case "KOBExchangeYXB.aspx":
					acc = Authenticate(query);
					int kob;
					if (!TryInt(query["KOB"], out kob) || kob < 1)
					{
						throw new Failure("兑换数量错误");
					}
					if (kob > acc.gold)
					{
						throw new Failure("余额不足");
					}
					acc.gold -= kob;
					acc.silver += kob * YXB_PER_KOB;
					a.Add(Str(acc.gold));
					a.Add(Str(acc.silver));
					return a;

				case "GetMyGunsInfo.aspx":
					acc = Authenticate(query);
					a.Add(GunsInfo(acc));
					return a;

				case "YXBBuyGun.aspx":
					acc = Authenticate(query);
					int gunID;
					if (!TryInt(query["itemID"], out gunID) || !WeaponAmmo().ContainsKey(gunID))
					{
						throw new Failure("未找到物品");
					}
					if (gunID == 0 || acc.guns.Contains(gunID))
					{
						throw new Failure("物品已购买");
					}
					acc.guns.Add(gunID);
					acc.guns.Sort();
					a.Add(Str(acc.silver)); // guns are paid on the client, nothing is charged here
					return a;

				case "playerSuggestions.aspx":
					string loginName = query["playerLoginName"] ?? string.Empty;
					string playerName = query["playerName"] ?? string.Empty;
					string data = query["data"] ?? string.Empty;
					Console.WriteLine("playerSuggestions: " + loginName + " (" + playerName + "): " + data);
					return a;
			}
			return null;
		}

		// ---------------------------------------------------------------- accounts

		private void LoadSeedAccounts()
		{
			foreach (string line in ReadDataLines("accounts.txt"))
			{
				// loginName|pwd|playerName|gold|silver|kills|deaths|isQuickReg
				string[] f = line.Split('|');
				if (f.Length < 8)
				{
					continue;
				}
				Account acc = NewAccount(f[0].Trim(), f[1].Trim(), f[2].Trim());
				acc.gold = ToInt(f[3]);
				acc.silver = ToInt(f[4]);
				acc.kills = ToInt(f[5]);
				acc.deaths = ToInt(f[6]);
				acc.isQuickReg = f[7].Trim() == "1";
			}
		}

		private Account NewAccount(string loginName, string pwd, string playerName)
		{
			Account acc = new Account();
			acc.id = Str(nextAccountID);
			nextAccountID++;
			acc.loginName = loginName;
			acc.pwd = pwd;
			acc.playerName = playerName;
			acc.created = DateTime.Now;
			acc.lastFree = acc.created;
			accounts.Add(acc);
			return acc;
		}

		private void Reg(string loginName, string pwd, string playerName, List<string> a)
		{
			loginName = Trimmed(loginName);
			pwd = Trimmed(pwd);
			playerName = Trimmed(playerName);
			CheckName(loginName, "登录名");
			CheckName(pwd, "密码");
			CheckName(playerName, "昵称");
			if (FindByLoginName(loginName) != null)
			{
				throw new Failure("登录名已被使用");
			}
			if (FindByPlayerName(playerName) != null)
			{
				throw new Failure("昵称已被使用");
			}
			Account acc = NewAccount(loginName, pwd, playerName);
			a.Add(acc.loginName);
			a.Add(acc.pwd);
		}

		private void QuickReg(List<string> a)
		{
			string id = Str(nextAccountID);
			string loginName = "qr" + id;
			string playerName = "玩家" + id;
			for (int n = 2; FindByLoginName(loginName) != null; n++)
			{
				loginName = "qr" + id + "_" + n;
			}
			for (int n = 2; FindByPlayerName(playerName) != null; n++)
			{
				playerName = "玩家" + id + "_" + n;
			}
			string pwd = Str(rnd.Next(100000, 1000000));

			Account acc = NewAccount(loginName, pwd, playerName);
			acc.silver = QUICK_REG_SILVER;
			acc.isQuickReg = true;

			a.Add(acc.id);
			a.Add(acc.loginName);
			a.Add(acc.pwd);
			a.Add(acc.playerName);
			a.Add(Str(acc.gold));
			a.Add(Str(acc.silver));
		}

		// The account the query's playerLoginName and playerLoginPwd name; a Failure otherwise.
		private Account Authenticate(NameValueCollection query)
		{
			Account acc = FindByLoginName(Trimmed(query["playerLoginName"]));
			if (acc == null)
			{
				throw new Failure("用户名不存在");
			}
			if (acc.pwd != Trimmed(query["playerLoginPwd"]))
			{
				throw new Failure("密码错误");
			}
			return acc;
		}

		private Account FindByLoginName(string loginName)
		{
			foreach (Account acc in accounts)
			{
				if (acc.loginName == loginName)
				{
					return acc;
				}
			}
			return null;
		}

		private Account FindByPlayerName(string playerName)
		{
			foreach (Account acc in accounts)
			{
				if (acc.playerName == playerName)
				{
					return acc;
				}
			}
			return null;
		}

		private static void CheckName(string value, string what)
		{
			if (value.Length == 0)
			{
				throw new Failure(what + "不能为空");
			}
		}

		// ---------------------------------------------------------------- billboard

		private void Billboard(string loginName, List<string> a)
		{
			List<Account> ranked = new List<Account>();
			foreach (Account acc in accounts)
			{
				if (acc.kills > 0)
				{
					ranked.Add(acc);
				}
			}
			ranked.Sort(delegate (Account x, Account y)
			{
				if (x.kills != y.kills)
				{
					return y.kills.CompareTo(x.kills);
				}
				return string.CompareOrdinal(x.loginName, y.loginName);
			});
			// Every ranked row; the rank is the place in the list.
			List<string> rows = new List<string>();
			int rank = -1;
			for (int i = 0; i < ranked.Count; i++)
			{
				rows.Add(ranked[i].playerName + "," + ranked[i].kills + "," + ranked[i].deaths);
				if (ranked[i].loginName == loginName)
				{
					rank = i;
				}
			}
			a.Add(string.Join("|", rows));
			a.Add(Str(rank));
		}

		// ---------------------------------------------------------------- money, items and guns

		// The goldenMoney (field 8) of the MonsterWaveData row with that wave level.
		private int WaveMoney(string waveText)
		{
			int wave;
			if (TryInt(waveText, out wave))
			{
				foreach (string line in ReadDataLines("MonsterWaveData.txt"))
				{
					string[] f = line.Split('|');
					if (f.Length > 8 && ToInt(f[0]) == wave)
					{
						return ToInt(f[8]);
					}
				}
			}
			throw new Failure("未找到怪物波");
		}

		private void BuyItem(Account acc, string itemText, bool withKOB, List<string> a)
		{
			int itemID;
			if (!TryInt(itemText, out itemID))
			{
				throw new Failure("未找到物品");
			}
			// itemID|itemName|describe|price1 (YXB)|price2 (KOB)|price3|expTime (hours)
			string[] row = null;
			foreach (string line in ReadDataLines("ItemData.txt"))
			{
				string[] f = line.Split('|');
				if (f.Length >= 7 && ToInt(f[0]) == itemID)
				{
					row = f;
					break;
				}
			}
			if (row == null)
			{
				throw new Failure("未找到物品");
			}

			int price = withKOB ? (int)ToFloat(row[4]) : ToInt(row[3]);
			int money = withKOB ? acc.gold : acc.silver;
			if (price <= 0)
			{
				throw new Failure(withKOB ? "该物品不能用KO币购买" : "该物品不能用游戏币购买");
			}
			if (money < price)
			{
				throw new Failure("余额不足");
			}
			if (withKOB)
			{
				acc.gold -= price;
			}
			else
			{
				acc.silver -= price;
			}

			int hours = ToInt(row[6]);
			OwnedItem item = new OwnedItem();
			item.itemID = itemID;
			item.start = DateTime.Now;
			item.end = hours > 0 ? item.start.AddHours(hours) : UNLIMITED_END;
			acc.items.Add(item);

			a.Add(ItemList(acc));
			a.Add(Str(itemID));
			a.Add(Str(withKOB ? acc.gold : acc.silver));
		}

		// id,start,end|id,start,end...
		private static string ItemList(Account acc)
		{
			List<string> parts = new List<string>();
			foreach (OwnedItem item in acc.items)
			{
				parts.Add(item.itemID + "," + Date(item.start) + "," + Date(item.end));
			}
			return string.Join("|", parts);
		}

		// WeaponData's itemID -> maxBullet.
		private Dictionary<int, int> WeaponAmmo()
		{
			Dictionary<int, int> ammo = new Dictionary<int, int>();
			foreach (string line in ReadDataLines("WeaponData.txt"))
			{
				string[] f = line.Split('|');
				if (f.Length >= 3)
				{
					ammo[ToInt(f[0])] = ToInt(f[2]);
				}
			}
			return ammo;
		}

		// created|lastFree|gunID,level,ammo,score|...
		private string GunsInfo(Account acc)
		{
			Dictionary<int, int> ammo = WeaponAmmo();
			List<int> guns = new List<int>();
			guns.Add(0);
			guns.AddRange(acc.guns);

			StringBuilder sb = new StringBuilder();
			sb.Append(Date(acc.created)).Append('|').Append(Date(acc.lastFree));
			foreach (int gun in guns)
			{
				int bullets;
				ammo.TryGetValue(gun, out bullets);
				sb.Append('|').Append(gun).Append(",1,").Append(bullets).Append(",0");
			}
			return sb.ToString();
		}

		// ---------------------------------------------------------------- small helpers

		private static string Str(int value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		private static string Date(DateTime value)
		{
			return value.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
		}

		private static string Trimmed(string value)
		{
			return value == null ? string.Empty : value.Trim();
		}

		private static bool TryInt(string text, out int value)
		{
			return int.TryParse(Trimmed(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		private static int ToInt(string text)
		{
			int value;
			TryInt(text, out value);
			return value;
		}

		private static float ToFloat(string text)
		{
			float value;
			float.TryParse(Trimmed(text), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			return value;
		}
	}
}
