/*
 * Added at runtime to the player's body by Tutorial.PhaseThrottle, it maps trigger collider names
 * to tutorial phase calls.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {
	public Tutorial tuts;
	void Start () {
	
	}
	void OnTriggerEnter(Collider collision) {
		Debug.Log("Tuts : "+collision.name);
		if(collision.name == "go_backward_tutorial_trigger") {
			// Destroyed so the reverse step fires only once; the other triggers are kept and can
			// fire again.
			GameObject.Destroy(collision.gameObject);
			Debug.Log("REVERSE");
			tuts.PhaseReverse();
		}
		if(collision.name == "item_gas") {
			Debug.Log("JUMP");
			tuts.PhaseJump();	
		}
		if(collision.name == "go_airtime_tutorial_trigger") {
			Debug.Log("TILT");
			tuts.PhaseTiltFront();	
		}
		if(collision.name == "go_finish_tutorial_trigger") {
			Debug.Log("FINISH");
			tuts.PhaseFinish();	
		}
	}
}
