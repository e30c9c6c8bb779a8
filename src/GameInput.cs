/*
 * Holds throttle and tilt values, reached through a singleton that finds the scene's GameInput on
 * first use. Each frame Update copies the Vertical and Horizontal axes into them unless GUI input
 * is on. In that case the button methods set -1, 0 or 1 directly.
 */
using UnityEngine;

public class GameInput : MonoBehaviour {
	
	private float forwardBackward ;
	private float rightLeft ;
	
	public float ForwardBackward {
		get {
			return forwardBackward ;
		}
		set {
			forwardBackward = value ;
		}
	}
	
	public float RightLeft {
		get {
			return rightLeft ;
		}
		set {
			rightLeft = value ;
		}
	}

	/// <summary>
	/// These values last only when useGUIasInput is true, since otherwise Update overwrites them
	/// from the axes each frame.
	/// </summary>
	public void MoveForward () {
		forwardBackward = 1f ;
	}
	public void MoveBackward () {
		forwardBackward = -1f ;
	}
	
	public void MoveStop () {
		forwardBackward = 0f ;
	}
	
	public void TiltRight () {
		rightLeft = 1f ;
	}
	
	public void TiltLeft () {
		rightLeft = -1f ;
	}
	
	public void TiltStop () {
		rightLeft = 0f ;
	}
	
	
	
	
	public bool useGUIasInput = false;
	
	
	private static GameInput s_Instance = null;
	protected bool m_started = false;
	protected bool m_awake = false;
	private float maxReleaseTime   = 0.2f;
	private float releaseMoveInputTime = -1f ;
	
	/// <summary>
	/// When false, Update changes nothing, so both values keep their last setting.
	/// </summary>
	public bool isInputActive = true ;
	
	/// <summary>
	/// If no instance is registered, the scene is searched and Awake is called early so the found
	/// object registers. The result is null when none exists.
	/// </summary>
	public static GameInput instance {
		get {
			if(s_Instance == null) {
				GameInput temp = FindObjectOfType(typeof(GameInput)) as GameInput;
				
				if (temp != null) {
					temp.Awake();
				}
				
				s_Instance = temp;
			   
				if (s_Instance == null && Application.isEditor)
					Debug.LogError("Could not locate a GameInput object. You have to have exactly one GameInput in the scene.");
			}
			return s_Instance;
		}
	}
	
	
	/// <summary>
	/// Runs the same lookup as instance but logs no error, so callers can test for a GameInput
	/// first.
	/// </summary>
	public static bool Exists () {
		if (s_Instance == null) {
		   GameInput temp = FindObjectOfType(typeof(GameInput)) as GameInput;
			
			if (temp != null)  {
				temp.Awake();
		    }
		    s_Instance = temp;
		}
		return s_Instance != null;
	}
	
	
	/// <summary>
	/// Clearing the static reference makes the next access search the scene again.
	/// </summary>
	public void OnDestroy () {
		s_Instance = null;
	}
	
	/// <summary>
	/// m_awake stops a second run when instance or Exists already called Awake before Unity did.
	/// </summary>
	protected void Awake() {
		if (m_awake)
			return;
		
		m_awake = true;
		
		if (s_Instance != null) {
			Debug.LogError("You can only have one instance of this singleton object in existence.");
		} else {		   
			s_Instance = this;
		}
	}
	
	
	void Start() {
		if (m_started) {
			return;
		}
		
		m_started = true;
		
	}
	
	
	void Update () {
		if (isInputActive) {
			
			if (useGUIasInput == false) {
				forwardBackward = Input.GetAxis("Vertical");
				
				
				rightLeft = Input.GetAxis("Horizontal");
			}
			
			
			if (rightLeft > 0)
			{
				releaseMoveInputTime = 0;
			}
			else if (rightLeft < 0)
			{
				releaseMoveInputTime = 0;
			}
			
			if (forwardBackward > 0)
			{
				releaseMoveInputTime = 0;
			}
			else if (forwardBackward < 0)
			{
				releaseMoveInputTime = 0;
			}
			else
			{
				if (releaseMoveInputTime > -1)
				{
					releaseMoveInputTime += Time.deltaTime;
					
					if (releaseMoveInputTime > maxReleaseTime)
					{
						releaseMoveInputTime = -1;
					}
				}
				
			}	
		}
	}
	
	
	
}
