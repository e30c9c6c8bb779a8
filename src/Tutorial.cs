/*
 * Drives a scripted riding lesson as a sequence of TutorialPhase steps. Start hides the normal HUD
 * and wires both on-screen buttons. PhaseThrottle then attaches a TutorialTrigger to the player's
 * body, so level trigger colliders advance the lesson through PhaseReverse, PhaseJump,
 * PhaseTiltFront and PhaseFinish. The throttle and reverse steps set Time.timeScale to 0 until
 * ButtonDelegate sees the highlighted button used. In the tilt phases, InputDelegate sets axis
 * from button presses and Update turns the body by it; the first throttle press leads to TiltBack
 * and the first brake press schedules Done.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    /// <summary>
    /// Scaled to zero in Start, so these objects stay active but cannot be seen during the lesson.
    /// </summary>
    public GameObject[] disabledUI;

    public GameObject throttleBt;
    public GameObject brakeBt;

    public GameObject airtimeText;
    public GameObject buttonOK;
    public GameObject arrow;
    public SpriteText tutsText;
    public GameObject inAirText;

    /// <summary>
    /// Rotation rate in degrees per second that Update applies during the tilt phases. It is +100
    /// while throttle is held, -100 while brake is held in TiltBack, and 0 after any release.
    /// </summary>
    private float axis;

    private enum TutorialPhase {
        Start,
        Throttle,
        Reverse,
        Jump,
        TiltFront,
        TiltBack,
        Finish
    }   

    private Motorcycle_Controller car;
    private float angleDefault;

    /// <summary>
    /// These flags let the first throttle press and the first brake press in the tilt phases
    /// advance the lesson only once; later presses only set axis.
    /// </summary>
    private bool didTiltFront;
    private bool didTiltBack;

    private TutorialPhase phase;

    void Start() {

        GameManager.instance.isTutorial = true;

        GameManager.instance.GUIList.levelCompleted.gameObject.SetActive(false);
        

        PlayerPrefs.SetInt("isReturned",0);

        foreach(GameObject ui in disabledUI) {
            ui.transform.localScale = Vector3.zero;
        }

        // Moved to y=1000 rather than being deactivated.
        airtimeText.transform.position = new Vector3(0, 1000, 0);



        throttleBt.GetComponent<UIButton>().AddValueChangedDelegate( ButtonDelegate );
        brakeBt.GetComponent<UIButton>().AddValueChangedDelegate( ButtonDelegate );

        throttleBt.GetComponent<UIButton>().AddInputDelegate( InputDelegate );
        brakeBt.GetComponent<UIButton>().AddInputDelegate( InputDelegate );

        // Brake stays unusable until PhaseReverse enables it.
        brakeBt.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.DISABLED );

        // Invoke counts scaled time. After 1.2 s, PhaseThrottle pauses the game and highlights the
        // throttle button.
        Invoke("PhaseThrottle", 1.2f);

        inAirText.renderer.enabled = false;

		buttonOK.SetActive(false);

        tutsText.Text = "Hold Throttle Button to move forward";
        phase = TutorialPhase.Start;

        // Offsets the arrow by 50 units so the ping-pong tween swings it between there and local x
        // 0. Ignoretimescale keeps it moving while the game is paused.
        arrow.transform.Translate( 50,0,0 );
        iTween.MoveTo( arrow, iTween.Hash("x", 0f, "time", .8f,"islocal", true,"looptype", "pingpong", "easetype", "easeInSine", "ignoretimescale", true ));
		arrow.transform.localScale = new Vector3(1.1f,0.9f,1);
        iTween.ScaleTo( arrow, iTween.Hash("x", 0.9f,"y", 1.1f, "time", .8f,"islocal", true,"looptype", "pingpong", "easetype", "easeInSine", "ignoretimescale", true ));

        iTween.ScaleTo( inAirText, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "looptype", "pingpong", "easetype", "easeInOutQuad", "ignoretimescale", true ));

    }

    void InputDelegate(ref POINTER_INFO ptr) {
        if(phase == TutorialPhase.TiltFront || phase == TutorialPhase.TiltBack) {
            // In either tilt phase, a throttle press spins the body at +100 deg/s; only the first
            // press moves the lesson to TiltBack.
            if (ptr.targetObj.name == "MoveForwardButton" && ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {//DOWN
                iTween.Stop(throttleBt);
                if(!didTiltFront) {
                    didTiltFront = true;
                    PhaseTiltBack();
                }
                axis = 100;
            }            
        } 
        // Releasing either button, in any phase, zeroes axis and the shared GameInput value so the
        // rotation stops.
        if (ptr.targetObj.name == "MoveForwardButton" && (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)) {//UP
            
            axis = 0;
            GameInput.instance.ForwardBackward = 0;
            
        }  
        if (phase == TutorialPhase.TiltBack) {
            // Brake tilts only in TiltBack, and its first press schedules Done two seconds later.
            if (ptr.targetObj.name == "MoveReverseButton" && ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) {//DOWN
                iTween.Stop(brakeBt);
                if(!didTiltBack) {
                    didTiltBack = true;
                    Invoke("Done",2);
                }
                axis = -100;
			    
            }
        }
        if (ptr.targetObj.name == "MoveReverseButton" && (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)) {//UP                
			
            axis = 0;
            GameInput.instance.ForwardBackward = 0;
                
        }  
    }

    void ButtonDelegate(IUIObject obj) {

        // A value change on the pulsing throttle button resumes the time frozen by PhaseThrottle
        // and ends the pulse with a short tween back to normal size.
        if(phase == TutorialPhase.Throttle && obj.gameObject == throttleBt) {
            Time.timeScale = 1;
            iTween.Stop(throttleBt);
            iTween.ScaleTo( throttleBt, iTween.Hash("x", 1f, "y", 1f, "time", .2f) );
            tutsText.Text = "Jump over the ramp in front";
			AnimateText() ;
        
        } 
        // Same release for the pause set by PhaseReverse; its prompt text was already shown when
        // that phase began.
        if(phase == TutorialPhase.Reverse && obj.gameObject == brakeBt) {
            Time.timeScale = 1;
            iTween.Stop(brakeBt);
            iTween.ScaleTo( brakeBt, iTween.Hash("x", 1f, "y", 1f, "time", .2f) );
        }

    }

    void AnimateText() {
        audio.Play();
        // Ignoretimescale is false, so while time is paused this pulse and the NormalizeText
        // Invoke wait until time resumes, as happens after PhaseReverse.
        iTween.ScaleTo(tutsText.gameObject, iTween.Hash("x",1.05f,"y",1.05f,"time",.3f,"ignoretimescale", false));
        Invoke("NormalizeText", .3f);
    }
    void NormalizeText() {
        iTween.ScaleTo(tutsText.gameObject, iTween.Hash("x",1f,"y",1f,"time",.3f,"delay",.3f, "ignoretimescale", false));
        tutsText.color = Color.white;
    }
    public void PhaseThrottle() {
        // The component on the body forwards trigger hits back to this instance, which then drives
        // the remaining phases.
        TutorialTrigger trigger = GameManager.instance.player.transform.FindChild("body").gameObject.AddComponent<TutorialTrigger>();
        trigger.tuts = this;
        Debug.Log("Throttle");
        // Freezes the bike until ButtonDelegate sees the throttle button change.
        Time.timeScale = 0;
        throttleBt.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.NORMAL );
        brakeBt.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.DISABLED );
		car = GameManager.instance.player.GetComponent<Motorcycle_Controller>();
		// Low in-air rotation during normal riding; PhaseTiltFront raises it to 80.
		car.inAirRotationSpeed = 1f;
        phase = TutorialPhase.Throttle;
        iTween.ScaleTo( throttleBt, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "looptype", "pingpong", "easetype", "easeInOutQuad", "ignoretimescale", true) );
    }
    public void PhaseReverse() {
        Debug.Log("Reverse");
        phase = TutorialPhase.Reverse;
        Time.timeScale = 0;
        throttleBt.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.DISABLED );
        brakeBt.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.NORMAL );
        iTween.ScaleTo( brakeBt, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "looptype", "pingpong", "easetype", "easeInOutQuad", "ignoretimescale", true) );
        // Mirrors the arrow's root horizontally so it points backward; PhaseJump restores it.
        arrow.transform.root.localScale = new Vector3(-1,1,1);
        tutsText.Text = "Hold Brake Button to go backward";
		AnimateText() ;
    }
    
    public void PhaseJump() {
        phase = TutorialPhase.Jump;
        arrow.transform.root.localScale = new Vector3(1,1,1);
        throttleBt.GetComponent<UIButton>().SetControlState( UIButton.CONTROL_STATE.NORMAL );
        tutsText.Text = "Now go jump over another ramp in front";
        AnimateText();
    }

    public void PhaseTiltFront() {
        inAirText.renderer.enabled = true;
        tutsText.Text = "Hold Throttle Button to tilt backward";
        AnimateText();       
        car.inAirRotationSpeed = 80f;
        // Locks the body in place and disables the controller, so only the manual rotation in
        // Update moves it.
        car.body.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
        car.enabled = false;
        arrow.renderer.enabled = false;

        // Child bodies become kinematic so physics does not fight that rotation. The first front
        // fork and the first rear fork are the exceptions and keep simulating.
        foreach(Rigidbody rb in car.body.GetComponentsInChildren<Rigidbody>()) {
            rb.isKinematic = true;    
        }
        car.frontForks[0].rigidbody.isKinematic = false;
        car.rearForks[0].rigidbody.isKinematic = false;

        phase = TutorialPhase.TiltFront;
        // Unpauses the game, since the tilt step is driven by Update and Time.deltaTime.
        Time.timeScale = 1;
        angleDefault = car.body.transform.localEulerAngles.z;
        iTween.ScaleTo( throttleBt, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "looptype", "pingpong", "easetype", "easeInOutQuad", "ignoretimescale", true) );
    }
    
    public void PhaseTiltBack() {
        tutsText.Text = "Hold Brake Button to tilt forward";
        AnimateText();
        phase = TutorialPhase.TiltBack;
        iTween.ScaleTo( brakeBt, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "looptype", "pingpong", "easetype", "easeInOutQuad", "ignoretimescale", true) );
    }

    void Done() {
        audio.Play();

        Debug.Log("Done");
		buttonOK.SetActive(true);
        inAirText.GetComponent<SpriteText>().Text = "Congratulation!";
        iTween.Stop(inAirText);
        inAirText.transform.localScale = Vector3.one;
        tutsText.Text = "Good job! You are ready to rock!";
		iTween.ScaleTo( buttonOK, iTween.Hash("x", 1.2f, "y", 1.2f, "time", .5f, "looptype", "pingpong", "easetype", "easeInOutQuad", "ignoretimescale", true) );
    }
    
    void Okay() {
        audio.Play();

        GameObject.Destroy (buttonOK);
        GameObject.Destroy (tutsText.gameObject);
        GameObject.Destroy ( inAirText );
        // Undoes PhaseTiltFront: every child body is simulated again, while the body keeps its X
        // position and its Y and Z rotation frozen.
        foreach(Rigidbody rb in car.body.GetComponentsInChildren<Rigidbody>()) {
            rb.isKinematic = false;    
        }
        car.body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        phase = TutorialPhase.Finish;
        GameManager.instance.GUIList.blackScreen.GetComponent<FadeFromBlack>().FadeOut();

    }
    void GoGarage() {
        Time.timeScale = 1;
        Debug.Log ("GoGarage");
        GameManager.instance.GotoMain();
    }

    public void PhaseFinish() {
       
        PlayerPrefs.SetInt ("isReturned", 0);
        Application.LoadLevel ("Garage");
    }
    void Update() {
        if(phase == TutorialPhase.TiltFront || phase == TutorialPhase.TiltBack) {
            // Example: axis 100 with a deltaTime of 0.02 adds 2 degrees to z each frame, and axis
            // 0 leaves the angle unchanged.
            car.body.transform.localEulerAngles = new Vector3(car.body.transform.localEulerAngles.x, car.body.transform.localEulerAngles.y, car.body.transform.localEulerAngles.z + axis * Time.deltaTime);
        }
    }
}
