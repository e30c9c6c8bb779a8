using UnityEngine;

/// <summary>
/// The race scene's manager: the run's state, coins and distance, the HUD and GUI controllers,
/// and the start and end of the race.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public enum LoseState { Crash, Drown, Fuel, Lose }

	public GameObject player;
	public Transform waterSplash;
	public SpriteText HUDCoin;
	public GameObject HUDBonus;
	public ParticleSystem terrainParticle;
	public ParticleSystem backFlipParticle;
	public ParticleSystem frontFlipParticle;
	public GameObject blobPlayer;
	public UIProgressBar acceleroBar;
	public GUIList GUIList;
	public int levelIdx;
	public AudioSource brakeFX;
	/// <summary>
	/// PlayFX plays the one whose object has the name it is given.
	/// </summary>
	public AudioSource[] sounds;

	public bool isDead = false;
	public bool isFinish = false;
	public bool hasStart = false;
	public bool isTutorial = false;
	public bool isBackward = false;
	public LoseState loseState;
	/// <summary>
	/// Coins of this run, banked into balance when it ends.
	/// </summary>
	public int cash;
	public int balance;
	public float distancePlayer;
	public RaceMode racemode;

	private Rigidbody body;
	private float startZ;
	private int level;

	void Awake () {
		instance = this;
		racemode = Database.racemode;
	}

	// The player's vehicle must start before this, so its smoke exists for StartRace.
	void Start () {
		balance = PlayerPrefs.GetInt ("balance");
		HUDCoin.Text = "" + (cash + balance);
		Motorcycle_Controller mc = GetMotorcyleController ();
		body = mc.body;
		startZ = body.position.z;
		GUIList.moveButtons.SetControls (Database.control);
		GUIList.moveButtons.SetDriver (mc.driver);
		GUIList.levelCompleted.isMultiPlayer = racemode == RaceMode.Multiplayer;
		// A multiplayer race starts when the other player is ready.
		if (racemode != RaceMode.Multiplayer) {
			StartRace ();
		}
	}

	void StartRace () {
		hasStart = true;
		Database.playCount++;
		GetMotorcyleController ().StartSmoke ();
		AndroidBridge.TrackPlaySession ();
		// A battle, or a race against a ghost, has its rival on the course's tier at the player's start.
		if (Database.isBattle || Database.againstGhost) {
			EnemyManager.instance.LoadEnemy (EnemyManager.instance.enemies[levelIdx].vehicle, player.transform.position, levelIdx);
		}
	}

	/// <summary>
	/// Follows the player's body while the run lasts; each 500 m completes a level, won when ahead
	/// of the opponent's Ghost or with no opponent.
	/// </summary>
	void Update () {
		if (!hasStart || isDead) {
			return;
		}
		distancePlayer = body.position.z - startZ;
		isBackward = body.velocity.z < 0f;
		if ((int)(distancePlayer / 500f) > level) {
			level++;
			Ghost opponent = FindObjectOfType (typeof(Ghost)) as Ghost;
			GUIList.levelCompleted.LevelCompleted (level, opponent == null || body.position.z > opponent.transform.position.z);
		}
	}

	public void Lose (LoseState state) {
		loseState = state;
		isDead = true;
	}

	public Motorcycle_Controller GetMotorcyleController () {
		return player.GetComponent<Motorcycle_Controller> ();
	}

	public void ShareReward (int reward) {
		balance += reward;
		PlayerPrefs.SetInt ("balance", balance);
		HUDCoin.Text = "" + (cash + balance);
	}

	public void ShowGui () {
		foreach (IToggledGui gui in GUIList.controllers) {
			gui.SetVisible (true);
		}
	}

	public void HideGui () {
		foreach (IToggledGui gui in GUIList.controllers) {
			gui.SetVisible (false);
		}
	}

	/// <summary>
	/// The black screen covers the view while the next scene loads.
	/// </summary>
	public void ShowLoading () {
		GUIList.blackScreen.renderer.material.color = Color.white;
	}

	public void GotoMain () {
		Application.LoadLevel ("Garage");
	}

	public void FinishGUI () {
		HideGui ();
		balance += cash;
		cash = 0;
		PlayerPrefs.SetInt ("balance", balance);
		AndroidBridge.StopTrackPlaySession ();
	}

	public void CameraZoom () {
		CamMarker.instance.GetCameraFollow ().offset *= 0.5f;
	}

	public AudioSource GetBrakeFX () {
		return brakeFX;
	}

	public void PlayBrakeFX () {
		if (Database.isSFXon) {
			brakeFX.Play ();
		}
	}

	public void PlayFX (string name) {
		if (!Database.isSFXon) {
			return;
		}
		foreach (AudioSource sound in sounds) {
			if (sound.name == name) {
				sound.Play ();
			}
		}
	}

	public bool GetIsGround () {
		return GetMotorcyleController ().isGround;
	}

	public void NetworkReady () {
		StartRace ();
	}

	public void SetEnemyType (int type) {
		EnemyManager.instance.LoadVehicle ((VehicleType)type, player.transform.position);
	}
}
