/*
 * Drives the forest screen through the Play harness and checks both the rendered screen text and
 * the saved values read back with Load. Forest writes a day-2 save, runs an optional hook, calls
 * Start and taps into the forest, and each test then sends tap, wait and click commands. The tests
 * cover the pantry that fills while the player is away, food pops, the timed ad harvest, level-ups
 * paid in money and breath, first-visit help and breath pickups. Where pops are random, the checks
 * use ranges instead of exact counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ForestTests
{
	/// A day-2 save with the forest's help already seen, started and taken to the forest.
	static Play Forest(int money = 1000, int breath = 20, string help = "", Action before = null)
	{
		Play p = new Play();
		// ItemList is a 116-slot list of owned counts, and slot 13 holds breath, as the
		// BreathPanel checks below confirm.
		List<int> items = new List<int>(new int[116]);
		items[13] = breath;
		p.Save("eventName", "").Save("Total_Day", 2).Save("money", money).Save("ItemList", items).Save("HelpFlg", help);
		// The hook runs after the save keys are written and before Start, so PlayerPrefs it sets
		// are already in place when the forest loads.
		before?.Invoke();
		p.Start();
		p.Do("tap BtnForest");
		return p;
	}

	/// <summary>
	/// Counts the PopFood clone text lines on a screen, which is the number of pops showing.
	/// </summary>
	static int Pops(string screen) { return Regex.Matches(screen, @"PopFood\(Clone\)/Text").Count; }

	[Fact]
	public void PantryGathersWhileAwayAndCollectsIntoTheFoodStock()
	{
		using Play p = Forest(before: () => { PlayerPrefs.SetString("FoodLeaveDate", DateTime.Now.AddMinutes(-60).ToBinary().ToString()); PlayerPrefs.Save(); });
		// Leaving 60 minutes ago fills the pantry to its cap of 100. Tapping it banks all 100, so
		// food goes from 300 to 400 and the pantry drops to 0 / 100.
		Assert.Contains("/Canvas/PantryPanel/Text: 100 / 100", p.Screen);
		p.Do("tap BtnPantryFood");
		Assert.Contains("/Canvas/StatePanel/FoodPanel/FoodText: 400", p.Screen);
		Assert.Contains("/Canvas/StatePanel/FoodPanel/PopAddText(Clone)/Text: +100", p.Screen);
		Assert.Contains("/Canvas/PantryPanel/Text: 0 / 100", p.Screen);
		Assert.Equal(400, p.Load<int>("food"));
	}

	[Fact]
	public void FoodThatAppearsIsAddedWhenTapped()
	{
		using Play p = Forest();
		// After one second exactly one pop shows. Tapping it adds 1 or 2 to the 300 food, and the
		// +n popup shows the same difference.
		Assert.Equal(1, Pops(p.Do("wait 1")));
		p.Do("tap BtnPopItem");
		int food = p.Load<int>("food");
		Assert.InRange(food, 301, 302);
		Assert.Contains("/Canvas/StatePanel/FoodPanel/FoodText: " + food, p.Screen);
		Assert.Contains("/Canvas/StatePanel/FoodPanel/PopAddText(Clone)/Text: +" + (food - 300), p.Screen);
	}

	[Fact]
	public void AdHarvestAppearsAfterItsCountdownAndEnds()
	{
		using Play p = Forest(before: () => { PlayerPrefs.SetFloat("AdsFoodTime", 3); PlayerPrefs.Save(); });
		// With AdsFoodTime at 3, the ad button only appears after a 3-second wait.
		Assert.DoesNotContain("[click] /Canvas/BtnAds", p.Screen);
		Assert.Contains("[click] /Canvas/BtnAds", p.Do("wait 3"));
		Assert.Contains("- Harvest time -", p.Do("tap BtnAdsFood"));
		Assert.DoesNotContain("- Harvest time -", p.Do("tap BtnQuit"));
		// Watching turns AdsMode on, which spawns 20 to 30 pops in 10 seconds and more than 50 by
		// 30 seconds. AdsMode then ends, and five more seconds add no pops.
		p.Do("tap BtnAdsFood", "tap BtnWatch");
		Assert.DoesNotContain("[click] /Canvas/BtnAds", p.Screen);
		Assert.True(GameObject.Find("/Anime04").GetComponent<Anime04Controller>().AdsMode);
		Assert.InRange(Pops(p.Do("wait 10")), 20, 30);
		int pops = Pops(p.Do("wait 20"));
		Assert.False(GameObject.Find("/Anime04").GetComponent<Anime04Controller>().AdsMode);
		Assert.InRange(pops, 51, 99);
		Assert.Equal(pops, Pops(p.Do("wait 5")));
	}

	[Fact]
	public void HarvestAdThatFailsOrIsSkippedGivesNoHarvestAndEndsTheLoading()
	{
		using Play p = Forest();
		ForestController forest = GameObject.Find("/ForestController").GetComponent<ForestController>();
		// As BtnWatch leaves it while a maio video plays.
		forest.LoadingPanel.SetActive(true);
		forest.HandleOnFailed("zone", Maio.FailReason.Unknown);
		p.Do("wait 1");
		Assert.False(GameObject.Find("/Anime04").GetComponent<Anime04Controller>().AdsMode);
		Assert.False(forest.LoadingPanel.activeSelf);
		forest.LoadingPanel.SetActive(true);
		forest.HandleOnFinishedAd("zone", 5, true, "");
		p.Do("wait 1");
		Assert.False(forest.LoadingPanel.activeSelf);
	}

	[Fact]
	public void LevellingPaysMoneyAndBreathAndRefusesWhenShort()
	{
		using Play p = Forest();
		p.Do("tap BtnLevelUp");
		// Each button names the level it would buy: Lv2 costs 300 money and 10 breath, while
		// button 2 needs 30 breath, more than the 20 owned, so its confirm panel never opens.
		Assert.Contains("BtnLevel1/Text: Food quality[Lv2]", p.Screen);
		Assert.Contains("BtnLevel1/itemText1: 300", p.Screen);
		Assert.Contains("BtnLevel2/itemText2: 30", p.Screen);
		Assert.DoesNotContain("LevelUpConfPanel", p.Do("tap BtnLevelUpConf 2"));
		Assert.Contains("LevelUpConfPanel/Window/MsgTitle: - Food quality[Lv2] -", p.Do("tap BtnLevelUpConf 1"));
		// Accepting takes money from 1000 to 700 and breath from 20 to 10, saves Food_Level1 as 2,
		// and moves the button label to Lv3.
		p.Do("tap BtnLevelUpAccept");
		Assert.Contains("MoneyPanel/MoneyText: 700", p.Screen);
		Assert.Contains("/Canvas/BreathPanel/Text: 10", p.Screen);
		Assert.Contains("BtnLevel1/Text: Food quality[Lv3]", p.Screen);
		Assert.Equal(2, p.Load<int>("Food_Level1"));
		Assert.Equal(10, p.Load<List<int>>("ItemList")[13]);
		// After the purchase, the next quality level's confirm panel no longer opens.
		Assert.DoesNotContain("LevelUpConfPanel", p.Do("tap BtnLevelUpConf 1"));
		Assert.DoesNotContain("LevelUpPanel", p.Do("tap BtnLevelUpConfClose", "tap BtnLevelUpClose"));
	}

	[Fact]
	public void HelpOpensByItselfOnlyOnTheFirstVisit()
	{
		using Play p = Forest(help: "[Forest]");
		Assert.Contains("/Canvas/HelpPanel/Window/MsgTitle: - Help -", p.Screen);
		Assert.Equal("", p.Load<string>("HelpFlg"));
		Assert.DoesNotContain("HelpPanel", p.Do("tap BtnHelpClose"));
		Assert.DoesNotContain("HelpPanel", p.Do("tap BtnHome", "tap BtnForest"));
	}

	[Fact]
	public void QualityUpgradeGivesBetterFoodAtOnce()
	{
		using Play p = Forest(30000, 200);
		p.Do("tap BtnLevelUp");
		for (int i = 0; i < 4; i++) p.Do("tap BtnLevelUpConf 1", "tap BtnLevelUpAccept");
		Assert.Equal(5, p.Load<int>("Food_Level1"));
		Assert.Matches(@"PopFood\(Clone\)/Text: (3|5|10)\r?\n", p.Do("tap BtnLevelUpClose", "wait 60"));
	}

	[Fact]
	public void TappedBreathIsSavedAndNotBankedAsFood()
	{
		using Play p = Forest();
		// Finds the first seed whose first System.Random draw below 1000 is 0 and seeds
		// UnityEngine.Random with it. The first pop then adds breath, taking it from 20 to 21 in
		// slot 13.
		UnityEngine.Random.InitState(Enumerable.Range(0, 100000).First(s => new System.Random(s).Next(0, 1000) == 0));
		p.Do("wait 1", "tap BtnPopItem");
		Assert.Contains("/Canvas/BreathPanel/Text: 21", p.Screen);
		Assert.Equal(21, p.Load<List<int>>("ItemList")[13]);
		p.Do("tap BtnHome", "tap BtnForest");
		// A single-digit pantry after returning shows the breath was not added to the pantry as
		// food.
		Assert.Matches(@"/Canvas/PantryPanel/Text: \d / 100", p.Screen);
	}
}
