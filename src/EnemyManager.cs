/*
 * Spawns opponent vehicles and gives them ghost replay data. LoadVehicle builds the vehicle and
 * stores it in the shared enemy field. LoadRandomBot and LoadEnemy call it first, then read that
 * field to get its Ghost component. A None type yields an empty object carrying only a Ghost.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public static EnemyManager instance ;
	public GameObject[] vehicles ;
	public Enemy[] enemies;
	GameObject enemy ;

	void Awake(){
		// The first instance is kept; any later copy destroys its own game object.
		if (instance != null && instance != this) {
			Destroy(this.gameObject);
		}else {
			instance = this;
			
		}
	}
	void Start () {
		
	}

	// Random Ghost
	public void LoadRandomBot (Vector3 spawnPosition) {
		
		// The integer Range excludes 7, giving indices 0 to 6, so enemies needs at least seven
		// entries.
		int _enemyNo = Random.Range (0,7);
		
		
		Debug.Log ("Load Random Bot  : " + _enemyNo);
		LoadVehicle (instance.enemies[_enemyNo].vehicle, spawnPosition);		
		Ghost newGhost = enemy.GetComponent <Ghost> ();
		newGhost.ghostData = enemies[_enemyNo].ghostData;
	}
	// Sequential ghost
	public void LoadEnemy( VehicleType vehicleType, Vector3 spawnPosition, int tier) {
	
		LoadVehicle(vehicleType, spawnPosition) ;
		Ghost newGhost = enemy.GetComponent <Ghost>() ;

		Debug.Log ("GHOST NO : " + (int)vehicleType);
		Debug.Log ("isBattle : " + Database.isBattle);
		Debug.Log ("againstGhost : " + Database.againstGhost);

		// Ghost data is assigned only in battle mode when not racing a ghost, and only for tier 0
		// to 7.
		if ( Database.isBattle == true   && tier < 8 && Database.againstGhost == false )  {
			Debug.Log ("ENEMY DATA LOADING");
			newGhost.ghostData = enemies[tier].ghostData;
			Debug.Log ("ENEMY DATA LOADED");
		}
	}
	// Specific Ghost
	public void LoadVehicle (VehicleType vehicleType, Vector3 spawnPosition) {
		
		Debug.Log ("GhostType : " + (int)vehicleType);
		if ( vehicleType == VehicleType.None ) {
			
			this.enemy = new GameObject () ;
			this.enemy.AddComponent<Ghost> () ;
			return ;
			
		}
		
		// The enum value is used as an index into vehicles, so the prefab order must follow
		// VehicleType.
		enemy = Instantiate(vehicles [(int)vehicleType], spawnPosition,Quaternion.identity) as GameObject ;
		
		// The spawn x is replaced by -4 and the yaw set to 270; only y and z come from
		// spawnPosition.
		enemy.transform.position = new Vector3 (-4f, enemy.transform.position.y, enemy.transform.position.z);
		enemy.transform.eulerAngles = new Vector3 (enemy.transform.eulerAngles.x, 270f, enemy.transform.eulerAngles.z);
		
		Transform driver = enemy.transform.FindChild ("driver") ;
		
		Debug.Log ("Vehicle Type : " + vehicleType);
		if (vehicleType == VehicleType.Motorcycle || vehicleType ==  VehicleType.ATV || vehicleType == VehicleType.MiniMX || vehicleType == VehicleType.Scooter || vehicleType ==  VehicleType.Superbike) {
			driver.animation.Play ("motorcycle_idle");
		} else {
			driver.animation.Play ("car_idle");
		}
		
		// Driver bodies become kinematic with colliders off, so physics no longer moves or
		// collides them.
		foreach( Rigidbody rigidbody in driver.GetComponentsInChildren<Rigidbody>() )
		{
			rigidbody.isKinematic = true ;
			rigidbody.collider.enabled = false ;
		}
		
	}
}
