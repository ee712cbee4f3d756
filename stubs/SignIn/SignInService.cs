// Stand-in for the game's sign-in and subscription service (what LoginManager.jds reaches): a local
// profile, named by the host's --profile option, signs in; no session is kept between runs; the
// subscription question always answers "not subscribed"; a user's picture is an address on this
// machine.
using System;

public class SignInProfile
{
    public string firstName;
}

public class SignInUser
{
    public string email;
    readonly SignInProfile profile;

    public SignInUser(string name)
    {
        email = name.ToLowerInvariant() + "@localhost";
        profile = new SignInProfile { firstName = name };
    }

    public SignInProfile GetProfile() { return profile; }
}

public class SignInService
{
    /// <summary>The local profile that signs in (the host's --profile option); none when empty.</summary>
    public static string LocalProfile = string.Empty;

    /// <summary>Resumes the session kept on the device: this stand-in keeps none.</summary>
    public void Resume(Action<SignInUser> done) { done(null); }

    public void LogIn(Action<SignInUser, Exception> done)
    {
        if (string.IsNullOrEmpty(LocalProfile)) done(null, new InvalidOperationException("no local profile"));
        else done(new SignInUser(LocalProfile), null);
    }

    public void isSuscribed(string email, Action<bool> done)
    {
        UnityEngine.Debug.Log("SignIn: is " + email + " subscribed? no");
        done(false);
    }

    public void getUrlImage(string email, Action<string, Exception> done) { done("http://localhost/avatars/" + email + ".png", null); }
}
