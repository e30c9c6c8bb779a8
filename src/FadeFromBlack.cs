/*
 * Fades this object's material alpha with iTween over 1.2 seconds. On Start it fades to
 * transparent, or with reverse set it starts already transparent; FadeOut and FadeIn later raise
 * alpha to 1 or 0.7.
 */
using UnityEngine;

public class FadeFromBlack : MonoBehaviour 
{
	public bool reverse = false;
	
	void Start () 
	{
		
		if(reverse)
		{
			transform.renderer.material.color = new Color(1f,1f,1f,0f);
		}
		else 
		{
			iTween.FadeTo(gameObject
			          ,iTween.Hash("alpha" ,0f,
				                    "time" ,1.2f,
				                    "easetype","easeInQuad"));
		}
		
		
	}
	
	public void FadeOut()
	{
		// Reset to transparent first so this fade always starts from alpha 0.
		transform.renderer.material.color = new Color(1f,1f,1f,0f);
		
		iTween.FadeTo(gameObject
			          ,iTween.Hash("alpha" ,1f,
				                    "time" ,1.2f,
				                    "easetype","easeInQuad"));
	}
	
	public void FadeIn()
	{
		iTween.FadeTo(gameObject
			          ,iTween.Hash("alpha" ,0.7f,
				                    "time" ,1.2f,
				                    "easetype","easeInQuad"));
	}

	void Update () 
	{
	
	}
}
