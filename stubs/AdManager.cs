// Stand-in for the ad, in-app purchase, achievement and leaderboard service (AdManager), which is
// not rebuilt here: it records each request; a purchase always answers unpaid and grants nothing,
// and a reward video answers false unless a test's own call granted the reward.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;
	public enum PageType { Menu, LvlSelection, InGame, PreLF, LF, LC }

	/// <summary>Every request made, oldest first.</summary>
	public List<string> Requests = new List<string>();
	bool rewardGranted;

	void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void RunActions(PageType page, int level, int value) => Requests.Add($"RunActions {page} {level} {value}");

	public void BuyItem(int item, bool consumable, Action<bool> callback)
	{
		Requests.Add($"BuyItem {item}");
		callback?.Invoke(false);
	}

	/// <summary>For tests only: the next reward video is watched to the end.</summary>
	public void GrantNextReward() => rewardGranted = true;

	public void ShowRewardVideoWithCallback(Action<bool> callback)
	{
		Requests.Add("ShowRewardVideo");
		bool granted = rewardGranted;
		rewardGranted = false;
		callback?.Invoke(granted);
	}

	public void ShowAchievements() => Requests.Add("ShowAchievements");
	public void ShowLeaderBoards() => Requests.Add("ShowLeaderBoards");
	public void ShowMoreGames() => Requests.Add("ShowMoreGames");
}
