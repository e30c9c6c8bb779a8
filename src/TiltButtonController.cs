/*
 * Drives the tilt axis from two on-screen buttons, and mirrors the axis back into them when input
 * comes from elsewhere. Awake caches the GuiScreenReposition and Start records base size and
 * positions, so Resize only gives correct results after Start has run. SetVisible, SetEnable and
 * IsVisible implement the toggled-GUI interface for the pair.
 */
using UnityEngine;

public class TiltButtonController : MonoBehaviour , IToggledGui 
{
	public UIButton tiltFrontButton;
	public UIButton tiltBackButton;
	
	GuiScreenReposition scrReposition;
	
	float maxWidth;
	float maxHeight;
	Vector3 maxLocalPosFront;
	Vector3 maxLocalPosBack;
	Vector3 maxScreenReposition;
	
	
	void Awake()
	{
		scrReposition = gameObject.GetComponent<GuiScreenReposition>();
	}
	
	// Use this for initialization
	void Start () 
	{
		maxWidth = tiltFrontButton.width;
		maxHeight = tiltFrontButton.height;
		maxLocalPosFront = tiltFrontButton.transform.localPosition;
		maxLocalPosBack = tiltBackButton.transform.localPosition;
		maxScreenReposition = scrReposition.screenRelativePosition;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GameInput.instance.useGUIasInput)
		{
			// Front is checked first, so holding both tilts forward (+1), and any state other than
			// ACTIVE on both buttons resets the axis to 0.
			if(tiltFrontButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
			{
				GameInput.instance.RightLeft = 1f;
			}
			else if(tiltBackButton.controlState == UIButton.CONTROL_STATE.ACTIVE)
			{
				GameInput.instance.RightLeft = -1f;
			}
			else 
			{
				GameInput.instance.RightLeft = 0f;
			}
		}
		else 
		{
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
	}
	
	public void OnButtonTiltFront()
	{
		if(GameInput.instance.useGUIasInput)
		{	
		}
	}
	
	public void OnButtonTiltBack()
	{
		if(GameInput.instance.useGUIasInput)
		{	
		}
	}
	
	/// <summary>
	/// Scales from the recorded base, not the current values: size 0.8 turns a 100×100 button at
	/// local x 200 into 80×80 at x 160, however often it is called.
	/// </summary>
	public void Resize (float size) 
	{
		
		tiltFrontButton.SetSize(maxWidth * size, maxHeight * size);
		tiltBackButton.SetSize(maxWidth * size, maxHeight * size);
		
		tiltFrontButton.transform.localPosition = maxLocalPosFront * size;
		tiltBackButton.transform.localPosition = maxLocalPosBack * size;
		scrReposition.screenRelativePosition = maxScreenReposition * size;
		scrReposition.Reposition();

	}
	
	public void SetVisible(bool state)
	{
		tiltFrontButton.Hide(!state);
		tiltBackButton.Hide(!state);
	}
	public bool IsVisible()
	{
		// Visibility is read from the front button only.
		return !tiltFrontButton.IsHidden();
	}
	public void SetEnable(bool state)
	{
		tiltBackButton.controlIsEnabled = state;
		tiltFrontButton.controlIsEnabled = state;
	}
}
