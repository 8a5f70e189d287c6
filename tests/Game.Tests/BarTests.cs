/*
 * Drives the bar screen end to end through the Play harness. Each test seeds save keys, starts the
 * game, taps buttons by name, then checks both the text in Play.Screen and the values written back
 * through ES3. Bar builds the shared starting save, with Ann in slot 2 and the refresh timer in
 * PlayerPrefs, opens the bar and closes its help panel, so each test begins on the member list.
 * The tests cover hiring, refused hires, free and paid refreshes of the list, and help that shows
 * only once.
 */
using System.Collections.Generic;
using StrongestGuildClass;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BarTests
{
	/// <summary>
	/// Ann's skill 1 at sLv1 20 is the HP bonus the confirm panel shows: 30 + 30 × 20 / 100 = 36.
	/// </summary>
	const string Ann = "{\"charaNo\":5,\"rank\":2,\"name\":\"Ann\",\"job\":1,\"skill1\":1,\"sLv1\":20,\"hp\":30,\"atk\":12,\"def\":10,\"spd\":9,\"price\":800}";

	/// A save past the opening story with slot 2 holding Ann (HP +20%, price 800) and the refresh timer, then the BAR.
	static Play Bar(int money, int mana = 100, int members = 1, float reloadTime = 1800f)
	{
		Play p = new Play();
		// The refresh timer lives in PlayerPrefs rather than ES3; with 0 the test expects 00:00 on
		// the button and a free refresh.
		PlayerPrefs.SetFloat("BarReloadTime", reloadTime);
		PlayerPrefs.Save();
		List<int> ids = new List<int>();
		// members sets how many guild ids exist, all idle with state 0; two fill the guild in
		// these tests.
		for (int i = 0; i < members; i++) ids.Add(i);
		p.Save("eventName", "").Save("money", money).Save("mana", mana).Save("BarCharaData2", Ann)
			.Save("Guild_Member_ID", ids).Save("Guild_Member_State", new List<int>(new int[members]));
		p.Start();
		p.Do("tap BtnBar", "tap BtnHelpClose");
		return p;
	}

	static Color ColorOf(string path) { return GameObject.Find(path).GetComponent<Text>().color; }

	[Fact]
	public void HiringPaysAndAddsTheMember()
	{
		using Play p = Bar(5000);
		Assert.Contains("CharaNode2/Name: Name : Ann", p.Screen);
		p.Do("tap BtnMemberNode 2");
		Assert.Contains("/Canvas/ConfPanel/Window/Hp: HP : 36", p.Screen);
		Assert.Contains("/Canvas/ConfPanel/Window/BtnYES/Price: 800", p.Screen);
		// The boosted HP line is expected in cyan.
		Assert.Equal(new Color(0f, 1f, 1f, 1f), ColorOf("/Canvas/ConfPanel/Window/Hp"));
		p.Do("tap BtnAddMemberYes");
		Assert.Contains("/Canvas/EndPanel/Window/Text: Ann / became a fellow.", p.Screen);
		// 5000 - 800 = 4,200.
		Assert.Contains("MoneyText: 4,200", p.Screen);
		Assert.Contains("ListTitle: Invite to guild(2/2)", p.Screen);
		Assert.DoesNotContain("CharaNode2", p.Do("tap BtnEndPanel"));
		Assert.DoesNotContain("EndPanel", p.Screen);
		Assert.Equal(4200, p.Load<int>("money"));
		Assert.Equal(new List<int> { 0, 1 }, p.Load<List<int>>("Guild_Member_ID"));
		Assert.Equal(new List<int> { 0, 0 }, p.Load<List<int>>("Guild_Member_State"));
		Assert.Equal("Ann", JsonUtility.FromJson<MemberData>(p.Load<string>("MemberData1")).name);
		// The hired slot is emptied, so its saved record reads charaNo 0.
		Assert.Equal(0, JsonUtility.FromJson<BarController.CharaData>(p.Load<string>("BarCharaData2")).charaNo);
	}

	[Fact]
	public void NoHireWhenMoneyIsShortOrTheGuildIsFull()
	{
		using (Play p = Bar(700))
		{
			p.Do("tap BtnMemberNode 2");
			// 700 is below Ann's price of 800, so the price turns red and YES only closes the
			// panel.
			Assert.Equal(new Color(1, 0, 0, 1), ColorOf("/Canvas/ConfPanel/Window/BtnYES/Price"));
			p.Do("tap BtnAddMemberYes");
			Assert.DoesNotContain("ConfPanel", p.Screen);
			Assert.Contains("CharaNode2/Name: Name : Ann", p.Screen);
			Assert.Equal(700, p.Load<int>("money"));
			Assert.Single(p.Load<List<int>>("Guild_Member_ID"));
		}
		using (Play p = Bar(5000, members: 2))
		{
			Assert.Contains("/Canvas/ChangePanel/Window/Text: The guild / is full.", p.Do("tap BtnMemberNode 2", "tap BtnAddMemberYes"));
			Assert.DoesNotContain("ChangePanel", p.Do("tap BtnChangePanel"));
			Assert.Equal(5000, p.Load<int>("money"));
			// A refused hire writes no MemberData record for the next id.
			Assert.False(ES3.KeyExists("MemberData1"));
		}
	}

	[Fact]
	public void RefreshingIsFreeWhenTheTimerIsDoneThenCostsManaEachTime()
	{
		using Play p = Bar(0, 11, reloadTime: 0f);
		Assert.Contains("/Canvas/BtnReload/TimeText: 00:00", p.Screen);
		p.Do("tap BtnMemberReload");
		Assert.Contains("MsgText: Do you want to update / the member list of the bar?", p.Screen);
		Assert.DoesNotContain("CostPanel/itemText", p.Screen);
		p.Do("tap BtnMemberYes");
		Assert.Contains("/Canvas/ChangePanel/Window/Text: The members in the BAR / are updated.", p.Screen);
		// The refresh restarts the 1800-second timer, which the screen now shows as 29:59.
		Assert.Contains("TimeText: 29:59", p.Screen);
		Assert.DoesNotContain("Name : Ann", p.Screen);
		Assert.Equal(11, p.Load<int>("mana"));
		// the second refresh of the visit finds the cost panel the free one hid
		p.Do("tap BtnChangePanel", "wait 60", "tap BtnMemberReload");
		Assert.Contains("/Canvas/ReloadPanel/Window/CostPanel/itemText: 6", p.Screen);
		string before = p.Load<string>("BarCharaData1");
		// 11 - 6 = 5 mana left after the paid refresh.
		Assert.Contains("ManaText: 5", p.Do("tap BtnMemberYes"));
		Assert.Equal(5, p.Load<int>("mana"));
		Assert.NotEqual(before, p.Load<string>("BarCharaData1"));
		// with mana short nothing happens and the panel stays
		before = p.Load<string>("BarCharaData1");
		// 5 mana is short of the cost of 6, so the list stays the same.
		p.Do("tap BtnChangePanel", "tap BtnMemberReload", "tap BtnMemberYes");
		Assert.Contains("/Canvas/ReloadPanel/Window/CostPanel/itemText: 6", p.Screen);
		Assert.Equal(5, p.Load<int>("mana"));
		Assert.Equal(before, p.Load<string>("BarCharaData1"));
		Assert.DoesNotContain("ReloadPanel", p.Do("tap BtnMemberNo"));
	}

	[Fact]
	public void HelpOpensOnTheFirstVisitOnly()
	{
		using Play p = new Play("ja_JP.UTF-8");
		p.Save("eventName", "").Start();
		p.Do("tap BtnBar");
		Assert.Contains("酒場画面ではギルドメンバーを仲間にする事ができます。", p.Screen);
		Assert.Contains("ListTitle: ギルドに勧誘する（空き部屋:1)", p.Screen);
		Assert.DoesNotContain("[Bar]", p.Load<string>("HelpFlg"));
		Assert.DoesNotContain("HelpPanel", p.Do("tap BtnHelpClose"));
		// Leaving and coming back shows no help, because its "[Bar]" marker was removed from
		// HelpFlg.
		Assert.DoesNotContain("HelpPanel", p.Do("tap BtnHome", "tap BtnBar"));
	}
}
