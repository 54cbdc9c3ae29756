/*
 * Drives an AI rider's bike forward along z and steers it sideways around objects tagged AI, using
 * raycasts. Start sets the speed and a random top speed, and then Intronow holds everything until
 * Startnow runs after a delay and starts a repeating booster. FixedUpdate reads the raycasts, sets
 * the lean flags, and applies speed as rigidbody velocity and x position. LateUpdate turns those
 * flags and the accel flags into Steerinput and speed. The lean, accel, booster and intro flags
 * are static, so every instance of this class shares them. Collisions and triggers change braking,
 * health and UIcontrol's position counter.
 */
using UnityEngine;

public class AIcontrol : MonoBehaviour
{
	public enum Controltype
	{
		Keys,
		Mobile
	};

	public Controltype _Controltype;
	public Animator Playeranim;
	public GameObject Fpsviewobj;

	public GameObject Playerobj;
	public GameObject Playerhands;
	public GameObject Chasisobj;

	public Transform Rearwheel;
	public Transform Bikebodyobj;
	public Transform Handleobject;
	public Vector3 Fpsviewpos;
	public GameObject[] Coineffect;

	public float Health=100;
	public float Boostercount;
	float Boostermaxspeed;

	public GameObject Nitroeffect;

	public Light Sportlightobj;

	public static AIcontrol Obj;

	public AudioSource Bikesound;
	public AudioSource Nitrosound;
	public AudioSource Crashsound;

	public AudioSource Playervoicesource;
	public AudioClip[] Crashsounds;
	public AudioClip[] Playervoiceclips;
	public static bool Intronow;
	public static int Collectedcoins;
	public float Travelleddistance;

	public GameObject RaycastForward;
	public GameObject RaycastLeft;
	public GameObject RaycastRight;
	public float Maxspeed=50;
	public float speed=50;


	public static bool Leftlean;
	public static bool Rightlean;
	public static bool Accel;
	public static bool Deaccel;
	public static float Steerinput=0;
	public bool TakeLeftlean;
	public bool TakeRightlean;
	public static bool Boosterclicked;
	public float Handlerotationlimit = 15;

	public Rigidbody _Bikerigidbody;
	public bool IsBooster;
	UIcontrol _UIcontrolobj;
	public float initSpeed;

	void Awake()
	{
	}

	void Start()
	{
		speed = initSpeed;

		// Random.Range with ints excludes the maximum, so the top speed is 50, 60, 70 or 80.
		Maxspeed = Random.Range (5,9)*10;

		Nitroeffect.SetActive (false);

		Intronow = true;

		// The intro waits 5 s, or 9 s while the help popup is showing. Until then Intronow makes
		// both update loops return early.
		if (!UIcontrol.Obj.helppopup.activeInHierarchy) {
			Invoke ("Startnow", 5f);
		} else {
			Invoke ("Startnow", 9f);
		}
		// Boost speed is 20 above the top speed; for example, 70 gives 90.
		Boostermaxspeed = Maxspeed + 20;

		Sportlightobj.gameObject.SetActive (false);
		if (Menupage.Nightmode) {
			Sportlightobj.gameObject.SetActive (true);
		}

		_Bikerigidbody = GetComponent<Rigidbody>();
		_UIcontrolobj = UIcontrol.Obj;

		Accel = true;

		Initialpos = transform.position.z;

	}

	public void Startnow()
	{
		Bikesound.Play ();
		Intronow = false;
		// Freezing Y position and all rotation leaves the bike moving only in x and z.
		_Bikerigidbody.constraints=RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezeRotation;

		// The first booster comes 30 s after the start, then one every 45 s.
		InvokeRepeating ("Enablebooster",30,45);
		PlayplayerRandomvoicenow (0, 2);



	}
		
	void LateUpdate()
	{
		if (Gamecontrol.Gamestopnow || Intronow) {
			return;
		}
	
		if (Leftlean) {
			// Each frame adds speed/100 of steer. At speed 50 that is 0.5, so the clamp at -1 or 1
			// is reached in two frames.
			Steerinput -= speed / 100;
			Steerinput = Mathf.Clamp (Steerinput, -1, 1);
		}


		if (Rightlean) {
			Steerinput += speed / 100;
			Steerinput = Mathf.Clamp (Steerinput, -1, 1);
		}

		// Accelerating adds 10 units per second. Without it, any speed above 60 decays back toward
		// 60. Clearing Onlyonce lets the slow-speed voice fire again on the next braking.
		if (Accel) {
			speed = speed + 10 * Time.deltaTime;
			Onlyonce = false;
		} else if(speed>60) {
			speed = speed - 10 * Time.deltaTime;
		}

		if (Deaccel) {
			speed = speed - 10 * Time.deltaTime;

			// The voice plays once per braking, when speed first falls to 10 or below.
			if(speed <= 10 && !Onlyonce)
			{
				Onlyonce=true;
				PlayplayerSolovoicenow(2);
			}
		} 

		// The wheel turns a fixed 25 degrees per rendered frame, so its spin depends on frame
		// rate.
		Rearwheel.transform.Rotate (new Vector3 (25, 0, 0));

	}
		
