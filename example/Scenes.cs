// The "Menu" and "Game" scenes, built in code in place of Unity's scene files: each object the
// scripts reference (a blank placeholder where it is art), the inspector values the jobs need,
// and the prefabs that Resources.Load asks for.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static readonly Assembly engine = typeof(GameObject).Assembly;

	public static void Register()
	{
		Engine.RegisterScene("Menu", BuildMenu);
		Engine.RegisterScene("Game", BuildGame);
		// The project's physics settings: a crashed car's body (layer 9) no longer meets the rider.
		Physics.IgnoreLayerCollision(0, 9);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, Vector3 position = default)
	{
		var g = new GameObject(name);
		g.transform.SetParent(parent?.transform, false);
		g.transform.localPosition = position;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
		Make(name, parent, active).AddComponent<T>();

	static BoxCollider Box(GameObject g, Vector3 size, bool trigger, string tag)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		g.tag = tag;
		return box;
	}

	static GameObject Hiding(GameObject g, float delay)
	{
		g.AddComponent<Disableit>().Timedelay = delay;
		g.SetActive(false);
		return g;
	}

	/// <summary>Gives each inspector reference still empty a blank placeholder: a child object named
	/// after the field (with the component it asks for, unless the object has one), or an empty asset.</summary>
	static T Fill<T>(T script) where T : Component
	{
		for (var t = script.GetType(); t.Assembly != engine; t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(script) == null)
					f.SetValue(script, Placeholder(f.FieldType, f.Name, script.gameObject));
		return script;
	}

	static object Placeholder(Type type, string name, GameObject owner)
	{
		if (type == typeof(GameObject)) return Make(name, owner);
		if (type == typeof(Transform)) return Make(name, owner).transform;
		if (type.Assembly != engine) return type.IsGenericType ? Activator.CreateInstance(type) : null;
		if (typeof(Component).IsAssignableFrom(type)) return owner.GetComponent(type) ?? Make(name, owner).AddComponent(type);
		if (!type.IsArray) return Activator.CreateInstance(type);
		var element = type.GetElementType();
		var array = Array.CreateInstance(element, typeof(Component).IsAssignableFrom(element) || element == typeof(GameObject) ? 3 : 12);
		for (int i = 0; i < array.Length; i++) array.SetValue(Placeholder(element, name + i, owner), i);
		return array;
	}

	static void BuildMenu()
	{
		Make("AdManager").AddComponent<AdManager>();
		var fade = Hiding(Make("Fade"), 1f);
		var loading = Make("Loading", active: false);
		var menu = Make("Menupage").AddComponent<Menupage>();
		menu.Fadeobj = fade;
		menu.Loadingset = loading;
		Fill(menu).AudiosourceMenu.AddComponent<AudioSource>();
		var title = Add<Text>("Title", menu.gameObject);
		title.text = "TRAFFIC BIKE";
		title.gameObject.AddComponent<Gradient>();

		var modes = Fill(Make("Modeselectionpage").AddComponent<Modeselectionpage>());
		var single = Fill(Make("SinglePlayer").AddComponent<SinglePlayer>());
		Fill(Make("Daynightmodeselection").AddComponent<Daynightmodeselection>());
		var missions = Make("Missionselectionpage").AddComponent<Missionselectionpage>();
		missions.Totallocks = Enumerable.Range(0, 15).Select(i => Make("Lock" + i, missions.gameObject)).ToList();
		Fill(missions).Unlockallchallenges.AddComponent<Checkunlockbutton>()._Currentbuttonstatus = Checkunlockbutton.Buttonstats.unlockallchallenges;
		Add<Text>("Unlockallchallengestext", missions.Unlockallchallenges).text = "UNLOCK ALL CHALLENGES";
		var multi = Fill(Make("MultiplayerPage").AddComponent<MultiplayerPage>());
		Fill(Make("Settingspage").AddComponent<Settingspage>());
		Fill(Make("Profilepage").AddComponent<Profilepage>()).Validationtext.text = "Name should contain more than 3 letters";

		var garage = Make("Upgradepage").AddComponent<Upgradepage>();
		garage.Loadingset = loading;
		var buttons = Make("BikeCustomizeButtonEvents").AddComponent<BikeCustomizeButtonEvents>();
		var colours = Enumerable.Range(0, 5).Select(i => Make("ChangeColorButtonClickEvents " + i, garage.gameObject, position: new Vector3(60 * i, -300, 0))).ToArray();
		garage.myBikes = new GameObject[9];
		buttons.bikeCustomizeObj = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			var panel = buttons.bikeCustomizeObj[i] = Make("Customize" + (i + 1), garage.gameObject, i == 0);
			var bike = garage.myBikes[i] = Make("Bike" + (i + 1), garage.gameObject, i == 0);
			var swing = bike.AddComponent<BikeRotateUpg>();
			swing.speed = 3;
			swing.clockwiseTime = swing.anticlockiseTime = 2;
			var spec = bike.AddComponent<BikeCustomize>();
			spec.bikeIndex = i;
			spec.bikeBodyObj = new[] { Add<MeshRenderer>("Body", bike).gameObject };
			spec.colorImgs = colours;
			spec.selectedColorIcon = Add<Image>("selectedColorIcon", panel);
			spec.colorCost = 100;
			spec.upgSpeedCost = 200;
			spec.upgHandlingCost = spec.upgBrakeCost = 150;
			spec.upgNitroCost = 250;
			spec.initialSpeedVal = 60 + 5 * i;
			spec.totalSpeedVal = 100;
			spec.initialHandlingVal = 5;
			spec.totalHandlignVal = 10;
			spec.initialBrakeVal = 30;
			spec.totalBrakeVal = 50;
			spec.initialNitroVal = 20;
			spec.totalNitroVal = 40;
			Fill(spec);
		}
		Fill(garage);
		Add<Text>("Unlockallbikestext", Add<Checkunlockbutton>("Unlockallbikes", garage.gameObject).gameObject).text = "UNLOCK ALL BIKES";

		var badge = Make("Offerbadge");
		badge.AddComponent<Button>();
		Fill(badge.AddComponent<Iap_time>()).IAP_index = 3;
		var handler = Make("NewMenuHandler").AddComponent<NewMenuHandler>();
		handler.MenuPage = menu.gameObject;
		handler.modeSelectionPage = modes.gameObject;
		handler.MultiPlayerPage = multi.gameObject;
		handler.singlePlayer = single.gameObject;
	}

	static void BuildGame()
	{
		for (int n = 1; n <= 10; n++)
		{
			if (n < 10) Resources.Add("Sportbike" + n + "_New", Bike(n, true));
			Resources.Add("Sportbike" + n + "_AI", Bike(n, false));
		}
		for (int n = 1; n <= 11; n++) Resources.Add("Prefabs/Vehicle" + n, Vehicle(n));
		var coins = Make("Coinset").AddComponent<Coinset>();
		coins.gameObject.AddComponent<Rigidbody>();
		coins.Allcoins = Enumerable.Range(0, 6).Select(i => Box(Make("Coin" + i, coins.gameObject, position: new Vector3(0, 1, 4 * i)), Vector3.one, true, "Coin").gameObject).ToArray();
		coins.Allanimators = coins.Allcoins.Select(c => c.AddComponent<Animator>()).ToArray();
		Resources.Add("Coinset", Fill(coins).gameObject);
		var booster = Make("Booster");
		Box(booster, new Vector3(2, 1, 2), true, "Booster");
		booster.AddComponent<Rigidbody>();
		Fill(booster.AddComponent<Checkbooster>());
		booster.AddComponent<RotateScript>();
		Resources.Add("Booster", booster);
		Resources.Add("Checkpoint", Box(Make("Checkpoint", position: Vector3.up), new Vector3(14, 2, 2), true, "Checkpoint").gameObject);
		Resources.Add("MultiplayerCheckpoint", Box(Make("MultiplayerCheckpoint", position: Vector3.up), new Vector3(14, 2, 2), true, "Multiplayercheckpoint").gameObject);

		// Four road pieces of 2000: a Base box under the bike and an Attachtrack trigger ahead.
		var road = Make("Road");
		var loop = road.AddComponent<Loopcontrol>();
		loop.Alltracks = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			var piece = loop.Alltracks[i] = Make("Track" + i, road, position: new Vector3(0, 0, 2000 * i));
			piece.AddComponent<MeshRenderer>().materials = new[] { new Material() };
			Box(Make("Base", piece, position: new Vector3(0, -0.5f, 0)), new Vector3(14, 1, 2000), false, "Base");
			piece.AddComponent<Trackpiece>().Triggerobj = Box(Make("Attachtrack", piece, position: new Vector3(0, 2, 100)), new Vector3(14, 20, 1), true, "Attachtrack").gameObject;
		}

		var spawn = Make("Createplayer", position: new Vector3(0, 0.6f, 0));
		spawn.AddComponent<Createplayer>();
		var follow = Make("Camera").AddComponent<Camfollow>();
		follow.Player = spawn;
		Fill(follow)._Camobj.gameObject.AddComponent<S_CameraShake>();
		var minimap = Make("Minimapcamera").AddComponent<Followcam>();
		minimap.Playeobj = follow.gameObject;
		minimap.Height = 30;

		var ui = Make("UI").AddComponent<UIcontrol>();
		// A serialized private field in the inspector: the road whose materials the world curve bends.
		typeof(UIcontrol).GetField("allSets", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, road);
		ui.Directionlightref = Add<Light>("Directional light");
		ui.Nightcolor = new Color(0.1f, 0.1f, 0.25f);
		ui.Nightfogcolor = new Color(0.05f, 0.05f, 0.15f);
		ui.Directionlightcolor = new Color(0.3f, 0.3f, 0.5f);
		ui.Levelcompleteset = Make("Levelcompleteset", ui.gameObject, false);
		ui.Collectedcoins = Add<Text>("Collectedcoins", ui.Levelcompleteset);
		ui.Travelleddistance = Add<Text>("Travelleddistance", ui.Levelcompleteset);
		ui.Overtakecounttext = Add<Text>("Overtakecounttext", ui.Levelcompleteset);
		ui.Nextbuttontext = Add<Text>("Nextbuttontext", ui.Levelcompleteset);
		ui.Missionobj = Make("Missionobj", ui.gameObject, false);
		ui.MissionText = Add<Text>("MissionText", ui.Missionobj);
		ui.Missiontimerobj = Make("Missiontimerobj", ui.gameObject, false);
		ui.Missiontimershowtext = Add<Text>("Missiontimershowtext", ui.Missiontimerobj);
		ui.Resumpageset = Make("Resumpageset", ui.gameObject, false);
		ui.Resumeimage = Add<Image>("Resumeimage", ui.Resumpageset);
		ui.Multiplayerset = Make("Multiplayerset", ui.gameObject, false);
		ui.leveldistance = Add<Text>("leveldistance", ui.Multiplayerset);
		ui.Playericon = Make("Playericon", ui.Multiplayerset);
		ui.AIplayericon1 = Make("AIplayericon1", ui.Multiplayerset);
		ui.AIplayericon2 = Make("AIplayericon2", ui.Multiplayerset);
		ui.AIplayericon3 = Make("AIplayericon3", ui.Multiplayerset);
		ui.AIplayericon4 = Make("AIplayericon4", ui.Multiplayerset);
		ui.Scoretexts = Enumerable.Range(0, 3).Select(i => Hiding(Make("Score" + i, ui.gameObject), 1f).AddComponent<Text>()).ToArray();
		ui.Experttextobj = Hiding(Make("Experttext", ui.gameObject), 1.5f);
		ui.Experttext = ui.Experttextobj.AddComponent<Text>();
		ui.createAiplayers = Enumerable.Range(1, 4).Select(i =>
		{
			var rider = Make("CreateAIplayer" + i, active: false, position: new Vector3(i % 2 == 1 ? -2.5f : 2.5f, 0.6f, i < 3 ? 0 : -6));
			rider.AddComponent<CreateAIplayer>().i = i;
			return rider;
		}).ToArray();
		ui.Multiplayertargetdistance = Enumerable.Range(0, 26).Select(i => 400 + 40 * i).ToArray();
		ui.Allmissions = Enumerable.Range(0, 15).Select(i => new UIcontrol.Missiondata
		{
			Currentmissintype = (UIcontrol.Missiondata.Missiontype)((i + 1) % 5),
			Missiontime = 19 + 3 * i / 2,
			Cointargetvalue = 5 + i,
			Distancevalue = 200 + 20 * i,
			Overtakevalue = 1 + i / 5,
			Checkpointdistance = 200 + 20 * i,
			Boostervalue = 1 + i / 5,
			Missionrewardvalue = 100 + 50 * i,
		}).ToArray();
		Fill(ui);
		foreach (var hidden in new[] { ui.Pauseset, ui.Loadingset, ui.Glasseffectimage, ui.Camerahelpobj, ui.Tiltcontrolbutton, ui.Arrowcontrolbutton,
			ui.Tiltcontrols, ui.Arrowkeycontrols, ui.helppopup, ui.Checkpointobj, ui.Introtext.gameObject, ui.Multiplayertext.gameObject })
			hidden.SetActive(false);

		var traffic = Make("AIvehilcecontrol").AddComponent<AIvehilcecontrol>();
		traffic.Playerobj = spawn;
		Fill(traffic).gameObject.AddComponent<AI_RandomCreate>();
	}

	/// <summary>A garage bike for the race: the player's (Gamecontrol) or an AI rider's (AIcontrol).</summary>
	static GameObject Bike(int n, bool player)
	{
		var bike = Make("Sportbike" + n + (player ? "_New" : "_AI"));
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
		var chassis = Add<Animator>("Chasisobj", bike).gameObject;
		if (player)
		{
			var control = bike.AddComponent<Gamecontrol>();
			control._Controltype = Gamecontrol.Controltype.Mobile;
			control.Maxspeed = 55 + 5 * n;
			control.Chasisobj = chassis;
			control.Fpsviewobj = Make("Fpsviewobj", bike, position: new Vector3(0, 1.2f, 0.3f));
			control.Fpsviewpos = new Vector3(0, -0.2f, 0);
			Fill(control);
			foreach (var effect in control.Coineffect) Hiding(effect, 1f);
			control.Shieldobj.SetActive(false);
		}
		else
		{
			var control = bike.AddComponent<AIcontrol>();
			control.initSpeed = 25;
			control.Chasisobj = chassis;
			control.RaycastForward = Make("RaycastForward", bike, position: new Vector3(0, 0, 1.2f));
			control.RaycastLeft = Make("RaycastLeft", bike, position: new Vector3(-1, 0, 1.2f));
			control.RaycastRight = Make("RaycastRight", bike, position: new Vector3(1, 0, 1.2f));
			Fill(control);
			control.Shieldobj = Make("Shieldobj", bike, false);
		}
		return bike;
	}

	/// <summary>A traffic vehicle: the car (first child) with an overtake trigger across it, wider
	/// than the car, so passing it counts; from Vehicle8 on they are heavy.</summary>
	static GameObject Vehicle(int n)
	{
		var root = Make("Vehicle" + n);
		var car = Make("Car", root);
		car.layer = 13;
		car.AddComponent<Rigidbody>();
		Box(car, new Vector3(2, 1.6f, 4), false, "AI");
		var mover = car.AddComponent<MovingAICar>();
		mover.Bodyobj = Box(Make(n >= 8 ? "OvertakeHeavy" : "Overtake", car), new Vector3(6, 2, 1), true, "Scoretrigger").gameObject;
		mover.speed = 12 + n;
		return root;
	}
}
