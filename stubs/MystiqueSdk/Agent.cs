// Stand-in for the MystiqueSdk agent SDK, which can't be had here: see README.md.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace MystiqueSdk
{
	/// <summary>
	/// A local agent that runs inside the client's process. Its server is a folder on this machine,
	/// named by the environment variable MYSTIQUE_SERVER: the file "accounts" holds a "user:password"
	/// line for each account, the file "seats" the number of licence seats, the folder "sessions" a
	/// file for each user with an open session, and the folder "data" what a sync brings down. The
	/// replica and the last sync time of each user are kept under the local application data folder.
	/// </summary>
	public class Agent
	{
		public enum ErrorCode
		{
			CODE_CORE_LOGIN_SUCCESS,
			CODE_CORE_ALREADY_LOGGED_IN,
			CODE_LICENSE_MAX_COUNT_EXCEEDED,
			ERR_CORE_LOGIN_INVALID_USER_NAME_OR_PASSWORD,
			ERR_CORE_FAILED_TO_CONNECT_TO_HOST
		}

		private bool isRunning = false;
		private bool isOnline = false;
		private AgentEventsIF listener;

		// The open session: its server folder and user, both null while logged out.
		private string sessionServerFolder;
		private string sessionUserName;

		public static string GetProcessName()
		{
			return Process.GetCurrentProcess().ProcessName;
		}

		private static string ServerFolder
		{
			get { return Environment.GetEnvironmentVariable("MYSTIQUE_SERVER"); }
		}

		private static bool IsServerReachable()
		{
			return !string.IsNullOrEmpty(ServerFolder) && Directory.Exists(ServerFolder);
		}

		private static string LocalFolder
		{
			get
			{
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
					Environment.SpecialFolderOption.Create), "MystiqueSdk");
			}
		}

		/// <summary>
		/// The local folder of one user of one server, which holds that user's replica and last sync time.
		/// </summary>
		private static string UserFolder(string serverFolder, string userName)
		{
			return Path.Combine(LocalFolder, Path.GetFileName(serverFolder), userName);
		}

		public bool Start()
		{
			try
			{
				Directory.CreateDirectory(LocalFolder);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				return false;
			}
			this.isRunning = true;
			this.isOnline = IsServerReachable();
			return true;
		}

		public bool IsRunning()
		{
			return this.isRunning;
		}

		public void Reset()
		{
			this.isOnline = IsServerReachable();
		}

		public bool Shutdown()
		{
			if (false == this.isRunning)
			{
				return false;
			}
			EndSession();
			this.isRunning = false;
			Raise(l => l.OnAgentShutdown());
			return true;
		}

		public void RegisterForAgentEvents(AgentEventsIF listener)
		{
			this.listener = listener;
		}

		private void Raise(Action<AgentEventsIF> handler)
		{
			AgentEventsIF current = this.listener;
			if (current != null)
			{
				handler(current);
			}
		}

		/// <summary>
		/// Looks for the server again; an event is raised only when that changes the online state.
		/// </summary>
		public bool GoOnline()
		{
			bool nowOnline = IsServerReachable();
			if (nowOnline != this.isOnline)
			{
				this.isOnline = nowOnline;
				Raise(l => l.OnOnlineStateChanged(nowOnline));
			}
			return nowOnline;
		}

		public bool IsOnline()
		{
			return this.isOnline;
		}

		public ErrorCode Login(string userName, string password)
		{
			if (IsLoggedIn())
			{
				return ErrorCode.CODE_CORE_ALREADY_LOGGED_IN;
			}
			if (false == IsServerReachable())
			{
				return ErrorCode.ERR_CORE_FAILED_TO_CONNECT_TO_HOST;
			}
			string serverFolder = Path.GetFullPath(ServerFolder).TrimEnd(Path.DirectorySeparatorChar);
			bool isAccount = File.ReadAllLines(Path.Combine(serverFolder, "accounts"))
				.Select(line => line.Split(new[] { ':' }, 2))
				.Any(account => account.Length == 2 && account[0] == userName && account[1] == password);
			if (false == isAccount)
			{
				return ErrorCode.ERR_CORE_LOGIN_INVALID_USER_NAME_OR_PASSWORD;
			}

			// Every open session of another user takes a seat; this user's own may be taken over.
			string sessionsFolder = Path.Combine(serverFolder, "sessions");
			Directory.CreateDirectory(sessionsFolder);
			int seats = int.Parse(File.ReadAllText(Path.Combine(serverFolder, "seats")).Trim());
			int seatsTaken = Directory.GetFiles(sessionsFolder).Count(file => Path.GetFileName(file) != userName);
			if (seatsTaken >= seats)
			{
				return ErrorCode.CODE_LICENSE_MAX_COUNT_EXCEEDED;
			}
			File.WriteAllText(Path.Combine(sessionsFolder, userName), DateTime.Now.ToString("o"));

			this.sessionServerFolder = serverFolder;
			this.sessionUserName = userName;
			Raise(l => l.OnLoggedIn());
			return ErrorCode.CODE_CORE_LOGIN_SUCCESS;
		}

		public bool Logout()
		{
			if (false == IsLoggedIn())
			{
				return false;
			}
			EndSession();
			Raise(l => l.OnLoggedOut());
			return true;
		}

		private void EndSession()
		{
			if (IsLoggedIn())
			{
				try
				{
					File.Delete(Path.Combine(this.sessionServerFolder, "sessions", this.sessionUserName));
				}
				catch (IOException)
				{
					// The server can't be reached: its seat is freed there by hand.
				}
				this.sessionServerFolder = null;
				this.sessionUserName = null;
			}
		}

		public bool IsLoggedIn()
		{
			return this.sessionUserName != null;
		}

		public string GetLoggedInUserName()
		{
			return this.sessionUserName ?? string.Empty;
		}

		public string GetLoggedInServerName()
		{
			return IsLoggedIn() ? Path.GetFileName(this.sessionServerFolder) : string.Empty;
		}

		/// <summary>
		/// Returns at once. A background thread copies the server's data files into the replica,
		/// every file when forceBulk, else only the new or changed ones, then records the time.
		/// </summary>
		public void ReplicateServerData(bool forceBulk)
		{
			string serverFolder = this.sessionServerFolder;
			string userName = this.sessionUserName;
			Thread replication = new Thread(() =>
			{
				Raise(l => l.OnReplicationStarted());
				bool success = false;
				try
				{
					if (userName != null)
					{
						string userFolder = UserFolder(serverFolder, userName);
						string source = Path.Combine(serverFolder, "data");
						string replica = Path.Combine(userFolder, "data");
						foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
						{
							string target = Path.Combine(replica, file.Substring(source.Length + 1));
							if (forceBulk || false == File.Exists(target) ||
								false == File.ReadAllBytes(target).SequenceEqual(File.ReadAllBytes(file)))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(target));
								File.Copy(file, target, true);
							}
						}
						File.WriteAllText(Path.Combine(userFolder, "lastsync"), DateTime.Now.ToString("o"));
						success = true;
					}
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
				{
				}
				Raise(l => l.OnReplicationStopped(success));
			});
			replication.IsBackground = true;
			replication.Start();
		}

		/// <summary>
		/// The time the logged-in user's last sync finished, in round-trip form, or "" if there was none.
		/// </summary>
		public string GetLastReplicationDateTime()
		{
			if (IsLoggedIn())
			{
				string lastSyncFile = Path.Combine(UserFolder(this.sessionServerFolder, this.sessionUserName), "lastsync");
				if (File.Exists(lastSyncFile))
				{
					return File.ReadAllText(lastSyncFile);
				}
			}
			return string.Empty;
		}
	}
}
