/*
 * Deactivates its object Timedelay seconds after each enable, 2 seconds by default.
 */
using UnityEngine;


public class Disableit : MonoBehaviour
{
    public float Timedelay = 2f;
    private void OnEnable()
    {
        Invoke("Disableitnow", Timedelay);

    }
    void Disableitnow()
    {
        this.gameObject.SetActive(false);
    }
}
