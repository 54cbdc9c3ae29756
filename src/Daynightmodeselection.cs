/*
 * Popup for choosing day or night with one-way or two-way roads. A choice writes Menupage statics,
 * opens the upgrade page and closes the single-player page. Like the other menu pages, it hides
 * itself in Awake. It is opened by a delayed Invoke by name, and on closing it plays its out
 * animation, shows the shared fade object and deactivates 1 s later.
 */
using UnityEngine;

public class Daynightmodeselection : MonoBehaviour {
	
	public static Daynightmodeselection Obj;
	public Animator Setanim;


	public GameObject Daymodeoneway;
	public GameObject Daymodetwoway;
	public GameObject Nightmodeoneway;
	public GameObject Nightmodetwoway;


	void Awake()
	{
		Obj=this;

		this.gameObject.SetActive (false);
		
	}

	public void Daynightpopup()
	{
		this.gameObject.SetActive (true);
		Setanim.SetTrigger("Setin");
	}

	public void DaynightpopDown()
	{
		Setanim.SetTrigger("Setout");
		Closepopup ();
	}

	public void Daymodeselected()
	{

	}

	public void Nightmodeselected()
	{
		
	}

	public void Onewayclicked(bool status)
	{
		// true selects night mode. Mission mode is cleared so the run is a free ride.
		Menupage.Nightmode = status;
		Menupage.Checkistwoway = false;
		Menupage.Missionmode = false;

		Showupgradenow ();

		SinglePlayer._instance.Invoke ("SinglePlayerPageDown",0.01f);


	}

	public void Twowayclicked(bool status)
	{
		Menupage.Nightmode = status;
		Menupage.Checkistwoway = true;
		Menupage.Missionmode = false;

		Showupgradenow ();

		SinglePlayer._instance.Invoke ("SinglePlayerPageDown",0.01f);

	}


	public void Showmodespage()
	{
		DaynightpopDown ();

		Modeselectionpage.Obj.Invoke ("Modeselectionup", 0.5f);

	}

	public void Showupgradenow()
	{
		// On its next Start, Menupage reopens this popup because of this flag.
		Menupage.IsFromDayNightmodepage = true;

		DaynightpopDown ();

		// The 0.5 s delay lets this popup's out animation play before the upgrade page opens.
		Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);
		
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
