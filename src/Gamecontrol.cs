/*
 * Drives the player's bike along an endless road. Each physics step it reads steering from keys,
 * on-screen lean buttons or device tilt, moves a forward speed toward its limits, writes the
 * rigidbody velocity and a clamped sideways position, and feeds distance, speed and booster
 * readouts into UIcontrol. The static flags Leftlean, Rightlean, Accel, Deaccel and Boosterclicked
 * are never set true here: this class only reads them and clears them in Awake and Resumegamenow.
 * Start holds an intro of 5 or 9 seconds before Startnow lets play begin, and while Intronow or
 * Gamestopnow is set, LateUpdate and FixedUpdate return at once. Trigger and collision handlers
 * feed the booster bar, coin and mission counters and health, and start the finish or resume flow
 * through delayed Invoke calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using Random = UnityEngine.Random;

public class Gamecontrol : MonoBehaviour
{
    /// <summary>
    /// Input state shared as statics. FixedUpdate reads the lean flags only in Mobile mode when
    /// tilt is off, while Accel, Deaccel and Boosterclicked are read in every mode.
    /// </summary>
    public static bool Leftlean, Rightlean, Accel, Deaccel, Boosterclicked;
    public Animator Playeranim;

    public enum Controltype
    {
        Keys, Mobile
    }

    public Controltype _Controltype;
    public GameObject[] Coineffect;
    public static Gamecontrol Obj;

    public ParticleEmitter speedeffect1;
    public ParticleEmitter speedeffect2;
    public GameObject Nitroeffect;
    /// <summary>
    /// Steering value in the range -1 to 1: the keys axis already stays in that range and both
    /// mobile paths clamp to it. Resumegamenow sets it back to 0.
    /// </summary>
    public static float Steerinput = 0;

    public AudioSource Bikesound,Nitrosound,Crashsound,Playervoicesource;
    public AudioClip[] Crashsounds,Playervoiceclips;


    /// <summary>
    /// Gamestopnow is set by Stopgamenow and cleared by Resumegamenow. Intronow is true from Start
    /// until Startnow runs.
    /// </summary>
    public static bool Gamestopnow;
    public static bool Intronow;
    public static int Collectedcoins;
    /// <summary>
    /// An AI hit takes 100 and any other non-"Base" hit without a booster takes 10, in both cases
    /// only while Dontcrashnow is false. An AI hit that leaves 0 or less stops the game.
    /// </summary>
    public float Health = 100f;
    /// <summary>
    /// Forward speed in units per second, written straight into velocity z. Outside a boost it is
    /// clamped to 5 to Maxspeed.
    /// </summary>
    public float speed = 50f;
    public float Maxspeed = 50f;
    public float Handlerotationlimit = 15f;
    /// <summary>
    /// Distance score: (current z minus start z) / 4, so moving 400 units forward reads as 100.
    /// </summary>
    public static float Travelleddistance;
    public Material[] Allbikematerials;
    public MeshRenderer Bikebody;
    public Rigidbody _Bikerigidbody;
    public bool IsBooster;
    UIcontrol _UIcontrolobj;
    public GameObject Fpsviewobj,Playerobj,Playerhands,Chasisobj,Shieldobj,Bikemainbody,Bikehandleobj;
    public Transform Rearwheel,Bikebodyobj,Handleobject;
    public Vector3 Fpsviewpos;
    public Camfollow _camfollowobj;
    /// <summary>
    /// Booster bar from 0 to 100, shown as a fill of Boostercount/100. It drains by 10 per second
    /// while a boost runs, so a full bar lasts 10 seconds.
    /// </summary>
    public float Boostercount;
    /// <summary>
    /// Speed held during a boost, set when the boost starts to speed + 20, clamped to between
    /// Maxspeed and Maxspeed + 20.
    /// </summary>
    float Boostermaxspeed;
    public Light Sportlightobj;
    private bool Missionfinished;
    public bool Showhandle;
    public Shader curveshader;
    /// <summary>
    /// Static fields keep their values across scene loads, so input flags left on from an earlier
    /// run are cleared here.
    /// </summary>
    void Awake()
    {
        Boosterclicked = Deaccel = Accel = Rightlean = Leftlean = false;
    }

    /// <summary>
    /// Start z of the bike, the baseline for Travelleddistance.
    /// </summary>
    float initialpos;
    // Use this for initialization
    void Start()
    {
        // Begins at 25, the same speed FixedUpdate coasts down to when Accel is off.
        speed = 25;
        Nitroeffect.SetActive(false);
        Intronow = true;
        // The intro lasts longer when the help popup is showing: 9 seconds instead of 5.
        if(!UIcontrol.Obj.helppopup.activeInHierarchy)
        {
            Invoke("Startnow", 5f);
        }
        else
        {
            Invoke("Startnow", 9f);
        }
        if (UIcontrol.Obj)
        {
            _UIcontrolobj = UIcontrol.Obj;
        }
        if (Camfollow.Obj)
        {
            _camfollowobj = Camfollow.Obj;
        }
        // First value only. FixedUpdate sets it again each time a boost starts.
        Boostermaxspeed = Maxspeed + 20;
        Sportlightobj.gameObject.SetActive(false);
        if(Menupage.Nightmode)
        {
            Sportlightobj.gameObject.SetActive(true);
        }
        _Bikerigidbody = GetComponent<Rigidbody>();
        initialpos = transform.position.z;
        if(Showhandle)
        {
            if(Bikemainbody)
            {
                Bikemainbody.SetActive(true);
            }
            if(Bikehandleobj)
            {
                Bikehandleobj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Ends the intro. The constraints stop the rigidbody from rotating or moving in Y, so physics
    /// moves the bike only in X and Z, and this assignment replaces any constraints set before.
    /// </summary>
    public void Startnow()
    {

    
        Bikesound.Play();
        Intronow = false;
        PlayplayerRandomvoicenow(0, 2);
        _Bikerigidbody.constraints = RigidbodyConstraints.FreezeRotation|RigidbodyConstraints.FreezePositionY;

    }
    void LateUpdate()
    {
        // Left Control fills the booster bar and its image at once. This check sits above the
        // early return, so it works during the intro and after a stop too.
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            Boostercount = 100;
            Boostercount = Mathf.Clamp(Boostercount, 0, 100);
            _UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
        }

        // Wheel spin, text readouts and the mission check run only during live play.
        if (Gamestopnow || Intronow)
        {
            return;
        }
        
        // Spins the rear wheel by 25 degrees around X every frame.
        Rearwheel.transform.Rotate(25, 0, 0);
        // Multiplayer and mission modes show "distance / target", with the target taken from
        // UIcontrol's list at Missionnumber.
        if (Menupage.IsMultiplayer ||Menupage.Missionmode)
        {
            _UIcontrolobj.Ingamedistancetravelled.text =Mathf.CeilToInt(Travelleddistance).ToString()+" / "+UIcontrol.Obj.Multiplayertargetdistance[UIcontrol.Missionnumber]; 
        }
        else
        {
            _UIcontrolobj.Ingamedistancetravelled.text = Mathf.CeilToInt(Travelleddistance).ToString();
        }
        // The speed readout uses the real rigidbody velocity, including its vertical part, and not
        // the speed field.
        _UIcontrolobj.Bikespeedtext.text = Mathf.CeilToInt(_Bikerigidbody.velocity.magnitude).ToString();



        // Distance mission (type 1): turns collision damage off and schedules the finish screen
        // once. Missionfinished keeps later frames from invoking it again.
        if (Menupage.Missionmode && Travelleddistance >= _UIcontrolobj.Distancetarget && _UIcontrolobj.Missiontype == 1)
        {
            Dontcrashnow = true;
            if (!Missionfinished)
            {
                _UIcontrolobj.Invoke("ShowmissionFinished", 2f);
                Missionfinished = true;
            }
        }

    }
    public Transform Bikehandlerselectionderend, Selectedhandleposition;
	/// <summary>
	/// The physics step runs in this order: steering input, speed change, sideways offset, chassis
	/// lean, speed clamp, velocity, road-edge clamp, position, distance, handlebar, booster,
	/// airborne check, effects, and the slowdown once the mission ends.
	/// </summary>
	void FixedUpdate () 
	{

        if (Gamestopnow || Intronow)
        {
            return;
        }
        if (_Controltype == Controltype.Keys)
        {
            Steerinput = Input.GetAxis("Horizontal");

        }
        if (_Controltype == Controltype.Mobile)
        {
            // Button steering moves 0.05 per step toward the pressed side. With no button held it
            // decays by 0.05 toward 0 and snaps to 0 if it crosses, for example 0.12 → 0.07 → 0.02
            // → 0. At exactly 0 the last branch adds 0.05 and then snaps back to 0.
            if(!UIcontrol.IsTilt)
            {
                if (Leftlean)
                {
                    Steerinput -= 0.05f;
                    Steerinput = Mathf.Clamp (Steerinput, -1f, 1f);	

                } else if (Rightlean)
				{
					Steerinput += 0.05f;
					Steerinput = Mathf.Clamp (Steerinput, -1f, 1f);	
				}
					else if (Steerinput > 0)
						{
							Steerinput -= 0.05f;
							if(Steerinput < 0)
					        {
					            Steerinput =0f;
					        }
						}else
						{
					        Steerinput += 0.05f;
					          if(Steerinput > 0)
					          {
					              Steerinput = 0f;					         
                            }

					     }

            }
            if (UIcontrol.IsTilt)
            {
                // Tilt steering: sideways acceleration times 5, so a tilt reading of 0.2 already
                // gives full lock.
                Steerinput = Input.acceleration.x *5f;
                Steerinput = Mathf.Clamp(Steerinput, -1f, 1f);
            }
        }

        // Accel adds 20 per second. Without it, speed above 25 falls by 20 per second. Clearing
        // Onlyonce lets the low-speed voice line play again after the next slowdown.
        if (Accel)
        {
            speed += (20f * Time.deltaTime);
            Onlyonce = false;
        } else if (speed > 25f)
        {
            speed -= (20f * Time.deltaTime);
        }
        // Deaccel takes 20 per second on top of the coast-down, so braking above 25 without Accel
        // loses 40 per second. Voice clip 2 plays once when speed reaches 10 or less.
        if (Deaccel)
        {
            speed -= (20f * Time.deltaTime);
            if(speed <= 10f&&!Onlyonce)
            {
                Onlyonce =true;
                PlayplayerSolovoicenow(2);
            }
        }
        pos = transform.position;

        // Sideways step per tick is Steerinput / (speed / 8), so faster bikes steer less: full
        // lock moves 0.32 units at speed 25 and 0.16 at speed 50.
        if (_camfollowobj.Camviewvalue == 2)
        {
            pos.x += Steerinput / (speed / 8);
        } else
        {
            pos.x += Steerinput / (speed / 8);
        }

        // The chassis leans up to 20 degrees against the steer direction. Once the previous step
        // hit a road edge, it eases back upright.
        if (!Reachedboundarieds)
        {
            Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation, Quaternion.Euler(0f, 0f, Steerinput*-20f), 3.5f * Time.deltaTime);
        }else
        {
            Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation, Quaternion.Euler(0f, 0f, 0f), 3.5f * Time.deltaTime);
        }
        // The lower bound of 5 matches the speed > 5 test that decides whether the position is
        // written.
        if(!(Boosterclicked && Boostercount > 0))
        {
            // The clamp is skipped while a boost runs (bar above 0) so speed can exceed Maxspeed.
            speed = Mathf.Clamp(speed, 5f, Maxspeed);
        }
       
        // Only Z comes from speed. The current Y velocity is kept so gravity still works, and
        // while airborne the velocity is left to physics.
        Forcedir = Vector3.forward * speed;
        Forcedir.y = _Bikerigidbody.velocity.y;
        if (!IsInAir) {
            _Bikerigidbody.velocity = Forcedir; 
        }
      
        // Road limits in X are -6.22 and 5.12. Touching either one flags Reachedboundarieds, which
        // the next step uses to straighten the chassis.
        pos.x = Mathf.Clamp(pos.x, -6.22f, 5.12f);
        if (pos.x <= -6.22f)
        {
            Reachedboundarieds = true;
        }
        else if (pos.x >= 5.12f)
        {
            Reachedboundarieds = true;
        }
        else
        {
            Reachedboundarieds = false;
        }
        // Mainly writes the new X, since pos was read from this transform's position. At speed 5
        // or less, steering does not move the bike.
        if (speed > 5f) {
            transform.position = pos;
        }
        // pos.z is the position before this step's velocity takes effect, so the distance runs one
        // step behind.
        Travelleddistance = ((pos.z - initialpos) / 4  ) ;

        // Only in camera view 3 does the handlebar turn, up to 20 degrees of local yaw following
        // the steering.
        if (_camfollowobj.Camviewvalue == 3)
        {
            Handlerot = transform.localEulerAngles;
            Handleobject.transform.localRotation = Quaternion.Lerp(Handleobject.localRotation,Quaternion.Euler(Handlerot.x,Steerinput * 20f,Handlerot.z),3.5f * Time.deltaTime);
        } 
        // While a boost runs, the effects, voice and sound start once, guarded by IsBooster. Speed
        // is then pinned to Boostermaxspeed each step. Example with Maxspeed 50: starting at speed
        // 35 gives 55, and starting at 20 gives 40, which is clamped up to 50.
        if (Boosterclicked && Boostercount > 0)
        {
            Boostercount -= (Time.deltaTime* 10f);
            _UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
            if (!IsBooster)
            {
                IsBooster = true;
                speedeffect2.gameObject.SetActive(true);
                _camfollowobj.Boostereffect.SetActive(true);
                Nitroeffect.SetActive(true);
                S_CameraShake._instance.Shake(10, 0.02f);
                PlayplayerRandomvoicenow(3, 5);
               
                Boostermaxspeed =speed + 20f;
                Boostermaxspeed = Mathf.Clamp(Boostermaxspeed,Maxspeed,Maxspeed +20);
                if (!Nitrosound.isPlaying)
                {
                    Nitrosound.Play();
                }
            }
            speed = Boostermaxspeed;
            Debug.Log("speed =--- " + speed);
        }
        else
        {
            // When the boost ends, either because the button is released or the bar runs empty,
            // the effects and nitro sound are turned off once.
            if (IsBooster)
            {
                _camfollowobj.Boostereffect.SetActive(false);
                speedeffect2.gameObject.SetActive(false);
                Nitroeffect.SetActive(false);
                S_CameraShake._instance.Shake(0.001f, 0f);
                IsBooster = false;
                if (Nitrosound.isPlaying)
                {
                    Nitrosound.Stop();
                }
            }
        }
        // Casts 2 units straight down. With no ground hit, the bike is marked airborne once and
        // Downforce is scheduled for half a second later. Only a collision with "Base" clears the
        // airborne state.
        if(Physics.Raycast(transform.position, (transform.up * -1),out hit,2f))
        {

        }else

        {
            if (!IsInAir)
            {
                IsInAir = true;
                Invoke("Downforce", 0.5f);
            }
        }
        // The extra speed effect shows only at 61 or more, which normally takes a boost.
        if (speed >= 61.0f)
        {

            speedeffect1.gameObject.SetActive(true);
        }
        else
        {
            speedeffect1.gameObject.SetActive(false);
        }
        // After a mission ends, speed drops by 100 per second, and the next step's clamp then
        // holds it near the floor of 5 unless a boost is running.
        if (Missionfinished)
        {
            
            speed -= (100f * Time.deltaTime); 
            Debug.Log("mission finished------++++====== ");
        }

    }
    /// <summary>
    /// Plays background clip 2 once and turns on the first inactive coin effect. If every effect is
    /// already active, none is started.
    /// </summary>
    private void Checkcoineffect()
    {
        UIcontrol.Obj.Playbgaudiosource.clip = UIcontrol.Obj.Allclips[2];
        UIcontrol.Obj.Playbgaudiosource.loop = false;
        UIcontrol.Obj.Playbgaudiosource.Play();
        UIcontrol.Obj.Playbgaudiosource.volume = 0.9f;
        for (int i = 0; i < Coineffect.Length; i++)
        {
            if (!Coineffect[i].activeSelf)
            {
                Coineffect[i].SetActive(true);
                break;
            }
        }
    }
    /// <summary>
    /// True while the clamped X sits on either road limit, as set in FixedUpdate.
    /// </summary>
    public bool Reachedboundarieds;
    RaycastHit hit;
    Vector3 Forcedir;
    Vector3 Wheelrot;
    Vector3 pos;
    Vector3 Handlerot;
    float Lastxpos = 0f;
    /// <summary>
    /// Makes the below-10 voice line play once per slowdown. Accel clears it.
    /// </summary>
    bool Onlyonce;

    /// <summary>
    /// Hitting an "AI" object plays a random crash sound. At full health it ends the run unless the
    /// shield or mission protection is on, and it sends the AI car into its crash state. Every
    /// other object takes 10 health unless it is "Base", a booster is active or the shield is on. A
    /// hit on "Base" also ends the airborne state.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.CompareTag("AI"))
        {
            Crashsound.clip = Crashsounds[Random.Range(0, Crashsounds.Length)];
            Crashsound.Play();
            speedeffect1.gameObject.SetActive(false);
            speedeffect2.gameObject.SetActive(false);
            if(!Dontcrashnow)
            Health -= 100f;
            Camfollow.Obj.Cameranim.SetTrigger("Shakenow");

            if(col.transform.GetComponent<MovingAICar>())
            {
                col.transform.GetComponent<MovingAICar>().Bodyobj.layer = 9;
                col.transform.GetComponent<MovingAICar>().Resetrigidbody();
                // The crash side comes from the world X of the first contact point: negative gives
                // -1, otherwise 1.
                if (col.contacts[0].point.x < 0)
                {
                    col.transform.GetComponent<MovingAICar>().Crashdirection = -1;
                }
                else
                {
                    col.transform.GetComponent<MovingAICar>().Crashdirection = 1;
                }
                col.transform.GetComponent<MovingAICar>().IsCrashed = true;
                S_CameraShake._instance.Shake(0.25f, 0.25f);
                col.transform.GetComponent<MovingAICar>().Invoke("Makecrashfalse", 1f);
                Debug.Log(" crashed ai car " + col.transform.GetComponent<MovingAICar>().Crashdirection);
            }
            // On game over, single player shows the resume page after 2 seconds, and multiplayer
            // resumes by itself after 2 seconds.
            if (Health <= 0)
            {
                Stopgamenow();
                _UIcontrolobj.Ingamecontrols.SetActive(false);
                _UIcontrolobj.Glasseffectimage.SetActive(true);
                if(!Menupage.IsMultiplayer)
                {
                    _UIcontrolobj.Invoke("Showresumepage", 2);
                }else
                {
                    Invoke("Resumegamenow", 2);
                }
            }
            // Random.Range with ints excludes its maximum, so this picks voice clip 8, 9 or 10.
            PlayplayerRandomvoicenow(8, 11);

        } else
        {
            if(col.transform != null)
            {
                if (!col.transform.CompareTag("Base")&&!IsBooster)
                {

                    if (!Dontcrashnow)
                        Health -= 10f;
                    Camfollow.Obj.Cameranim.SetTrigger("Shakeslight");

                   
                }
            }


        }
        // Landing clears IsInAir, so FixedUpdate writes velocity again and the raycast can arm
        // Downforce once more.
        if (col.transform.CompareTag("Base"))
        {
            if(IsInAir)
            {
                IsInAir = false;
                Camfollow.Obj.Cameranim.SetTrigger("Shakenow");
            }
           
        }
    }
    /// <summary>
    /// Runs only once per stop, guarded by Gamestopnow. It makes the bike kinematic at once and
    /// freezes the AI vehicles one second later through Makeallplayersstatic.
    /// </summary>
    public void Stopgamenow()
    {
        if (Gamestopnow)
        {
            return;
        }
        _Bikerigidbody.isKinematic = true;
        Gamestopnow = true;
        Bikesound.Stop();
        Nitrosound.Stop();
        Nitroeffect.SetActive(false);
        Invoke("Makeallplayersstatic", 1f);
    }
    bool IsInAir;
    /// <summary>
    /// The impulse is mass × 50 downward, so it changes velocity by 50 units per second downward
    /// whatever the mass is.
    /// </summary>
    private void Downforce()
    {
        Debug.Log("Exist in downforce....");
        _Bikerigidbody.AddForce((_Bikerigidbody.mass * 50f * Vector3.up * -1f), ForceMode.Impulse);
    }
    /// <summary>
    /// Makes every listed AI rigidbody kinematic. Resumegamenow turns them back.
    /// </summary>
    private void Makeallplayersstatic()
    {
        for (int i = 0; i < AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++)
        {
            AIvehilcecontrol.Obj.Allvehiclesrigidbodies[i].isKinematic = true;
        }
    }

    /// <summary>
    /// value is the last random score. count counts score triggers and paces the voice line.
    /// </summary>
    int value;
    int count;

	/// <summary>
	/// Score triggers: each is hidden after one use, gives a random score from 3 to 9, adds 10 to
	/// the booster bar and counts an overtake. In missions of type 2, names containing "Heavy" also
	/// count toward the heavy-overtake target.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.transform.CompareTag ("Scoretrigger")) 
		{
            col.gameObject.SetActive(false);
            value = Random.Range(3, 10);
            UIcontrol.Obj.ShowScoretext(value);
            Boostercount += 10f;
            Boostercount = Mathf.Clamp(Boostercount, 0, 100);
            _UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
            _UIcontrolobj.Overtakenvehiclecount++;
            if (Menupage.Missionmode)
            {
                if (col.transform.name.Contains("Heavy") && _UIcontrolobj.Missiontype == 2)
                {
                    _UIcontrolobj.OvertakeHeavyvehilcecount++;
                    if (_UIcontrolobj.OvertakeHeavyvehilcecount >= _UIcontrolobj.Overtakevehicletarget)
                    {
                        Dontcrashnow = true;
                        if (!Missionfinished)
                        {
                            _UIcontrolobj.Invoke("ShowmissionFinished", 2f);
                            Missionfinished = true;
                        }
                    }
                }
            }
            // count is tested before it is increased, so only the 1st, 11th, 21st and so on
            // triggers can play clip 5, and only when that score is above 6.
            if (value > 6 && count % 10 == 0)
            {
                PlayplayerSolovoicenow(5);
            }
            count++;
        }
		// Coins are hidden by scaling them to zero, not by turning them off. Every 20th coin plays
		// voice clip 6, and in missions of type 0 reaching Coinstarget finishes the mission.
		if (col.transform.CompareTag ("Coin"))
        {
            col.transform.localScale = Vector3.zero;
            Checkcoineffect();
            Collectedcoins++;
            UIcontrol.Obj.Showcollectedcoins();
            if (_UIcontrolobj.Coinstarget > 0 && Menupage.Missionmode)
            {
                _UIcontrolobj.Collectedcoincount++;
                if (_UIcontrolobj.Collectedcoincount >= _UIcontrolobj.Coinstarget && _UIcontrolobj.Missiontype == 0)
                {
                    Dontcrashnow = true;
                    if (!Missionfinished)
                    {
                        _UIcontrolobj.Invoke("ShowmissionFinished", 2f);
                        Missionfinished = true;
                    }
                }
            }
            if (Collectedcoins %20 == 0)
        {
                PlayplayerSolovoicenow(6);
            }
        }
        // Booster pickups add 30 to the bar, capped at 100. In missions of type 4 they count
        // toward Boostercollecttarget.
        if (col.transform.CompareTag("Booster"))
        {
            Boostercount += 30f;
            Boostercount = Mathf.Clamp(Boostercount, 0, 100);
            _UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
            col.gameObject.SetActive(false);
            if (_UIcontrolobj.Missiontype == 4 && Menupage.Missionmode)
            {
                _UIcontrolobj.Boosercollectcount++;
                if (_UIcontrolobj.Boosercollectcount >= _UIcontrolobj.Boostercollecttarget)
                {
                    Dontcrashnow = true;
                    if (!Missionfinished)
                    {
                        _UIcontrolobj.Invoke("ShowmissionFinished", 2f);
                        Missionfinished = true;
                    }
                }
            }
            PlayplayerSolovoicenow(6);
        }

		// A plain checkpoint finishes the mission at once with protection on, and only the first
		// one schedules the finish screen.
		if (col.transform.CompareTag ("Checkpoint")) 
		{
            Dontcrashnow = true;
            if (!Missionfinished)
            {
                _UIcontrolobj.Invoke("ShowmissionFinished", 2f);
                Missionfinished = true;
            }
        }
        // Each multiplayer checkpoint raises the player's position and turns its own collider off
        // so it counts only once. A position below 2, which means first place, shows the
        // level-finished page and marks the challenge as not failed.
        if (col.transform.CompareTag("Multiplayercheckpoint"))
        {

            _UIcontrolobj.Playerpostion++;
            col.gameObject.GetComponent<BoxCollider>().enabled=false;
            if (_UIcontrolobj.Playerpostion < 2)
            {
                UIcontrol.Obj.Invoke("ShowmultiplayerLevelfinished", 2f);
                _UIcontrolobj.Challengefailed = false;
            }
            if (!Missionfinished)
            {
                _UIcontrolobj.Invoke("ShowmissionFinished", 2f);
                Missionfinished = true;
            }
        }
	}
    /// <summary>
    /// Cancelling first means a repeat call restarts the 7-second timer instead of stacking a
    /// second reset.
    /// </summary>
    public void Enablebooster()
    {
        speed = 90f;
        CancelInvoke("Resetbooster");
        Invoke("Resetbooster", 7f);
        IsBooster = true;
        
    }
    public void Resetbooster()
    {
        speed = 70f;
        IsBooster = false;
    }
    /// <summary>
    /// Undoes Stopgamenow and restores full health. It also gives a 3-second shield with
    /// Dontcrashnow, runs the chassis animator for 1 second, and clears all input flags and
    /// steering so no held button carries over.
    /// </summary>
    public void Resumegamenow()
    {
        for (int i = 0; i < AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++)
        {
            AIvehilcecontrol.Obj.Allvehiclesrigidbodies[i].isKinematic = false;
        }
        _UIcontrolobj.Ingamecontrols.SetActive(true);
        _UIcontrolobj.Glasseffectimage.SetActive(false);
        _Bikerigidbody.isKinematic = false;
        Gamestopnow = false;
        Bikesound.Play();
        Health = 100f;
        Shieldobj.SetActive(true);
        Chasisobj.GetComponent<Animator>().enabled = true;
        Invoke("animoff", 1f);
        Dontcrashnow = true;
        Invoke("Disableshieldnow", 3f);
        Boosterclicked = Deaccel = Accel = Rightlean = Leftlean = false;
        Chasisobj.transform.rotation = Quaternion.Euler(0f,0f,0f);
        Steerinput = 0f; 
        if (Menupage.IsMultiplayer)
        {
            Debug.Log("------------- resumenow=======++++++++++");
        }
    }
    /// <summary>
    /// Stops the chassis animator and sets the chassis scale to 0.7.
    /// </summary>
    void animoff()
    {
        Chasisobj.GetComponent<Animator>().enabled = false;
        Chasisobj.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
    }
    /// <summary>
    /// While true, collisions leave Health alone. The shield and any mission completion set it, and
    /// only Disableshieldnow clears it.
    /// </summary>
    bool Dontcrashnow;
    private void Disableshieldnow()
    {
        Shieldobj.SetActive(false);
        Dontcrashnow = false;
    }

    /// <summary>
    /// Does nothing while a line is already playing. The maximum is exclusive, so (0, 2) picks clip
    /// 0 or 1.
    /// </summary>
    private void PlayplayerRandomvoicenow(int minindex,int maxindex)
    {
        if (!Playervoicesource.isPlaying)
        {
            Playervoicesource.clip = Playervoiceclips[Random.Range(minindex, maxindex)];
            Playervoicesource.Play();
        }
    }
    /// <summary>
    /// Same rule as above: a fixed clip plays only if the voice source is silent.
    /// </summary>
    private void PlayplayerSolovoicenow(int Index)
    {
        if (!Playervoicesource.isPlaying)
        {
            Playervoicesource.clip = Playervoiceclips[Index];
            Playervoicesource.Play();
        }

    }
}
