/*
 * Spins the object about its Y axis and keeps switching direction. Start begins anticlockwise, and
 * each phase uses Invoke by method name to schedule the other after its duration, so the swing
 * repeats.
 */
using UnityEngine;

public class BikeRotateUpg : MonoBehaviour
{
    public bool antiRotate;
    public float speed;
    public float clockwiseTime;
    public float anticlockiseTime;

    // Use this for initialization
    void Start()
    {
        antiRotate = true;
        RotateAntiClock();
    }

    // Update is called once per frame
    void Update()
    {
        if (!antiRotate)
        {
            // Turns speed times 10 degrees per second, so speed 3 gives 30 degrees per second.
            gameObject.transform.Rotate(0, speed * 10 * Time.deltaTime, 0);
        }
        else
        {
            gameObject.transform.Rotate(0, -speed * 10 * Time.deltaTime, 0);
        }
    }

    void RotateClock()
    {
        antiRotate = false;
        Invoke("RotateAntiClock", clockwiseTime);
    }
    void RotateAntiClock()
    {
        antiRotate = true;
        Invoke("RotateClock", anticlockiseTime);
    }
}
