/*
 * Main menu page. It owns the shared fade object and the static flags that other pages use to
 * carry mode choices and return routes. On the first Start it enables tilt; on later Starts it
 * blurs the background and reopens each page the flags name. The Show methods open a page through
 * a 0.5 s delayed Invoke and then close this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menupage : MonoBehaviour {

	public Animator Setanim;
	public GameObject Fadeobj;
	public static Menupage Obj=null;
	public static bool Isstarted;
	public GameObject AudiosourceMenu;

	public static bool Checkisoneway;
	public static bool Checkistwoway;
	public static bool Missionmode;
	public static bool Nightmode;
	public static bool IsMultiplayer;
	public static bool IsFromChallengespage;
	public static bool IsFromDayNightmodepage;
	public static bool  Isfrommodeselection;


	public Image Bgimage;
	public Sprite Fullimg;
	public Sprite Blurimg;
	public GameObject Loadingset;


	void Awake()
	{
		Obj = this;
		// Upgrade data is set up in Awake, before any Start reads it.
		Upgradepage.Initializedata ();

	}

	void Start()
	{
		// Isstarted is static, so it stays set across later loads of this scene.
		if (!Isstarted) {
			UIcontrol.IsTilt = true;
			Isstarted = true;
		} else {

			Bgimage.sprite = Blurimg;

			// These checks are independent, so every flag that is set opens its page.
			if(IsFromChallengespage)
			{
				ShowChallengespage ();
			}

			if(IsFromDayNightmodepage)
			{
				ShowDayNightmodepage ();
			}

			if (IsMultiplayer) {
			
				ShowUpgradenow ();
			}

			if (Isfrommodeselection) {
				// The upgrade page is closed before the modes page is reopened.
				Upgradepage.Obj.UpgradeDown ();
				ShowModesNow ();

			}


		}

		if (AudiosourceMenu.GetComponent<AudioSource> ()) {
			AudiosourceMenu.GetComponent<AudioSource> ().Play ();
		}
		Loadingset.SetActive (false);
		if (AdManager.instance) {
			AdManager.instance.RunActions (AdManager.PageType.Menu, 1, 0);
		}
									

	}

	public void Menupageup()
	{
		this.gameObject.SetActive (true);
		Setanim.SetTrigger("Setin");
	}

	public void MenupageDown()
	{
		Setanim.SetTrigger("Setout");
		Closepopup ();
	}



	public void ShowModesNow()
	{
		Bgimage.sprite = Blurimg;

		Modeselectionpage.Obj.Invoke ("Modeselectionup", 0.5f);
		
		MenupageDown ();
	}

	public void ShowChallengespage()
	{
		Missionselectionpage.Obj.Invoke ("Missionselectionup", 0.5f);
		
		MenupageDown ();
	}

	public void ShowDayNightmodepage()
	{
		Daynightmodeselection.Obj.Invoke ("Daynightpopup", 0.5f);
		
		MenupageDown ();
	}


	public void ShowUpgradenow()
	{
		Upgradepage.Obj.Invoke ("Upgradeup", 0.5f);

		MenupageDown ();
	}

	public void ShowSettingsnow()
	{
		Settingspage.Obj.Invoke ("Settingsup", 0.5f);
		// Opens settings and closes mode selection, both after 0.5 s. The menu page itself stays
		// up.
		Modeselectionpage.Obj.Invoke ("ModeselectionDown", 0.5f);
	}

	public void Closepopup()
	{
		Showfadeobj ();
		Invoke ("Disablenow", 1f);

	}
	 
	void Disablenow()
	{
		this.gameObject.SetActive (false);
	}

	public static void Showfadeobj()
	{
		// Relies on Obj being set in this class's Awake. Every page calls this when it closes.
		Obj.Fadeobj.SetActive (true);
	}

	public void Showachievements()
	{

		AdManager.instance.ShowAchievements ();
	}

	public void Showleaderboard()
	{
		AdManager.instance.ShowLeaderBoards ();

	}

	public void ShowMoregames()
	{
		AdManager.instance.ShowMoreGames ();

	}



}
