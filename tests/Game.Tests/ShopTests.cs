/*
 * Starts a save past the story at the shop menu and walks through the shops. It covers the menu
 * and its locked reincarnation shop, the building shop's upgrades, and the general store's count
 * controls, limits, and sold-out and locked rows. Money, food and progress come from ES3 keys, but
 * food stock is a PlayerPrefs value. Shown checks that the object at a full path is active in the
 * hierarchy. Sounds counts active shop music objects, which must stay at one across shop screens
 * and go away at home.
 */
using System.Collections.Generic;
using System.Linq;
using StrongestGuildClass;
using UnityEngine;
using Xunit;

public class ShopTests
{
	const string Build = "/Canvas/BuildList/Scroll View/Viewport/Content/";
	const string Items = "/Canvas/ItemList/Scroll View/Viewport/Content/";
	const string Conf = "/Canvas/ConfPanel/Window/";

	/// A save past the opening story, started and taken to the shop menu.
	static Play Shop(int money, int questMax = 1, int bossMax = 0, int food = 500, int foodStock = 300)
	{
		Play p = new Play();
		p.Save("eventName", "").Save("HelpFlg", "").Save("money", money).Save("food", food)
			.Save("QuestListMax", questMax).Save("QuestBossMax", bossMax)
			.Save("MemberData0", JsonUtility.ToJson(new MemberData { name = "Taro" }));
		// Food stock is read from PlayerPrefs, so it is set and flushed there instead of through
		// Save.
		PlayerPrefs.SetInt("FoodStock", foodStock);
		PlayerPrefs.Save();
		p.Start();
		p.Do("tap BtnShop");
		return p;
	}

	static bool Shown(string path) { return Engine.SceneObjects().Any(g => g.activeInHierarchy && Engine.PathOf(g) == path); }

	static int Sounds() { return Engine.SceneObjects().Count(g => g.name == "ShopSound" && g.activeInHierarchy); }

	[Fact]
	public void ShopMenuListsTheShopsOpensThemAndCarriesTheMusic()
	{
		using (Play p = Shop(1000))
		{
			Assert.Contains("/Canvas/PlacePanel/Text: Store", p.Screen);
			Assert.Contains("ShopNode1/Name: Building shop", p.Screen);
			Assert.Contains("ShopNode6/Name: Reincarnation shop", p.Screen);
			// With QuestListMax 1 the reincarnation row is masked, and its button stays on the
			// menu.
			Assert.True(Shown("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode6/Mask"));
			Assert.Contains("== ShopForm", p.Do("tap BtnShopReborn"));
			// Moving between shop screens keeps a single music object.
			Assert.Equal(1, Sounds());
			Assert.Contains("== ShopBuildForm", p.Do("tap BtnShopBuild"));
			Assert.Equal(1, Sounds());
			Assert.Contains("== ShopForm", p.Do("tap BtnShop"));
			Assert.Equal(1, Sounds());
			foreach (string shop in new[] { "General", "Kaji", "Pawn", "Exchange" })
			{
				Assert.Contains("== Shop" + shop + "Form", p.Do("tap BtnShop" + shop));
				p.Do("tap BtnShop");
			}
			Assert.Contains("== Guild_Home", p.Do("tap BtnHome"));
			// The music object goes away at the guild home.
			Assert.Equal(0, Sounds());
		}
		using Play q = Shop(1000, 15);
		// QuestListMax 15 unmasks the reincarnation shop.
		Assert.False(Shown("/Canvas/ShopList/Scroll View/Viewport/Content/ShopNode6/Mask"));
		Assert.Contains("== ShopRebornForm", q.Do("tap BtnShopReborn"));
	}

