/*
 * Drives the guild's four shops end to end through the Play harness: each test seeds a save with
 * Guild, starts the game, issues tap, click, set and wait commands, then checks both the rendered
 * screen text and the values written back to the save. Member serialises a MemberData to the JSON
 * string stored per member, and Saved reads it back, so assertions see what the game persisted
 * rather than only what it drew. Every save value is written before Start is called.
 */
using System.Collections.Generic;
using StrongestGuildClass;
using UnityEngine;
using Xunit;

/// The blacksmith, the pawn shop, the exchange shop and the rebirth shop.
public class ShopWorksTests
{
	const string Kaji = "/Canvas/KajiList/Scroll View/Viewport/Content/";
	const string Pawn = "/Canvas/PawnList/Scroll View/Viewport/Content/";
	const string Tensei = "/Canvas/TenseiList/Scroll View/Viewport/Content/";

	/// <summary>
	/// Only these fields are set; everything else keeps MemberData's own initial values. HP 1500
	/// and ATK 300 are the figures the rebirth test cuts to 20%.
	/// </summary>
	static string Member(string name, int job, int level, int weapon = 1, int tensei = 0, int skill1 = 0, int sLv1 = 0)
	{
		return JsonUtility.ToJson(new MemberData { name = name, job = job, level = level, weapon = weapon, tensei = tensei,
			skill1 = skill1, sLv1 = sLv1, rank = 1, hp = 1500, atk = 300, spd = 120 });
	}

	/// A guild at home with three members (Taro the master at 95, Ken a warrior at 40 with a weapon at 3,
	/// Mia a wizard at 92 reborn once), metals, collection items and reincarnation stones.
	static Play Guild(int money = 5000, int mana = 60, int stones = 1, int questMax = 15, int training = 1)
	{
		Play p = new Play();
		// ItemList holds one count per item index across 116 slots. Index 16 is the metal the
		// blacksmith draws down, from 30 to 15 in the first test.
		List<int> items = new List<int>(new int[116]);
		items[15] = stones; items[16] = 30; items[30] = 10; items[31] = 4; items[37] = 5; items[45] = 2; items[79] = 1;
		p.Save("eventName", "").Save("HelpFlg", "").Save("money", money).Save("mana", mana)
			.Save("QuestListMax", questMax).Save("TrainingRoom", training).Save("ItemList", items)
			.Save("Guild_Member_ID", new List<int> { 0, 1, 2 }).Save("Guild_Member_State", new List<int> { 0, 0, 0 })
			.Save("MemberData0", Member("Taro", 0, 95)).Save("MemberData1", Member("Ken", 2, 40, weapon: 3))
			.Save("MemberData2", Member("Mia", 5, 92, tensei: 1, skill1: 1, sLv1: 20));
		p.Start();
		return p;
	}

