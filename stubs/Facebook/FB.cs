// Stand-in for the Facebook sign-in service (not rebuilt): login succeeds, unless a test's own call
// turns AcceptsLogin off; a post is printed.
using System;

public static class FB
{
	// For tests only: off makes the login refused.
	public static bool AcceptsLogin = true;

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