	[Fact]
	public void BuildingShopSellsEachUpgradeAndQueuesItsNotice()
	{
		using Play p = Shop(2000000, 19);
		// QuestListMax 19 unlocks every building row, and the money covers every purchase.
		p.Do("tap BtnShopBuild");
		Assert.Contains(Build + "BuildNode1/Name: Guild dormitory Lv2", p.Screen);
		Assert.Contains(Build + "BuildNode2/Price: 16,000", p.Screen);
		Assert.False(Shown(Build + "BuildNode3/Mask"));
		Assert.Contains(Conf + "MsgTitle: - Guild dormitory Lv2 -", p.Do("tap BtnBuildSelect 1"));
		Assert.Contains(Conf + "Price: 3,000", p.Screen);
		// Buying the dormitory closes the panel, raises Max_Member to 4 and reprices the row at
		// 8,000 for the next level.
		p.Do("tap BtnBuildAccept");
		Assert.Contains("MoneyText: 1,997,000", p.Screen);
		Assert.Contains(Build + "BuildNode1/Price: 8,000", p.Screen);
		Assert.False(Shown("/Canvas/ConfPanel"));
		Assert.Equal(2, p.Load<int>("DormitoryLevel"));
		Assert.Equal(4, p.Load<int>("Max_Member"));
		for (int i = 2; i <= 5; i++) p.Do("tap BtnBuildSelect " + i, "tap BtnBuildAccept");
		Assert.Equal(4, p.Load<int>("BlacksmithLevel"));
		Assert.All(new[] { "TrainingRoom", "GuildShopLevel", "LuckyStatue" }, k => Assert.Equal(1, p.Load<int>(k)));
		// Three of the buildings queue notices in FirstFormFlg, which the home shows after a
		// second.
		Assert.Equal("S04S03S05", p.Load<string>("FirstFormFlg"));
		Assert.Equal(1997000 - 16000 - 150000 - 500000 - 1000000, p.Load<int>("money"));
		// Row 3 can be bought once and leaves the list afterwards.
		Assert.DoesNotContain(Build + "BuildNode3/Name", p.Screen);
		Assert.Contains("A training room has been added", p.Do("tap BtnHome", "wait 1"));
		Assert.Contains("/Canvas/BtnGuildShop/Text: Guild shop", p.Screen);
	}

	[Fact]
	public void BuildingShopRefusesShortMoneyAndLockedRows()
	{
		using Play p = Shop(2000, 5);
		// 2,000 is short of the 3,000 dormitory price, and QuestListMax 5 keeps row 3 masked.
		p.Do("tap BtnShopBuild");
		Assert.True(Shown(Build + "BuildNode3/Mask"));
		// A masked row does not open its panel.
		Assert.DoesNotContain(Conf + "MsgTitle", p.Do("tap BtnBuildSelect 3"));
		// Accepting with too little money leaves the panel open, the money unchanged and no
		// DormitoryLevel saved.
		p.Do("tap BtnBuildSelect 1", "tap BtnBuildAccept");
		Assert.Contains(Conf + "MsgTitle: - Guild dormitory Lv2 -", p.Screen);
		Assert.Contains("MoneyText: 2,000", p.Screen);
		Assert.False(ES3.KeyExists("DormitoryLevel"));
		Assert.DoesNotContain(Conf + "MsgTitle", p.Do("tap BtnBuildClose"));
	}

