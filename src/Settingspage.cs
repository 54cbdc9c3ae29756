using UnityEngine;

/// <summary>
/// The settings page, opened from the modes page; closing it goes back there.
/// </summary>
public class Settingspage : MonoBehaviour
{
	public static Settingspage Obj;
	public Animator Setanim;

	void Awake()
	{
		Obj = this;
		gameObject.SetActive (false);
	}
	public void Settingsup()
	{
		gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
	}
	public void SettingsDown()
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
	public void backBtnClicked()
	{
		SettingsDown ();
		Modeselectionpage.Obj.Invoke ("Modeselectionup", 0.7f);
	}
}
