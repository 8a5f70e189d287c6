/*
 * Opens the quest list on a save with QuestListMax 3 and drives the member selection panel. It
 * checks member states, list rows, the boss, help and the bonus quest. Sending a member writes the
 * quest number, or 100 for the boss, into that member's Guild_Member_State entry. Tapping the same
 * panel again resets it to 0. Panels sit four to a SelectNode row, so member i is at row i / 4,
 * panel i % 4 + 1.
 */
using System.Collections.Generic;
using System.Linq;
using StrongestGuildClass;
using UnityEngine;
using Xunit;

public class QuestTests
{
	const string Rows = "/Canvas/QuestList/Scroll View/Viewport/Content/";
	const string Members = "click /Canvas/ConfPanel/Window/Scroll View/Viewport/Content/SelectNode0";

	/// A save past the story with 'count' members (levels 1..count), QuestListMax 3, at the quest screen.
	static Play Quest(int count, string help = "", params int[] cleared)
	{
		Play p = new Play();
		p.Save("eventName", "").Save("HelpFlg", help).Save("QuestListMax", 3).Save("Max_Member", count);
		// The cleared values fill QuestClearList from quest 1 onward, and the rest of the 23
		// entries are 0.
		p.Save("QuestClearList", cleared.Concat(Enumerable.Repeat(0, 23 - cleared.Length)).ToList());
		p.Save("Guild_Member_ID", Enumerable.Range(0, count).ToList()).Save("Guild_Member_State", Enumerable.Repeat(0, count).ToList());
		for (int i = 0; i < count; i++)
			p.Save("MemberData" + i, JsonUtility.ToJson(new MemberData { charaNo = i + 1, level = i + 1, name = "M" + i }));
		return p;
	}

	[Fact]
	public void ListShowsEachQuestNewestFirstWithItsInformation()
	{
		using Play p = Quest(3, "", 20, 12, 5);
		p.Start();
		string s = p.Do("tap BtnQuest");
		// Rows run newest first, so quest 3 sits above quest 1.
		Assert.True(s.IndexOf(Rows + "QuestNode03/Name: 03.") < s.IndexOf(Rows + "QuestNode01/Name: 01."));
		Assert.Contains(Rows + "QuestNode02/Reward: Reward : 80G", s);
		Assert.Contains(Rows + "QuestNode02/FoodCnt: 10", s);
		Assert.Contains(Rows + "QuestNode02/ProgressBar/Text: Progress : 40%", s);
		Assert.Contains(Rows + "QuestNode01/Join: 0 participants", s);
		// QuestListMax 3 hides the later quests.
		Assert.DoesNotContain("QuestNode5", s);
		s = p.Do("click " + Rows + "QuestNode02/BtnInfo");
		Assert.Contains("/Canvas/QuestInfoPanel/Window/MonsterPanel/Text1: Killer bee", s);
		Assert.Contains("/Canvas/QuestInfoPanel/Window/DropPanel/Text2: Fur", s);
	}

	[Fact]
	public void SendingAMemberSavesItsStateAndRecallingItClearsIt()
	{
		using Play p = Quest(3);
		p.Start();
		p.Do("tap BtnQuest", "click " + Rows + "QuestNode02");
		Assert.Contains("/Canvas/ConfPanel/Window/Scroll View/Viewport/Content/SelectNode00/Panel3/Level: Lv3", p.Screen);
		// Panel2 is member 1, so its state becomes 2. The wait count drops to 2 of 3, and the cost
		// shows quest 2's food of 10.
		string s = p.Do(Members + "0/Panel2", "tap BtnQuestClose");
		Assert.Equal(new List<int> { 0, 2, 0 }, p.Load<List<int>>("Guild_Member_State"));
		Assert.Contains(Rows + "QuestNode02/Join: 1 participants", s);
		Assert.Contains("/Canvas/StatePanel/WaitPanel/WaitText: 2 / 3", s);
		Assert.Contains("/Canvas/StatePanel/CostPanel/CostText: 10", s);
		// Selecting the member again on the same quest recalls it.
		p.Do("tap BtnSelectQuest 2", Members + "0/Panel2");
		Assert.Equal(new List<int> { 0, 0, 0 }, p.Load<List<int>>("Guild_Member_State"));
	}