	[Fact]
	public void GeneralStoreCountsAndSellsFoodAndItems()
	{
		using Play p = Shop(1000);
		p.Do("tap BtnShopGeneral");
		Assert.Contains(Items + "FoodNode/Name: Food [Stock:300]", p.Screen);
		Assert.Contains(Items + "ItemNode5/Price: 7,777", p.Screen);
		// Food is item 200. The count starts at 1, so +1 and +10 give 12.
		p.Do("tap BtnItemSelect 200", "tap BtnPlus", "tap BtnPlus10");
		Assert.Contains(Conf + "BtnCnt/CntText: 12", p.Screen);
		Assert.Contains(Conf + "BtnCnt/CntText: 11", p.Do("tap BtnMinus"));
		// The maximum is bounded by money: 1,000 buys 100 food at 10 each.
		Assert.Contains(Conf + "Price: 1,000", p.Do("tap BtnPlusMax"));
		// A typed 7 costs 70, comes out of the 300 stock and adds to the 500 food.
		p.Do("tap BtnInputCnt", "set /Canvas/InputPanel/Window/InputField 7", "tap BtnInputCntAccept");
		Assert.Contains(Conf + "Price: 70", p.Screen);
		p.Do("tap BtnItemAccept");
		Assert.Contains(Items + "FoodNode/Name: Food [Stock:293]", p.Screen);
		Assert.Equal(507, p.Load<int>("food"));
		Assert.Contains("FoodPanel/FoodText: 507", p.Screen);
		// The count starts at 1, so one plus buys 2 of item 1 for 120.
		p.Do("tap BtnItemSelect 1", "tap BtnPlus", "tap BtnItemAccept");
		Assert.Contains(Items + "ItemNode1/Icon/Text: 2", p.Screen);
		Assert.Equal(2, p.Load<List<int>>("ItemList")[1]);
		Assert.Equal(1000 - 70 - 120, p.Load<int>("money"));
	}

	[Fact]
	public void GeneralStoreKeepsCountsWithinMoneyStockAndCaps()
	{
		using (Play p = Shop(100))
		{
			// With 100 money the food count is capped at 10.
			p.Do("tap BtnShopGeneral", "tap BtnItemSelect 200", "tap BtnPlus10");
			Assert.Contains(Conf + "BtnCnt/CntText: 10", p.Screen);
			// Non-numeric input falls back to 1, and 500 is cut to the cap of 10.
			p.Do("tap BtnInputCnt", "set /Canvas/InputPanel/Window/InputField x", "tap BtnInputCntAccept");
			Assert.Contains(Conf + "BtnCnt/CntText: 1", p.Screen);
			p.Do("tap BtnInputCnt", "set /Canvas/InputPanel/Window/InputField 500", "tap BtnInputCntAccept");
			Assert.Contains(Conf + "BtnCnt/CntText: 10", p.Screen);
			// Selecting item 3 and accepting leaves money at 100.
			p.Do("tap BtnItemSelect 3", "tap BtnItemAccept");
			Assert.Equal(100, p.Load<int>("money"));
		}
		using Play q = Shop(1000, food: 9999990);
		// With 9,999,990 food the count stops at 9, which brings food to 9,999,999.
		q.Do("tap BtnShopGeneral", "tap BtnItemSelect 200", "tap BtnPlus", "tap BtnPlus10", "tap BtnPlus");
		Assert.Contains(Conf + "BtnCnt/CntText: 9", q.Screen);
	}

	[Fact]
	public void GeneralStoreSellsTheLastFoodStockAndLocksTheSeeds()
	{
		using (Play p = Shop(1000, foodStock: 5))
		{
			// The maximum is also bounded by stock: 5 food for 50 leaves the row sold out and
			// unselectable.
			p.Do("tap BtnShopGeneral", "tap BtnItemSelect 200", "tap BtnPlusMax", "tap BtnItemAccept");
			Assert.Contains(Items + "FoodNode/Mask/Text: Sold Out", p.Screen);
			Assert.Equal(950, p.Load<int>("money"));
			Assert.DoesNotContain(Conf + "MsgTitle", p.Do("tap BtnItemSelect 200"));
			// With no boss beaten, the seed rows are masked and item 22 cannot be selected.
			Assert.True(Shown(Items + "ItemNode6/Mask"));
			Assert.DoesNotContain(Conf + "MsgTitle", p.Do("tap BtnItemSelect 22"));
		}
		using Play q = Shop(1000, 4, 3);
		// QuestBossMax 3 unmasks row 8, which opens item 26.
		q.Do("tap BtnShopGeneral");
		Assert.False(Shown(Items + "ItemNode8/Mask"));
		Assert.Contains(Conf + "MsgTitle: - Rare ore seed -", q.Do("tap BtnItemSelect 26"));
	}
}
