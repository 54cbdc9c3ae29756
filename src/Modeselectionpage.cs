/*
 * Mode selection page. Opening it clears every route and mode flag on Menupage and
 * MultiplayerPage, so earlier choices do not carry into the next one. Each button opens the next
 * page with a delayed Invoke by name and closes this one, except challenge selection, which closes
 * the single-player page instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Modeselectionpage : MonoBehaviour {
	
	public Animator Setanim;
	public static Modeselectionpage Obj;

	public static int multiplayerpageclickCount;

	void Awake()
	{
		Obj=this;
		this.gameObject.SetActive (false);

	}

	public void Modeselectionup(){

		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
		Menupage.IsFromChallengespage = false;
		Menupage.IsFromDayNightmodepage = false;
		Menupage.Isfrommodeselection = false;
		Menupage.Missionmode = false;
		Menupage.IsMultiplayer = false;
		MultiplayerPage.isTwoPlayer = false;
		MultiplayerPage.isFourPlayer = false;

	}
	public void SinglePlayerbtnClicked()
	{
		SinglePlayer._instance.Invoke ("SinglePlayerUp",0.5f);
		ModeselectionDown ();

	}



	public void ModeselectionDown()
	{
		Setanim.SetTrigger ("Setout");
		Closepopup ();
	}

	public void ShowDayNightmodeselection()
	{
		Daynightmodeselection.Obj.Invoke ("Daynightpopup", 0.5f);
		
		ModeselectionDown ();

	}

	public void ShowChallengeselection()
	{
		
		Missionselectionpage.Obj.Invoke ("Missionselectionup", 0.5f);

		SinglePlayer._instance.Invoke ("SinglePlayerPageDown", 0.01f);

	}

	public void Multiplayerbuttonclick()
	{
		// A click counter kept in PlayerPrefs is read, incremented and stored back.
		multiplayerpageclickCount = PlayerPrefs.GetInt ("multiplayerpageclickCount");
		multiplayerpageclickCount++;
		PlayerPrefs.SetInt ("multiplayerpageclickCount",multiplayerpageclickCount);
		Debug.Log ("multiplayer page clicked --- and count "+multiplayerpageclickCount);
		Menupage.Checkistwoway = false;
		Menupage.Nightmode = false;

		int chance = Random.Range (1, 100);
		int chance1 = Random.Range (1, 10);

		// chance1 runs from 1 to 9, so values 5 to 9 (five of nine) give a two-way road.
		if (chance1 > 4) {
			Menupage.Checkistwoway = true;
		}

		Menupage.IsMultiplayer = true;

		ModeselectionDown ();
		MultiplayerPage._instance.Invoke ("MultiplayerPageUp", 0.5f);

	}


	public void ShowMenunow()
	{
		ModeselectionDown ();
		Menupage.Obj.Invoke ("Menupageup",0.5f);	
		Closepopup ();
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
