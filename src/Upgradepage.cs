using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The garage: the coin balance, the bike choice with its paint and upgrades, and the play button
/// that loads the race. Also owns the saved keys that the other pages read.
/// </summary>
public class Upgradepage : MonoBehaviour {

	public Animator Setanim;
	public static Upgradepage Obj;
	public Text Coinstext;
	public GameObject Loadingset;
	public GameObject[] myBikes;

	/// <summary>
	/// The selected bike, 0-based; Createplayer spawns Sportbike(Bikeindexvalue+1)_New.
	/// </summary>
	public static int Bikeindexvalue;

	/// <summary>
	/// PlayerPrefs keys. Bikesunlocked holds one char a bike, '1' meaning unlocked.
	/// </summary>
	public static string Bikesunlocked = "Bikesunlocked";
	public static string Totalchallengesunlocked = "Totalchallengesunlocked";
	public static string Username = "Username";
	public static string Selecteduserpicindex = "Selecteduserpicindex";
	public static string Totalcash = "Totalcash";

	void Awake()
	{
		Obj = this;
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Seeds only the keys not saved yet: the first of nine bikes and one challenge unlocked, and
	/// the offer timer's start in ticks.
	/// </summary>
	public static void Initializedata()
	{
		if (!PlayerPrefs.HasKey (Bikesunlocked)) {
			PlayerPrefs.SetString (Bikesunlocked, "100000000");
		}
		if (!PlayerPrefs.HasKey (Totalchallengesunlocked)) {
			PlayerPrefs.SetInt (Totalchallengesunlocked, 1);
		}
		if (!PlayerPrefs.HasKey ("LastChestOpen")) {
			PlayerPrefs.SetString ("LastChestOpen", DateTime.Now.Ticks.ToString ());
		}
	}

	public static int CheckCash()
	{
		return PlayerPrefs.GetInt (Totalcash);
	}

	public static void Addcash(int value)
	{
		PlayerPrefs.SetInt (Totalcash, CheckCash () + value);
	}

	public static void Deductcash(int value)
	{
		PlayerPrefs.SetInt (Totalcash, CheckCash () - value);
	}

	public void CheckCashfunc()
	{
		Coinstext.text = CheckCash ().ToString ();
	}

	public void Upgradeup()
	{
		this.gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
		for (int i = 0; i < myBikes.Length; i++) {
			BikeCustomizeButtonEvents._instance.bikeCustomizeObj [i].SetActive (i == Bikeindexvalue);
		}
		Showselectedbike ();
	}

	public void UpgradeDown()
	{
		Setanim.SetTrigger ("Setout");
		Closepopup ();
	}

	void Showselectedbike()
	{
		for (int i = 0; i < myBikes.Length; i++) {
			myBikes [i].SetActive (i == Bikeindexvalue);
		}
		CheckCashfunc ();
		myBikes [Bikeindexvalue].GetComponent<BikeCustomize> ().SetInitBikeSpecifications ();
		BikeCustomizeButtonEvents._instance.CheckColorsBuyBtn ();
	}

	public void Nextbike()
	{
		if (Bikeindexvalue < myBikes.Length - 1) {
			Bikeindexvalue++;
			BikeCustomizeButtonEvents._instance.SetNextBikeCustomizeObjActive ();
			Showselectedbike ();
		}
	}

	public void Previousbike()
	{
		if (Bikeindexvalue > 0) {
			Bikeindexvalue--;
			BikeCustomizeButtonEvents._instance.SetPrevBikeCustomizeObjActive ();
			Showselectedbike ();
		}
	}

	/// <summary>
	/// Loads the race with the selected bike; a locked bike asks for its purchase instead.
	/// </summary>
	public void Playgame()
	{
		if (PlayerPrefs.GetString (Bikesunlocked) [Bikeindexvalue] != '1') {
			AdManager.instance.BuyItem (1, true, null);
			return;
		}
		Loadingset.SetActive (true);
		SceneManager.LoadScene ("Game");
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
