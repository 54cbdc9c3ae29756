/*
 * Keeps one bike's paint colour and four upgradeable stats (speed, handling, brake, nitro) in
 * PlayerPrefs, under keys built from the static string prefixes plus bikeIndex, so with bikeIndex
 * 2 the speed lives at "bikespeedvalue2". Start restores the saved material and the colour
 * indicator, and SetInitBikeSpecifications seeds or loads the stats and draws their text, buy
 * buttons and bars. ChangeBikeMaterial stores the picked index in prevColorIndex, and
 * SaveBikeColor and SaveBikeColorImg later persist that same index. Each UpgradeBike method raises
 * a stat by its rate, persists it, charges through Upgradepage and hides its button once the stat
 * equals its total.
 */
using UnityEngine;
using UnityEngine.UI;

public class BikeCustomize : MonoBehaviour
{
    /// <summary>
    /// Last instance to run Awake wins; the button handlers read costs from the current bike.
    /// </summary>
    public static BikeCustomize _instance;
    /// <summary>
    /// Suffix for every PlayerPrefs key this bike reads or writes, so two bikes with the same index
    /// share saved colour and stats.
    /// </summary>
    public int bikeIndex;
    /// <summary>
    /// Material index last previewed by ChangeBikeMaterial; both save methods write this value, so
    /// a save with no preview stores whatever it currently holds.
    /// </summary>
    public int prevColorIndex;
    public Material[] bikeMats;
    public GameObject[] bikeBodyObj;
    [Header ("UI eleements")]
    public int colorCost;
    public int upgSpeedCost;//speed
    public int upgHandlingCost; //handling
    public int upgBrakeCost;//brake
    public int upgNitroCost;//nitro
    [Header ("buy buttons")]
    public Button colorBuyBtn;
    public Button UpgSpeed_BuyBtn;
    public Button upgHandling_BuyBtn;
    public Button upgBrake_BuyBtn;
    public Button upgNitro_BuyBtn;
    [Header ("Costto text ")]
    public Text colorCostText;
    public Text upgSpeedCostText;
    public Text upgHandlingCostText;
    public Text upgBrakeCostText;
    public Text upgNitroCosttext;
    [Header("selectedcolor indicator")]
    public Image selectedColorIcon;
    /// <summary>
    /// Swatch objects indexed like the saved swatch number; the selected indicator is moved onto
    /// one of them.
    /// </summary>
    public GameObject[] colorImgs;
    [Header ("change bike UI StatsVal")]
    public Text speedValTxt;
    public Text handlingValTxt;
    public Text brakeValTxt;
    public Text nitroValueTxt;
    [Header ("progress bars")]
    public Image speedProgressImg;
    public Image handlingProgressImg;
    public Image brakeProgressImg;
    public Image nitroProgressImg;
	[Header ("Bike Specifications")]
	public float totalSpeedVal;
	public float totalHandlignVal;
	public float totalBrakeVal;
	public float totalNitroVal;
	/// <summary>
	/// Once SetInitBikeSpecifications loads saved values, these four fields hold the current stat,
	/// and each upgrade adds to them.
	/// </summary>
	public float initialSpeedVal;
	public float initialHandlingVal;
	public float initialBrakeVal;
	public float initialNitroVal;
	/// <summary>
	/// Step added per purchase; with an initial speed of 50 and a total of 100, ten speed purchases
	/// reach the cap. The buy buttons hide only when a stat equals its total exactly, which happens
	/// when the total is the initial value plus a whole number of steps.
	/// </summary>
	float speedIncreaseRate= 5f;
	float handlingIncreaseRate= 1f;
	float brakeIncreaseRate= 5f;
	float nitroIncreaseRate= 5f;
	/// <summary>
	/// colorSaved holds the material index and savedColorNum the swatch index. Each SpecsChanged
	/// key is set to 1 after the first purchase of that stat and makes SetInitBikeSpecifications
	/// load the saved value instead of reseeding it.
	/// </summary>
	public static string colorSaved = "colorsaved";
	public static string savedColorNum = "savedcolornum";
	public static string bikeSpeedVal = "bikespeedvalue";
	public static string bikeHandlingVal = "bikehandlingvalue";
	public static string bikeBrakeVal = "bikebrakevalue";
	public static string bikeNitroVal = "bikenitrovalue";
	public static string bikeSpeedSpecsChanged = "bikespeedspecschanged";
	public static string bikeHandlingSpecsChanged = "bikehandlingpecschanged";
	public static string bikeBrakeSpecsChanged = "bikebrakespecschanged";
	public static string bikeNitroSpecsChanged = "bikenitrospecschanged";

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        SetAllCosts();
        // PlayerPrefs.GetInt reads 0 for a key never saved, so a new bike gets material 0 and
        // swatch 0; saved indices must stay within bikeMats and colorImgs.
        Debug.LogError("color saved img is::"+colorImgs[PlayerPrefs.GetInt(savedColorNum+bikeIndex)].gameObject.name);
        //setting saved bike material
        for (int i = 0; i < bikeBodyObj.Length; i++) {
            // Every body renderer gets the same saved material.
            bikeBodyObj [i].GetComponent<Renderer> ().material = bikeMats [PlayerPrefs.GetInt (colorSaved + bikeIndex)];
        }
		//set saved element on selectd color indicator
		selectedColorIcon.transform.position = colorImgs [PlayerPrefs.GetInt (savedColorNum + bikeIndex)].gameObject.transform.position;
		Debug.Log ("saved speed value::" + bikeIndex+" "+PlayerPrefs.GetFloat (bikeSpeedVal + bikeIndex));
    }
	/// <summary>
	/// Seeds each saved stat from its initial value until that stat has been bought once, after
	/// which the saved value becomes the one that upgrades build on; then redraws text, buttons
	/// and bars from the saved values.
	/// </summary>
	public void SetInitBikeSpecifications()
	{
		//setting init values to saved variables
		//bike speed init values
		if (PlayerPrefs.GetInt (bikeSpeedSpecsChanged + bikeIndex) == 0) {
			// Before any purchase, the inspector value is written so the text and bars below have
			// a stored value to read.
			PlayerPrefs.SetFloat (bikeSpeedVal + bikeIndex, initialSpeedVal);
		} else {
			// After a purchase the saved value wins, so later upgrades add to the stored stat
			// rather than to the inspector default.
			initialSpeedVal = PlayerPrefs.GetFloat (bikeSpeedVal + bikeIndex);
		}
		//bike handling values
		if (PlayerPrefs.GetInt (bikeHandlingSpecsChanged + bikeIndex) == 0) {
			PlayerPrefs.SetFloat (bikeHandlingVal + bikeIndex, initialHandlingVal);
		} else {
			initialHandlingVal = PlayerPrefs.GetFloat (bikeHandlingVal + bikeIndex);
		}
		//bike brake
		if (PlayerPrefs.GetInt (bikeBrakeSpecsChanged + bikeIndex) == 0) {
			PlayerPrefs.SetFloat (bikeBrakeVal + bikeIndex, initialBrakeVal);
		} else {
			initialBrakeVal = PlayerPrefs.GetFloat (bikeBrakeVal + bikeIndex);
		}
		//bike nitro values
		if (PlayerPrefs.GetInt (bikeNitroSpecsChanged + bikeIndex) == 0) {
			PlayerPrefs.SetFloat (bikeNitroVal + bikeIndex, initialNitroVal);
		} else {
			initialNitroVal = PlayerPrefs.GetFloat (bikeNitroVal + bikeIndex);
		}
		//set ui values
		speedValTxt.text = string.Empty + PlayerPrefs.GetFloat (bikeSpeedVal + bikeIndex);
		handlingValTxt.text = string.Empty + PlayerPrefs.GetFloat (bikeHandlingVal + bikeIndex);
		brakeValTxt.text = string.Empty + PlayerPrefs.GetFloat (bikeBrakeVal + bikeIndex);
		nitroValueTxt.text = string.Empty + PlayerPrefs.GetFloat (bikeNitroVal + bikeIndex);
		//when objects loads up we need to check if specifications are at max so we can disable buying the specifications more and not use more dias //basicaly to avoid misscalculations and null errors
		if (PlayerPrefs.GetFloat (bikeSpeedVal + bikeIndex) == totalSpeedVal) {
			UpgSpeed_BuyBtn.gameObject.SetActive (false);
		}
		if (initialHandlingVal == totalHandlignVal) {
			upgHandling_BuyBtn.gameObject.SetActive (false);
		}
		if (initialBrakeVal == totalBrakeVal) {
			upgBrake_BuyBtn.gameObject.SetActive (false);
		}
		if (initialNitroVal == totalNitroVal) {
			upgNitro_BuyBtn.gameObject.SetActive (false);
		}
		// The bars read the saved values written or loaded above, so they must be drawn after the
		// seeding.
		UpgSpeed_ProgreesBar ();
		UpgHandling_ProgressBar ();
		upgBrake_ProgressBar ();
		UpgNitro_ProgressBar ();
	}

    /// <summary>
    /// Copies the five inspector costs into their labels, once, from Start.
    /// </summary>
    void SetAllCosts()
    {
        colorCostText.text = colorCost.ToString();
        upgSpeedCostText.text = upgSpeedCost.ToString();
        upgHandlingCostText.text = upgHandlingCost.ToString();
        upgBrakeCostText.text = upgBrakeCost.ToString();
        upgNitroCosttext.text = upgNitroCost.ToString();
    }

    #region COLOR POPUP
    // Change Bike Material
    public void ChangeBikeMaterial(int matNum)
    {
        // Only remembers the preview so a later save can store it; nothing is persisted here.
        prevColorIndex = matNum;
        for (int i = 0; i < bikeBodyObj.Length; i++)
        {
            bikeBodyObj[i].GetComponent<Renderer>().material = bikeMats[matNum];
        }
    }

    // Save Bike Color
    public void SaveBikeColor()
    {
        // Upgradepage.Deductcash is not gated on cash here, so callers such as ColorsBuyBtnClicked
        // compare the cost with Upgradepage.CheckCash first.
        PlayerPrefs.SetInt(colorSaved + bikeIndex, prevColorIndex);
        Upgradepage.Deductcash(colorCost);
        Upgradepage.Obj.CheckCashfunc();
    }
    public void SaveBikeColorImg()
    {
        // The swatch index has its own key but comes from the same prevColorIndex, so material and
        // indicator stay matched when both saves run.
        PlayerPrefs.SetInt(savedColorNum + bikeIndex, prevColorIndex);
    }
    #endregion

    #region NEW UPGRADE POPUP RELATED VARIABLES AND FUNCTIONS
    //------------------------------------
    //upgradration related functions
    //bike speed
    public void UpgradeBikeSpeed()
    {
		// Order: raise the value, show it, persist it and set the changed flag so
		// SetInitBikeSpecifications keeps it, redraw the bar from the saved value, charge, then
		// hide the button at the cap. There is no cash check here; UpgradeSpeedBtnClicked does
		// that.
		initialSpeedVal = initialSpeedVal + speedIncreaseRate;
		speedValTxt.text = string.Empty + initialSpeedVal;
	    PlayerPrefs.SetFloat(bikeSpeedVal +bikeIndex, initialSpeedVal);
		PlayerPrefs.SetInt (bikeSpeedSpecsChanged + bikeIndex, 1);
		UpgSpeed_ProgreesBar ();
		Upgradepage.Deductcash(upgSpeedCost);
        Upgradepage.Obj.CheckCashfunc();
		if (initialSpeedVal == totalSpeedVal) {
			UpgSpeed_BuyBtn.gameObject.SetActive (false);
		}
    }
    //bike handling
    public void UpgradeBikeHandling()
    {
		// Same sequence as speed with a step of 1; handling 3 with a total of 5 needs two
		// purchases.
		initialHandlingVal = initialHandlingVal + handlingIncreaseRate;
		handlingValTxt.text = string.Empty + initialHandlingVal;
		PlayerPrefs.SetFloat (bikeHandlingVal + bikeIndex, initialHandlingVal);
		PlayerPrefs.SetInt (bikeHandlingSpecsChanged + bikeIndex, 1);
		UpgHandling_ProgressBar ();
		Upgradepage.Deductcash(upgHandlingCost);
        Upgradepage.Obj.CheckCashfunc();
		if (initialHandlingVal == totalHandlignVal) {
			upgHandling_BuyBtn.gameObject.SetActive (false);
		}
    }
    //bike brake
    public void UpgradeBikeBrake()
    {
		// Same sequence as speed, with the brake cost and a step of 5.
		initialBrakeVal = initialBrakeVal + brakeIncreaseRate;
		brakeValTxt.text = string.Empty + initialBrakeVal;
		PlayerPrefs.SetFloat (bikeBrakeVal + bikeIndex, initialBrakeVal);
		PlayerPrefs.SetInt (bikeBrakeSpecsChanged + bikeIndex, 1);
		upgBrake_ProgressBar ();
		Upgradepage.Deductcash(upgBrakeCost);
        Upgradepage.Obj.CheckCashfunc();
		if (initialBrakeVal == totalBrakeVal) {
			upgBrake_BuyBtn.gameObject.SetActive (false);
		}
    }
    public void UpgradeBikeNitro()
    {
		// Same sequence as speed, with the nitro cost and a step of 5.
		initialNitroVal = initialNitroVal + nitroIncreaseRate;
		nitroValueTxt.text = string.Empty + initialNitroVal;
		PlayerPrefs.SetFloat (bikeNitroVal + bikeIndex, initialNitroVal);
		PlayerPrefs.SetInt (bikeNitroSpecsChanged + bikeIndex, 1);
		UpgNitro_ProgressBar ();
		Upgradepage.Deductcash(upgNitroCost);
        Upgradepage.Obj.CheckCashfunc();
		if (initialNitroVal == totalNitroVal) {
			upgNitro_BuyBtn.gameObject.SetActive (false);
		}
    }

	void UpgSpeed_ProgreesBar()
	{
		float progress;
		float val2 = PlayerPrefs.GetFloat (bikeSpeedVal + bikeIndex);
		// fillAmount is saved divided by total, so 60 of 100 gives 0.6; it reads PlayerPrefs
		// rather than the field, so it shows what was last persisted.
		progress = val2 / totalSpeedVal;
		Debug.LogError ("fill amount val1::" + progress+" and val2 is "+val2);
		speedProgressImg.fillAmount = progress;
	}
	void UpgHandling_ProgressBar()
	{
		float progress;
		float val2 = PlayerPrefs.GetFloat (bikeHandlingVal + bikeIndex);
		progress = val2 / totalHandlignVal;
		Debug.LogError ("fill amount val1::" + progress+" and val2 is "+val2);
		handlingProgressImg.fillAmount = progress;
	}
	void upgBrake_ProgressBar()
	{
		float progress;
		float val2 = PlayerPrefs.GetFloat (bikeBrakeVal + bikeIndex);
		progress = val2 / totalBrakeVal;
		Debug.LogError ("fill amount val1::" + progress+" and val2 is "+val2);
		brakeProgressImg.fillAmount = progress;
	}
	void UpgNitro_ProgressBar()
	{
		float progress;
		float val2 = PlayerPrefs.GetFloat (bikeNitroVal + bikeIndex);
		progress = val2 / totalNitroVal;
		Debug.LogError ("fill amount val1::" + progress+" and val2 is "+val2);
		nitroProgressImg.fillAmount = progress;
	}
    //--------------------------------------
    #endregion
}
