/*
 * Spawns traffic vehicles, coin sets and boosters ahead of the player, but only while the player's
 * rigidbody moves faster than 30. Start finds the player, seeds ten vehicles 50 apart and starts
 * three repeating invokes; Moretraffic shortens the spawn interval each minute. Vehicles are
 * loaded from Resources by number. In two-way mode they take one of five fixed lanes, and those
 * left of centre are flagged two-way. Coin sets and boosters are instantiated until there are
 * five, then reused by moving sets left behind or boosters that are inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class AIvehilcecontrol : MonoBehaviour {

	public List<GameObject> Allvehilces;
	public List<GameObject> Coinsets;
	public List<GameObject> Boosters;
	public List<GameObject> Poolvehicles;
	public List<int> Vehicleindex;
	public List<Rigidbody> Allvehiclesrigidbodies;

	public static AIvehilcecontrol Obj;

	public float Playerposx=4.15f;
	public GameObject Playerobj;
	Rigidbody Playerrigidbody;
	public static bool Istwoway;

	Vector3 pos;
	/// <summary>
	/// The five lane x positions used in two-way mode.
	/// </summary>
	float[] playerposxrandomvalues=new float[]{-4.64f,-2.2f,0.13f,2.5f,4.9f}; 
	float prevrandomposx;
	float offsetvalue;
	public float AIgeneratetime=1;

	float randomgap=5;
	bool Createsidebyside=true;

	Vector3 coinpos;
	Vector3 currentcoinpos;
	Vector3 Boosterpos;
	Vector3 Currentboosterpos;
	bool Stopcreatingcoins;
	bool Stopcreatingboosters;

	float Boosteraddeddistance=800;

	void Awake()
	{
		Obj = this;

			// Read in Awake so that Start can pick the spawn interval from it.
			Istwoway = Menupage.Checkistwoway;
		
	}
	void Start()
	{
		AIgeneratetime = 1;

		if (Istwoway) {
			AIgeneratetime = 0.8f;
		}

		// Falls back to the Playerobj assigned in the Inspector when Gamecontrol.Obj is not set.
		if (Gamecontrol.Obj) {
			Playerobj = Gamecontrol.Obj.gameObject;
		}


		Playerrigidbody = Playerobj.GetComponent<Rigidbody> ();
		InvokeRepeating ("CheckPlayerspeed", 1, AIgeneratetime);

		InvokeRepeating ("CheckBoosters", 1, 5);

		InvokeRepeating ("Moretraffic", 1, 60);
		CreateInitialAIplayers ();

	}

	void CheckPlayerspeed()
	{

		if (Playerrigidbody.velocity.magnitude > 30) {
			CreatePlayernow ();
			Createcoins ();
	
		}

	}

	void CheckBoosters()
	{
		
		if (Playerrigidbody.velocity.magnitude > 30) {
			CreateBoosters ();
		}
	}


	void Update()
	{


		// Pressing Space forces a traffic increase at once.
		if (Input.GetKeyDown (KeyCode.Space)) {
			Moretraffic ();
		}

	}

	void Moretraffic()
	{
		// Each call cuts the interval by 0.15 within 0.45 to 1, so 1 becomes 0.85, 0.7, 0.55 and
		// then 0.45. randomgap starts at 5, so its clamp keeps it at 5. The invoke is restarted
		// because a running InvokeRepeating keeps its old rate.
		AIgeneratetime = AIgeneratetime - 0.15f;
		randomgap = randomgap - 5;

		randomgap = Mathf.Clamp (randomgap, 5, 20);

		AIgeneratetime = Mathf.Clamp (AIgeneratetime, 0.45f, 1);

		CancelInvoke ("CheckPlayerspeed");
		InvokeRepeating ("CheckPlayerspeed", 1, AIgeneratetime);


	}

	void CreateInitialAIplayers()
	{
		// All ten coroutines wait the same 0.15 s. Vehicle i spawns 50*(i+1) ahead, from 50 to
		// 500.
		for (int i = 0; i < 10; i++) {
			StartCoroutine (Delaycreate(i));
		}

		// Set before the coroutines run, so later spawns start beyond the seeded vehicles.
		offsetvalue = Playerobj.transform.position.z+500f;

	}

	IEnumerator Delaycreate(int indexvalue)
	{
		yield return new WaitForSeconds (0.15f);

		// pos is a shared field. Each spawn writes all three components before using it.
		pos.z = Playerobj.transform.position.z + (50*(indexvalue+1));

		if (!Istwoway) {
			pos.x = Random.Range (-Playerposx, Playerposx);
		} else {

			pos.x = playerposxrandomvalues [Random.Range (0, playerposxrandomvalues.Length)];
		}

		pos.y = 0.8f;

		GameObject VT = Instantiate (Resources.Load("Prefabs/Vehicle"+GetNumber()) as GameObject, pos, Quaternion.identity);

		Allvehilces.Add (VT);
		// Each vehicle's Rigidbody and MovingAICar are read from its first child.
		Allvehiclesrigidbodies.Add (VT.transform.GetChild(0).GetComponent<Rigidbody> ());

		if (Istwoway) {
			if (pos.x < 0) {
				if (VT.transform.GetChild(0).GetComponent<MovingAICar> ()) {
					VT.transform.GetChild(0).GetComponent<MovingAICar> ().Istwoway = true;
				}
			}
		}

	}


	void Makesidebysidefalse()
	{
		Createsidebyside = true;
	}

	void CreatePlayernow()
	{

		// The offset holds the player's starting z plus 500. With a start at 0 and the player at
		// 1000, z is 1000+5+500 = 1505.
		pos.z = Playerobj.transform.position.z + randomgap+offsetvalue;
		{
		


			if (!Istwoway) {
				pos.x = Random.Range (-Playerposx, Playerposx);
			} else {

				pos.x = playerposxrandomvalues [Random.Range (0, playerposxrandomvalues.Length)];
			}
				
			pos.y = 0.8f;

			// The pool is used only when it holds more than 20 vehicles. A reused vehicle is
			// removed from the list, and its MovingAICar is looked up on the root object.
			if (Poolvehicles.Count>20) {
				for (int i = 0; i < Poolvehicles.Count; i++) {
					if (!Poolvehicles [i].activeSelf) {

						if (Istwoway) {
							if (pos.x < 0) {
								if (Poolvehicles [i].GetComponent<MovingAICar> ()) {
									Poolvehicles [i].GetComponent<MovingAICar> ().Istwoway = true;
								}
							}
						}
						Poolvehicles [i].transform.position = pos;
						Poolvehicles [i].SetActive (true);
						Poolvehicles.RemoveAt (i);
						return;
					}
				}

			}
		GameObject VT = Instantiate (Resources.Load("Prefabs/Vehicle"+GetNumber()) as GameObject, pos, Quaternion.identity);

		Allvehilces.Add (VT);
		Allvehiclesrigidbodies.Add (VT.transform.GetChild(0).GetComponent<Rigidbody> ());



		if (Istwoway) {
			if (pos.x < 0) {
				if (VT.transform.GetChild(0).GetComponent<MovingAICar> ()) {
					VT.transform.GetChild(0).GetComponent<MovingAICar> ().Istwoway = true;
				}
			}
		}

		}

	}

	void Createcoins()
	{
		// Coins go 250 ahead at a random x within ±Playerposx.
		coinpos.z = Playerobj.transform.position.z + 250;
		coinpos.x = Random.Range (-Playerposx, Playerposx);

		if (!Stopcreatingcoins) {
			

			GameObject coinset = Instantiate (Resources.Load ("Coinset") as GameObject, coinpos, Quaternion.identity);

			Coinsets.Add (coinset);

			// Creation stops at five sets. After that, the first set more than 50 behind the
			// player is moved ahead and reset, or nothing happens if none qualifies.
			if (Coinsets.Count > 4) {
				Stopcreatingcoins = true;
			}


		} else {

			if (Coinsets.Count > 0) {
				
				for (int i = 0; i < Coinsets.Count; i++) {
					
					currentcoinpos = Coinsets [i].transform.position;

					if (currentcoinpos.z < Playerobj.transform.position.z - 50) {

						Coinsets [i].transform.position = coinpos;
						Coinsets [i].GetComponent<Coinset> ().Resetelements ();
						break;
					}

				}
			}


		}
	}


	void CreateBoosters()
	{
		// This booster uses the distance picked last time, 800 for the first one. The next
		// distance is then drawn from 1000 to 1499.
		Boosterpos.z = Playerobj.transform.position.z +Boosteraddeddistance;

		Boosteraddeddistance = Random.Range (1000, 1500);

		Boosterpos.x = Random.Range (-Playerposx, Playerposx);
		Boosterpos.y = 1;

		if (!Stopcreatingboosters) {

			GameObject Boost = Instantiate (Resources.Load ("Booster") as GameObject, Boosterpos, Quaternion.identity);
			Boosters.Add (Boost);

			if (Boosters.Count > 4) {
				Stopcreatingboosters = true;
			}
			
			
		} else {

			if (Boosters.Count > 0) {

				for (int i = 0; i < Boosters.Count; i++) {

					// Only the first inactive booster is reused; if all five are active, none is
					// placed.
					if (!Boosters [i].activeSelf) {
						Boosters [i].transform.position = Boosterpos;
						Boosters [i].SetActive (true);
						break;
					}

				}

			}


		}
	}

	int number;
	/// <summary>
	/// Returns 1 to 11. With 1 to 12 recorded numbers, it redraws once on the first match found,
	/// and that redraw is not checked. Above 12, no check is made. The list grows on every call.
	/// </summary>
	int GetNumber(){
		if (Vehicleindex.Count > 12) {
		
			number = Random.Range (1,12);
			Vehicleindex.Add (number);
		
		} else if (Vehicleindex.Count > 0) {
		
			number = Random.Range (1,12);
			for (int i = 0; i < Vehicleindex.Count; i++) {
			
				if (Vehicleindex [i] == number) {

					number = Random.Range (1,12);
					break;
				}


			}

			Vehicleindex.Add (number);

		} else {
			number = Random.Range (1,12);
			Vehicleindex.Add (number);
		}

		return number;
	}

}
