/*
 * Runs the in-race HUD and mission flow for one gameplay scene. Awake publishes the instance
 * through Obj. Start and Startup then choose the help and countdown timing, apply night mode,
 * audio and the control scheme, and set up a checkpoint race in multiplayer or mission mode.
 * StartMission sets the selected mission's target and starts a once-a-second timer. When that
 * timer expires it stops the game and opens the resume page. FixedUpdate counts that page down and
 * then calls Showresultspage, which pays out coins and ends in a menu reload. Run state is shared
 * through static fields on Gamecontrol, Menupage and MultiplayerPage, which the button handlers
 * also reset or set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIcontrol : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so other scripts reach whichever instance woke most recently.
	/// </summary>
	public static UIcontrol Obj;
	
	public int levelnum;

	/// <summary>
	/// Static, so the chosen control scheme carries over when the scene reloads. Startup reads it,
	/// and the two control-switch handlers write it.
	/// </summary>
	public static bool IsTilt =true;
	/// <summary>
	/// PlayerPrefs key. A stored 0 (the default when the key is absent) means the help popup has
	/// not been dismissed yet. Closehelp stores 1.
	/// </summary>
	public static string help = "help";
	
	public Image Boosterfillimg;
	public Text[] Scoretexts;
	public Text Introtext;
	public Text Travelleddistance;
	public Text Bikespeedtext;
	public Text Collectedcoins;
	public Text Ingamecollectedcoins;
	public Text Ingamedistancetravelled;
	public Text Missiontimershowtext;
	public Text Overtakecounttext;

	public Text Nextbuttontext;

	public GameObject Pauseset;
	public GameObject Resumpageset;
	public GameObject Levelcompleteset;
	public GameObject Loadingset;
	public GameObject Ingamecontrols;
	public GameObject Missionobj;
	public GameObject Checkpointobj;
	public GameObject Missiontimerobj;
	public GameObject Glasseffectimage;
	public GameObject Camerahelpobj;
	public GameObject Tiltcontrolbutton;
	public GameObject Arrowcontrolbutton;

	public GameObject Multiplayerset;

	public GameObject Playericon;
	public GameObject AIplayericon1;
	public GameObject AIplayericon2;
	public GameObject AIplayericon3;
	public GameObject AIplayericon4;
	public GameObject [] createAiplayers;

	public Image Resumeimage;
	public GameObject Tiltcontrols;
	public GameObject Arrowkeycontrols;

	/// <summary>
	/// One inspector-edited entry per mission. Currentmissintype decides which of the target fields
	/// StartMission reads; the others are ignored for that mission.
	/// </summary>
	[System.Serializable]
	public class Missiondata
	{
		public float Missiontime;
		public int Cointargetvalue;
		public int Distancevalue;
		public int Overtakevalue;
		public int Checkpointdistance;
		public int Boostervalue;
		public int Missionrewardvalue;
		public enum Missiontype {Coins,Distance,Overtake,Checkpoint,Booster};
		public Missiontype Currentmissintype;
	}
	public Missiondata[] Allmissions;
	public float Missiontimervalue;
	public int Coinstarget;
	public int Collectedcoincount;
	public float Distancetarget;
	public int Overtakevehicletarget;
	public int Overtakenvehiclecount;
	public int OvertakeHeavyvehilcecount;
	public int Boostercollecttarget;
	public int Boosercollectcount;
	/// <summary>
	/// Static index into both Allmissions and Multiplayertargetdistance. Startup picks it at random
	/// in multiplayer; the mission-mode branch leaves it unchanged.
	/// </summary>
	public static int Missionnumber;
	public Text Missiontimertext;
	/// <summary>
	/// Stays -1 until StartMission sets 0–4 in enum order. Showresultspage checks for 2 (overtake)
	/// to pick which overtake counter to display.
	/// </summary>
	public int Missiontype = -1;
	public Text MissionText;

	public Text Experttext;
	public GameObject Experttextobj;
	public string[] Exclamatorytexts = new string[]{"EXCELLENT!", "AWESOME!", "AWESTRUCK!", "SUPERB!", "GIGATIC!"};
	float initialtimervalue;
	public bool Missioncompletednow;
	/// <summary>
	/// Starts true. ShowmissionFinished clears it and the resume-page timeout sets it again. It
	/// decides the win/lose text, the RETRY/NEXT label and which ad page type is reported.
	/// </summary>
	public bool Challengefailed = true;

	int countdownvalue = 3;
	/// <summary>
	/// Seconds left on the resume page. FixedUpdate drains it and Showresumepage resets it to 5.
	/// </summary>
	float resettimervalue = 5; 

	public Gamecontrol _playerref;
	public AIcontrol _AIplayerref;
	public Color Nightcolor;
	public Color Nightfogcolor;
	public Color Directionlightcolor;
	public Material Nightskybox;
	public Light Directionlightref;
	public AudioSource Playbgaudiosource;
	public AudioClip[] Allclips;
	public bool Timerstopped;
	public static int Nooftimesintogame;

	public int Playerpostion = 0;
	public int Multiplayerrewardvalue;
	public Text Multiplayertext;

	public Text leveldistance;

	public GameObject helppopup;

	float Min;
	float Sec;
	Vector3 playerpos;
	Vector3 AIplayerpos1;
	Vector3 AIplayerpos2;
	Vector3 AIplayerpos3;
	Vector3 AIplayerpos4;
	public bool vsplayer2 = false;
	public bool vsplayer4;
	/// <summary>
	/// Per-mission race length. It places the checkpoint (value × 4 along z) and scales the
	/// progress icons in LateUpdate, so it needs an entry for every reachable Missionnumber.
	/// </summary>
	public int[] Multiplayertargetdistance;

	public List<Material> allMaterials;
	public Material sampleMat;
	MeshRenderer[] allRenderers;
	[SerializeField]
	Material[] otherMaterials;
	[SerializeField]
	GameObject allSets;

	Vector4 curveVal = new Vector4();
	public Vector4 targetVector = new Vector4(0, 0, 0, 0);
	private void Awake () {
		Obj = this;
	}

	// Use this for initialization
	void Start () {

		// On first play, shows the help popup and schedules Closehelp. Startup runs right away in
		// both branches.
		if(PlayerPrefs.GetInt(help)==0)
		{
			helppopup.SetActive(true);
			StartCoroutine(Closehelp());
			Startup();
		}
		else
		{
			Startup();
		}
		
	}

	void Startup()
	{
		// Called in the same frame as Start, before Closehelp stores 1, so on first play it still
		// sees 0 and waits 5 s. That keeps the countdown off screen while the popup closes after 4
		// s.
		if(PlayerPrefs.GetInt(help)==0)
		{
			StartCoroutine(Countdown(5));
		}
		else
		{
			StartCoroutine(Countdown(0.1f));
		}

		if(Gamecontrol.Obj)
		{
			_playerref = Gamecontrol.Obj;
		}

		if(AIcontrol.Obj)
		{
			_AIplayerref = AIcontrol.Obj;		
		}

		if(Menupage.Nightmode)
		{
			RenderSettings.ambientLight = Nightcolor;
			RenderSettings.skybox = Nightskybox;
			RenderSettings.fogColor = Nightfogcolor;
			Directionlightref.color = Directionlightcolor;
		}

		// Clip 0 is the looping race music. Showresultspage later swaps in clip 1, played once.
		Playbgaudiosource.clip = Allclips[0];
		Playbgaudiosource.loop = true;
		Playbgaudiosource.Play();

		Playbgaudiosource.volume = 0.25f;

		Loadingset.SetActive(false);
		Multiplayerset.SetActive(false);

		// Shows the active scheme's controls together with the button that switches to the other
		// scheme.
		if(IsTilt)
		{
			Tiltcontrols.SetActive(true);
			Arrowcontrolbutton.SetActive(true);

		}
		else
		{
			Arrowkeycontrols.SetActive(true);
			Tiltcontrolbutton.SetActive(true);
		}

		// Camera help appears only while the "Camhelp" key is absent, and never in multiplayer.
		if(!PlayerPrefs.HasKey("Camhelp") && !Menupage.IsMultiplayer)
		{
			Camerahelpobj.SetActive(true);
		}
		// Static counter of scene entries in this process, passed to the ad manager below.
		Nooftimesintogame++;

		if(Menupage.IsMultiplayer)
		{
			Debug.Log(Modeselectionpage.multiplayerpageclickCount+ " multiplayerpageclickCount");
			// Random.Range with ints excludes its maximum. Clicks up to 4 pick missions 1–5, 5–8
			// pick 6–10, and so on up to 17–21, which picks 21–25. Counts above 21 leave
			// Missionnumber as it was.
			if(Modeselectionpage.multiplayerpageclickCount <=4)
			{
				Missionnumber = UnityEngine.Random.Range(1,6);
			}

			if(Modeselectionpage.multiplayerpageclickCount >=5 && Modeselectionpage.multiplayerpageclickCount <=8)
			{
				Missionnumber = UnityEngine.Random.Range(6,11);
			}

			if(Modeselectionpage.multiplayerpageclickCount >=9 && Modeselectionpage.multiplayerpageclickCount <=12)
			{
				Missionnumber = UnityEngine.Random.Range(11,16);
			}

			if(Modeselectionpage.multiplayerpageclickCount >=13 && Modeselectionpage.multiplayerpageclickCount <=16)
			{
				Missionnumber = UnityEngine.Random.Range(16,21);
			}

			if(Modeselectionpage.multiplayerpageclickCount >=17 && Modeselectionpage.multiplayerpageclickCount <=21)
			{
				Missionnumber = UnityEngine.Random.Range(21,26);
			}
			

			Debug.Log(Modeselectionpage.multiplayerpageclickCount + " multiplayerpageclickCount rnadom num--- " + Missionnumber);

			Multiplayerset.SetActive(true);

			// The multiplier is 2–5, so the reward is 200, 300, 400 or 500.
			Multiplayerrewardvalue = UnityEngine.Random.Range(2,6)*100;
			Checkpointobj = Instantiate(Resources.Load("MultiplayerCheckpoint") as GameObject);
			Checkpointobj.SetActive(true);
			Vector3 checkpointpos = Checkpointobj.transform.position;
			// Places the checkpoint ahead of the player along z. For example, a target of 500 puts
			// it 2000 units ahead.
			checkpointpos.z = _playerref.transform.position.z + Multiplayertargetdistance[Missionnumber]*4;
			Checkpointobj.transform.position = checkpointpos;
			Debug.Log("Multiplayeridistance :: "+Multiplayertargetdistance[Missionnumber]);

			if(PlayerPrefs.GetInt(help)==0)
			{
				// Uses the same 5 s or 0.1 s delay as the countdown, so the mission popup appears
				// when counting starts.
				Invoke("ShowMissionPopup",5);
			}
			else
			{
				Invoke("ShowMissionPopup",0.1f);
			}
			MissionText.text = "REACH CHECK POINT!";
					
			if(MultiplayerPage.isTwoPlayer)
			{
				AIplayericon1.SetActive(true);
				AIplayericon2.SetActive(true);
				AIplayericon3.SetActive(false);
				AIplayericon4.SetActive(false);
				createAiplayers[0].SetActive(true);
				createAiplayers[1].SetActive(true);
				
			}
			if(MultiplayerPage.isFourPlayer)
			{
				AIplayericon1.SetActive(true);
				AIplayericon2.SetActive(true);
				AIplayericon3.SetActive(true);
				AIplayericon4.SetActive(true);
				createAiplayers[0].SetActive(true);
				createAiplayers[1].SetActive(true);
				createAiplayers[2].SetActive(true);
				createAiplayers[3].SetActive(true);
			}
			leveldistance.text = string.Empty+Multiplayertargetdistance[Missionnumber];
		}
		else
		{
			Debug.Log("Menupage.Missionmode " + Menupage.Missionmode);
			// Mission mode reuses the multiplayer race layout with a single AI rival and the same
			// checkpoint prefab, indexed by the existing Missionnumber.
			if(Menupage.Missionmode)
			{
				
				Multiplayerset.SetActive(true);

				Multiplayerrewardvalue = UnityEngine.Random.Range(2,6)*100;
				Checkpointobj = Instantiate(Resources.Load("MultiplayerCheckpoint") as GameObject);
				Checkpointobj.SetActive(true);
				Vector3 checkpointpos = Checkpointobj.transform.position;
				checkpointpos.z = _playerref.transform.position.z + Multiplayertargetdistance[Missionnumber]*4;
				Checkpointobj.transform.position = checkpointpos;
				Debug.Log("Multiplayeridistance :: "+Multiplayertargetdistance[Missionnumber]);

				if(PlayerPrefs.GetInt(help)==0)
				{
					Invoke("ShowMissionPopup",5);
				}
				else
				{
					Invoke("ShowMissionPopup",0.1f);
				}
				MissionText.text = "Travel "+Multiplayertargetdistance[Missionnumber]+ "Mts Distance";
						
				
					AIplayericon1.SetActive(true);
					AIplayericon2.SetActive(false);
					AIplayericon3.SetActive(false);
					AIplayericon4.SetActive(false);
					createAiplayers[0].SetActive(true);
					createAiplayers[1].SetActive(false);
					createAiplayers[2].SetActive(false);
					createAiplayers[3].SetActive(false);
				
				leveldistance.text = string.Empty+Multiplayertargetdistance[Missionnumber];
			}
			else
			{
				// A plain run without multiplayer or mission mode shows no race overlay.
				Multiplayerset.SetActive(false);
			}
		}

		if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.InGame, Nooftimesintogame, 0);
		}

		// Collects every material on every MeshRenderer under allSets, so ChangeWorldCurve can
		// drive their shared "_QOffset" vector.
		allRenderers = allSets.GetComponentsInChildren<MeshRenderer>();
		allMaterials = new List<Material>();
		for (int i = 0; i < allRenderers.Length; i++)
		{
			for (int j = 0; j < allRenderers[i].materials.Length ; j++)
	        {
			    allMaterials.Add(allRenderers[i].materials[j]);
	        }
		    
		}
		// Indexing element 0 requires at least one material under allSets; an empty list throws
		// here.
		sampleMat = allMaterials[0];
		targetVector = new Vector4(0, 0, 0, 0);
		// With targetVector zeroed, this snaps every collected material's "_QOffset" to zero at
		// scene start.
		ChangeWorldCurve(false);
	}

	void ShowMissionPopup()
	{
		Missionobj.SetActive(true);
	}

	/// <summary>
	/// After 4 s, hides the popup and stores 1 so later scene loads skip it, then starts another
	/// countdown after a further 1 s.
	/// </summary>
	IEnumerator Closehelp()
	{
		yield return new WaitForSeconds(4);
		helppopup.SetActive(false);
		PlayerPrefs.SetInt(help,1);
		StartCoroutine(Countdown(1));
	}

	/// <summary>
	/// Loads the selected mission's time and its one relevant target, writes the mission text, and
	/// sets the Missiontype code. A checkpoint mission also spawns its checkpoint
	/// Checkpointdistance × 4 ahead of the player.
	/// </summary>
	public void StartMission()
	{
		Missiontimervalue = Allmissions[Missionnumber].Missiontime;
		
		if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Coins)
		{
			Coinstarget = Allmissions[Missionnumber].Cointargetvalue;

			MissionText.text = "COLLECT "+Coinstarget+" COINS";

			Missiontype = 0;
		}
		if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Distance)
		{
			Distancetarget = Allmissions[Missionnumber].Distancevalue;
			MissionText.text = "TRAVEL "+Distancetarget+" DISTANCE";
			Missiontype = 1;
		}

		if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Overtake)
		{
			Overtakevehicletarget = Allmissions[Missionnumber].Overtakevalue;
			MissionText.text = "OVERTAKE "+Overtakevehicletarget+" HEAVY VEHICLES";
			Missiontype = 2;
		}
		if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Checkpoint)
		{
			MissionText.text = "REACH CHECK POINT ";
			Checkpointobj = Instantiate(Resources.Load("Checkpoint") as GameObject);
			Checkpointobj.SetActive(true);
			Vector3 checkpointpos = Checkpointobj.transform.position;
			checkpointpos.z = Allmissions[Missionnumber].Checkpointdistance*4 + _playerref.transform.position.z;
			Checkpointobj.transform.position = checkpointpos;
			Missiontype = 3;
		}
		if(Allmissions[Missionnumber].Currentmissintype == Missiondata.Missiontype.Booster)
		{
			Boostercollecttarget = Allmissions[Missionnumber].Boostervalue;
			MissionText.text = "COLLECT "+Boostercollecttarget+" BOOSTERS ";
			Missiontype = 4;
		}

		initialtimervalue = Missiontimervalue;
		Missionobj.SetActive(true);
		Missiontimerobj.SetActive(true);
		// The first tick comes 6 s later, then one tick per second. Cancelled in
		// ShowmissionFinished or when time runs out.
		InvokeRepeating("Showmissiontimer",6,1);
	}

	void Showmissiontimer()
	{
		// Decrements before displaying, so a 90 s mission first shows 89: Min = 1, Sec = 29,
		// displayed as "1:29".
		Missiontimervalue--;
		if(Missiontimervalue>0)
		{
			Min = Mathf.FloorToInt(Missiontimervalue/60);
			Sec = Mathf.FloorToInt(Missiontimervalue-(Min*60));
			Missiontimershowtext.text = string.Format("{0:0}:{1:00}", Min, Sec);
		}
		// At zero it stops ticking, halts the player and offers the resume page. Timerstopped lets
		// a rewarded video restart the timer.
		if(Missiontimervalue <=0)
		{
			CancelInvoke("Showmissiontimer");
			_playerref.Stopgamenow();
			Showresumepage();
			Timerstopped = true;
		}
	}

	/// <summary>
	/// Activates tilt controls and sets IsTilt true. ShowTitlcontrol mirrors it, switching to arrow
	/// keys and setting IsTilt false. Each handler leaves visible the button for the other scheme.
	/// </summary>
	public void Showarrowcontrol()
	{
		Arrowcontrolbutton.SetActive(true);
		Tiltcontrolbutton.SetActive(false);
		Tiltcontrols.SetActive(true);
		Arrowkeycontrols.SetActive(false);
		IsTilt = true;
	}
	public void ShowTitlcontrol()
	{
		Arrowcontrolbutton.SetActive(false);
		Tiltcontrolbutton.SetActive(true);
		Tiltcontrols.SetActive(false);
		Arrowkeycontrols.SetActive(true);
		IsTilt = false;
	}

	/// <summary>
	/// Ends the mission as a success. The timer stops, and the game halts and results appear 0.5 s
	/// later. Challengefailed is cleared in this call, before that delayed Showresultspage runs, so
	/// the results show a win.
	/// </summary>
	public void ShowmissionFinished()
	{
		if(!Missioncompletednow)
		{
			Missioncompletednow = true;
		}
		CancelInvoke("Showmissiontimer");
		MissionText.text = "MISSION COMPLETED!";
		Missionobj.SetActive(true);
		Missiontimerobj.SetActive(false);
		_playerref.Invoke("Stopgamenow",0.5f);
		Invoke("Showresultspage",0.5f);


		Challengefailed = false;

		Debug.LogError("missionnumberrrr:"+Missionnumber+"unlcked level11111111111111111111111::"+PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		Debug.LogError("challengemode::"+Menupage.IsFromChallengespage+"mission number is:::"+Missionnumber);
		if(Menupage.Missionmode)
		{
			Debug.LogError("ghdfhgdfghdgfhdhgcked level::"+PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
			// Unlocks and pays only on the newest mission. With 3 unlocked, mission index 2 gives
			// 3 ≥ 3, so the count becomes 4 and the reward is paid. Replaying index 0 gives 1 ≥ 4,
			// which is false, so nothing is added.
			if(Missionnumber+1>=PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked))
			{
				PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked,PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked)+1);
				Debug.LogError("unlooooooooooooooooooooooooooooooooooocked level::"+PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
				// Adds to the run's coin total, which Showresultspage then passes to
				// Upgradepage.Addcash.
				Gamecontrol.Collectedcoins+=Allmissions[Missionnumber].Missionrewardvalue;
			}
		}
	}

	/// <summary>
	/// Shows "YOU LOSE!" by default. The reward and "YOU WON!" apply only if Challengefailed is
	/// already false when this is called.
	/// </summary>
	public void ShowmultiplayerLevelfinished()
	{
		if(!Missioncompletednow)
		{
			Missioncompletednow = true;
		}
		MissionText.text = "CHALLENGE COMPLETED!";
		Missionobj.SetActive(true);
		Missiontimerobj.SetActive(false);

		_playerref.Invoke("Stopgamenow",0.5f);
		Invoke("Showresultspage",0.5f);

		Multiplayertext.gameObject.SetActive(true);
		Multiplayertext.text = "YOU LOSE!";
		if(!Challengefailed)
		{
			Gamecontrol.Collectedcoins += Multiplayerrewardvalue;
			Multiplayertext.text = "YOU WON!";
		}
	}

	/// <summary>
	/// Waits waittime, then shows 3, 2, 1 and Go one second apart, leaving Introtext active on
	/// "Go".
	/// </summary>
	IEnumerator Countdown(float waittime)
	{
		yield return new WaitForSeconds(waittime);
		Introtext.gameObject.SetActive(true);
		Introtext.text = "3";
		yield return new WaitForSeconds(1);
		Introtext.text = "2";
		yield return new WaitForSeconds(1);
		Introtext.text = "1";
		yield return new WaitForSeconds(1);
		Introtext.text = "Go";
		yield return new WaitForSeconds(1);
	}

	/// <summary>
	/// Each progress icon's x is distance × 400 / target. With a target of 500, 250 travelled gives
	/// x = 200. AI icons are clamped to [-200, 400]; the player icon is not. This runs in every
	/// mode, so Missionnumber must index Multiplayertargetdistance even outside races.
	/// </summary>
	void LateUpdate() {

		playerpos = Playericon.transform.localPosition;
		playerpos.x = Gamecontrol.Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
		Playericon.transform.localPosition =  playerpos;

		if(Menupage.IsMultiplayer)
		{
			Debug.Log("vsplayer2= "+MultiplayerPage.isTwoPlayer + " vsplayer4=== "+MultiplayerPage.isFourPlayer);
			if(MultiplayerPage.isTwoPlayer && CreateAIplayer.instance)
			{
				AIplayerpos1 = AIplayericon1.transform.localPosition;
				// Looks up the rival by the scene object name "AIPlayer1" every frame. It requires
				// that object and its AIcontrol component to exist.
				AIplayerpos1.x = GameObject.Find("AIPlayer1").GetComponent<AIcontrol>().Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
				Debug.Log(CreateAIplayer.instance.Aiplayerobj.GetComponent<AIcontrol>().gameObject.name + "  name ai------------------");
				AIplayerpos1.x = Mathf.Clamp(AIplayerpos1.x,-200,400);
				AIplayericon1.transform.localPosition = AIplayerpos1;
				
				AIplayerpos2 = AIplayericon2.transform.localPosition;
				AIplayerpos2.x = GameObject.Find("AIPlayer2").GetComponent<AIcontrol>().Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
				AIplayerpos2.x = Mathf.Clamp(AIplayerpos2.x,-200,400);
				AIplayericon2.transform.localPosition = AIplayerpos2;
				Debug.Log("vs------- 2");
			}		

			if(MultiplayerPage.isFourPlayer && CreateAIplayer.instance)
			{
				AIplayerpos1 = AIplayericon1.transform.localPosition;
				AIplayerpos1.x = GameObject.Find("AIPlayer1").GetComponent<AIcontrol>().Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
				Debug.Log(CreateAIplayer.instance.Aiplayerobj.GetComponent<AIcontrol>().gameObject.name + "  name ai------------------");
				AIplayerpos1.x = Mathf.Clamp(AIplayerpos1.x,-200,400);
				AIplayericon1.transform.localPosition = AIplayerpos1;
				
				AIplayerpos2 = AIplayericon2.transform.localPosition;
				AIplayerpos2.x = GameObject.Find("AIPlayer2").GetComponent<AIcontrol>().Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
				AIplayerpos2.x = Mathf.Clamp(AIplayerpos2.x,-200,400);
				AIplayericon2.transform.localPosition = AIplayerpos2;

				AIplayerpos3 = AIplayericon3.transform.localPosition;
				AIplayerpos3.x = GameObject.Find("AIPlayer3").GetComponent<AIcontrol>().Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
				AIplayerpos3.x = Mathf.Clamp(AIplayerpos3.x,-200,400);
				AIplayericon3.transform.localPosition = AIplayerpos3;
				
				AIplayerpos4 = AIplayericon4.transform.localPosition;
				AIplayerpos4.x = GameObject.Find("AIPlayer4").GetComponent<AIcontrol>().Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
				AIplayerpos4.x = Mathf.Clamp(AIplayerpos4.x,-200,400);
				AIplayericon4.transform.localPosition = AIplayerpos4;
			}		
		}
		else if(Menupage.Missionmode)
		{
			// Mission mode's single rival is read from CreateAIplayer.instance rather than looked
			// up by name.
			AIplayerpos1 = AIplayericon1.transform.localPosition;
			Debug.Log("----- " + CreateAIplayer.instance.Aiplayerobj.name);
			AIplayerpos1.x = CreateAIplayer.instance.Aiplayerobj.GetComponent<AIcontrol>().Travelleddistance*(400f/Multiplayertargetdistance[Missionnumber]);
			AIplayerpos1.x = Mathf.Clamp(AIplayerpos1.x,-200,400);
			AIplayericon1.transform.localPosition = AIplayerpos1;
		}	
	}

	/// <summary>
	/// Runs only while the game is stopped and the resume page is open. Fill is remaining / 5, so
	/// 2.5 s left gives 0.5. At zero, the run counts as failed and the results page opens.
	/// </summary>
	void FixedUpdate()
	{
		if(Gamecontrol.Gamestopnow && Resumpageset.activeSelf)
		{
			resettimervalue-=Time.deltaTime;
			Resumeimage.fillAmount = resettimervalue/5;
			if(resettimervalue<=0)
			{
				Resumpageset.SetActive(false);
				Challengefailed = true;
				Showresultspage();
				resettimervalue = 5;
			}
		}
	}

	public void Showcollectedcoins()
	{
		Ingamecollectedcoins.text = Gamecontrol.Collectedcoins.ToString();
	}

	/// <summary>
	/// Time scale 0 also stops FixedUpdate, so the resume-page countdown freezes while paused.
	/// </summary>
	public void Showpauseset()
	{
		Pauseset.SetActive(true);
		Time.timeScale = 0;
	}
	public void Showmoregamesfunc()
	{
		AdManager.instance.ShowMoreGames();
	}

	public void Hidepauseset()
	{
		Pauseset.SetActive(false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Leaves mid-run through the results page, which uses the current Challengefailed value.
	/// </summary>
	public void Homeclicked()
	{
		_playerref.Stopgamenow();
		Hidepauseset();
		Resumpageset.SetActive(false);
		Showresultspage();
	}

	/// <summary>
	/// On a completed video, play resumes 5 s later. Countdown(1) shows Go at 4 s, just before
	/// that. If the mission timer had expired, it restarts with 60 s, first ticking after 6 s.
	/// </summary>
	public void watchvideobuttonclicked()
	{
		if(AdManager.instance)
		{
			AdManager.instance.ShowRewardVideoWithCallback((result) =>
			{
				if (result)
				{
						Resumpageset.SetActive(false);
						Gamecontrol.Obj.Invoke("Resumegamenow",5);
						StartCoroutine(Countdown(1));
						Introtext.text = " ";
						Introtext.gameObject.SetActive(true);
						if(Timerstopped)
						{
							Timerstopped = false;
							Missiontimervalue = 60;
							InvokeRepeating("Showmissiontimer",6,1);
						}

				}
			});
		}
	}

	/// <summary>
	/// Grants 200 cash only when the video reports success.
	/// </summary>
	public void WatchVideo200Coins()
	{
		AdManager.instance.ShowRewardVideoWithCallback((result) =>
		{
			if (result)
			{
				Upgradepage.Addcash(200);
			}
		});
	}
	
	/// <summary>
	/// Restores the in-game controls under the resume page and restarts its 5 s countdown.
	/// </summary>
	public void Showresumepage()
	{
		Glasseffectimage.SetActive(false);
		Ingamecontrols.SetActive(true);
		Resumpageset.SetActive(true);
		resettimervalue = 5;

		if(AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.PreLF, 1, 0);
		}
	}

	/// <summary>
	/// Builds the end screen from the run's static totals. In mission mode, Challengefailed picks
	/// RETRY or NEXT. It also pays Gamecontrol.Collectedcoins into cash and switches to the
	/// one-shot results clip.
	/// </summary>
	public void Showresultspage()
	{

		if(Menupage.Missionmode)
		{
			if(Challengefailed)
			{
				Nextbuttontext.text = "RETRY";
				Multiplayertext.gameObject.SetActive(true);
				Multiplayertext.text = "YOU LOSE!";
			}
			else
			{
				Nextbuttontext.text = "NEXT";
				Multiplayertext.gameObject.SetActive(true);
				Multiplayertext.text = "YOU WON!";
			}
		}
		else
		{
			Nextbuttontext.text = "NEXT";
		}

		Ingamecontrols.SetActive(false);
		Levelcompleteset.SetActive(true);
		Collectedcoins.text = Gamecontrol.Collectedcoins.ToString();
		Travelleddistance.text = Mathf.CeilToInt(Gamecontrol.Travelleddistance).ToString();

		// Overtake missions show the heavy-vehicle counter; other runs show the general overtake
		// counter.
		if(Missiontype==2)
		{
			Overtakecounttext.text = OvertakeHeavyvehilcecount.ToString();
		}
		else
		{
			Overtakecounttext.text = Overtakenvehiclecount.ToString();
		}
		Upgradepage.Addcash(Gamecontrol.Collectedcoins);

		Playbgaudiosource.clip = Allclips[1];
		Playbgaudiosource.loop = false;
		Playbgaudiosource.Play();

		Playbgaudiosource.volume =0.5f;

		_playerref.Bikesound.Stop();

		if(AdManager.instance)
		{
			// The level number reported to the ad manager; Missionnumber stays the mission that
			// LateUpdate still reads. In single player it is the selected level plus 1.
			int Levelnumber;
			if(Menupage.IsMultiplayer)
			{
				Levelnumber = 0;
				Debug.LogError("mission number is from multiplayer ::"+Levelnumber);
			}
			else
			{
				Levelnumber = Missionselectionpage.currentLvlNum + 1;
				Debug.LogError("mission number is from singleplayer::"+Levelnumber);
			}
			
			// Reports level fail or level complete, with the distance rounded up; for example,
			// 123.2 is reported as 124.
			if(Challengefailed)
			{
				AdManager.instance.RunActions(AdManager.PageType.LF, Levelnumber,Mathf.CeilToInt(Gamecontrol.Travelleddistance));
				Debug.Log("level fail ad");
			}
			else
			{
				AdManager.instance.RunActions(AdManager.PageType.LC, Levelnumber,Mathf.CeilToInt(Gamecontrol.Travelleddistance));
				Debug.Log("level complete ad");
			}
		}
	}

	/// <summary>
	/// Static run state survives the scene load, so it is reset here. Hidepauseset also restores
	/// time scale 1 so the menu is not frozen.
	/// </summary>
	public void Nextbuttonclicked()
	{	
		Gamecontrol.Gamestopnow = false;
		Gamecontrol.Collectedcoins = 0;
        Gamecontrol.Travelleddistance = 0;
		Hidepauseset();
		Resumpageset.SetActive(false);
		Levelcompleteset.SetActive(false);

		Menupage.IsMultiplayer = false;

		Loadingset.SetActive(true);
		
		SceneManager.LoadScene("Menu");

	}

	/// <summary>
	/// Same reset as Nextbuttonclicked. It also clears the menu navigation flags, so the menu opens
	/// at its default page.
	/// </summary>
	public void HomeBtnCLicked()
	{	
		Gamecontrol.Gamestopnow = false;
		Gamecontrol.Collectedcoins = 0;
        Gamecontrol.Travelleddistance = 0;
		Hidepauseset();
		Resumpageset.SetActive(false);

		Menupage.IsFromChallengespage = false;
		Menupage.Isfrommodeselection = false;
		Menupage.IsFromDayNightmodepage = false;
		Menupage.IsMultiplayer = false;
		Levelcompleteset.SetActive(false);
		Loadingset.SetActive(true);
		
		SceneManager.LoadScene("Menu");

	}
	/// <summary>
	/// The input handlers only set static flags on Gamecontrol; Idlenow clears them. Boosting and
	/// leaning left also zero Steerinput.
	/// </summary>
	public void BoosterClicked()
	{
		Gamecontrol.Boosterclicked = true;
		Gamecontrol.Steerinput = 0;
	}

	public void Leftmove()
	{
		Gamecontrol.Leftlean = true;
		Gamecontrol.Steerinput = 0;
	}
	public void Rightmove()
	{
		Gamecontrol.Rightlean = true;
	}
	public void Accelnow()
	{
		Gamecontrol.Accel = true;
	}
	public void Deaccel()
	{
		Gamecontrol.Deaccel = true;
	}

	/// <summary>
	/// Clears every input flag but leaves Steerinput as it is.
	/// </summary>
	public void Idlenow()
	{
		Gamecontrol.Leftlean = false;
		Gamecontrol.Rightlean = false;
		Gamecontrol.Accel = false;
		Gamecontrol.Deaccel = false;
		Gamecontrol.Boosterclicked = false;
	}

	/// <summary>
	/// Reuses the first inactive text in the Scoretexts pool. If all are active, no score text is
	/// shown, but a score above 6 still shows a random exclamation; the int Random.Range can pick
	/// any index.
	/// </summary>
	public void ShowScoretext(int score)
	{
		for(int i =0; i<Scoretexts.Length;i++)
		{
			if(!Scoretexts[i].gameObject.activeSelf)
			{
				Scoretexts[i].gameObject.SetActive(true);
				Scoretexts[i].text = "+"+score;
				break;
			}
		}
		if(score>6)
		{
			Experttext.text = Exclamatorytexts[UnityEngine.Random.Range(0,Exclamatorytexts.Length)];
			Experttextobj.SetActive(true);
		}
	}


	/// <summary>
	/// Reads the current "_QOffset" from the first collected material and moves all materials from
	/// that value. When lerping, each call covers deltaTime × 0.25 of the way; at 0.02 s that is
	/// 0.5%. otherMaterials move at 0.8, from the same start value. Without lerping, everything
	/// snaps straight to targetVector.
	/// </summary>
	public void ChangeWorldCurve(bool needLerp)
	{
		Debug.Log("change curve "+needLerp + " "+targetVector);


		 Vector4 currVector = allMaterials[0].GetVector("_QOffset");
        if (needLerp)
        {
            foreach (var m in allMaterials)
            {
			    m.SetVector("_QOffset", Vector4.Lerp(currVector, targetVector, Time.deltaTime * 0.25f));
            }
            foreach(var m in otherMaterials)
            {
				m.SetVector("_QOffset", Vector4.Lerp(currVector, targetVector, Time.deltaTime * 0.8f));
			}

        }
        else
        {			
			foreach (var m in allMaterials)
            {
				Debug.Log("change curve ?? no");
            	m.SetVector("_QOffset", targetVector);
			}		
			foreach(var m in otherMaterials)
			{
				m.SetVector("_QOffset", targetVector);
			}
        }
	}


	/// <summary>
	/// Clears the changeCurve flag on Loopcontrol's shared instance.
	/// </summary>
	void changecuvebool()
	{
		Loopcontrol.Obj.changeCurve = false;
	}
}
