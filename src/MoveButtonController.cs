/*
 * Connects the on-screen drive and tilt buttons to the shared GameInput axes and to the driver
 * animation. SetControls picks the button pair and registers InputDelegate on four buttons, so it
 * must run before touches can animate the driver. SetDriver supplies the Animation that
 * InputDelegate cross-fades. Each frame Update either writes the axes from button states or, when
 * input comes from elsewhere, mirrors the axes back into the buttons. The isBrake flag, set and
 * cleared by InputDelegate, decides whether Update lets the brake sound fade.
 */
using UnityEngine;

public class MoveButtonController : MonoBehaviour , IToggledGui
{
	public UIButton moveForwardButton;
	public UIButton moveReverseButton;
	public UIButton moveForwardButtonAlt;
	public UIButton moveReverseButtonAlt;
	public UIButton tiltFrontButton;
	public UIButton tiltBackButton;
	
	GuiScreenReposition scrReposition;
	
	/// <summary>
	/// Base button size, captured in Start from whichever forward button is assigned at that
	/// moment; Resize scales from it.
	/// </summary>
	float maxWidth;
	float maxHeight;
	Vector3 maxScreenReposition;
	
	Animation driverAnim;
	bool isBackward = false;
	bool isBrake = false;

    Motorcycle_Controller mc;

    /// <summary>
    /// Animation state names for a car; Start swaps them for motorcycle names when the player's
    /// controller reports the MOTORBIKE form factor.
    /// </summary>
    string idle = "car_idle";
    string run = "car_run";
    string reverse = "car_reverse";

	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		maxWidth = moveForwardButton.width;
		maxHeight = moveForwardButton.height;

        mc = GameManager.instance.player.GetComponent<Motorcycle_Controller>();
        if (mc.formFactor == Motorcycle_Controller.form.MOTORBIKE)
        {
            idle = "motorcycle_idle";
            run = "motorcycle_run";
            reverse = "motorcycle_reverse";
        }
	}
	
	public void SetControls(CONTROL value)
	{
		// INDEPENDENT replaces the forward and reverse buttons with the Alt pair, and every later
		// use of these fields, including Update and Resize, then refers to the Alt buttons.
		if(value == CONTROL.INDEPENDENT)
		{
			moveForwardButton = moveForwardButtonAlt;
			moveReverseButton = moveReverseButtonAlt;
		}
		
		moveForwardButton.AddInputDelegate(InputDelegate);
		moveReverseButton.AddInputDelegate(InputDelegate);
		tiltFrontButton.AddInputDelegate(InputDelegate);
		tiltBackButton.AddInputDelegate(InputDelegate);
	}
	
	public void SetDriver(Animation driver)
	{
		driverAnim = driver;
	}
	
	void InputDelegate(ref POINTER_INFO ptr)
	{
		if(GameManager.instance.isDead)
		{
			return;
		}
		
		// Buttons are told apart by GameObject name, so the Alt buttons only drive the animation
		// if they carry these same names.
		if(ptr.targetObj.gameObject.name == "MoveForwardButton")
		{
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
			{
                driverAnim.CrossFade(run);
			}
            if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || 
			    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || 
			    ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
            {
                driverAnim.CrossFade(idle);
            }
            
		}
		
		if(ptr.targetObj.gameObject.name == "MoveReverseButton")
		{
			if(ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
			{
				// Brake sound and dust only start when the vehicle is grounded.
				if(mc.isGround)
				{
					GameManager.instance.GetBrakeFX().volume = 1f;
					GameManager.instance.PlayBrakeFX();
					
					mc.BrakeDust(true);
				}
				// Stays true until the reverse animation starts or the button is released, which
				// keeps Update from fading out the brake sound.
				isBrake = true;
			}
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || 
			    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || 
			    ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
			{
                Debug.Log("STOP MUNDUR");
                driverAnim.CrossFade(idle);
				isBackward = false;
				isBrake = false;
				
				mc.BrakeDust(false);
				
				// Returning here skips the reverse-animation check for release events.
				return;
			}
			
			// Switches to the reverse animation once per hold. isBackward blocks repeats until
			// release, and the switch also needs the game to report backward motion, the button
			// still ACTIVE and the vehicle on the ground.
			if(GameManager.instance.isBackward && !isBackward && 
			moveReverseButton.controlState == UIButton.CONTROL_STATE.ACTIVE
			&& GameManager.instance.GetIsGround())
			{
                Debug.Log("ANIM MUNDUR");
				isBackward = true;
                driverAnim.CrossFade(reverse);
				isBrake = false;
				
				GameManager.instance.player.GetComponent<Motorcycle_Controller>().BrakeDust(false);
			}
		}
	}
	
	
	
	
	// Update is called once per frame
	void Update () 
	{
		if(GameInput.instance.useGUIasInput)
		{
			if(moveForwardButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
			{
				GameInput.instance.ForwardBackward = 1f;
			}
			// Checked after forward, so holding both buttons yields -1.
			if(moveReverseButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
			{
				GameInput.instance.ForwardBackward = -1f;
			}
			// The axis only returns to 0 when both buttons are NORMAL; any other state keeps the
			// last value.
			if(moveReverseButton.controlState == UIButton.CONTROL_STATE.NORMAL &&
			   moveForwardButton.controlState == UIButton.CONTROL_STATE.NORMAL )
			{
				GameInput.instance.ForwardBackward = 0f;
			}
			if(tiltFrontButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
			{
				GameInput.instance.RightLeft = 1f;
			}
			if(tiltBackButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
			{
				GameInput.instance.RightLeft = -1f;
			}
			if(tiltBackButton.controlState == UIButton.CONTROL_STATE.NORMAL &&
			   tiltFrontButton.controlState == UIButton.CONTROL_STATE.NORMAL )
			{
				GameInput.instance.RightLeft = 0f;
			}
		}
		else 
		{
			if(GameInput.instance.ForwardBackward > 0)
			{
				moveForwardButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				moveReverseButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else if (GameInput.instance.ForwardBackward < 0)
			{
				moveReverseButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				moveForwardButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else 
			{
				moveForwardButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				moveReverseButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			if(GameInput.instance.RightLeft > 0)
			{
				tiltFrontButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				tiltBackButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else if (GameInput.instance.RightLeft < 0)
			{
				tiltBackButton.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
				tiltFrontButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			else 
			{
				tiltFrontButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				tiltBackButton.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
		}
		
		//set the brake to normal
		if(!isBrake)
		{
			// Volume drops by 1 per second while not braking, so full volume fades out in about
			// one second.
			GameManager.instance.GetBrakeFX().volume -= 1f * Time.deltaTime;
		}
	}
	
	
	
	public void OnButtonMoveReverse()
	{
		if(GameInput.instance.useGUIasInput)
		{	
		}
	}
	
	public void OnButtonMoveForward()
	{
		if(GameInput.instance.useGUIasInput)
		{
		}
	}
	
	public void Resize (float size)
	{
		moveForwardButton.SetSize(maxWidth *size, maxHeight * size);
		moveReverseButton.SetSize(maxWidth *size, maxHeight * size);
	}
	
	/// <summary>
	/// Only the drive pair is hidden or disabled here; the tilt buttons are left as they are.
	/// </summary>
	public void SetVisible(bool state)
	{
		moveForwardButton.Hide(!state);
		moveReverseButton.Hide(!state);
	}
	public bool IsVisible()
	{
		return !moveForwardButton.IsHidden();
	}
	public void SetEnable(bool state)
	{
		moveForwardButton.controlIsEnabled = state;
		moveReverseButton.controlIsEnabled = state;
	}
}
