// Stand-in for the Facebook SDK: FB.Init, FB.Login, FB.Feed, FBResult and the Facebook.MiniJSON
// namespace. Nothing is sent: a feed post made while logged in is kept and answered with
// "posted":true; the host can refuse the login.
using System;
using System.Collections.Generic;

namespace Facebook.MiniJSON {
	// The game names the namespace and calls none of its members.
	public static class Json { }
}

public delegate void InitDelegate ();

public delegate void FacebookDelegate (FBResult result);

public class FBResult {
	public string Error;
	public string Text = "";
}

public static class FB {
	// host: whether the next login is refused
	public static bool refuseLogin;
	// host: the posts made
	public static List<string> posts = new List<string> ();
	internal static bool isLoggedIn;
	internal static string accessToken;

	public static void Init (InitDelegate onInitComplete) { onInitComplete (); }

	public static void Login (string scope, FacebookDelegate callback) {
		isLoggedIn = !refuseLogin;
		accessToken = isLoggedIn ? Guid.NewGuid ().ToString ("N") : null;
		callback (new FBResult { Error = isLoggedIn ? null : "login refused" });
	}

	public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback) {
		if (!isLoggedIn) {
			callback (new FBResult { Error = "not logged in" });
			return;
		}
		posts.Add (linkDescription);
		callback (new FBResult { Text = "{\"id\":\"" + posts.Count + "\",\"posted\":true}" });
	}
}
