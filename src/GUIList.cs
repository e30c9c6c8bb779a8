using UnityEngine;

/// <summary>
/// The race scene's GUI parts that GameManager reaches.
/// </summary>
[System.Serializable]
public class GUIList {
	public LevelCompleteView levelCompleted;
	public GameObject blackScreen;
	public MoveButtonController moveButtons;
	/// <summary>
	/// Each one an IToggledGui.
	/// </summary>
	public MonoBehaviour[] controllers;
}
