/*
 * Sets up Facebook and Twitter on Android and posts a distance score to either one, granting a
 * 100-coin reward through GameManager when the post succeeds. The lazy singleton creates its own
 * GameObject, and that object's Awake keeps it across scene loads and starts initialising both
 * services. A Facebook post takes two steps: PostFacebook stores the distance and logs in, then
 * the login callback sends the feed, and its result callback checks the response text. Twitter
 * posting goes through the plugin, whose completion event is handled here, and both success paths
 * set the shared posted flag.
 */
using UnityEngine;

using Facebook.MiniJSON;
using System;

public class AndroidSocialManager : MonoBehaviour {

	private static bool IsAuthenticated = false;

	private static AndroidSocialManager _instance = null;
	/// <summary>
	/// AddComponent runs Awake immediately, so the first access also initialises both services
	/// before the instance is returned.
	/// </summary>
	public static AndroidSocialManager instance
	{
		get 
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("AndroidSocialManager");
				_instance = go.AddComponent<AndroidSocialManager>();
			}
			
			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad (gameObject);
		InitFacebook ();
		InitTwitter ();
	}

	public void InitFacebook()
	{
		SPFacebook.OnInitCompleteAction += OnInit;
		SPFacebook.Instance.Init ();
		FB.Init (OnFBInit);
	}

	public void InitTwitter()
	{
		AndroidTwitterManager.Instance.Init ();
		AndroidTwitterManager.Instance.OnPostingCompleteAction += OnPostingCompleteAction;
		AndroidTwitterManager.Instance.OnAuthCompleteAction += OnAuthCompleteAction;
		AndroidTwitterManager.Instance.OnTwitterInitedAction += OnTwitterInitedAction;
	}
	
	/// <summary>
	/// With distance "250" the message begins "Beat my 250m"; the image upload and any
	/// authentication prompt are left to the plugin.
	/// </summary>
	public void PostTwitter(Texture2D imageTex, string distance)
	{
		AndroidTwitterManager.Instance.PostWithAuthCheck ("Beat my " + distance + "m in Mini Racing Adventures! https://play.google.com/store/apps/details?id=com.sylanor.miniracingadventures", imageTex);
		Debug.Log ("Twitter Post");
	}

	/// <summary>
	/// Holds the distance between PostFacebook and the login callback; a second call before the
	/// callback arrives replaces it.
	/// </summary>
	string myDistance = string.Empty;

	public bool posted = false;

	public void PostFacebook(string distance)
	{
		Debug.Log ("AndSocMgr Start");
		Debug.Log("FB INIT? : " + SPFacebook.Instance.IsInited);
		Debug.Log("FB Token? : " + !string.IsNullOrEmpty(SPFacebook.Instance.AccessToken));

		myDistance = distance;

		// An empty string requests no extra permissions; the feed is only sent from OnFBAuth once
		// login finishes.
		FB.Login(string.Empty, OnFBAuth);

		Debug.Log ("AndSocMgr Done");
	}

	private void OnFBAuth(FBResult result)
	{
		if(SPFacebook.Instance.IsLoggedIn) {
			Debug.Log("OnAuth Logged in");

			FB.Feed(string.Empty, "https://play.google.com/store/apps/details?id=com.sylanor.miniracingadventures", "Mini Racing Adventures", "Download for Android. Free!", "Beat my " + myDistance + "m in Mini Racing Adventures!", "http://images.example/share/Share.jpg", string.Empty, string.Empty, string.Empty, string.Empty, null, OnPosting);
			Debug.Log("SP FeedSharing");
		} else {
			AndroidMessage.Create ("Facebook", "Failed to post!");
			Debug.Log("FB Auth Failed");
		}
	}

	private void OnPosting(FBResult res)
	{
		Debug.Log("FB Result Err : " + res.Error);
		Debug.Log("FB Result Txt : " + res.Text);

		// Success is decided by a text match on the raw response rather than by res.Error.
		if(res.Text.Contains("\"posted\":true")) {
			Debug.Log("Posting complete");
			AndroidMessage.Create("Facebook", "Posting Success! You got 100 coins!");
			GameManager.instance.ShareReward(100);
			AndroidSocialManager.instance.posted = true;
		} else {
			AndroidMessage.Create ("Facebook", "Failed to post!");
			Debug.Log("Oops, post failed, something was wrong");
		}
	}

	private void OnPostingCompleteAction(TWResult result) {
		if (result.IsSucceeded) {
			Debug.Log ("Congrats, you just posted something to twitter");
			AndroidMessage.Create ("Twitter", "Posting Success! You got 100 coins!");
			GameManager.instance.ShareReward(100);
			AndroidSocialManager.instance.posted = true;
		} else {
			AndroidMessage.Create ("Twitter", "Failed to post!");
			Debug.Log ("Oops, post failed, something was wrong");
		}
	}

	private void OnAuthCompleteAction(TWResult result) {
		if (result.IsSucceeded) {
			OnAuth();
		}
	}

	/// <summary>
	/// Checks the manager's existing authorisation state rather than the init result.
	/// </summary>
	private void OnTwitterInitedAction(TWResult result) {
		if (AndroidTwitterManager.Instance.IsAuthed) {
			OnAuth();
		}
	}


	
	private void OnAuth() {
		IsAuthenticated = true;

	}

	private void OnFBInit() {
		IsAuthenticated = true;
		Debug.Log("FB INIT");
	}

	private void OnInit() {
		if(SPFacebook.Instance.IsLoggedIn) {
			IsAuthenticated = true;
			Debug.Log("FB LOGGED IN");
		} else {
			Debug.Log("FB NOT LOGGED IN");
		}
	}

	private void OnPost(FB_PostResult res) {
		
		if(res.IsSucceeded) {
			Debug.Log("Posting complete");
			AndroidMessage.Create("Facebook", "Posting Success! You got 100 coins!");
			GameManager.instance.ShareReward(100);
		} else {
			AndroidMessage.Create("Facebook", "Failed to post!");
			Debug.Log("Oops, post failed, something was wrong");
		}
	}
}
