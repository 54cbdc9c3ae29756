/*
 * Routes the customise screen's button clicks to the BikeCustomize on the bike Upgradepage
 * currently points at. CheckColorsBuyBtn resolves that bike and decides which buy buttons show,
 * from its unlocked flag and its saved stats. The colour and upgrade handlers gate each purchase
 * on Upgradepage.CheckCash before calling the bike's own save or upgrade method. The
 * Set...CustomizeObjActive methods swap which customise object is visible as the bike index steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BikeCustomizeButtonEvents : MonoBehaviour
{
    public static BikeCustomizeButtonEvents _instance;
    public GameObject[] bikeCustomizeObj;
    /// <summary>
    /// Set by SetCustomizeToCurrentBike; the purchase handlers use the bike from the last refresh,
    /// which Start first performs through CheckColorsBuyBtn.
    /// </summary>
    public BikeCustomize currentBike;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        CheckColorsBuyBtn();
    }

    public void SetCustomizeToCurrentBike()
    {
        // myBikes[Bikeindexvalue] must carry a BikeCustomize component for the handlers to have a
        // bike.
        currentBike = Upgradepage.Obj.myBikes[Upgradepage.Bikeindexvalue].GetComponent<BikeCustomize>();
    }

    public void CheckColorsBuyBtn()
    {
        SetCustomizeToCurrentBike();
        // The unlocked string holds one char per bike, and '1' at a bike's position means
        // unlocked; with "110", bikes 0 and 1 are unlocked and bike 2 is locked.
        char[] currentunlockedbikes = PlayerPrefs.GetString(Upgradepage.Bikesunlocked).ToCharArray();  //converting string to array of chars
        if (currentunlockedbikes[Upgradepage.Bikeindexvalue] == '1')
        {
            Debug.Log("unlocked bike:" + PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
            // Shown on every check of an unlocked bike, including after a colour purchase hid it.
            currentBike.colorBuyBtn.gameObject.SetActive(true);	//active colors buy button when bike is unlocked
			//check bike upgrades and acordingly setup other bike specific upgrades
			if (PlayerPrefs.GetFloat (BikeCustomize.bikeSpeedVal+currentBike.bikeIndex) == currentBike.totalSpeedVal) {
				currentBike.UpgSpeed_BuyBtn.gameObject.SetActive (false);
			} else {
				currentBike.UpgSpeed_BuyBtn.gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetFloat (BikeCustomize.bikeHandlingVal+currentBike.bikeIndex) == currentBike.totalHandlignVal) {
				currentBike.upgHandling_BuyBtn.gameObject.SetActive (false);
			} else {
				currentBike.upgHandling_BuyBtn.gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetFloat (BikeCustomize.bikeBrakeVal+currentBike.bikeIndex) == currentBike.totalBrakeVal) {
				currentBike.upgBrake_BuyBtn.gameObject.SetActive (false);
			} else {
				currentBike.upgBrake_BuyBtn.gameObject.SetActive (true);
			}
	    	if (PlayerPrefs.GetFloat (BikeCustomize.bikeNitroVal+currentBike.bikeIndex) == currentBike.totalNitroVal) {
				currentBike.upgNitro_BuyBtn.gameObject.SetActive (false);
			} else {
				currentBike.upgNitro_BuyBtn.gameObject.SetActive (true);
			}
        }
        else
        {
            // A locked bike shows none of its buy buttons.
            currentBike.colorBuyBtn.gameObject.SetActive(false);
			//deactivate other bike upgrades/buy buttons
			currentBike.colorBuyBtn.gameObject.SetActive(false);
			currentBike.UpgSpeed_BuyBtn.gameObject.SetActive (false);
			currentBike.upgHandling_BuyBtn.gameObject.SetActive(false);
			currentBike.upgBrake_BuyBtn.gameObject.SetActive(false);
			currentBike.upgNitro_BuyBtn.gameObject.SetActive(false);
		}
    }  

    #region CUSTOMIZE BIKE COLOR

    public void ChangeColorButtonClickEvents(int num)
    {
        // Refreshes currentBike first so the preview lands on the bike now displayed.
        CheckColorsBuyBtn();
        for (int i = 0; i <= currentBike.bikeMats.Length; i++)
        {
            if (num == i)
            {
                // Only the material whose index equals num is applied.
                currentBike.ChangeBikeMaterial(i);
            }
        }
        // Moves the indicator to the clicked swatch, taken from the EventSystem's selected object,
        // so this must be called from a UI click.
        currentBike.selectedColorIcon.transform.position = EventSystem.current.currentSelectedGameObject.transform.position;
    }

    /// <summary>
    /// Cost compared and charged are both currentBike's.
    /// </summary>
    public void ColorsBuyBtnClicked(int index)
    {
        // When cash falls short, nothing is saved or charged and only a log line is written.
        if (currentBike.colorCost <= Upgradepage.CheckCash())
        {
            currentBike.SaveBikeColor();
            // Both colour keys get the same previewed index.
            currentBike.SaveBikeColorImg();
            currentBike.colorBuyBtn.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("load in ap payment page of coins");
        }
    }
	#endregion


    public void SetNextBikeCustomizeObjActive()
    {
        // Bikeindexvalue must already point at the newly shown bike and be at least 1, so index -
        // 1 is the object being left.
        bikeCustomizeObj[Upgradepage.Bikeindexvalue - 1].SetActive(false);
        bikeCustomizeObj[Upgradepage.Bikeindexvalue].SetActive(true);
    }

    public void SetPrevBikeCustomizeObjActive()
    {
        // Mirror of the above: the object being left sits at index + 1, so Bikeindexvalue must be
        // below the last slot.
        bikeCustomizeObj[Upgradepage.Bikeindexvalue + 1].SetActive(false);
        bikeCustomizeObj[Upgradepage.Bikeindexvalue].SetActive(true);
    }

	#region NEW UPGRADE RELATED BUTTON EVENT FUNCTIONS
	//------------------------------------
	//bike upgrade related BUTTON Events
	//bike speed
	public void UpgradeSpeedBtnClicked(int num)
	{
		// The cash check lives here, not in UpgradeBikeSpeed, which charges without checking; the
		// same gate guards the three handlers below.
		if (currentBike.upgSpeedCost <= Upgradepage.CheckCash()) {
			currentBike.UpgradeBikeSpeed ();
		} else {
			Debug.Log ("load in ap payment page of coins");
		}
	}
	//bike handling
	public void UpgradeHandlingBtnClicked(int num)
	{
		if (currentBike.upgHandlingCost <= Upgradepage.CheckCash ()) {
			currentBike.UpgradeBikeHandling ();
		} else {
			Debug.Log ("load in ap payment page of coins");
		}
	}
	//bike brake
	public void UpgradeBrakeBtnClicked(int num)
	{
		if (currentBike.upgBrakeCost <= Upgradepage.CheckCash ()) {
			currentBike.UpgradeBikeBrake ();
		} else {
			Debug.Log ("load in ap payment page of coins");
		}
	}
	//bike nitro
	public void UpgradeNitroBtnClicked(int num)
	{
		if (currentBike.upgNitroCost <= Upgradepage.CheckCash ()) {
			currentBike.UpgradeBikeNitro ();
		} else {
			Debug.Log ("load in ap payment page of coins");
		}
	}
	//--------------------------------------
	#endregion
}