	static MemberData Saved(Play p, int id) { return JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData" + id)); }

	[Fact]
	public void BlacksmithRaisesWeaponAndArmorForMetalsAndMoney()
	{
		using Play p = Guild();
		// Ken's row shows his weapon at Lv3, from the seeded weapon: 3.
		Assert.Contains(Kaji + "CharaNode01/Equip1/Text: Lv3", p.Do("tap BtnShopKaji"));
		p.Do("click " + Kaji + "CharaNode00");
		Assert.Contains("BtnWeapon/ItemName1:  Iron × 5", p.Screen);
		Assert.Contains("BtnWeapon/ItemName2: 400", p.Screen);
		// Accepting 0 upgrades the weapon, and the wait lets the effect finish before the money
		// labels are read.
		p.Do("tap BtnConfAccept 0", "wait 1");
		// The popup shows what was paid, not the next level's 1,200.
		Assert.Contains("MoneyPanel/PopAddText(Clone)/Text: -400", p.Screen);
		Assert.Contains("MoneyPanel/MoneyText: 4,600", p.Screen);
		Assert.Contains("BtnWeapon/ItemName3: 1,200", p.Screen);
		// Closing the dialog while the effect runs leaves no error behind, and no other member's panel opens until it ends.
		p.Do("tap BtnConfAccept 1", "tap BtnConfClose", "click " + Kaji + "CharaNode01");
		Assert.DoesNotContain("BtnWeapon/Icon/Text", p.Screen);
		p.Do("wait 2");
		Assert.Contains(Kaji + "CharaNode00/Equip2/Text: Lv2", p.Screen);
		// Both started at 1, so one step each gives 2. Money fell 5000 → 4600 → 4000, so the armor
		// step took 600, and the metal fell by 15 across the two steps.
		Assert.Equal((2, 2), (Saved(p, 0).weapon, Saved(p, 0).armor));
		Assert.Equal(4000, p.Load<int>("money"));
		Assert.Equal(15, p.Load<List<int>>("ItemList")[16]);
		// Once the effect ends, Ken's panel opens and shows Lv4, one above his saved weapon level
		// of 3.
		Assert.Contains("BtnWeapon/Icon/Text: Lv4", p.Do("click " + Kaji + "CharaNode01"));
	}

	[Fact]
	public void BlacksmithRefusesAtItsOwnLevelAndWhenMoneyIsShort()
	{
		using Play p = Guild(money: 500);
		// BtnSelectConf 1 opens Ken's panel without clicking his row. With 500 in hand his weapon
		// stays at 3.
		p.Do("tap BtnShopKaji", "tap BtnSelectConf 1", "tap BtnConfAccept 0", "wait 3");
		Assert.Equal(3, Saved(p, 1).weapon);
		// Armor from 1 is refused too, and neither the label nor the saved money moves.
		p.Do("tap BtnConfAccept 1", "wait 3");
		Assert.Equal(1, Saved(p, 1).armor);
		Assert.Contains("MoneyPanel/MoneyText: 500", p.Screen);
		Assert.Equal(500, p.Load<int>("money"));
	}

	[Fact]
	public void PawnShopSortsTicksAndSellsTheTickedItems()
	{
		using Play p = Guild();
		p.Do("tap BtnShopPawn", "set /Canvas/PawnList/DbSort 2");
		string s = p.Screen;
		// Sort 2 orders rows by held count ascending: 079 (1) before 045 (2), and 037 (5) before
		// 030 (10).
		Assert.True(s.IndexOf(Pawn + "PawnNode079") < s.IndexOf(Pawn + "PawnNode045") && s.IndexOf(Pawn + "PawnNode037") < s.IndexOf(Pawn + "PawnNode030"));
		// The sort-flag toggle reverses that order, so 030 with 10 now leads 079 with 1.
		s = p.Do("tap BtnSortFlg");
		Assert.True(s.IndexOf(Pawn + "PawnNode030") < s.IndexOf(Pawn + "PawnNode079"));
		// Ticking an unticked row finds its hidden check mark; a second tap unticks it.
		p.Do("tap BtnSelectNode 31", "click " + Pawn + "PawnNode045", "tap BtnSelectNode 79", "tap BtnSelectNode 79", "tap BtnSellConf");
		// 31 (4 held) and 45 (2 held) are ticked, while 79 is ticked then unticked, so the count
		// is 4 + 2 = 6.
		Assert.Contains("ItemCnt: Item count : 6", p.Screen);
		Assert.Contains("Window/Price: 40", p.Screen);
		p.Do("tap BtnSellAccept");
		Assert.Contains("MoneyPanel/PopAddText(Clone)/Text: +40", p.Screen);
		// A row whose stock is sold out disappears, while 79, left unticked, keeps its single
		// item.
		Assert.DoesNotContain(Pawn + "PawnNode031", p.Screen);
		Assert.Equal(5040, p.Load<int>("money"));
		List<int> items = p.Load<List<int>>("ItemList");
		Assert.Equal((0, 0, 1), (items[31], items[45], items[79]));
		// The chosen sort order is kept in PlayerPrefs rather than in the save.
		Assert.Equal(2, PlayerPrefs.GetInt("pawnSortNo"));
	}

	[Fact]
	public void ExchangeShopSellsItemsForMana()
	{
		using Play p = Guild();
		// BtnPlus brings item 13's count to 2 before the ten are added.
		p.Do("tap BtnShopExchange", "tap BtnItemSelect 13", "tap BtnPlus", "tap BtnPlus10");
		// Ten more fit in 60 mana at 5 each: 2 + 10 = 12.
		Assert.Contains("BtnCnt/CntText: 12", p.Screen);
		Assert.Contains("BtnCnt/CntText: 11", p.Do("tap BtnMinus"));
		// PlusMax jumps to the most 60 mana buys at 5 each.
		Assert.Contains("BtnCnt/CntText: 12", p.Do("tap BtnPlusMax"));
		p.Do("tap BtnInputCnt", "set /Canvas/InputPanel/Window/InputField 4", "tap BtnInputCntAccept");
		// Typing 4 replaces the count, so the price is 4 × 5 = 20.
		Assert.Contains("Window/Price: 20", p.Screen);
		p.Do("tap BtnItemAccept");
		Assert.Contains("ManaPanel/PopAddText(Clone)/Text: -20", p.Screen);
		Assert.Contains("ItemNode1/Icon/Text: 4", p.Screen);
		// 60 − 20 leaves 40 mana, and item 13 goes from 0 to 4.
		Assert.Equal(40, p.Load<int>("mana"));
		Assert.Equal(4, p.Load<List<int>>("ItemList")[13]);
	}

	[Fact]
	public void ExchangeShopKeepsLockedItemsShutAndCountsWithinMana()
	{
		using Play p = Guild(mana: 30, questMax: 1, training: 0);
		p.Do("tap BtnShopExchange");
		// With QuestListMax 1 and no training room, items 14, 10 and 15 open no confirmation when
		// tapped.
		foreach (int item in new[] { 14, 10, 15 })
			Assert.DoesNotContain("ConfPanel/Window/MsgTitle", p.Do("tap BtnItemSelect " + item));
		p.Do("tap BtnItemSelect 13", "tap BtnInputCnt", "set /Canvas/InputPanel/Window/InputField 99", "tap BtnInputCntAccept");
		// A typed 99 is clamped to 6, the most 30 mana buys at 5 each.
		Assert.Contains("BtnCnt/CntText: 6", p.Screen);
		p.Do("tap BtnPlus", "tap BtnPlus10");
		// At that ceiling both plus buttons leave the count at 6.
		Assert.Contains("BtnCnt/CntText: 6", p.Screen);
	}

	[Fact]
	public void RebirthShopRebornsAMemberForAStone()
	{
		using Play p = Guild();
		p.Do("tap BtnShopReborn");
		// Ken, at level 40, gets no row in the rebirth list, while Mia at 92 does.
		Assert.DoesNotContain(Tensei + "CharaNode01", p.Screen);
		p.Do("click " + Tensei + "CharaNode02");
		Assert.Contains("All status will be 20%", p.Screen);
		p.Do("tap BtnConfAccept");
		// Rebirth sets level to 1 and raises tensei from 1 to 2. Stats are cut to 20%: HP 1500 →
		// 300 and ATK 300 → 60 in the save, although the panel's HP reads 360, above the saved
		// figure.
		Assert.Contains("RebornPanel/Window/Level: Lv:1", p.Screen);
		Assert.Contains("RebornPanel/Window/Tensei: Reincarnation:2", p.Screen);
		Assert.Contains("RebornPanel/Window/Hp: HP : 360", p.Screen);
		// The item panel shows the one stone spent, leaving 0.
		Assert.Contains("/Canvas/ItemPanel/Text: 0", p.Screen);
		// Mia's row is gone once she is reborn.
		Assert.DoesNotContain(Tensei + "CharaNode02", p.Screen);
		MemberData mia = Saved(p, 2);
		Assert.Equal((1, 2, 300, 60), (mia.level, mia.tensei, mia.hp, mia.atk));
		Assert.Equal(0, p.Load<List<int>>("ItemList")[15]);
		Assert.DoesNotContain("RebornPanel", p.Do("tap BtnRebornClose"));
	}

	[Fact]
	public void RebirthShopRefusesWithoutAStone()
	{
		using Play p = Guild(stones: 0);
		// With no stone, the confirmation shows needed versus held as 1 / 0, and accepting does
		// nothing.
		p.Do("tap BtnShopReborn", "tap BtnSelectConf 0", "tap BtnConfAccept");
		Assert.Contains("ConfPanel/Window/Price: 1 / 0", p.Screen);
		Assert.DoesNotContain("RebornPanel", p.Screen);
		Assert.Equal(95, Saved(p, 0).level);
		Assert.DoesNotContain("ConfPanel", p.Do("tap BtnConfClose"));
	}
}
