/*
 * Drives the guild shop screen. Shop writes money, shop level and owned items, and can also write
 * shelf contents and a past GuildShopDate, before starting the game and tapping into the shop.
 * ShopItemList and ShopItemCnt are parallel lists with one entry per shelf, holding an item id and
 * its stocked count; id 0 shows as an empty shelf. Tests stock, empty and replenish shelves, sort
 * the picker, buy shelves and check sales made while away. Each test compares the screen against
 * the saved lists and ItemList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GuildShopTests
{
	/// <summary>
	/// Path prefix of the item rows in the shelf picker; Rows cuts its ids at a fixed offset past
	/// it.
	/// </summary>
	const string Content = "/Canvas/ShelfList/Scroll View/Viewport/Content/";

	/// A save with the guild shop built at the given level; items 1 x5, 2 x3, 10 x20 (price 5), 30 x1 owned.
	static Play Shop(int level = 1, int money = 25000, int[] shelves = null, int[] counts = null, int minutesAway = 0)
	{
		List<int> items = new List<int>(new int[116]);
		items[1] = 5; items[2] = 3; items[10] = 20; items[30] = 1;
		Play p = new Play();
		p.Save("eventName", "").Save("money", money).Save("GuildShopLevel", level).Save("ItemList", items);
		// shelves and counts are only saved as a pair, so counts must be given whenever shelves
		// is.
		if (shelves != null) p.Save("ShopItemList", shelves.ToList()).Save("ShopItemCnt", counts.ToList());
		if (minutesAway > 0) p.Pref("GuildShopDate", DateTime.Now.AddMinutes(-minutesAway).ToBinary().ToString());
		p.Start();
		p.Do("tap BtnGuildShop");
		return p;
	}

	/// <summary>
	/// Keeps each row's Name line and takes the three digits after "ItemNode", which is 8
	/// characters past the prefix, giving for example "001,002,010,030" in screen order.
	/// </summary>
	static string Rows(string screen) { return string.Join(",", screen.Split('\n').Where(l => l.Contains("/ItemNode") && l.Contains("/Name:")).Select(l => l.Substring(Content.Length + 8, 3))); }

	[Fact]
	public void StockingPutsTheChosenCountOnTheShelfAndCancelChangesNothing()
	{
		using Play p = Shop();
		Assert.Contains("ShelfNode0/Name: Empty", p.Screen);
		// Picking an item and then closing the count dialog stocks nothing.
		p.Do("tap BtnSelectShelf 0", "click " + Content + "ItemNode010", "tap BtnConfClose");
		Assert.DoesNotContain("/Canvas/ConfPanel/Window/CntText", p.Screen);
		p.Do("click " + Content + "ItemNode010");
		Assert.Contains("/Canvas/ConfPanel/Window/CntText: 1", p.Screen);
		// The count starts at 1; plus, max and minus over the 20 owned end at 19, and the icon
		// shows the 1 unit that would stay owned.
		Assert.Contains("/Canvas/ConfPanel/Window/Icon/Text: 1\n", p.Do("tap BtnPlus", "tap BtnPlusMax", "tap BtnMinus"));
		Assert.Contains("/Canvas/ConfPanel/Window/CntText: 19", p.Screen);
		p.Do("tap BtnConfAccept");
		Assert.Contains("ShelfNode0/Icon/Text: 19", p.Screen);
		Assert.Contains("ShelfNode0/Name: Skill arousal potion", p.Screen);
		Assert.Contains("ShelfNode0/Price: 10", p.Screen);
		Assert.Equal(new List<int> { 10, 0 }, p.Load<List<int>>("ShopItemList"));
		Assert.Equal(new List<int> { 19, 0 }, p.Load<List<int>>("ShopItemCnt"));
		Assert.Equal(1, p.Load<List<int>>("ItemList")[10]);
		// An item already on one shelf is left out of the picker for another shelf, even with 1
		// unit still owned.
		p.Do("tap BtnSelectShelf 1");
		Assert.DoesNotContain("ItemNode010", p.Screen);
		Assert.Contains("Please select a shelf.", p.Do("tap BtnShelfBack"));
		Assert.DoesNotContain("ItemNode", p.Screen);
	}

	[Fact]
	public void SortingReordersTheItemRows()
	{
		using Play p = Shop();
		// The default order is by id ascending and the flag reverses it. Option 2 orders by owned
		// count descending: 20, 5, 3, 1.
		Assert.Equal("001,002,010,030", Rows(p.Do("tap BtnSelectShelf 0")));
		Assert.Equal("030,010,002,001", Rows(p.Do("tap BtnSortFlg")));
		Assert.Equal("010,001,002,030", Rows(p.Do("set /Canvas/ShelfList/DbSort 2")));
		Assert.Contains("DbSort/Label: Number of items owned", p.Screen);
	}

	[Fact]
	public void SalesWhileAwayEarnTwiceThePrice()
	{
		using Play p = Shop(shelves: new[] { 10, 2 }, counts: new[] { 19, 1 }, minutesAway: 90);
		Assert.Contains("/Canvas/SalePanel/Window/Title: Items were sold.", p.Screen);
		Assert.Contains("ItemText/Text: Skill arousal potion × 19 / Healing potion × 1", p.Screen);
		Assert.Contains("/Canvas/SalePanel/Window/Price: 240", p.Screen);
		Assert.Contains("MoneyText: 25,240", p.Screen);
		Assert.Equal(25240, p.Load<int>("money"));
		Assert.Equal(new List<int> { 0, 0 }, p.Load<List<int>>("ShopItemCnt"));
		Assert.DoesNotContain("SalePanel", p.Do("tap SalePanelClose"));
	}

	[Fact]
	public void SalesAreLimitedByTimeAwayAndNothingIsReportedWithEmptyShelves()
	{
		using (Play p = Shop(shelves: new[] { 10, 0 }, counts: new[] { 100, 0 }, minutesAway: 30))
		{
			// After 30 minutes away exactly 30 of the 100 stocked units are sold, leaving 70.
			Assert.Contains("Skill arousal potion × 30", p.Screen);
			Assert.Equal(new List<int> { 70, 0 }, p.Load<List<int>>("ShopItemCnt"));
		}
		using (Play p = Shop(minutesAway: 30))
		{
			// With no shelves stocked, no sale panel appears and money stays at 25,000.
			Assert.DoesNotContain("SalePanel", p.Screen);
			Assert.Contains("MoneyText: 25,000", p.Screen);
		}
	}

	[Fact]
	public void EmptyingReturnsTheStockAndReplenishingTopsUpEveryShelf()
	{
		using Play p = Shop(shelves: new[] { 10, 2 }, counts: new[] { 4, 1 });
		// Replenishing moves every owned unit of each shelf's item onto it: 4 + 20 = 24 and 1 + 3
		// = 4, which leaves item 2 at 0 owned.
		p.Do("tap BtnReplenishAccept");
		Assert.Contains("ShelfNode0/Icon/Text: 24", p.Screen);
		Assert.Contains("ShelfNode1/Icon/Text: 4", p.Screen);
		Assert.Equal(new List<int> { 24, 4 }, p.Load<List<int>>("ShopItemCnt"));
		Assert.Equal(0, p.Load<List<int>>("ItemList")[2]);
		// Emptying shelf 1 returns its 4 units to ItemList and resets its id to 0.
		p.Do("tap BtnSelectShelf 1", "tap BtnEmptyShelf");
		Assert.Contains("ShelfNode1/Name: Empty", p.Screen);
		Assert.Equal(new List<int> { 10, 0 }, p.Load<List<int>>("ShopItemList"));
		Assert.Equal(4, p.Load<List<int>>("ItemList")[2]);
	}

	[Fact]
	public void AddingShelvesPaysAndStopsAtTheLastLevel()
	{
		using (Play p = Shop(level: 4, shelves: new int[8], counts: new int[8]))
		{
			// Level 4 has 8 shelves. Buying level 5 for 10,000 gives 10 shelves and is the last
			// level, so the level-up button stays hidden, even after returning from shelf
			// selection.
			Assert.Contains("InfoText: Do you want to add shelves? 8→10", p.Do("tap BtnLevelConf"));
			Assert.Contains("/Canvas/LevelConfPanel/Window/Price: 10,000", p.Screen);
			p.Do("tap BtnLevelAccept");
			Assert.Contains("ShelfNode9/Name: Empty", p.Screen);
			Assert.Contains("MoneyText: 15,000", p.Screen);
			Assert.Equal(5, p.Load<int>("GuildShopLevel"));
			Assert.Equal(10, p.Load<List<int>>("ShopItemList").Count);
			Assert.DoesNotContain("BtnLevelup", p.Screen);
			Assert.DoesNotContain("BtnLevelup", p.Do("tap BtnSelectShelf 0", "tap BtnShelfBack"));
		}
		using (Play p = Shop(money: 5000))
		{
			// With 5000 money the purchase is refused, the confirm panel stays open and the level
			// stays 1.
			p.Do("tap BtnLevelConf", "tap BtnLevelAccept");
			Assert.Contains("LevelConfPanel", p.Screen);
			Assert.Equal(1, p.Load<int>("GuildShopLevel"));
			Assert.DoesNotContain("LevelConfPanel", p.Do("tap BtnLevelClose"));
		}
	}

	[Fact]
	public void CountDialogNeitherMakesNorDoublesUnits()
	{
		// A sold-out shelf: cancelling the count leaves it empty, so replenishing moves only what was owned.
		using (Play p = Shop(shelves: new[] { 10, 0 }, counts: new[] { 0, 0 }))
		{
			p.Do("tap BtnSelectShelf 0", "click " + Content + "ItemNode010", "tap BtnConfClose", "tap BtnShelfBack", "tap BtnReplenishAccept");
			// The 20 is exactly the owned count.
			Assert.Equal(new List<int> { 20, 0 }, p.Load<List<int>>("ShopItemCnt"));
		}
		// Stock over the shelf cap: the shelf takes 99999 and the rest stays owned.
		using (Play p = Shop(shelves: new[] { 10, 0 }, counts: new[] { 99990, 0 }))
		{
			// Switching shelf 0 to item 1 returns its 99990 units, so 20 + 99990 = 100010 are
			// owned. Max then stocks 99999 on shelf 1, leaving 100010 − 99999 = 11.
			p.Do("tap BtnSelectShelf 0", "click " + Content + "ItemNode001", "tap BtnConfAccept");
			p.Do("tap BtnSelectShelf 1", "click " + Content + "ItemNode010", "tap BtnPlusMax", "tap BtnConfAccept");
			Assert.Equal(new List<int> { 1, 99999 }, p.Load<List<int>>("ShopItemCnt"));
			Assert.Equal(11, p.Load<List<int>>("ItemList")[10]);
		}
		// Reopening a shelf whose stock and inventory pass 99999, then accepting unchanged, keeps every owned unit.
		using (Play p = Shop(shelves: new[] { 10, 0 }, counts: new[] { 99990, 0 }))
		{
			p.Do("tap BtnSelectShelf 0", "click " + Content + "ItemNode010", "tap BtnConfAccept");
			// The owned count stays at 20 after accepting.
			Assert.Equal(20, p.Load<List<int>>("ItemList")[10]);
		}
	}
}
