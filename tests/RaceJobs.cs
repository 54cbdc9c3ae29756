/*
 * Plays single races through Play.Race and checks the start sequence, controls, traffic pooling,
 * pickups, nitro, crashes, pause and results, camera views and the endless road. Most tests wait
 * about 5.5 s for the intro countdown before Accelnow. EmptyRoad removes traffic wherever a car
 * could get in the way. Positions are often set directly to put the rider or an object where an
 * event fires.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceJobs : Play
{
	static UIcontrol Ui => UIcontrol.Obj;

	[Fact]
	public void Race_start_spawns_the_bike_shows_help_counts_down_and_applies_night()
	{
		// firstRace leaves help unset so the popup shows; the count reads 3 at 5.1 s and Go at 8.1
		// s, the intro ends by 9.1 s and help becomes 1.
		Race("Daynightmodeselection.Twowayclicked true", firstRace: true);
		Assert.Equal("Game", Engine.SceneName);
		Assert.Equal("Player", Rider.name);
		Assert.True(Ui.helppopup.activeSelf);
		Do("wait 5.1");
		Assert.Equal("3", Shown("Introtext"));
		Assert.False(Ui.helppopup.activeSelf);
		Do("wait 3");
		Assert.Equal("Go", Shown("Introtext"));
		Assert.True(Gamecontrol.Intronow);
		Do("wait 1");
		Assert.False(Gamecontrol.Intronow);
		Assert.Equal(1, PlayerPrefs.GetInt(UIcontrol.help));
		// The two-way choice with true brings night lighting and turns on the bike's light.
		Assert.Equal(Ui.Nightcolor, RenderSettings.ambientLight);
		Assert.Equal(Ui.Directionlightcolor, Ui.Directionlightref.color);
		Assert.True(Rider.Sportlightobj.gameObject.activeSelf);
	}

	[Fact]
	public void Ride_accelerates_brakes_steers_and_holds_the_road_edges()
	{
		Race();
		EmptyRoad();
		Do("wait 5", "click UIcontrol.Accelnow", "wait 2");
		// After 2 s of throttle the speed text reads 60, and the distance text is ceil(z / 4).
		Assert.Equal("60", Shown("Bikespeedtext"));
		Assert.Equal(Mathf.CeilToInt(Rider.transform.position.z / 4).ToString(), Shown("Ingamedistancetravelled"));
		Do("click UIcontrol.Idlenow", "click UIcontrol.Deaccel", "wait 1");
		// One second of braking from that speed leaves 22.4.
		Assert.Equal(22.4f, Rider.speed, 1);

		float x = Rider.transform.position.x;
		Do("click UIcontrol.Idlenow", "tilt -0.1", "wait 0.2");
		Assert.True(Rider.transform.position.x < x);
		// Arrow controls clear IsTilt and show both the arrows and the tilt button; 2 s of
		// Rightmove stops at x 5.12 with Reachedboundarieds set.
		Do("tilt 0", "click UIcontrol.ShowTitlcontrol", "click UIcontrol.Rightmove", "wait 2");
		Assert.False(UIcontrol.IsTilt);
		Assert.True(Ui.Arrowkeycontrols.activeSelf && Ui.Tiltcontrolbutton.activeSelf);
		Assert.Equal(5.12f, Rider.transform.position.x, 2);
		Assert.True(Rider.Reachedboundarieds);
		Do("click UIcontrol.Idlenow", "click UIcontrol.Showarrowcontrol");
		Assert.True(UIcontrol.IsTilt && Ui.Tiltcontrols.activeSelf);

		// Keys control reads the Horizontal axis, and -1 for 2 s stops at x -6.22.
		Rider._Controltype = Gamecontrol.Controltype.Keys;
		Input.SetAxis("Horizontal", -1);
		Do("wait 2");
		Assert.Equal(-6.22f, Rider.transform.position.x, 2);
	}

	[Fact]
	public void Traffic_spawns_ahead_drives_is_pooled_and_reused_with_coins_and_boosters()
	{
		Race();
		var traffic = AIvehilcecontrol.Obj;
		Do("wait 0.5");
		// Half a second in, ten cars stand between z 40 and 520, all one-way.
		Assert.Equal(10, traffic.Allvehilces.Count);
		var cars = Engine.FindAll<MovingAICar>().ToList();
		Assert.All(cars, c => Assert.InRange(c.transform.position.z, 40, 520));
		Assert.All(cars, c => Assert.False(c.Istwoway));
		float z = cars[0].transform.position.z;
		Do("wait 4.6", "click UIcontrol.Accelnow", "wait 2");
		Assert.True(cars[0].transform.position.z > z);
		Assert.True(traffic.Allvehilces.Count > 10);
		Assert.NotEmpty(traffic.Coinsets);

		float gap = traffic.AIgeneratetime;
		Do("key Space", "wait 0.02");
		// Space lowers AIgeneratetime by 0.15.
		Assert.Equal(gap - 0.15f, traffic.AIgeneratetime, 3);
		int most = 0;
		// The rider jumps 600 ahead up to eight times, waiting 4 s each, until more than 20
		// vehicles sit in the pool, without the game stopping.
		for (int i = 0; i < 8 && most <= 20; i++)
		{
			Rider.transform.position += new Vector3(0, 0, 600);
			Do("wait 4");
			most = traffic.Poolvehicles.Count;
		}
		Assert.False(Gamecontrol.Gamestopnow);
		Assert.True(most > 20);
		var reused = traffic.Poolvehicles.First(v => !v.activeSelf);
		Do("wait 1.5");
		// Within 1.5 s an inactive pooled vehicle leaves the pool and reappears ahead of the
		// rider.
		Assert.True(reused.activeSelf && !traffic.Poolvehicles.Contains(reused));
		Assert.True(reused.transform.position.z > Rider.transform.position.z);
		Assert.Equal(5, traffic.Coinsets.Count);
		Assert.Contains(traffic.Coinsets, c => c.transform.position.z > Rider.transform.position.z);
		Assert.Contains(traffic.Boosters, b => !b.activeSelf);
	}

	[Fact]
	public void Two_way_traffic_drives_toward_the_rider_in_the_left_lanes()
	{
		Race("Daynightmodeselection.Twowayclicked false");
		Do("wait 0.5");
		// With Twowayclicked false the spawn gap is 0.8; each car left of x 0 is two-way and moves
		// to lower z over 1 s, and each other car moves to higher z.
		Assert.Equal(0.8f, AIvehilcecontrol.Obj.AIgeneratetime);
		var cars = Engine.FindAll<MovingAICar>().ToList();
		var z = cars.Select(c => c.transform.position.z).ToList();
		Do("wait 1");
		for (int i = 0; i < cars.Count; i++)
		{
			Assert.Equal(cars[i].transform.position.x < 0, cars[i].Istwoway);
			Assert.Equal(cars[i].Istwoway, cars[i].transform.position.z < z[i]);
		}
	}

	[Fact]
	public void Coins_boosters_and_overtakes_count_on_the_hud_and_fill_the_bar()
	{
		Race();
		Do("wait 5.5", "click UIcontrol.Accelnow", "wait 1");
		var coins = AIvehilcecontrol.Obj.Coinsets[0];
		// Coins placed 0.5 ahead count 1 on the HUD and shrink the set's first child to zero
		// scale.
		Meet(coins, 0.5f);
		Do("wait 0.04");
		Assert.Equal(1, Gamecontrol.Collectedcoins);
		Assert.Equal("1", Shown("Ingamecollectedcoins"));
		Assert.Equal(Vector3.zero, coins.transform.GetChild(0).localScale);

		var booster = AIvehilcecontrol.Obj.Boosters[0];
		Meet(booster);
		Do("wait 0.04");
		// A booster gives 30 points and hides.
		Assert.Equal(30f, Rider.Boostercount);
		Assert.False(booster.activeSelf);

		var car = Engine.FindAll<MovingAICar>().First(c => c.gameObject.activeInHierarchy);
		// A car 3 to the side and 2 ahead counts as overtaken: its body hides and 10 more points
		// take the bar to 0.4, which is 40 out of 100.
		car.transform.position = Rider.transform.position + new Vector3(3, 0.2f, 2);
		Do("wait 0.04");
		Assert.False(car.Bodyobj.activeSelf);
		Assert.Equal(1, Ui.Overtakenvehiclecount);
		Assert.Equal(40f, Rider.Boostercount);
		Assert.Equal(0.4f, Ui.Boosterfillimg.fillAmount, 3);
		Assert.Matches(@"^\+[3-9]$", Shown("Score0"));
	}

	[Fact]
	public void Nitro_lifts_speed_past_the_maximum_with_shake_and_drains_the_bar()
	{
		Race();
		EmptyRoad();
		var camera = S_CameraShake._instance.transform;
		// LeftControl fills the booster to 100; one second of nitro sets speed to Maxspeed + 20,
		// spends about 10 points and shakes the camera.
		Do("wait 5.5", "click UIcontrol.Accelnow", "wait 2", "key LeftControl", "wait 0.02");
		Assert.Equal(100f, Rider.Boostercount);
		Do("click UIcontrol.BoosterClicked", "wait 1");
		Assert.Equal(Rider.Maxspeed + 20, Rider.speed);
		Assert.Equal(90f, Rider.Boostercount, 0);
		Assert.True(Rider.Nitroeffect.activeSelf && Camfollow.Obj.Boostereffect.activeSelf);
		Assert.NotEqual(Vector3.zero, camera.localPosition);
		// Idlenow ends nitro, recentres the camera and lets speed fall back to Maxspeed or below.
		Do("click UIcontrol.Idlenow", "wait 0.1");
		Assert.False(Rider.Nitroeffect.activeSelf);
		Assert.Equal(Vector3.zero, camera.localPosition);
		Assert.True(Rider.speed <= Rider.Maxspeed);
	}

	[Fact]
	public void Crash_stops_the_game_and_an_unused_resume_page_ends_in_a_loss()
	{
		Race();
		Do("wait 5.5", "click UIcontrol.Accelnow", "wait 0.5");
		var camera = S_CameraShake._instance.transform;
		var car = Engine.FindAll<MovingAICar>().First(c => c.gameObject.activeInHierarchy);
		// A car 3 ahead causes a crash: the game stops and the shake settles within 0.3 s.
		Meet(car.gameObject, 3);
		Do("wait 0.06");
		Assert.True(Gamecontrol.Gamestopnow);
		Assert.True(car.IsCrashed);
		Assert.Equal(9, car.Bodyobj.layer);
		Assert.NotEqual(Vector3.zero, camera.localPosition);
		Do("wait 0.3");
		Assert.Equal(Vector3.zero, camera.localPosition);
		Do("wait 2");
		Assert.True(Ui.Resumpageset.activeSelf);
		// Asking for the reward video leaves the game stopped; if the resume page goes unused for
		// 4.1 s, the loss results follow.
		Do("click UIcontrol.watchvideobuttonclicked", "wait 1");
		Assert.Equal("ShowRewardVideo", AdManager.instance.Requests.Last());
		Assert.True(Gamecontrol.Gamestopnow && Ui.Resumpageset.activeSelf);
		Do("wait 4.1");
		Assert.False(Ui.Resumpageset.activeSelf);
		Assert.True(Ui.Levelcompleteset.activeSelf && Ui.Challengefailed);
	}

	[Fact]
	public void Pause_stops_time_and_home_shows_the_results_then_back_to_the_menu()
	{
		Race();
		EmptyRoad();
		// While paused, z stays put for 1 s; it grows again after Hidepauseset.
		Do("wait 5.5", "click UIcontrol.Accelnow", "wait 1", "click UIcontrol.Showpauseset");
		float z = Rider.transform.position.z;
		Do("wait 1");
		Assert.Equal(z, Rider.transform.position.z);
		Do("click UIcontrol.Hidepauseset", "wait 0.5");
		Assert.True(Rider.transform.position.z > z);
		Gamecontrol.Collectedcoins = 7;
		// Homeclicked shows the results and adds the 7 collected coins to cash; NEXT returns to
		// Menu with the race statics cleared and timeScale back to 1.
		Do("click UIcontrol.Homeclicked");
		Assert.True(Ui.Levelcompleteset.activeSelf);
		Assert.Equal(new[] { "7", Mathf.CeilToInt(Gamecontrol.Travelleddistance).ToString(), "0", "NEXT" },
			new[] { Shown("Collectedcoins"), Shown("Travelleddistance"), Shown("Overtakecounttext"), Shown("Nextbuttontext") });
		Assert.Equal(7, Upgradepage.CheckCash());
		Do("click UIcontrol.Nextbuttonclicked", "wait 0.02");
		Assert.Equal("Menu", Engine.SceneName);
		Assert.True(Gamecontrol.Collectedcoins == 0 && Gamecontrol.Travelleddistance == 0 && !Gamecontrol.Gamestopnow);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Camera_views_cycle_and_first_person_hides_the_hint_for_good()
	{
		Race();
		EmptyRoad();
		Do("wait 0.1");
		var view = Camfollow.Obj;
		Assert.True(Ui.Camerahelpobj.activeSelf);
		// View 2 sits 5 above the rider, view 3 rides under Fpsviewobj and hides the hint for
		// good, and the next click returns to view 1 with no parent.
		Do("click Camfollow.Checkcamveiew", "wait 0.1");
		Assert.Equal(2, view.Camviewvalue);
		Assert.Equal(Rider.transform.position.y + 5, view.transform.position.y, 3);
		Do("click Camfollow.Checkcamveiew", "wait 0.1");
		Assert.Equal(3, view.Camviewvalue);
		Assert.Same(Rider.Fpsviewobj.transform, view.transform.parent);
		Assert.True(Rider.Playerhands.activeSelf);
		Assert.False(Ui.Camerahelpobj.activeSelf);
		Do("click Camfollow.Checkcamveiew");
		Assert.Equal(1, view.Camviewvalue);
		Assert.Null(view.transform.parent);
		Do("click UIcontrol.HomeBtnCLicked", "wait 0.02");
		Race();
		Assert.False(Ui.Camerahelpobj.activeSelf);
	}

	[Fact]
	public void Endless_road_places_pieces_ahead_wraps_and_curves_the_world()
	{
		Race();
		EmptyRoad();
		var loop = Loopcontrol.Obj;
		Do("wait 5.5", "click UIcontrol.Accelnow", "wait 2");
		Assert.Equal(1, loop.Currenttracknumber);
		Assert.False(loop.Alltracks[0].GetComponent<Trackpiece>().Triggerobj.activeSelf);
		foreach (int piece in new[] { 2, 3 })
		{
			// Putting the rider 60 into the stretch before piece n makes n current and moves that
			// piece to 2000 × n; at 6060 the count wraps to 0 and track 0 moves to 8000.
			Rider.transform.position = new Vector3(0, 0.6f, 2000 * (piece - 1) + 60);
			Do("wait 0.2");
			Assert.Equal(piece, loop.Currenttracknumber);
			Assert.Equal(2000f * piece, loop.Alltracks[piece].transform.position.z);
		}
		Assert.True(loop.changeCurve);
		Vector4 target = Ui.targetVector;
		Assert.NotEqual(0f, target.x);
		// After 1 s the shader's _QOffset x has left 0 but has not yet reached the target's x.
		Do("wait 1");
		float x = Ui.sampleMat.GetVector("_QOffset").x;
		Assert.True(x != 0 && Mathf.Abs(x) < Mathf.Abs(target.x));
		Rider.transform.position = new Vector3(0, 0.6f, 6060);
		Do("wait 0.2");
		Assert.Equal(0, loop.Currenttracknumber);
		Assert.Equal(8000f, loop.Alltracks[0].transform.position.z);
	}
}