	bool Onlyonce;	

	void FixedUpdate()
	{	
		if (Gamecontrol.Gamestopnow || Intronow) {
			return;
		}
		pos = transform.position;

		// A forward hit on an AI starts side checking, and a hit on anything else leaves the flag
		// as it was. When the ray hits nothing, all lean state is cleared and Steerinput eases
		// back to 0.
		if (Physics.Raycast (RaycastForward.transform.position, RaycastForward.transform.forward, out hit, 15f)) {

			if (hit.transform.CompareTag ("AI")) {
				CheckLeftandRight = true;
			}
		
		} else {
			CheckLeftandRight = false;
			Rightlean = false;
			Leftlean = false;
			Checkedges = false;

			Steerinput = Mathf.Lerp (Steerinput, 0, 10 * Time.deltaTime);

		}

		if (CheckLeftandRight) {


			// A layer-13 object within 2 units on the right forces a left lean, and one on the
			// left forces a right lean. Checkedges then skips the angled rays until the forward
			// ray clears.
			if (Physics.Raycast (transform.position, transform.right, out hit, 2f)) {
				if (hit.transform.gameObject.layer == 13) {

					TakeLeftlean = true;
					TakeRightlean = false;
					Rightlean = false;
					Leftlean = true;
					Checkedges = true;
				} 
			}


			if (Physics.Raycast (transform.position, transform.right * -1, out hit, 2f)) {
				if (hit.transform.gameObject.layer == 13) {

					TakeLeftlean = false;
					TakeRightlean = true;
					Leftlean = false;
					Rightlean = true;
					Checkedges = true;
				}
			}

			if (!Checkedges) {
				// The second test sets both Take flags, so a hit on the left ray gives a right
				// lean and a miss gives a left lean, whatever the right ray found.
				if (Physics.Raycast (RaycastRight.transform.position, RaycastRight.transform.forward, out hit, 15f)) {
					TakeLeftlean = true;
					TakeRightlean = false;
				} else {
					TakeLeftlean = false;
					TakeRightlean = true;
				}

				if (Physics.Raycast (RaycastLeft.transform.position, RaycastLeft.transform.forward, out hit, 15f)) {

					TakeRightlean = true;
					TakeLeftlean = false;
				} else {
					TakeRightlean = false;
					TakeLeftlean = true;
				}

				// Lean flags are only set here, not cleared; they reset only when the forward ray
				// finds nothing.
				if (TakeLeftlean) {
					Leftlean = true;
				}
			
				if (TakeRightlean) {
					Rightlean = true;
				}
			}

		}

		// The sideways step shrinks as speed grows. At speed 50 with full steer, x moves 1/(50/8)
		// = 0.16 per physics step.
		pos.x += Steerinput / (speed / 8);

		pos.x = Mathf.Clamp (pos.x, -4.64f, 4.9f);

		Chasisobj.transform.rotation = Quaternion.Lerp (Chasisobj.transform.rotation, Quaternion.Euler (0, 0, Steerinput * -20), 3 * Time.deltaTime);

		// While the booster is active, speed is not clamped, so it can exceed Maxspeed.
		if (!Boosterclicked) {
			speed = Mathf.Clamp (speed, 5, Maxspeed);
		}
		Forcedir = Vector3.forward * speed;
		// The rigidbody's own vertical velocity is kept. Velocity is only overwritten while the
		// bike is on the ground.
		Forcedir.y = _Bikerigidbody.velocity.y;

		if (!IsInAir) {
			_Bikerigidbody.velocity= Forcedir;
		}
	

		if (Mathf.Abs (pos.x) < 10) {
			transform.position = pos;
		}
			

		// Distance is the z gain since Start divided by 4; 400 units gives 100.
		Travelleddistance = (pos.z - Initialpos)/4;


		// The booster drains 10 per second, and the UI fill reads the count out of 100. On the
		// first boosted frame, the boost speed is speed+20 clamped to between Maxspeed and
		// Maxspeed+20. For example, Maxspeed 60 and speed 55 give 75.
		if (Boosterclicked && Boostercount > 0) {
			Boostercount -= Time.deltaTime * 10;
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100;
			if (!IsBooster) {
				IsBooster = true;
				Nitroeffect.SetActive (true);
				PlayplayerRandomvoicenow (3, 5);
				Boostermaxspeed = speed + 20;
				Boostermaxspeed=Mathf.Clamp(Boostermaxspeed,Maxspeed,Maxspeed+20);
			}
			speed = Boostermaxspeed;
		} else {
			if (IsBooster) {
				Nitroeffect.SetActive (false);
				IsBooster = false;
			}
		}

	}

