/*
 * Hides an unlock button when enabled if its progress is already complete: nine or more '1'
 * characters in the unlocked-bikes string, or 15 or more unlocked challenges.
 */
using UnityEngine;

public class Checkunlockbutton : MonoBehaviour {

	public enum Buttonstats
	{
		unlockallbikes,
		unlockallchallenges
	};

	public Buttonstats _Currentbuttonstatus;

	void OnEnable () {

		Checkbuttonstatus ();
	
	}

	public void Checkbuttonstatus()
	{

		if (_Currentbuttonstatus == Buttonstats.unlockallbikes) 
		{
			int count = 0;

			foreach(char ch in PlayerPrefs.GetString (Upgradepage.Bikesunlocked).ToCharArray ())
			{
				if (ch == '1') {
					count++;
				}
			}

			if (count >= 9) {
			
				gameObject.SetActive (false);
			}
		} 

		if (_Currentbuttonstatus == Buttonstats.unlockallchallenges) 
		{
			if (PlayerPrefs.GetInt (Upgradepage.Totalchallengesunlocked) >= 15) {
				gameObject.SetActive (false);
			}

		}

	}


}
