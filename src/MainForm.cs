/*
 * Runs a login and sync window that drives the agent through ThinClientApp.Agent. The constructor
 * starts the agent, registers the form for its callbacks, draws the initial state, starts a 500 ms
 * polling timer and queues a go-online attempt on the thread pool. The timer and the login button
 * keep wasAgentRunning in step with the agent process, and UpdateUI turns that flag,
 * isReplicationRunning and the agent's login and online state into the controls' text and enabled
 * state. Agent callbacks set these flags and queue UpdateUI onto the form's thread with
 * BeginInvoke.
 */
using System;
using System.Windows.Forms;
using CoreClient.Properties;
using MystiqueSdk;

namespace CoreClient
{
	public partial class MainForm : Form, AgentEventsIF
	{
		/// <summary>
		/// UpdateUI shows the login controls whenever this is false, even if the agent reports a
		/// logged-in user.
		/// </summary>
		private Boolean wasAgentRunning = false;

		/// <summary>
		/// Set and cleared only by the replication callbacks; while true, UpdateUI shows the
		/// sync-running message and disables the sync button.
		/// </summary>
		private bool isReplicationRunning = false;

		public MainForm()
		{
			InitializeComponent();
			this.Icon = Resources.ApplicationIcon;

			ThinClientApp.Agent.Start();
			ThinClientApp.Agent.RegisterForAgentEvents(this);

			// wasAgentRunning is still false here, so the form opens in its login state until the
			// timer confirms that the agent is running.
			UpdateUI();
			this.detectAgentRunningTimer.Enabled = true;
			// GoOnline runs on a pool thread so the form can appear without waiting for it; its
			// return value is ignored here.
			System.Threading.ThreadPool.QueueUserWorkItem(this.GoOnlineThreadProc);

		}

		private void doneButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		private void GoOnlineThreadProc(object param)
		{
			ThinClientApp.Agent.GoOnline();
		}

		private void syncButton_Click(object sender, EventArgs e)
		{

			Boolean isOnline = ThinClientApp.Agent.IsOnline();
			// When offline, one blocking GoOnline attempt is made under a wait cursor, and the
			// sync only goes ahead if that attempt succeeds.
			if (false == isOnline)
			{
				// check connectivity once.
				Cursor.Current = Cursors.WaitCursor;
				isOnline = ThinClientApp.Agent.GoOnline();
				Cursor.Current = Cursors.Default;
			}
			if (isOnline)
			{
				// This is an exact match, so Ctrl+Shift gives false.
				bool isCtrlDown = (ModifierKeys == Keys.Control);
				ThinClientApp.Agent.ReplicateServerData(isCtrlDown);
			}
		} // syncButton_Click

		private Boolean IsAgentRunning()
		{
			wasAgentRunning = ThinClientApp.Agent.IsRunning();

			return wasAgentRunning;
		}

		private void detectAgentRunningTimer_Tick(object sender, EventArgs e)
		{
			// Looks the agent up by process name on every tick.
			System.Diagnostics.Process[] agentProcesses = System.Diagnostics.Process.GetProcessesByName(Agent.GetProcessName());
			bool processFound = (0 != agentProcesses.Length);

			// process wasn't running at app start, but is now
			if (processFound && (!wasAgentRunning))
			{
				// A process found by name is not enough: the flag is set only once IsRunning
				// agrees, and otherwise the next tick tries again.
				if (ThinClientApp.Agent.IsRunning())
				{
					wasAgentRunning = true;

					// cell wasn't available when app was launched, but now it's running
					ThinClientApp.Agent.Reset();
					UpdateUI();
				}
			}
			else if (!processFound)
			{
				// UI is refreshed only on the running-to-stopped transition, not on every tick
				// while the agent stays down.
				if (wasAgentRunning)
				{
					wasAgentRunning = false;

					// cell was running, but is now down
					UpdateUI();
				}
			}
		}

		private void UpdateUI()
		{
			Boolean isOnline = ThinClientApp.Agent.IsOnline();
			if (false == ThinClientApp.Agent.IsLoggedIn() ||
				 false == this.wasAgentRunning)
			{
				loginButton.Text = Resources.LoginButtonTitle;
				this.userNameTextBox.Enabled = true;
				this.passwordTextBox.Enabled = true;
				this.syncButton.Enabled = false;
				this.statusLabel.Text = string.Empty;
				this.Text = Resources.TitleBarOnline;
			}
			else
			{
				// status text
				if (isReplicationRunning)
				{
					this.statusLabel.Text = string.Format(Resources.SyncRunningMsgFormat, ThinClientApp.Agent.GetLoggedInUserName(), ThinClientApp.Agent.GetLoggedInServerName());
				}
				else
				{
					// timestamp
					if (isOnline)
					{
						string lastReplicationDateTimeString = ThinClientApp.Agent.GetLastReplicationDateTime();
						// An empty or unparsable timestamp leaves the status label with whatever
						// text it already had.
						if (lastReplicationDateTimeString.Length > 0)
						{
							DateTime lastReplicationDateTime = new DateTime();
							if (true == DateTime.TryParse(lastReplicationDateTimeString, out lastReplicationDateTime))
							{
								this.statusLabel.Text = string.Format(Resources.LastSyncTimeMsgFormat,
									lastReplicationDateTime.ToShortDateString(),
									lastReplicationDateTime.ToShortTimeString());
							}
						}
					}
					else
					{
						this.statusLabel.Text = Resources.SyncError;
					}
				}

				// controls
				this.userNameTextBox.Text = ThinClientApp.Agent.GetLoggedInUserName();
				this.loginButton.Text = Resources.LogoutButtonTitle;
				// disable replicate button if we're in the middle of a replicate operation
				this.syncButton.Enabled = (false == isReplicationRunning);
				this.loginButton.Enabled = true;
				this.userNameTextBox.Enabled = false;
				this.passwordTextBox.Enabled = false;
				this.userNameTextBox.Text = ThinClientApp.Agent.GetLoggedInUserName();

				// title bar
				if (isOnline)
				{
					this.Text = Resources.TitleBarOnline;
				}
				else
				{
					this.Text = Resources.TitleBarOffline;
				}
			}
		}

