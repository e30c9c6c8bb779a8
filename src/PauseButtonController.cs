/*
 * Runs the in-race pause menu, dialogs, retry, quit, sharing and stuck-vehicle respawn. Awake
 * finds the GuiScreenReposition, and Start records the pause button's base size and positions,
 * which Resize later scales. Pausing sets Time.timeScale to 0, so Resume, Retry, Quit and closing
 * the disconnect dialog each set it back to 1. The black-screen fades ignore time scale so they
 * keep animating. Update maps the Escape key to the topmost open layer.
 */
using UnityEngine;
using System.Collections;

public class PauseButtonController : MonoBehaviour , IToggledGui
{
	public UIButton pauseButton;
	public GameObject pausePanel;
	public GameObject pauseParent;
	public GameObject blackScreen;
	public GameObject dialogBox;
	public GameObject disconnectDialogBox;
	
	GuiScreenReposition screenRepos;
	
	float pausePanelX;
	float maxWidth;
	float maxHeight;
	Vector3 maxLocalPosPause;
	Vector3 maxScreenReposition;
	
	public Texture2D textureForPost;
	
	public AudioSource clickFX;
	public bool asRespawn =true;
	string androidLink = "https://store.example/android/racing-game";
	string iOSLink = "https://store.example/ios/racing-game";
	string androidLinkShort = "https://short.example/android";
	string iOSLinkShort = "https://short.example/ios";
	
	void Awake()
	{
		Debug.Log("Awake PauseButtonController");
		screenRepos = gameObject.GetComponent<GuiScreenReposition>();	
	}
	
	void OnDestroy()
	{
	}
	
	void Start()
	{
		maxWidth = pauseButton.width;
		maxHeight = pauseButton.height;
		// Base values that Resize multiplies. Because they are captured once, calling Resize(0.5f)
		// twice still gives half the base size, not a quarter.
		maxLocalPosPause = pauseButton.transform.localPosition;
		maxScreenReposition = screenRepos.screenRelativePosition;
		
		pausePanelX = pausePanel.transform.position.x;
		
		blackScreen.SetActive(true);
		
		
	}
	
	void Retry()
	{
		GameManager.instance.ShowLoading();
		// Time scale is global and a paused game leaves it at 0, so it is restored before the
		// scene reloads.
		Time.timeScale = 1f;
		Application.LoadLevel( Application.loadedLevel);
		if(Database.isSFXon)
		{
			clickFX.Play();
		}	
		// Shows an interstitial on even play counts except 6: counts 2, 4 and 8 show one, while 3
		// and 6 do not.
		if(Database.playCount % 2 == 0 && Database.playCount != 6 )
		{
				GoogleAnalyticsV3.instance.LogEvent("Monetization","Video Race #6",
					"Count",1);
			
				Database.ShowInterstitials();
				Debug.Log("Show Interstitial Retry Button");
		}
	}
	
	void DeactivateRestart()
	{
	}
	
	void CloseDialog()
	{
		dialogBox.SetActive(false);
	}
	
	void Resume()
	{
		Time.timeScale = 1f;
		GameManager.instance.ShowGui();
		
		iTween.FadeTo(blackScreen, iTween.Hash("alpha", 0f,
			                                                "time", 0.4f,
			                                                "easetype","easeOutQuad",
			                                               "ignoretimescale",true));
		
		pauseParent.SetActive(false);
		if(Database.isSFXon)
		{
			clickFX.Play();
		}
	}
	
	void HideDialog()
	{
		
		dialogBox.SetActive(false);
		// Closing the disconnect dialog also unpauses and resumes the race; the ordinary dialog
		// just closes.
		if(disconnectDialogBox.activeInHierarchy == true )
		{
			Time.timeScale = 1f;
			disconnectDialogBox.SetActive(false);
			Resume();
		}
		if(Database.isSFXon)
		{
			clickFX.Play();
		}
		
		
	}
	void ShowDialog()
	{
		dialogBox.SetActive(true);
		if(Database.isSFXon)
		{
			clickFX.Play();
		}
	}
	
	void Quit()
	{
		Time.timeScale = 1f;
		
		// isReturned is false only when leaving the Tutorial scene.
		if(Application.loadedLevelName == "Tutorial")
		{
			Database.isReturned = false;
		}
		else 
		{
			Database.isReturned = true;
		}
		
		
		
		//---- if multiplayer && not start (refund)-----
		
		if(GameManager.instance.racemode == RaceMode.Multiplayer && 
		   !GameManager.instance.hasStart)
		{
			Debug.Log("Refund");
		}
		
		if(Database.isSFXon)
		{
			clickFX.Play();
		}
		
		GameManager.instance.GotoMain();
		
		
	}
	
	public void Resize (float size) 
	{
		
		pauseButton.SetSize(maxWidth * size,maxHeight* size );
		pauseButton.transform.localPosition  = maxLocalPosPause * size;
		screenRepos.screenRelativePosition = maxScreenReposition * size;
		screenRepos.Reposition();

	}
	
	public void SetVisible(bool state)
	{
		pauseButton.Hide(!state);
	}
	public bool IsVisible()
	{
		return !pauseButton.IsHidden();
	}
	public void SetEnable(bool state)
	{
		pauseButton.controlIsEnabled = state;
	}
	
#region SHARING
	
