/*
 * Each test builds a fresh server folder with two accounts, one seat and one data file, points
 * MYSTIQUE_SERVER at it, then opens MainForm and works its controls by name. Control returns
 * through RunQueuedUpdates, which pumps the message loop so that queued work and timers run on the
 * test thread before any assertion. Because ThinClientApp.Agent is static, each test must leave it
 * shut down and logged out in Dispose, or the next login would get CODE_CORE_ALREADY_LOGGED_IN.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoreClient.Properties;
using Xunit;

namespace CoreClient.Tests
{
	/// <summary>
	/// Drives MainForm as a user would, against a server folder that each test makes, with the agent
	/// that ThinClientApp holds. The tests share that agent, so they run one after another.
	/// </summary>
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// A new GUID per test gives each test its own server folder name, so the session files and
		/// replica folders of different tests can't clash.
		/// </summary>
		private readonly string serverFolder = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"));
		private readonly MainForm form;

		/// <summary>
		/// Where the agent keeps the replicas of this test's server.
		/// </summary>
		private string LocalFolder
		{
			get
			{
				// This matches the agent's own layout of LocalApplicationData, then "MystiqueSdk",
				// then the server folder's name, with one folder per user below it.
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
					"MystiqueSdk", Path.GetFileName(serverFolder));
			}
		}

		public MainFormTests()
		{
			Directory.CreateDirectory(Path.Combine(serverFolder, "data"));
			File.WriteAllText(Path.Combine(serverFolder, "accounts"), "alice:secret\nbob:builder\n");
			// One seat means a single session of another user fills the server, which
			// ALoginIsRefusedWhenOtherUsersTakeEverySeat relies on.
			File.WriteAllText(Path.Combine(serverFolder, "seats"), "1");
			File.WriteAllText(Path.Combine(serverFolder, "data", "notes.txt"), "first note");
			Environment.SetEnvironmentVariable("MYSTIQUE_SERVER", serverFolder);

			form = new MainForm();
			form.Show();
			// Lets the timer find the agent running, as it does within a second of the window opening.
			RunQueuedUpdates(600);
		}

		public void Dispose()
		{
			// Shutdown comes first because it deletes the open session's file on the server, and
			// this must happen before the server folder is removed.
			ThinClientApp.Agent.Shutdown();
			form.Close();
			form.Dispose();
			Directory.Delete(serverFolder, true);
			if (Directory.Exists(LocalFolder))
			{
				Directory.Delete(LocalFolder, true);
			}
		}

		private T Find<T>(string name) where T : Control
		{
			// Single throws when no control, or more than one, has this name, so a renamed control
			// fails the test at once.
			return (T)form.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// Runs the form's queued updates until the condition holds or the time is up.
		/// </summary>
		private static void RunQueuedUpdates(int milliseconds, Func<bool> until = null)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// With no condition the loop always runs for the full time; the 10 ms sleep keeps the
			// wait from spinning.
			while ((until == null || false == until()) && watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		private static void WaitFor(Func<bool> condition)
		{
			RunQueuedUpdates(5000, condition);
			// The condition is checked once more after the wait, so a timeout fails with an
			// assertion rather than passing in silence.
			Assert.True(condition());
		}

		private void LogIn(string userName, string password)
		{
			Find<TextBox>("userNameTextBox").Text = userName;
			Find<TextBox>("passwordTextBox").Text = password;
			Find<Button>("loginButton").PerformClick();
			RunQueuedUpdates(600);
		}

		/// <summary>
		/// Logs in and returns whether the dialog that MainForm showed holds the given message; the
		/// dialog is closed here.
		/// </summary>
		private bool LogInShowsDialog(string userName, string password, string message)
		{
			bool messageShown = false;
			// A Windows Forms timer ticks on the UI thread, and it keeps ticking inside a modal
			// message loop, so it can close a dialog that blocks PerformClick.
			Timer dialogCloser = new Timer { Interval = 100 };
			dialogCloser.Tick += (sender, e) =>
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
				{
					// The message is found by comparing it with the values of the dialog's
					// non-public instance fields; because of |=, one match in any dialog is
					// enough.
					messageShown |= dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
						.Any(field => message.Equals(field.GetValue(dialog)));
					dialog.Close();
				}
			};
			dialogCloser.Start();
			LogIn(userName, password);
			// Disposing stops the timer, so later dialogs are not closed by it.
			dialogCloser.Dispose();
			return messageShown;
		}

		private void AssertLoggedOutLayout()
		{
			Assert.Equal(Resources.LoginButtonTitle, Find<Button>("loginButton").Text);
			Assert.True(Find<TextBox>("userNameTextBox").Enabled);
			Assert.True(Find<TextBox>("passwordTextBox").Enabled);
			Assert.False(Find<Button>("syncButton").Enabled);
		}

		[Fact]
		public void OpensInTheLoggedOutLayout()
		{
			AssertLoggedOutLayout();
		}

		[Fact]
		public void LogInWithAGoodAccountLocksTheUserNameAndAllowsSync()
		{
			LogIn("alice", "secret");

			WaitFor(() => Find<Button>("loginButton").Text == Resources.LogoutButtonTitle);
			Assert.Equal("alice", Find<TextBox>("userNameTextBox").Text);
			Assert.False(Find<TextBox>("userNameTextBox").Enabled);
			Assert.True(Find<Button>("syncButton").Enabled);
			Assert.Equal(Resources.TitleBarOnline, form.Text);
		}

		[Fact]
		public void SyncBringsTheDataFilesAndShowsTheSyncTime()
		{
			LogIn("alice", "secret");
			Find<Button>("syncButton").PerformClick();

			// The "lastsync" file is written only after every data file is copied, so its presence
			// means the copy is done.
			WaitFor(() => ThinClientApp.Agent.GetLastReplicationDateTime().Length > 0);
			RunQueuedUpdates(100);
			// With the test server, the replica of notes.txt lands under the server name, then
			// "alice", then "data".
			Assert.Equal("first note", File.ReadAllText(Path.Combine(LocalFolder, "alice", "data", "notes.txt")));
			DateTime syncTime = DateTime.Parse(ThinClientApp.Agent.GetLastReplicationDateTime());
			Assert.Equal(string.Format(Resources.LastSyncTimeMsgFormat, syncTime.ToShortDateString(), syncTime.ToShortTimeString()),
				Find<Label>("statusLabel").Text);
			Assert.True(Find<Button>("syncButton").Enabled);
		}

		[Fact]
		public void LogOutRestoresTheLoggedOutLayoutAndShutsTheAgentDown()
		{
			LogIn("alice", "secret");
			Find<Button>("loginButton").PerformClick();
			RunQueuedUpdates(100);

			AssertLoggedOutLayout();
			Assert.Equal(string.Empty, Find<TextBox>("passwordTextBox").Text);
			Assert.False(ThinClientApp.Agent.IsRunning());
			Assert.False(File.Exists(Path.Combine(serverFolder, "sessions", "alice")));
		}

		[Fact]
		public void AWrongPasswordIsRefusedAndCleared()
		{
			Assert.True(LogInShowsDialog("alice", "wrong", Resources.FailedToLoginErrorMsg));

			AssertLoggedOutLayout();
			Assert.Equal(string.Empty, Find<TextBox>("passwordTextBox").Text);
			Assert.False(ThinClientApp.Agent.IsLoggedIn());
		}

		[Fact]
		public void AnUnreachableServerIsReported()
		{
			// The form was already opened against the real folder; only the login looks at this
			// changed path, which doesn't exist.
			Environment.SetEnvironmentVariable("MYSTIQUE_SERVER", serverFolder + "-missing");

			Assert.True(LogInShowsDialog("alice", "secret", Resources.ErrorFailedToConnectToHost));

			AssertLoggedOutLayout();
			Assert.False(ThinClientApp.Agent.IsLoggedIn());
		}

		[Fact]
		public void ALoginIsRefusedWhenOtherUsersTakeEverySeat()
		{
			Directory.CreateDirectory(Path.Combine(serverFolder, "sessions"));
			// Bob's session file counts as one taken seat, and 1 taken ≥ 1 seat, so alice's login
			// is refused with CODE_LICENSE_MAX_COUNT_EXCEEDED.
			File.WriteAllText(Path.Combine(serverFolder, "sessions", "bob"), string.Empty);

			Assert.True(LogInShowsDialog("alice", "secret", Resources.ErrorLicenseCountExceeded));

			AssertLoggedOutLayout();
			Assert.False(ThinClientApp.Agent.IsLoggedIn());
		}

		[Fact]
		public void AnEmptyUserNameDisablesLogin()
		{
			TextBox userName = Find<TextBox>("userNameTextBox");
			userName.Text = "alice";
			// The name is set and then cleared so that the change event fires for an empty name.
			userName.Text = string.Empty;

			Assert.False(Find<Button>("loginButton").Enabled);
		}
	}
}