	[Fact]
	public void BossAppearsAtFullProgressAndTakesAtMostFive()
	{
		using Play p = Quest(6, "", 20, 30, 50);
		// Quest 3's progress of 50 brings its boss out as soon as the list opens.
		p.Start();
		string s = p.Do("tap BtnQuest");
		Assert.Contains("/Canvas/EventPanel/Window/Text: A boss appeared in / Old mine.", s);
		Assert.Contains("/Canvas/ButtonBoss/Text: BOSS", s);
		Assert.Equal(3, p.Load<int>("QuestBossID"));
		p.Do("tap BtnEventClose", "tap BtnSelectQuest 100");
		Assert.Contains("/Canvas/ConfPanel/Window/Reward: Boss Battle", p.Screen);
		// The boss takes five members, so the sixth tap leaves member 5 at 0.
		for (int i = 0; i < 6; i++) p.Do(Members + (i / 4) + "/Panel" + (i % 4 + 1));
		Assert.Equal(new List<int> { 100, 100, 100, 100, 100, 0 }, p.Load<List<int>>("Guild_Member_State"));
		// Five boss members give a cost of 300, or 60 each.
		Assert.Contains("/Canvas/StatePanel/CostPanel/CostText: 300", p.Do("tap BtnQuestClose"));
		// The boss announcement shows only once.
		Assert.DoesNotContain("EventPanel", p.Do("tap BtnHome", "tap BtnQuest"));
	}

	[Fact]
	public void HelpOpensOnceByItselfThenOnItsButton()
	{
		using Play p = Quest(1, "[Quest]");
		p.Start();
		Assert.Contains("/Canvas/HelpPanel/Window/MsgTitle: - Help -", p.Do("tap BtnQuest"));
		// The "[Quest]" help flag is used up on first opening.
		Assert.Equal("", p.Load<string>("HelpFlg"));
		Assert.DoesNotContain("HelpPanel", p.Do("tap BtnHelpClose", "tap BtnHome", "tap BtnQuest"));
		Assert.Contains("/Canvas/HelpPanel/Window/MsgTitle: - Help -", p.Do("tap BtnHelpOpen"));
	}

	/// The bonus quest's information names its group 50's monster and drop, a numbered quest's
	/// information still opens after it, and closing the members counts the bonus row too.
	[Fact]
	public void BonusQuestShowsItsInformationAndCount()
	{
		using Play p = Quest(2);
		// QuestBonusCnt 0 with QuestBonusNo 50 puts bonus row 50 in the list.
		p.Save("QuestBonusCnt", 0).Save("QuestBonusNo", 50);
		p.Start();
		Assert.Contains(Rows + "QuestNode50/Reward: Bonus quest", p.Do("tap BtnQuest"));
		string s = p.Do("tap BtnQuestInfo 50");
		Assert.Contains("/Canvas/QuestInfoPanel/Window/MonsterPanel/Text1: Manastone slime", s);
		Assert.Contains("/Canvas/QuestInfoPanel/Window/DropPanel/Text1: Manastone", s);
		// The bonus quest has no progress bar, unlike quest 1.
		Assert.DoesNotContain("QuestInfoPanel/Window/ProgressBar", s);
		s = p.Do("tap BtnQuestInfoClose", "tap BtnQuestInfo 1");
		Assert.Contains("/Canvas/QuestInfoPanel/Window/ProgressBar/Text: Progress : 0%", s);
		s = p.Do("tap BtnQuestInfoClose", "tap BtnSelectQuest 50", Members + "0/Panel1", "tap BtnQuestClose");
		Assert.Contains(Rows + "QuestNode50/Join: 1 participants", s);
	}
}
