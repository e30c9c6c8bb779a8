/*
 * Ends the run when the rider's trigger collider touches anything other than pickups, markers, the
 * finish line or the vehicle's own layers, choosing drowning for the two water objects and a crash
 * otherwise.
 */
using UnityEngine;

public class DeadTrigger : MonoBehaviour {

	private bool isDead = false;
	
	void Start ()
	{
		transform.collider.enabled = true;
		transform.collider.isTrigger = true;
	}

	void OnTriggerEnter(Collider collision) {
		if (isDead || GameManager.instance.isDead) {
			return;
		}

		if (
				collision.tag != "Coin" && 
				collision.tag != "Gas" && 
				collision.tag != "Diamond" && 
				collision.tag != "Stopper" && 
				collision.tag != "Tutorial" &&
				collision.name != "FinishLine" &&
				collision.gameObject.layer != LayerMask.NameToLayer ("Rider") &&
				collision.gameObject.layer != LayerMask.NameToLayer ("Vehicle") &&
				collision.gameObject.layer != LayerMask.NameToLayer ("GUI") &&
				collision.gameObject.layer != LayerMask.NameToLayer ("Wheel") 
			)
		{
			Debug.Log (collision.name);
			if (collision.name == "waterMiddle" || collision.name == "waterTop")
			{
				GameManager.instance.Lose(GameManager.LoseState.Drown);
				Transform waterSplash = GameManager.instance.waterSplash;
				// The splash sits at this trigger's x and z but at the water's height.
				Vector3 temp = transform.position;
				temp.y = collision.transform.position.y;
				waterSplash.transform.position = temp;
				foreach (ParticleSystem p in waterSplash.GetComponentsInChildren<ParticleSystem>())
				{
					// Stopping first makes Play restart the effect even if it is still running.
					p.Stop();
					p.Play();
				}
			}
			else
			{
				GameManager.instance.Lose(GameManager.LoseState.Crash);
			}
			Debug.Log (transform);
			Debug.Log (transform.root);
			Debug.Log (transform.root.GetComponent<Motorcycle_Controller> ());
			GameManager.instance.GetMotorcyleController().Dead();
			transform.GetComponent<DeadTrigger>().enabled = false;
			Destroy(transform.GetComponent<DeadTrigger>());
			transform.collider.isTrigger = false;

			// Destroy takes effect at the end of the frame, so this flag keeps further contacts in
			// the same frame from calling Lose again.
			isDead = true;
		}
	}
}
