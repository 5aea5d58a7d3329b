#region Using directives

using System;
using System.Windows.Forms;
using CoreClient.ViewLayer.Interfaces;

#endregion

namespace CoreClient.ViewLayer.Presenters
{
    /// <summary>
    /// Summary description for LoginPresenter.
    /// </summary>
    public class LoginPresenter
    {
        #region events

        /// <summary>
        /// OnLogIn handler - raised after the user has clicked on the login button
        /// </summary>
        public event EventHandler LoginButtonClick;

        /// <summary>
        /// OnQuit handler - raised after the user has clicked on the quit button
        /// </summary>
        public event EventHandler QuitButtonClick;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">ILoginView</param>
        public LoginPresenter (ILoginView view)
        {
            _loginView = view;
            view.Presenter = this;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Fills the given view (view) contents from the config file
        /// </summary>
        internal void PopulateFormFromConfig ()
        {
			// get the server, port & secure settings from the Agent
			string server = string.Empty;
			// These defaults only matter when the agent has no configured setting; port 8080 is
			// then replaced by the saved or resource default.
			bool secure = false;
			int port = 8080;
			// The server settings from the agent take precedence over the values saved from the
			// last login.
			if (ThinClientApp.Agent.GetConfiguredServerSetting (ref server, ref port, ref secure))
			{
				_loginView.ServerAddress = server;
				_loginView.Port = port.ToString ();
			}
			else
			{
				// otherwise, use the last known server, port & secure settings
				_loginView.ServerAddress = Properties.Settings.Default.LoginLastServerName;
				// A null saved port falls back to the default port from the resources; an empty
				// string is kept as it is.
				_loginView.Port = Properties.Settings.Default.LoginLastPort != null ? Properties.Settings.Default.LoginLastPort : Properties.Resources.DefaultUTSPort;
			}
			// The username always comes from the saved settings, whichever source supplied the
			// server.
			_loginView.Username = Properties.Settings.Default.LoginLastUserName;
        }

		/// <summary>
		/// Fills the form for a session that is already open, taking every field from the saved
		/// settings.
		/// </summary>
		internal void PopulateFormForLoggedInUser ()
		{
			_loginView.ServerAddress = Properties.Settings.Default.LoginLastServerName;
			_loginView.Port = Properties.Settings.Default.LoginLastPort;
			_loginView.Username = Properties.Settings.Default.LoginLastUserName;

			// The real password is not kept, so a placeholder fills the field to look complete.
			_loginView.Password = "FakePassword";
		}

        /// <summary>
        /// Logs in the user using the properties on this view.
        /// </summary>
        internal void PerformLogin()
        {
			// The values are captured before the form is disabled, so the handler gets what the
			// user typed.
			LoginEventArgs loginEventArgs = new LoginEventArgs(_loginView.ServerAddress, _loginView.Port, _loginView.Username, _loginView.Password);

			// The form is locked before the event is raised so the button cannot be pressed again
			// while the login runs.
			_loginView.EnableDisableLoginForm(false,false);
			
			// Raise the event
            LoginButtonClick?.Invoke(this, loginEventArgs);
		}

		/// <summary>
		/// Quits the thin client
		/// </summary>
		internal void Quit()
		{
			// Raise the event
			QuitButtonClick?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sets the login dialog fields to the last used values.
		/// </summary>
		internal void SaveLoginDialogFields()
		{
			// The values are read from the view, so any text in the fields, valid or not, is
			// saved; Save writes them so they survive a restart.
			Properties.Settings.Default.LoginLastServerName = _loginView.ServerAddress;
			Properties.Settings.Default.LoginLastPort = _loginView.Port;
			Properties.Settings.Default.LoginLastUserName = _loginView.Username;
			Properties.Settings.Default.Save();
		}
		#endregion

        #region private members

        /// <summary>
        /// A reference to the login view
        /// </summary>
        private readonly ILoginView _loginView;

		#endregion

    }
}
