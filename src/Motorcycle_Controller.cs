/*
 * Drives a physics car or motorbike from GameInput. Update turns input into accelerate, brake,
 * left and right flags, watches body roll to pay for flips, and sets engine pitch and exhaust
 * smoke. FixedUpdate turns those flags into torque impulses on the wheels and torque on the body,
 * and times airtime so a coin bonus is shown and paid on landing. Awake must find the driver
 * animation before Start, which needs body, wheels, forks, exhaust and GameManager's particle
 * prefab in place. Dead and Disable end the run by switching off input and this component; Dead
 * also picks camera, sounds and ragdoll by GameManager.loseState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;


public class Motorcycle_Controller : MonoBehaviour 
{
	public int carIdx;

	/// <summary>
	/// FixedUpdate drives rearWheels[0] for REAR_WD and FOUR_WD, and frontWheels[0] for FRONT_WD
	/// and FOUR_WD. Wheels at index 1 and above get torque whatever this type is, so NONE still
	/// drives those extra wheels.
	/// </summary>
	public enum eWheelDriveType { NONE, REAR_WD, FRONT_WD, FOUR_WD };
	/// <summary>
	/// Picks between the car_ and motorcycle_ animation clip names for the idle and win poses.
	/// </summary>
	public enum form {CAR, MOTORBIKE};

	public Rigidbody body;
	public eWheelDriveType wheelDriveType;
	public form formFactor;


	public List<Transform> frontForks 	= new List<Transform>();
	public List<Transform> rearForks 	= new List<Transform>();
	public List<Transform> frontWheels  = new List<Transform>();
	public List<Transform> rearWheels   = new List<Transform>();

	public float driveTorque             = 60.0f;
	public float brakeTorque             = 100.0f;
	public float reverseTorque           = 20.0f;
	public float brakeConstant           = 5f; 
	/// <summary>
	/// This cap is compared with each wheel rigidbody's angularVelocity.x, which Unity gives in
	/// radians per second. Drive torque is added only while the wheel spins slower than this value.
	/// </summary>
	public float maxDriveWheelVelocity   = 40.0f; 
	public float maxReverseDriveWheelVelocity = 40.0f; 
	private float maxDriveVelocitySquared;
	public  float inAirRotationSpeed     = 10f;
	public  float inGroundRotationSpeed  = 2f;

	public bool canReverse = true;		//Reverse after pressed Accelerate or not
	/// <summary>
	/// Scales the upward lift force that accelerate and left apply near the front wheel while the
	/// vehicle is grounded.
	/// </summary>
	public float wheelieStrength = 15f;
	public float fuelTank = 240f;

	private 	RaycastHit hit;

	private 	bool onGround;
	/// <summary>
	/// Starts true, so the first landing only clears it. After that it is true only while the
	/// airtime popup is showing for the current jump.
	/// </summary>
	private		bool airFlag 	= true;
	/// <summary>
	/// Stays false until the first grounded step, so airtime before any ground contact never earns
	/// a bonus.
	/// </summary>
	private		bool firstGround;
	/// <summary>
	/// Seconds without ground contact, built up from fixed steps and reset on every grounded step.
	/// </summary>
	private	 	float onAirTime  = 0;
	private 	float bonus 	 = 0f;
	public 		Transform centerOfMass;
	private 	SpriteText bonusText;

	private bool groundFlag;

	public Transform 	characterAttachPosition;
	public Animation 	driver;


	/// <summary>
	/// Exhaust smoke uses the min values while coasting and the max values while accelerating, or
	/// always when isPitching is set.
	/// </summary>
	private float minEmitSmoke 	= 6f;
	private float maxEmitSmoke 	= 16f;
	private float minSizeSmoke 	= 1.5f;
	private float maxSizeSmoke 	= 3;

	public float pitchVelocity 		= 1f;
	public float minPitch 			= 1f;
	public float maxPitch 			= 2.2f;
	/// <summary>
	/// When true, Update keeps smoke at max and never changes the audio pitch.
	/// </summary>
	public bool  isPitching 		= true;

	public ParticleSystem backflipParticle;
	public ParticleSystem frontflipParticle;
	
	private GameObject dust;
	public GameObject smoke;
	public Transform exhaust;
	
	private GameObject dustPS;
	private GameObject smokePS;
	/// <summary>
	/// Gates only the drive torque; brake and reverse torque and air rotation still work without
	/// fuel.
	/// </summary>
	private bool hasFuel = true;

	/// <summary>
	/// Set in FixedUpdate from groundDetect; it picks inAirRotationSpeed or inGroundRotationSpeed
	/// for body torque.
	/// </summary>
	private bool inAir;

	private AudioSource audioSource;
	private float pitch;
	/// <summary>
	/// Armed when roll enters 210–220 degrees and cleared, with a payout, when roll later goes
	/// above 320 or below 30.
	/// </summary>
	private bool flip;


	private bool accelerate;
	private bool brake;

	private bool left;
	private bool right;

	/// <summary>
	/// Taken from rearWheels[0] and used only to decide when to emit dust while accelerating.
	/// </summary>
	private GroundDetect rearGroundDetect;

	/// <summary>
	/// The vehicle counts as grounded if any one of these detectors reports ground; an empty array
	/// leaves it airborne every step.
	/// </summary>
	public GroundDetect[] groundDetect;

	[HideInInspector]
	public int[] upgradesLevel;

	public Transform blobShadow;

	public Collider[] wheelColliders;

	/// <summary>
	/// Each voice-clip flag lets its sound play once, until the flag is cleared again.
	/// </summary>
	private bool isYeah;
	private bool isUhoh;
	private bool isLaugh;

	/// <summary>
	/// Flips since the last paid landing; reset only when a landing pays a bonus above 1.
	/// </summary>
	private int flipCount;

	public bool inStopper;

	public bool torqueAffected;
	public bool leanAffected;
	public bool tractionAffected;

	/// <summary>
	/// Values of driveTorque and of the first front and rear wheel's static friction, as read in
	/// Start.
	/// </summary>
	public float defaultTorque;
	public float defaultFrontFriction;
	public float defaultRearFriction;

	/// <summary>
	/// Public copy of the grounded result, refreshed on every FixedUpdate while input is active.
	/// </summary>
	public bool isGround;

	/// <summary>
	/// Runs before Start, which plays an animation on driver and disables its colliders. Needs a
	/// child named "driver" under body, or GetComponent is called on a null transform.
	/// </summary>
	void Awake(){
		upgradesLevel = new int[5];
		maxDriveVelocitySquared = maxDriveWheelVelocity * maxDriveWheelVelocity;
		driver = body.transform.FindChild("driver").GetComponent<Animation>();
	}

	// Use this for initialization
	void Start () 
	{	
		// The engine sound comes from the body's AudioSource; Update drives its pitch, and
		// SetHasFuel and Dead start or stop it.
		audioSource = body.GetComponent<AudioSource>();

		// The extra wheelColliders stay inactive while driving; only a crash in Dead turns them
		// back on.
		ActivateWheelCollider(false);
	
		// Contacts between each wheel and the body are ignored, the wheel's spin has no
		// angular-velocity limit so maxDriveWheelVelocity is the only cap, and it can move only in
		// the Y–Z plane and turn only around X.
		foreach (Transform f in frontWheels)
		{
			Physics.IgnoreCollision(f.collider, body.collider);
			f.rigidbody.maxAngularVelocity = Mathf.Infinity;
			f.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}

		foreach (Transform f in rearWheels)
		{
			Physics.IgnoreCollision(f.collider, body.collider);
			f.rigidbody.maxAngularVelocity = Mathf.Infinity;
			f.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		}
		
		// Copies the centerOfMass marker's local position into the body rigidbody.
		SetCenterOfMass();

		bonus = 0;

		bonusText = GameManager.instance.HUDBonus.GetComponent<SpriteText>();

		// rearWheels, and below that rearForks and both wheel lists, must have at least one entry;
		// an empty list throws here.
		rearGroundDetect = rearWheels[0].GetComponent<GroundDetect>();

		Debug.Log("TerrainParticle : " + GameManager.instance.terrainParticle);
		// A dust instance from GameManager.terrainParticle is set at the origin of rearForks[0]
		// and stopped until BrakeDust or FixedUpdate emits it.
		dustPS = (GameObject) Instantiate(GameManager.instance.terrainParticle.gameObject);
		Debug.Log("DustPS : " + dustPS);
		Debug.Log("Forks : " + rearForks[0]);
		dustPS.transform.parent = rearForks[0];
		dustPS.transform.localPosition = Vector3.zero;
		dustPS.particleSystem.Stop();

		// The smoke instance sits at the exhaust and stays stopped until StartSmoke or
		// SetHasFuel(true) plays it.
		smokePS = (GameObject) Instantiate(smoke);
		smokePS.transform.parent = exhaust;
		smokePS.transform.localPosition = Vector3.zero;
		smokePS.particleSystem.Stop();

		defaultTorque = driveTorque;
		defaultFrontFriction = frontWheels[0].collider.material.staticFriction;
		defaultRearFriction = rearWheels[0].collider.material.staticFriction;

		Debug.Log("FRICTION : " + defaultRearFriction + " | " + defaultFrontFriction);

		if (formFactor == form.CAR)
		{
			driver.Play("car_idle");
		}else{
			driver.Play("motorcycle_idle");
		}

		// Driver colliders are off while riding, so the rider does not touch the vehicle or the
		// ground.
		Collider[] driverColliders = driver.GetComponentsInChildren<Collider>();

		foreach (Collider c in driverColliders)
		{
			c.enabled = false;
		}
	}

	public void StartSmoke()
	{
		smokePS.particleSystem.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		// Reads input only while input is active; FixedUpdate acts on the flags set here. Each
		// axis sets at most one of its two flags, and 0 leaves both false.
		if(GameInput.instance.isInputActive)
		{
			blobShadow.position = body.position;

			if(GameInput.instance.ForwardBackward > 0){
				accelerate = true;			
			}
			else
			{
				accelerate = false;
			}

			if(GameInput.instance.ForwardBackward < 0)
			{
				brake = true;//force backward
			}
			else
			{
				brake = false;
			}

			if(GameInput.instance.RightLeft < 0)
			{
				left = true;
			}else
			{
				left = false;	
			}

			if(GameInput.instance.RightLeft > 0)
			{
				right = true;
			}else
			{
				right = false;
			}

			// Roll is Unity's euler z in 0..360. From 215, reaching 330 pays once as a backflip
			// and reaching 20 pays once as a frontflip; staying between 30 and 320 keeps the flip
			// armed.
			if (body.rotation.eulerAngles.z > 210)
			{
				if (body.rotation.eulerAngles.z < 220)
				{
					flip = true;	
				}
			}

			if (body.rotation.eulerAngles.z > 320 && flip)
			{
				flip = false;
				Debug.Log("BACKFLIP");
				GameManager.instance.backFlipParticle.Emit(1);

				// Adds 50 cash and shows cash plus balance on the coin HUD.
				GameManager.instance.cash += 50;
				GameManager.instance.HUDCoin.Text = "" + (GameManager.instance.cash + GameManager.instance.balance);
				flipCount ++;
				Debug.Log("FLIP COUNT : " + flipCount);
			}

			if (body.rotation.eulerAngles.z < 30 && flip)
			{
				flip = false;
				Debug.Log("FRONTFLIP");
				GameManager.instance.frontFlipParticle.Emit(1);
 
				GameManager.instance.cash += 50;
				GameManager.instance.HUDCoin.Text = "" + (GameManager.instance.cash + GameManager.instance.balance);
				flipCount ++;
				Debug.Log("FLIP COUNT : " + flipCount);
			}

			if(isPitching)
			{
				smokePS.particleSystem.emissionRate = maxEmitSmoke;
				smokePS.particleSystem.startSize = maxSizeSmoke;
			}else{
				if(accelerate)
				{
					// Pitch rises by pitchVelocity per second up to maxPitch; at the default of 1,
					// going from 1 to 2.2 takes 1.2 s.
					pitch += pitchVelocity * Time.deltaTime;

					if(pitch > maxPitch)
					{
						pitch = maxPitch;
					}
					//Adjust emitmax by acceleration
					smokePS.particleSystem.emissionRate = maxEmitSmoke;
					smokePS.particleSystem.startSize = maxSizeSmoke;
				}else{
					// Pitch falls by 2 per second and is kept within [minPitch, maxPitch], so 2.2
					// drops to 1.0 in 0.6 s.
					pitch = Mathf.Clamp(pitch - Time.deltaTime * 2f,minPitch,maxPitch);

					smokePS.particleSystem.emissionRate = minEmitSmoke;
					smokePS.particleSystem.startSize = minSizeSmoke;
				}

				audioSource.pitch = pitch;
			}

		}
	}

	/// <summary>
	/// Starts or stops continuous dust; FixedUpdate emits dust particles on its own as well.
	/// </summary>
	public void BrakeDust(bool val)
	{
		if(val)
		{
			dustPS.particleSystem.Play();
		}else{
			dustPS.particleSystem.Stop();
		}
	}
	
	public void SetCenterOfMass()
	{	
		body.rigidbody.centerOfMass = centerOfMass.localPosition;
	}

	/// <summary>
	/// Switches off input and this component, stops both particle systems and marks the game dead.
	/// Unlike Dead, it leaves the camera, ragdoll and colliders untouched.
	/// </summary>
	public void Disable()
	{
		GameInput.instance.isInputActive = false;
		transform.GetComponent<Motorcycle_Controller>().enabled = false;
		smokePS.particleSystem.Stop();
		dustPS.particleSystem.Stop();
		GameManager.instance.isDead = true;
		audioSource.pitch = 1f;
	}

	/// <summary>
	/// Zeros the body's velocity and sets drag to 1.5 so it settles; brake is set for FixedUpdate
	/// to read.
	/// </summary>
	void StopMovement()
	{
		body.rigidbody.velocity = Vector3.zero;
		body.rigidbody.drag = 1.5f;
		brake = true;
	}

	public void WinState()
	{	
		if (formFactor == form.CAR)
		{
			driver.Play("car_win");
		}else{
			driver.Play("motorcycle_win");
		}
		StopMovement();
	}

	/// <summary>
	/// With false, FixedUpdate stops adding drive torque, and the smoke and engine audio stop.
	/// </summary>
	public void SetHasFuel(bool value)
	{
		hasFuel = value;

		if(value){
			smokePS.particleSystem.Play();
			audioSource.Play();
		}else{
			smokePS.particleSystem.Stop();
			audioSource.Stop();
		}
	}

	/// <summary>
	/// In the Tutorial scene it asks for a reload, but the rest of this method still runs in this
	/// call.
	/// </summary>
	public void Dead()
	{
		if (Application.loadedLevelName == "Tutorial")
		{
			Application.LoadLevel("Tutorial");


		}
		
		GameManager.instance.FinishGUI();
		GameInput.instance.isInputActive = false;
		transform.GetComponent<Motorcycle_Controller>().enabled = false;
		smokePS.particleSystem.Stop();
		
		body.GetComponent<CapsuleCollider>().enabled = true;
		smokePS.particleSystem.Stop();
		body.audio.maxDistance = 120f;
		bonusText.gameObject.SetActive(false);
		GameManager.instance.CameraZoom();
		
		Transform fixedCharacter = driver.transform.FindChild("Driver_Bip001");
		BlobShadowFollow blobShadowFollow = blobShadow.gameObject.AddComponent<BlobShadowFollow>();
		blobShadowFollow.target = body.transform;

		audioSource.pitch = minPitch;

		// Crash: the camera follows the driver bone, the driver is detached with its own blob
		// shadow, the death clip plays and the wheel colliders come on. Crash, Drown and any other
		// state without an early return then reach the ragdoll steps below.
		if(GameManager.instance.loseState == GameManager.LoseState.Crash)
		{
			CamMarker.instance.GetCameraFollow().target = fixedCharacter;
			driver.animation.enabled = false;
			
			driver.transform.parent = null;
			
			// The blob is turned 90 degrees on X to lie flat and follows the detached driver bone.
			GameObject blob2 = (GameObject) Instantiate(GameManager.instance.blobPlayer,fixedCharacter.position,Quaternion.identity);
			blob2.GetComponent<BlobShadowFollow>().target = fixedCharacter;
			blob2.transform.eulerAngles = new Vector3(90f,0f,0f);

			// A clip name with a Girl suffix is chosen when carIdx is 28; each voice clip below
			// makes the same choice.
			if (carIdx == 28)
			{
				GameManager.instance.PlayFX("deadGirl");	
			}else{
				GameManager.instance.PlayFX("dead");
			}
			ActivateWheelCollider(true);
		}

		// Drown: the camera stops following, the engine pitch is lowered to 0.4, and the driver is
		// detached with its animation off.
		if(GameManager.instance.loseState == GameManager.LoseState.Drown)
		{
			CamMarker.instance.GetCameraFollow().target = null;

			minPitch = 0.4f;
			body.audio.pitch = minPitch;
			
			driver.transform.parent = null;
			driver.animation.enabled = false;
		}

		// Fuel and Lose stop the vehicle and return early, which skips the ragdoll and
		// layer-collision steps.
		if(GameManager.instance.loseState == GameManager.LoseState.Fuel || GameManager.instance.loseState == GameManager.LoseState.Lose)
		{
			audioSource.Stop();

			GameInput.instance.enabled = false;
			body.rigidbody.velocity = Vector3.zero;
			body.rigidbody.drag = 1.5f;
			
			brake = true;
			return;
		}
		
		// After the ragdoll is switched on, collisions are turned back on between the Rider layer
		// and the Vehicle, RiderCollider, Rider and Wheel layers.
		transform.GetComponent<RagdollReference>().ActivateRagdoll();
		transform.GetComponent<RagdollReference>().ActivateVehicleRigidbody();
		transform.GetComponent<RagdollReference>().ActivateRigidbody();
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer ("Rider"),LayerMask.NameToLayer("Vehicle"),false);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer ("Rider"),LayerMask.NameToLayer("RiderCollider"),false);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer ("Rider"),LayerMask.NameToLayer("Rider"),false);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer ("Rider"),LayerMask.NameToLayer("Wheel"),false);

		BlobShadowFollow blobShadowFollow2 = blobShadow.gameObject.AddComponent<BlobShadowFollow>();
		blobShadowFollow2.target = body.transform;
	}

	/// <summary>
	/// Run 7 s after an uh-oh and 10 s after a laugh; it clears both flags, whichever call
	/// scheduled it.
	/// </summary>
	void ResetLaugh()
	{
		isLaugh = false;
		isUhoh  = false;
	}

	/// <summary>
	/// Scheduled 0.8 s after a paid landing; a new airtime popup cancels it.
	/// </summary>
	void HideBonus()
	{
		bonusText.gameObject.GetComponent<MeshRenderer>().enabled = false;
	}
	
	/// <summary>
	/// Turns the extra wheelColliders' GameObjects on or off together.
	/// </summary>
	void ActivateWheelCollider(bool val)
	{
		foreach (Collider c in wheelColliders)
		{
			c.gameObject.SetActive(val);
		}
	}

	public bool GetIsAccelerate()
	{
		return accelerate;
	}

	/// <summary>
	/// Time.deltaTime in FixedUpdate returns the fixed step, so every impulse here scales with it.
	/// With defaults and a 0.02 s step, drive torque is 60 × 0.02 = 1.2 per step.
	/// </summary>
	void FixedUpdate()
	{
		if(GameInput.instance.isInputActive){
			if(accelerate){
				if (wheelDriveType == eWheelDriveType.REAR_WD || wheelDriveType == eWheelDriveType.FOUR_WD)
				{
					if (rearWheels[0].rigidbody.angularVelocity.x < maxDriveWheelVelocity && hasFuel)
					{
						rearWheels[0].rigidbody.AddTorque(Vector3.right * driveTorque * Time.deltaTime, ForceMode.Impulse);
					}
				}

				if (wheelDriveType == eWheelDriveType.FRONT_WD || wheelDriveType == eWheelDriveType.FOUR_WD)
				{
					if (frontWheels[0].rigidbody.angularVelocity.x < maxDriveWheelVelocity && hasFuel)
					{
						frontWheels[0].rigidbody.AddTorque(Vector3.right * driveTorque * Time.deltaTime, ForceMode.Impulse);
					}
				}


				// Wheels from index 1 onward get the same capped torque no matter which drive type
				// is set.
				if (frontWheels.Count > 1)
				{
					for (int i = 1; i < frontWheels.Count; i++)
					{
						if (frontWheels[i].rigidbody.angularVelocity.x < maxDriveWheelVelocity && hasFuel)
						{
							frontWheels[i].rigidbody.AddTorque(Vector3.right * driveTorque * Time.deltaTime, ForceMode.Impulse);
						}
					}
				}


				if (rearWheels.Count > 1)
				{
					for (int i = 1; i < rearWheels.Count; i++)
					{
						if (rearWheels[i].rigidbody.angularVelocity.x < maxDriveWheelVelocity && hasFuel)
						{
							rearWheels[i].rigidbody.AddTorque(Vector3.right * driveTorque * Time.deltaTime, ForceMode.Impulse);
						}
					}
				}

				// In the air, accelerate turns the body one way for TILT and the opposite way for
				// INVERSE_TILT; other control modes add no torque here.
				if(inAir)
				{
					if(Database.control == CONTROL.TILT)
					{
						body.AddTorque(new Vector3(-inAirRotationSpeed * 100 * Time.deltaTime,0,0));
					}else if(Database.control == CONTROL.INVERSE_TILT){
						body.AddTorque(new Vector3(-inAirRotationSpeed * 100 * Time.deltaTime * -1,0,0));				
					}

				}else{
					body.AddTorque(new Vector3(-inGroundRotationSpeed * 100 * Time.deltaTime,0,0));

					// Lift = |acceleration.y| × wheelieStrength × speed² / 100, applied 0.5 below
					// the front wheel. For example 0.5 × 15 × 10² / 100 = 7.5.
					body.AddForceAtPosition(body.transform.up * Mathf.Abs(Input.acceleration.y) * wheelieStrength * body.velocity.sqrMagnitude / 100, new Vector3(body.transform.position.x,frontWheels[0].position.y - 0.5f,frontWheels[0].position.z));

					// Random.Range(0,3) on ints returns 0, 1 or 2, so dust is emitted on about a
					// third of grounded steps.
					if(rearGroundDetect.onGround && Random.Range(0,3) == 1)
					{
						dustPS.particleSystem.Emit(1);
					}
				}				
			}else if (brake)
			{
				// Braking turns the wheels backward with the speed-dependent torque, limited by
				// -maxReverseDriveWheelVelocity; the driven first wheels also get their
				// constraints set again.
				float calculateBrakeTorque = CalculateBrakeTorque();
				//reverse
				if (wheelDriveType == eWheelDriveType.REAR_WD || wheelDriveType == eWheelDriveType.FOUR_WD)
				{
					rearWheels[0].rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
					if (rearWheels[0].rigidbody.angularVelocity.x > -maxReverseDriveWheelVelocity)
					{
						rearWheels[0].rigidbody.AddTorque(Vector3.right * -calculateBrakeTorque * Time.deltaTime, ForceMode.Impulse);
					}
				}
				
				if (wheelDriveType == eWheelDriveType.FRONT_WD || wheelDriveType == eWheelDriveType.FOUR_WD)
				{
					frontWheels[0].rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
					if (frontWheels[0].rigidbody.angularVelocity.x > -maxReverseDriveWheelVelocity)
					{
						frontWheels[0].rigidbody.AddTorque(Vector3.right * -calculateBrakeTorque * Time.deltaTime, ForceMode.Impulse);
					}
				}
				
				
				if (frontWheels.Count > 1)
				{
					for (int i = 1; i < frontWheels.Count; i++)
					{
						if (frontWheels[i].rigidbody.angularVelocity.x > -maxReverseDriveWheelVelocity)
						{
							frontWheels[i].rigidbody.AddTorque(Vector3.right * -calculateBrakeTorque * Time.deltaTime, ForceMode.Impulse);
						}
					}
				}
				
				
				if (rearWheels.Count > 1)
				{
					for (int i = 1; i < rearWheels.Count; i++)
					{
						if (rearWheels[i].rigidbody.angularVelocity.x > -maxReverseDriveWheelVelocity)
						{
							rearWheels[i].rigidbody.AddTorque(Vector3.right * -calculateBrakeTorque * Time.deltaTime, ForceMode.Impulse);
						}
					}
				}


				if(inAir)
				{
					if(Database.control == CONTROL.TILT)
					{
						body.AddTorque(new Vector3(inAirRotationSpeed * 100 * Time.deltaTime,0,0));
					}else if(Database.control == CONTROL.INVERSE_TILT){
						body.AddTorque(new Vector3(inAirRotationSpeed * 100 * Time.deltaTime * -1,0,0));
					}else if(Database.control == CONTROL.INDEPENDENT){
						// INDEPENDENT scales the air rotation by the RightLeft axis, so it does
						// nothing at 0.
						body.AddTorque(new Vector3(GameInput.instance.RightLeft * inAirRotationSpeed * 100 * Time.deltaTime,0,0));
					}

				}else{
					body.AddTorque(new Vector3(inGroundRotationSpeed * 100 * Time.deltaTime,0,0));
				}
			}else{//NEUTRAL
			}

			// Sideways tilt beyond ±0.2 maps to -1, 0 or 1. It rotates the body only in the air
			// after the race has started; the bar shows 0, 0.5 or 1.
			if(Database.control == CONTROL.ACCELERO)
			{
				float val = 0f;

				if(Input.acceleration.x < -0.2f)
				{
					val = -1f;
				}else if (Input.acceleration.x > 0.2f)
				{
					val = 1f;
				}else{
					val = 0f;
				}

				if(inAir && GameManager.instance.hasStart)
				{
					body.AddTorque(new Vector3(val * inAirRotationSpeed * 100 * Time.deltaTime,0,0));
				}

				GameManager.instance.acceleroBar.Value = (val + 1f) / 2f;

			}

			// Left and right add their torque on top of any accelerate or brake torque in the same
			// step. Left on the ground also adds the wheelie lift.
			if(left){//Left key pressed
				Debug.Log("LEFT");
				if(!inAir){
					body.AddTorque(new Vector3(-inGroundRotationSpeed * 100 * Time.deltaTime,0,0));
					body.AddForceAtPosition(body.transform.up * Mathf.Abs(Input.acceleration.y) * wheelieStrength * body.velocity.sqrMagnitude / 100, new Vector3(body.transform.position.x,frontWheels[0].position.y - 0.5f,frontWheels[0].position.z));
				}
				else{
					Debug.Log("Torque Air : " + inAirRotationSpeed);
					body.AddTorque(new Vector3(-inAirRotationSpeed * 100 * Time.deltaTime,0,0));
				}
			}else if(right){//Right key pressed
				Debug.Log("RIGHT");
				if(!inAir){
					body.AddTorque(new Vector3(inGroundRotationSpeed * 100 * Time.deltaTime,0,0));
				}
				else{
					body.AddTorque(new Vector3(inAirRotationSpeed * 100 * Time.deltaTime,0,0));
				}
			}

			// Roll between 50 and 90 degrees with forward speed under 8 plays the uh-oh clip once,
			// until ResetLaugh 7 s later.
			if (body.transform.localEulerAngles.z < 90)
			{
				if (body.transform.localEulerAngles.z > 50)
				{
					if (body.rigidbody.velocity.z < 8 && !isUhoh)
					{
						isUhoh =  true;

						if (carIdx == 28)
						{
							GameManager.instance.PlayFX("uhohGirl");
						}else{
							GameManager.instance.PlayFX("uhoh");
						}

						Invoke("ResetLaugh", 7);
					}
				}
			}

			// Forward speed above 30 plays the laugh clip, at most once per 10 s.
			if (body.rigidbody.velocity.z > 30 && !isLaugh)
			{
				isLaugh = true;

				if (carIdx == 28)
				{
					GameManager.instance.PlayFX("laughGirl");
				}else{
					GameManager.instance.PlayFX("laugh");
				}
				Invoke("ResetLaugh", 10);
			}

			bool ifNoGround = true;
			foreach(GroundDetect gd in groundDetect)
			{
				if(gd.onGround)
				{
					ifNoGround = false;
				}
			}

			isGround = !ifNoGround;

			if(ifNoGround)
			{
				inAir = true;
				onAirTime += Time.deltaTime;
				float bonus1 = 0;
				float bonus2 = 0;
				float bonus3 = 0;

				// The popup appears only after 1 s of airtime and after the first ground contact.
				// airFlag makes the scale-in animation run once per jump and cancels a pending
				// HideBonus.
				if(onAirTime > 1 && firstGround)
				{
					if(!airFlag)
					{
						airFlag = true;
						bonusText.gameObject.GetComponent<MeshRenderer>().enabled = true;
						bonusText.transform.localScale = Vector3.zero;
						iTween.ScaleTo(bonusText.gameObject,iTween.Hash("x",1.5f,"y",1.5f,"time",.15,"easetype","easeInSine"));
						iTween.ScaleTo(bonusText.gameObject,iTween.Hash("x",1f,"y",1f,"delay",.15,"time",.08,"easetype","easeOutSine"));

						CancelInvoke("HideBonus");
					}

					//1st bonus
					if(onAirTime > 3.5f) //Amazing
					{
						bonus1 = 50;
						bonus2 = 97.5f;
						bonus3 = (onAirTime - 3.5f) * 80;
					}else if(onAirTime > 2 && onAirTime <= 3.5f)//Awesome
					{
						bonus1 = 50;
						bonus2 = (onAirTime - 2) * 65;
					}else if(onAirTime <= 2){
						bonus1 = (onAirTime-1)*50;
					}

					// The bonus grows in straight-line bands: 50 per second from 1 to 2 s, 65 per
					// second from 2 to 3.5 s, then 80 per second. At 3 s it is 50 + 65 = 115; at 4
					// s it is 50 + 97.5 + 40 = 187.5, shown as 187.
					bonus = bonus1 + bonus2 + bonus3;

					if(onAirTime <= 2 && (int)bonus > 0)
					{
						bonusText.Text = "AIRTIME\n+ " + (int)bonus + " coins";
					}else if(onAirTime > 2 && onAirTime <= 3.5f){
						bonusText.Text = "AWESOME AIRTIME\n+ " + (int)bonus + " coins";

						// The yeah clip plays once per jump in the middle band; landing afterwards
						// plays the crowd clip and clears the flag.
						if (!isYeah)
						{
							if (carIdx == 28)
							{
								GameManager.instance.PlayFX("yeahGirl");
							}else{
								GameManager.instance.PlayFX("yeah");
							}
							isYeah = true;
							Debug.Log("LAUGH");
						}

					}else if(onAirTime > 3.5f){
						bonusText.Text = "AMAZING AIRTIME\n+ " + (int)bonus + " coins";
					}
				}
			}else{
				inAir = false;
				firstGround = true;
				if (isYeah)
				{
					GameManager.instance.PlayFX("crowd");	
					Debug.Log("Crowd");
					isYeah = false;
				}

				// Pays the truncated bonus only when it is above 1 and hides the popup 0.8 s
				// later. Short hops under about 1.02 s pay nothing and keep flipCount.
				if(airFlag)
				{
					airFlag = false;
					if(bonus > 1f)
					{
						Invoke("HideBonus",0.8f);
						GameManager.instance.cash += (int)bonus;
						GameManager.instance.HUDCoin.Text = "" + (GameManager.instance.cash + GameManager.instance.balance);
						// More than 200 coins needs about 4.17 s of airtime: 147.5 + (4.17 − 3.5)
						// × 80 ≈ 201.
						if ((int)bonus > 200)
						{
							Debug.Log("Unlocked Achievement : The Jumper");
							
							if(!AndroidGameCenterManager.instance.failedLogin)
							{
								GooglePlayManager.Instance.UnlockAchievement("achievement_the_jumper");
							}
						}

						Debug.Log("FLIP COUNT : " + flipCount);
						// Needs exactly two flips since the last paid landing; three or more
						// unlock nothing.
						if (flipCount == 2)
						{
							Debug.Log("Unlocked Achievement : Flip Master");
							
							if(!AndroidGameCenterManager.instance.failedLogin)
							{
								GooglePlayManager.Instance.UnlockAchievement("achievement_the_flip_master");
							}
						}

						flipCount = 0;
					}
				}

				// Runs on every grounded step, so a jump's time and bonus start from zero again.
				onAirTime = 0;
				bonus = 0;
				
			}
		}
	}

	/// <summary>
	/// Coroutine that only waits secondsToReverse seconds and then ends.
	/// </summary>
	IEnumerator ReversingCoRtn(float secondsToReverse)
	{
		// wait a little bit
		yield return new WaitForSeconds(secondsToReverse);
	}
	
	/// <summary>
	/// Returns brakeTorque × exp(−brakeConstant / vz) + reverseTorque. With defaults, vz 5 gives
	/// 100 × e^−1 + 20 ≈ 56.8, and vz 50 gives ≈ 110.5.
	/// </summary>
	private float CalculateBrakeTorque()
	{
		float vz = body.rigidbody.velocity.z;
		// The floor at 0.0001 avoids dividing by zero or a negative speed. Standing still or
		// rolling backward makes the exponential about 0, which leaves only reverseTorque.
		vz = Mathf.Max(vz, 0.0001f);
		
		float brakeAmount = brakeTorque * Mathf.Exp( -1 * brakeConstant / vz );
		brakeAmount += reverseTorque;
		
		return brakeAmount;
	}
}
