/*
 * Exercises the training room's four menus (level up, skill arousal, skill effect change and rank
 * up) on a seeded guild. Room writes three members and the counts of items 10, 11 and 12, starts
 * the game and opens the room, so every test begins at the menu list. Each test picks a menu with
 * BtnSelectMenu and a member by row click or BtnSelectConf. It then checks the screen, the member
 * JSON read back by Saved, and the item counts. Colour reads a UI Text's colour so boosted figures
 * can be told apart.
 */
using System.Collections.Generic;
using StrongestGuildClass;
using UnityEngine;
using Xunit;

/// The training room: level up for money, skill training, rank up.
public class TrainingTests
{
	const string Rows = "/Canvas/KunrenList/Scroll View/Viewport/Content/";

	static string Member(string name, int job, int level, int exp, int rank, int skill1 = 0, int sLv1 = 0)
	{
		// Every member gets the same base HP 100, ATK 50, DEF 40 and SPD 30, plus skill 5 at level
		// 3 in slot 2, so level gains and skill changes are checked against fixed numbers.
		return JsonUtility.ToJson(new MemberData { name = name, job = job, level = level, exp = exp, rank = rank,
			skill1 = skill1, sLv1 = sLv1, skill2 = 5, sLv2 = 3, weapon = 1, armor = 1, hp = 100, atk = 50, def = 40, spd = 30 });
	}

	/// A guild with the training room built: Taro the master (level 5, rank 0), Anna (level 3, rank 1,
	/// an ATK +15% skill in slot 1) and Bob (level 98), and the three potions.
	static Play Room(int money = 1000, int arousal = 2, int effect = 2, int rankUp = 3)
	{
		Play p = new Play();
		List<int> items = new List<int>(new int[116]);
		items[10] = arousal; items[11] = effect; items[12] = rankUp;
		p.Save("eventName", "").Save("HelpFlg", "").Save("money", money).Save("TrainingRoom", 1).Save("ItemList", items)
			.Save("Guild_Member_ID", new List<int> { 0, 1, 2 }).Save("Guild_Member_State", new List<int> { 0, 0, 0 })
			.Save("MemberData0", Member("Taro", 0, 5, 74, 0)).Save("MemberData1", Member("Anna", 1, 3, 32, 1, 2, 15))
			.Save("MemberData2", Member("Bob", 2, 98, 9999999, 3));
		p.Start();
		p.Do("tap BtnTraining");
		return p;
	}

