/*
 * Recycles a fixed set of track pieces forward along Z. Each Addtracknow call activates the next
 * piece, wrapping to 0 after the last, places it Addeddistance beyond the previous one and turns
 * its Trackpiece trigger back on. Every third piece picks a random world-curve target. Update then
 * keeps calling UIcontrol.ChangeWorldCurve until the material's _QOffset X rounds to that target.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class Loopcontrol : MonoBehaviour
{

    public GameObject[] Alltracks;
    public static Loopcontrol Obj;
    public int Currenttracknumber;
    public int Addeddistance = 2000;
    Vector3 Trackpos;
   
    
  

    /// <summary>
    /// Random curve presets. X is scaled by 1.5 and rounded to get the target, and Y is passed
    /// unchanged.
    /// </summary>
    Vector2[] curvesList = new Vector2[]
    {
        new Vector2(1f, 1f), new Vector2(0.8f, 0.9f), new Vector2(1.1f, 1f), new Vector2(1.05f, 1f),
        new Vector2(-1f, -1f), new Vector2(1f, 0.2f), new Vector2(1f, 1f), new Vector2(-1.1f, 1f),
        new Vector2(-1f, 1f), new Vector2(1.15f, 1f), new Vector2(-1.15f, 0.5f), new Vector2(1f, -1f),
        new Vector2(-1f, -1f), new Vector2(1.05f, -0.2f), new Vector2(1f, -0.8f), new Vector2(1.2f, -1f)
    };

    int randomCurve;

    public bool changeCurve = false;

    /// <summary>
    /// Sets the singleton and places piece 0 at the origin as the start of the chain.
    /// </summary>
    void Awake() {
		Obj = this;
		Currenttracknumber = 0;
		Alltracks [Currenttracknumber].SetActive (true);
		Alltracks [Currenttracknumber].transform.position = Vector3.zero;
		Trackpos = Alltracks [Currenttracknumber].transform.position;
	}

	public void Addtracknow()
	{
		// After the last piece the index wraps to 0. Index 0 never starts a curve change, because
		// the every-third check runs only in the increment branch.
		if (Currenttracknumber < Alltracks.Length-1) 
		{
			Currenttracknumber++;
            if (Currenttracknumber % 3 == 0)
            {
                changeCurve = true;
                int randomCurveIndex = Random.Range(0, curvesList.Length);
                // For example, 1.05 × 1.5 = 1.575 rounds to 2, and 0.8 × 1.5 = 1.2 rounds to 1.
                randomCurve = Mathf.RoundToInt(curvesList[randomCurveIndex].x * 1.5f);
                UIcontrol.Obj.targetVector = new Vector4(randomCurve, curvesList[randomCurveIndex].y, 0, 0);
            }
        } else 
		{
			Currenttracknumber = 0;
		}
		// Trackpos keeps growing, 2000 then 4000 and so on, even after the index wraps, so reused
		// pieces always go further ahead.
		Trackpos.z += Addeddistance;
		Trackpos.y = 0f;
		Alltracks [Currenttracknumber].SetActive (true);
		Alltracks [Currenttracknumber].transform.position = Trackpos;
		Alltracks[Currenttracknumber].GetComponent<Trackpiece>().Triggerobj.SetActive(true);
		
	}

    void Update() {
        if (changeCurve) {
            UIcontrol.Obj.ChangeWorldCurve(true);
            // changeCurve stays on until the rounded X of the shader offset equals the chosen
            // integer.
            if (Mathf.Round(UIcontrol.Obj.sampleMat.GetVector("_QOffset").x) == randomCurve) {
                changeCurve = false;
            }
        }

    }


}