	void Checkcoineffect()
	{
		// Activates only the first inactive coin effect found.
		for (int i = 0; i < Coineffect.Length; i++) {
			if (!Coineffect [i].activeSelf) {
				Coineffect [i].SetActive (true);
				break;
			}
		}
	}

	void OnCollisionEnter(Collision col)			//Detecting Ai car using Collider
	{

		// Hitting an AI brakes for 2 s, and the Deaccel guard keeps a second hit from restarting
		// the timer. Other collisions, except with Base, cost 10 health unless the booster or the
		// shield is on. Touching Base also ends the in-air state.
		if (col.transform.CompareTag ("AI")) {
			
			if (!Deaccel) {
				Accel = false;
				Deaccel = true;
				Invoke ("Accelarateagain",2);
			}

			PlayplayerRandomvoicenow(8,11);

		}

		else if (col.transform != null && !col.transform.CompareTag("Base"))
			
		if (!IsBooster&&!Dontcrashnow) {
			Health = Health - 10;

		}

		if (col.transform.CompareTag("Base") && IsInAir) {

			IsInAir = false;

		}

	}

	void Accelarateagain()
	{
		Accel = true;
		Deaccel = false;

	}

	void Downforce()
	{
		Debug.Log ("Exist in downforce....");
		_Bikerigidbody.AddForce(_Bikerigidbody.mass * 50f *Vector3.up*-1f, ForceMode.Impulse);

	}

	void OnTriggerEnter(Collider col)
	{
		if (col.transform.CompareTag ("Multiplayercheckpoint")) {

			// The checkpoint collider is disabled so it counts only once. When the position
			// counter becomes 1, the challenge is marked failed and the finish screen is shown 2 s
			// later.
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			if (UIcontrol.Obj) {
				UIcontrol.Obj.Playerpostion++;

				if (UIcontrol.Obj.Playerpostion == 1) {

					UIcontrol.Obj.Challengefailed = true;
					UIcontrol.Obj.Invoke ("ShowmultiplayerLevelfinished", 2);
				}


			}

		}



	}

	public GameObject Shieldobj;
	public void Enablebooster()
	{
		// Raises both the current and the top speed to boost speed. CancelInvoke restarts the 4 s
		// reset timer if a boost is already running.
		speed = Boostermaxspeed;
		Maxspeed = Boostermaxspeed;
		Boosterclicked = true;
		Nitroeffect.SetActive (true);

		CancelInvoke ("Resetbooster");
		Invoke ("Resetbooster", 4);

	}

	public void Resetbooster()
	{
		// Drops to 60 and sets the top speed 20 below the current boost speed.
		speed = 60;
		Maxspeed = Boostermaxspeed - 20;
		Boosterclicked = false;
		Nitroeffect.SetActive (false);
	}

	void Disableshieldnow()
	{
		Shieldobj.SetActive (false);
		// Clearing Dontcrashnow makes collisions cost health again.
		Dontcrashnow = false;
	}

	void PlayplayerRandomvoicenow(int minindex,int maxindex)
	{
	}	

	void PlayplayerSolovoicenow(int Index)
	{
	}

	public bool CheckLeftandRight;
	/// <summary>
	/// pos is a working copy of the position that FixedUpdate edits before writing it back. hit is
	/// reused by every raycast.
	/// </summary>
	Vector3 pos;
	Vector3 Wheelrot;
	float Lastxpos;
	bool Checkedges;
	float Initialpos;
	RaycastHit hit;


	bool Dontcrashnow;

	Vector3 Forcedir;
	public bool IsInAir;
	Vector3 Handlerot;
	int value;
	int count;

}
