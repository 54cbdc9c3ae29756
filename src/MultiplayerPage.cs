/*
 * Slides the two- or four-player choice panel in and out with Animator triggers. It hides itself
 * in Awake and deactivates one second after "Setout" so the out animation can play. Picking a mode
 * sets the two static flags to opposite values and schedules the upgrade page half a second later.
 * Back schedules the mode-selection page instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerPage : MonoBehaviour
{
	public static MultiplayerPage _instance;
	public static bool isTwoPlayer, isFourPlayer;

	public Animator Setanim;
	void Awake()
	{
		_instance = this;
		// _instance is set before the page hides, so other code can reach it while it is inactive.
		gameObject.SetActive (false);
	}
	public void MultiplayerPageUp()
	{
		gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
	}
	public void MultiplayerPageDown()
	{
		Setanim.SetTrigger ("Setout");
		Closepopup ();
	}
	public void Closepopup()
	{
		Menupage.Showfadeobj ();
		Invoke ("Disablenow", 1f);
	}
	void Disablenow()
	{
		gameObject.SetActive (false);
	}
	public void VsTwoPlayer()
	{
		isTwoPlayer = true;
		isFourPlayer = false;
		Menupage.Isfrommodeselection = true;
		Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);
		MultiplayerPageDown ();
	}
	public void VsFourPlayer()
	{
		isTwoPlayer = false;
		isFourPlayer = true;
		Menupage.Isfrommodeselection = true;
		Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);
		MultiplayerPageDown ();
	}

	public void backBtnClicked()
	{
		MultiplayerPageDown ();
		Modeselectionpage.Obj.Invoke ("Modeselectionup", 0.7f);
	}
}
