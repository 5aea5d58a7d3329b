/*
 * Contract for a login screen: editable connection and credential fields, enabling the form, and
 * receiving its presenter.
 */
using CoreClient.ViewLayer.Presenters;

namespace CoreClient.ViewLayer.Interfaces
{
    public interface ILoginView
    {
        string ServerAddress { get; set; }
        string Port { get; set; }

        string Username { get; set; }
        string Password { get; set; }

        void EnableDisableLoginForm(bool enableInputControls, bool enableLoginButton);

        LoginPresenter Presenter { set; }
    }
}
