/*
 * Plays missions and multiplayer races in the Game scene and checks how they are won, lost and
 * paid for. Mission and Multiplayer mark the help as seen, choose the challenge or the number of
 * rivals, and go through the garage into the race. Finish moves the rider straight to a z position
 * and waits 2.2 seconds for the result to show. The tests read the results from HUD texts,
 * PlayerPrefs, cash and Gamecontrol's statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeJobs : Play
{
	static UIcontrol Ui => UIcontrol.Obj;

	static void Mission(int number)
	{
		// Help set to 1 keeps the first-race help popup from appearing, as RaceJobs shows when the
		// pref is unset.
		PlayerPrefs.SetInt(UIcontrol.help, 1);
		Do("click Modeselectionpage.ShowChallengeselection", "wait 1", "click Missionselectionpage.Challengeclicked " + number, "wait 1",
			"click Upgradepage.Playgame", "wait 0.2");
	}

	static void Finish(float z)
	{
		// Only z changes, so the rider keeps lane and height and jumps ahead along the road.
		Rider.transform.position = new Vector3(Rider.transform.position.x, Rider.transform.position.y, z);
		Do("wait 2.2");
	}

	[Fact]
	public void Mission_starts_from_its_popup_completes_unlocks_the_next_and_pays_once()
	{
		Mission(0);
		Assert.True(Ui.Missionobj.activeSelf);
		Assert.Equal("Travel 400Mts Distance", Shown("MissionText"));
		Do("click UIcontrol.StartMission", "wait 6.5");
		Assert.Equal(1, Ui.Missiontype);
		Assert.Equal("TRAVEL 200 DISTANCE", Shown("MissionText"));
		// Mission 0 first shows its popup; 6.5 s after StartMission the HUD shows type 1, TRAVEL
		// 200 DISTANCE and 0:18 left.
		Assert.Equal("0:18", Shown("Missiontimershowtext"));
		// At 804 the distance readout, ceil(z / 4), is 201, which passes the 200 target.
		Finish(804);
		Assert.Equal("MISSION COMPLETED!", Shown("MissionText"));
		// Completion unlocks challenge 2 and pays 100 coins, which are added to cash after the YOU
		// WON! text.
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		Assert.Equal(100, Gamecontrol.Collectedcoins);
		Do("wait 0.6");
		Assert.Equal("YOU WON!", Shown("Multiplayertext"));
		Assert.Equal(100, Upgradepage.CheckCash());

		Do("click UIcontrol.Nextbuttonclicked", "wait 1");
		// Beating mission 0 a second time completes it again, but unlocks nothing more and pays 0
		// coins.
		Mission(0);
		Do("click UIcontrol.StartMission", "wait 7");
		Finish(804);
		Assert.Equal("MISSION COMPLETED!", Shown("MissionText"));
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		Assert.Equal(0, Gamecontrol.Collectedcoins);
	}

	[Fact]
	public void Each_mission_type_completes_on_its_own_target()
	{
		PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 5);
		Mission(2);
		Do("click UIcontrol.StartMission", "wait 6");
		Assert.Equal("REACH CHECK POINT ", Shown("MissionText"));
		Finish(Ui.Checkpointobj.transform.position.z - 1.5f);
		Assert.Equal("MISSION COMPLETED!", Shown("MissionText"));

		foreach (int number in new[] { 1, 3, 4 })
		{
			Restart();
			Mission(number);
			// Five challenges are unlocked so missions 1 to 4 can be chosen; the target of
			// Allmissions[4] is lowered to 1 before each start.
			Ui.Allmissions[4].Cointargetvalue = 1;
			Do("click UIcontrol.StartMission", "click UIcontrol.Accelnow", "wait 6.2");
			var traffic = AIvehilcecontrol.Obj;
			if (number == 1)
			{
				Assert.Equal("OVERTAKE 1 HEAVY VEHICLES", Shown("MissionText"));
				var car = Engine.FindAll<MovingAICar>().First(c => c.Bodyobj.name.Contains("Heavy"));
				car.gameObject.SetActive(true);
				// A heavy car placed 3 to the side and 4 ahead is passed by the moving rider,
				// which counts toward the overtake target.
				car.transform.position = Rider.transform.position + new Vector3(3, 0.2f, 4);
			}
			else
			{
				Assert.Equal(number == 3 ? "COLLECT 1 BOOSTERS " : "COLLECT 1 COINS", Shown("MissionText"));
				Meet(number == 3 ? traffic.Boosters[0] : traffic.Coinsets[0], 0.5f);
			}
			Do("wait 2.2");
			Assert.Equal("MISSION COMPLETED!", Shown("MissionText"));
		}
	}

	[Fact]
	public void Mission_time_runs_out_on_an_idle_rider_before_the_AI_rider_arrives_but_not_at_top_speed()
	{
		Mission(0);
		Do("click UIcontrol.StartMission");
		EmptyRoad();
		// An idle rider on an empty road runs out of time between 23.9 and 24.1 s: the game stops,
		// the resume page opens, the timer stops and nothing is unlocked.
		Do("wait 23.9");
		Assert.False(Gamecontrol.Gamestopnow);
		Do("wait 0.2");
		Assert.True(Gamecontrol.Gamestopnow && Ui.Resumpageset.activeSelf && Ui.Timerstopped);
		Assert.Equal(0, Ui.Playerpostion);
		Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));

		Restart();
		Mission(0);
		// Accelerating from the start covers the distance within 24.5 s, so the timer never stops
		// and challenge 2 unlocks.
		Do("click UIcontrol.StartMission", "click UIcontrol.Accelnow");
		EmptyRoad();
		Do("wait 24.5");
		Assert.False(Ui.Timerstopped);
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
	}

	static void Multiplayer(string versus)
	{
		PlayerPrefs.SetInt(UIcontrol.help, 1);
		Do("click Modeselectionpage.Multiplayerbuttonclick", "wait 1", "click MultiplayerPage." + versus, "wait 1", "click Upgradepage.Playgame", "wait 0.2");
	}

	[Fact]
	public void Multiplayer_race_first_at_the_checkpoint_wins()
	{
		Multiplayer("VsTwoPlayer");
		// In multiplayer, Missionnumber is chosen between 1 and 5, and the checkpoint lies at its
		// target distance times 4.
		Assert.InRange(UIcontrol.Missionnumber, 1, 5);
		Assert.True(GameObject.Find("AIPlayer1") && GameObject.Find("AIPlayer2"));
		Assert.Null(GameObject.Find("AIPlayer3"));
		Assert.Equal(Ui.Multiplayertargetdistance[UIcontrol.Missionnumber] * 4f, Ui.Checkpointobj.transform.position.z, 1);
		Do("click UIcontrol.Accelnow", "wait 8");
		Assert.True(Ui.AIplayericon1.transform.localPosition.x > 0 && Ui.AIplayericon2.transform.localPosition.x > 0);
		var first = GameObject.Find("AIPlayer1").GetComponent<AIcontrol>();
		float speed = first.speed;
		// A traffic car 2.5 ahead of the first AI rider must slow it by more than 5 within a
		// second.
		Engine.FindAll<MovingAICar>().First(c => c.gameObject.activeInHierarchy).transform.position = first.transform.position + new Vector3(0, 0, 2.5f);
		Do("wait 1");
		Assert.True(first.speed < speed - 5);
		// With 50 booster points, Enablebooster sets IsBooster and starts spending them.
		first.Boostercount = 50;
		first.Enablebooster();
		Do("wait 0.5");
		Assert.True(first.IsBooster && first.Boostercount < 50);
		Assert.EndsWith(" / " + Ui.Multiplayertargetdistance[UIcontrol.Missionnumber], Shown("Ingamedistancetravelled"));
		Finish(Ui.Checkpointobj.transform.position.z - 1.5f);
		Assert.Equal("YOU WON!", Shown("Multiplayertext"));
		Assert.Equal(Ui.Multiplayerrewardvalue, Gamecontrol.Collectedcoins);

		Do("click UIcontrol.HomeBtnCLicked", "wait 1");
		Multiplayer("VsFourPlayer");
		Assert.True(GameObject.Find("AIPlayer4"));
		Do("wait 6");
		var rival = GameObject.Find("AIPlayer3");
		// In the four-player race, AIPlayer3 is put at the checkpoint first, so the rider loses
		// and earns 0 coins.
		rival.transform.position = new Vector3(rival.transform.position.x, rival.transform.position.y, Ui.Checkpointobj.transform.position.z - 1.5f);
		Do("wait 2.2");
		Assert.Equal("YOU LOSE!", Shown("Multiplayertext"));
		Assert.Equal(0, Gamecontrol.Collectedcoins);
	}
}
