// Stand-in for the Facebook sign-in service (not rebuilt): login is refused unless a test says otherwise.
using System;

public static class FB
{
	// For tests only: makes the login succeed.
	public static bool AcceptsLogin;

	public static bool IsLoggedIn { get; private set; }

	public static void Login(string scope, Action<bool> callback)
	{
		if (AcceptsLogin)
			IsLoggedIn = true;
		callback(IsLoggedIn);
	}

	public static void Feed(string caption)
	{
		UnityEngine.Host.Out.WriteLine("FB feed: " + caption);
	}
}
