/*
 * Shows a purchase button with a countdown: the last restart time is stored as DateTime ticks in
 * PlayerPrefs, and Update either makes the button interactable or writes the time left as hours,
 * minutes and seconds. IsChestReady does more than test. The first expiry in a session restarts
 * the countdown through ChestClick, and the next sets "iap_chest" to 1 and hides the object. Start
 * shrinks the object away once that flag is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Iap_time : MonoBehaviour
{
    public Text chestTimer;
    Button chestButton;
    ulong lastchestOpen;
    int count = 0;

    /// <summary>
    /// Wait in milliseconds; elapsed ticks are converted with TimeSpan.TicksPerMillisecond, which
    /// is 10,000.
    /// </summary>
    public float msToWait = 15000f;//15 secs

    public int IAP_index;
    // Use this for initialization
    void Start()
    {
        chestButton = GetComponent<Button>();

        // The time the chest was last opened is stored as ticks.
        lastchestOpen = ulong.Parse(PlayerPrefs.GetString("LastChestOpen"));

        if (IsChestReady())
        {
            // If the chest is ready to open, enable it's button
            chestButton.interactable = true;
        }
        Debug.Log("count;;" + count);
        // If the countdown had already run out, IsChestReady above raised count to 1, so the
        // button shrinks instead of growing.
        if (count == 0 && PlayerPrefs.GetInt("iap_chest") != 1)
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f));
        }
        else
        {
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
        }
    }

    void Update()
    {
        if (IsChestReady())
        {
            // Continously check if the chest is ready and let the user interact with it
            chestButton.interactable = true;
        }
        else
        {
            ulong diff = (ulong)DateTime.Now.Ticks - lastchestOpen;
            ulong m = diff / TimeSpan.TicksPerMillisecond;
            // With 4,000 ms elapsed of 15,000, 11 s remain and the label reads "0H 00M 11S";
            // 3725.4 s would read "1H 02M 05S".
            float secondsLeft = (msToWait - m) / 1000.0f;

            string r = "";
            r += ((int)secondsLeft / 3600).ToString() + "H ";
            secondsLeft -= ((int)secondsLeft / 3600) * 3600;
            r += ((int)secondsLeft / 60).ToString("00") + "M ";
            r += (secondsLeft % 60).ToString("00") + "S";

            //Display countdown
            chestTimer.text = r;
        }
    }

    public void ChestClick()
    {
        lastchestOpen = (ulong)DateTime.Now.Ticks;

        PlayerPrefs.SetString("LastChestOpen", DateTime.Now.Ticks.ToString());
    }

    bool IsChestReady()
    {
        ulong diff = (ulong)DateTime.Now.Ticks - lastchestOpen;
        ulong m = diff / TimeSpan.TicksPerMillisecond;

        float secondsLeft = (msToWait - m) / 1000.0f;

        if (secondsLeft < 0)
        {
            // Start and Update both call this, so once time is up it runs every frame; count
            // resets with the component, allowing one restart per session before the object is
            // hidden.
            count = count + 1;
            Debug.LogError("count1111111111111::" + count);
            if (count == 1)
            {
                ChestClick();
            }
            else
            {
                PlayerPrefs.SetInt("iap_chest", 1);
                iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f));
                gameObject.SetActive(false);
            }
            return true;
        }

        return false;
    }

    public void IAP_Btn_Clicked()
    {
        Debug.Log("iap button clicked");
        // Passes IAP_index to AdManager.instance.BuyItem.
        AdManager.instance.BuyItem(IAP_index, true, null);
    }
}
