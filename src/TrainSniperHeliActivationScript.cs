/*
 * Waits for Constants.BeginPressed before playing the object's animation. EnemyInFrame pauses the
 * current level's clip until the soldier kill count reaches the given id, then resumes it one
 * second later. ActivateHandAnim shows the tutorial hand only before that tutorial is done, and
 * ShowHud toggles the HUD and game items together.
 */
using UnityEngine;
using System.Collections;

public class TrainSniperHeliActivationScript : MonoBehaviour 
{

	public Transform _HandAnim;
	public Transform HudItems;
	public Transform GameItems;

	void Start()
	{
		StartCoroutine(WaitOnBeginButton());
	}

	void Update()
	{
		
	}

	IEnumerator WaitOnBeginButton()
	{
		while(!Constants.BeginPressed)
		{
	        yield return new WaitForSeconds(0.1f);
		}

		GetComponent<Animation>().Play();
	}

	public void EnemyInFrame(int id)
	{
		StartCoroutine(WaitOnKill(id));
	}

	IEnumerator WaitOnKill(int id)
	{
		Constants.WaitForAnimation = false;
		// Selected_Level 3 gives the clip name Level2.
		string level = string.Format("Level{0}", Constants.Selected_Level-1);

		// Speed zero freezes the clip in place rather than stopping it, so restoring speed 1
		// resumes from the same frame.
		GetComponent<Animation>()[level].speed = 0.0f;

		while(Constants.kill_count_soldier < id)
		{
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(1);

		GetComponent<Animation>()[level].speed = 1;
	}

	void ActivateHandAnim()
	{
		if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial())
		{
			_HandAnim.gameObject.SetActive(true);
		}
		else
		{
			Constants.WaitForAnimation = false;
		}
		ShowHud(1);
	}

	void ShowHud(int flag)
	{
		// Any flag other than 1 hides both roots.
		bool setActive = flag == 1;

		HudItems.gameObject.SetActive(setActive);
		GameItems.gameObject.SetActive(setActive);
	}
}
