/*
 * Implements IToggledGui for the gameplay controls, but only SetEnable acts, forwarding to the
 * move buttons; IsVisible always returns true.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour , IToggledGui
{
	public MoveButtonController gamePlayButtons;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}
	
	public void SetVisible(bool state)
	{
	
	}
	
	public bool IsVisible()
	{
		return true;
	}
	
	public void SetEnable(bool state)
	{
		gamePlayButtons.SetEnable(state);
	}
	
}
