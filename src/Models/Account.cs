using System;

namespace DeepL.Models.Account
{
    /// <summary>
    /// The sign-in state. ObserveUserChanges pushes each later change of the current user.
    /// </summary>
    public interface ILoginFacade
    {
        IObservable<IUser> ObserveUserChanges { get; }
        IUser CurrentUser { get; }
    }

    public interface IUser
    {
        bool IsLoggedIn { get; }
    }
}
