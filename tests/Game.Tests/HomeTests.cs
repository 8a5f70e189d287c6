/*
 * Drives the guild home screen and its bottom bar. Home builds a save with two members, the second
 * on quest 1, and help flags cleared. Each test adds its own keys, calls Start, and checks screen
 * text against values read with Load or PlayerPrefs. Tests cover first-visit help, item storage,
 * guild info, the timed treasure chest and its ad callbacks, the notice queue in FirstFormFlg, the
 * end-of-day food check, scene switching and the back key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	/// A save past the opening story, with two members (the second sent to quest 1) and 300 food.
	static Play Home(string lang = "en_US.UTF-8")
	{
		// lang is handed to the harness as the device locale; the back-key test uses it to get
		// Japanese text.
		Play p = new Play(lang);
		p.Save("eventName", "").Save("HelpFlg", "").Save("Guild_Member_ID", new List<int> { 0, 1 }).Save("Guild_Member_State", new List<int> { 0, 1 });
		return p;
	}

	/// <summary>
	/// Asserts that each line appears somewhere in the screen text, in any order.
	/// </summary>
	static void Shows(string screen, params string[] lines) { foreach (string l in lines) Assert.Contains(l, screen); }

	/// <summary>
	/// Encodes a time minutesAgo in the past as DateTime.ToBinary text, the form BonusDate_Home is
	/// stored in.
	/// </summary>
	static string Chest(int minutesAgo) { return DateTime.Now.AddMinutes(-minutesAgo).ToBinary().ToString(); }

	[Fact]
	public void HelpOpensByItselfOnTheFirstHomeVisitOnly()
	{
		using Play p = Home();
		p.Save("HelpFlg", "[Home][Quest]");
		Assert.Contains("HelpPanel/Window/MsgTitle: - Help -", p.Start());
		// Only the [Home] tag is removed when help opens on its own; [Quest] stays for the quest
		// screen.
		Assert.Equal("[Quest]", p.Load<string>("HelpFlg"));
		Assert.DoesNotContain("HelpPanel", p.Do("tap BtnHelpClose"));
		Assert.DoesNotContain("HelpPanel", p.Do("tap BtnQuest", "tap BtnHome"));
		// Help still opens on request after its tag is gone.
		Assert.Contains("HelpPanel/Window/MsgTitle: - Help -", p.Do("tap BtnHelpOpen"));
	}

	[Fact]
	public void ItemStorageListsACategoryWithCounts()
	{
		using Play p = Home();
		List<int> items = new int[116].ToList();
		items[1] = 3; items[22] = 7; items[24] = 2;
		p.Save("ItemList", items).Start();
		string s = p.Do("tap BtnItemList");
		Shows(s, "ItemNode001/Icon/Text: 3", "ItemNode001/Name: Healing herb");
		Assert.DoesNotContain("ItemNode022", s);
		// Option 2 lists items 22 and 24 but not item 1, so the list shows one category at a time.
		s = p.Do("set /Canvas/ItemList/DbSort 2");
		Shows(s, "ItemNode022/Icon/Text: 7", "ItemNode024/Icon/Text: 2");
		Assert.DoesNotContain("ItemNode001", s);
		Assert.DoesNotContain("ItemList/ListTitle", p.Do("tap BtnItemListClose"));
	}

	[Fact]
	public void GuildInfoShowsDaysTotalsAndLevel()
	{
		using Play p = Home();
		p.Save("MemberData0", "{\"level\":5,\"tensei\":1}").Save("MemberData1", "{\"level\":3}");
		p.Save("Total_Day", 12).Save("Total_Monster", 1234).Save("Total_Reward", 56789).Start();
		// The guild level is derived from both members' level and tensei values, and totals are
		// printed with thousands separators.
		Shows(p.Do("tap BtnGuildInfo"), "Window/Level: Guild level : 107", "Window/Day: Elapsed days : 12",
			"Window/Monster : Total defeated monsters : 1,234", "Window/Quest: Total quest reward : 56,789G");
		Assert.DoesNotContain("GuildInfoPanel", p.Do("tap BtnGuildInfoClose"));
	}

	[Fact]
	public void TreasureChestAfterHalfAnHourGivesManaFoodAndAnItem()
	{
		using Play p = Home();
		// 31 minutes since the last chest passes the 30-minute gate, so the chest button shows at
		// start.
		p.Pref("BonusDate_Home", Chest(31));
		Assert.Contains("[click] /Canvas/BtnBonus", p.Start());
		p.Do("click /Canvas/BtnBonus");
		// Watching grants 50 food (300 to 350), 110 to 120 mana and 1 to 3 items. It also hides
		// the chest and resets BonusDate_Home to the current time.
		string s = p.Do("tap BtnWatch");
		Shows(s, "AdsEndPanel/Window/name2: Food × 50", "FoodPanel/FoodText: 350");
		Assert.DoesNotContain("[click] /Canvas/BtnBonus", s);
		int mana = p.Load<int>("mana");
		Assert.InRange(mana, 110, 120);
		Assert.Contains("ManaPanel/ManaText: " + mana, s);
		Assert.Equal(350, p.Load<int>("food"));
		Assert.InRange(p.Load<List<int>>("ItemList").Sum(), 1, 3);
		Assert.DoesNotContain("AdsEndPanel", p.Do("tap BtnAdsEnd"));
		Assert.True(DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("BonusDate_Home", ""))) > DateTime.Now.AddMinutes(-1));
	}

	[Fact]
	public void TreasureChestAdThatFailsOrIsSkippedGivesNothingAndEndsTheLoading()
	{
		using Play p = Home();
		p.Pref("BonusDate_Home", Chest(31));
		p.Start();
		Guild_Home_Controller home = GameObject.Find("/Guild_Home_Controller").GetComponent<Guild_Home_Controller>();
		// As BtnWatch leaves it while a maio video plays.
		home.LoadingPanel.SetActive(true);
		// After a failure, food stays 300, the chest stays clickable, no reward panel opens and
		// the loading panel is hidden.
		home.HandleOnFailed("zone", Maio.FailReason.Unknown);
		Shows(p.Do("wait 1"), "FoodPanel/FoodText: 300", "[click] /Canvas/BtnBonus");
		Assert.DoesNotContain("AdsEndPanel", p.Screen);
		Assert.False(home.LoadingPanel.activeSelf);
		home.LoadingPanel.SetActive(true);
		// The finished callback with these arguments opens no reward panel but still hides the
		// loading panel.
		home.HandleOnFinishedAd("zone", 5, true, "");
		Assert.DoesNotContain("AdsEndPanel", p.Do("wait 1"));
		Assert.False(home.LoadingPanel.activeSelf);
	}

	[Fact]
	public void TreasureChestStaysHiddenUnderHalfAnHour()
	{
		using Play p = Home();
		// 29 minutes is under the gate, and five more seconds do not reveal the chest.
		p.Pref("BonusDate_Home", Chest(29));
		Assert.DoesNotContain("BtnBonus", p.Start());
		Assert.DoesNotContain("BtnBonus", p.Do("wait 5"));
	}

	[Fact]
	public void NoticesShowOneAfterAnother()
	{
		using Play p = Home();
		// FirstFormFlg holds three-character notice codes. They are shown one per close, in order,
		// and the flag is cleared once all are shown.
		p.Save("FirstFormFlg", "S03S04");
		Assert.Contains("FacilityPanel/Text: A guild shop", p.Start());
		Assert.Contains("FacilityPanel/Text: A training room", p.Do("tap BtnMaidClose"));
		Assert.DoesNotContain("MaidPanel", p.Do("tap BtnMaidClose"));
		Assert.Equal("", p.Load<string>("FirstFormFlg"));
	}

	[Fact]
	public void BossNoticePaysItsRewardThenAFacilityNoticeFollows()
	{
		using Play p = Home();
		p.Save("FirstFormFlg", "Q01S01");
		// The Q01 notice pays at once: mana reaches 150, food 400, and ItemList slot 13 becomes
		// 50. The S01 facility notice follows when it closes.
		Shows(p.Start(), "QuestPanel/name1: Manastone × 50", "QuestPanel/name2: Food × 100", "FoodPanel/FoodText: 400");
		Assert.Equal(150, p.Load<int>("mana"));
		Assert.Equal(400, p.Load<int>("food"));
		Assert.Equal(50, p.Load<List<int>>("ItemList")[13]);
		Assert.Contains("FacilityPanel/Text: A forest of grace", p.Do("tap BtnMaidClose"));
	}

	[Fact]
	public void EndOfTheDayRefusesWhenFoodIsShortElseStartsTheDayEnd()
	{
		using (Play p = Home())
		{
			p.Save("food", 4).Start();
			// With 4 food against the 5 required, Yes keeps the home scene and food stays 4.
			Shows(p.Do("tap BtnEndConf"), "MsgText: There is not enough / food required for the quest.", "FoodText: Required food : 5");
			Assert.Contains("== Guild_Home", p.Do("tap BtnEndConfYes", "wait 1"));
			Assert.DoesNotContain("EndConfPanel", p.Do("tap BtnEndConfNo"));
			Assert.Equal(4, p.Load<int>("food"));
		}
		using (Play p = Home())
		{
			// The default 300 food is enough, so Yes loads DayEndForm.
			p.Start();
			Assert.Contains("MsgText: Do you want to finish the day?", p.Do("tap BtnEndConf"));
			Assert.Contains("== DayEndForm", p.Do("tap BtnEndConfYes"));
		}
	}

	[Fact]
	public void BarLoadsEachScreenAndDisablesTheCurrentOne()
	{
		using Play p = Home();
		p.Start();
		// Program.Do reports that the current screen's own bar button can't be clicked. Each tab
		// loads its scene and disables its button, numbered 1 to 5.
		Assert.Contains("can't be clicked", Program.Do("click /Canvas/BtnPanel/Button1"));
		foreach ((string tab, string scene, int button) in new[] { ("BtnQuest", "QuestForm", 2), ("BtnBar", "BarForm", 3), ("BtnShop", "ShopForm", 4), ("BtnSystem", "SystemForm", 5) })
		{
			Assert.Contains("== " + scene, p.Do("tap " + tab));
			Assert.Contains("can't be clicked", Program.Do("click /Canvas/BtnPanel/Button" + button));
		}
		Assert.Contains("== Guild_Home", p.Do("click /Canvas/BtnPanel/Button1"));
		// The day-end sets eventName after a boss; Home then leads into the story.
		p.Do("tap BtnQuest");
		GameObject.Find("DataStorage").GetComponent<DataStorage>().eventName = "Quest01";
		Assert.Contains("== EventForm", p.Do("tap BtnHome"));
	}

	[Fact]
	public void BackKeyAsksToQuitOnTheHomeInTheDeviceLanguage()
	{
		using Play p = Home("ja_JP.UTF-8");
		p.Start();
		Assert.Contains("EscapePanel/Window/MsgText: ゲームを終了しますか？", p.Do("back"));
		Assert.DoesNotContain("EscapePanel", p.Do("tap ButtonController.BtnEscapeNo"));
		p.Do("back");
		// Yes ends the app, which the harness shows as "(ended)".
		Assert.Contains("== Guild_Home (ended)", p.Do("tap ButtonController.BtnEscapeYes"));
	}

	[Fact]
	public void BackKeyReturnsHomeFromAFacilityAndToTheMenuFromEveryShop()
	{
		using Play p = Home();
		p.Start();
		// Back from a facility such as the member screen returns home, and back from either shop
		// sub-screen returns to ShopForm.
		Assert.Contains("== Guild_Home", p.Do("tap BtnMember", "back"));
		foreach (string shop in new[] { "BtnShopPawn", "BtnShopKaji" })
			Assert.Contains("== ShopForm", p.Do("tap BtnShop", "tap " + shop, "back"));
	}
}
