/*
 * Opens the mine on a save whose QuestBossMax 3 makes it available. The save holds counts for
 * items 22, 23 and 28 and a count at item 14, which pays for expansion. Planting, harvesting and
 * expanding are driven by taps, and results are read from ItemList, MineSeed, MineDay, MineLevel
 * and mana.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MineTests
{
	static Play AtMine(int souls = 0, string help = "")
	{
		List<int> items = Enumerable.Repeat(0, 116).ToList();
		items[22] = 2; items[23] = 1; items[28] = 1; items[14] = souls;
		Play p = new Play();
		p.Save("eventName", "").Save("HelpFlg", help).Save("Total_Day", 5).Save("QuestBossMax", 3).Save("QuestListMax", 4).Save("ItemList", items);
		p.Start();
		p.Do("tap BtnMine");
		return p;
	}

	[Fact]
	public void MineOpensFromHomeWithItsPlacesAndHelpOnce()
	{
		using Play p = AtMine(help: "[Mine]");
		Assert.Contains("== MineForm", p.Screen);
		Assert.Contains("/Canvas/PlacePanel/Text: Mine", p.Screen);
		Assert.Contains("/Canvas/PlaceList/Place1/Text: Empty", p.Screen);
		Assert.Contains("- Help -", p.Screen);
		// The "[Mine]" help flag is used up once the help is shown.
		Assert.Equal("", p.Load<string>("HelpFlg"));
		Assert.DoesNotContain("- Help -", p.Do("tap BtnHelpClose"));
	}

	[Fact]
	public void PlantingTakesASeedIntoAFreePlaceOnly()
	{
		using Play p = AtMine();
		// One of the two item-22 seeds goes into place 1, and MineDay records planting day 5.
		Assert.Contains("Place1/Text: Ore seed / Growing", p.Do("tap BtnPlant 22"));
		Assert.Equal(1, p.Load<List<int>>("ItemList")[22]);
		Assert.Equal(new List<int> { 22, 0, 0, 0, 0 }, p.Load<List<int>>("MineSeed"));
		Assert.Equal(5, p.Load<List<int>>("MineDay")[0]);
		// Level 1 has one place, so both plantings are refused and item 23 stays at 1.
		p.Do("tap BtnPlant 23", "tap BtnPlant 24");
		Assert.Equal(1, p.Load<List<int>>("ItemList")[23]);
		Assert.Equal(new List<int> { 22, 0, 0, 0, 0 }, p.Load<List<int>>("MineSeed"));
	}

	[Fact]
	public void HarvestAfterADayGivesMetalsOrManaWithARisingPop()
	{
		using Play p = AtMine(souls: 10);
		// Expanding adds a second place. Harvesting on the planting day changes nothing.
		p.Do("tap BtnLevelUp", "tap BtnLevelUpAccept", "tap BtnPlant 22", "tap BtnPlant 28", "tap BtnHarvest");
		Assert.Equal(new List<int> { 22, 28, 0, 0, 0 }, p.Load<List<int>>("MineSeed"));
		// Moving to day 6 and restarting makes both places ready.
		p.Save("Total_Day", 6);
		p.Start();
		Assert.Contains("Place2/Text: Manastone seed / Ready to harvest", p.Do("tap BtnMine"));
		p.Do("tap BtnHarvest");
		List<int> items = p.Load<List<int>>("ItemList");
		// Items 16 and 17 together gain 3, mana rises to 110, and both places empty.
		Assert.Equal(3, items[16] + items[17]);
		Assert.Equal(110, p.Load<int>("mana"));
		Assert.Contains("ManaText: 110", p.Screen);
		Assert.Contains("Place1/Text: Empty", p.Screen);
		// Each harvested place gets one pop, and both pops are gone after two seconds.
		Assert.Equal(2, Engine.SceneObjects().Count(g => g.name == "PopMine(Clone)" && g.transform.parent.name.StartsWith("Place")));
		p.Do("wait 2");
		Assert.DoesNotContain(Engine.SceneObjects(), g => g.name.StartsWith("PopMine"));
	}

	[Fact]
	public void ExpansionCostsOreSoulsAndAddsAPlace()
	{
		using Play p = AtMine(souls: 15);
		// Expansion costs 10 of item 14. The second try, with 5 left, is refused.
		Assert.Contains("itemText: 10 / 15", p.Do("tap BtnLevelUp"));
		Assert.Contains("Place2/Text: Empty", p.Do("tap BtnLevelUpAccept"));
		Assert.Equal(2, p.Load<int>("MineLevel"));
		Assert.Equal(5, p.Load<List<int>>("ItemList")[14]);
		p.Do("tap BtnLevelUp", "tap BtnLevelUpAccept");
		Assert.Equal(2, p.Load<int>("MineLevel"));
		Assert.DoesNotContain("Place3", p.Screen);
	}
}
