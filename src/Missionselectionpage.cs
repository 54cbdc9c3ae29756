/*
 * Challenge list page. On opening, it hides the lock icon of each unlocked challenge and reports
 * to AdManager. Clicking an unlocked challenge sets the mission statics and opens the upgrade
 * page; clicking a locked one asks AdManager to buy item 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Missionselectionpage : MonoBehaviour {
	
	public Animator Setanim;
	public GameObject Levelscontainer;
	public GameObject Unlockallchallenges;
	public static Missionselectionpage Obj;
	public List<GameObject> Totallocks;
	public static int currentLvlNum;

	void Awake()
	{

		Obj=this;
		this.gameObject.SetActive (false);

	}


	public void Missionselectionup()
	{
		

		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");

		CheckAllLevels ();

		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.LvlSelection, UIcontrol.Missionnumber, 0);
		}


	}

	public void CheckAllLevels()
	{
		for (int i=0; i < Totallocks.Count; i++) 
		{
			// Lock i hides when i is below the unlocked count; a count of 3 hides locks 0 to 2.
			// Locks are never shown again here.
			if (i < PlayerPrefs.GetInt (Upgradepage.Totalchallengesunlocked)) {
				Totallocks [i].SetActive (false);
			}

		}
	}

	public void MissionselectionDown()
	{
		Setanim.SetTrigger ("Setout");
		Closepopup ();
		
	}

	public void Challengeclicked(int Number)
	{
		currentLvlNum = Number;

		// Numbers are zero-based here too, so challenge 3 needs at least 4 unlocked.
		if (Number < PlayerPrefs.GetInt (Upgradepage.Totalchallengesunlocked))
		{
			Menupage.Missionmode = true;
			UIcontrol.Missionnumber = Number;
			// Tells Menupage to return to mode selection after the run.
			Menupage.Isfrommodeselection = true;


			ShowUpgradepage ();
			Menupage.Checkistwoway = false;
			Menupage.Nightmode=false;

			int chance = Random.Range (1, 100);

			// Challenges numbered above 4 use the two-way road, and all of them run in day mode.
			if (Number > 4) {
				Menupage.Checkistwoway = true;
			}

		} else {
		
			AdManager.instance.BuyItem (2, true, null);

		}

	}

	public void ShowUpgradepage()
	{
		MissionselectionDown ();
		Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);
	}
		


	public void ShowMenunow()
	{
		MissionselectionDown ();
		Menupage.Obj.Invoke ("Menupageup", 0.5f);

	}

	public void Showmodenow()
	{
		MissionselectionDown ();
	

		// Opens the single-player page after 0.7 s, once this page has closed.
		SinglePlayer._instance.Invoke ("SinglePlayerUp", 0.7f);

	}

	public void Closepopup()
	{
		Menupage.Showfadeobj ();
		Invoke ("Disablenow", 1f);
		
	}
	
	void Disablenow()
	{
		this.gameObject.SetActive (false);
	}



}
