// Stand-in for the network game server's client (Photon): PunRPC, PhotonNetwork.player and
// PhotonNetwork.room. There is no server; the host delivers the other player's messages.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class PunRPC : Attribute { }

public class PhotonPlayer {
	public int ID;
}

public class Room {
	public string name;
	public Hashtable customProperties = new Hashtable ();
}

public static class PhotonNetwork {
	public static PhotonPlayer player = new PhotonPlayer { ID = 1 };
	// host: the room the player is in
	public static Room room;

	// host: a message from the other player, as the server delivers it: each [PunRPC] method of
	// that name on the receiving object's components, its arguments turned to the parameters' types.
	public static void Deliver (GameObject target, string method, params object[] args) {
		foreach (Component c in target.GetComponentsInChildren<Component> ()) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || m.GetCustomAttribute<PunRPC> () == null) continue;
			ParameterInfo[] ps = m.GetParameters ();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) values[i] = Convert.ChangeType (args[i], ps[i].ParameterType);
			m.Invoke (c, values);
		}
	}
}
