/*
 * First-launch profile panel. It hides itself in Awake, closes on enable if PlayerPrefs already
 * holds a username, saves the chosen picture index, and saves the typed name only when it has more
 * than 3 characters. Otherwise it shows the validation text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profilepage : MonoBehaviour {

	// Use this for initialization
    public static bool playerImgSelected = false;
    public static string randomPlayerImg;
    public InputField _Inputfieldref;
    public Text Validationtext;
	void Awake () {
        gameObject.SetActive(false);
        Validationtext.gameObject.SetActive(false);
	}

    void OnEnable() {
        if (PlayerPrefs.HasKey(Upgradepage.Username)) {
            gameObject.SetActive(false);
        }
    }
    public void Selecteduserpic(int indexvalue) {
        playerImgSelected = true;
        PlayerPrefs.SetInt(Upgradepage.Selecteduserpicindex, indexvalue);
    }

    public void Continuebuttonclicked() {
        // Needs at least 4 characters, for example "Sam" is refused.
        if (_Inputfieldref.text.Length > 3) {
            PlayerPrefs.SetString(Upgradepage.Username, _Inputfieldref.text);
            gameObject.SetActive(false);
        } else {
            Validationtext.gameObject.SetActive(true);
            Debug.Log("Name should contain more than 3 letters");
        }
    }
}
