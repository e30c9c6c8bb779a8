/*
 * Pairs a vehicle type with recorded ghost data for one opponent.
 */
using UnityEngine;

[System.Serializable]
public class Enemy {
	
	public VehicleType vehicle ;
	public TextAsset ghostData;
}
