// Stand-in for the native Android and iOS plug-ins: SA.Common.Pattern.Singleton,
// SA.Common.Models.Result, SPFacebook, FB_PostResult, AndroidTwitterManager, TWResult,
// AndroidMessage, IOSNativePopUpManager and GooglePlayManager. Nothing is shown or sent: each
// keeps what it was given, for the host to see.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern {
	public class Singleton<T> where T : new () {
		static T instance;

		public static T Instance { get { return instance == null ? instance = new T () : instance; } }
	}
}

namespace SA.Common.Models {
	public class Result {
		public bool IsSucceeded;
	}
}

public class FB_PostResult : SA.Common.Models.Result { }

public class TWResult : SA.Common.Models.Result { }

// Logs in and posts through the FB stand-in.
public class SPFacebook : SA.Common.Pattern.Singleton<SPFacebook> {
	public static event Action OnInitCompleteAction;
	public bool IsInited;

	public bool IsLoggedIn { get { return FB.isLoggedIn; } }
	public string AccessToken { get { return FB.accessToken; } }

	public void Init () {
		IsInited = true;
		if (OnInitCompleteAction != null) OnInitCompleteAction ();
	}
}

public class AndroidTwitterManager : SA.Common.Pattern.Singleton<AndroidTwitterManager> {
	public event Action<TWResult> OnTwitterInitedAction;
	public event Action<TWResult> OnAuthCompleteAction;
	public event Action<TWResult> OnPostingCompleteAction;
	public bool IsAuthed;
	// host: whether posts fail
	public bool failPosts;
	// host: the posts made
	public List<string> posts = new List<string> ();

	public void Init () { Raise (OnTwitterInitedAction, true); }

	public void PostWithAuthCheck (string status, Texture2D image) {
		if (!IsAuthed) {
			IsAuthed = true;
			Raise (OnAuthCompleteAction, true);
		}
		if (!failPosts) posts.Add (status);
		Raise (OnPostingCompleteAction, !failPosts);
	}

	static void Raise (Action<TWResult> action, bool ok) {
		if (action != null) action (new TWResult { IsSucceeded = ok });
	}
}

public static class AndroidMessage {
	// host: the messages shown, as "title: message"
	public static List<string> shown = new List<string> ();

	public static void Create (string title, string message) { shown.Add (title + ": " + message); }
}

public static class IOSNativePopUpManager {
	public static List<string> shown = new List<string> ();

	public static void showMessage (string title, string message) { shown.Add (title + ": " + message); }
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager> {
	// host: the achievements unlocked
	public List<string> unlocked = new List<string> ();

	public void UnlockAchievement (string achievementId) { unlocked.Add (achievementId); }
}
