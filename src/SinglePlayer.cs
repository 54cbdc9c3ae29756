using UnityEngine;

/// <summary>
/// The single-player page: its buttons open the day/night modes and the challenges.
/// </summary>
public class SinglePlayer : MonoBehaviour
{
	public static SinglePlayer _instance;
	public Animator Setanim;

	void Awake()
	{
		_instance = this;
		gameObject.SetActive (false);
	}
	public void SinglePlayerUp()
	{
		gameObject.SetActive (true);
		Setanim.SetTrigger ("Setin");
	}
	public void SinglePlayerPageDown()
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
		SinglePlayerPageDown ();
		Modeselectionpage.Obj.Invoke ("Modeselectionup", 0.7f);
	}
}
