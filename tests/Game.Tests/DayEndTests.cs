/*
 * Checks the end of the day from the guild home. Each test writes a save through Guild, starts the
 * game and confirms the day's end with EndDay, then reads saved keys back with Load and Member or
 * checks the screen text. Guild gives member i the id i and the state at states[i]. The states
 * used here are quest numbers 1 and 2, 50 for the bonus quest and 100 for the boss, with 0 for
 * anyone at home. Stories queued by a boss win play when home is tapped, and StoryToHome taps
 * through them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StrongestGuildClass;
using UnityEngine;
using Xunit;

/// The day-end (DayEndForm), run from the guild home of a prepared save. Parties are strong
/// enough to one-hit everything first, or weak enough to fall at the first blow.
public class DayEndTests
{
	/// <summary>
	/// Every member is rank 1 and job 1 and is named after its HP. exp is the EXP still needed for
	/// the next level, as the five-member trace of 8 needed at Lv1 shows.
	/// </summary>
	static MemberData M(int level, int hp, int atk, int def, int spd, int exp = 8)
	{
		return new MemberData { level = level, exp = exp, rank = 1, job = 1, name = "M" + hp, hp = hp, atk = atk, def = def, spd = spd };
	}

	/// <summary>
	/// A million on every stat lets this member act first and end each fight in one blow. Pass exp
	/// 1 to force a level-up after a win, or a huge exp to block one.
	/// </summary>
	static MemberData Strong(int level = 5, int exp = 8) { return M(level, 1000000, 1000000, 1000000, 1000000, exp); }

	/// <summary>
	/// Empty eventName and HelpFlg keep the start from opening a story or a help panel, so play
	/// begins at the guild home. states needs one entry per member, since it is saved as given.
	/// </summary>
	static Play Guild(int[] states, params MemberData[] members)
	{
		Play p = new Play().Save("eventName", "").Save("HelpFlg", "").Save("food", 10000).Save("Total_Day", 5)
			.Save("Guild_Member_ID", Enumerable.Range(0, members.Length).ToList()).Save("Guild_Member_State", states.ToList());
		// Members are stored as JSON under MemberData plus their id, the same keys that Member
		// reads back.
		for (int i = 0; i < members.Length; i++) p.Save("MemberData" + i, JsonUtility.ToJson(members[i]));
		return p;
	}

	/// <summary>
	/// Returns the screen right after the confirmation, which carries the day's result text.
	/// </summary>
	static string EndDay(Play p)
	{
		p.Start();
		return p.Do("tap BtnEndConf", "tap BtnEndConfYes");
	}

	static MemberData Member(Play p, int id) { return JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData" + id)); }

	static void StoryToHome(Play p)
	{
		// Stops after at most 30 taps, so a story that never reaches home cannot hang the test;
		// the asserts that follow then fail.
		for (int i = 0; i < 30 && !p.Screen.Contains("== Guild_Home"); i++) p.Do("tap BtnTextWin");
	}

	[Fact]
	public void ADayWithNobodySentAdvancesTheDayAndHomeShowsTheForest()
	{
		using Play p = Guild(new[] { 0 }, Strong()).Save("Total_Day", 1);
		// Total_Day goes from 1 to 2, and with nobody out no food is used.
		Assert.Contains("Elapsed days : 2 / Consumed food : 0", EndDay(p));
		Assert.Equal(10000, p.Load<int>("food"));
		p.Do("tap BtnHome");
		Assert.Contains("A forest of grace", p.Screen);
		Assert.Contains("/Canvas/BtnForest/Text: Forest", p.Screen);
	}

	[Fact]
	public void QuestsOneAndTwoPayGiveExpAndProgressAndAFailurePaysNothing()
	{
		// Quests leave item 1 at 5, while the boss fight below uses one.
		List<int> items = new int[116].ToList();
		items[1] = 5;
		using Play p = Guild(new[] { 1, 2, 2 }, Strong(5, 1), Strong(), M(1, 1, 1, 0, 0)).Save("ItemList", items).Save("QuestListMax", 2);
		// The third member has 1 HP and falls, so quest 2 gets one success and one failure.
		string s = EndDay(p);
		Assert.Contains("Consumed food : 25", s);
		Assert.Contains("Town road Success!! / Defeated : 3", s);
		Assert.Contains("Sheep farm Success!! / Defeated : 3", s);
		Assert.Contains("Sheep farm Failure!! / Defeated : 0 / EXP : 0", s);
		Assert.Equal(9975, p.Load<int>("food"));
		// Only the two successes pay. The lucky test shows quest 1 paying 50 (100 doubled), and
		// the quest list shows 80G for quest 2, so the total is 130.
		Assert.Equal(130, p.Load<int>("money"));
		Assert.Equal(130, p.Load<int>("Total_Reward"));
		Assert.Equal(6, p.Load<int>("Total_Monster"));
		Assert.Equal(6, p.Load<int>("Total_Day"));
		// Quest 2 gets one progress step from its success despite the failure beside it.
		Assert.Equal(new[] { 1, 1 }, p.Load<List<int>>("QuestClearList").Take(2));
		// Member 0 needed 1 EXP, so the win takes it from Lv5 to Lv6.
		Assert.Equal(6, Member(p, 0).level);
		// Quest states stay set after the day, while boss and bonus states return to 0.
		Assert.Equal(new List<int> { 1, 2, 2 }, p.Load<List<int>>("Guild_Member_State"));
		Assert.Equal(5, p.Load<List<int>>("ItemList")[1]);
	}

	[Fact]
	public void BossOneWinLeadsToItsStoryAndTheHomePaysTheReward()
	{
		List<int> items = new int[116].ToList();
		items[1] = 5;
		// Slower than the wolf: its first bite (55) leaves 15 of 70 HP, a herb heals, one blow wins.
		using Play p = Guild(new[] { 100 }, M(1, 70, 300, 0, 0)).Save("QuestBossID", 1).Save("ItemList", items);
		Assert.Contains("Boss : Wolf Success!!", EndDay(p));
		// A win on boss 1 opens quest 2 and clears QuestBossID so no boss is waiting.
		Assert.Equal(1, p.Load<int>("QuestBossMax"));
		Assert.Equal(2, p.Load<int>("QuestListMax"));
		Assert.Equal(0, p.Load<int>("QuestBossID"));
		Assert.Equal("Q01", p.Load<string>("FirstFormFlg"));
		Assert.Equal("Quest01", p.Load<string>("eventName"));
		Assert.Equal(4, p.Load<List<int>>("ItemList")[1]);
		// The queued story runs first when home is tapped, and its reward is paid only after the
		// story ends.
		Assert.Contains("== EventForm", p.Do("tap BtnHome"));
		StoryToHome(p);
		Assert.Contains("Manastone × 50", p.Screen);
		Assert.Equal(150, p.Load<int>("mana"));
		Assert.Equal("", p.Load<string>("eventName"));
	}

	[Fact]
	public void BossThreeWinQueuesTheMineAndABossLossChangesNoProgress()
	{
		using (Play p = Guild(new[] { 100 }, Strong()).Save("QuestBossID", 3).Save("QuestBossMax", 2).Save("QuestListMax", 3))
		{
			EndDay(p);
			Assert.Equal("Q03S02", p.Load<string>("FirstFormFlg"));
			p.Do("tap BtnHome");
			StoryToHome(p);
			Assert.Contains("/Canvas/BtnMine/Text: Mine", p.Screen);
		}
		// After a loss the boss stays chosen for another try, and the member keeps state 100.
		using (Play p = Guild(new[] { 100 }, M(1, 1, 1, 0, 0)).Save("QuestBossID", 1))
		{
			Assert.Contains("Boss : Wolf Failure!!", EndDay(p));
			Assert.Equal(1, p.Load<int>("QuestBossID"));
			Assert.Equal(0, p.Load<int>("QuestBossMax"));
			Assert.Equal(1, p.Load<int>("QuestListMax"));
			Assert.Equal("", p.Load<string>("eventName"));
			Assert.Equal(new List<int> { 100 }, p.Load<List<int>>("Guild_Member_State"));
		}
	}

	[Fact]
	public void TheBonusQuestAppearsAfterItsKillsAndItsDropsAreLostOnFailure()
	{
		// A count of 2 with three kills in the day reaches 0, which brings up the notice at home.
		using (Play p = Guild(new[] { 1 }, Strong()).Save("QuestBonusCnt", 2))
		{
			EndDay(p);
			Assert.Equal(0, p.Load<int>("QuestBonusCnt"));
			Assert.Contains("A bonus quest has / appeared in the quest guild.", p.Do("tap BtnHome"));
		}
		// The second member kills two slimes (two blows each, one bite of 56 between) and falls to the third.
		using (Play p = Guild(new[] { 50, 50 }, Strong(), M(1, 120, 74, 0, 60)).Save("QuestBonusCnt", 0))
		{
			string s = EndDay(p);
			// Only the winner's drops count. The failed member's pick-ups are lost, and mana ends
			// at 103.
			Assert.Contains("Manastone slime Success!! / Defeated : 3", s);
			Assert.Contains("Manastone slime Failure!! / Defeated : 2 / EXP : 2 / All items picked up are lost.", s);
			Assert.Equal(103, p.Load<int>("mana"));
			Assert.Equal(51, p.Load<int>("QuestBonusNo"));
			Assert.Equal(100, p.Load<int>("QuestBonusCnt"));
			Assert.Equal(new List<int> { 0, 0 }, p.Load<List<int>>("Guild_Member_State"));
		}
	}

	/// <summary>
	/// A huge exp keeps the member from levelling, and LuckyFlg 7 doubles gold and EXP for this day
	/// only.
	/// </summary>
	[Fact]
	public void LuckyWishesDoubleGoldAndExpForOneDay()
	{
		using Play p = Guild(new[] { 1 }, Strong(98, 99999999)).Save("LuckyFlg", 7);
		// Three kills of 1 or 2 EXP, doubled.
		Assert.Matches("EXP : (6|8|10|12) / Reward : 100G", EndDay(p));
		Assert.Equal(100, p.Load<int>("money"));
		Assert.Equal(0, p.Load<int>("LuckyFlg"));
	}

	[Fact]
	public void AFiveMemberBossPartyAllGainExpAndLevelsStopAt99()
	{
		using Play p = Guild(new[] { 100, 100, 100, 100, 100 }, Strong(1), Strong(98, 1), Strong(99, 0), Strong(), Strong()).Save("QuestBossID", 1);
		// Members 1 and 2 start at Lv98 with 1 EXP to go and at Lv99, to show the cap. Levelling
		// lifts member 0's HP above the starting million.
		EndDay(p);
		// 60 EXP from 8 needed at Lv1: Lv2 (17), Lv3 (32), Lv4 with 47 to go.
		Assert.Equal((4, 47), (Member(p, 0).level, Member(p, 0).exp));
		Assert.True(Member(p, 0).hp > 1000000);
		// The Lv98 member gains one level, and its leftover EXP is zeroed at the cap.
		Assert.Equal((99, 0), (Member(p, 1).level, Member(p, 1).exp));
		Assert.Equal((99, 0), (Member(p, 2).level, Member(p, 2).exp));
		Assert.All(Enumerable.Range(3, 2), i => Assert.Equal(6, Member(p, i).level));
		Assert.All(p.Load<List<int>>("Guild_Member_State"), s => Assert.Equal(0, s));
		Assert.Equal(1, p.Load<int>("Total_Monster"));
	}

	[Fact]
	public void OnlyTheSevenStoryBossesQueueAStory()
	{
		// These are the bosses whose win queues a story, named Quest plus the boss's two-digit
		// number.
		int[] stories = { 1, 2, 3, 6, 12, 18, 23 };
		for (int b = 1; b <= 23; b++)
		{
			using Play p = Guild(new[] { 100 }, Strong()).Save("QuestBossID", b);
			EndDay(p);
			Assert.Equal(stories.Contains(b) ? "Quest" + b.ToString("00") : "", p.Load<string>("eventName"));
			// Each win opens the next quest, up to 23, and QuestBossMax records the boss number.
			Assert.Equal(Math.Min(b + 1, 23), p.Load<int>("QuestListMax"));
			Assert.Equal(b, p.Load<int>("QuestBossMax"));
		}
	}
}
