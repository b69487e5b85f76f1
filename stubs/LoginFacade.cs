// Stand-in for the sign-in service, which cannot be had here: nobody is checked, LogIn() and
// LogOut() just switch the state. It starts logged out, and each switch changes CurrentUser and
// pushes the new user on ObserveUserChanges.
using System;
using System.Reactive.Subjects;

namespace DeepL.Models.Account
{
    public class LoginFacade : ILoginFacade
    {
        private readonly Subject<IUser> userChanges = new Subject<IUser>();

        public IObservable<IUser> ObserveUserChanges => userChanges;
        public IUser CurrentUser { get; private set; } = new User(false);

        public void LogIn()
        {
            ChangeUser(new User(true));
        }

        public void LogOut()
        {
            ChangeUser(new User(false));
        }

        private void ChangeUser(IUser user)
        {
            CurrentUser = user;
            userChanges.OnNext(user);
        }

        private class User : IUser
        {
            public User(bool isLoggedIn)
            {
                IsLoggedIn = isLoggedIn;
            }

            public bool IsLoggedIn { get; }
        }
    }
}
