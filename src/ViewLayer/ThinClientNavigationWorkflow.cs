/*
 * Shows one of several panels on a MainForm in response to a location string, and updates the
 * form's labels, cursor, title and Tools button to match. NavigateTo is the only entry point, and
 * the constructor calls it with "main" straight away. Most helpers hide the panels they don't need
 * and show their own. The login view reads the agent's logged-in state and the form's shutdown and
 * login flags to decide whether the login form is enabled. The workgroup view and the headless
 * login path ask the agent for the last sync time.
 */
#region Using directives

using CoreClient.ViewLayer.Interfaces;
using CoreClient.Properties;
using System;
using System.Windows.Forms;


#endregion

namespace CoreClient.ViewLayer
{
    /// <summary>
    /// This class maps navigation requests from the outside the 
    /// NavigationWorkflow world to the displaying of the corrisponding 
    /// view (e.g. user control)
    /// </summary>
    internal class ThinClientNavigationWorkflow : INavigationWorkflow
    {
        #region private members

        /// <summary>
        /// The main form hosting the views
        /// </summary>
        private MainForm mainForm;

        #endregion

        #region public constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="main"></param>
        public ThinClientNavigationWorkflow (MainForm main)
        {
            mainForm = main;

            // Navigating inside the constructor means the MainForm and its child controls must
            // already exist when this object is created.
            NavigateTo("main");
        }

        #endregion

        #region INavigationWorkflow methods

        /// <summary>
        /// This method maps a generic navigation request to the correct 
        /// view (usercontrol) and causes that view to display
        /// </summary>
        /// <param name="location">A string representing 
        /// a navigation location e.g. "login"</param>
        public void NavigateTo (string location)
        {
            // The progress bar is stopped only when the sync panel is hidden before the switch. If
            // the panel is still visible, for example on a repeated "sync" request, its bar keeps
            // running.
            if (!mainForm.SyncProgressControl.Visible)
            {
                mainForm.SyncProgressControl.StopProgressBar();
            }
            
            // A location that matches no case, including null, changes nothing beyond the
            // progress-bar check above.
            switch (location)
            {
                case "main":
                    mainForm.LoginControl.Hide();
                    mainForm.SyncProgressControl.Hide();
                    mainForm.WorkgroupSetControl.Hide();
                    mainForm.Show();
                    break;
                case "login":
                    ShowLoginControl();
                    break;
                case "workgroups":
                    ShowWorkgroupSetControl();
                    break;
                case "sync":
                    ShowSyncControl();
                    break;
                case "incrementalSync":
                    ShowIncrementalSyncNotification();
                    break;
            }
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Show the login control
        /// </summary>
        private void ShowLoginControl ()
        {
			// This logged-in flag decides two things below: whether headless mode shows the sync
			// time, and whether the busy message says logging out or logging in.
			bool isUTSAccessible = ThinClientApp.Agent.IsLoggedIn();
			
            mainForm.ToolsButton.Hide();
            mainForm.LoginControl.Show();
			mainForm.InstructionLabel.Text = CoreClient.Properties.Resources.InstructionLabelLogin;
            mainForm.StatusLabel.Text = String.Format ("{0}: {1}", CoreClient.Properties.Resources.Version, System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString());

            if (mainForm.EnforceHeadlessMode)
            {
                if (isUTSAccessible)
                {
                    // In headless mode with a live login, the instruction label is cleared.
                    UpdateSyncTime ();
                    mainForm.InstructionLabel.Text = string.Empty;
                }
            }

            mainForm.Text = CoreClient.Properties.Resources.TitleBarOffline;

			// While the agent is shutting down or a login or logout is under way, the form stays
			// disabled with a wait cursor. For example, if IsLoggedIn is true here, the status
			// shows the logging-out message.
			if (mainForm.IsAgentShuttingDown || mainForm.IsLoggingInOrOut)
			{
				mainForm.Cursor = Cursors.WaitCursor;
				mainForm.LoginControl.EnableDisableLoginForm(false, false);
                mainForm.StatusLabel.Text = isUTSAccessible ? CoreClient.Properties.Resources.LoggingOutMsg : CoreClient.Properties.Resources.LoggingInMsg;
			}
			else
			{
				mainForm.Cursor = Cursors.Default;
				mainForm.LoginControl.EnableDisableLoginForm(true, false);
				mainForm.StatusLabel.Text = String.Format ("{0}: {1}", CoreClient.Properties.Resources.Version, System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString());
			}

            // Focus is moved only when the form is visible.
            if (mainForm.Visible)
            {
                mainForm.ActiveControl = mainForm.InstructionLabel;
            }
			mainForm.SyncProgressControl.Hide();
            mainForm.WorkgroupSetControl.Hide();
        }

        /// <summary>
        /// show the Workgroup Set control
        /// </summary>
        private void ShowWorkgroupSetControl()
        {
			mainForm.InstructionLabel.Show();
			mainForm.InstructionLabel.Text = CoreClient.Properties.Resources.InstructionlabelWorkgroup;
            mainForm.LoginControl.Hide();
			mainForm.SyncProgressControl.Hide();
			mainForm.ToolsButton.Show();
			// The tree is rebuilt before the panel is shown, so the workgroups appear with current
			// data.
			mainForm.WorkgroupSetControl.UpdateTreeView();
            mainForm.WorkgroupSetControl.Show();
			mainForm.Cursor = Cursors.Default;

			UpdateSyncTime ();
        }

        /// <summary>
        /// show the sync control.
        /// </summary>
        private void ShowSyncControl()
        {
            mainForm.LoginControl.Hide();
            mainForm.WorkgroupSetControl.Hide();
            mainForm.ToolsButton.Hide();
            mainForm.InstructionLabel.Hide();
            mainForm.SyncProgressControl.Show();

            mainForm.StatusLabel.Text = CoreClient.Properties.Resources.SyncRunningMsg;
            // Refresh repaints the label immediately, so the message shows before the sync work
            // keeps the UI thread busy.
            mainForm.StatusLabel.Refresh ();
            mainForm.SyncProgressControl.StartProgressBar();
			mainForm.Cursor = Cursors.WaitCursor;
		}

        /// <summary>
        /// show the incremental sync notifications
        /// </summary>
		private void ShowIncrementalSyncNotification()
		{
			// Unlike the other views, this one leaves the visible panels as they are and changes
			// only the cursor and status text.
			mainForm.Cursor = Cursors.WaitCursor;
			mainForm.StatusLabel.Text = CoreClient.Properties.Resources.SyncRunningMsg;
			mainForm.StatusLabel.Refresh ();
		}

        /// <summary>
        /// Gets the last sync time and updates label
        /// </summary>
        private void UpdateSyncTime ()
        {
            string lastReplicationDateTime = ThinClientApp.Agent.GetLastReplicationDateTime ();
            // An empty result shows the sync error. A non-empty string that DateTime.TryParse
            // rejects leaves the status label unchanged. A parsed value is written with its short
            // date and short time into the resource format string.
            if (lastReplicationDateTime.Length > 0)
            {
                DateTime syncTime = new DateTime ();
                if (DateTime.TryParse(lastReplicationDateTime,out syncTime))
                {
                    mainForm.StatusLabel.Text = String.Format(CoreClient.Properties.Resources.LastSyncTimeMsgFormat, syncTime.ToShortDateString(), syncTime.ToShortTimeString());
                }
            }
            else
            {
                mainForm.StatusLabel.Text = CoreClient.Properties.Resources.SyncError;
            }
        }

        #endregion

    }
}
