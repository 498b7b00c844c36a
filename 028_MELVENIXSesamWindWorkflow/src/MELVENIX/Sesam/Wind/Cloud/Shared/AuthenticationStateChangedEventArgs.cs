using System;

namespace MELVENIX.Sesam.Wind.Cloud.Shared
{
    /// <summary>
    /// Sent when a user signs in or out; the user name is null after signing out.
    /// </summary>
    public class AuthenticationStateChangedEventArgs : EventArgs
    {
        public AuthenticationStateChangedEventArgs(string userName)
        {
            UserName = userName;
        }

        public string UserName { get; }
    }
}
