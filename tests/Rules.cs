/*
 * xUnit tests that drive the game through scripted clicks, key presses and waits passed to Do,
 * then assert on the resulting game state. They cover multiplayer crash handling, video-reward
 * revives and coins, mission choice, menu return paths, nitro, traffic spawning, two-way
 * challenges and overtake score text. Rider, Engine, Do, Meet, Race, EmptyRoad, Shown and Open
 * come from the Play base class.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Rules : Play
{
	static UIcontrol Ui => UIcontrol.Obj;

	static MovingAICar CarAhead()
	{
		// First throws if no active car is ahead of the rider on z. The car is returned so a test
		// can inspect its crash state.
		var car = Engine.FindAll<MovingAICar>().First(c => c.gameObject.activeInHierarchy && c.transform.position.z > Rider.transform.position.z);
		Meet(car.gameObject, 3);
		return car;
	}

	[Fact]
	public void Multiplayer_crash_revives_by_itself_with_a_shield_and_other_hits_cost_ten()
	{
		PlayerPrefs.SetInt(UIcontrol.help, 1);
		Do("click Modeselectionpage.Multiplayerbuttonclick", "wait 1", "click MultiplayerPage.VsTwoPlayer", "wait 1", "click Upgradepage.Playgame",
			"wait 5.5", "click UIcontrol.Accelnow", "wait 0.5");
		CarAhead();
		Do("wait 0.06");
		// The first hit stops the game.
		Assert.True(Gamecontrol.Gamestopnow);
		Do("wait 2.1");
		// About two seconds later the game resumes without the resume page, with full health and
		// the shield on.
		Assert.False(Gamecontrol.Gamestopnow || Ui.Resumpageset.activeSelf);
		Assert.Equal(100f, Rider.Health);
		Assert.True(Rider.Shieldobj.activeSelf);

		// A hit while shielded neither stops the game nor costs health, but crashes the car.
		var car = CarAhead();
		Do("wait 0.06");
		Assert.False(Gamecontrol.Gamestopnow);
		Assert.Equal(100f, Rider.Health);
		Assert.True(car.IsCrashed);
		float x = car.transform.position.x;
		Do("wait 0.5");
		// Over 0.5 s the crashed car should move 5 units along Crashdirection; precision 0
		// compares after rounding to whole units.
		Assert.Equal(x + 5 * car.Crashdirection, car.transform.position.x, 0);
		Do("wait 0.6");
		Assert.False(car.IsCrashed);
		Do("wait 2");
		Assert.False(Rider.Shieldobj.activeSelf);

		// Once the shield is off, contact with the rival costs 10 health, 100 to 90.
		var rival = GameObject.Find("AIPlayer1");
		Meet(rival, 0.5f);
		Do("wait 0.04");
		Assert.Equal(90f, Rider.Health);
	}

	[Fact]
	public void A_watched_video_revives_after_the_countdown_and_gives_a_timed_out_mission_a_minute()
	{
		PlayerPrefs.SetInt(UIcontrol.help, 1);
		Do("click Modeselectionpage.ShowChallengeselection", "wait 1", "click Missionselectionpage.Challengeclicked 0", "wait 1",
			"click Upgradepage.Playgame", "wait 0.2", "click UIcontrol.StartMission");
		// A one-second mission timer forces a timeout, so the resume page is open after the wait.
		Ui.Missiontimervalue = 1;
		Do("wait 6.5");
		Assert.True(Gamecontrol.Gamestopnow && Ui.Resumpageset.activeSelf);
		// The reward is granted before the click so the video counts as watched.
		AdManager.instance.GrantNextReward();
		Do("click UIcontrol.watchvideobuttonclicked", "wait 4.9");
		Assert.False(Ui.Resumpageset.activeSelf || Ui.Levelcompleteset.activeSelf);
		Assert.True(Gamecontrol.Gamestopnow);
		Do("wait 0.2");
		Assert.False(Gamecontrol.Gamestopnow);
		Do("wait 1");
		// "0:59" means the timer got a minute and then ran for about one second.
		Assert.Equal("0:59", Shown("Missiontimershowtext"));

		// With no reward granted, the coin button adds nothing; once granted, it adds 200.
		Do("click UIcontrol.WatchVideo200Coins");
		Assert.Equal(0, Upgradepage.CheckCash());
		AdManager.instance.GrantNextReward();
		Do("click UIcontrol.WatchVideo200Coins");
		Assert.Equal(200, Upgradepage.CheckCash());
	}

	[Fact]
	public void Multiplayer_click_count_picks_the_mission_band()
	{
		PlayerPrefs.SetInt(UIcontrol.help, 1);
		// A stored click count of 8 should put the mission number in 11 to 15.
		PlayerPrefs.SetInt("multiplayerpageclickCount", 8);
		Do("click Modeselectionpage.Multiplayerbuttonclick", "wait 1", "click MultiplayerPage.VsTwoPlayer", "wait 1", "click Upgradepage.Playgame", "wait 0.1");
		Assert.InRange(UIcontrol.Missionnumber, 11, 15);
	}

	[Fact]
	public void A_single_race_after_a_challenge_comes_back_to_the_day_night_page_alone()
	{
		PlayerPrefs.SetInt(UIcontrol.help, 1);
		Do("click Modeselectionpage.ShowChallengeselection", "wait 1", "click Missionselectionpage.Challengeclicked 0", "wait 1",
			"click Upgradepage.Playgame", "wait 0.2", "click UIcontrol.Nextbuttonclicked", "wait 2");
		Assert.True(Open("Modeselectionpage"));
		Do("click Modeselectionpage.SinglePlayerbtnClicked", "wait 1", "click Daynightmodeselection.Onewayclicked false", "wait 1",
			"click Upgradepage.Playgame", "wait 0.2", "click UIcontrol.Nextbuttonclicked", "wait 2");
		Assert.True(Open("Daynightmodeselection"));
		Assert.False(Open("Modeselectionpage"));
	}

	[Fact]
	public void Nitro_with_an_empty_bar_keeps_the_top_speed()
	{
		Race();
		EmptyRoad();
		Do("wait 5.5", "click UIcontrol.Accelnow", "wait 2", "click UIcontrol.BoosterClicked", "wait 1");
		Assert.Equal(0f, Rider.Boostercount);
		Assert.Equal(Rider.Maxspeed, Rider.speed);
	}

	[Fact]
	public void More_traffic_shortens_the_spawn_gap_down_to_its_floor()
	{
		Race();
		// After six presses the spawn gap should sit at 0.45, compared to three decimals.
		for (int i = 0; i < 6; i++) Do("key Space", "wait 0.02");
		Assert.Equal(0.45f, AIvehilcecontrol.Obj.AIgeneratetime, 3);
	}

	[Fact]
	public void Challenges_above_four_are_two_way()
	{
		// With six unlocked, index 5 is two-way and index 4 is not.
		PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 6);
		Do("click Missionselectionpage.Challengeclicked 5");
		Assert.True(Menupage.Checkistwoway && Menupage.Missionmode);
		Do("click Missionselectionpage.Challengeclicked 4");
		Assert.False(Menupage.Checkistwoway);
	}

	[Fact]
	public void Overtake_scores_of_seven_and_up_show_an_exclamation()
	{
		Race();
		// A score of 6 shows no exclamation but 7 does, and each score appears in order as Score0
		// and Score1.
		Ui.ShowScoretext(6);
		Assert.False(Ui.Experttextobj.activeSelf);
		Ui.ShowScoretext(7);
		Assert.Contains(Shown("Experttext"), Ui.Exclamatorytexts);
		Assert.Equal(new[] { "+6", "+7" }, new[] { Shown("Score0"), Shown("Score1") });
	}
}