	static MemberData Saved(Play p, int id) { return JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData" + id)); }

	static Color Colour(string path) { return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().color; }

	[Fact]
	public void MenusListTheMembersWithTheirFiguresAndBackRemovesTheRows()
	{
		using Play p = Room();
		Assert.Contains(Rows + "KunrenNode4/Name: Rank up", p.Screen);
		p.Do("tap BtnSelectMenu 1");
		Assert.Contains("/Canvas/KunrenList/ListTitle: Please select a character.", p.Screen);
		// Anna's ATK 50 raised by her +15% slot-1 skill is 57.5, shown as 57 with the fraction
		// dropped.
		Assert.Contains(Rows + "CharaNode01/Atk: ATK : 57", p.Screen);
		Assert.Contains(Rows + "CharaNode02/CharaMask/Level: Lv98", p.Screen);
		// Picking a menu replaces the menu rows with member rows, and going back restores them.
		Assert.DoesNotContain("KunrenNode1", p.Screen);
		p.Do("tap BtnBackMenu");
		Assert.DoesNotContain("CharaNode", p.Screen);
		Assert.Contains(Rows + "KunrenNode1/Name: Level up", p.Screen);
	}

	[Fact]
	public void LevelUpPaysTheExpStillNeededAndSetsTheNextLevelsExp()
	{
		using Play p = Room();
		p.Do("tap BtnSelectMenu 1", "click " + Rows + "CharaNode00");
		// The price equals Taro's stored exp of 74, the exp still needed.
		Assert.Contains("/Canvas/LevelUpPanel/Window/Price: 74", p.Screen);
		p.Do("tap BtnLevelUpAccept");
		Assert.Contains("MoneyPanel/PopAddText(Clone)/Text: -74", p.Screen);
		Assert.Contains("MoneyPanel/MoneyText: 926", p.Screen);
		// After levelling, exp is reset to the next level's need, 98 at level 6.
		Assert.Contains("/Canvas/LevelUpPanel/Window/Exp: Next Lv : 98 Exp", p.Screen);
		Assert.Contains(Rows + "CharaNode00/CharaMask/Level: Lv6", p.Screen);
		MemberData md = Saved(p, 0);
		Assert.Equal((6, 98), (md.level, md.exp));
		// The guild master grows by 12-19 HP, 6-13 ATK, 4-11 DEF and SPD.
		Assert.InRange(md.hp, 112, 119);
		Assert.InRange(md.atk, 56, 63);
		Assert.InRange(md.def, 44, 51);
		Assert.Equal(926, p.Load<int>("money"));
		p.Do("tap BtnLevelUpClose");
		Assert.DoesNotContain("LevelUpPanel", p.Screen);
	}

	[Fact]
	public void LevelUpRefusesWhenMoneyIsShortAndAtLevel99()
	{
		using Play p = Room(money: 9999999);
		// Opening Taro and then Bob leaves Bob's panel the active one.
		p.Do("tap BtnSelectMenu 1", "tap BtnSelectConf 0");
		p.Do("tap BtnSelectConf 2", "tap BtnLevelUpAccept");
		// Bob's price is his stored exp of 9,999,999, which empties the purse and takes him to 99
		// with exp 0.
		Assert.Equal((99, 0), (Saved(p, 2).level, Saved(p, 2).exp));
		// At 99 the price reads 0 and another accept changes nothing.
		Assert.Contains("/Canvas/LevelUpPanel/Window/Price: 0", p.Do("tap BtnLevelUpAccept"));
		Assert.Equal(99, Saved(p, 2).level);
		Assert.Equal(0, p.Load<int>("money"));
		// Short of money: Taro's 74 is more than nothing.
		p.Do("tap BtnSelectConf 0", "tap BtnLevelUpAccept");
		Assert.Equal(5, Saved(p, 0).level);
		Assert.Contains("MoneyPanel/MoneyText: 0", p.Screen);
	}

	[Fact]
	public void SkillArousalSpendsThePotionForANewSkillAndTheCardLosesItsBoost()
	{
		using Play p = Room(arousal: 1);
		// Menu 2 on Anna's slot 1, where the confirmation shows potions needed versus held, 1 / 1.
		p.Do("tap BtnSelectMenu 2", "tap BtnSelectConf 1", "tap BtnSkillConf 1");
		Assert.Contains("/Canvas/SkillConfPanel/Window/Price: 1 / 1", p.Screen);
		// While slot 1 holds the ATK skill, her ATK is drawn cyan.
		Assert.Equal(new Color(0f, 1f, 1f, 1f), Colour(Rows + "CharaNode01/Atk"));
		p.Do("tap BtnSkillConfAccept");
		MemberData md = Saved(p, 1);
		// The new skill differs from the old one and has a level above 0.
		Assert.NotEqual(2, md.skill1);
		Assert.True(md.sLv1 > 0);
		Assert.Equal(0, p.Load<List<int>>("ItemList")[10]);
		// The card no longer shows ATK boosted, and the skill panel counts the potion spent.
		Assert.Contains(Rows + "CharaNode01/Atk: ATK : 50", p.Screen);
		Assert.Equal(Color.white, Colour(Rows + "CharaNode01/Atk"));
		Assert.Contains("/Canvas/SkillPanel/Window/ItemCnt: 0", p.Do("tap BtnSkillConfClose"));
		// Without the potion nothing changes.
		p.Do("tap BtnSkillConf 2", "tap BtnSkillConfAccept");
		Assert.Equal((5, 3), (Saved(p, 1).skill2, Saved(p, 1).sLv2));
		Assert.DoesNotContain("SkillPanel", p.Do("tap BtnSkillConfClose", "tap BtnSkillClose"));
	}

	[Fact]
	public void SkillEffectChangeRerollsTheLevelButKeepsThePotionOnAnEmptySlot()
	{
		using Play p = Room(effect: 1);
		// Slot 3 was never set, so accepting there spends nothing and item 11 stays at 1.
		p.Do("tap BtnSelectMenu 3", "tap BtnSelectConf 1", "tap BtnSkillConf 3", "tap BtnSkillConfAccept");
		Assert.Equal(1, p.Load<List<int>>("ItemList")[11]);
		p.Do("tap BtnSkillConf 1");
		Assert.Contains("/Canvas/SkillConfPanel/Window/SkillEffect: Skill effect range : 1~50", p.Screen);
		p.Do("tap BtnSkillConfAccept");
		MemberData md = Saved(p, 1);
		// The skill kind stays 2, and only its level is redrawn within the shown 1~50.
		Assert.Equal(2, md.skill1);
		Assert.InRange(md.sLv1, 1, 50);
		Assert.Equal(0, p.Load<List<int>>("ItemList")[11]);
		Assert.Contains("/Canvas/SkillPanel/Window/ItemCnt: 0", p.Screen);
	}

	[Fact]
	public void RankUpSpendsAPotionEachTryAndSavesTheRankOnlyOnSuccess()
	{
		using Play p = Room(rankUp: 40);
		p.Do("tap BtnSelectMenu 4", "tap BtnSelectConf 0");
		// Taro's row opens no rank-up confirmation.
		Assert.DoesNotContain("RankConfPanel", p.Screen);
		p.Do("tap BtnSelectConf 1");
		// Anna at rank 1 has a 50% rate, and at rank 2 the shown rate falls to 30%.
		Assert.Contains("/Canvas/RankConfPanel/Window/RateText: Success rate : 50%", p.Screen);
		// Each try spends one potion whether it succeeds or not. The loop stops at the first
		// success, and the test relies on one landing within 40 tries.
		for (int tries = 1; tries <= 40; tries++)
		{
			string s = p.Do("tap BtnRankUpAccept");
			Assert.Equal(40 - tries, p.Load<List<int>>("ItemList")[12]);
			if (s.Contains("MsgTitle: Success!!"))
			{
				Assert.Equal(2, Saved(p, 1).rank);
				Assert.Contains("/Canvas/RankConfPanel/Window/RateText: Success rate : 30%", s);
				break;
			}
			Assert.Contains("/Canvas/ResultPanel/Window/MsgTitle: Failure!!", s);
			Assert.Equal(1, Saved(p, 1).rank);
			Assert.DoesNotContain("ResultPanel", p.Do("tap BtnResultClose"));
		}
		// Rank 2 holds here only if the loop ended on a success.
		Assert.Equal(2, Saved(p, 1).rank);
		Assert.DoesNotContain("RankConfPanel", p.Do("tap BtnResultClose", "tap BtnRankUpClose"));
	}
}
