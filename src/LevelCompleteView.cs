/*
 * Plays the end-of-level banners. Start freezes three Animators at speed 0. LevelCompleted
 * unfreezes and replays the completion banner and may pay a multiplayer placement bonus. It then
 * schedules the next-level banner 1.7 seconds later through Invoke, while ShowChallenge replays a
 * third banner on its own.
 */
using UnityEngine;

public class LevelCompleteView : MonoBehaviour 
{
	public GameObject levelComplete;
	public GameObject nextLevel;
	public GameObject beatChallenge;
	public SpriteText status;
	public bool isMultiPlayer = false;
	
	public AudioSource winFx;
	public AudioSource loseFx;
	
	private int bonus = 1000;
	// Use this for initialization
	void Start () 
	{
		levelComplete.GetComponent<Animator>().speed = 0f;
		nextLevel.GetComponent<Animator>().speed = 0f;
		beatChallenge.GetComponent<Animator>().speed = 0f;
	}
	
	public void LevelCompleted (int val,bool isWin) 
	{
		// A val of 0 or less skips the completion banner and bonus, but the next-level text and
		// the delayed banner below still run.
		if (val > 0) 
		{
			levelComplete.GetComponent<SpriteText>().Text = "Level " + val + " Completed!";
			
			levelComplete.GetComponent<Animator>().speed = 1f;
			levelComplete.GetComponent<Animator>().Play(0);
			if(isMultiPlayer)
			{
				status.gameObject.SetActive(true);
				
				if(isWin)
				{
					bonus = 100;
					status.Text = "1st Position (+" + bonus + " Coins)";
					status.Color = new Color(0.578f,0.95f,0.7f);
					if(Database.isSFXon)
					{
						winFx.Play();
					}
				}
				else 
				{
					bonus = 10;
					status.Text = "2nd Position (+" + bonus + " Coins)";
					status.Color = new Color(0.95f,0.578f,0.578f);
					if(Database.isSFXon)
					{
						loseFx.Play();
					}
				}
				// The coin label shows cash plus balance, so it is refreshed right after cash
				// changes.
				GameManager.instance.cash += bonus;
				GameManager.instance.HUDCoin.Text = (GameManager.instance.cash+GameManager.instance.balance).ToString();
			}
			else 
			{
				status.gameObject.SetActive(false);
			}
			
		}
	
		// Target distance grows 500 m per level: val 2 gives "Next Level : 1500m".
		nextLevel.GetComponent<SpriteText>().Text = "Next Level : " + ((val + 1) * 500) + "m";
		
		Invoke("NextLevelPlay",1.7f);
	}
	
	void NextLevelPlay()
	{
		nextLevel.GetComponent<Animator>().speed = 1f;
		nextLevel.GetComponent<Animator>().Play(0);
	}
	
	public void ShowChallenge(int distance)
	{
		beatChallenge.GetComponent<SpriteText>().Text = "Beat your enemy at " + distance + "m!";
		beatChallenge.GetComponent<Animator>().speed = 0.9f;
		beatChallenge.GetComponent<Animator>().Play(0);
	}
	
}
