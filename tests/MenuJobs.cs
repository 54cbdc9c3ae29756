/*
 * Drives the menu scene with the command strings Play.Do passes to Host ("click Type.Method args",
 * "wait seconds", "type text"). It then checks which pages are active through Open, what text is
 * shown through Shown, and what PlayerPrefs and the scripts' statics hold. Each test starts from
 * the fresh menu and the private save file that the Play constructor sets up, and Restart stands
 * for a new launch that keeps that save. Waits of about 1.2 seconds let a page change finish
 * before the next check. Purchase and service buttons are judged only by the entries they add to
 * AdManager.instance.Requests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobs : Play
{
	[Fact]
	public void Menu_start_seeds_keys_sets_tilt_and_reopens_the_flagged_page()
	{
		// A first launch seeds the defaults: the bike string 100000000, one challenge unlocked and
		// a LastChestOpen key.
		Assert.Equal("100000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
		Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
		Assert.True(PlayerPrefs.HasKey("LastChestOpen"));
		// The changed string must survive the Restart below, so the menu's start seeds these keys
		// only when they are absent and does not overwrite a saved value.
		PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "110000000");
		Restart();
		// IsTilt is cleared after the restart, so the next check shows that the menu's own start
		// sets it back to true within a 0.02 second wait.
		UIcontrol.IsTilt = false;
		Do("wait 0.02");
		Assert.True(UIcontrol.IsTilt);
		Assert.Equal("110000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));

		// Setting IsFromChallengespage before Menu loads makes the menu open the mission selection
		// page in place of itself.
		Menupage.IsFromChallengespage = true;
		UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		Do("wait 1.2");
		Assert.True(Open("Missionselectionpage"));
		Assert.False(Open("Menupage"));
	}

	[Fact]
	public void Mode_selection_clears_the_mode_flags_and_goes_back_to_the_menu()
	{
		// All three mode flags start true so the test can show that opening the modes page clears
		// every one of them; the back button then returns to Menupage.
		Menupage.Missionmode = Menupage.IsMultiplayer = MultiplayerPage.isTwoPlayer = true;
		Do("click Menupage.ShowModesNow", "wait 1.2");
		Assert.True(Open("Modeselectionpage"));
		Assert.False(Open("Menupage"));
		Assert.False(Menupage.Missionmode || Menupage.IsMultiplayer || MultiplayerPage.isTwoPlayer);
		Do("click Modeselectionpage.ShowMenunow", "wait 1.2");
		Assert.True(Open("Menupage"));
		Assert.False(Open("Modeselectionpage"));
	}

	[Fact]
	public void Single_player_picks_the_road_and_time_then_opens_the_garage()
	{
		Do("click Menupage.ShowModesNow", "wait 1", "click Modeselectionpage.SinglePlayerbtnClicked", "wait 1");
		Assert.True(Open("SinglePlayer"));
		// In both clicks the boolean argument ends up as Nightmode, and the button chosen decides
		// Checkistwoway; the two-way choice also moves on to the garage.
		Do("click Daynightmodeselection.Twowayclicked true", "wait 1.2");
		Assert.True(Menupage.Nightmode && Menupage.Checkistwoway && Menupage.IsFromDayNightmodepage);
		Assert.True(Open("Upgradepage"));
		Assert.False(Open("SinglePlayer"));
		Do("click Daynightmodeselection.Onewayclicked false");
		Assert.False(Menupage.Nightmode || Menupage.Checkistwoway);

		Restart();
		// Entered from the menu, the day/night page's way to the modes page must lead back to
		// Daynightmodeselection, not to the menu.
		Do("click Menupage.ShowDayNightmodepage", "wait 0.6");
		Assert.True(Open("Daynightmodeselection"));
		Do("click Daynightmodeselection.Showmodespage", "wait 1.2", "click Modeselectionpage.ShowDayNightmodeselection", "wait 1.2");
		Assert.True(Open("Daynightmodeselection"));
		Assert.False(Open("Modeselectionpage"));
	}

	[Fact]
	public void Challenges_hide_unlocked_locks_and_a_locked_one_asks_for_the_purchase()
	{
		// With three challenges unlocked, locks 0 to 2 are hidden and lock 3 is still shown.
		PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 3);
		Do("click Modeselectionpage.ShowChallengeselection", "wait 1.2");
		Assert.True(Open("Missionselectionpage"));
		Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => Open("Lock" + i)));

		// Challenge 7 lies beyond the three unlocked, so the click only records a BuyItem 2
		// request; it does not start mission mode or change the unlocked count.
		Do("click Missionselectionpage.Challengeclicked 7");
		Assert.Equal("BuyItem 2", AdManager.instance.Requests.Last());
		Assert.False(Menupage.Missionmode);
		Assert.Equal(3, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));

		// An unlocked challenge starts mission mode with its number as Missionnumber, on a one-way
		// road, and opens the garage.
		Do("click Missionselectionpage.Challengeclicked 2", "wait 1.2");
		Assert.True(Menupage.Missionmode);
		Assert.Equal(2, UIcontrol.Missionnumber);
		Assert.False(Menupage.Checkistwoway);
		Assert.True(Open("Upgradepage"));
	}

	[Fact]
	public void Multiplayer_counts_its_clicks_and_opens_the_garage_for_two_or_four()
	{
		// The counter is seeded at 4 so that one visit to MultiplayerPage shows up as 5.
		PlayerPrefs.SetInt("multiplayerpageclickCount", 4);
		Do("click Menupage.ShowModesNow", "wait 1", "click Modeselectionpage.Multiplayerbuttonclick", "wait 1.2");
		Assert.Equal(5, PlayerPrefs.GetInt("multiplayerpageclickCount"));
		Assert.True(Menupage.IsMultiplayer && Open("MultiplayerPage"));
		Do("click MultiplayerPage.backBtnClicked", "wait 1.2");
		Assert.True(Open("Modeselectionpage"));
		Assert.False(Open("MultiplayerPage"));
		// Choosing four players sets isFourPlayer and clears isTwoPlayer, and choosing two
		// afterwards swaps both, so the flags stay exclusive across these clicks.
		Do("click Modeselectionpage.Multiplayerbuttonclick", "wait 1", "click MultiplayerPage.VsFourPlayer", "wait 1.2");
		Assert.True(MultiplayerPage.isFourPlayer && !MultiplayerPage.isTwoPlayer);
		Assert.True(Open("Upgradepage"));
		Do("click MultiplayerPage.VsTwoPlayer");
		Assert.True(MultiplayerPage.isTwoPlayer && !MultiplayerPage.isFourPlayer);
	}

	[Fact]
	public void Garage_shows_balance_and_bike_and_plays_only_an_unlocked_bike()
	{
		// The 700 coins added here appear in the garage's Coinstext; the first bike shows speed 60
		// and the next one 65.
		Upgradepage.Addcash(700);
		Do("click Upgradepage.Upgradeup", "wait 0.1");
		Assert.Equal("700", Shown("Coinstext"));
		Assert.Equal("60", Shown("speedValTxt"));
		Do("click Upgradepage.Nextbike", "wait 0.1");
		Assert.Equal(1, Upgradepage.Bikeindexvalue);
		Assert.True(Open("Bike2") && Open("Customize2"));
		Assert.False(Open("Bike1") || Open("Customize1"));
		Assert.Equal("65", Shown("speedValTxt"));

		// Bike index 1 is locked under the default string, so Playgame stays in Menu and only asks
		// AdManager for BuyItem 1.
		Do("click Upgradepage.Playgame", "wait 0.1");
		Assert.Equal("Menu", Engine.SceneName);
		Assert.Equal("BuyItem 1", AdManager.instance.Requests.Last());

		// Once the saved string is 110000000 the same click loads Game, and the spawned rider
		// takes the bike's 65 as Maxspeed.
		PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "110000000");
		Do("click Upgradepage.Playgame", "wait 0.02");
		Assert.Equal("Game", Engine.SceneName);
		Assert.Equal("Player", Rider.name);
		Assert.Equal(65, Rider.Maxspeed);
		// Going home and back to the garage, Previousbike returns to index 0 and shows its own
		// bike and customize objects.
		Do("click UIcontrol.HomeBtnCLicked", "wait 0.02", "click Upgradepage.Upgradeup", "click Upgradepage.Previousbike", "wait 0.1");
		Assert.Equal(0, Upgradepage.Bikeindexvalue);
		Assert.True(Open("Bike1") && Open("Customize1"));
	}

	[Fact]
	public void Paint_previews_and_buys_a_colour_only_with_enough_coins()
	{
		Upgradepage.Addcash(150);
		PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "110000000");
		// Choosing colour 2 is only a preview: it puts material 2 on the body and moves the
		// selection icon to x 120 before anything is bought.
		Do("click Upgradepage.Upgradeup", "wait 0.1", "click Upgradepage.Nextbike", "wait 0.1", "click BikeCustomizeButtonEvents.ChangeColorButtonClickEvents 2");
		var bike = Find<BikeCustomize>();
		Assert.Equal(1, bike.bikeIndex);
		Assert.Same(bike.bikeMats[2], bike.bikeBodyObj[0].GetComponent<Renderer>().material);
		Assert.Equal(120f, bike.selectedColorIcon.transform.position.x);
		Do("click BikeCustomizeButtonEvents.ColorsBuyBtnClicked 2");
		// The purchase is saved under colorSaved plus the bike index, here 1, and the price is
		// 100: the 150 coins drop to 50.
		Assert.Equal(2, PlayerPrefs.GetInt(BikeCustomize.colorSaved + 1));
		Assert.Equal("50", Shown("Coinstext"));
		Assert.False(bike.colorBuyBtn.gameObject.activeSelf);

		// Colour 4 costs more than the 50 coins left, so the saved colour stays 2 and the cash
		// stays 50.
		Do("click BikeCustomizeButtonEvents.ChangeColorButtonClickEvents 4", "click BikeCustomizeButtonEvents.ColorsBuyBtnClicked 4");
		Assert.Equal(2, PlayerPrefs.GetInt(BikeCustomize.colorSaved + 1));
		Assert.Equal(50, Upgradepage.CheckCash());

		// After a restart the garage loads the bought colour for bike 1, both the material and the
		// icon position.
		Restart();
		Do("click Upgradepage.Upgradeup", "click Upgradepage.Nextbike", "wait 0.1");
		bike = Find<BikeCustomize>();
		Assert.Same(bike.bikeMats[2], bike.bikeBodyObj[0].GetComponent<Renderer>().material);
		Assert.Equal(120f, bike.selectedColorIcon.transform.position.x);
	}

	[Fact]
	public void Upgrades_raise_save_and_fill_the_stat_until_its_total()
	{
		Upgradepage.Addcash(3000);
		// The first speed upgrade costs 200 (3000 to 2800) and raises the saved speed from 60 to
		// 65; the bar fill of 0.65 is that speed divided by 100.
		Do("click Upgradepage.Upgradeup", "wait 0.1", "click BikeCustomizeButtonEvents.UpgradeSpeedBtnClicked 0");
		var bike = Find<BikeCustomize>();
		Assert.Equal(65f, PlayerPrefs.GetFloat(BikeCustomize.bikeSpeedVal + 0));
		Assert.Equal(0.65f, bike.speedProgressImg.fillAmount, 3);
		Assert.Equal("2800", Shown("Coinstext"));
		Do("click BikeCustomizeButtonEvents.UpgradeHandlingBtnClicked 0", "click BikeCustomizeButtonEvents.UpgradeBrakeBtnClicked 0",
			"click BikeCustomizeButtonEvents.UpgradeNitroBtnClicked 0");
		Assert.Equal(new[] { "6", "35", "25" }, new[] { Shown("handlingValTxt"), Shown("brakeValTxt"), Shown("nitroValueTxt") });
		// Handling, brake and nitro together cost 550, which takes 2800 down to 2250.
		Assert.Equal(2250, Upgradepage.CheckCash());

		Restart();
		Do("click Upgradepage.Upgradeup", "wait 0.1");
		Assert.Equal("65", Shown("speedValTxt"));
		// Seven steps of 5 take speed from 65 to exactly 100, which hides the buy button; cash
		// falls from 2250 to 850, 1400 in all.
		for (int i = 0; i < 7; i++) Do("click BikeCustomizeButtonEvents.UpgradeSpeedBtnClicked 0");
		Assert.Equal(100f, PlayerPrefs.GetFloat(BikeCustomize.bikeSpeedVal + 0));
		Assert.False(Find<BikeCustomize>().UpgSpeed_BuyBtn.gameObject.activeSelf);
		Assert.Equal(850, Upgradepage.CheckCash());

		// Cash is cut to 200, which is too little for the next nitro step, so the saved nitro
		// stays 25 and no coins go.
		Upgradepage.Deductcash(Upgradepage.CheckCash() - 200);
		Do("click BikeCustomizeButtonEvents.UpgradeNitroBtnClicked 0");
		Assert.Equal(25f, PlayerPrefs.GetFloat(BikeCustomize.bikeNitroVal + 0));
		Assert.Equal(200, Upgradepage.CheckCash());
		Do("click Upgradepage.Nextbike", "wait 0.1", "click Upgradepage.Previousbike");
		// After moving to the next bike and back, upgHandlingCost is set to 250, above the 200
		// held, so the handling click must leave cash unchanged.
		Find<BikeCustomize>().upgHandlingCost = 250;
		Do("click BikeCustomizeButtonEvents.UpgradeHandlingBtnClicked 0");
		Assert.Equal(200, Upgradepage.CheckCash());
	}

	[Fact]
	public void Profile_saves_a_name_of_four_letters_or_more()
	{
		// Three letters fail validation: the message is shown and no Username is saved, though the
		// chosen picture index 2 is already stored.
		Do("click Profilepage.SetActive true", "click Profilepage.Selecteduserpic 2", "type abc", "click Profilepage.Continuebuttonclicked");
		Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Selecteduserpicindex));
		Assert.Equal("Name should contain more than 3 letters", Shown("Validationtext"));
		Assert.False(PlayerPrefs.HasKey(Upgradepage.Username));
		// Four letters pass: the name is saved and the page closes, and once a name exists
		// SetActive true no longer shows the page.
		Do("type abcd", "click Profilepage.Continuebuttonclicked");
		Assert.Equal("abcd", PlayerPrefs.GetString(Upgradepage.Username));
		Assert.False(Open("Profilepage"));
		Do("click Profilepage.SetActive true");
		Assert.False(Open("Profilepage"));
	}

	[Fact]
	public void Unlock_all_buttons_hide_once_everything_is_unlocked()
	{
		// With the string 111111110 and 14 challenges, both unlock-all buttons show; with
		// 111111111 and 15, after a restart, both are hidden while their pages stay open.
		PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "111111110");
		PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 14);
		Do("click Upgradepage.Upgradeup", "click Modeselectionpage.ShowChallengeselection", "wait 0.6");
		Assert.True(Open("Unlockallbikes") && Open("Unlockallchallenges"));

		PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "111111111");
		PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 15);
		Restart();
		Do("click Upgradepage.Upgradeup", "click Modeselectionpage.ShowChallengeselection", "wait 0.6");
		Assert.True(Open("Upgradepage") && Open("Missionselectionpage"));
		Assert.False(Open("Unlockallbikes") || Open("Unlockallchallenges"));
	}

	[Fact]
	public void Offer_badge_counts_down_restarts_once_then_hides()
	{
		// The stamp is DateTime ticks from 20 seconds ago, and the badge then shows 15 seconds
		// left, so the wait runs about 35 seconds from that stamp.
		PlayerPrefs.SetString("LastChestOpen", (DateTime.Now.Ticks - 20 * TimeSpan.TicksPerSecond).ToString());
		Restart();
		var badge = Find<Iap_time>();
		Do("wait 0.04");
		Assert.Equal("0H 00M 15S", Shown("chestTimer"));
		Assert.True(Open("Offerbadge"));
		Do("click Iap_time.IAP_Btn_Clicked");
		Assert.Equal("BuyItem 3", AdManager.instance.Requests.Last());

		// The wait is cut to 100 ms and 150 ms of real time pass on the same clock as the stamp;
		// at expiry the badge hides and iap_chest becomes 1.
		badge.msToWait = 100;
		System.Threading.Thread.Sleep(150);
		Do("wait 0.02");
		Assert.False(Open("Offerbadge"));
		Assert.Equal(1, PlayerPrefs.GetInt("iap_chest"));
	}

	[Fact]
	public void Settings_open_from_the_modes_page_and_close_back_to_it()
	{
		// Settings opened from the modes page take its place, and closing them brings the modes
		// page back.
		Do("click Menupage.ShowModesNow", "wait 1.2", "click Menupage.ShowSettingsnow", "wait 1.6");
		Assert.True(Open("Settingspage"));
		Assert.False(Open("Modeselectionpage"));
		Do("click Settingspage.backBtnClicked", "wait 1.2");
		Assert.False(Open("Settingspage"));
		Assert.True(Open("Modeselectionpage"));
	}

	[Fact]
	public void Achievements_leaderboards_and_more_games_reach_the_ad_manager()
	{
		Do("click Menupage.Showachievements", "click Menupage.Showleaderboard", "click Menupage.ShowMoregames");
		// Each of the three menu buttons leaves one request, in the order clicked.
		Assert.Equal(new[] { "ShowAchievements", "ShowLeaderBoards", "ShowMoreGames" }, AdManager.instance.Requests.TakeLast(3));
	}
}
