/*
 * Reconfigures one shared dialog in place for each kind of message: each SwitchTo method that does
 * anything first calls ButtonConfiguration, which picks a one-button info layout or a two-button
 * confirm layout. The method then sets the body text and points the OK button at a handler by
 * method name. ButtonConfiguration writes the default title, so methods that need a custom title
 * set it after that call. Nothing is reset between switches, so any field a method does not write
 * keeps the previous dialog's value.
 */
using UnityEngine;

public class DialogueBox : MonoBehaviour 
{
	public SpriteText title;
	public SpriteText body;
	public UIButton okButton;
	public UIButton noButton;
	public GameObject watchAdsBt;
	
	/// <summary>
	/// Local x of the OK button in the confirm layout, leaving room for the No button; the info
	/// layout centres it at 0.
	/// </summary>
	private float xPos = 240f;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void SwitchToLevelConfirmation()
	{
		ButtonConfiguration(1);
		body.Text = "Do you want to unlock this level?";
		okButton.methodToInvoke = "UnlockLevel";
	}
	
	public void SwitchToCloudConfirmation()
	{
		ButtonConfiguration(0);
		body.Text = "Please make sure your Google account auto-sync App Data in settings. Otherwise, your data may not uploaded and lost.";
		okButton.methodToInvoke = "UploadGhost";
	}
	
	public void SwitchToInsufficientFund()
	{
		
	}
	
	public void SwitchToCarConfirmation()
	{
		ButtonConfiguration(1);
		body.Text = "Do you want to buy this vehicle?";
		okButton.methodToInvoke = "BuyCar";
	}
	
	/// <summary>
	/// idx 0 to 5 selects the text; any other value keeps the previous body text, while the title,
	/// buttons and OK handler still change to a purchase confirmation.
	/// </summary>
	public void SwitchToUpgradeConfirmation(int idx)
	{
		ButtonConfiguration(1);
		switch(idx)
		{
		case 0:
			body.Text = "Do you want to boost acceleration and top speed?";
			break;
		case 1:
			body.Text = "Do you want to boost the springs damping, to lower overall stiffness?";
			break;
		case 2:
			body.Text = "Do you want to boost tire's traction for better grip?";
			break;
		case 3:
			body.Text = "Do you want to upgrade the vehicle's frame for better stability and weight distribution?";
			break;
		case 4:
			body.Text = "Do you want to boost fuel tank capacity giving you more time before the next refill?";
			break;
		case 5:
			body.Text = "Wrong Choice";
			break;
		}
		okButton.methodToInvoke = "BuyUpgrade";
	}
	
	/// <summary>
	/// Values outside 0 to 4 keep the previous body text, while the title becomes Info and OK is
	/// pointed at CloseDialog.
	/// </summary>
	public void SwitchToInfo(int idx)
	{
		ButtonConfiguration(0);
		switch(idx)
		{
		case 0:
			body.Text = "Play Offline with no distractions, and beat the distance record!";
			break;
		case 1:
			body.Text = "Play against your best race, will you become the shadow or will your shadow chase you?";
			break;
		case 2:
			body.Text = "Play against a challenging set of rivals one harder than the next throughout each level.";
			break;
		case 3:
			body.Text = "Play live against a random player across the world. Supports cross-platform play between iOS & Android.";
			break;
		case 4:
			body.Text = "Create a custom lobby to play with a friend. (Case Sensitive)";
			break;
		}
		okButton.methodToInvoke = "CloseDialog";
	}
	
	public void SwitchToAds()
	{
		ButtonConfiguration(0);
		title.Text = "Congratulation";
		body.Text = "Successfully watch ads! You got " + Database.adsReward + " coins!";
		okButton.methodToInvoke = "CloseDialog";
	}
	
	public void SwitchToStarterPack()
	{
		ButtonConfiguration(0);
		title.Text = "Congratulation";
		body.Text = "You got a Mini Starter Pack :\nMini MX + 15.000 coins";
		okButton.methodToInvoke = "CloseDialog";
	}
	
	public void SwitchToSale()
	{
		ButtonConfiguration(0);
		title.Text = "Indonesia Independence Day";
		body.Text = "Discounted 500.000 Coins for Rp 6.000 only!";
		okButton.methodToInvoke = "BuyCoins";
	}
	
	public void SwitchToDailyBonus(int bonus)
	{
		ButtonConfiguration(0);
		title.Text = "Daily Bonus";
		body.Text = "You got Daily Bonus : " + bonus + " coins";
		okButton.methodToInvoke = "CloseDialog";
	}
	
	/// <summary>
	/// idx 0 is the single-button layout and 1 the confirm layout; any other value changes neither
	/// title, button position nor the No button. Only x is replaced, so y and z set in the scene
	/// are kept.
	/// </summary>
	private void ButtonConfiguration(int idx)
	{
		if(idx == 0)
		{	
			title.Text = "Info";

			okButton.transform.localPosition = new Vector3(0f,
				okButton.transform.localPosition.y,
				okButton.transform.localPosition.z);
			noButton.gameObject.SetActive(false);

		}
		else if (idx == 1)
		{
			title.Text = "Confirm";

			okButton.transform.localPosition = new Vector3(xPos,
				okButton.transform.localPosition.y,
				okButton.transform.localPosition.z);
			noButton.gameObject.SetActive(true);
		}
	}
}
