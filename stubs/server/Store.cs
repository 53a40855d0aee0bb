// The accounts of the server stand-in, kept in <data folder>/accounts.json, and the sessions (in
// memory only: a restarted server asks the game to log in again).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json;

namespace Telrorex.ServerStandIn
{
	public class Store
	{
		private class Saved
		{
			public int next_user_id = 1;
			public List<Account> accounts = new List<Account>();
		}

		private readonly string m_file;
		private Saved m_saved = new Saved();
		// Session token -> account id.
		private readonly Dictionary<string, string> m_sessions = new Dictionary<string, string>();

		public Store(string dataDir)
		{
			Directory.CreateDirectory(dataDir);
			m_file = Path.Combine(dataDir, "accounts.json");
			Reload();
		}

		/// <summary>Reads the accounts as last saved (nothing saved: none).</summary>
		public void Reload()
		{
			m_saved = File.Exists(m_file) ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(m_file), Json.Files) : new Saved();
		}

		public IEnumerable<Account> accounts
		{
			get { return m_saved.accounts; }
		}

		public Account Find(string accountId)
		{
			return m_saved.accounts.Find(a => a.account_id == accountId);
		}

		public Account FindByUserId(long userId)
		{
			return m_saved.accounts.Find(a => a.user_id == userId);
		}

		public Account FindBySnId(string snId)
		{
			return string.IsNullOrEmpty(snId) ? null : m_saved.accounts.Find(a => a.sn_id == snId);
		}

		public Account Create()
		{
			Account account = new Account();
			account.user_id = m_saved.next_user_id++;
			do
			{
				account.account_id = RandomNumberGenerator.GetInt32(100000000, 1000000000).ToString() + RandomNumberGenerator.GetInt32(100, 1000).ToString();
			}
			while (Find(account.account_id) != null);
			m_saved.accounts.Add(account);
			return account;
		}

		/// <summary>Opens a session for the account and gives its token.</summary>
		public string OpenSession(Account account)
		{
			string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
			m_sessions[token] = account.account_id;
			return token;
		}

		public Account Session(string token)
		{
			string accountId;
			return (token != null && m_sessions.TryGetValue(token, out accountId)) ? Find(accountId) : null;
		}

		public void Save()
		{
			string temp = m_file + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(m_saved, Json.Files));
			File.Move(temp, m_file, true);
		}
	}
}