		private void loginButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Polling is paused so a tick cannot call Reset or UpdateUI partway through login
				// or logout; the finally block turns it back on and refreshes the UI, including
				// after the early return when Start fails.
				this.detectAgentRunningTimer.Enabled = false;
				if (false == ThinClientApp.Agent.IsLoggedIn() ||
					 (false == wasAgentRunning))
				{
					// attempt to login
					this.Cursor = Cursors.WaitCursor;
					this.statusLabel.Text = Resources.LoggingInMsg;
					// Lets the status text paint before the blocking agent calls.
					Application.DoEvents();

					if (false == ThinClientApp.Agent.IsRunning())
					{
						if (false == ThinClientApp.Agent.Start())
						{
							MessageBox.Show(Resources.FailedToLaunchCoreErrorMsg, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					Agent.ErrorCode iErr = ThinClientApp.Agent.Login(this.userNameTextBox.Text, this.passwordTextBox.Text);
					switch (iErr)
					{
						// Both success codes skip the message boxes.
						case Agent.ErrorCode.CODE_CORE_LOGIN_SUCCESS:
						case Agent.ErrorCode.CODE_CORE_ALREADY_LOGGED_IN:
                            break;
                        case Agent.ErrorCode.CODE_LICENSE_MAX_COUNT_EXCEEDED:
                            {
                                MessageBox.Show(Resources.ErrorLicenseCountExceeded, Resources.ServerLoginErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            break;
						case Agent.ErrorCode.ERR_CORE_LOGIN_INVALID_USER_NAME_OR_PASSWORD:
							{
								MessageBox.Show(Resources.FailedToLoginErrorMsg, Resources.ServerLoginErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
								passwordTextBox.Clear();
								userNameTextBox.Focus();
								userNameTextBox.SelectAll();
							}
							break;
						default:
                            {
                                MessageBox.Show(Resources.ErrorFailedToConnectToHost, Resources.ServerLoginErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
					}

					// Whatever code came back, if the agent still reports no login it is shut
					// down, and the flag is cleared only when Shutdown returns true.
					if (false == ThinClientApp.Agent.IsLoggedIn())
					{
						// shutdown if we launched the agent but we didn't succeed
						if (ThinClientApp.Agent.Shutdown())
						{
							this.wasAgentRunning = false;
						}
					}
				}
				else
				{
					this.Cursor = Cursors.WaitCursor;
					this.statusLabel.Text = Resources.LoggingOutMsg;
					Application.DoEvents();

					// attempt to logout and shutdown core
					if (ThinClientApp.Agent.Logout())
					{
						this.passwordTextBox.Clear();
					}
					if (this.wasAgentRunning)
					{
						ThinClientApp.Agent.Shutdown();
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
				this.detectAgentRunningTimer.Enabled = true;
				UpdateUI();
			}
		}

		private void userNameTextBox_TextChanged(object sender, EventArgs e)
		{
			// An empty user name disables login, although UpdateUI re-enables the button in its
			// logged-in branch.
			loginButton.Enabled = (this.userNameTextBox.Text.Length > 0);
		}

		private void InvokeUpdateUI()
		{
			// Queues UpdateUI on the form's thread and returns without waiting.
			this.BeginInvoke(new UpdateUIDelegate(this.UpdateUI));
		}
		#region AgentEvents Implementation
		void AgentEventsIF.OnLoggedIn()
		{
			InvokeUpdateUI();
		}

		void AgentEventsIF.OnLoggedOut()
		{
			InvokeUpdateUI();
		}

        void AgentEventsIF.OnReplicationStarted()
        {
            this.isReplicationRunning = true;
            InvokeUpdateUI();
        }

        void AgentEventsIF.OnReplicationStopped(bool success)
		{
			this.isReplicationRunning = false;
			InvokeUpdateUI();
		}

        void AgentEventsIF.OnAgentShutdown()
        {
            // Cleared before the refresh so UpdateUI shows the login state.
            this.wasAgentRunning = false;
            InvokeUpdateUI();
        }

        public void OnOnlineStateChanged(bool isOnline)
        {
            InvokeUpdateUI();
        }
        #endregion
        public delegate void UpdateUIDelegate();
    }
}