	public void ShareFacebook()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Internet Not Reachable");
			AndroidMessage.Create("Network is unreachable", "Please connect to the Internet");
		}
		else
		{
			
			Debug.Log("Internet Reachable");
			
			Debug.Log("Facebook");
		
			// Distance is truncated to whole metres for the post: 123.9 becomes "123".
			string dplayer = ((int)GameManager.instance.distancePlayer).ToString();
			
			// Once AndroidSocialManager reports posted, further taps show a notice instead of
			// posting again.
			if(!AndroidSocialManager.instance.posted)
			{
				AndroidSocialManager.instance.PostFacebook(dplayer);
			}
			else 
			{
				AndroidMessage.Create("Hello" , "You have shared it!");
			}
			
			Debug.Log("Beat my " + dplayer + "m in Mini Racing Adventures!\niOS : "+
			          		iOSLink +"\nAndroid : "+ androidLink);
		}
		
	}
	
	public void ShareTwitter()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Internet Not Reachable");
			AndroidMessage.Create("Network is unreachable", "Please connect to the Internet");
		}
		else
		{
		
			Debug.Log("Twitter Reachable");
		
			string dplayer = ((int)GameManager.instance.distancePlayer).ToString();
			
			if(!AndroidSocialManager.instance.posted)
			{
				// The Twitter post also attaches textureForPost.
				AndroidSocialManager.instance.PostTwitter(textureForPost, dplayer);
			}
			else 
			{
				AndroidMessage.Create("Hello" , "You have shared it!");
			}
			
			Debug.Log("Beat my " + dplayer + "m in Mini Racing Adventures! [iOS]: "+
			          iOSLinkShort +" [Android]: "+ androidLinkShort);
		}
		
		
	}
	
	//--- Respawn the character when stuck ---
	
	void Respawn()
	{
		
		// Zeroes velocity on each non-kinematic Rigidbody under the child named body, then lifts
		// that child to y = 20 with x and z kept, so the vehicle falls back down from above.
		Transform characterBody = GameManager.instance.player.transform.FindChild("body");
		
		Debug.Log(characterBody.name);
		
		Rigidbody[] rbs = characterBody.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody rb in rbs)
		{
			if(!rb.isKinematic)
			{
				rb.velocity = Vector3.zero;
			}
		}
		
		characterBody.position = new Vector3(characterBody.position.x,
		                                     20f,
		                                     characterBody.position.z);
	}
	
	void OnPauseButton() 
	{
		// With asRespawn set, the pause button performs the same reset as Respawn, but on the
		// player's first child rather than the child named body, and the game is not paused.
		if(asRespawn)
		{
			Transform characterBody = GameManager.instance.player.transform.GetChild(0);
			
			Debug.Log(characterBody.name);
			
			Rigidbody[] rbs = characterBody.GetComponentsInChildren<Rigidbody>();
			foreach(Rigidbody rb in rbs)
			{
				if(!rb.isKinematic)
				{
					rb.velocity = Vector3.zero;
				}
			}
			
			characterBody.position = new Vector3(characterBody.position.x,
			                                     20f,
			                                     characterBody.position.z);
		}
		else 
		{
			//normal pause
			Time.timeScale = 0f;
			GameManager.instance.HideGui();
			
			// ignoretimescale is required here because time scale was just set to 0, which would
			// otherwise freeze the fade.
			iTween.FadeTo(blackScreen, iTween.Hash("alpha", 0.7f,
				                                                "time", 0.2f,
				                                                "easetype","easeOutQuad",
				                                               "ignoretimescale",true));
			pauseParent.SetActive(true);
		}
		
		
		// The click sound plays for both respawn and pause.
		if(Database.isSFXon)
		{
			clickFX.Play();
		}
		
		StartCoroutine(CoroutinePause());
		
	}
	
	IEnumerator CoroutinePause()
	{
		yield return 0;
	}

	

	void HandleOnTwitterPostResult (SA.Common.Models.Result res)
	{
		// A successful post awards 100 coins through ShareReward; a failure only shows a message.
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Twitter", "Posting Success, you got 100 coins!");
			GameManager.instance.ShareReward(100);
		} else {
			IOSNativePopUpManager.showMessage("Twitter", "Posting Failed.");
		}
	}
	
	void HandleOnFacebookPostResult (SA.Common.Models.Result res)
	{
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Facebook", "Posting Success, you got 100 coins!");
			GameManager.instance.ShareReward(100);
		} else {
			IOSNativePopUpManager.showMessage("Facebook", "Posting Failed.");
		}
	}
	
#endregion
	
	// Update is called once per frame
	void Update () 
	{
		// Escape closes layers in priority order: open dialog, disconnect dialog, then pause menu.
		// Otherwise it pauses, except in multiplayer or once the race is finished or the player is
		// dead.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Back Button");
			if(dialogBox.activeInHierarchy)
			{
				
				HideDialog();
				
			}
			else if(disconnectDialogBox.activeInHierarchy)
			{
				
				HideDialog();
				
			}
			else if(pauseParent.activeInHierarchy)
			{
				
				Resume();
				
			}
            else if (Database.racemode == RaceMode.Multiplayer)
            {
                Debug.Log("MULTIPLAYER : DISABLED PAUSE");
            }
			else if(!GameManager.instance.isFinish && !GameManager.instance.isDead)
			{
				
				OnPauseButton();
				
			}
			
		}
	
	}
}
