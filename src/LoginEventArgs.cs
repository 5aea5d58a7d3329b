/*
 * Carries a login request's server address, port, username and password as event data, all set
 * together by the constructor.
 */
using System;

public class LoginEventArgs : EventArgs
{
    public string ServerAddress;
    /// <summary>
    /// Port stays a string and is never parsed here.
    /// </summary>
    public string Port;
    public string Username;
    public string Password;

    public LoginEventArgs(string serverAddress, string port, string username, string password)
    {
        this.ServerAddress = serverAddress;
        this.Port = port;
        this.Username = username;
        this.Password = password;
    }
}
