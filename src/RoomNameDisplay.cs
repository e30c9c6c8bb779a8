/*
 * In multiplayer, labels itself with the Photon room name and hides itself when the room's custom
 * property R is true; R must be present as a bool.
 */
using UnityEngine;

public class RoomNameDisplay : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
		if(GameManager.instance.racemode == RaceMode.Multiplayer)
		{
			GetComponent<SpriteText>().Text = ""+PhotonNetwork.room.name;
			if((bool)PhotonNetwork.room.customProperties["R"] == true)
			{
				gameObject.SetActive(false);
				Debug.Log("Hide Name");
			}
		}
		
		
	}
	

}
