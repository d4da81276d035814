/*
 * Handles the rate prompt's three buttons: each re-enables main-menu input and moves the panel to
 * position 1, and Yes also opens the store page and grants 30 coins.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {
	public AnimateTweenUsingPositionArray self;
	MainMenu menu;
	// Use this for initialization
	void Start () {
		// The handlers use menu, so they rely on Start having run first.
		menu = GameObject.FindObjectOfType<MainMenu> ();
	}
	
	public void OnYes()
	{
		menu.SetIgnoreInput (false);
		Application.OpenURL("market://details?id=com.norrelia.train.rescuesimulator");
		PreferenceManager.HasRatedUs = true;
		Constants.incrementPlayerCoins (30);
		self.MoveToPostion (1, false, 0);
	}

	public void OnMayBe()
	{
		menu.SetIgnoreInput (false);
		self.MoveToPostion (1, false, 0);
	}

	public void OnDontShow()
	{
		menu.SetIgnoreInput (false);
		PreferenceManager.HasRatedUs = true;
		self.MoveToPostion (1, false, 0);
	}
}
